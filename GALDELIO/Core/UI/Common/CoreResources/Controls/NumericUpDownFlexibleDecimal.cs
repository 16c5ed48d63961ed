using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Numeric input of the kit whose decimal places follow the value entered.</summary>
    public class NumericUpDownFlexibleDecimal : NumericUpDown
    {
        public StyleTheme VisualTheme { get; set; }
    }
}
