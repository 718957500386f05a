/*
 * Each method parses "bucket:\path" into a FileInfo, which checks the lengths and builds its own
 * client, then hands the work to that FileInfo or to FileSystemHelper.
 */
namespace Amazon.Services.S3
{
	using System;
	using System.IO;

	/// <summary>
	/// Static entry points for files at "bucket:\path".
	/// </summary>
	public static class File
	{
		public static bool Exists(AmazonAccount account, string path)
		{
			return new FileInfo(account, path).Exists;
		}

		public static void Delete(AmazonAccount account, string path)
		{
			new FileInfo(account, path).Delete();
		}

		public static void WriteAllBytes(AmazonAccount account, string path, byte[] bytes)
		{
			FileInfo file = new FileInfo(account, path);
			// Writes the bytes with one WriteFile call, without first storing an empty file as
			// Create does.
			FileSystemHelper.WriteFile(file.Client, file.Bucket, file.Path, bytes);
		}

		public static string ReadAllText(AmazonAccount account, string path)
		{
			FileInfo file = new FileInfo(account, path);
			// Decodes the whole object with FileSystemHelper.Encoding.
			return FileSystemHelper.Encoding.GetString(FileSystemHelper.ReadFile(file.Client, file.Bucket, file.Path));
		}

		/// <summary>
		/// The file exists as soon as this returns, before anything is written.
		/// </summary>
		public static FileStream Create(AmazonAccount account, string path, int bufferSize)
		{
			return new FileStream(new FileInfo(account, path), FileMode.Create, bufferSize);
		}

		public static Stream OpenRead(AmazonAccount account, string path)
		{
			// The whole object is read into a read-only memory stream before this returns.
			return new FileInfo(account, path).OpenRead();
		}
	}
}
