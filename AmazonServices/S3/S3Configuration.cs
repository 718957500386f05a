/*
 * Builds signed REST requests for S3 from a parameter dictionary that carries the bucket, path,
 * method, query options and headers together. CreateRequest fills in a date and has
 * GenerateSignature compute an HMAC over the string CalculateSignature builds. It then creates the
 * request at the URL from GenerateUrl. The date, method and x-amz- headers it sends are the same
 * ones the signature covered, so the server can rebuild the same string. Default holds the
 * endpoint, signature version 2 and HMACSHA1; only version 2 is accepted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Amazon.Services.S3;

namespace Amazon.Services.S3
{
  public class S3Configuration : IServiceConfiguration
  {
    public static readonly S3Configuration Default;
    private static readonly Encoding Encoding = new UTF8Encoding();
    /// <summary>
    /// Found by reflection on WebHeaderCollection's non-public AddWithoutValidate. CreateRequest
    /// uses it to put a Date header on the request without the header checks the public Add
    /// applies.
    /// </summary>
    private static readonly MethodInfo DateMethodHack;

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
    static S3Configuration() {
      Default = new S3Configuration();
      Default.ServiceVersion = "2006-03-01";
      Default.ServiceUrl = "https://s3.amazonaws.com";
      Default.UserAgent = "Offbeat S3 Library";
      Default.SignatureVersion = "2";
      // Resolved by KeyedHashAlgorithm.Create in GenerateSignature.
      Default.SignatureMethod = "HMACSHA1";
      Default.ProxyHost = null;
      Default.ProxyPort = -1;
      Default.MaxErrorRetry = 3;
      DateMethodHack = typeof(WebHeaderCollection).GetMethod(
        "AddWithoutValidate", BindingFlags.Instance | BindingFlags.NonPublic);
    } 
    #endregion
    #region Protected Members
    /// <summary>
    /// "path" is used only when "bucket" is present. Query values are appended escaped, so an
    /// ampersand or a plus sign in a prefix or marker stays part of it.
    /// </summary>
    private string GenerateUrl(IDictionary<string, string> parameters) {
      string url = ServiceUrl;
      if (parameters.ContainsKey("bucket") && parameters.ContainsKey("path"))
        url = String.Format("{0}/{1}/{2}", url, parameters["bucket"], parameters["path"]);
      else if (parameters.ContainsKey("bucket"))
        url = String.Format("{0}/{1}", url, parameters["bucket"]);
      string args = string.Empty;
      if (parameters.ContainsKey("max-keys"))
        args += "max-keys=" + parameters["max-keys"];
      if (parameters.ContainsKey("marker"))
        args += (args.Length > 0 ? "&" : string.Empty) + "marker=" + Uri.EscapeDataString(parameters["marker"]);
      if (parameters.ContainsKey("prefix"))
        args += (args.Length > 0 ? "&" : string.Empty) + "prefix=" + Uri.EscapeDataString(parameters["prefix"]);
      if (parameters.ContainsKey("delimiter"))
        args += (args.Length > 0 ? "&" : string.Empty) + "delimiter=" + Uri.EscapeDataString(parameters["delimiter"]);
      if (!String.IsNullOrEmpty(args))
        return String.Format("{0}?{1}", url, args);
      return url;
    }
    private string GenerateSignature(string method, string key, IDictionary<string, string> parameters) {
      KeyedHashAlgorithm algo = new HMACSHA1();
      string stringToSign = null;
      switch (SignatureVersion) {
        case "2":
          // use user-defined signature method
          algo = KeyedHashAlgorithm.Create(SignatureMethod);

          // calculate string to sign
          stringToSign = CalculateSignature(method, parameters);
          break;
        default:
          throw new Exception("Invalid Signature Version specified");
      }

      // sign string
      algo.Key = Encoding.GetBytes(key);
      byte[] bytes = Encoding.GetBytes(stringToSign.ToCharArray());
      bytes = algo.ComputeHash(bytes);
      return Convert.ToBase64String(bytes);
    }
    private string CalculateSignature(string method, IDictionary<string, string> parameters) {
      // Ordinal sorting of the lowercase names fixes the order of the x-amz- lines; the server
      // rebuilds the same string, so the order must not depend on culture or case.
      IDictionary<string, string> keys = new SortedDictionary<string, string>(parameters, StringComparer.Ordinal);
      // Names are lower-cased and values trimmed. If two names differ only in case, the one later
      // in ordinal order (the lower-case one) overwrites the earlier.
      IDictionary<string, string> amzHeaders = new SortedDictionary<string, string>(StringComparer.Ordinal);
      foreach (var key in keys.Keys) {
        if (key.StartsWith("x-amz-", StringComparison.OrdinalIgnoreCase))
          amzHeaders[key.ToLower().Trim()] = keys[key].Trim();
      }
      string headers = string.Empty;
      foreach (var header in amzHeaders)
        headers += string.Format("{0}:{1}\n", header.Key, header.Value);
      // With no bucket the resource is "/"; otherwise it is the bucket and path exactly as given.
      string resource = "/";
      if (parameters.ContainsKey("bucket") && parameters.ContainsKey("path"))
        resource = string.Format("/{0}/{1}", parameters["bucket"], parameters["path"]);
      else if (parameters.ContainsKey("bucket"))
        resource = String.Format("/{0}", parameters["bucket"]);
      // For the upload CreateFile makes, the lines are "PUT", an empty MD5 line,
      // "application/octet-stream", the date, "x-amz-meta-hidden:0" and "/bucket/path". "date"
      // must be present, and content-md5 and content-type are found only under those lower-case
      // names.
      return String.Format("{0}\n{1}\n{2}\n{3}\n{4}{5}",
        method,
        keys.ContainsKey("content-md5") ? keys["content-md5"] : string.Empty,
        keys.ContainsKey("content-type") ? keys["content-type"] : string.Empty,
        keys["date"],
        headers,
        resource);
    }
    #endregion
    #region Public Methods
    public WebRequest CreateRequest(
        AmazonAccount account, 
        IDictionary<string, string> parameters, 
        byte[] contents) {
      // The "r" format gives the RFC 1123 form used for HTTP dates; the same string is signed and
      // sent as the Date header.
      if (!parameters.ContainsKey("date"))
        parameters.Add("date", DateTime.UtcNow.ToString("r"));

      // sign the request
      string signature = GenerateSignature(
        parameters.ContainsKey("method") ? parameters["method"] : "GET",
        account.SecretKey,
        parameters);
      signature = string.Format("AWS {0}:{1}", account.Key, signature);

      HttpWebRequest request = WebRequest.Create(GenerateUrl(parameters)) as HttpWebRequest;
      // Sets Date to the exact signed value through DateMethodHack.
      DateMethodHack.Invoke(request.Headers, new string[]{"Date", parameters["date"]});
      request.UserAgent = UserAgent;
      request.Headers.Add("Authorization", signature);
      request.Method = parameters.ContainsKey("method") ? 
        parameters["method"] : "GET";
      // 5 * 60 * 1000 = 300,000 ms, five minutes.
      request.Timeout = 5 * 60 * 1000;
      foreach (var key in parameters.Keys) {
        // Uses the same lower-casing and trimming as CalculateSignature, so the headers sent match
        // the signed lines.
        if (key.StartsWith("x-amz-", StringComparison.OrdinalIgnoreCase))
          request.Headers.Add(key.ToLower().Trim(), parameters[key].Trim());
      }
      if (parameters.ContainsKey("content-md5"))
        request.Headers.Add("Content-MD5", parameters["content-md5"]);
      if (!String.IsNullOrEmpty(ProxyHost))
        request.Proxy = new WebProxy(ProxyHost, ProxyPort);
      if (contents != null) {
        // With a body, parameters must hold "content-type" or the indexer throws
        // KeyNotFoundException; the same value was signed.
        request.ContentType = parameters["content-type"];
        request.ContentLength = contents.Length;
        // The body is written before returning, so the caller only has to read the response.
        using (Stream stream = request.GetRequestStream())
          stream.Write(contents, 0, contents.Length);
      }
      return request;
    } 
    #endregion
  }
}
