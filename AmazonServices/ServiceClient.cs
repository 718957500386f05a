using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;

namespace Amazon.Services
{
  /// <summary>
  /// Sends the calls of one account to one service. The configuration builds and signs each
  /// request; an error reply comes back as AmazonException carrying its HTTP status.
  /// </summary>
  public class ServiceClient
  {
    private AmazonAccount account;
    private IServiceConfiguration configuration;

    public AmazonAccount Account {
      get { return account; }
    }

    public ServiceClient(AmazonAccount account, IServiceConfiguration configuration) {
      this.account = account;
      this.configuration = configuration;
    }

    /// <summary>
    /// Server errors (5xx) are tried again, up to the configuration's MaxErrorRetry times.
    /// </summary>
    public Response Invoke(IDictionary<string, string> parameters, byte[] contents) {
      for (int retries = 0; ; retries++) {
        WebRequest request = configuration.CreateRequest(account, parameters, contents);
        try {
          using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            return new Response(response.StatusCode, ReadBody(response));
        } catch (WebException exc) {
          HttpWebResponse response = exc.Response as HttpWebResponse;
          if (response == null)
            throw;
          HttpStatusCode status = response.StatusCode;
          string body = new Response(status, ReadBody(response)).Body;
          response.Close();
          if ((int)status >= 500 && retries < configuration.MaxErrorRetry)
            continue;
          throw new AmazonException(ReadErrorMessage(body, status), status);
        }
      }
    }

    private static byte[] ReadBody(HttpWebResponse response) {
      using (Stream stream = response.GetResponseStream()) {
        MemoryStream contents = new MemoryStream();
        stream.CopyTo(contents);
        return contents.ToArray();
      }
    }

    /// <summary>
    /// A reply without an error document, such as the one to HEAD, is described by its status.
    /// </summary>
    private static string ReadErrorMessage(string body, HttpStatusCode status) {
      ErrorResponse error = new ErrorResponse();
      try {
        using (XmlReader reader = XmlReader.Create(new StringReader(body)))
          ((IXmlSerializable)error).ReadXml(reader);
      } catch (XmlException) {
        return String.Format("The service replied {0} ({1}).", (int)status, status);
      }
      return error.Message;
    }
  }
}
