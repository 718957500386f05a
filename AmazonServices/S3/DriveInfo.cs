/*
 * Lists, creates, checks and deletes the account's buckets as drives, each through a ServiceClient
 * built with the default S3 configuration. The static calls get their client from CreateClient,
 * which checks the account and the name's length first. They then send a dictionary with the
 * bucket and the HTTP method; GetDrives sends only the method. A DriveInfo keeps the client it was
 * made with, so its instance Delete and RootDirectory reuse that client's account.
 */
namespace Amazon.Services.S3
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Xml;

	/// <summary>
	/// A drive is a bucket of the account; its root directory holds the keys of the bucket.
	/// </summary>
	public class DriveInfo
	{
		/// <summary>
		/// The lengths the service allows for a bucket name.
		/// </summary>
		public const int MaxNameLength = 63;
		/// <summary>
		/// Both bounds are inclusive: "abc" (3) and a 63-character name pass CreateClient, while
		/// "ab" (2) throws ArgumentException.
		/// </summary>
		public const int MinNameLength = 3;

		#region Members and Properties
		private ServiceClient _client;
		private string _name;

		public string Name { get { return this._name; } }

		/// <summary>
		/// A new DirectoryInfo is made on each read, sharing this drive's client; the empty path
		/// stands for the bucket's root.
		/// </summary>
		public DirectoryInfo RootDirectory { get { return new DirectoryInfo(this._client, this._name, string.Empty); } }
		#endregion
		#region Methods and Constructors
		private DriveInfo(ServiceClient client, string name)
		{
			this._client = client;
			this._name = name;
		}

		public static DriveInfo[] GetDrives(AmazonAccount account)
		{
			if (account == null)
				throw new ArgumentNullException("account");

			ServiceClient client = new ServiceClient(account, S3Configuration.Default);
			IDictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("method", "GET");
			// Only the method is given, with no bucket parameter.
			Response response = client.Invoke(parameters, null);
			if (response.Status != HttpStatusCode.OK)
				throw new IOException("Unable to list drives");

			List<DriveInfo> drives = new List<DriveInfo>();
			using (XmlReader reader = XmlReader.Create(new StringReader(response.Body)))
			{
				// Every Name element in the reply becomes a drive, in document order.
				while (reader.ReadToFollowing("Name"))
					drives.Add(new DriveInfo(client, reader.ReadElementString("Name")));
			}
			return drives.ToArray();
		}

		public static DriveInfo Create(AmazonAccount account, string name)
		{
			ServiceClient client = CreateClient(account, name);
			Response response = client.Invoke(CreateParameters(name, "PUT"), null);
			if (response.Status != HttpStatusCode.OK)
				throw new IOException("Unable to create drive");
			return new DriveInfo(client, name);
		}

		/// <summary>
		/// Only NotFound gives false; other errors are rethrown.
		/// </summary>
		public static bool Exists(AmazonAccount account, string name)
		{
			ServiceClient client = CreateClient(account, name);
			try
			{
				// The status is not checked here: any reply that Invoke returns without throwing
				// counts as an existing drive.
				client.Invoke(CreateParameters(name, "HEAD"), null);
			}
			catch (AmazonException exc)
			{
				if (exc.StatusCode == HttpStatusCode.NotFound)
					return false;
				throw;
			}
			return true;
		}

		/// <summary>
		/// Recursive empties the drive first; otherwise a drive that holds anything is not deleted.
		/// </summary>
		public static void Delete(AmazonAccount account, string name, bool recursive)
		{
			ServiceClient client = CreateClient(account, name);
			// The contents are removed from the root "/" first, so the bucket's DELETE is sent
			// last.
			if (recursive)
				FileSystemHelper.DeleteDirectory(client, name, "/", true);
			Response response = client.Invoke(CreateParameters(name, "DELETE"), null);
			// Success here is 204 NoContent, unlike the 200 OK that GetDrives and Create expect.
			if (response.Status != HttpStatusCode.NoContent)
				throw new IOException("Unable to delete drive");
		}

		public void Delete()
		{
			// Uses the account of the client this drive was made with, and is never recursive.
			Delete(this._client.Account, this._name, false);
		}

		/// <summary>
		/// The name's length is checked before any request is made.
		/// </summary>
		private static ServiceClient CreateClient(AmazonAccount account, string name)
		{
			if (account == null)
				throw new ArgumentNullException("account");
			// An empty name throws ArgumentNullException, not the length ArgumentException below.
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");
			if (name.Length > MaxNameLength || name.Length < MinNameLength)
				throw new ArgumentException("Drive length is beyond the accepted length.");
			return new ServiceClient(account, S3Configuration.Default);
		}

		private static IDictionary<string, string> CreateParameters(string name, string method)
		{
			IDictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("bucket", name);
			parameters.Add("method", method);
			return parameters;
		}
		#endregion
	}
}
