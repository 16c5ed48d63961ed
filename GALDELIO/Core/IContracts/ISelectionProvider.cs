/*
 * Produces an expanded selection from a given one under a list of filters, and names the selection
 * data type it works with.
 */
using System;
using System.Collections.Generic;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of ISelectionProvider.
    /// </summary>
    public interface ISelectionProvider
    {
        #region Public Properties
        Type SelectionDataType { get; }
        #endregion

        #region Public Methods
        ISelectionData ExpandSelected(ISelectionData theSelection, IList<ISelectionFilter> theFilters);
        #endregion
    }
}
