using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>List view of the kit: header colours and theme.</summary>
    public class CProListView : ListView
    {
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public Color HeaderBackColor { get; set; }
        public Color HeaderBorderColor { get; set; }
        public Color HeaderForeColor { get; set; }
        public Color SelectionBackColor { get; set; }
        public int LongLine { get; set; }
        public string LocKey { get; set; }

        // The designers set the kit's lists owner drawn: headers, items and sub-items are drawn as the system
        // draws them unless a handler of the event draws them itself (with no drawing they stayed blank).
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }
    }
}
