using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls.Menu
{
    /// <summary>Split button of the kit that shows its focused drop-down item; a click on an item focuses it and tells NotifyDropDownItem.</summary>
    public class CProStackedToggleButton : ToolStripSplitButton
    {
        private ToolStripItem myFocusedItem;

        public string LocKey { get; set; }
        public string LocKeyToolTip { get; set; }
        public ToggleMode ToggleMode { get; set; }
        public ToolStripItem SelectedItem { get; set; }
        public event ToolStripItemClickedEventHandler NotifyDropDownItem;

        public ToolStripItem FocusedItem
        {
            get { return myFocusedItem; }
            set
            {
                myFocusedItem = value;
                if (value == null) return;
                Image = value.Image;
                ToolTipText = value.ToolTipText;
            }
        }

        protected override void OnDropDownItemClicked(ToolStripItemClickedEventArgs e)
        {
            base.OnDropDownItemClicked(e);
            if (ToggleMode == ToggleMode.Exclusive)
                foreach (ToolStripItem anItem in DropDownItems)
                    if (anItem is ToolStripMenuItem) ((ToolStripMenuItem)anItem).Checked = anItem == e.ClickedItem;
            FocusedItem = e.ClickedItem;
            SelectedItem = e.ClickedItem;
            NotifyDropDownItem?.Invoke(this, e);
        }
    }
}
