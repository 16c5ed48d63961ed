/*
 * Scanner move kinds: JUMP at 0 and MARK at 1 carry Description keys, and later kinds start at
 * 24000.
 */
#region Namespace Directives

using System;
using System.ComponentModel;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: ScannerMoveType
    
    public enum ScannerMoveType
    {
        [Description("PR_JUMP_DESCR")]
        JUMP = 0,

        [Description("PR_MARK_DESCR")]
        MARK = 1,
        /// <summary>
        /// These values have no Description attribute, so a lookup of one finds none.
        /// </summary>
        AbsoluteMove = 24000,
        EmcoMove = 24001,
        Line = 24002,
    }
    
    #endregion
}
