/*
 * Shows an account's drives and their nested directories as a tree that fills itself on
 * thread-pool threads. Loading starts once the window handle exists: a work item adds a root node
 * for the account. Each node's Tag (account, drive or directory) decides which Update method lists
 * its children. Every child is added on the UI thread through Invoke and then gets its own work
 * item, so the tree fills level by level. Context menus attached per node kind create, delete or
 * refresh items and then reload the affected node, and selecting a node raises the event that
 * matches its Tag type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Amazon.Services;
using System.Threading;
using Amazon.Services.S3.Forms;
using System.IO;

namespace Amazon.Services.S3.Controls
{
    public partial class S3Explorer : TreeView
    {
        #region Members and Properties

        /// <summary>
        /// Account whose drives form the top level of the tree; the constructor fills it from the
        /// sample's settings, and UpdateNode reads it when it builds the root node.
        /// </summary>
        private AmazonAccount _account;
        /// <summary>
        /// Gets or sets the Account of this AmazonS3 TreeView.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AmazonAccount Account { get { return this._account; } set { this._account = value; } }

        private bool IsUpdating { get { return this._isUpdating; } set { this._isUpdating = value; } }

        #endregion
        #region Methods and Constructors

        /// <summary>
        /// Reads credentials from the application settings, so a new control already has an account
        /// before any host assigns one.
        /// </summary>
        public S3Explorer()
        {
            this.Account = new AmazonAccount(Amazon.Services.S3.Samples.Properties.Settings.Default.AccessID, Amazon.Services.S3.Samples.Properties.Settings.Default.SecretAccessID);
            // Image order matters because nodes refer to pictures by index: document is 0, folder
            // 1, stop 2 and globe 3, matching the indexes the Update methods set (3 for the
            // account, 2 for drives, 1 for directories).
            this.ImageList = new System.Windows.Forms.ImageList();
            this.ImageList.Images.Add(Amazon.Services.S3.Samples.Properties.Resources.document_16);
            this.ImageList.Images.Add(Amazon.Services.S3.Samples.Properties.Resources.folder_16);
            this.ImageList.Images.Add(Amazon.Services.S3.Samples.Properties.Resources.stop_16);
            this.ImageList.Images.Add(Amazon.Services.S3.Samples.Properties.Resources.globe_16);
            InitializeComponent();
        }

        /// <summary>
        /// Lets pool threads run AddNode on the UI thread through Invoke.
        /// </summary>
        private delegate void AddNodeHandler(System.Windows.Forms.TreeNode parent, System.Windows.Forms.TreeNode node);

        private delegate void ClearChildNodesHandler(System.Windows.Forms.TreeNode node);

        /// <summary>
        /// Matches MessageBox.Show(string), so a load error can be shown on the UI thread through
        /// BeginInvoke.
        /// </summary>
        private delegate DialogResult ShowMessageHandler(string text);

        private void ClearChildNodes(TreeNode node)
        {
            if (node == null)
                this.Nodes.Clear();
            else
                node.Nodes.Clear();
        }

        /// <summary>
        /// Runs on the UI thread; a null parent adds the node at the top level, which is how the
        /// account node becomes the tree's root.
        /// </summary>
        private void AddNode(System.Windows.Forms.TreeNode parent, System.Windows.Forms.TreeNode node)
        {
            if (parent == null)
                this.Nodes.Add(node);
            else
                parent.Nodes.Add(node);
        }

        /// <summary>
        /// This is the WaitCallback entry point for the thread pool. A state that is not a TreeNode
        /// becomes null, which starts a reload from the account root. A failed load is shown in a
        /// message on the UI thread, or dropped once the control is gone, since an exception left
        /// on a pool thread would end the program.
        /// </summary>
        private void UpdateNode(object value)
        {
            try
            {
                this.UpdateNode(value as System.Windows.Forms.TreeNode);
            }
            catch (Exception exc)
            {
                if (this.IsHandleCreated && !this.IsDisposed)
                    base.BeginInvoke(new ShowMessageHandler(MessageBox.Show), exc.Message);
            }
        }

        /// <summary>
        /// Loads the direct children of parent, or builds the account root when parent is null. It
        /// is called from pool threads and, after menu actions, directly on the UI thread, where
        /// Invoke simply runs AddNode in place.
        /// </summary>
        private void UpdateNode(System.Windows.Forms.TreeNode parent)
        {
            
            if (parent == null)
            {
                TreeNode node;
                // An account with a null or empty name is shown as "Amazon".
                node = new TreeNode(string.IsNullOrEmpty(this.Account.Name) ? "Amazon" : this.Account.Name);
                node.ImageIndex = 3;
                node.SelectedImageIndex = 3;
                node.StateImageIndex = 3;
                // UpdateNode and OnAfterSelect test this Tag to decide how to load and report the
                // node.
                node.Tag = this.Account;
                node.ContextMenuStrip = this.mnuAccount;
                // Invoke blocks until the UI thread has added the root, so the work item queued
                // next always finds its node already in the tree.
                base.Invoke(new AddNodeHandler(this.AddNode), null, node);
                // The root's children load in a separate work item, which comes back through the
                // Tag check below.
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateNode), node);
                return;
            }

            // A Tag of any other type loads nothing.
            if (parent.Tag is AmazonAccount)
                this.UpdateAccountNode(parent, parent.Tag as AmazonAccount);
            else if (parent.Tag is DriveInfo)
                this.UpdateDriveNode(parent, parent.Tag as DriveInfo);
            else if (parent.Tag is DirectoryInfo)
                this.UpdateDirectoryNode(parent, parent.Tag as DirectoryInfo);
        }

        /// <summary>
        /// Lists the account's drives; each becomes a child node with the drive menu and then loads
        /// its directories on another pool thread. Exceptions go to the caller, which for work
        /// items is the catching UpdateNode(object) overload.
        /// </summary>
        public void UpdateAccountNode(TreeNode parent, AmazonAccount account)
        {
            DriveInfo[] drives = DriveInfo.GetDrives(account);

            for (int i = 0; i < drives.Length; i++)
            {
                DriveInfo drive = drives[i];
                TreeNode node;
                node = new TreeNode(drive.Name);
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                node.StateImageIndex = 2;
                node.Tag = drive;
                node.ContextMenuStrip = mnuDrive;
                // The node is added before its work item is queued, so a child's own children are
                // attached only after the child itself is in the tree.
                base.Invoke(new AddNodeHandler(this.AddNode), parent, node);
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateNode), node);
            }
        }

        /// <summary>
        /// Same pattern as UpdateAccountNode one level down: the drive's root directory supplies
        /// the first directory level, and each directory node gets the directory menu.
        /// </summary>
        public void UpdateDriveNode(TreeNode parent, DriveInfo drive)
        {
            
            DirectoryInfo[] directories = drive.RootDirectory.GetDirectories();

            for (int i = 0; i < directories.Length; i++)
            {
                DirectoryInfo dir = directories[i];
                TreeNode node;
                node = new TreeNode(dir.Name);
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                node.StateImageIndex = 1;
                node.Tag = dir;
                node.ContextMenuStrip = mnuDirectory;
                base.Invoke(new AddNodeHandler(this.AddNode), parent, node);
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateNode), node);
            }
        }

        /// <summary>
        /// Lists a directory's subdirectories; each child queues another load, so the recursion
        /// ends only at directories that have no subdirectories.
        /// </summary>
        public void UpdateDirectoryNode(TreeNode parent, DirectoryInfo parentDirectory)
        {
            DirectoryInfo[] directories = parentDirectory.GetDirectories();

            for (int i = 0; i < directories.Length; i++)
            {
                DirectoryInfo dir = directories[i];
                TreeNode node;
                node = new TreeNode(dir.Name);
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                node.StateImageIndex = 1;
                node.Tag = dir;
                node.ContextMenuStrip = mnuDirectory;
                base.Invoke(new AddNodeHandler(this.AddNode), parent, node);
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateNode), node);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Loading waits for the handle because Invoke needs one, and in design mode no listing
            // is started. A null state makes UpdateNode build the account root.
            if (!base.DesignMode)
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.UpdateNode), null);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A right-click selects the node under the pointer because the menu handlers act on
            // SelectedNode; over empty space GetNodeAt returns null and the selection is cleared.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = this.GetNodeAt(e.Location);
                this.SelectedNode = node;
            }

            base.OnMouseClick(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // Raises one of the three events depending on the Tag type; a node with any other Tag
            // raises none.
            if (e.Node.Tag is AmazonAccount)
                OnAccountNodeSelected(new AccountEventArgs(e.Node, e.Node.Tag as AmazonAccount));
            else if (e.Node.Tag is DriveInfo)
                OnDriveNodeSelected(new DriveEventArgs(e.Node, e.Node.Tag as DriveInfo));
            else if (e.Node.Tag is DirectoryInfo)
                OnDirectoryNodeSelected(new DirectoryEventArgs(e.Node, e.Node.Tag as DirectoryInfo));
        }

        /// <summary>
        /// Each On method calls its private delegate only when a handler is attached.
        /// </summary>
        protected void OnAccountNodeSelected(AccountEventArgs e)
        {
            if (this._accountNodeSelected != null)
                this._accountNodeSelected(this, e);
        }

        protected void OnDriveNodeSelected(DriveEventArgs e)
        {
            if (this._driveNodeSelected != null)
                this._driveNodeSelected(this, e);
        }

        protected void OnDirectoryNodeSelected(DirectoryEventArgs e)
        {
            if (this._directoryNodeSelected != null)
                this._directoryNodeSelected(this, e);
        }
        #endregion

        /// <summary>
        /// Creates the drive for the selected account node, then rebuilds that node's children.
        /// Clearing first keeps existing drives from showing twice, and UpdateNode runs here on the
        /// UI thread. Cancelling the input box changes nothing.
        /// </summary>
        private void mnuAddDrive_Click(object sender, EventArgs e)
        {
            if (!(this.SelectedNode.Tag is AmazonAccount))
                return;
            string drivename;
            if (UserInputBox.Show("Drive name:", "Add a new drive", out drivename) == DialogResult.OK)
            {
                DriveInfo.Create(this.SelectedNode.Tag as AmazonAccount, drivename);
                this.SelectedNode.Nodes.Clear();
                this.UpdateNode(this.SelectedNode);
            }
        }

        /// <summary>
        /// The refresh handlers share one shape: check the Tag kind, drop the children, reload
        /// them.
        /// </summary>
        private void mnuRefreshAccount_Click(object sender, EventArgs e)
        {
            if (!(this.SelectedNode.Tag is AmazonAccount))
                return;
            this.SelectedNode.Nodes.Clear();
            this.UpdateNode(this.SelectedNode);
        }

        private void mnuRefreshDrive_Click(object sender, EventArgs e)
        {
            if (!(this.SelectedNode.Tag is DriveInfo))
                return;
            this.SelectedNode.Nodes.Clear();
            this.UpdateNode(this.SelectedNode);
        }

        /// <summary>
        /// After a Yes answer, deletes the drive's contents recursively, then the drive itself, and
        /// reloads the parent account node so the drive's node disappears. Any other answer,
        /// including the default No, leaves everything as it was.
        /// </summary>
        private void mnuDeleteDrive_Click(object sender, EventArgs e)
        {
            if (!(this.SelectedNode.Tag is DriveInfo))
                return;
            if (MessageBox.Show("Are you sure you want to delete this drive?", "Delete drive", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            DriveInfo drive = this.SelectedNode.Tag as DriveInfo;
            drive.RootDirectory.Delete(true);
            drive.Delete();
            TreeNode parent = this.SelectedNode.Parent;
            parent.Nodes.Clear();
            this.UpdateNode(parent);
        }

        private void mnuAddDirectory_Click(object sender, EventArgs e)
        {
            if (!(this.SelectedNode.Tag is DriveInfo))
                return;
            string directoryname;
            if (UserInputBox.Show("Directory Name:", "Add Directory", out directoryname) == DialogResult.OK)
            {
                DriveInfo drive = this.SelectedNode.Tag as DriveInfo;
                // The new directory is created under the drive's root directory, so it appears at
                // the first level below the drive node.
                drive.RootDirectory.CreateSubdirectory(directoryname);
                this.SelectedNode.Nodes.Clear();
                this.UpdateNode(this.SelectedNode);
            }
        }

        private void mnuRefreshDirectory_Click(object sender, EventArgs e)
        {
            if (!(this.SelectedNode.Tag is DirectoryInfo))
                return;
            this.SelectedNode.Nodes.Clear();
            this.UpdateNode(this.SelectedNode);
        }

        /// <summary>
        /// Removes the directory and everything below it, then reloads the parent, which may be a
        /// drive or a directory node; UpdateNode picks the loader from the parent's Tag.
        /// </summary>
        private void mnuDeleteDirectory_Click(object sender, EventArgs e)
        {
            if (!(this.SelectedNode.Tag is DirectoryInfo))
                return;
            if (MessageBox.Show("Are you sure you want to delete this directory?", "Delete directory", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            DirectoryInfo dir = this.SelectedNode.Tag as DirectoryInfo;
            dir.Delete(true);
            TreeNode parent = this.SelectedNode.Parent;
            parent.Nodes.Clear();
            this.UpdateNode(parent);
        }

        /// <summary>
        /// Works like the drive's Add Directory, but creates the new directory inside the selected
        /// directory.
        /// </summary>
        private void mnuAddSubDirectory_Click(object sender, EventArgs e)
        {
            if (!(this.SelectedNode.Tag is DirectoryInfo))
                return;
            string directoryname;
            if (UserInputBox.Show("Directory Name:", "Add Directory", out directoryname) == DialogResult.OK)
            {
                DirectoryInfo dir = this.SelectedNode.Tag as DirectoryInfo;
                dir.CreateSubdirectory(directoryname);
                this.SelectedNode.Nodes.Clear();
                this.UpdateNode(this.SelectedNode);
            }
        }
        #region Containership related events

        /// <summary>
        /// Explicit accessors store handlers in the private delegate fields that
        /// OnAccountNodeSelected and the other On methods invoke.
        /// </summary>
        public event AccountSelectedHandler AccountNodeSelected
        {
            add
            {
                this._accountNodeSelected += value;
            }
            remove
            {
                this._accountNodeSelected -= value;
            }
        }

        public event DriveSelectedHandler DriveNodeSelected
        {
            add
            {
                this._driveNodeSelected += value;
            }
            remove
            {
                this._driveNodeSelected -= value;
            }
        }

        public event DirectorySelectedHandler DirectoryNodeSelected
        {
            add
            {
                this._directoryNodeSelected += value;
            }
            remove
            {
                this._directoryNodeSelected -= value;
            }
        }

        #endregion
        #region Members and Properties

        /// <summary>
        /// Each field stays null until a handler is added; the On methods test for that before
        /// calling.
        /// </summary>
        private AccountSelectedHandler _accountNodeSelected;
        private DriveSelectedHandler _driveNodeSelected;
        private DirectorySelectedHandler _directoryNodeSelected;

        #endregion

        private bool _isUpdating;
    }
}
