using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Check box column of the kit's grid: header translation key and tool tip.</summary>
    public class CProDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public string LocKey { get; set; }
        public string HeaderToolTip { get { return ToolTipText; } set { ToolTipText = value; } }
    }
}
