using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>List view column header of the kit: translation key.</summary>
    public class CProColumnHeader : ColumnHeader, ILocalizable
    {
        public string LocKey { get; set; }

        public bool LocalizeObject(object theContext)
        {
            if (string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext);
            return true;
        }
    }
}
