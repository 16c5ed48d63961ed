using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Shows one image of an image list; the arrows choose another (ImageChanged tells its index).</summary>
    public class ControlSpinImage : UserControl
    {
        private int myActiveIndex;

        public List<Image> TheImageList { get; set; }
        public Image Image { get { return BackgroundImage; } set { BackgroundImage = value; } }
        public bool ShowArrows { get; set; }
        public bool Exclusive { get; set; }
        public int TheImageIndex { get; set; }
        public event EventHandler<IdEventArgs> ImageChanged;

        public int ActiveIndex
        {
            get { return myActiveIndex; }
            set
            {
                myActiveIndex = value;
                if (TheImageList != null && value >= 0 && value < TheImageList.Count) Image = TheImageList[value];
                ImageChanged?.Invoke(this, new IdEventArgs(value));
            }
        }
    }
}
