namespace Amazon.Services.S3
{
	using System;
	using System.IO;

	/// <summary>
	/// A file of a drive, kept as the object under its key path.
	/// </summary>
	public class FileInfo : FileSystemInfo
	{
		#region Constructors
		public FileInfo(AmazonAccount account, string fullpath)
			: base(account, fullpath)
		{
		}

		internal FileInfo(ServiceClient client, string bucket, string path)
			: base(client, bucket, path)
		{
		}
		#endregion
		#region Methods
		/// <summary>
		/// Asked of the service at each read.
		/// </summary>
		public override bool Exists
		{
			get { return FileSystemHelper.FileExists(this.Client, this.Bucket, this.Path); }
		}

		/// <summary>
		/// Stores the file at once, empty; what is written to the stream replaces it.
		/// </summary>
		public FileStream Create()
		{
			return new FileStream(this, FileMode.Create, 0);
		}

		public Stream OpenRead()
		{
			return new MemoryStream(FileSystemHelper.ReadFile(this.Client, this.Bucket, this.Path), false);
		}

		public void Delete()
		{
			FileSystemHelper.DeleteFile(this.Client, this.Bucket, this.Path);
		}

		/// <summary>
		/// Nothing is cached, since Exists asks the service each time.
		/// </summary>
		public void Refresh()
		{
		}

		public AccessControlModes GetAccessControl()
		{
			return FileSystemHelper.GetAccessControl(this.Client, this.Bucket, this.Path);
		}

		public void SetAccessControl(AccessControlModes mode)
		{
			FileSystemHelper.SetAccessControl(this.Client, this.Bucket, this.Path, mode);
		}
		#endregion
	}
}
