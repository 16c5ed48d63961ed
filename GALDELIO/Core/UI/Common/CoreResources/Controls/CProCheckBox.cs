using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Check box of the kit: box colours, theme and translation key.</summary>
    public class CProCheckBox : CheckBox, ILocalizable
    {
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme StyleTheme { get { return VisualTheme; } set { VisualTheme = value; } }
        public Color GradientTop { get; set; }
        public Color GradientBottom { get; set; }
        public Color DisableForeColor { get; set; }
        public Color ButtonCheckedColor { get; set; }
        public Color ButtonContourColor { get; set; }
        public Color BorderColor { get; set; }
        public Color HoverColor { get; set; }
        public Color HoverBorderColor { get; set; }
        public Color DisabledColor { get; set; }
        public Color DisabledBackColor { get; set; }
        public Color BoxBackColor { get; set; }
        public Color BoxBorderColor { get; set; }
        public Color BoxColor { get; set; }
        public Color HighlightColor { get; set; }
        public Color CheckBackColor { get; set; }
        public StyleTheme Style { get { return VisualTheme; } set { VisualTheme = value; } }
        public Color HighlightBorderColor { get; set; }
        public bool DrawFocusRectangle { get; set; }
        public TextRenderingHint TextRendering { get; set; }
        public TextRenderingHint TextRenderingMode { get { return TextRendering; } set { TextRendering = value; } }
        public string LocKey { get; set; }
        public bool IsLocalizable { get; set; } = true;
        public string Description { get; set; }

        public void ApplyTheme(StyleTheme theTheme) { VisualTheme = theTheme; }

        public bool LocalizeObject(object theContext)
        {
            if (!IsLocalizable || string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext, Text);
            return true;
        }

        public Color DisabledBorderColor { get; set; }
        public Color FocusColor { get; set; }
        public bool IsLocalized { get { return IsLocalizable; } set { IsLocalizable = value; } }
        public string LocalizationKey { get { return LocKey; } set { LocKey = value; } }
        public TextRenderingHint TextRenderingHint { get { return TextRendering; } set { TextRendering = value; } }
        public bool ThemeColoring { get; set; }
        public string ToolTipText { get; set; }
        public Color GlyphColor { get; set; }
        public string LookupKey { get { return LocKey; } set { LocKey = value; } }
    }
}
