using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Numeric input of the kit that steps through a list of values.</summary>
    public class NumericUpDownValueList : NumericUpDown
    {
        public StyleTheme VisualTheme { get; set; }
        public List<double> StepValues { get; set; }

        public override void UpButton()
        {
            if (StepValues == null || StepValues.Count == 0) { base.UpButton(); return; }
            foreach (double aStep in StepValues)
                if ((decimal)aStep > Value) { Value = Math.Min(Maximum, (decimal)aStep); return; }
        }

        public override void DownButton()
        {
            if (StepValues == null || StepValues.Count == 0) { base.DownButton(); return; }
            for (int i = StepValues.Count - 1; i >= 0; i--)
                if ((decimal)StepValues[i] < Value) { Value = Math.Max(Minimum, (decimal)StepValues[i]); return; }
        }

        public void SetRange(decimal theMinimum, decimal theMaximum) { ThreadSafeAccess.SetNumericMinMax(this, theMinimum, theMaximum); }
        public void SetValue(decimal theValue) { ThreadSafeAccess.SetNumericValue(this, theValue); }
    }
}
