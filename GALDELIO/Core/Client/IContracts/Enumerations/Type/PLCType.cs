/*
 * PLC kind. SIMATIC is 0 and the default, while UNKNOWN is 2.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: PLCType
    
    public enum PLCType
    {
        SIMATIC = 0,

        TWINCAT = 1,

        UNKNOWN = 2,
    }
    
    #endregion
}
