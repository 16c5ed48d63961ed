using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Supplies property panel objects, falling back to the open document's settings when nothing
    /// is selected.
    /// </summary>
    public class PropertyFactory : OCC.Algo.PropertyFactory
    {
        /// <summary>
        /// The factory starts without a document; the property view hands the open one on.
        /// </summary>
        public PropertyFactory()
            : base(null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object[] GetProperties(IList<ObjectWithComponents> theObjectIDs)
        {
            // A null list is treated the same as an empty selection.
            if (theObjectIDs == null || theObjectIDs.Count == 0)
            {
                // Reattached on each empty-selection call so the panel follows whichever document
                // is currently open.
                myDocumentProperty.Attach(UILogicController.Document as OccDocument);
                return new object[]{myDocumentProperty};
            }
            return base.GetProperties(theObjectIDs);
        }

        /// <summary>The curve precision (sample time) of the geometry editor, kept for the property panel.</summary>
        public double SampleTime { get; set; }
    }
}
