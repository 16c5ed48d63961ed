using System.Drawing;
using System.Resources;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Theme images of the kit (blank 16x16 placeholders), read from ThemeResources.resx.</summary>
    public static class ThemeResources
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.ThemeResources", typeof(ThemeResources).Assembly)); }
        }

        public static Bitmap ArrowsExpand16 { get { return (Bitmap)ResourceManager.GetObject("ArrowsExpand16"); } }
        public static Bitmap ArrowsExpandHDpiGradient { get { return (Bitmap)ResourceManager.GetObject("ArrowsExpandHDpiGradient"); } }
        public static Bitmap ArrowsExpandUpHDpiGradient { get { return (Bitmap)ResourceManager.GetObject("ArrowsExpandUpHDpiGradient"); } }

        /// <summary>
        /// A copy of a theme image drawn in one colour: every pixel keeps its transparency and takes
        /// the given colour.
        /// </summary>
        public static Bitmap SetColor(this Bitmap theImage, Color theColor)
        {
            Bitmap result = new Bitmap(theImage);
            for (int y = 0; y < result.Height; y++)
            {
                for (int x = 0; x < result.Width; x++)
                {
                    result.SetPixel(x, y, Color.FromArgb(result.GetPixel(x, y).A, theColor));
                }
            }
            return result;
        }
    }
}
