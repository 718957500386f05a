using System;
using System.Windows.Forms;
using Amazon.Services;

namespace Amazon.Services.S3.Controls
{
    /// <summary>
    /// Raised by S3Explorer when a drive node is selected. It carries the tree node and the
    /// drive held in that node's Tag.
    /// </summary>
    public class DriveEventArgs : EventArgs
    {
        #region Members and Properties
        private TreeNode _node;
        private DriveInfo _drive;
        /// <summary>
        /// The selected node in the <see cref="S3Explorer"/>.
        /// </summary>
        public TreeNode Node { get { return this._node; } private set { this._node = value; } }
        /// <summary>
        /// The selected drive in the <see cref="S3Explorer"/>.
        /// </summary>
        public DriveInfo Drive { get { return this._drive; } private set { this._drive = value; } }
        #endregion
        #region Methods and Constructors
        public DriveEventArgs(TreeNode node, DriveInfo drive)
        {
            this.Node = node;
            this.Drive = drive;
        }
        #endregion
    }
}
