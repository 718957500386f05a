namespace Amazon.Services.S3.Samples {
    partial class frmMain {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlOverflow = new System.Windows.Forms.Panel();
            this.pnlOverflow2 = new System.Windows.Forms.Panel();
            this.s3Explorer1 = new Amazon.Services.S3.Controls.S3Explorer();
            this.directoryInfoPanel1 = new Amazon.Services.S3.Samples.Controls.DirectoryInfoPanel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlOverflow.SuspendLayout();
            this.pnlOverflow2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlOverflow);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.directoryInfoPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(842, 509);
            this.splitContainer1.SplitterDistance = 215;
            this.splitContainer1.TabIndex = 0;
            // 
            // pnlOverflow
            // 
            this.pnlOverflow.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlOverflow.Controls.Add(this.pnlOverflow2);
            this.pnlOverflow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOverflow.Location = new System.Drawing.Point(0, 0);
            this.pnlOverflow.Name = "pnlOverflow";
            this.pnlOverflow.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pnlOverflow.Size = new System.Drawing.Size(215, 509);
            this.pnlOverflow.TabIndex = 1;
            // 
            // pnlOverflow2
            // 
            this.pnlOverflow2.BackColor = System.Drawing.Color.White;
            this.pnlOverflow2.Controls.Add(this.s3Explorer1);
            this.pnlOverflow2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOverflow2.Location = new System.Drawing.Point(0, 0);
            this.pnlOverflow2.Name = "pnlOverflow2";
            this.pnlOverflow2.Padding = new System.Windows.Forms.Padding(20);
            this.pnlOverflow2.Size = new System.Drawing.Size(214, 509);
            this.pnlOverflow2.TabIndex = 1;
            // 
            // s3Explorer1
            // 
            this.s3Explorer1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.s3Explorer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.s3Explorer1.ImageIndex = 0;
            this.s3Explorer1.Location = new System.Drawing.Point(20, 20);
            this.s3Explorer1.Name = "s3Explorer1";
            this.s3Explorer1.SelectedImageIndex = 0;
            this.s3Explorer1.Size = new System.Drawing.Size(174, 469);
            this.s3Explorer1.TabIndex = 0;
            this.s3Explorer1.DriveNodeSelected += new Amazon.Services.S3.Controls.DriveSelectedHandler(this.s3Explorer1_DriveNodeSelected);
            this.s3Explorer1.DirectoryNodeSelected += new Amazon.Services.S3.Controls.DirectorySelectedHandler(this.s3Explorer1_DirectoryNodeSelected);
            // 
            // directoryInfoPanel1
            // 
            this.directoryInfoPanel1.Directory = null;
            this.directoryInfoPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directoryInfoPanel1.Location = new System.Drawing.Point(0, 0);
            this.directoryInfoPanel1.Name = "directoryInfoPanel1";
            this.directoryInfoPanel1.Size = new System.Drawing.Size(623, 509);
            this.directoryInfoPanel1.TabIndex = 0;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(842, 509);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmMain";
            this.Text = "frmMain";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.pnlOverflow.ResumeLayout(false);
            this.pnlOverflow2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnlOverflow;
        private System.Windows.Forms.Panel pnlOverflow2;
        private Amazon.Services.S3.Controls.S3Explorer s3Explorer1;
        private Amazon.Services.S3.Samples.Controls.DirectoryInfoPanel directoryInfoPanel1;
        private System.ComponentModel.IContainer components = null;
    }
}
