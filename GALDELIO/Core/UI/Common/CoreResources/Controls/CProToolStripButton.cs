using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tool strip button of the kit: translation keys of text and tool tip.</summary>
    public class CProToolStripButton : ToolStripButton, ILocalizable
    {
        public CProToolStripButton() { }

        /// <summary>A button without image whose name and caption key is the given key.</summary>
        public CProToolStripButton(string theKey) : this(theKey, null) { }

        /// <summary>A button whose name and caption key is the given key.</summary>
        public CProToolStripButton(string theKey, Image theImage) : base(theKey, theImage)
        {
            Name = theKey;
            LocKey = theKey;
        }

        public string LocKey { get; set; }
        public string LocKeyToolTip { get; set; }

        public bool LocalizeObject(object theContext)
        {
            if (!string.IsNullOrEmpty(LocKeyToolTip)) ToolTipText = CoreTranslation.GetTranslation(LocKeyToolTip, theContext);
            if (string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext);
            return true;
        }
    }
}
