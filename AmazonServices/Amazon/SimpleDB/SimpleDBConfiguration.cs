/*
 * Holds the settings used to reach the SimpleDB query service and turns a parameter dictionary
 * into a signed, form-encoded POST request. The static constructor fills Default with a service
 * version, an HTTPS endpoint, signature version 2 and HmacSHA256. CreateRequest adds any missing
 * standard parameters to the caller's dictionary and asks OAuth.GenerateSignature to sign them. It
 * then writes the query string as the UTF-8 body and returns the request with that body already
 * written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Amazon.Services;

namespace Amazon.SimpleDB
{
  public class SimpleDBConfiguration : IServiceConfiguration
  {
    private static readonly Encoding Encoding = new UTF8Encoding();
    public static readonly SimpleDBConfiguration Default;

    #region IServiceConfiguration Members

    private string serviceVersion;
    private string signatureMethod;
    private string signatureVersion;
    private string userAgent;
    private string serviceUrl;
    private string proxyHost;
    private int proxyPort;
    private int maxErrorRetry;

    public string ServiceVersion {
      get { return serviceVersion; }
      set { serviceVersion = value; }
    }

    public string SignatureMethod {
      get { return signatureMethod; }
      set { signatureMethod = value; }
    }
    public string SignatureVersion {
      get { return signatureVersion; }
      set { signatureVersion = value; }
    }

    public string UserAgent {
      get { return userAgent; }
      set { userAgent = value; }
    }

    public string ServiceUrl {
      get { return serviceUrl; }
      set { serviceUrl = value; }
    }

    public string ProxyHost {
      get { return proxyHost; }
      set { proxyHost = value; }
    }
    public int ProxyPort {
      get { return proxyPort; }
      set { proxyPort = value; }
    }

    public int MaxErrorRetry {
      get { return maxErrorRetry; }
      set { maxErrorRetry = value; }
    }
    
    #endregion
    #region Constructors
    /// <summary>
    /// Runs once before Default is first used. Default is a shared instance with settable
    /// properties, so a later change to it is seen by everyone who reads Default.
    /// </summary>
    static SimpleDBConfiguration() {
      Default = new SimpleDBConfiguration();
      Default.ServiceVersion = "2009-04-15";
      Default.ServiceUrl = "https://sdb.amazonaws.com";
      Default.UserAgent = "Amazon Simple DB CSharp Library";
      Default.SignatureVersion = "2";
      Default.SignatureMethod = "HmacSHA256";
      Default.ProxyHost = null;
      // With ProxyHost null, CreateRequest sets no proxy, so this port is not read.
      Default.ProxyPort = -1;
      Default.MaxErrorRetry = 3;
    }
    #endregion
    #region Public Methods
    public WebRequest CreateRequest(AmazonAccount account, IDictionary<string, string> parameters, byte[] contents) {
      // Keys are only added when absent, and they go into the caller's dictionary. A second call
      // with the same dictionary therefore keeps the first Timestamp and Signature instead of
      // making new ones.
      if (!parameters.ContainsKey("AWSAccessKeyId"))
        parameters.Add("AWSAccessKeyId", account.Key);
      if (!parameters.ContainsKey("Timestamp"))
        parameters.Add("Timestamp",
          DateTime.UtcNow.ToString(@"yyyy-MM-dd\THH:mm:ss.fff\Z", CultureInfo.InvariantCulture));
      if (!parameters.ContainsKey("Version"))
        parameters.Add("Version", ServiceVersion);
      if (!parameters.ContainsKey("SignatureVersion"))
        parameters.Add("SignatureVersion", SignatureVersion);
      // Signature must come last because OAuth signs every pair present at this point. With
      // signature version 2 it also adds SignatureMethod to the dictionary, so that pair is both
      // signed and sent. The Add runs only after the call returns, so the Signature pair itself is
      // not part of what is signed.
      if (!parameters.ContainsKey("Signature"))
        parameters.Add("Signature", OAuth.GenerateSignature(this, "POST", account.SecretKey, parameters));
      string queryString = Utility.ToQueryString(parameters);
      byte[] bytes = Encoding.GetBytes(queryString);
      HttpWebRequest request = WebRequest.Create(ServiceUrl) as HttpWebRequest;
      request.UserAgent = UserAgent;
      request.Method = "POST";
      // 5 * 10 * 1000 = 50,000 ms, so the request times out after 50 seconds.
      request.Timeout = 5 * 10 * 1000;
      request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
      request.ContentLength = bytes.Length;
      // A null or empty ProxyHost leaves the request's default proxy in place.
      if (!String.IsNullOrEmpty(ProxyHost))
        request.Proxy = new WebProxy(ProxyHost, ProxyPort);
      // The body is written before the request is returned, so the caller only has to fetch the
      // response.
      using (Stream stream = request.GetRequestStream())
        stream.Write(bytes, 0, bytes.Length);
      return request;
    } 
    #endregion
  }
}
