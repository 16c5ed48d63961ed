#region Namespace Directives

using System.Runtime.InteropServices;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: OptionState
    
    /// <summary>
    /// Exposed to COM, so the member values are part of that interface. Renumbering breaks COM
    /// callers.
    /// </summary>
    [ComVisible(true)]
    public enum OptionState
    {
        AVAILABLE = 0,

        NOT_AVAILABLE = 1,

        NOT_SUPPORTED = 2,
        ACTIVATED = 3,
        Active = 4,
        Available = AVAILABLE,
        Disabled = 5,
        DisabledForever = 6,
        Enabled = 7,
        FORCEDMISSING = 8,
        Included = 9,
        Installed = 10,
        Invisible = 11,
        Missing = 12,
        NotAvailable = NOT_AVAILABLE,
        NotNecessary = 13,
        OPTIONAL = 14,
        Off = 15,
        On = 16,
        Optional = 17,
        OutOfOrder = 18,
        Unavailable = 19,
        Unknown = 20,
        auto = 21,
    }
    
    #endregion
}
