using System;
using System.Net;

namespace Amazon.Services
{
  /// <summary>
  /// A failed call. StatusCode is the HTTP status the service replied with.
  /// </summary>
  [Serializable]
  public class AmazonException : Exception
  {
    private HttpStatusCode statusCode;

    public HttpStatusCode StatusCode {
      get { return statusCode; }
    }

    public AmazonException(string message, HttpStatusCode statusCode)
      : base(message) {
      this.statusCode = statusCode;
    }

    public AmazonException(string message, Exception innerException)
      : base(message, innerException) {
    }
  }
}
