/*
 * Returns category names, each with a bool, as a dictionary, so each name appears at most once.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of ISortable.
    /// </summary>
    [ComVisible(false)]
    public interface ISortable
    {
        #region Public Methods
        IDictionary<string, bool> GetSortedCategories();
        #endregion
    }
}
