using System;
using System.Windows.Forms;

namespace Amazon.Services.S3.Samples
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. The S3 calls go to the ServiceUrl setting.
        /// </summary>
        [STAThread]
        static void Main()
        {
            S3Configuration.Default.ServiceUrl = Properties.Settings.Default.ServiceUrl;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
