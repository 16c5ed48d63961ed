#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: VerifyState
    
    /// <summary>
    /// OFF is 0 and is the default.
    /// </summary>
    public enum VerifyState
    {
        OFF = 0,

        ON = 1,
        Affirmative = 2,
        NoVerify = 3,
        On = ON,
        VERIFY = 4,
        Verify = 5,
        Wait = 6,
    }
    
    #endregion
}
