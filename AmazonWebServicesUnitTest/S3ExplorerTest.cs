/*
 * Drives the sample's main form through its S3Explorer tree. Each test rebuilds a drive with one
 * root file and one folder holding a file, opens the form, and waits for the account node and then
 * the drive node to appear. Nodes load while messages are pumped, so WaitForNode is used before
 * any node is read. A menu click does not return until its dialog closes, so ClickMenu starts a
 * timer first, and AnswerDialog fills in and confirms the dialog on a tick. Cleanup lets loading
 * settle before it closes the form and deletes the drive.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Amazon.Services;
using Amazon.Services.S3;
using Amazon.Services.S3.Controls;
using Amazon.Services.S3.Samples;

namespace Amazon.WebServices.UnitTest
{
    /// <summary>
    /// Runs the sample's main form against the stand-in, under Xvfb. Each test starts from drive
    /// "explorer-test" holding "readme.txt" and folder "music" with "song.txt".
    /// </summary>
    [TestClass]
    public class S3ExplorerTest
    {
        private const string Drive = "explorer-test";
        private AmazonAccount account;
        private frmMain form;
        private S3Explorer tree;
        private TreeNode driveNode;
        /// <summary>
        /// Text that AnswerDialog types into a dialog's txtValue box; ClickMenu sets it, and null
        /// leaves the box empty.
        /// </summary>
        private string answer;

        [TestInitialize]
        public void Initialize()
        {
            this.account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);
            // Recursively removes a drive left over from an earlier run, so Create starts from an
            // empty drive.
            if (DriveInfo.Exists(this.account, Drive))
                DriveInfo.Delete(this.account, Drive, true);
            DriveInfo.Create(this.account, Drive);
            Directory.CreateDirectory(this.account, Drive + ":\\music");
            File.WriteAllBytes(this.account, Drive + ":\\music\\song.txt", new byte[] { 65 });
            File.WriteAllBytes(this.account, Drive + ":\\readme.txt", new byte[] { 65 });

            this.form = new frmMain();
            this.form.Show();
            // Find searches all nested controls; indexing [0] throws if the form has no control of
            // that name.
            this.tree = (S3Explorer)this.form.Controls.Find("s3Explorer1", true)[0];
            // The drive node sits under the "Amazon" node; driveNode is null if either fails to
            // appear within ten seconds.
            this.driveNode = WaitForNode(WaitForNode(this.tree.Nodes, "Amazon").Nodes, Drive);
        }

        [TestCleanup]
        public void Cleanup()
        {
            // A null text only pumps messages for half a second, so pending loads can finish
            // before the form closes.
            WaitForNode(this.tree.Nodes, null);
            this.form.Close();
            DriveInfo.Delete(this.account, Drive, true);
        }

        [TestMethod]
        public void TreeLoadsDrivesAndFolders()
        {
            Assert.IsNotNull(this.driveNode);
            Assert.IsNotNull(WaitForNode(this.driveNode.Nodes, "music"));
        }

        [TestMethod]
        public void SelectingDriveAndFolderListsTheirFiles()
        {
            ListBox files = (ListBox)this.form.Controls.Find("lstFiles", true)[0];
            this.tree.SelectedNode = this.driveNode;
            // The drive lists only its root file, not song.txt, which lies in the music folder.
            CollectionAssert.AreEqual(new object[] { "readme.txt" }, files.Items);
            this.tree.SelectedNode = WaitForNode(this.driveNode.Nodes, "music");
            CollectionAssert.AreEqual(new object[] { "song.txt" }, files.Items);
        }

        [TestMethod]
        public void AddDirectoryCreatesTheAnsweredFolder()
        {
            this.tree.SelectedNode = this.driveNode;
            // The dialog gets "video" as its text and is confirmed with OK.
            ClickMenu("mnuAddDirectory", "video");
            Assert.IsNotNull(WaitForNode(this.driveNode.Nodes, "video"));
            Assert.IsTrue(Directory.Exists(this.account, Drive + ":\\video"));
        }

        /// <summary>
        /// The drive's node is reloaded, and the tree keeps its one account node.
        /// </summary>
        [TestMethod]
        public void DeleteDirectoryRemovesTheConfirmedFolder()
        {
            this.tree.SelectedNode = WaitForNode(this.driveNode.Nodes, "music");
            // A null answer leaves any text box empty; the confirmation is answered with Yes.
            ClickMenu("mnuDeleteDirectory", null);
            Assert.IsFalse(Directory.Exists(this.account, Drive + ":\\music"));
            Assert.AreEqual(0, this.driveNode.Nodes.Count);
            Assert.AreEqual(1, this.tree.Nodes.Count);
        }

        /// <summary>
        /// A load that fails on a pool thread, here with the service out of reach, is reported
        /// in a message, and the program goes on.
        /// </summary>
        [TestMethod]
        public void FailedLoadIsReported()
        {
            // Lets the fixture's form finish loading first, so that only the second form's load
            // meets the changed URL.
            WaitForNode(this.tree.Nodes, null);
            string url = S3Configuration.Default.ServiceUrl;
            // The default configuration is shared by every test, so the finally block restores the
            // URL.
            S3Configuration.Default.ServiceUrl = "http://127.0.0.1:1";
            Timer timer = new Timer();
            timer.Interval = 200;
            // AnswerDialog stops the timer only once it finds an OK or Yes button, so a stopped
            // timer shows the failure message was shown and closed.
            timer.Tick += new EventHandler(this.AnswerDialog);
            timer.Start();
            frmMain other = new frmMain();
            try
            {
                other.Show();
                DateTime deadline = DateTime.Now.AddSeconds(10);
                while (timer.Enabled && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                // Still enabled after ten seconds means no message box with such a button
                // appeared.
                Assert.IsFalse(timer.Enabled);
            }
            finally
            {
                S3Configuration.Default.ServiceUrl = url;
                timer.Dispose();
                other.Close();
            }
        }

        /// <summary>
        /// Pumps the form's messages until a node with this text is among the nodes, for up to ten
        /// seconds; a null text just waits for loading to settle.
        /// </summary>
        private static TreeNode WaitForNode(TreeNodeCollection nodes, string text)
        {
            // With text null no node matches, so the loop usually runs the full half second and
            // returns null.
            DateTime deadline = DateTime.Now.AddSeconds(text == null ? 0.5 : 10);
            while (DateTime.Now < deadline)
            {
                Application.DoEvents();
                for (int i = 0; i < nodes.Count; i++)
                    if (nodes[i].Text == text)
                        return nodes[i];
                System.Threading.Thread.Sleep(20);
            }
            return null;
        }

        /// <summary>
        /// Clicks the tree's menu item; the dialog it opens is answered with the text given, then OK
        /// or Yes.
        /// </summary>
        private void ClickMenu(string name, string answer)
        {
            this.answer = answer;
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += new EventHandler(this.AnswerDialog);
            timer.Start();
            // The menu items are private instance fields of S3Explorer, read by reflection; a
            // renamed field makes GetField return null and GetValue throw.
            ToolStripMenuItem item = (ToolStripMenuItem)typeof(S3Explorer).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.tree);
            item.PerformClick();
            // PerformClick has returned, so the dialog is closed and the timer is no longer
            // needed.
            timer.Dispose();
        }

        private void AnswerDialog(object sender, EventArgs e)
        {
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                Form dialog = Application.OpenForms[i];
                Control[] text = dialog.Controls.Find("txtValue", true);
                // The text is set before the button is clicked, so the dialog reads the answer
                // when it closes.
                if (text.Length > 0)
                    text[0].Text = this.answer;
                for (int j = 0; j < dialog.Controls.Count; j++)
                {
                    Button button = dialog.Controls[j] as Button;
                    // Buttons are matched only among direct child controls and by exact caption;
                    // the timer is stopped first so no later tick answers another dialog.
                    if (button != null && (button.Text == "OK" || button.Text == "Yes"))
                    {
                        ((Timer)sender).Stop();
                        button.PerformClick();
                        return;
                    }
                }
            }
        }
    }
}
