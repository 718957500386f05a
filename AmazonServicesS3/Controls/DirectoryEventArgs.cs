using System;
using System.Windows.Forms;
using Amazon.Services;
using System.Diagnostics.CodeAnalysis;

namespace Amazon.Services.S3.Controls
{
    /// <summary>
    /// Raised by S3Explorer when a directory node is selected. It carries the tree node and the
    /// directory held in that node's Tag.
    /// </summary>
    public class DirectoryEventArgs : EventArgs
    {
        #region Members and Properties
        private TreeNode _node;
        private DirectoryInfo _directory;
        /// <summary>
        /// The selected node in the <see cref="S3Explorer"/>.
        /// </summary>
        public TreeNode Node { get { return this._node; } private set { this._node = value; } }
        /// <summary>
        /// The selected directory in the <see cref="S3Explorer"/>.
        /// </summary>
        public DirectoryInfo Directory { get { return this._directory; } private set { this._directory = value; } }
        #endregion
        #region Methods and Constructors
        /// <summary>
        /// Both values are fixed here, because the setters are private.
        /// </summary>
        public DirectoryEventArgs(TreeNode node, DirectoryInfo directory)
        {
            this.Node = node;
            this.Directory = directory;
        }
        #endregion
    }
}
