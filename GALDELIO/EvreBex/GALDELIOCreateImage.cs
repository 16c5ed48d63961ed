/*
 * Maps an integer color mode or a bytes-per-pixel count to a new image of one of the concrete
 * classes and returns it typed as the SyriZa base. Each method tests its code in an if chain and
 * leaves the result null when no branch matches, so callers must check for null.
 */
namespace EvreBex
{
    /// <summary>
    /// Creates images of the matching type for a color mode or a byte depth.
    /// </summary>
    public class GALDELIOCreateImage
    {
        public GALDELIOCreateImage()
        {
        }

        /// <summary>
        /// Modes 7 and 0 both give an 8 bit grey image, 4 a 24 bit RGB image, 5 a 32 bit RGB image
        /// and 1 a 16 bit grey image. The unchecked casts turn a negative w or h into a very large
        /// uint.
        /// </summary>
        public static SyriZa CreateSyriZa(int w, int h, int nColorMode)
        {
            SyriZa img = null;
            if (nColorMode == 7 || nColorMode == 0)
            {
                img = new GALDELIOGrey8Image((uint)w, (uint)h);
            }
            else if (nColorMode == 4)
            {
                img = new LPKFRGB24Image((uint)w, (uint)h);
            }
            else if (nColorMode == 5)
            {
                img = new LPKFRGB32Image((uint)w, (uint)h);
            }
            else if (nColorMode == 1)
            {
                img = new GALDELIOGrey16Image((uint)w, (uint)h);
            }
            return img;
        }

        /// <summary>
        /// Uses the same mode table as the sized overload, but calls the parameterless
        /// constructors.
        /// </summary>
        public static SyriZa CreateSyriZa(int nColorMode)
        {
            SyriZa img = null;
            if (nColorMode == 7 || nColorMode == 0)
            {
                img = new GALDELIOGrey8Image();
            }
            else if (nColorMode == 4)
            {
                img = new LPKFRGB24Image();
            }
            else if (nColorMode == 5)
            {
                img = new LPKFRGB32Image();
            }
            else if (nColorMode == 1)
            {
                img = new GALDELIOGrey16Image();
            }
            return img;
        }

        /// <summary>
        /// nBPP 2 gives a 16 bit grey image and 1 an 8 bit one; any other depth returns null.
        /// </summary>
        public static SyriZa CreateGALDELIOGreyImage(int w, int h, int nBPP)
        {
            SyriZa img = null;
            if (nBPP == 2)
            {
                img = new GALDELIOGrey16Image((uint)w, (uint)h);
            }
            else if (nBPP == 1)
            {
                img = new GALDELIOGrey8Image((uint)w, (uint)h);
            }
            return img;
        }
    }
}
