using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tree node of the kit: its name is its translation key.</summary>
    public class CProTreeNode : TreeNode, ILocalizable
    {
        public bool LocalizeObject(object theContext)
        {
            if (string.IsNullOrEmpty(Name)) return false;
            Text = CoreTranslation.GetTranslation(Name, theContext);
            return true;
        }
    }
}
