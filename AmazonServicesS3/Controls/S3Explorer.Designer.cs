namespace Amazon.Services.S3.Controls
{
    partial class S3Explorer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnuAccount = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddDrive = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRefreshAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDrive = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDeleteDrive = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshDrive = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDirectory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddSubDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAccount.SuspendLayout();
            this.mnuDrive.SuspendLayout();
            this.mnuDirectory.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuAccount
            // 
            this.mnuAccount.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddDrive,
            this.toolStripSeparator1,
            this.mnuRefreshAccount});
            this.mnuAccount.Name = "mnuAccount";
            this.mnuAccount.Size = new System.Drawing.Size(136, 54);
            // 
            // mnuAddDrive
            // 
            this.mnuAddDrive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuAddDrive.Name = "mnuAddDrive";
            this.mnuAddDrive.Size = new System.Drawing.Size(135, 22);
            this.mnuAddDrive.Text = "Add Drive...";
            this.mnuAddDrive.Click += new System.EventHandler(this.mnuAddDrive_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(132, 6);
            // 
            // mnuRefreshAccount
            // 
            this.mnuRefreshAccount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuRefreshAccount.Name = "mnuRefreshAccount";
            this.mnuRefreshAccount.Size = new System.Drawing.Size(135, 22);
            this.mnuRefreshAccount.Text = "Refresh";
            this.mnuRefreshAccount.Click += new System.EventHandler(this.mnuRefreshAccount_Click);
            // 
            // mnuDrive
            // 
            this.mnuDrive.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddDirectory,
            this.toolStripSeparator2,
            this.mnuDeleteDrive,
            this.mnuRefreshDrive});
            this.mnuDrive.Name = "mnuDrive";
            this.mnuDrive.Size = new System.Drawing.Size(157, 76);
            // 
            // mnuAddDirectory
            // 
            this.mnuAddDirectory.Name = "mnuAddDirectory";
            this.mnuAddDirectory.Size = new System.Drawing.Size(156, 22);
            this.mnuAddDirectory.Text = "Add Directory...";
            this.mnuAddDirectory.Click += new System.EventHandler(this.mnuAddDirectory_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(153, 6);
            // 
            // mnuDeleteDrive
            // 
            this.mnuDeleteDrive.Name = "mnuDeleteDrive";
            this.mnuDeleteDrive.Size = new System.Drawing.Size(156, 22);
            this.mnuDeleteDrive.Text = "Delete...";
            this.mnuDeleteDrive.Click += new System.EventHandler(this.mnuDeleteDrive_Click);
            // 
            // mnuRefreshDrive
            // 
            this.mnuRefreshDrive.Name = "mnuRefreshDrive";
            this.mnuRefreshDrive.Size = new System.Drawing.Size(156, 22);
            this.mnuRefreshDrive.Text = "Refresh";
            this.mnuRefreshDrive.Click += new System.EventHandler(this.mnuRefreshDrive_Click);
            // 
            // mnuDirectory
            // 
            this.mnuDirectory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddSubDirectory,
            this.toolStripSeparator3,
            this.mnuDeleteDirectory,
            this.mnuRefreshDirectory});
            this.mnuDirectory.Name = "mnuDirectory";
            this.mnuDirectory.Size = new System.Drawing.Size(157, 76);
            // 
            // mnuDeleteDirectory
            // 
            this.mnuDeleteDirectory.Name = "mnuDeleteDirectory";
            this.mnuDeleteDirectory.Size = new System.Drawing.Size(156, 22);
            this.mnuDeleteDirectory.Text = "Delete";
            this.mnuDeleteDirectory.Click += new System.EventHandler(this.mnuDeleteDirectory_Click);
            // 
            // mnuRefreshDirectory
            // 
            this.mnuRefreshDirectory.Name = "mnuRefreshDirectory";
            this.mnuRefreshDirectory.Size = new System.Drawing.Size(156, 22);
            this.mnuRefreshDirectory.Text = "Refresh";
            this.mnuRefreshDirectory.Click += new System.EventHandler(this.mnuRefreshDirectory_Click);
            // 
            // mnuAddSubDirectory
            // 
            this.mnuAddSubDirectory.Name = "mnuAddSubDirectory";
            this.mnuAddSubDirectory.Size = new System.Drawing.Size(156, 22);
            this.mnuAddSubDirectory.Text = "Add Directory...";
            this.mnuAddSubDirectory.Click += new System.EventHandler(this.mnuAddSubDirectory_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(153, 6);
            // 
            // S3Explorer
            // 
            this.LineColor = System.Drawing.Color.Black;
            this.mnuAccount.ResumeLayout(false);
            this.mnuDrive.ResumeLayout(false);
            this.mnuDirectory.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip mnuAccount;
        private System.Windows.Forms.ContextMenuStrip mnuDrive;
        private System.Windows.Forms.ContextMenuStrip mnuDirectory;
        private System.Windows.Forms.ToolStripMenuItem mnuAddDrive;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuAddDirectory;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteDrive;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshDrive;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteDirectory;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshDirectory;
        private System.Windows.Forms.ToolStripMenuItem mnuAddSubDirectory;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuRefreshAccount;

    }
}
