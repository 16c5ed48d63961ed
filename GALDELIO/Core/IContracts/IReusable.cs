using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of IReusable.
    /// </summary>
    [ComVisible(false)]
    public interface IReusable
    {
        #region Public Methods
        /// <summary>
        /// Objects detached with this method can be reused.
        /// </summary>
        void Detach();
        #endregion
    }
}
