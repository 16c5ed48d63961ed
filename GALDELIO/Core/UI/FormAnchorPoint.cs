using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Input of the anchor point's coordinates.
    /// </summary>
    public class FormAnchorPoint : OperationView
    {
        private readonly NumericUpDown myX = new NumericUpDown { DecimalPlaces = 4, Minimum = -100000, Maximum = 100000, Name = "myX" };
        private readonly NumericUpDown myY = new NumericUpDown { DecimalPlaces = 4, Minimum = -100000, Maximum = 100000, Name = "myY" };

        public FormAnchorPoint()
        {
            FlowLayoutPanel aPanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            aPanel.Controls.Add(new Label { Text = "X", AutoSize = true });
            aPanel.Controls.Add(myX);
            aPanel.Controls.Add(new Label { Text = "Y", AutoSize = true });
            aPanel.Controls.Add(myY);
            myMainPanel.Controls.Add(aPanel);
            LocKey = "IDD_ANCHOR_POINT";
        }

        public Point2D AnchorPoint
        {
            get { return new Point2D((double)myX.Value, (double)myY.Value); }
            set
            {
                myX.Value = (decimal)value.X;
                myY.Value = (decimal)value.Y;
            }
        }
    }
}
