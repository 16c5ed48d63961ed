using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tool button of the kit.</summary>
    public class CProToolButton : Button
    {
        public StyleTheme VisualTheme { get; set; }
        public Color ContourColor { get; set; }
        public Color DisableForeColor { get; set; }
        public Color HighlightColor { get; set; }
        public Color ToggledColor { get; set; }
        public bool Toggleable { get; set; }
        public bool Toggled { get; set; }
    }
}
