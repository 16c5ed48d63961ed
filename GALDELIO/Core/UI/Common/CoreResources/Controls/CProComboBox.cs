using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Combo box of the kit: items can be disabled (a disabled item is greyed and cannot be chosen).</summary>
    public class CProComboBox : ComboBox, ILocalizable
    {
        private readonly List<int> myDisabledItems = new List<int>();

        public StyleTheme VisualTheme { get; set; }
        public StyleTheme Theme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme StyleTheme { get { return VisualTheme; } set { VisualTheme = value; } }
        public StyleTheme Style { get { return VisualTheme; } set { VisualTheme = value; } }
        public Color BorderColor { get; set; }
        public Color DisableColor { get; set; }
        public bool DatasourceHasDescription { get; set; }
        public string LocKey { get; set; }
        public bool IsLocalizable { get; set; } = true;
        public List<int> DisabledItems { get { return myDisabledItems; } }
        public object SelectedObject { get { return SelectedItem; } }

        public void ApplyTheme(StyleTheme theTheme) { VisualTheme = theTheme; }

        public void DisableItem(int theIndex, bool isDisabled)
        {
            myDisabledItems.Remove(theIndex);
            if (isDisabled) myDisabledItems.Add(theIndex);
        }

        public bool GetItemEnabled(int theIndex) { return !myDisabledItems.Contains(theIndex); }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndex >= 0 && !GetItemEnabled(SelectedIndex)) { SelectedIndex = -1; return; }
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>Owner-drawn (as the forms set it), an item is drawn as its text, a disabled one greyed; the forms' own handlers draw after.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds,
                    GetItemEnabled(e.Index) ? e.ForeColor : SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        public bool LocalizeObject(object theContext)
        {
            if (!IsLocalizable || string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, theContext, Text);
            return true;
        }

        public StyleTheme StyleTab { get { return VisualTheme; } set { VisualTheme = value; } }
    }
}
