using System.ComponentModel;
using GALDELIO.Core.CAAManager;

namespace GALDELIO.Core.Layer
{
    /// <summary>
    /// A layer of the CAA manager: one set of CAA data with a description; only active layers
    /// take part.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CAADataLayer
    {
        public CAADataLayer(string theDescription, CAAManagerData theData)
        {
            Description = theDescription;
            Data = theData;
            isActiveLayer = true;
        }

        [DisplayName("Is Active Layer")]
        public bool isActiveLayer { get; set; }

        public string Description { get; set; }

        [Browsable(false)]
        public CAAManagerData Data { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
