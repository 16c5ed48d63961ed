using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Status label of the kit: translation keys of text and tool tip.</summary>
    public class CProToolStripStatusLabel : ToolStripStatusLabel
    {
        public string LocKey { get; set; }
        public string LocKeyToolTip { get; set; }
    }
}
