/*
 * Idle patterns numbered 0 to 5. NONE is 0, so an unset value selects no pattern.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: ScannerIdlePatternType
    
    public enum ScannerIdlePatternType
    {
        NONE = 0,

        RECTANGLE = 1,

        DIAGONAL_CROSS = 2,

        HORIZONTAL_LINE = 3,

        VERTICAL_LINE = 4,

        CROSS = 5
    }
    
    #endregion
}
