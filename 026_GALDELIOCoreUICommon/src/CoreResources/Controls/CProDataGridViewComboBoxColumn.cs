using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Combo box column of the kit's grid: header translation key.</summary>
    public class CProDataGridViewComboBoxColumn : DataGridViewComboBoxColumn
    {
        public string LocKey { get; set; }

        /// <summary>Cell of this column.</summary>
        public class CProDataGridViewComboBoxCell : DataGridViewComboBoxCell
        {
        }
    }
}
