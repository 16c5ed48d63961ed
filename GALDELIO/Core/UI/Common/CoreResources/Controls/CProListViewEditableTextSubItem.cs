using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Sub item of an editable list view that the user edits in place.</summary>
    public class CProListViewEditableTextSubItem : ListViewItem.ListViewSubItem
    {
        public CProListViewEditableTextSubItem(string theText, string theToolTip)
        {
            Text = theText;
            ToolTip = theToolTip;
        }

        public string ToolTip { get; set; }
    }
}
