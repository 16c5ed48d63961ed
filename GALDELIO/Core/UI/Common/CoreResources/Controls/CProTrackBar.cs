using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Track bar of the kit: gradient and marker colours.</summary>
    public class CProTrackBar : TrackBar
    {
        public StyleTheme VisualTheme { get; set; }
        public Color DisableForeColor { get; set; }
        public Color GradientTopColor { get; set; }
        public Color GradientBottomColor { get; set; }
        public Color MarkerBorderColor { get; set; }
        public Color MarkerGradientTopColor { get; set; }
        public Color MarkerGradientBottomColor { get; set; }
    }
}
