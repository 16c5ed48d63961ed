using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tab page of the kit: translation key.</summary>
    public class CProTabPage : TabPage, ILocalizable
    {
        public string LocKey { get; set; }
        public bool IsLocalizable { get; set; }

        public bool LocalizeObject(object theContext)
        {
            if (string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext);
            return true;
        }
    }
}
