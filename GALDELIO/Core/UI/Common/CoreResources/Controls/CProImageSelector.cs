using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Shows one image of an image list; the arrows choose another (ImageChanged tells its number, from 1).</summary>
    public class CProImageSelector : UserControl
    {
        private int myActualImage;

        public List<Image> ImageList { get; set; }
        public Image DisabledImage { get; set; }
        public bool ShowImageNumber { get; set; }
        public CProImageWidth SizePolicy { get; set; }
        public event EventHandler<IdEventArgs> ImageChanged;

        public int ActualImage
        {
            get { return myActualImage; }
            set
            {
                myActualImage = value;
                BackgroundImage = ImageList != null && value > 0 && value <= ImageList.Count ? ImageList[value - 1] : DisabledImage;
                ImageChanged?.Invoke(this, new IdEventArgs(value));
            }
        }
    }
}
