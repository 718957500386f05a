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
            S3.FileInfo[] files = folder.GetFiles();
            Assert.AreEqual(1, files.Length);
            Assert.AreEqual("f.txt", files[0].Name);
            S3.DirectoryInfo[] directories = folder.GetDirectories();
            Assert.AreEqual(1, directories.Length);
            Assert.AreEqual("b", directories[0].Name);
            directories = new S3.DirectoryInfo(this.account, Drive + ":").GetDirectories();
            Assert.AreEqual(1, directories.Length);
            Assert.AreEqual("a", directories[0].Name);
        }

        [TestMethod]
        public void DeleteWithoutRecursionLeavesWhatHoldsSomething()
        {
            try
            {
                S3.Directory.Delete(this.account, Drive + ":\\a\\b", false);
                Assert.Fail("No exception");
            }
            catch (System.IO.IOException)
            {
            }
            Assert.IsTrue(S3.Directory.Exists(this.account, Drive + ":\\a\\b"));

            try
            {
                DriveInfo.Delete(this.account, Drive, false);
                Assert.Fail("No exception");
            }
            catch (AmazonException)
            {
            }
            Assert.IsTrue(DriveInfo.Exists(this.account, Drive));
        }

        /// <summary>
        /// The stand-in would answer these calls, so ArgumentException shows none was made.
        /// </summary>
        [TestMethod]
        public void PathWithoutValidDriveThrowsArgumentException()
        {
            string[] paths = new string[] { "\\a\\f.txt", "ab:\\a\\f.txt", new string('a', 64) + ":\\a\\f.txt" };
            for (int i = 0; i < paths.Length; i++)
            {
                try
                {
                    S3.File.Exists(this.account, paths[i]);
                    Assert.Fail(paths[i]);
                }
                catch (ArgumentException)
                {
                }
            }
            try
            {
                DriveInfo.Create(this.account, "ab");
                Assert.Fail("ab");
            }
            catch (ArgumentException)
            {
            }
        }
    }
}
