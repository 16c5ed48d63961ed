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
    }
    
    #endregion
}
