using System.Drawing;
using System.Resources;

namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>Images of the aperture template editor (blank placeholders), read from CoreResources.resx.</summary>
    internal static class CoreResources
    {
        private static ResourceManager ourResourceManager;

        internal static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.CPro2DBase.ATE.CoreResources", typeof(CoreResources).Assembly)); }
        }

        internal static Bitmap bevelAperture { get { return (Bitmap)ResourceManager.GetObject("bevelAperture"); } }
        internal static Bitmap circleAperture { get { return (Bitmap)ResourceManager.GetObject("circleAperture"); } }
        internal static Bitmap commit { get { return (Bitmap)ResourceManager.GetObject("commit"); } }
        internal static Bitmap denotate { get { return (Bitmap)ResourceManager.GetObject("denotate"); } }
        internal static Bitmap description { get { return (Bitmap)ResourceManager.GetObject("description"); } }
        internal static Bitmap eraser { get { return (Bitmap)ResourceManager.GetObject("eraser"); } }
        internal static Bitmap folder_open { get { return (Bitmap)ResourceManager.GetObject("folder_open"); } }
        internal static Bitmap markerAperture { get { return (Bitmap)ResourceManager.GetObject("markerAperture"); } }
        internal static Bitmap octagonAperture { get { return (Bitmap)ResourceManager.GetObject("octagonAperture"); } }
        internal static Bitmap ovalAperture { get { return (Bitmap)ResourceManager.GetObject("ovalAperture"); } }
        internal static Bitmap rectAperture { get { return (Bitmap)ResourceManager.GetObject("rectAperture"); } }
        internal static Bitmap required { get { return (Bitmap)ResourceManager.GetObject("required"); } }
        internal static Bitmap roundedRectAperture { get { return (Bitmap)ResourceManager.GetObject("roundedRectAperture"); } }
        internal static Bitmap skip { get { return (Bitmap)ResourceManager.GetObject("skip"); } }
        internal static Bitmap specialAperture { get { return (Bitmap)ResourceManager.GetObject("specialAperture"); } }
        internal static Bitmap squareAperture { get { return (Bitmap)ResourceManager.GetObject("squareAperture"); } }
        internal static Bitmap undo { get { return (Bitmap)ResourceManager.GetObject("undo"); } }
        internal static Bitmap valueA { get { return (Bitmap)ResourceManager.GetObject("valueA"); } }
        internal static Bitmap valueB { get { return (Bitmap)ResourceManager.GetObject("valueB"); } }
        internal static Bitmap valueC { get { return (Bitmap)ResourceManager.GetObject("valueC"); } }
        internal static Bitmap valueD { get { return (Bitmap)ResourceManager.GetObject("valueD"); } }
    }
}
