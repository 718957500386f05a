using System;
using System.Windows.Forms;

namespace Amazon.Services.S3.Forms
{
    /// <summary>
    /// Asks the user for one line of text.
    /// </summary>
    public partial class UserInputBox : Form
    {
        public UserInputBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the prompt with a text box, OK and Cancel; value is the text as it was left.
        /// </summary>
        public static DialogResult Show(string prompt, string title, out string value)
        {
            using (UserInputBox box = new UserInputBox())
            {
                box.Text = title;
                box.lblPrompt.Text = prompt;
                DialogResult result = box.ShowDialog();
                value = box.txtValue.Text;
                return result;
            }
        }
    }
}
