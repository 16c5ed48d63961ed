using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Button of the kit: gradient colours, standard width, theme and translation key.</summary>
    public class CProButton : Button, ILocalizable
    {
        public Color GradientTop { get; set; }
        public Color GradientBottom { get; set; }
        public Color FillColor { get; set; }
        public Color BorderColor { get; set; }
        public Color HoverColor { get; set; }
        public Color HoverBorderColor { get; set; }
        public Color HoverBackColor { get; set; }
        public Color DisableForeColor { get; set; }
        public Color DisabledForeColor { get { return DisableForeColor; } set { DisableForeColor = value; } }
        public Color DisabledBackColor { get; set; }
        public Color DisabledColor { get; set; }
        public bool HoverEnabled { get; set; }
        public bool PrimaryButton { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public bool Selected { get; set; }
        public bool ShowCaption { get; set; }
        public bool RestoreEnabledState { get; set; }
        public Padding ShadowPadding { get; set; }
        public CProButtonStdWidth SizePolicy { get; set; }
        public CProButtonStdWidth StdWidth { get { return SizePolicy; } set { SizePolicy = value; } }
        public CProButtonStdWidth StdButtonWidth { get { return SizePolicy; } set { SizePolicy = value; } }
        public CProButtonStdWidth StandardWidth { get { return SizePolicy; } set { SizePolicy = value; } }
        public CProButtonStdWidth ButtonStandardWidth { get { return SizePolicy; } set { SizePolicy = value; } }
        public CProButtonStdWidth DesignStyleWidth { get { return SizePolicy; } set { SizePolicy = value; } }
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme StyleTheme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme Style { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme StyleTab { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme ControlStyleType { get { return VisualTheme; } set { VisualTheme = value; } }
        public TextRenderingHint theTextRendering { get; set; }
        public TextRenderingHint TextRenderingHint { get { return theTextRendering; } set { theTextRendering = value; } }
        public TextRenderingHint ForcedRenderingHint { get { return theTextRendering; } set { theTextRendering = value; } }
        public TextRenderingHint TextRendering { get { return theTextRendering; } set { theTextRendering = value; } }
        public TextRenderingHint TextRenderingMode { get { return theTextRendering; } set { theTextRendering = value; } }
        public string LocKey { get; set; }
        public string LanguageKey { get { return LocKey; } set { LocKey = value; } }
        public bool IsLocalizable { get; set; } = true;
        public string Description { get; set; }

        public void SetControlEnabled(bool theValue) { ThreadSafeAccess.InvokeIfRequired(this, () => Enabled = theValue); }
        public void SetEnabledState(bool theValue) { Enabled = theValue; }
        public void SetVisible(bool theValue) { ThreadSafeAccess.InvokeIfRequired(this, () => Visible = theValue); }
        public void SetControlText(string theText) { ThreadSafeAccess.InvokeIfRequired(this, () => Text = theText); }
        /// <summary>A click of this button is handed to the given view as its accept button.</summary>
        public void RegisterView(Form theView) { theView.AcceptButton = this; }

        public bool LocalizeObject(object theContext)
        {
            if (!IsLocalizable || string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext, Text);
            return true;
        }
    }
}
