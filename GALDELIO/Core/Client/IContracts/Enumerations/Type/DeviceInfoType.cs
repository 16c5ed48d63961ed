/*
 * Names the kinds of device information with the consecutive values 0 to 10 and no shared value,
 * so each name parses back to itself and GENERAL is what an unset field holds.
 */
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
        AdditionalInfo = 2,
        ArticleNumber = 3,
        DeviceType = 4,
        HardwareVersion = 5,
        InternalProductionDataDate = 6,
        ManufacturerName = 7,
        NumberOfPulses = 8,
        SoftwareVersion = 9,
        UniqueProductionNumber = 10,
    }
    
    #endregion
}
