using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace EvreBex
{
    /// <summary>
    /// Writes and reads images as files (bitmap unless the file name says otherwise). 8-bit grey
    /// and 24/32-bit colour images are written as they are; a file is read back as 8-bit grey if
    /// it is indexed, else as 32-bit colour.
    /// </summary>
    public partial class GALDELIODefImgSerializer
    {
        public virtual bool SaveImage(SyriZa img, string Filename)
        {
            PixelFormat format;
            switch (img.BytesPerPixel)
            {
                case 1: format = PixelFormat.Format8bppIndexed; break;
                case 3: format = PixelFormat.Format24bppRgb; break;
                case 4: format = PixelFormat.Format32bppRgb; break;
                default: return false;
            }
            try
            {
                using (Bitmap bmp = new Bitmap((int)img.Width, (int)img.Height, format))
                {
                    if (format == PixelFormat.Format8bppIndexed)
                        LANSATO.GALDELIODrawingFuncs.Set8BitGrayPalette(bmp);
                    CopyRows(bmp, img, true);
                    bmp.Save(Filename, FormatOf(Filename));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public virtual SyriZa ReadImage(string Filename)
        {
            using (Bitmap file = new Bitmap(Filename))
            {
                bool bGrey = file.PixelFormat == PixelFormat.Format8bppIndexed;
                using (Bitmap bmp = bGrey ? (Bitmap)file.Clone() : file.Clone(new Rectangle(0, 0, file.Width, file.Height), PixelFormat.Format32bppRgb))
                {
                    SyriZa img = GALDELIOCreateImage.CreateSyriZa(bmp.Width, bmp.Height, bGrey ? IMAGE_FORMAT.IT_M8_GREY : IMAGE_FORMAT.IT_M32_RGB);
                    CopyRows(bmp, img, false);
                    return img;
                }
            }
        }

        // The image buffer holds the rows without padding; a bitmap's rows are padded to its stride.
        private static void CopyRows(Bitmap bmp, SyriZa img, bool bToBitmap)
        {
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), bToBitmap ? ImageLockMode.WriteOnly : ImageLockMode.ReadOnly, bmp.PixelFormat);
            try
            {
                int nRow = (int)img.Width * img.BytesPerPixel;
                byte[] row = new byte[nRow];
                for (int y = 0; y < bmp.Height; y++)
                {
                    IntPtr pImgRow = IntPtr.Add(img.ImgBuffer, y * nRow);
                    IntPtr pBmpRow = IntPtr.Add(data.Scan0, y * data.Stride);
                    Marshal.Copy(bToBitmap ? pImgRow : pBmpRow, row, 0, nRow);
                    Marshal.Copy(row, 0, bToBitmap ? pBmpRow : pImgRow, nRow);
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
        }

        private static ImageFormat FormatOf(string Filename)
        {
            switch (System.IO.Path.GetExtension(Filename).ToLowerInvariant())
            {
                case ".png": return ImageFormat.Png;
                case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
                case ".tif": case ".tiff": return ImageFormat.Tiff;
                default: return ImageFormat.Bmp;
            }
        }
    }
}
