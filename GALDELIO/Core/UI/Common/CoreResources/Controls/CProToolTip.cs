using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tool tip of the kit: tool tips set by translation key.</summary>
    public class CProToolTip : ToolTip, ILocalizable
    {
        private readonly Dictionary<Control, string> myKeys = new Dictionary<Control, string>();

        public CProToolTip() { }

        public CProToolTip(System.ComponentModel.IContainer theContainer) : base(theContainer) { }

        public void SetToolTipLocKey(Control theControl, string theKey) { myKeys[theControl] = theKey; }

        public bool LocalizeObject(object theContext)
        {
            foreach (KeyValuePair<Control, string> aPair in myKeys) SetToolTip(aPair.Key, CoreTranslation.GetTranslation(aPair.Value, theContext));
            return myKeys.Count > 0;
        }
    }
}
