using GALDELIO.Core.Layer;

namespace GALDELIO.CAAManager
{
    /// <summary>
    /// Holds what the views of the CAA manager show.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class MainFrameController
    {
        private static readonly MainFrameController myInstance = new MainFrameController();

        private readonly CAADataLayerCollection myLayerCollection = new CAADataLayerCollection();

        public static MainFrameController Instance
        {
            get { return myInstance; }
        }

        public CAADataLayerCollection LayerCollection
        {
            get { return myLayerCollection; }
        }
    }
}
