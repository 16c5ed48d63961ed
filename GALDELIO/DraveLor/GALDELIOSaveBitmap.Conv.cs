using System;

namespace DraveLor
{
    public partial class GALDELIOSaveBitmap
    {
        /// <summary>
        /// Turns each grey byte into one 32-bit pixel with the grey value in blue, green and red.
        /// </summary>
        private static unsafe void GALDELIOConv8BitGreyImgTo32BitRGBImg(byte* pInput, byte* pOutput, UInt32 nWidth, UInt32 nHeight)
        {
            UInt32 nCount = nWidth * nHeight;
            for (UInt32 i = 0; i < nCount; i++)
            {
                byte g = pInput[i];
                pOutput[4 * i] = g;
                pOutput[4 * i + 1] = g;
                pOutput[4 * i + 2] = g;
                pOutput[4 * i + 3] = 0xFF;
            }
        }
    }
}
