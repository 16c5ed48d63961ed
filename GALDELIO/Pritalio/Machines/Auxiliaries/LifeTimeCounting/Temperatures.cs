/*
 * Names temperature readings, mostly as Min, Max and Current triples for each motor axis, the
 * dispenser, the board and each end stage, while the laser crystal ovens carry SetValue, Current
 * and Radius instead. Values are implicit and positional, starting with Unknown at 0, so inserting
 * a member shifts every later number.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum Temperatures
    {
        Unknown,
        MotorXMin,
        MotorXMax,
        MotorXCurrent,
        MotorYMin,
        MotorYMax,
        MotorYCurrent,
        MotorZMin,
        MotorZMax,
        MotorZCurrent,
        DispenserMin,
        DispenserMax,
        DispenserCurrent,
        LaserMountingPlateMin,
        /// <summary>
        /// This enum also has Current and SetValue members that have no counterpart in Counters.
        /// </summary>
        LaserMountingPlateMax,
        LaserMountingPlateSetValue,
        LaserMountingPlateCurrent,
        LaserCrystalOvenSHGSetValue,
        LaserCrystalOvenSHGCurrent,
        LaserCrystalOvenSHGRadius,
        LaserCrystalOvenTHGSetValue,
        LaserCrystalOvenTHGCurrent,
        LaserCrystalOvenTHGRadius,
        BoardMin,
        BoardMax,
        BoardCurrent,
        EndStageXMin,
        EndStageXMax,
        EndStageXCurrent,
        EndStageYMin,
        EndStageYMax,
        EndStageYCurrent,
        EndStageZMin,
        EndStageZMax,
        EndStageZCurrent,
        EndStageHFECMin,
        EndStageHFECMax,
        EndStageHFECCurrent,
        EndStageClampMin,
        EndStageClampMax,
        EndStageClampCurrent,
        /// <summary>
        /// None is a separate value from Unknown, not an alias, so code comparing against one will
        /// not match the other.
        /// </summary>
        None,
        Device
    }
}
