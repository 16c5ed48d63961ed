using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.FaultMonitor
{
    /// <summary>
    /// Zoom popup of the fault view: sets the font size of the grid it is placed on.
    /// </summary>
    public class FaultMonitorFontSizer : UserControl, ILocalizable
    {
        private NumericUpDown mySize;

        public FaultMonitorFontSizer()
        {
            this.mySize = new NumericUpDown();
            this.mySize.Minimum = 6;
            this.mySize.Maximum = 32;
            this.mySize.Dock = DockStyle.Fill;
            this.mySize.ValueChanged += new EventHandler(this.onSizeChanged);
            this.Controls.Add(this.mySize);
            this.Size = this.mySize.PreferredSize;
        }

        /// <summary>
        /// Takes the font size of the view, so the popup starts from the size the view shows.
        /// </summary>
        public bool ApplyFontSize(DataGridView theView)
        {
            this.mySize.Value = Math.Max(this.mySize.Minimum, Math.Min(this.mySize.Maximum, (decimal)theView.Font.Size));
            return true;
        }

        public bool LocalizeObject(object theContext)
        {
            return true;
        }

        private void onSizeChanged(object sender, EventArgs e)
        {
            if (this.Parent != null && (decimal)this.Parent.Font.Size != this.mySize.Value)
            {
                this.Parent.Font = new Font(this.Parent.Font.FontFamily, (float)this.mySize.Value);
            }
        }
    }
}
