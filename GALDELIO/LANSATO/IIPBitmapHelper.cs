/*
 * Declares a contract for copying out a Bitmap and registering a parameterless image-size-change
 * callback.
 */
namespace LANSATO
{
    using System.Drawing;
    using System.Drawing.Imaging;

    public interface IIPBitmapHelper
    {
        Bitmap CopyBitmap();
        void SetImageSizeChangedCallback(SimpleEvent del);

        public delegate void SimpleEvent();
    }
}
