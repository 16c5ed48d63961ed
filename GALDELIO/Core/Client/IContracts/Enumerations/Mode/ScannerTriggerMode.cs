/*
 * Trigger polarity for the scanner. NEGATIVE is 0 and therefore the default value.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    #region Enumerations: ScannerTriggerMode
    
    public enum ScannerTriggerMode
    {
        NEGATIVE = 0,

        POSITIVE = 1,
    }
    
    #endregion
}
