/*
 * Checks the S3 file-system classes, whose paths are a drive name, a colon and backslash-separated
 * folders. Each test rebuilds the same drive and deletes it recursively afterwards, so no test
 * sees another's files. The tests cover access control, one-level listings, deletes that must
 * refuse non-empty targets, binary round trips, listings that span pages, folder names with "&",
 * and paths rejected before any request is made.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Amazon.Services;
using Amazon.Services.S3;
using S3 = Amazon.Services.S3;

namespace Amazon.WebServices.UnitTest
{
    /// <summary>
    /// Each test starts from drive "filesystem-test" holding a\f.txt, a\b\g.txt and a\b\c.
    /// </summary>
    [TestClass]
    public class S3FileSystemTest
    {
        private const string Drive = "filesystem-test";
        private AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

        [TestInitialize]
        public void Initialize()
        {
            if (DriveInfo.Exists(this.account, Drive))
                DriveInfo.Delete(this.account, Drive, true);
            // Each CreateSubdirectory returns the new folder, so the chain builds a, then a\b,
            // then a\b\c.
            DriveInfo.Create(this.account, Drive).RootDirectory.CreateSubdirectory("a").CreateSubdirectory("b").CreateSubdirectory("c");
            S3.File.WriteAllBytes(this.account, Drive + ":\\a\\f.txt", new byte[] { 65 });
            S3.File.WriteAllBytes(this.account, Drive + ":\\a\\b\\g.txt", new byte[] { 65 });
        }

        [TestCleanup]
        public void Cleanup()
        {
            DriveInfo.Delete(this.account, Drive, true);
        }

        [TestMethod]
        public void AccessControlGoesPublicAndBack()
        {
            S3.FileInfo file = new S3.FileInfo(this.account, Drive + ":\\a\\f.txt");
            // A newly written file starts out Private.
            Assert.AreEqual(AccessControlModes.Private, file.GetAccessControl());
            file.SetAccessControl(AccessControlModes.Public);
            Assert.AreEqual(AccessControlModes.Public, file.GetAccessControl());
            file.SetAccessControl(AccessControlModes.Private);
            Assert.AreEqual(AccessControlModes.Private, file.GetAccessControl());
        }

        [TestMethod]
        public void ListingsGoOneLevelDown()
        {
            S3.DirectoryInfo folder = new S3.DirectoryInfo(this.account, Drive + ":\\a");
            // Only files directly in a are listed: f.txt, not g.txt from a\b.
            S3.FileInfo[] files = folder.GetFiles();
            Assert.AreEqual(1, files.Length);
            Assert.AreEqual("f.txt", files[0].Name);
            S3.DirectoryInfo[] directories = folder.GetDirectories();
            Assert.AreEqual(1, directories.Length);
            Assert.AreEqual("b", directories[0].Name);
            // A drive name and a colon with nothing after it stand for the drive's root, where
            // only folder a lies.
            directories = new S3.DirectoryInfo(this.account, Drive + ":").GetDirectories();
            Assert.AreEqual(1, directories.Length);
            Assert.AreEqual("a", directories[0].Name);
        }

        [TestMethod]
        public void DeleteWithoutRecursionLeavesWhatHoldsSomething()
        {
            try
            {
                // a\b holds g.txt and folder c, so a non-recursive delete must throw IOException
                // and leave it in place.
                S3.Directory.Delete(this.account, Drive + ":\\a\\b", false);
                Assert.Fail("No exception");
            }
            catch (System.IO.IOException)
            {
            }
            Assert.IsTrue(S3.Directory.Exists(this.account, Drive + ":\\a\\b"));

            try
            {
                // Refusing to delete a non-empty drive surfaces as AmazonException, not
                // IOException.
                DriveInfo.Delete(this.account, Drive, false);
                Assert.Fail("No exception");
            }
            catch (AmazonException)
            {
            }
            Assert.IsTrue(DriveInfo.Exists(this.account, Drive));
        }

        [TestMethod]
        public void BinaryFileReadsBackUnchanged()
        {
            // Bytes across the whole range, some with the high bit set, show that no text
            // conversion is applied on write or read.
            byte[] data = new byte[] { 0, 128, 255, 192 };
            S3.File.WriteAllBytes(this.account, Drive + ":\\a\\data.bin", data);
            using (System.IO.Stream stream = S3.File.OpenRead(this.account, Drive + ":\\a\\data.bin"))
                CollectionAssert.AreEqual(data, new System.IO.BinaryReader(stream).ReadBytes(16));
        }

        /// <summary>
        /// 11 files take two pages of the stand-in's listing, which holds ten keys; the drive's
        /// cleanup deletes them all.
        /// </summary>
        [TestMethod]
        public void ListingsReadEveryPage()
        {
            S3.DirectoryInfo folder = new S3.DirectoryInfo(this.account, Drive + ":\\a").CreateSubdirectory("many");
            // Writes 11 empty files named 0.txt to 10.txt.
            for (int i = 0; i < 11; i++)
                S3.File.WriteAllBytes(this.account, String.Format("{0}:\\a\\many\\{1}.txt", Drive, i), new byte[0]);
            // A count of 11 rather than 10 shows the second page was read.
            Assert.AreEqual(11, folder.GetFiles().Length);
        }

        /// <summary>
        /// The "&amp;" of a folder's name stays in the listing's prefix, so only that folder goes.
        /// </summary>
        [TestMethod]
        public void DeleteFolderNamedWithAmpersandKeepsTheOthers()
        {
            S3.Directory.CreateDirectory(this.account, Drive + ":\\a&b");
            // Folder a shares the leading letter of "a&b", so a prefix cut at the "&" would also
            // take a\f.txt.
            S3.Directory.Delete(this.account, Drive + ":\\a&b", true);
            Assert.IsFalse(S3.Directory.Exists(this.account, Drive + ":\\a&b"));
            Assert.IsTrue(S3.File.Exists(this.account, Drive + ":\\a\\f.txt"));
        }

        /// <summary>
        /// The stand-in would answer these calls, so ArgumentException shows none was made.
        /// </summary>
        [TestMethod]
        public void PathWithoutValidDriveThrowsArgumentException()
        {
            // A path with no drive, one with drive "ab", and one with a 64-character drive name;
            // each must be refused.
            string[] paths = new string[] { "\\a\\f.txt", "ab:\\a\\f.txt", new string('a', 64) + ":\\a\\f.txt" };
            for (int i = 0; i < paths.Length; i++)
            {
                try
                {
                    // Exists would otherwise return a bool; here it must throw ArgumentException
                    // instead.
                    S3.File.Exists(this.account, paths[i]);
                    Assert.Fail(paths[i]);
                }
                catch (ArgumentException)
                {
                }
            }
            try
            {
                // The same two-letter name is refused when creating a drive as well.
                DriveInfo.Create(this.account, "ab");
                Assert.Fail("ab");
            }
            catch (ArgumentException)
            {
            }
        }
    }
}
