using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Checks the text of the control it is attached to as a number of its measure type.</summary>
    public class CProNumericValidator : Component
    {
        public MeasureType MeasureType { get; set; }
        public ValueRangeType ValueType { get; set; }

        public void AttachToControl(Control theControl)
        {
            theControl.Validating += (s, e) => { double aValue; e.Cancel = !double.TryParse(theControl.Text, out aValue); };
        }
    }
}
