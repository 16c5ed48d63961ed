/*
 * Working modes: Undefined is the default at 0, Slow to Fast take 1 to 3, and the further modes
 * follow consecutively to 14.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    #region Enumerations: WorkingMode
    
    public enum WorkingMode
    {
        Undefined = 0,
        
        Slow = 1,
        
        Normal = 2,
        
        Fast = 3,
        Automatic = 4,
        Drilling = 5,
        DrillingAndMilling = 6,
        Everywhere = 7,
        Expert = 8,
        HighSpeed = 9,
        Lighting = 10,
        Manual = 11,
        /// <summary>
        /// NormalMode is 12, a value of its own, so it never equals Normal at 2.
        /// </summary>
        NormalMode = 12,
        ProcessToolNearSurface = 13,
        SpecialHead = 14,
    }
    
    #endregion
}
