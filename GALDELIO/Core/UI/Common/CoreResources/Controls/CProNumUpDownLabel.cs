using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Numeric input of a wizard section with its caption.</summary>
    public class CProNumUpDownLabel : UserControl
    {
        private readonly NumericUpDown myInput = new NumericUpDown { Dock = DockStyle.Right, DecimalPlaces = 3, Minimum = decimal.MinValue, Maximum = decimal.MaxValue };

        public CProNumUpDownLabel()
        {
            Controls.Add(myInput);
            myInput.ValueChanged += (s, e) => ControlValueChanged?.Invoke(this, new GuiEventArgs(ControlHandle, true, Value));
        }

        public double Value { get { return (double)myInput.Value; } set { myInput.Value = (decimal)value; } }
        public int ControlHandle { get; set; }
        public event EventHandler<GuiEventArgs> ControlValueChanged;
    }
}
