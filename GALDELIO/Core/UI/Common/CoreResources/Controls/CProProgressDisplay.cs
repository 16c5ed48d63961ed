using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Progress display of a wizard section: an image, a caption, the time and two progress bars.</summary>
    public class CProProgressDisplay : UserControl
    {
        private readonly PictureBox myImage = new PictureBox { Dock = DockStyle.Left, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label myCaption = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label myTime = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly ProgressBar myCurrent = new ProgressBar { Dock = DockStyle.Top };
        private readonly ProgressBar myTotal = new ProgressBar { Dock = DockStyle.Top };

        public CProProgressDisplay()
        {
            Controls.AddRange(new Control[] { myTotal, myCurrent, myTime, myCaption, myImage });
        }

        public Image ImageToShow { get { return myImage.Image; } set { myImage.Image = value; } }
        public string Caption { get { return myCaption.Text; } set { myCaption.Text = value; } }
        public bool isEnabled { get { return Enabled; } set { Enabled = value; } }
        public int theControlID { get; set; }

        public void SetTime(int theSeconds) { myTime.Text = TimeSpan.FromSeconds(theSeconds).ToString(); }

        public void SetProgressBars(int theCurrentMax, int theTotalMax)
        {
            myCurrent.Maximum = theCurrentMax;
            myTotal.Maximum = theTotalMax;
        }

        public void UpdateProgressBars(int theCurrentValue, int theTotalValue)
        {
            myCurrent.Value = Math.Min(myCurrent.Maximum, theCurrentValue);
            myTotal.Value = Math.Min(myTotal.Maximum, theTotalValue);
        }
    }
}
