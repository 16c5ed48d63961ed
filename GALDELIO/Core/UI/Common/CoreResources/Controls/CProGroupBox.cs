using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Group box of the kit: frame colours, header, theme and translation key.</summary>
    public class CProGroupBox : GroupBox, ILocalizable
    {
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme StyleTheme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme Style { get { return VisualTheme; } set { VisualTheme = value; } }
        public Color BorderColor { get; set; }
        public Color FrameColor { get; set; }
        public Color DisableColor { get; set; }
        public Color DisabledColor { get; set; }
        public Color HeaderColor { get; set; }
        public Color FillColor { get; set; }
        public bool Highlightable { get; set; }
        public bool HeaderVisible { get; set; }
        public bool ShowHeader { get { return HeaderVisible; } set { HeaderVisible = value; } }
        public string LocKey { get; set; }
        public string LanguageKey { get { return LocKey; } set { LocKey = value; } }
        public string LookupKey { get { return LocKey; } set { LocKey = value; } }
        public bool IsLocalizable { get; set; } = true;
        public bool IsLocalized { get; set; }
        public bool AutoTranslate { get; set; }

        public void SetControlEnabled(bool theValue) { ThreadSafeAccess.InvokeIfRequired(this, () => Enabled = theValue); }
        public void SetVisible(bool theValue) { ThreadSafeAccess.InvokeIfRequired(this, () => Visible = theValue); }

        public bool LocalizeObject(object theContext)
        {
            if (!IsLocalizable || string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext, Text);
            return true;
        }

        public StyleTheme StyleTab { get { return VisualTheme; } set { VisualTheme = value; } }
        public Color CornerColor { get; set; }
        public Color BorderPenColor { get { return BorderColor; } set { BorderColor = value; } }
        public Color DisabledBorderColor { get; set; }
        public string LocalizationKey { get { return LocKey; } set { LocKey = value; } }
    
        #region Large text, as the tool magazine form sets it
        public bool IsLargeText { get; set; }
        #endregion
    }
}
