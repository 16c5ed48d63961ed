using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls.Menu
{
    /// <summary>Drop-down button of the kit: translation key.</summary>
    public class CProToolStripDropDownButton : ToolStripDropDownButton
    {
        public string LocKey { get; set; }
    }
}
