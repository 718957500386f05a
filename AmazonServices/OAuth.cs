/*
 * Builds the signature for query-style requests. It picks the string to sign by the
 * configuration's SignatureVersion, computes an HMAC over it keyed with the UTF-8 bytes of the
 * secret key, and returns the hash in Base64. Versions 0 and 1 use HMAC-SHA1. Version 2 uses the
 * algorithm named by SignatureMethod and also adds that name to the caller's parameters, so the
 * name is signed too.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Amazon.Services
{
  internal static class OAuth
  {
    private static readonly Encoding DefaultEncoding = new UTF8Encoding();

    public static string GenerateSignature(
      IServiceConfiguration configuration, 
      string method, 
      string key, 
      IDictionary<string, string> parameters) {
      KeyedHashAlgorithm algo = new HMACSHA1();
      string stringToSign = null;
      // Any version other than "0", "1" or "2" throws before a key is set.
      switch (configuration.SignatureVersion) {
        case "0":
          stringToSign = CalculateStringToSignV0(parameters);
          break;
        case "1":
          stringToSign = CalculateStringToSignV1(parameters);
          break;
        case "2":
          if (!parameters.ContainsKey("SignatureMethod"))
            parameters.Add("SignatureMethod", configuration.SignatureMethod);
          // use user-defined signature method
          algo = KeyedHashAlgorithm.Create(configuration.SignatureMethod);

          // calculate string to sign
          stringToSign = CalculateStringToSignV2(configuration.ServiceUrl, method, parameters);
          break;
        default:
          throw new Exception("Invalid Signature Version specified");
      }

      // sign string
      algo.Key = DefaultEncoding.GetBytes(key);
      byte[] bytes = DefaultEncoding.GetBytes(stringToSign.ToCharArray());
      bytes = algo.ComputeHash(bytes);
      return Convert.ToBase64String(bytes);
    }

    private static string CalculateStringToSignV0(
      IDictionary<string, string> parameters) {
      // Both Action and Timestamp must be present, or the indexer throws KeyNotFoundException.
      return String.Format("{0}{1}", parameters["Action"], parameters["Timestamp"]);
    }

    private static string CalculateStringToSignV1(
      IDictionary<string, string> parameters) {
      // Sorted case-insensitively, and each name is joined straight to its value with no
      // separator; pairs with a null value are left out. For example, {Version=2, Action=List}
      // gives "ActionListVersion2".
      IDictionary<string, string> keys = new SortedDictionary<string, string>(
        parameters, StringComparer.OrdinalIgnoreCase);
      StringBuilder sb = new StringBuilder();
      foreach (KeyValuePair<string, string> pair in keys) {
        if (pair.Value != null)
          sb.AppendFormat("{0}{1}", pair.Key, pair.Value);
      }
      return sb.ToString();
    }

    private static string CalculateStringToSignV2(
      string serviceUrl,
      string method, 
      IDictionary<string, string> parameters) {
      // The ordinal sort puts upper-case letters before lower-case ones, so AWSAccessKeyId sorts
      // before Action.
      IDictionary<string, string> keys = new SortedDictionary<string, string>(
        parameters, StringComparer.Ordinal);
      Uri uri = new Uri(serviceUrl.ToLower());
      string resource = String.IsNullOrEmpty(uri.AbsolutePath) ? "/" : uri.AbsolutePath;
      StringBuilder sb = new StringBuilder();
      foreach (KeyValuePair<string, string> pair in keys) {
        if (pair.Value != null)
          sb.AppendFormat("{0}={1}&", Utility.UrlEncode(pair.Key), Utility.UrlEncode(pair.Value));
      }
      // The result is four lines joined by newlines: the method, the host, the encoded path with
      // its slashes restored, and the pairs joined by '&', e.g. POST, sdb.amazonaws.com, /,
      // AWSAccessKeyId=...&Action=.... Removing the last character drops the trailing '&', so at
      // least one value must be non-null.
      return String.Format("{0}\n{1}\n{2}\n{3}",
        method, uri.Host, 
        Utility.UrlEncode(resource).Replace("%2F", "/"), 
        sb.Remove(sb.Length - 1, 1).ToString());
    }
  }
}
