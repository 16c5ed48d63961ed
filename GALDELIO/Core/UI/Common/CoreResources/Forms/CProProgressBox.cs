using System;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>
    /// Form of the kit that shows the progress of a machine job: an info text, a bar of the seconds left of
    /// the total, a primary button and a secondary (skip) button.
    /// </summary>
    public class CProProgressBox : CProBaseForm
    {
        private readonly Label myInfo = new Label { Dock = DockStyle.Fill };
        private readonly ProgressBar myProgress = new ProgressBar { Dock = DockStyle.Bottom };
        private readonly FlowLayoutPanel myButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
        private readonly Button myPrimary = new Button { AutoSize = true };
        private readonly Button mySecondary = new Button { AutoSize = true, Visible = false };
        private double mySecondsTotal;
        private double mySecondsLeft;

        public CProProgressBox()
        {
            myButtons.Controls.AddRange(new Control[] { myPrimary, mySecondary });
            myBaseMainPanel.Controls.AddRange(new Control[] { myInfo, myProgress, myButtons });
            myPrimary.Click += (s, e) => PrimaryButtonClicked?.Invoke(this, EventArgs.Empty);
            mySecondary.Click += (s, e) => SecondaryButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler PrimaryButtonClicked;
        public event EventHandler SecondaryButtonClicked;

        public string InfoText { get { return myInfo.Text; } set { myInfo.Text = value; } }
        public string ButtonText { get { return myPrimary.Text; } set { myPrimary.Text = value; myPrimary.Visible = !string.IsNullOrEmpty(value); } }
        public string ButtonSecondaryText { get { return mySecondary.Text; } set { mySecondary.Text = value; } }

        public double SecondsTotal
        {
            get { return mySecondsTotal; }
            set { mySecondsTotal = value; updateProgress(); }
        }

        /// <summary>The bar shows the part of the total that has passed.</summary>
        public double SecondsLeft
        {
            get { return mySecondsLeft; }
            set { mySecondsLeft = value; updateProgress(); }
        }

        public void SetSkipVisible(bool isVisible) { mySecondary.Visible = isVisible; }
        public void SetSkipButtonEnabled(bool isEnabled) { mySecondary.Enabled = isEnabled; }

        private void updateProgress()
        {
            double aDone = mySecondsTotal <= 0 ? 0 : (mySecondsTotal - mySecondsLeft) / mySecondsTotal;
            myProgress.Value = (int)Math.Round(100 * Math.Max(0, Math.Min(1, aDone)));
        }
    }
}
