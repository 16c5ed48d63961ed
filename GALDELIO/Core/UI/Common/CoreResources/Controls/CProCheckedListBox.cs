using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Checked list box of the kit: items can be disabled; a disabled item keeps its check state.</summary>
    public class CProCheckedListBox : CheckedListBox, ILocalizable
    {
        private readonly List<int> myDisabledItems = new List<int>();

        public StyleTheme VisualTheme { get; set; }
        public bool DisableUnchecks { get; set; }
        public string LocKey { get; set; }
        public bool IsLocalizable { get; set; } = true;

        public void SetItemDisabled(int theIndex)
        {
            if (theIndex < 0 || myDisabledItems.Contains(theIndex)) return;
            myDisabledItems.Add(theIndex);
            if (DisableUnchecks) SetItemChecked(theIndex, false);
        }

        public void SetItemEnabled(int theIndex) { myDisabledItems.Remove(theIndex); }
        public bool GetItemEnabled(int theIndex) { return !myDisabledItems.Contains(theIndex); }
        public void ClearDisableItems() { myDisabledItems.Clear(); }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (!GetItemEnabled(ice.Index)) ice.NewValue = ice.CurrentValue;
            base.OnItemCheck(ice);
        }

        public bool LocalizeObject(object theContext)
        {
            if (!IsLocalizable || string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext, Text);
            return true;
        }
        public bool CustomDraw { get; set; }
        public string LookupKey { get { return LocKey; } set { LocKey = value; } }
    }
}
