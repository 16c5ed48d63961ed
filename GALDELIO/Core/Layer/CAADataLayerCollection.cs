using System.Collections.Generic;

namespace GALDELIO.Core.Layer
{
    /// <summary>
    /// The layers of the CAA manager, in their order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CAADataLayerCollection
    {
        private readonly List<CAADataLayer> myLayers = new List<CAADataLayer>();

        public IList<CAADataLayer> Layers
        {
            get { return myLayers; }
        }

        public void Remove(int theIndex)
        {
            myLayers.RemoveAt(theIndex);
        }
    }
}
