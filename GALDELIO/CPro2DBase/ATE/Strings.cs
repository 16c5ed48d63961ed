using System.Resources;

namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>Texts of the aperture template editor, read from Strings.resx.</summary>
    internal static class Strings
    {
        private static ResourceManager ourResourceManager;

        internal static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.CPro2DBase.ATE.Strings", typeof(Strings).Assembly)); }
        }

        internal static string THE_EDITED_APERTURE { get { return ResourceManager.GetString("THE_EDITED_APERTURE"); } }
        internal static string OVERWRITE_REQUIRED { get { return ResourceManager.GetString("OVERWRITE_REQUIRED"); } }
        internal static string ERROR_DESCRIPTION { get { return ResourceManager.GetString("ERROR_DESCRIPTION"); } }
    }
}
