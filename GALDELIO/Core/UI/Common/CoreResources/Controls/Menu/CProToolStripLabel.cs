using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls.Menu
{
    /// <summary>Tool strip label of the kit: translation key.</summary>
    public class CProToolStripLabel : ToolStripLabel
    {
        public string LocKey { get; set; }
    }
}
