#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: DeviceInfoType
    
    /// <summary>
    /// GENERAL is 0 and is the default.
    /// </summary>
    public enum DeviceInfoType
    {
        GENERAL = 0,

        COUNTER_BACKREFLECTION = 1,
    }
    
    #endregion
}
