using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Panel of the kit that a form shows as one page.</summary>
    public class CProUserControlPanel : UserControl, ILocalizableForm
    {
        public virtual bool LocalizeObject() { return true; }
    }
}
