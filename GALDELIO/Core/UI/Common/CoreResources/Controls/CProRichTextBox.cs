using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>RichTextBox of the kit: theme and translation key.</summary>
    public class CProRichTextBox : RichTextBox
    {
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public string LocKey { get; set; }
        public StyleTheme TheStyle { get { return VisualTheme; } set { VisualTheme = value; } }

        public StyleTheme StyleTheme { get { return VisualTheme; } set { VisualTheme = value; } }
        public bool ThemeColoring { get; set; }
        public string ToolTipText { get; set; }
    }
}
