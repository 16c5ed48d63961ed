using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.UI
{
    /// <summary>
    /// A small window without buttons that tells the user to wait while a long task runs.
    /// </summary>
    public class PleaseWaitWindow : Form
    {
        private readonly Label myWaitText;

        public PleaseWaitWindow(string theTitle, string theWaitText)
        {
            myWaitText = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(myWaitText);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 100);
            Title = theTitle;
            WaitText = theWaitText;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public string WaitText
        {
            get { return myWaitText.Text; }
            set { myWaitText.Text = value; }
        }

        /// <summary>Shows the window above all others, as no owner keeps it in front.</summary>
        public void ShowTopMost()
        {
            ThreadSafeAccess.InvokeIfRequired(this, () =>
            {
                TopMost = true;
                StartPosition = FormStartPosition.CenterScreen;
                Show();
            });
        }
    }
}
