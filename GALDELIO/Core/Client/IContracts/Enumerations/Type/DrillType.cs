/*
 * Drill patterns numbered from 1, so a default of 0 matches none of them. Only the first four
 * carry a Description attribute.
 */
#region Namespace Directives

using System;
using System.ComponentModel;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: DrillType
    
    public enum DrillType
    {
        /// <summary>
        /// The Description holds a key string rather than display text. Any lookup that reads the
        /// attribute finds none from Laser onward.
        /// </summary>
        [Description("PR_OUTERCIRCLE_DESCR")]
        OuterCircle = 1,
        
        [Description("PR_CONCENTRICFILL_DESCR")]
        ConcentricFill = 2,
        
        [Description("PR_SPIRAL_DESCR")]
        Spiral = 3,
        
        [Description("PR_FROMFILE_DESCR")]
        FromFile = 4,
        Laser = 5,
        LaserAndMill = 6,
        Mill = 7,
        ScannerMillingStd = 8,
        Step = 9,
        geometric = 10,
    }
    
    #endregion
}
