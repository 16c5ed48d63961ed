using System.Drawing;
using System.Resources;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Images (blank 16x16 placeholders) and texts of the import dialog, read from
    /// ResourcesImages.resx and ResourcesApplication.resx (a text is its key).</summary>
    public static class Resources
    {
        public static string ElementReady { get { return Application.ResourceManager.GetString("ElementReady"); } }

        public static class Images
        {
            private static ResourceManager ourResourceManager;

            public static ResourceManager ResourceManager
            {
                get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.ResourcesImages", typeof(Resources).Assembly)); }
            }

            public static Bitmap Aperture_Round { get { return (Bitmap)ResourceManager.GetObject("Aperture_Round"); } }
            public static Bitmap Aperture_Rectangle { get { return (Bitmap)ResourceManager.GetObject("Aperture_Rectangle"); } }
            public static Bitmap Aperture_Oval { get { return (Bitmap)ResourceManager.GetObject("Aperture_Oval"); } }
            public static Bitmap Aperture_Diamond { get { return (Bitmap)ResourceManager.GetObject("Aperture_Diamond"); } }
            public static Bitmap Aperture_Octagon { get { return (Bitmap)ResourceManager.GetObject("Aperture_Octagon"); } }
            public static Bitmap Aperture_Annulus { get { return (Bitmap)ResourceManager.GetObject("Aperture_Annulus"); } }
            public static Bitmap Aperture_Thermal { get { return (Bitmap)ResourceManager.GetObject("Aperture_Thermal"); } }
            public static Bitmap Aperture_Polygon { get { return (Bitmap)ResourceManager.GetObject("Aperture_Polygon"); } }
            public static Bitmap Aperture_Moire { get { return (Bitmap)ResourceManager.GetObject("Aperture_Moire"); } }
            public static Bitmap Aperture_Macro { get { return (Bitmap)ResourceManager.GetObject("Aperture_Macro"); } }
            public static Bitmap Aperture_Simple { get { return (Bitmap)ResourceManager.GetObject("Aperture_Simple"); } }
            public static Bitmap ApertureBias_Unchanged { get { return (Bitmap)ResourceManager.GetObject("ApertureBias_Unchanged"); } }
            public static Bitmap ApertureBias_PositiveLines { get { return (Bitmap)ResourceManager.GetObject("ApertureBias_PositiveLines"); } }
            public static Bitmap ApertureBias_NegativeLines { get { return (Bitmap)ResourceManager.GetObject("ApertureBias_NegativeLines"); } }
            public static Bitmap ApertureBias_NegativeRunLengths { get { return (Bitmap)ResourceManager.GetObject("ApertureBias_NegativeRunLengths"); } }
            public static Icon Image_MessageError { get { return (Icon)ResourceManager.GetObject("Image_MessageError"); } }
            public static Icon Image_MessageInfo { get { return (Icon)ResourceManager.GetObject("Image_MessageInfo"); } }
            public static Icon Image_MessageWarning { get { return (Icon)ResourceManager.GetObject("Image_MessageWarning"); } }
        }

        public static class Application
        {
            private static ResourceManager ourResourceManager;

            public static ResourceManager ResourceManager
            {
                get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.ResourcesApplication", typeof(Resources).Assembly)); }
            }

            public static string Dimension1 { get { return ResourceManager.GetString("Dimension1"); } }
            public static string Dimension2 { get { return ResourceManager.GetString("Dimension2"); } }
            public static string Dimension3 { get { return ResourceManager.GetString("Dimension3"); } }
            public static string Dimension4 { get { return ResourceManager.GetString("Dimension4"); } }
            public static string ModeDynamicCirc { get { return ResourceManager.GetString("ModeDynamicCirc"); } }
            public static string ModeKeep { get { return ResourceManager.GetString("ModeKeep"); } }
            public static string ModeNegative { get { return ResourceManager.GetString("ModeNegative"); } }
            public static string ModePositive { get { return ResourceManager.GetString("ModePositive"); } }
            public static string Rotate { get { return ResourceManager.GetString("Rotate"); } }
            public static string Shape { get { return ResourceManager.GetString("Shape"); } }
        }

        public static string CaptionStart { get { return Application.ResourceManager.GetString("CaptionStart"); } }
        public static string CaptionStop { get { return Application.ResourceManager.GetString("CaptionStop"); } }
    }
}
