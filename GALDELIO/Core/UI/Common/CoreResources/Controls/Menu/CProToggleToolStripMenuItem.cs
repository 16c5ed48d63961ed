using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls.Menu
{
    /// <summary>Menu item of the kit that shows one image when checked and another when not.</summary>
    public class CProToggleToolStripMenuItem : ToolStripMenuItem
    {
        private Image myImageChecked;
        private Image myImageUnchecked;

        public string LocKey { get; set; }
        public string LocKeyToolTip { get; set; }
        public Image ImageChecked { get { return myImageChecked; } set { myImageChecked = value; updateImage(); } }
        public Image ImageUnchecked { get { return myImageUnchecked; } set { myImageUnchecked = value; updateImage(); } }

        protected override void OnCheckedChanged(EventArgs e)
        {
            updateImage();
            base.OnCheckedChanged(e);
        }

        private void updateImage() { Image = Checked ? myImageChecked : myImageUnchecked; }
    }
}
