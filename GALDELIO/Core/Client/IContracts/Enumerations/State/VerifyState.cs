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
        // The names the other parts give verifying or not take ON's or OFF's value; a state of its own (Wait) keeps its own
        // value.
        Affirmative = ON,
        NoVerify = OFF,
        On = ON,
        VERIFY = ON,
        Verify = ON,
        Wait = 6,
    }
    
    #endregion
}
