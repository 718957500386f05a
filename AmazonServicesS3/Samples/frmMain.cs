/*
 * Main window of the sample: it places an S3Explorer beside a DirectoryInfoPanel, and when a drive
 * or directory is selected in the tree it shows that directory in the panel.
 */
using System.Windows.Forms;
using Amazon.Services;
using System.IO;

namespace Amazon.Services.S3.Samples
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Built from the same settings the explorer uses for its own account.
        /// </summary>
        internal static AmazonAccount Account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

        private void s3Explorer1_DirectoryNodeSelected(object sender, Amazon.Services.S3.Controls.DirectoryEventArgs args)
        {
            this.directoryInfoPanel1.Directory = args.Directory;
        }

        private void s3Explorer1_DriveNodeSelected(object sender, Amazon.Services.S3.Controls.DriveEventArgs args)
        {
            // A drive is shown through its root directory, so the panel only ever receives
            // directories.
            this.directoryInfoPanel1.Directory = args.Drive.RootDirectory;
        }
    }
}
