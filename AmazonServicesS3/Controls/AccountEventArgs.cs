using System;
using System.Windows.Forms;
using Amazon.Services;

namespace Amazon.Services.S3.Controls
{
    /// <summary>
    /// Raised by S3Explorer when an account node is selected. It carries the tree node and the
    /// account held in that node's Tag.
    /// </summary>
    public class AccountEventArgs : EventArgs
    {
        #region Members and Properties
        private TreeNode _node;
        private AmazonAccount _account;
        /// <summary>
        /// The selected node in the <see cref="S3Explorer"/>.
        /// </summary>
        public TreeNode Node { get { return this._node; } private set { this._node = value; } }
        /// <summary>
        /// The selected account in the <see cref="S3Explorer"/>.
        /// </summary>
        public AmazonAccount Account { get { return this._account; } private set { this._account = value; } }
        #endregion
        #region Methods and Constructors
        public AccountEventArgs(TreeNode node, AmazonAccount account)
        {
            this.Node = node;
            this.Account = account;
        }
        #endregion
    }
}
