using System;
using System.Net;

namespace Amazon.Services
{
  /// <summary>
  /// A successful reply of a service: its HTTP status and its body as text.
  /// </summary>
  public class Response
  {
    private HttpStatusCode status;
    private string body;

    public HttpStatusCode Status {
      get { return status; }
    }

    public string Body {
      get { return body; }
    }

    public Response(HttpStatusCode status, string body) {
      this.status = status;
      this.body = body;
    }
  }
}
