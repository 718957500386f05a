/*
 * Tests the S3 file API against one account, using paths such as
 * "offbeat.Test_debug:\createfile.1.txt", where the part before the colon names a drive. Each
 * CreateFile test first deletes any leftover file. It then creates the file through
 * FileInfo.Create, File.WriteAllBytes or File.Create, reads it back, deletes it and checks that it
 * is gone. Initialize runs before every test method, so the shared drive exists before any path on
 * it is used.
 */
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Amazon.Services.S3;
using Amazon.Services;
using S3 = Amazon.Services.S3;

namespace Amazon.WebServices.UnitTest
{
    [TestClass]
    public class S3File
    {
        /// <summary>
        /// Set by Initialize before each test method; the CreateFile tests use it, while
        /// FileStreamTest builds its own account.
        /// </summary>
        public AmazonAccount Account { get; private set; }

        [TestInitialize]
        public void Initialize()
        {
            this.Account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            // No test here deletes this drive, so later runs find it in place and skip Create.
            if( !DriveInfo.Exists(this.Account, "offbeat.Test_debug") )
                DriveInfo.Create(this.Account, "offbeat.Test_debug");
        }

        [TestMethod]
        public void CreateFile_1()
        {
            #region File is created by create method.
            string filepath = "offbeat.Test_debug:\\createfile.1.txt";
            // Removing a file left by an earlier failed run lets the IsFalse(file.Exists) check
            // below hold.
            if (S3.File.Exists(this.Account, filepath))
                S3.File.Delete(this.Account, filepath);

            byte[] data = System.Text.Encoding.Default.GetBytes("Hello World!");

            S3.FileInfo file = new S3.FileInfo(this.Account, filepath);
            Assert.IsFalse(file.Exists);

            //File created.
            using (S3.FileStream stream = file.Create())
            {
                stream.Write(data, 0, data.Length);
                // The stream is disposed at the end of this block, and the next check expects
                // Exists to turn true on the same FileInfo without a Refresh call.
                stream.Flush();
            }

            //Verified writes and reads.
            Assert.IsTrue(file.Exists);
            Assert.IsTrue(S3.File.Exists(this.Account, filepath));
            using (System.IO.StreamReader reader = new System.IO.StreamReader(file.OpenRead()))
            {
                // "Hello World!" is plain ASCII, so the bytes from Encoding.Default read back
                // through StreamReader as the same string.
                Assert.AreEqual<string>("Hello World!", reader.ReadToEnd());
            }

            file.Delete();
            Assert.IsFalse(file.Exists);
            Assert.IsFalse(S3.File.Exists(this.Account, filepath));
            #endregion
        }

        [TestMethod]
        public void CreateFile_2()
        {
            #region File is created by WriteAllBytes method.
            string filepath = "offbeat.Test_debug:\\createfile.2.txt";
            if (S3.File.Exists(this.Account, filepath))
                S3.File.Delete(this.Account, filepath);

            byte[] data = System.Text.Encoding.Default.GetBytes("Hello World!");
            //File was created.
            S3.File.WriteAllBytes(this.Account, filepath, data);

            //Verified.
            Assert.IsTrue(S3.File.Exists(this.Account, filepath));
            Assert.AreEqual<string>("Hello World!", S3.File.ReadAllText(this.Account, filepath));

            S3.File.Delete(this.Account, filepath);
            Assert.IsFalse(S3.File.Exists(this.Account, filepath));
            #endregion
        }

        [TestMethod]
        public void CreateFile_3()
        {
            #region File is created by Create method.
            string filepath = "offbeat.Test_debug:\\createfile.3.txt";

            if (S3.File.Exists(this.Account, filepath))
                S3.File.Delete(this.Account, filepath);

            byte[] data = System.Text.Encoding.Default.GetBytes("Hello World!");

            //File is created.
            S3.FileStream stream = S3.File.Create(this.Account, filepath, data.Length);

            //Verified.
            Assert.IsTrue(S3.File.Exists(this.Account, filepath));

            // File.Create was given data.Length, which is 12 for "Hello World!", and the check
            // above expects the file to exist before any byte is written.
            stream.Write(data, 0, data.Length);
            stream.Flush();
            // No using block wraps this stream, so it is closed explicitly, and the content is
            // read back only after that.
            stream.Close();

            //Verified writes and reads.
            Assert.IsTrue(S3.File.Exists(this.Account, filepath));
            using (System.IO.StreamReader reader = new System.IO.StreamReader(S3.File.OpenRead(this.Account, filepath)))
            {
                Assert.AreEqual<string>("Hello World!", reader.ReadToEnd());
            }

            S3.File.Delete(this.Account, filepath);
            Assert.IsFalse(S3.File.Exists(this.Account, filepath));
            #endregion
        }

        [TestMethod]
        public void FileStreamTest()
        {
            // Unlike the other tests, this one builds its own account and works on the
            // "Test_debug" drive rather than the one Initialize prepares.
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            #region 既存のドライブチェック
            if (!DriveInfo.Exists(account, "Test_debug"))
            {
                DriveInfo.Create(account, "Test_debug");
            }
            #endregion

            #region 既存のファイルがあったら、削除
            // Deleting sub1 recursively clears any test.txt from an earlier run; the write below
            // then expects FileMode.Create to make the file even though sub1 no longer exists.
            if (Directory.Exists(account, "Test_debug:\\sub1\\"))
            {
                Directory.Delete(account, "Test_debug:\\sub1\\", true);
            }
            #endregion

            byte[] data = System.Text.UTF8Encoding.UTF8.GetBytes("Hello World!");

            FileStream stream = new FileStream(account, "Test_debug:\\sub1\\test.txt", System.IO.FileMode.Create);

            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();

            string value = File.ReadAllText(account, "Test_debug:\\sub1\\test.txt");
            Assert.AreEqual<string>(value, "Hello World!");
        }
    }
}
