namespace Amazon.Services.S3
{
	using System;

	/// <summary>
	/// A directory of a drive, kept as its marker object "dir/_dirMetadata".
	/// </summary>
	public class DirectoryInfo : FileSystemInfo
	{
		#region Constructors
		public DirectoryInfo(ServiceClient client, string bucket, string path)
			: base(client, bucket, path)
		{
		}

		public DirectoryInfo(AmazonAccount account, string fullpath)
			: base(account, fullpath)
		{
		}
		#endregion
		#region Methods
		/// <summary>
		/// Asks the service whether the marker exists.
		/// </summary>
		public override bool Exists
		{
			get { return FileSystemHelper.FileExists(this.Client, this.Bucket, FileSystemHelper.ToDirectory(this.Path)); }
		}

		public void Create()
		{
			FileSystemHelper.CreateFile(this.Client, this.Bucket, FileSystemHelper.ToDirectory(this.Path));
		}

		/// <summary>
		/// The name is relative to this directory.
		/// </summary>
		public DirectoryInfo CreateSubdirectory(string name)
		{
			DirectoryInfo directory = new DirectoryInfo(this.Client, this.Bucket, string.Format("{0}/{1}", this.Path, name));
			directory.Create();
			return directory;
		}

		/// <summary>
		/// The directories one level down.
		/// </summary>
		public DirectoryInfo[] GetDirectories()
		{
			string[] paths = FileSystemHelper.GetObjectPaths(this.Client, this.Bucket, this.Path, false, true, false);
			DirectoryInfo[] directories = new DirectoryInfo[paths.Length];
			for (int x = 0; x < paths.Length; x++)
				directories[x] = new DirectoryInfo(this.Client, this.Bucket, paths[x].Substring(0, paths[x].Length - FileSystemHelper.MetadataFilename.Length));
			return directories;
		}

		/// <summary>
		/// The files directly in this directory.
		/// </summary>
		public FileInfo[] GetFiles()
		{
			string[] paths = FileSystemHelper.GetObjectPaths(this.Client, this.Bucket, this.Path, true, false, false);
			FileInfo[] files = new FileInfo[paths.Length];
			for (int x = 0; x < paths.Length; x++)
				files[x] = new FileInfo(this.Client, this.Bucket, paths[x]);
			return files;
		}

		/// <summary>
		/// Without recursion only an empty directory is deleted.
		/// </summary>
		public void Delete(bool recursive)
		{
			FileSystemHelper.DeleteDirectory(this.Client, this.Bucket, this.Path + '/', recursive);
		}
		#endregion
	}
}
