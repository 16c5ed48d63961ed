#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: DeviceWarningType
    
    /// <summary>
    /// Only one member, GENERAL, which is 0.
    /// </summary>
    public enum DeviceWarningType
    {
        GENERAL = 0,
    }
    
    #endregion
}
