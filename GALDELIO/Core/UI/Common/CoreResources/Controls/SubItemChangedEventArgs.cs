using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tells which sub item of an editable list view was edited.</summary>
    public class SubItemChangedEventArgs : EventArgs
    {
        public SubItemChangedEventArgs(ListViewItem theItem, CProListViewEditableTextSubItem theSubItem)
        {
            Item = theItem;
            SubItem = theSubItem;
        }

        public ListViewItem Item { get; private set; }
        public CProListViewEditableTextSubItem SubItem { get; private set; }
        public CProListViewEditableTextSubItem Entity { get { return SubItem; } }
    }
}
