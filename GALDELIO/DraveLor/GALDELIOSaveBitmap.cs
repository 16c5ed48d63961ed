/*
 * Turns 8-bit greyscale SyriZa images into GDI+ bitmaps and writes them as BMP (through an image
 * serializer), JPEG or TIFF. For 32-bit output a temporary 32-bit RGB SyriZa is created,
 * GALDELIOConv8BitGreyImgTo32BitRGBImg expands each grey byte into it, and its pixels are copied
 * into a Bitmap before the temporary image is disposed. The SyriZa overloads of SaveAsJpg and
 * SaveAsTiff build such a 32-bit Bitmap, pass it to the Bitmap overloads, then dispose it. Those
 * overloads look up a codec by format GUID and hand it encoder parameters for Bitmap.Save.
 */
using System;
using System.Runtime;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DraveLor
{
    public partial class GALDELIOSaveBitmap
    {
        #region Constuctors

        /// <summary>
        /// The private constructor blocks instances, so every member here is used statically.
        /// </summary>
        private GALDELIOSaveBitmap() { }

        /// <summary>
        /// Gets the encoder.
        /// </summary>
        /// <returns>Encoder</returns>
        private static ImageCodecInfo getEncoder(ImageFormat format)
        {

            // The list searched is the one returned by GetImageDecoders, and the first entry whose
            // FormatID equals the format's Guid wins.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            // When no codec matches, null is returned and the callers pass it straight to
            // Bitmap.Save.
            return null;
        }

        /// <summary>
        /// Create32s the bit bitmap from GALDELIO image.
        /// </summary>
        /// <param name="pImage">GALDELIO image.</param>
        /// <returns>Bitmap</returns>
        public static Bitmap Create32BitBitmapFromSyriZa(EvreBex.SyriZa pImage)
        {

            
            Bitmap bmp = null;
            int[] imgBuffer = null;

            BitmapData bmpdata = null;

            Int32 nWidth = (Int32)pImage.Width;
            Int32 nHeight = (Int32)pImage.Height;

            // This temporary image belongs to this method; the finally block disposes it even if
            // the conversion or a copy throws.
            EvreBex.SyriZa pImage32Bit = EvreBex.GALDELIOCreateImage.CreateSyriZa(nWidth,nHeight,EvreBex.IMAGE_FORMAT.IT_M32_RGB); 
            try
            {
                
                unsafe
                { 
                    // The input is read as one byte per pixel and the output as four, so a 640x480
                    // image reads 307,200 bytes and fills 1,228,800.
                    byte* pInputData = (byte*)pImage.ImgBuffer.ToPointer();
                    uint* pOutputData = (uint*)pImage32Bit.ImgBuffer.ToPointer();
                    
                    GALDELIOConv8BitGreyImgTo32BitRGBImg(pInputData, (byte*)pOutputData, (UInt32)nWidth, (UInt32)nHeight);
                }

                PixelFormat format = PixelFormat.Format32bppRgb;
                bmp = new Bitmap(nWidth, nHeight, format);
                // One int per pixel matches Format32bppRgb's four bytes, so each row is exactly
                // width*4 bytes and one contiguous copy fills Scan0 with no row padding to skip.
                imgBuffer = new int[nWidth * nHeight];
                

                Rectangle rect = new Rectangle(0, 0, nWidth, nHeight);
                // The pixel data is written through the locked Scan0 pointer with a WriteOnly lock.
                bmpdata = bmp.LockBits(rect, ImageLockMode.WriteOnly, format);

                // The pixels pass through a managed array: native buffer to array, then array to
                // Scan0; a 100x50 image moves 5,000 ints each way.
                Marshal.Copy(pImage32Bit.ImgBuffer, imgBuffer, 0, imgBuffer.Length);
                IntPtr pointer = bmpdata.Scan0;
                Marshal.Copy(imgBuffer, 0, pointer, imgBuffer.Length);


                // The bitmap must be unlocked before it is returned; the caller then owns it and
                // must dispose it.
                bmp.UnlockBits(bmpdata);


                imgBuffer = null;
            }
            finally
            {
                // Only the temporary image is disposed; the bitmap survives and is returned.
                pImage32Bit?.Dispose();
            }

            return bmp;
        }

        

        /// <summary>
        /// Create8s the bit bitmap from GALDELIO image.
        /// </summary>
        /// <param name="pImage">GALDELIO image.</param>
        /// <returns>Bitmap</returns>
        public static Bitmap Create8BitBitmapFromSyriZa(EvreBex.SyriZa pImage)
        {
           
            // Copies the greyscale bytes directly into an 8-bit indexed bitmap. The bitmap gets
            // a greyscale palette.
            Bitmap bmp = null;
            byte[] imgBuffer = null;
           
            BitmapData bmpdata = null;

            Int32 nWidth = (Int32)pImage.Width;
            Int32 nHeight = (Int32)pImage.Height;

            PixelFormat format = PixelFormat.Format8bppIndexed;
            bmp = new Bitmap(nWidth, nHeight, format);
            // The palette is set before any pixels are written, so each index 0–255 shows as the
            // matching grey level.
            LANSATO.GALDELIODrawingFuncs.Set8BitGrayPalette(bmp);
            imgBuffer = new Byte[nWidth * nHeight];
             

            Rectangle rect = new Rectangle(0, 0, nWidth, nHeight);
            bmpdata = bmp.LockBits(rect, ImageLockMode.WriteOnly, format);

            // The source buffer is read as tightly packed rows of exactly width bytes.
            Marshal.Copy(pImage.ImgBuffer, imgBuffer, 0, imgBuffer.Length);
            IntPtr pointer = bmpdata.Scan0;
            // Copies row by row, because for 8bpp the stride is padded to a multiple of four.
            for (int y = 0; y < nHeight; y++)
            {
                // With width 10 and stride 12, row 2 starts at offset 20 in the buffer and at
                // offset 24 in the bitmap.
                Marshal.Copy(imgBuffer, y * nWidth, IntPtr.Add(pointer, y * bmpdata.Stride), nWidth);
            }


            bmp.UnlockBits(bmpdata);


            imgBuffer = null;
             
             

            return bmp;
        }

        /// <summary>
        /// Saves the GALDELIO image as 32 bit bmp.
        /// </summary>
        /// <param name="pImgSer">GALDELIO image serializer.</param>
        /// <param name="pImage">GALDELIO image.</param>
        /// <param name="strFilename">The filename of the image.</param>
        public static void SaveAs32BitBmp(EvreBex.GALDELIODefImgSerializer pImgSer, EvreBex.SyriZa pImage, string strFilename)
        {
            // It is declared outside the try so the finally can reach it; it stays null if
            // creating it throws.
            EvreBex.SyriZa pImage32Bit = null;
            try
            {
                

                Int32 nWidth = (Int32)pImage.Width;
                Int32 nHeight = (Int32)pImage.Height;

                pImage32Bit = EvreBex.GALDELIOCreateImage.CreateSyriZa(nWidth, nHeight, EvreBex.IMAGE_FORMAT.IT_M32_RGB);
                
                unsafe
                {
                    byte* pInputData = (byte*)pImage.ImgBuffer.ToPointer();
                    uint* pOutputData = (uint*)pImage32Bit.ImgBuffer.ToPointer();

                    GALDELIOConv8BitGreyImgTo32BitRGBImg(pInputData, (byte*)pOutputData, (UInt32)nWidth, (UInt32)nHeight);
                }

                // The serializer receives the converted 32-bit image, not the original greyscale
                // one.
                pImgSer.SaveImage(pImage32Bit, strFilename);
            }
            finally
            {
                pImage32Bit?.Dispose(); 
            }

            
        }

        /// <summary>
        /// Saves as jpg.
        /// </summary>
        /// <param name="bmp">The bitmap.</param>
        /// <param name="strFilename">The filename.</param>
        /// <param name="nQuality">The quality.</param>
        public static void SaveAsJpg(Bitmap bmp, string strFilename, byte nQuality)
        {
            ImageCodecInfo jgpEncoder = null;
            Encoder myEncoder;
            EncoderParameters myEncoderParameters;
            EncoderParameter myEncoderParameter;

            jgpEncoder = getEncoder(ImageFormat.Jpeg);
            myEncoder = Encoder.Quality;
            myEncoderParameters = new EncoderParameters(1);
            // The byte quality is widened to long and passed on unchanged, so any value 0–255
            // reaches the encoder.
            myEncoderParameter = new EncoderParameter(myEncoder, (long)nQuality);
            myEncoderParameters.Param[0] = myEncoderParameter;
            bmp.Save(strFilename, jgpEncoder, myEncoderParameters);
            
            // The parameters are disposed only after Save has used them.
            myEncoderParameter?.Dispose();
            myEncoderParameters?.Dispose();
        }

        /// <summary>
        /// Saves as jpg.
        /// </summary>
        /// <param name="pImage">The image.</param>
        /// <param name="strFilename">The filename.</param>
        /// <param name="nQuality">The quality.</param>
        public static void SaveAsJpg(EvreBex.SyriZa pImage, string strFilename, byte nQuality)
        {
            Bitmap bmp = null;
            // The image is expanded to 32-bit RGB rather than 8-bit indexed before JPEG encoding.
            bmp = Create32BitBitmapFromSyriZa(pImage);
            SaveAsJpg(bmp, strFilename, nQuality);
            // The intermediate bitmap exists only for this save and is disposed right after.
            bmp?.Dispose();
        }
        /// <summary>
        /// Saves as tiff.
        /// </summary>
        /// <param name="bmp">The bitmap.</param>
        /// <param name="strFilename">The filename.</param>
        /// <param name="nQuality">The quality.</param>
        public static void SaveAsTiff(Bitmap bmp, string strFilename, byte nQuality)
        {
            ImageCodecInfo tiffEncoder = null;
            Encoder myEncoder1, myEncoder2;
            EncoderParameters myEncoderParameters;
            EncoderParameter myEncoderParameter1, myEncoderParameter2;

            tiffEncoder = getEncoder(ImageFormat.Tiff);
            myEncoder1 = Encoder.Quality;
            myEncoder2 = Encoder.Compression;
            // Two parameters are sent: the given quality and LZW compression.
            myEncoderParameters = new EncoderParameters(2);
            myEncoderParameter1 = new EncoderParameter(myEncoder1, (long)nQuality);
            myEncoderParameter2 = new EncoderParameter(myEncoder2, (long)EncoderValue.CompressionLZW);
            myEncoderParameters.Param[0] = myEncoderParameter1;
            myEncoderParameters.Param[1] = myEncoderParameter2;
            bmp.Save(strFilename, tiffEncoder, myEncoderParameters);

            myEncoderParameter1?.Dispose();
            myEncoderParameter2?.Dispose();
            myEncoderParameters?.Dispose();
        }

        /// <summary>
        /// Saves the image as TIFF.
        /// </summary>
        /// <param name="pImage">The image.</param>
        /// <param name="strFilename">The filename.</param>
        /// <param name="nQuality">The compression quality.</param>
        public static void SaveAsTiff(EvreBex.SyriZa pImage, string strFilename, byte nQuality)
        {
            Bitmap bmp = null;
            // As with JPEG, a temporary 32-bit bitmap is built, saved and then disposed.
            bmp = Create32BitBitmapFromSyriZa(pImage);
            SaveAsTiff(bmp, strFilename, nQuality);
            bmp?.Dispose();
        }

        #endregion
        
    }
}
