#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    #region Enumerations: UserLevel
    
    /// <summary>
    /// The value equals the level number, so levels can be compared numerically. DEFAULT (0) is the
    /// lowest.
    /// </summary>
    public enum UserLevel
    {
        DEFAULT = 0,

        LEVEL_1 = 1,

        LEVEL_2 = 2,

        LEVEL_3 = 3,

        LEVEL_4 = 4,

        LEVEL_5 = 5,

        LEVEL_6 = 6,

        LEVEL_7 = 7,

        LEVEL_8 = 8,

        LEVEL_9 = 9,
        Expert = 10,
        GALDELIO = 11,
        Get = 12,
        // The client control of the build (013) resets the level with NONE where the other copy uses DEFAULT.
        NONE = DEFAULT,
        New = 14,
        Service = 15,
        Set = 16,
    }
    
    #endregion
}
