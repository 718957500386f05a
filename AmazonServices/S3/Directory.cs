/*
 * Provides static directory operations on S3 buckets. Each method parses the full path with the
 * shared regex into a bucket group and a path group. It checks the bucket length against the
 * DriveInfo limits, normalizes the path and checks its length against the FileSystemInfo limits.
 * It then builds its own ServiceClient with S3Configuration.Default and hands the work to
 * FileSystemHelper. A directory exists as an object stored under the key that ToDirectory makes
 * from the path, so creating a directory writes that object and testing for one looks it up. No
 * state is kept between calls.
 */
namespace Amazon.Services.S3
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;

	public static class Directory
	{
		/// <summary>
		/// Throws IOException when the directory object already exists; otherwise it writes that
		/// object and returns a DirectoryInfo bound to the same client, bucket and normalized path.
		/// </summary>
		public static DirectoryInfo CreateDirectory(AmazonAccount account, string fullpath)
		{
			Match pathMatch = FileSystemHelper.PathRegex.Match(fullpath);

			// When the regex does not match, the bucket and path groups cannot be read, so the
			// call fails with the original path in the message.
			if (!pathMatch.Success)
				throw new ArgumentException(string.Format("Unable to locate the directory specified. directory = \"{0}\".", fullpath));

			string bucket = pathMatch.Groups["bucket"].Value;
			// Both limits are inclusive: a bucket whose length equals MinNameLength or
			// MaxNameLength passes.
			if (bucket.Length > DriveInfo.MaxNameLength || bucket.Length < DriveInfo.MinNameLength)
				throw new ArgumentException("Drive length is beyond the accepted length.");

			string path = FileSystemHelper.NormalizePath(pathMatch.Groups["path"].Value);
			// An empty path skips the length check, so a path that names only the bucket root is
			// accepted.
			if (!string.IsNullOrEmpty(path) && (path.Length > FileSystemInfo.MaxPathLength || path.Length < FileSystemInfo.MinPathLength))
				throw new ArgumentException("Path length is beyond the accepted length.");

			ServiceClient client = new ServiceClient(account, S3Configuration.Default);
			// The existence check and the create call both use ToDirectory(path), so the key that
			// is probed is the same key that is written.
			if (FileSystemHelper.FileExists(client, bucket, FileSystemHelper.ToDirectory(path)))
				throw new System.IO.IOException("Directory already exists and cannot be overwritten.");
			// create the file
			FileSystemHelper.CreateFile(client, bucket, FileSystemHelper.ToDirectory(path));
			// return the directory
			return new DirectoryInfo(client, bucket, path);
		}

		public static void Delete(AmazonAccount account, string fullpath)
		{
			// Defaults to a non-recursive delete.
			Delete(account, fullpath, false);
		}

		public static void Delete(AmazonAccount account, string fullpath, bool recursive)
		{
			// A null account, or a null or empty path, throws ArgumentNullException before any
			// parsing.
			if (account == null)
				throw new ArgumentNullException("account");
			if (string.IsNullOrEmpty(fullpath))
				throw new ArgumentNullException("fullpath");

			Match pathMatch = FileSystemHelper.PathRegex.Match(fullpath);

			if (!pathMatch.Success)
				throw new ArgumentException(string.Format("Unable to locate the directory specified. directory = \"{0}\".", fullpath));

			string bucket = pathMatch.Groups["bucket"].Value;
			if (bucket.Length > DriveInfo.MaxNameLength || bucket.Length < DriveInfo.MinNameLength)
				throw new ArgumentException("Drive length is beyond the accepted length.");

			string path = FileSystemHelper.NormalizePath(pathMatch.Groups["path"].Value);
			if (!string.IsNullOrEmpty(path) && (path.Length > FileSystemInfo.MaxPathLength || path.Length < FileSystemInfo.MinPathLength))
				throw new ArgumentException("Path length is beyond the accepted length.");

			ServiceClient client = new ServiceClient(account, S3Configuration.Default);
			// The directory is passed as the path plus a trailing slash rather than through
			// ToDirectory, and the recursive flag is forwarded unchanged.
			FileSystemHelper.DeleteDirectory(client, bucket, path + '/', recursive);
		}

		public static bool Exists(AmazonAccount account, string fullpath)
		{
			if (account == null)
				throw new ArgumentNullException("account");
			if (string.IsNullOrEmpty(fullpath))
				throw new ArgumentNullException("fullpath");

			Match pathMatch = FileSystemHelper.PathRegex.Match(fullpath);

			if (!pathMatch.Success)
				throw new ArgumentException(string.Format("Unable to locate the directory specified. directory = \"{0}\".", fullpath));

			string bucket = pathMatch.Groups["bucket"].Value;
			if (bucket.Length > DriveInfo.MaxNameLength || bucket.Length < DriveInfo.MinNameLength)
				throw new ArgumentException("Drive length is beyond the accepted length.");

			string path = FileSystemHelper.NormalizePath(pathMatch.Groups["path"].Value);
			if (!string.IsNullOrEmpty(path) && (path.Length > FileSystemInfo.MaxPathLength || path.Length < FileSystemInfo.MinPathLength))
				throw new ArgumentException("Path length is beyond the accepted length.");

			ServiceClient client = new ServiceClient(account, S3Configuration.Default);
			// Returns true only when the directory object itself exists, so a bucket holding keys
			// under the path but lacking that object reports false.
			return (FileSystemHelper.FileExists(client, bucket, FileSystemHelper.ToDirectory(path)));
		}

		public static string[] GetDirectories(AmazonAccount account, string fullpath)
		{
			if (account == null)
				throw new ArgumentNullException("account");
			if (string.IsNullOrEmpty(fullpath))
				throw new ArgumentNullException("fullpath");

			Match pathMatch = FileSystemHelper.PathRegex.Match(fullpath);

			if (!pathMatch.Success)
				throw new ArgumentException(string.Format("Unable to locate the directory specified. directory = \"{0}\".", fullpath));

			string bucket = pathMatch.Groups["bucket"].Value;
			if (bucket.Length > DriveInfo.MaxNameLength || bucket.Length < DriveInfo.MinNameLength)
				throw new ArgumentException("Drive length is beyond the accepted length.");

			string path = FileSystemHelper.NormalizePath(pathMatch.Groups["path"].Value);
			if (!string.IsNullOrEmpty(path) && (path.Length > FileSystemInfo.MaxPathLength || path.Length < FileSystemInfo.MinPathLength))
				throw new ArgumentException("Path length is beyond the accepted length.");

			// Kept for comparison only, so that the directory being listed is dropped from its own
			// results.
			string directory = FileSystemHelper.ToDirectory(path);
			// Results are converted to drive form: with bucket b, a key of docs/sub/ followed by
			// MetadataFilename becomes b:\docs\sub once the metadata name is removed, the slashes
			// are trimmed and the rest become backslashes.
			List<string> directories = new List<string>();

			ServiceClient client = new ServiceClient(account, S3Configuration.Default);
			// retrieve the object paths
			string[] paths = FileSystemHelper.GetObjectPaths(client, bucket, path, false, true, false);

			// enumerate the paths returned to locate sub-directories
			for (int x = 0; x < paths.Length; x++)
			{
				// exclude the derived parent path from the results
				if (!paths[x].Equals(directory, StringComparison.OrdinalIgnoreCase))
				{
					// add the path to the results set
					directories.Add(string.Format("{0}:\\{1}", bucket, paths[x].Replace(FileSystemHelper.MetadataFilename, string.Empty).Trim('/').Replace('/', '\\')));
				}
			}

			// The comparison that drops the parent ignores case, so keys that differ from it only
			// in case are dropped as well.
			return directories.ToArray();
		}

		public static string[] GetFiles(AmazonAccount account, string fullpath)
		{
			if (account == null)
				throw new ArgumentNullException("account");
			if (string.IsNullOrEmpty(fullpath))
				throw new ArgumentNullException("fullpath");

			Match pathMatch = FileSystemHelper.PathRegex.Match(fullpath);

			if (!pathMatch.Success)
				throw new ArgumentException(string.Format("Unable to locate the directory specified. directory = \"{0}\".", fullpath));

			string bucket = pathMatch.Groups["bucket"].Value;
			if (bucket.Length > DriveInfo.MaxNameLength || bucket.Length < DriveInfo.MinNameLength)
				throw new ArgumentException("Drive length is beyond the accepted length.");

			string path = FileSystemHelper.NormalizePath(pathMatch.Groups["path"].Value);
			if (!string.IsNullOrEmpty(path) && (path.Length > FileSystemInfo.MaxPathLength || path.Length < FileSystemInfo.MinPathLength))
				throw new ArgumentException("Path length is beyond the accepted length.");

			// This call differs from the one in GetDirectories only in its second and third flags.
			List<string> files = new List<string>();

			ServiceClient client = new ServiceClient(account, S3Configuration.Default);
			// retrieve the object paths
			string[] paths = FileSystemHelper.GetObjectPaths(client, bucket, path, true, false, false);

			// enumerate the paths returned to collect the files
			for (int x = 0; x < paths.Length; x++)
			{
				// Drops the first path.Length characters, so a path of docs and a key of
				// docs/a.txt give /a.txt.
				string file = paths[x].Substring(path.Length, paths[x].Length - path.Length);

				files.Add(file);
			}

			// Unlike GetDirectories, these names are relative to the path and carry no bucket
			// prefix.
			return files.ToArray();
		}
	}
}
