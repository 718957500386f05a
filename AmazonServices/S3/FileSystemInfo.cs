namespace Amazon.Services.S3
{
	using System;
	using System.Text.RegularExpressions;

	/// <summary>
	/// What DirectoryInfo and FileInfo share: the drive (bucket), the key path inside it, and the
	/// client that reaches them.
	/// </summary>
	public abstract class FileSystemInfo
	{
		/// <summary>
		/// The longest key the service accepts.
		/// </summary>
		public const int MaxPathLength = 1024;
		public const int MinPathLength = 1;

		#region Members and Properties
		private ServiceClient _client;
		private string _bucket;
		private string _path;

		internal ServiceClient Client { get { return this._client; } }
		internal string Bucket { get { return this._bucket; } }
		/// <summary>
		/// The normalized key path, "dir/file"; empty for the drive's root.
		/// </summary>
		internal string Path { get { return this._path; } }

		/// <summary>
		/// The last part of the path; the drive's name for its root.
		/// </summary>
		public string Name
		{
			get
			{
				if (string.IsNullOrEmpty(this._path))
					return this._bucket;
				return this._path.Substring(this._path.LastIndexOf('/') + 1);
			}
		}

		public abstract bool Exists { get; }
		#endregion
		#region Constructors
		internal FileSystemInfo(ServiceClient client, string bucket, string path)
		{
			this._client = client;
			this._bucket = bucket;
			this._path = FileSystemHelper.NormalizePath(path);
		}

		/// <summary>
		/// Parses "bucket:\path" and checks the lengths as Directory does, before any request.
		/// </summary>
		internal FileSystemInfo(AmazonAccount account, string fullpath)
		{
			if (account == null)
				throw new ArgumentNullException("account");
			if (string.IsNullOrEmpty(fullpath))
				throw new ArgumentNullException("fullpath");

			Match pathMatch = FileSystemHelper.PathRegex.Match(fullpath);

			if (!pathMatch.Success)
				throw new ArgumentException(string.Format("Unable to locate the path specified. path = \"{0}\".", fullpath));

			string bucket = pathMatch.Groups["bucket"].Value;
			if (bucket.Length > DriveInfo.MaxNameLength || bucket.Length < DriveInfo.MinNameLength)
				throw new ArgumentException("Drive length is beyond the accepted length.");

			string path = FileSystemHelper.NormalizePath(pathMatch.Groups["path"].Value);
			if (!string.IsNullOrEmpty(path) && (path.Length > MaxPathLength || path.Length < MinPathLength))
				throw new ArgumentException("Path length is beyond the accepted length.");

			this._client = new ServiceClient(account, S3Configuration.Default);
			this._bucket = bucket;
			this._path = path;
		}
		#endregion
	}
}
