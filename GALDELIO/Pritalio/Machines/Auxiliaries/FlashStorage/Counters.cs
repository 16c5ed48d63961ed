/*
 * Lists 67 named slots whose implicit values run from 0 to 66 in declaration order: SetUpSteps is
 * 0, ToolExchangesHolder01 to ToolExchangesHolder15 take 17 to 31, and LastDepthLimiterCheck is
 * 66. Every value is positional, so inserting, removing or reordering a member renumbers each
 * member after it.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComVisible(false) keeps this enum out of COM exposure even when its assembly is COM-visible.
    /// </summary>
    [ComVisible(false)]
    public enum Counters
    {
        SetUpSteps,
        Checksum,
        ToolHolder,
        ToolType,
        ToolExchangeState,
        LastAdjustedWidth,
        LastUsedDistance,
        AdjustedHeight,
        UsedOffsetOnRamp,
        CounterVersion,
        TotalMotorRunningTime,
        TotalVacuumTime,
        ClampCycles,
        ToolAdjustmentsOnRamp,
        TotalDistanceX,
        TotalDistanceY,
        TotalDistanceZ,
        /// <summary>
        /// Holder n maps to ToolExchangesHolder01 + (n - 1) only while the fifteen stay contiguous;
        /// for example, holder 5 is 17 + 4 = 21.
        /// </summary>
        ToolExchangesHolder01,
        ToolExchangesHolder02,
        ToolExchangesHolder03,
        ToolExchangesHolder04,
        ToolExchangesHolder05,
        ToolExchangesHolder06,
        ToolExchangesHolder07,
        ToolExchangesHolder08,
        ToolExchangesHolder09,
        ToolExchangesHolder10,
        ToolExchangesHolder11,
        ToolExchangesHolder12,
        ToolExchangesHolder13,
        ToolExchangesHolder14,
        ToolExchangesHolder15,
        Temperature_MotorXMin,
        Temperature_MotorXMax,
        Temperature_MotorYMin,
        Temperature_MotorYMax,
        Temperature_MotorZMin,
        Temperature_MotorZMax,
        Temperature_DispenserMin,
        Temperature_DispenserMax,
        Temperature_BoardMin,
        Temperature_BoardMax,
        Temperature_EndStageXMin,
        Temperature_EndStageXMax,
        Temperature_EndStageYMin,
        Temperature_EndStageYMax,
        Temperature_EndStageZMin,
        Temperature_EndStageZMax,
        Temperature_EndStageHFECMin,
        Temperature_EndStageHFECMax,
        Temperature_EndStageClampMin,
        Temperature_EndStageClampMax,
        TotalDeviceRunningTime,
        LastAdjustedDepth,
        LastMotorSwitchOffTime,
        ReferenceHole1,
        ReferenceHole2,
        DepthLimiterState,
        LastClampMaintenanceCycles,
        /// <summary>
        /// Its value is 59, far from TotalDistanceZ at 16, because only its position in the list
        /// fixes that number.
        /// </summary>
        TotalDistanceZ2,
        Temperature_LaserMountingPlateMin,
        Temperature_LaserMountingPlateMax,
        Temperature_LaserCrystalOvenSHGRadius,
        Temperature_LaserCrystalOvenSHGSetValue,
        Temperature_LaserCrystalOvenTHGRadius,
        Temperature_LaserCrystalOvenTHGSetValue,
        LastDepthLimiterCheck
    }
}
