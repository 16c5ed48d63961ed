using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Small wait window of the kit shown from Begin to End with a text and an info text.</summary>
    public class CProSplash : Form
    {
        private static CProSplash ourInstance;
        private readonly Label myText = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label myInfo = new Label { Dock = DockStyle.Fill };

        private CProSplash()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Controls.Add(myInfo);
            Controls.Add(myText);
        }

        /// <summary>The wait window; a new one once the last was closed (its close box disposes it).</summary>
        public static CProSplash Instance { get { return ourInstance != null && !ourInstance.IsDisposed ? ourInstance : (ourInstance = new CProSplash()); } }

        public void Begin(string theText, string theInfo)
        {
            myText.Text = theText;
            myInfo.Text = theInfo;
            Show();
            Refresh();
        }

        public void SetInfoTextAsync(string theInfo) { BeginInvoke((MethodInvoker)(() => myInfo.Text = theInfo)); }

        public void End() { Hide(); }
    }
}
