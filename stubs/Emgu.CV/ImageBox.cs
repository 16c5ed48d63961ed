// Stand-in for Emgu CV (OpenCV wrapper): the WinForms box that shows an image.
using System.Windows.Forms;

namespace Emgu.CV.UI
{
    public class ImageBox : PictureBox
    {
        private IImage m_Image;

        public new IImage Image
        {
            get { return m_Image; }
            set { m_Image = value; base.Image = value?.Bitmap; }
        }
    }
}
