using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Progress bar of the kit: colours and value in percent.</summary>
    public class CProProgressBar : ProgressBar
    {
        public Color ColorBorder { get; set; }
        public Color ColorCenter { get; set; }
        public ProgressBarStyle ProgressBarStyle { get { return Style; } set { Style = value; } }
        public int ProgressValue { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }
    }
}
