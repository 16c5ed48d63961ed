using System.Resources;

namespace GALDELIO.Core.Resources
{
    /// <summary>Texts of the layer view's questions, read from Loc.resx.</summary>
    internal static class Loc
    {
        private static ResourceManager ourResourceManager;

        internal static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.Resources.Loc", typeof(Loc).Assembly)); }
        }

        internal static string MsgAskAllObjectsAreAffectedBecauseFopDraftLayerWillDeleted { get { return ResourceManager.GetString("MsgAskAllObjectsAreAffectedBecauseFopDraftLayerWillDeleted"); } }
        internal static string MsgAskAllObjectsAreAffectedBecauseFopDraftLayerswWillDeleted { get { return ResourceManager.GetString("MsgAskAllObjectsAreAffectedBecauseFopDraftLayerswWillDeleted"); } }
        internal static string MsgBoxLayerdelete { get { return ResourceManager.GetString("MsgBoxLayerdelete"); } }
    }
}
