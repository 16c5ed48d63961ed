/*
 * Temperature measuring points numbered 0 to 6 in alphabetical order. BASE is 0, the default.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: DeviceTemperatureType
    
    public enum DeviceTemperatureType
    {
        BASE = 0,

        BOTTOM = 1,

        ENVIRONMENT = 2,

        LEFT = 3,

        RIGHT = 4,

        TOP = 5,

        WORKINGAREA = 6,
    }
    
    #endregion
}
