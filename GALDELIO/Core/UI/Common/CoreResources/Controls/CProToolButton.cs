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

        /// <summary>The flat look the forms set; a transparent border (which a plain button refuses) is drawn as none.</summary>
        public new ToolButtonAppearance FlatAppearance { get { return new ToolButtonAppearance(this); } }

        public sealed class ToolButtonAppearance
        {
            private readonly Button myButton;
            internal ToolButtonAppearance(Button theButton) { myButton = theButton; }
            public Color BorderColor
            {
                get { return myButton.FlatAppearance.BorderColor; }
                set { if (value.A == 0) myButton.FlatAppearance.BorderSize = 0; else myButton.FlatAppearance.BorderColor = value; }
            }
            public int BorderSize { get { return myButton.FlatAppearance.BorderSize; } set { myButton.FlatAppearance.BorderSize = value; } }
        }
    }
}
