/*
 * Expands a selection with the objects it references. The input is brought into a
 * SelectionData2DEx and asked for referenced IDs under the given filters. If there are any, a new
 * SelectionDataEx holding the selection plus those IDs is returned. Null, empty or unrecognized
 * selections, and selections without references, come back as the same object passed in.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Default selection which calculates referenced items for selection manager
    /// </summary>
    public class SelectionWithReferences : ISelectionProvider
    {
        #region ISelectionProvider Members

        /// <summary>
        /// Reports SelectionData2DEx as this provider's selection data type.
        /// </summary>
        public virtual Type SelectionDataType
        {
            get
            {
                return typeof(SelectionData2DEx);
            }
        }

        public virtual ISelectionData ExpandSelected(ISelectionData theSelection, IList<ISelectionFilter> theFilters)
        {
            SelectionData2DEx aSel = null;
            ISelectionData aResult;
            SelectionDataEx aSelEx;
            IList<int> aRefIDs = null;
            aSelEx = null;
            if (theSelection == null || theSelection.GetSelected() == null || theSelection.GetSelected().Count == 0)
            {
                aResult = theSelection;
            }
            else
            {
                aSel = null;
                // A SelectionData2DEx is used as it is; any other SelectionDataEx is copied into a
                // new one. The Ex types are checked before plain SelectionData.
                if (typeof(SelectionData2DEx).IsInstanceOfType(theSelection)
                    || typeof(SelectionDataEx).IsInstanceOfType(theSelection))
                {
                    aSel = theSelection as SelectionData2DEx;
                    if (aSel == null)
                    {
                        aSel = new SelectionData2DEx();
                        ((SelectionDataEx)theSelection).CopyTo(aSel);
                    }
                }
                else if (typeof(SelectionData).IsInstanceOfType(theSelection))
                {
                    aSel = new SelectionData2DEx();
                    ((SelectionData)theSelection).CopyTo(aSel);
                }
                else
                {
                    // A selection of any other type is returned unexpanded.
                    return theSelection;
                }
                aRefIDs = aSel.GetReferencedObjects(theFilters);
                // With no references, the original argument comes back, not the copy made above.
                if (aRefIDs == null || aRefIDs.Count == 0)
                {
                    aResult = theSelection;
                }
                else
                {
                    // The result is a fresh SelectionDataEx, not the 2D type: the selection is
                    // copied in, then the referenced IDs are appended with false passed as the
                    // second argument.
                    aSelEx = new SelectionDataEx();
                    aSel.CopyTo(aSelEx);
                    aSelEx.AppendToSelection(aRefIDs, false);
                    aResult = aSelEx;
                }
            }
            return aResult;
        }

        #endregion
    }
}
