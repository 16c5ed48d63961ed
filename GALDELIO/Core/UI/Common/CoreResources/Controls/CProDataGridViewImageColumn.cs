using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Image column of the kit's grid: header translation key.</summary>
    public class CProDataGridViewImageColumn : DataGridViewImageColumn
    {
        public string LocKey { get; set; }
    }
}
