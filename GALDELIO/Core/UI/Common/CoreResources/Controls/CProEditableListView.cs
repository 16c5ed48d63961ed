using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>List view of the kit whose editable sub items are edited in place by a double click.</summary>
    public class CProEditableListView : CProListView
    {
        private TextBox myEditor;
        private ListViewItem myEditedItem;
        private CProListViewEditableTextSubItem myEditedSubItem;

        public event EventHandler<SubItemChangedEventArgs> SubItemChanged;

        public void AddSubItem(ListViewItem theItem, ListViewItem.ListViewSubItem theSubItem) { theItem.SubItems.Add(theSubItem); }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListViewHitTestInfo aHit = HitTest(e.Location);
            myEditedSubItem = aHit.SubItem as CProListViewEditableTextSubItem;
            if (myEditedSubItem == null) return;
            myEditedItem = aHit.Item;
            myEditor = new TextBox { Bounds = myEditedSubItem.Bounds, Text = myEditedSubItem.Text };
            myEditor.Leave += (s, a) => endEdit();
            myEditor.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter) endEdit(); };
            Controls.Add(myEditor);
            myEditor.Focus();
        }

        private void endEdit()
        {
            if (myEditor == null) return;
            TextBox anEditor = myEditor;
            myEditor = null;
            Controls.Remove(anEditor);
            if (anEditor.Text == myEditedSubItem.Text) return;
            myEditedSubItem.Text = anEditor.Text;
            SubItemChanged?.Invoke(this, new SubItemChangedEventArgs(myEditedItem, myEditedSubItem));
        }
    }
}
