#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.State
{
    #region Enumerations: TripleState
    
    /// <summary>
    /// True is 0 and False is 1, the reverse of a bool-to-int cast. Map explicitly instead.
    /// </summary>
    public enum TripleState
    {
        True = 0,

        False = 1,

        Unknown = 2,
        // The names the other parts give true, false or unknown take that value above (a mounted, on, enabled,
        // OK state is true; a tool's life shown green is no warning: false), so a state stored under one name is
        // found under another; a name of a state of its own (Disabled, Not_available, Warning ...) has its own value.
        Active = True,
        Closed = 4,
        Disabled = 5,
        Down = 6,
        Enabled = True,
        Green = False,
        IsFalse = False,
        IsTrue = True,
        IsUndefined = Unknown,
        Mounted = True,
        MountedConstrained = 13,
        NO = False,
        No = False,
        NotOK = False,
        NotOk = False,
        NotSet = Unknown,
        Not_available = 19,
        OFF = False,
        OK = True,
        ON = True,
        Off = False,
        Ok = True,
        On = True,
        RealyNotOk = 26,
        Red = True,
        STATE_OFF = False,
        Set = True,
        UNDEFINED = Unknown,
        UNKNOWN = Unknown,
        Undefined = Unknown,
        Up = 32,
        Value1 = 33,
        Value2 = 34,
        Warning = 35,
        YES = True,
        Yes = True,
    }
    
    #endregion
}
