/*
 * Names the operating time counters a device can report, one per hundred from TOTAL (0) to UV
 * (800), each with a value of its own.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: DeviceOperationTimeType
    
    /// <summary>
    /// Types step by 100. Diode sub-counters use 210–230 inside the 200 block.
    /// </summary>
    public enum DeviceOperationTimeType
    {
        TOTAL = 0,

        CHILLER = 100,

        DIODE = 200,

        DIODE_SECONDS = 210,

        DIODE1 = 220,

        DIODE2 = 230,

        EMISSION = 300,

        HEAD = 400,

        PS = 500,

        SINCE_SERVICE = 600,

        SPOT = 700,
        
        UV = 800,
        /// <summary>
        /// PowerOnTime through StatusCounterWarning take 801–809 inside UV's hundred. Grouping by
        /// value / 100 therefore puts them with UV: 801 / 100 = 8.
        /// </summary>
        PowerOnTime = 801,
        ProductionTime = 802,
        RuntimeErrorCounter = 803,
        RuntimeErrorsInSeconds = 804,
        RuntimeWarningCounter = 805,
        RuntimeWarningsInSeconds = 806,
        SimulationTime = 807,
        StatusCounterError = 808,
        StatusCounterWarning = 809,
    }
    
    #endregion
}
