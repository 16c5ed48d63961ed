using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Radio button of the kit: gradient colours, theme and translation key.</summary>
    public class CProRadioButton : RadioButton, ILocalizable
    {
        public StyleTheme VisualTheme { get; set; }
        public Color GradientTop { get; set; }
        public Color GradientBottom { get; set; }
        public Color DisableForeColor { get; set; }
        public TextRenderingHint TextRendering { get; set; }
        public string LocKey { get; set; }
        public bool IsLocalizable { get; set; } = true;

        public void SetColor(Color theColor) { ForeColor = theColor; }

        public bool LocalizeObject(object theContext)
        {
            if (!IsLocalizable || string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext, Text);
            return true;
        }

        public StyleTheme StyleTab { get { return VisualTheme; } set { VisualTheme = value; } }
        public TextRenderingHint TextRenderingHint { get { return TextRendering; } set { TextRendering = value; } }
        public string LookupKey { get { return LocKey; } set { LocKey = value; } }
        public Color CircleColor { get; set; }
        public Color FrameColor { get; set; }
        public Color HoverColor { get; set; }
        public bool HoverEnabled { get; set; }
        public Color DisabledBorderColor { get; set; }
        public Color HighlightColor { get; set; }
        public bool IsLocalized { get { return IsLocalizable; } set { IsLocalizable = value; } }
        public string LocalizationKey { get { return LocKey; } set { LocKey = value; } }
        public Color DisabledColor { get; set; }
        public Color GlyphColor { get; set; }
    }
}
