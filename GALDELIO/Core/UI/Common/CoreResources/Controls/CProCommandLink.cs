using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Command link of the kit: a button with a caption and a description below.</summary>
    public class CProCommandLink : Button, ILocalizable
    {
        public CProCommandLink(IContainer theContainer)
        {
            theContainer?.Add(this);
        }

        public StyleTheme VisualTheme { get; set; }
        public Color BorderColor { get; set; }
        public Color DisableColor { get; set; }
        public Color HighlighColor { get; set; }
        public Font DescriptionFont { get; set; }
        public string LocKey { get; set; }
        public string LocKeyDescriptionText { get; set; }
        public string DescriptionText { get; set; }

        public bool LocalizeObject(object theContext)
        {
            if (!string.IsNullOrEmpty(LocKeyDescriptionText)) DescriptionText = CoreTranslation.GetTranslation(LocKeyDescriptionText, theContext);
            if (string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext);
            return true;
        }
    }
}
