namespace Amazon.Services.S3
{
	using System;
	using System.IO;

	/// <summary>
	/// A stream over a file of a drive. What is written is kept in memory and stored on Flush
	/// and on Close.
	/// </summary>
	public class FileStream : Stream
	{
		#region Members and Properties
		private FileInfo _file;
		private MemoryStream _buffer;

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return true; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { return this._buffer.Length; } }
		public override long Position { get { return this._buffer.Position; } set { this._buffer.Position = value; } }
		#endregion
		#region Constructors
		public FileStream(AmazonAccount account, string fullpath, FileMode mode)
			: this(new FileInfo(account, fullpath), mode, 0)
		{
		}

		/// <summary>
		/// Open and Append, and OpenOrCreate on a file that exists, start from the stored
		/// contents; every other mode stores the file empty at once.
		/// </summary>
		internal FileStream(FileInfo file, FileMode mode, int bufferSize)
		{
			this._file = file;
			this._buffer = new MemoryStream(bufferSize);
			if (mode == FileMode.Open || mode == FileMode.Append || (mode == FileMode.OpenOrCreate && file.Exists))
			{
				byte[] contents = FileSystemHelper.ReadFile(file.Client, file.Bucket, file.Path);
				this._buffer.Write(contents, 0, contents.Length);
				if (mode != FileMode.Append)
					this._buffer.Position = 0;
			}
			else
				FileSystemHelper.CreateFile(file.Client, file.Bucket, file.Path);
		}
		#endregion
		#region Methods
		public override void Flush()
		{
			FileSystemHelper.WriteFile(this._file.Client, this._file.Bucket, this._file.Path, this._buffer.ToArray());
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return this._buffer.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return this._buffer.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			this._buffer.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			this._buffer.Write(buffer, offset, count);
		}

		/// <summary>
		/// Close and Dispose store what was written, once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this._buffer != null)
			{
				this.Flush();
				this._buffer.Dispose();
				this._buffer = null;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
