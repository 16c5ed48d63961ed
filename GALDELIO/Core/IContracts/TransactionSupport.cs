using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of TransactionSupport.
    /// </summary>
    [ComVisible(false)]
    public enum TransactionSupport
    {
        /// <summary>
        /// Transaction is 3, not 1; keep the explicit numbers if these values are stored or
        /// compared.
        /// </summary>
        None = 0,
        Transaction = 3
    }
}
