using System;
using System.IO;
using System.Net;

namespace Amazon.Services
{
  /// <summary>
  /// A successful reply of a service: its HTTP status, and its body as bytes and as text.
  /// </summary>
  public class Response
  {
    private HttpStatusCode status;
    private byte[] contents;
    private string body;

    public HttpStatusCode Status {
      get { return status; }
    }

    public byte[] Contents {
      get { return contents; }
    }

    public string Body {
      get { return body; }
    }

    public Response(HttpStatusCode status, byte[] contents) {
      this.status = status;
      this.contents = contents;
      using (StreamReader reader = new StreamReader(new MemoryStream(contents)))
        this.body = reader.ReadToEnd();
    }
  }
}
