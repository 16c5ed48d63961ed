using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Text box of the kit: theme and translation key.</summary>
    public class CProTextBox : TextBox
    {
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme StyleTheme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme TheStyle { get { return VisualTheme; } set { VisualTheme = value; } }
        public string LocKey { get; set; }

        public void SetControlText(string theText) { ThreadSafeAccess.InvokeIfRequired(this, () => Text = theText); }
    }
}
