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

        /// <summary>The flat look the forms' designers set; a transparent border keeps the default colour.</summary>
        public new FlatLook FlatAppearance { get { return new FlatLook(base.FlatAppearance); } }

        public sealed class FlatLook
        {
            private readonly FlatButtonAppearance myLook;
            internal FlatLook(FlatButtonAppearance theLook) { myLook = theLook; }
            public Color BorderColor { get { return myLook.BorderColor; } set { if (value != Color.Transparent) myLook.BorderColor = value; } }
            public int BorderSize { get { return myLook.BorderSize; } set { myLook.BorderSize = value; } }
        }
    }
}
