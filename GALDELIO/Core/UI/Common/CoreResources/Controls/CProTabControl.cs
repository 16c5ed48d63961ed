using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tab control of the kit: header colours and theme.</summary>
    public class CProTabControl : TabControl
    {
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public Color GradientTop { get; set; }
        public Color GradientBottom { get; set; }
        public Color TabControlBackColor { get; set; }
        public Color TabSelectedColor { get; set; }
        public Color HeaderColor { get; set; }
        public Color HoverColor { get; set; }
        public Color StripColor { get; set; }
    }
}
