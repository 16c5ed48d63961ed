using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>Looks up the kit's icons by name.</summary>
    public static class IconUtilities
    {
        public static object GetResourceIcon(string theImageKey) { return Icons.ResourceManager.GetObject(theImageKey); }
    }
}
