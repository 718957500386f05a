using System;
using System.Collections.Generic;
using System.Text;

namespace Amazon.Services
{
  /// <summary>
  /// Encoding helpers shared by the request builders and the signatures.
  /// </summary>
  internal static class Utility
  {
    private const string UnreservedCharacters =
      "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_.~";

    /// <summary>
    /// Joins the pairs as "key=value&amp;key=value", both sides encoded.
    /// </summary>
    public static string ToQueryString(IDictionary<string, string> parameters) {
      StringBuilder sb = new StringBuilder();
      foreach (KeyValuePair<string, string> pair in parameters) {
        if (sb.Length > 0)
          sb.Append('&');
        sb.AppendFormat("{0}={1}", UrlEncode(pair.Key), UrlEncode(pair.Value));
      }
      return sb.ToString();
    }

    /// <summary>
    /// RFC 3986 encoding: unreserved characters stay, every other UTF-8 byte becomes an
    /// upper-case %XX.
    /// </summary>
    public static string UrlEncode(string value) {
      StringBuilder sb = new StringBuilder();
      foreach (byte b in Encoding.UTF8.GetBytes(value)) {
        if (b < 128 && UnreservedCharacters.IndexOf((char)b) >= 0)
          sb.Append((char)b);
        else
          sb.AppendFormat("%{0:X2}", b);
      }
      return sb.ToString();
    }
  }
}
