/*
 * Maps file-system operations onto a bucket's keys through ServiceClient.Invoke, passing each
 * request as a dictionary of bucket, path, method and header entries. A directory exists only as a
 * marker object whose key ends in _dirMetadata, so creating, listing and deleting directories all
 * come down to operations on keys. Listing pages through the keys under a prefix, and a second
 * overload picks immediate children by counting path segments. DeleteDirectory uses that listing
 * to delete every key under a directory, with the directory's own marker last. Paths are
 * normalized to forward slashes with no leading or trailing slash before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Amazon.Services.S3;
using Amazon.Services.Properties;

namespace Amazon.Services.S3
{
  internal class FileSystemHelper
  {
    internal static readonly string MetadataFilename = "_dirMetadata";
    /// <summary>
    /// Built once in the static constructor from a resource pattern, compiled, case-insensitive and
    /// with pattern whitespace ignored.
    /// </summary>
    internal static Regex PathRegex;
    internal static Encoding Encoding = new UTF8Encoding();

    static FileSystemHelper() {
      PathRegex = new Regex(Resources.PathRegex,
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
    }

    internal static bool IsDirectory(string path) {
      // Only the suffix is checked, so any key ending in the marker name counts as a directory,
      // whatever comes before it.
      return path.EndsWith(MetadataFilename);
    }

    internal static string ToDirectory(string path) {
      if (path.EndsWith(MetadataFilename))
        return path;
      // Example: "photos/trip/" is trimmed to "photos/trip" and becomes
      // "photos/trip/_dirMetadata". A path already ending in the marker is returned as is, without
      // normalizing.
      return NormalizePath(String.Format("{0}/{1}", path.Trim('/'), MetadataFilename));
    }

    internal static string NormalizePath(string path) {
      // Backslashes become slashes before doubled slashes are collapsed, so "\docs\a\" and
      // "/docs//a/" both give "docs/a".
      return path.Replace(@"\", "/").Replace("//", "/").Trim('/');
    }

    internal static string[] GetObjectPaths(
      ServiceClient client, string bucket, string path) {
      if (client == null) throw new ArgumentNullException("client");
      if (String.IsNullOrEmpty(bucket)) throw new ArgumentNullException("bucket");
      if (path == null) throw new ArgumentNullException("path");
      List<string> paths = new List<string>();
      path = NormalizePath(path);

      IDictionary<string, string> parameters = new Dictionary<string, string>();
      parameters.Add("bucket", bucket);
      parameters.Add("method", "GET");
      // The trailing slash keeps the prefix to keys inside the directory: "docs/" matches
      // "docs/a.txt" but not "docs2/b.txt". With an empty path no prefix is sent and the whole
      // bucket is listed.
      if (!String.IsNullOrEmpty(path))
        parameters.Add("prefix", NormalizePath(path) + "/");
      // The service lists a page of keys at a time, and IsTruncated, ahead of the keys, tells
      // whether more follow; the next page starts after the last key read.
      XmlReaderSettings settings = new XmlReaderSettings();
      settings.IgnoreComments = true;
      settings.IgnoreWhitespace = true;
      bool truncated;
      do {
        Response response = client.Invoke(parameters, null);
        // Any status other than 200 stops the listing with an IOException, and keys gathered from
        // earlier pages are dropped.
        if (response.Status != HttpStatusCode.OK)
          throw new IOException("Unable to delete directory");
        using (XmlReader reader = XmlReader.Create(new StringReader(response.Body), settings)) {
          reader.ReadToFollowing("IsTruncated");
          truncated = reader.ReadElementString("IsTruncated") == "true";
          // Every Key element after IsTruncated on the page is collected, in the order the service
          // returns them.
          while (reader.ReadToFollowing("Key"))
            paths.Add(reader.ReadElementString("Key"));
        }
        if (truncated)
          parameters["marker"] = paths[paths.Count - 1];
      } while (truncated);
      return paths.ToArray();
    }

    /// <summary>
    /// Directory marker keys are kept when includeDirs is set, and other keys when includeFiles is
    /// set.
    /// </summary>
    internal static string[] GetObjectPaths(ServiceClient client, string bucket,
      string path, bool includeFiles, bool includeDirs, bool recursive) {
      string[] paths = GetObjectPaths(client, bucket, path);
      List<string> newPaths = new List<string>();
      // Counts the segments of the listed directory plus one, which is the depth of its immediate
      // children. For path "a/b", current is 3. File "a/b/c.txt" has 3 segments and marker
      // "a/b/sub/_dirMetadata" has 4, so both are kept. The directory's own marker
      // "a/b/_dirMetadata" (3) and "a/b/sub/d.txt" (4) are skipped when recursive is false.
      int current = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length + 1;
      for(int i = 0; i < paths.Length; i++) {
        bool isDirectory = IsDirectory(paths[i]);
        int level = paths[i].Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length;
        // With recursive set, depth is ignored and every listed key, the directory's own marker
        // included, goes on to the type filter below.
        if(!recursive && ((isDirectory && level != current + 1) || (!isDirectory && level != current)))
          continue;
        if(isDirectory && includeDirs) newPaths.Add(paths[i]);
        else if(!isDirectory && includeFiles) newPaths.Add(paths[i]);
      }
      return newPaths.ToArray();
    }

    internal static void DeleteDirectory(ServiceClient client, string bucket, string path, bool recursive) {
      if (client == null) throw new ArgumentNullException("client");
      if (String.IsNullOrEmpty(bucket)) throw new ArgumentNullException("bucket");
      if (String.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
      // One listing serves both the emptiness check and the deletion.
      string[] paths = GetObjectPaths(client, bucket, NormalizePath(path));
      if (!recursive) {
        // Non-recursive deletion needs exactly one listed key: the directory's own marker,
        // compared case-insensitively. No keys means the directory is missing, and anything else
        // means it has contents. These exceptions are thrown before the try block, so they are not
        // wrapped in AmazonException.
        if (paths.Length == 0)
          throw new DirectoryNotFoundException("The directory does not exist");
        if (paths.Length > 1 || !paths[0].Equals(
          String.Format("{0}/{1}", NormalizePath(path), MetadataFilename),
          StringComparison.OrdinalIgnoreCase))
          throw new IOException("The directory contains one or more files or subdirectories");
      }
      try {
        string rootMetadataPath = String.Empty;
        for (int i = 0; i < paths.Length; i++) {
          // Strips the marker name and trailing slash to spot the directory's own marker.
          // "a/b/_dirMetadata" gives "a/b", which matches path "a/b" and is held back.
          // "a/b/c/_dirMetadata" gives "a/b/c" and is deleted at once.
          string _path = paths[i].Replace(MetadataFilename, String.Empty).TrimEnd('/');
          if (_path.Equals(NormalizePath(path), StringComparison.OrdinalIgnoreCase))
            rootMetadataPath = paths[i];
          else
            DeleteFile(client, bucket, paths[i]);
        }
        // The directory's own marker is deleted only after everything under it, so if a deletion
        // fails part way the directory still exists. Any failure, including an IOException from
        // DeleteFile, is rethrown as AmazonException with the original as its inner exception.
        if (!String.IsNullOrEmpty(rootMetadataPath))
          DeleteFile(client, bucket, rootMetadataPath);
      } catch (Exception exc) {
        throw new AmazonException("Unable to delete directory.", exc);
      }
    }

    internal static void CreateFile(ServiceClient client, string bucket, string path) {
      if (client == null) throw new ArgumentNullException("client");
      if (String.IsNullOrEmpty(bucket)) throw new ArgumentNullException("bucket");
      if (String.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
      IDictionary<string, string> parameters = new Dictionary<string, string>();
      parameters.Add("bucket", bucket);
      parameters.Add("path", NormalizePath(path));
      parameters.Add("method", "PUT");
      parameters.Add("content-type", "application/octet-stream");
      // An x-amz- entry, which S3Configuration.CreateRequest sends as a request header and
      // includes in the signed string.
      parameters.Add("x-amz-meta-hidden", "0");
      // An empty array rather than null, so the object is created with no content.
      Response response = client.Invoke(parameters, new byte[0]);
      if (response.Status != HttpStatusCode.OK)
        throw new IOException("Unable to create file");
    }

    internal static void DeleteFile(ServiceClient client, string bucket, string path) {
      IDictionary<string, string> parameters = new Dictionary<string, string>();
      parameters.Add("bucket", bucket);
      parameters.Add("path", NormalizePath(path));
      parameters.Add("method", "DELETE");
      Response response = client.Invoke(parameters, null);
      // Success is 204 No Content only; any other status, 200 included, raises IOException.
      if (response.Status != HttpStatusCode.NoContent)
        throw new IOException("Unable to delete file");
    }

    internal static bool FileExists(ServiceClient client, string bucket, string path) {
      if (client == null) throw new ArgumentNullException("client");
      if (String.IsNullOrEmpty(bucket)) throw new ArgumentNullException("bucket");
      if (String.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
      try {
        IDictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("bucket", bucket);
        parameters.Add("path", NormalizePath(path));
        parameters.Add("method", "HEAD");
        Response response = client.Invoke(parameters, null);
        if (response.Status != HttpStatusCode.OK)
          throw new IOException("Unable to find file");
      } catch (AmazonException exc) {
        if (exc.StatusCode == HttpStatusCode.NotFound)
          return false;
        throw;
      }
      return true;
    }

    internal static void WriteFile(ServiceClient client, string bucket, string path, byte[] contents) {
      if (client == null) throw new ArgumentNullException("client");
      if (String.IsNullOrEmpty(bucket)) throw new ArgumentNullException("bucket");
      if (String.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
      IDictionary<string, string> parameters = new Dictionary<string, string>();
      parameters.Add("bucket", bucket);
      parameters.Add("path", NormalizePath(path));
      parameters.Add("method", "PUT");
      parameters.Add("content-type", "application/octet-stream");
      parameters.Add("x-amz-meta-hidden", "0");
      // Uses the same headers as CreateFile but sends contents as the object body.
      Response response = client.Invoke(parameters, contents);
      if (response.Status != HttpStatusCode.OK)
        throw new IOException("Unable to create file");
    }

    internal static byte[] ReadFile(ServiceClient client, string bucket, string path) {
      if (client == null) throw new ArgumentNullException("client");
      if (String.IsNullOrEmpty(bucket)) throw new ArgumentNullException("bucket");
      if (String.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
      IDictionary<string, string> parameters = new Dictionary<string, string>();
      parameters.Add("bucket", bucket);
      parameters.Add("path", NormalizePath(path));
      parameters.Add("method", "GET");
      Response response = client.Invoke(parameters, null);
      if (response.Status != HttpStatusCode.OK)
        throw new IOException("Unable to create file");
      // Returns the raw body bytes of the 200 response.
      return response.Contents;
    }

    public static void SetAccessControl(ServiceClient client,
      string bucket, string path, AccessControlModes level) {
      IDictionary<string, string> parameters = new Dictionary<string, string>();
      parameters.Add("bucket", bucket);
      // Appending "?acl" to the path addresses the object's access list. In S3Configuration the
      // path enters both the URL and the signed resource, e.g. "/bucket/a.txt?acl".
      parameters.Add("path", String.Format("{0}?acl", NormalizePath(path)));
      parameters.Add("method", "PUT");
      // Private maps to "private"; every other mode is sent as "public-read".
      parameters.Add("x-amz-acl", level == AccessControlModes.Private ? "private" : "public-read");
      Response response = client.Invoke(parameters, null);
      if (response.Status != HttpStatusCode.OK)
        throw new AmazonException("Unable to set access level", response.Status);
    }

    public static AccessControlModes GetAccessControl(
      ServiceClient client, string bucket, string path) {
      IDictionary<string, string> parameters = new Dictionary<string, string>();
      parameters.Add("bucket", bucket);
      parameters.Add("path", String.Format("{0}?acl", NormalizePath(path)));
      parameters.Add("method", "GET");
      Response response = client.Invoke(parameters, null);
      if (response.Status != HttpStatusCode.OK)
        throw new AmazonException("Unable to get access level", response.Status);
      XmlReaderSettings settings = new XmlReaderSettings();
      settings.IgnoreComments = true;
      settings.IgnoreWhitespace = true;
      using (XmlReader reader = XmlReader.Create(new StringReader(response.Body), settings)) {
        // Public is reported when any grantee whose xsi:type is Group holds READ or FULL_CONTROL,
        // compared case-insensitively; which group it is is not examined. With no such grant,
        // including an empty list, the result is Private.
        while (reader.ReadToFollowing("Grantee")) {
          string type = reader.GetAttribute("xsi:type");
          if (type.Equals("group", StringComparison.OrdinalIgnoreCase)) {
            // Reads ahead to the Permission element that follows this Grantee.
            reader.ReadToFollowing("Permission");
            string value = reader.ReadElementString("Permission");
            if (value.Equals("read", StringComparison.OrdinalIgnoreCase) ||
              value.Equals("full_control", StringComparison.OrdinalIgnoreCase))
              return AccessControlModes.Public;
          }
        }
      }
      return AccessControlModes.Private;
    }
  } 
}
