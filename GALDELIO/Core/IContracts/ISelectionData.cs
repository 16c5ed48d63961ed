/*
 * Holds a document's selected objects as integer IDs, optionally with components; callers read
 * them flat, extended or grouped by ObjectType, set them with an append flag, filter and clear
 * them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of ISelectionData.
    /// </summary>
    [ComVisible(false)]
    public interface ISelectionData
    {
        #region Public Properties
        IDocument Document { set; }
        #endregion
        #region Public Methods
        IList<int> GetSelected();
        IList<ObjectWithComponents> GetSelectedExtended();
        IDictionary<ObjectType, IList<int>> GetSelectedByType();
        void SetSelected(IEnumerable<int> theIDs, bool theAppend);
        void SetSelectedExtended(IEnumerable<ObjectWithComponents> theIDs, bool theAppend);
        void FilterObjects(IList<ISelectionFilter> theFilters);        
        void Clear();
        #endregion
    }
}
