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

    public HttpStatusCode Status {
      get { return status; }
    }

    public byte[] Contents {
      get { return contents; }
    }

    /// <summary>
    /// The body read as text when asked, so a file's bytes are not decoded for nothing.
    /// </summary>
    public string Body {
      get {
        using (StreamReader reader = new StreamReader(new MemoryStream(contents)))
          return reader.ReadToEnd();
      }
    }

    public Response(HttpStatusCode status, byte[] contents) {
      this.status = status;
      this.contents = contents;
    }
  }
}
