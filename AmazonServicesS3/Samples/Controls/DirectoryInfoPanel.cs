using System.Windows.Forms;

namespace Amazon.Services.S3.Samples.Controls
{
    /// <summary>
    /// Lists the names of the files in a directory.
    /// </summary>
    public partial class DirectoryInfoPanel : UserControl
    {
        public DirectoryInfoPanel()
        {
            InitializeComponent();
        }

        private DirectoryInfo _directory;
        /// <summary>
        /// The directory whose files are listed; null leaves the list empty.
        /// </summary>
        public DirectoryInfo Directory
        {
            get { return this._directory; }
            set
            {
                this._directory = value;
                this.lstFiles.Items.Clear();
                if (value == null)
                    return;
                FileInfo[] files = value.GetFiles();
                for (int i = 0; i < files.Length; i++)
                    this.lstFiles.Items.Add(files[i].Name);
            }
        }
    }
}
