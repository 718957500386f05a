namespace Amazon.Services.S3
{
	using System;

	/// <summary>
	/// Builds "bucket:\path" strings.
	/// </summary>
	public static class Path
	{
		/// <summary>
		/// Joins the parts with one backslash, keeping the drive of the first: "bucket:" and
		/// "\dir\file" give "bucket:\dir\file".
		/// </summary>
		public static string Combine(string path1, string path2)
		{
			return string.Format("{0}\\{1}", path1.TrimEnd('\\'), path2.TrimStart('\\'));
		}
	}
}
