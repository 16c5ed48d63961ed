/*
 * A per-object-ID predicate; selection data and providers take lists of these to filter.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of ISelectionFilter.
    /// </summary>
    [ComVisible(false)]
    public interface ISelectionFilter
    {
        #region Public Methods
        bool IsOk(int theObjectId);
        #endregion
    }
}
