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
        // The names the other parts give an available, missing or unsupported option take that value above, so an
        // availability given under one name is found under another; a state of its own (Disabled, Active, Optional,
        // OutOfOrder ...) has its own value.
        ACTIVATED = AVAILABLE,
        Active = 4,
        Available = AVAILABLE,
        Disabled = 5,
        DisabledForever = NOT_SUPPORTED,
        Enabled = AVAILABLE,
        FORCEDMISSING = NOT_AVAILABLE,
        Included = AVAILABLE,
        Installed = AVAILABLE,
        Invisible = NOT_AVAILABLE,
        Missing = NOT_AVAILABLE,
        NotAvailable = NOT_AVAILABLE,
        NotNecessary = NOT_SUPPORTED,
        OPTIONAL = 14,
        Off = NOT_AVAILABLE,
        On = AVAILABLE,
        Optional = OPTIONAL,
        OutOfOrder = 18,
        Unavailable = NOT_AVAILABLE,
        Unknown = 20,
        auto = 21,
    }
    
    #endregion
}
