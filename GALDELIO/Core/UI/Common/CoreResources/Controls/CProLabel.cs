using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Label of the kit: theme, label type and translation key.</summary>
    public class CProLabel : Label, ILocalizable
    {
        public LabelType LabelType { get; set; }
        public LabelType Label { get; set; }
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme StyleTheme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme Style { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme StyleTab { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme ThemeID { get; set; }
        public TextRenderingHint theTextRendering { get; set; }
        public TextRenderingHint TextRenderingHint { get { return theTextRendering; } set { theTextRendering = value; } }
        public TextRenderingHint ForcedRenderingHint { get { return theTextRendering; } set { theTextRendering = value; } }
        public TextRenderingHint TextRenderingMode { get { return theTextRendering; } set { theTextRendering = value; } }
        public string LocKey { get; set; }
        public string LanguageKey { get { return LocKey; } set { LocKey = value; } }
        public string LocalizationKey { get { return LocKey; } set { LocKey = value; } }
        public string Translate { get { return LocKey; } set { LocKey = value; } }
        public bool IsLocalizable { get; set; } = true;
        public bool IsLocalized { get; set; }
        public bool AutoTranslate { get; set; }
        public bool UseScrollBar { get; set; }
        public bool IsHighlighted { get; set; }
        public bool Bold { get { return Font.Bold; } set { Font = new Font(Font, value ? FontStyle.Bold : FontStyle.Regular); } }
        public bool Public { get; set; }
        public bool CustomStyleFont { get; set; }
        public string Description { get; set; }
        public string HelpText { get; set; }
        public bool InactiveEnabled { get; set; }
        public string LabelText { get { return Text; } set { Text = value; } }

        public void ApplyTheme(StyleTheme theTheme) { VisualTheme = theTheme; }

        public bool LocalizeObject(object theContext)
        {
            if (!IsLocalizable || string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext, Text);
            return IsLocalized = true;
        }

        public string LookupKey { get { return LocKey; } set { LocKey = value; } }
        public bool HasColon { get; set; }
        public void SetTextThreadSave(string theText) { GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetControlText(this, theText); }
        public ContentAlignment Alignment { get { return TextAlign; } set { TextAlign = value; } }
        public bool ThemeColoring { get; set; }
        public string ToolTipText { get; set; }
        public LabelType Type { get { return LabelType; } set { LabelType = value; } }
        public new bool DoubleBuffered { get { return base.DoubleBuffered; } set { base.DoubleBuffered = value; } }
    
        #region Large text, as the tool magazine form sets it
        public bool IsLargeText { get; set; }
        #endregion
    }
}
