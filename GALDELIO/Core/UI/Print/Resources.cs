using System.Drawing;
using System.Resources;

namespace GALDELIO.Core.UI.Print
{
    /// <summary>Pictures and texts of the print dialog, read from Resources.resx (blank placeholders; a text is its key).</summary>
    internal static class Resources
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Print.Resources", typeof(Resources).Assembly)); }
        }

        public static Bitmap collate { get { return (Bitmap)ResourceManager.GetObject("collate"); } }
        public static Bitmap Directory { get { return (Bitmap)ResourceManager.GetObject("Directory"); } }
        public static Bitmap PrinterDefault { get { return (Bitmap)ResourceManager.GetObject("PrinterDefault"); } }
        public static Bitmap Printer { get { return (Bitmap)ResourceManager.GetObject("Printer"); } }
    }
}
