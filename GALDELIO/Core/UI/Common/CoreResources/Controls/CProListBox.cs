using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>ListBox of the kit: theme and translation key.</summary>
    public class CProListBox : ListBox
    {
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public string LocKey { get; set; }
    }
}
