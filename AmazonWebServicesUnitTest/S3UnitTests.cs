/*
 * Tests the S3 drive, directory, file and path types against a live account, addressing objects
 * with paths like "Test_debug:\sub1\test.txt", where the part before the colon names a drive.
 * DriveInfoTest deletes and recreates the "Test_debug" drive and checks the drive count. The other
 * tests create that drive if it is missing, clear what they will use, then create, inspect and
 * delete directories and files. Because each of them recreates the drive when needed, any of them
 * can run after DriveInfoTest has removed it.
 */
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Amazon.Services.S3;
using Amazon.Services;

namespace Amazon.WebServices.UnitTest
{
    /// <summary>
    /// Test S3 drive.
    /// </summary>
    [TestClass]
    public class S3UnitTests
    {
        [TestMethod]
        public void DriveInfoTest()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            #region 既存のドライブが存在していたら、削除
            // Deleting with true removes the drive together with anything left in it, so the drive
            // count taken next excludes it.
            if (DriveInfo.Exists(account, "Test_debug"))
            {
                DriveInfo.Delete(account, "Test_debug", true);
            }
            #endregion

            DriveInfo[] driveinfos = DriveInfo.GetDrives(account);
            Assert.IsTrue(!DriveInfo.Exists(account, "Test_debug"));

            DriveInfo.Create(account, "Test_debug");

            #region 全てのドライブは、ドライブ数が増えている。
            DriveInfo[] driveinfos2 = DriveInfo.GetDrives(account);
            // If GetDrives returned 3 drives before the Create, it must return 4 now; any drive
            // created or removed elsewhere between the two calls would break this equality.
            Assert.AreEqual<int>(driveinfos.Length + 1, driveinfos2.Length);
            Assert.IsTrue(DriveInfo.Exists(account, "Test_debug"));

            #region テストドライブを削除
            DriveInfo.Delete(account, "Test_debug", true);
            Assert.IsTrue(!DriveInfo.Exists(account, "Test_debug"));
            #endregion
            #endregion
        }

        [TestMethod]
        public void DirectoryTest()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            #region 既存のドライブチェック
            if (!DriveInfo.Exists(account, "Test_debug"))
            {
                DriveInfo.Create(account, "Test_debug");
            }
            #endregion

            #region 既存のファイルがあったら、削除
            // sub1 is removed recursively so that the IsFalse check below, and the later counts of
            // one subdirectory and zero files, start from an empty state.
            if (Directory.Exists(account, "Test_debug:\\sub1\\"))
            {
                Directory.Delete(account, "Test_debug:\\sub1\\", true);
            }
            #endregion

            //Directory作成してみて、リードしてみる。
            #region ディレクトリがなかったらエラー
            Assert.IsFalse(Directory.Exists(account, "Test_debug:\\sub1\\"));
            #endregion

            #region ディレクトリ作った後に、検証
            Directory.CreateDirectory(account, "Test_debug:\\sub1\\");
            Assert.IsTrue(Directory.Exists(account, "Test_debug:\\sub1\\"));
            #endregion

            #region ディレクトリの下にディレクトリを作成してみる。
            // Creating sub2 under sub1 gives sub1 exactly one child directory, which the count of
            // 1 below relies on.
            Directory.CreateDirectory(account, "Test_debug:\\sub1\\sub2\\");
            Assert.IsTrue(Directory.Exists(account, "Test_debug:\\sub1\\sub2\\"));
            #endregion

            #region sub1ディレクトリには、subディレクトリが1つ存在
            string[] directories = Directory.GetDirectories(account, "Test_debug:\\sub1\\");
            Assert.IsTrue(directories.Length == 1);
            #endregion

            #region sub1ディレクトリには、ファイルは0個
            // Only directories were created under sub1, so no file is expected in its listing.
            string[] files = Directory.GetFiles(account, "Test_debug:\\sub1\\");
            Assert.IsTrue(files.Length == 0);
            #endregion

            #region ディレクトリ削除後の存在チェック
            Directory.Delete(account, "Test_debug:\\sub1\\", true);
            Assert.IsFalse(Directory.Exists(account, "Test_debug:\\sub1\\"));
            #endregion
        }

        [TestMethod]
        public void DirectoryInfoTest()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            #region 既存のドライブチェック
            if (!DriveInfo.Exists(account, "Test_debug"))
            {
                DriveInfo.Create(account, "Test_debug");
            }
            #endregion

            #region 既存のファイルがあったら、削除
            if (Directory.Exists(account, "Test_debug:\\sub1\\"))
            {
                Directory.Delete(account, "Test_debug:\\sub1\\", true);
            }
            #endregion

            //Directory作成してみて、リードしてみる。
            DirectoryInfo info = new DirectoryInfo(account, "Test_debug:\\sub1\\");
            Assert.IsFalse(info.Exists);

            info.Create();
            Assert.IsTrue(info.Exists);

            // The name passed is relative to info, so sub2 ends up at Test_debug:\sub1\sub2\, the
            // same place DirectoryTest builds with a full path.
            DirectoryInfo subinfo = info.CreateSubdirectory("sub2");
            Assert.IsTrue(subinfo.Exists);

            DirectoryInfo[] infos = info.GetDirectories();
            Assert.IsTrue(infos.Length == 1);

            // sub2 has no children, so its listing is empty, while sub1 lists just sub2.
            infos = subinfo.GetDirectories();
            Assert.IsTrue(infos.Length == 0);

            #region ディレクトリ削除後の存在チェック
            // The true argument removes sub1 together with sub2; both the instance check and the
            // static Directory.Exists must then report it gone.
            info.Delete(true);
            Assert.IsFalse(info.Exists);
            Assert.IsFalse(Directory.Exists(account, "Test_debug:\\sub1\\"));
            #endregion
        }

        [TestMethod]
        public void FileInfoTest()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            #region 既存のドライブチェック、ファイルがあったら、削除
            if (!DriveInfo.Exists(account, "Test_debug"))
            {
                DriveInfo.Create(account, "Test_debug");
            }
            
            if (File.Exists(account, "Test_debug:\\testdoc.txt"))
            {
                File.Delete(account, "Test_debug:\\testdoc.txt");
            }
            #endregion

            //Create info and create a file.
            FileInfo info = new FileInfo(account, "Test_debug:\\testdoc.txt");
            Assert.IsFalse(info.Exists);

            byte[] data = System.Text.Encoding.Default.GetBytes("Hello World!");
            using (FileStream stream = info.Create())
            {
                stream.Write(data, 0, data.Length);
                stream.Flush();
            }

            #region 検証
            // Exists was false when first read, so Refresh runs after the stream is disposed and
            // before Exists is read again.
            info.Refresh();
            Assert.IsTrue(info.Exists);
            #endregion

            #region ファイル削除後の存在チェック
            // After Delete, both the same FileInfo and a separate File.Exists lookup are expected
            // to report the file missing, with no Refresh in between.
            info.Delete();
            Assert.IsFalse(info.Exists);
            Assert.IsFalse(File.Exists(account, "Test_debug:\\testdoc.txt"));
            #endregion
        }

        [TestMethod]
        public void FileStreamTest()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            #region 既存のドライブチェック
            if (!DriveInfo.Exists(account, "Test_debug"))
            {
                DriveInfo.Create(account, "Test_debug");
            }
            #endregion

            #region 既存のファイルがあったら、削除
            // Removing sub1 also removes any test.txt from an earlier run, so the FileMode.Create
            // write below starts with no file and no sub1 directory.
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

        [TestMethod]
        public void PathTest()
        {
            // The second part starts with a backslash, and System.IO.Path.Combine would return
            // only that part; this test instead expects "bucket:" joined with
            // "\dir1\dir2\test.txt" to give "bucket:\dir1\dir2\test.txt".
            string newpath = Path.Combine("bucket:", "\\dir1\\dir2\\test.txt");

            Assert.AreEqual<string>(newpath, "bucket:\\dir1\\dir2\\test.txt");
        }
    }
}
