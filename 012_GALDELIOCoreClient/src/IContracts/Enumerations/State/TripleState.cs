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
        Active = 3,
        Closed = 4,
        Disabled = 5,
        Down = 6,
        Enabled = 7,
        Green = 8,
        IsFalse = 9,
        IsTrue = 10,
        IsUndefined = 11,
        Mounted = 12,
        MountedConstrained = 13,
        NO = 14,
        No = 15,
        NotOK = 16,
        NotOk = 17,
        NotSet = 18,
        Not_available = 19,
        OFF = 20,
        OK = 21,
        ON = 22,
        Off = 23,
        Ok = 24,
        On = 25,
        RealyNotOk = 26,
        Red = 27,
        STATE_OFF = 28,
        Set = 29,
        UNDEFINED = 30,
        UNKNOWN = Unknown,
        Undefined = 31,
        Up = 32,
        Value1 = 33,
        Value2 = 34,
        Warning = 35,
        YES = 36,
        Yes = 37,
    }
    
    #endregion
}
