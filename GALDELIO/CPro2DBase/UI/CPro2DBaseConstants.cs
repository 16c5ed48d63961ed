using System.Globalization;
using System.Resources;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Constants of this layer and its numbered texts (CPro2DBaseConstants.resx).</summary>
    public static class CPro2DBaseConstants
    {
        public const string PREFERENCES_CONFIG_PATH = "PREFERENCES_CONFIG_PATH";

        public static class ActRessources
        {
            private static ResourceManager ourResourceManager;

            public static string GetItemStr(int theItem)
            {
                if (ourResourceManager == null)
                    ourResourceManager = new ResourceManager("GALDELIO.CPro2DBase.UI.CPro2DBaseConstants", typeof(CPro2DBaseConstants).Assembly);
                return ourResourceManager.GetString(theItem.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
