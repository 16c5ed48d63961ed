using System;
using System.Linq;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using Mode = GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Interface of the GALDELIO Device "GALDELIO.Core.Client.PLC"
    /// </summary>
    public interface IPLC
    {
        #region Methods

        #region Handshaking

        /// <summary>
        /// Gets the PLCs control state.
        /// </summary>
        /// <param name="theHandshakingState">Out parameter for the PLCs handshaking state.</param>
        /// <returns>Result</returns>
        Result GetAliveHandshakingState(out State.HandshakingState theHandshakingState);

        /// <summary>
        /// Sets the PLCs control state.
        /// </summary>
        /// <param name="theHandshakingState">New handshaking state of PLC.</param>
        /// <returns>Result</returns>
        Result SetAliveHandshakingState(State.HandshakingState theHandshakingState);

        #endregion
        #region PLC Steps

        /// <summary>
        /// Gets the current PLC step.
        /// </summary>
        /// <param name="thePLCStep">Out parameter of current PLC step.</param>
        /// <returns>Result</returns>
        Result GetPLCStep(out int thePLCStep);

        /// <summary>
        /// Gets the PLC step description.
        /// </summary>
        /// <param name="thePLCStep">Wanted PLC step.</param>
        /// <param name="thePLCStepDescription">Out PLC step description.</param>
        /// <returns>Result</returns>
        Result GetPLCStepDescription(int thePLCStep, out string thePLCStepDescription);

        /// <summary>
        /// Wait until the PLC step is reached.
        /// </summary>
        /// <param name="thePLCStep">PLC step to wait for.</param>
        /// <returns>Result</returns>
        Result WaitPLCStepReached(int thePLCStep);

        /// <summary>
        /// Sets the next PLC step.
        /// </summary>
        /// <returns>Result</returns>
        Result SetNextPLCStep();

        /// <summary>
        /// Sets the previous PLC step.
        /// </summary>
        /// <returns>Result</returns>
        Result SetPreviousPLCStep();

        /// <summary>
        /// Sets the PLC step.
        /// </summary>
        /// <param name="thePLCStep">New PLC step.</param>
        /// <returns>Result</returns>
        Result SetPLCStep(int thePLCStep);

        #endregion
        #region Position

        /// <summary>
        /// Gets the drive position in [mm].
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to get the position from, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to get the position from, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="thePosition">Out current drive position in [mm].</param>
        /// <returns>Result</returns>
        Result GetPositionCurrent(int theShuttleNo, int theDriveNo, out double thePosition);

        /// <summary>
        /// Gets the drives target position in [mm].
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to get the position from, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to get the position from, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="thePosition">Out target drive position in [mm].</param>
        /// <returns>Result</returns>
        Result GetPositionTarget(int theShuttleNo, int theDriveNo, out double thePosition);

        /// <summary>
        /// Gets min. (-) position in [mm].
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to get the drive range from, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to get the drive range from, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="theMinPosition_mm">Out parameter of the drivers min position in [mm].</param>
        /// <returns>Result</returns>
        Result GetMinPosition(int theShuttleNo, int theDriveNo, out double theMinPosition_mm);

        /// <summary>
        /// Gets max. (+) position in [mm].
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to get the drive range from, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to get the drive range from, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="theMaxPosition_mm">Out parameter of the drivers max position in [mm].</param>
        /// <returns>Result</returns>
        Result GetMaxPosition(int theShuttleNo, int theDriveNo, out double theMaxPosition_mm);

        /// <summary>
        /// Sets the drive position in [mm].
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to give the position to, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to give the position to, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="thePosition">Absolute position in [mm].</param>
        /// <param name="theSyncMode">Select blocking or non blocking behavior.</param>
        /// <returns>Result</returns>
        Result SetPositionAbs(int theShuttleNo, int theDriveNo, double thePosition, Mode.SyncMode theSyncMode);

        /// <summary>
        /// Sets the drive position in [mm].
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to give the position to, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to give the position to, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="theStep">Position difference in [mm] from current position value added or subtracted depending on given sign. Positive values are moving away from the machine zero home position.</param>
        /// <param name="theSyncMode">Select blocking or non blocking behavior.</param>
        /// <returns>Result</returns>
        Result SetPositionRel(int theShuttleNo, int theDriveNo, double theStep, Mode.SyncMode theSyncMode);

        /// <summary>
        /// Sets the drive position.
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to set the position, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to set the position, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="thePosition">Zero position in [mm].</param>
        /// <returns>Result</returns>
        Result SetPositionZero(int theShuttleNo, int theDriveNo, double thePosition);

        /// <summary>
        /// Wait until the target position was reached.
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number to wait for see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to wait for see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="theTimeout_ms">Timeout in [ms].</param>
        /// <returns>Result</returns>
        Result WaitTargetPositionReached(int theShuttleNo, int theDriveNo, int theTimeout_ms);

        #endregion
        #region QuickStop

        /// <summary>
        /// Gets the drive quickstop state.
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to wait for, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number of drive to wait for, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="theQuickStopState">Out quickstop state of the drive.</param>
        /// <returns>Result</returns>
        Result GetQuickStopState(int theShuttleNo, int theDriveNo, out State.QuickStopState theQuickStopState);

        /// <summary>
        /// Sets the drive quickstop state.
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number of drive to wait for, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number of drive to wait for, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="theQuickStopState">New quickstop state of the drive.</param>
        /// <returns>Result</returns>
        Result SetQuickStopState(int theShuttleNo, int theDriveNo, State.QuickStopState theQuickStopState);

        #endregion
        #region Status

        /// <summary>
        /// Gets the cover state.
        /// </summary>
        /// <param name="theCoverNo">Cover number to get the state, see <see cref="CoverIndex"/> for valid range of indices.</param>
        /// <param name="theCoverState">Out cover state.</param>
        /// <returns>Result</returns>
        Result GetCoverState(int theCoverNo, out State.CoverState theCoverState);

        /// <summary>
        /// Gets the debug mode.
        /// </summary>
        /// <param name="theDebugMode">Out debug mode.</param>
        /// <returns>Result</returns>
        Result GetDebugMode(out Mode.DebugMode theDebugMode);

        /// <summary>
        /// Sets the debug mode.
        /// </summary>
        /// <param name="theDebugMode">New debug mode.</param>
        /// <returns>Result</returns>
        Result SetDebugMode(Mode.DebugMode theDebugMode);

        /// <summary>
        /// Gets the emergency stop state.
        /// </summary>
        /// <param name="theEmergencyStopState">Out emergency stop state.</param>
        /// <returns>Result</returns>
        Result GetEmergencyStopState(out State.EmergencyStopState theEmergencyStopState);

        /// <summary>
        /// Sets the emergency stop state.
        /// </summary>
        /// <param name="theEmergencyStopState">New emergency stop state.</param>
        /// <returns>Result</returns>
        Result SetEmergencyStopState(State.EmergencyStopState theEmergencyStopState);

        /// <summary>
        /// Get the execution state.
        /// </summary>
        /// <param name="theExecutionState">Out execution state.</param>
        /// <returns>Result</returns>
        Result GetExecutionState(out State.ExecutionState theExecutionState);

        /// <summary>
        /// Sets the execution state.
        /// </summary>
        /// <param name="theExecutionState">New execution state.</param>
        /// <returns>Result</returns>
        Result SetExecutionState(State.ExecutionState theExecutionState);

        /// <summary>
        /// Gets the port state.
        /// </summary>
        /// <param name="thePortNo">Port number to get the state from.</param>
        /// <param name="thePortState">Out port state parameter.</param>
        /// <returns>Result</returns>
        Result GetPort(int thePortNo, out State.IOPortState thePortState);

        /// <summary>
        /// Sets the port state.
        /// </summary>
        /// <param name="thePortNo">Port number to give the state, see <see cref="PortIndex"/> for valid range of port indices.</param>
        /// <param name="thePortState">New port state.</param>
        /// <returns>Result</returns>
        Result SetPort(int thePortNo, State.IOPortState thePortState);

        /// <summary>
        /// Gets the PLCs operating mode.
        /// </summary>
        /// <param name="theOperatingMode">Out PLCs operating mode.</param>
        /// <returns>Result</returns>
        Result GetOperatingMode(out Mode.PLCOperatingMode theOperatingMode);

        /// <summary>
        /// Sets the PLCs operating mode.
        /// </summary>
        /// <param name="theOperatingMode">PLCs new operating mode.</param>
        /// <returns>Result</returns>
        Result SetOperatingMode(Mode.PLCOperatingMode theOperatingMode);

        /// <summary>
        /// Reset a PLC-Info flag.
        /// </summary>
        /// <param name="theInfoCode">Info code to reset.</param>
        /// <returns>Result</returns>
        Result ResetInfo(InfoCode theInfoCode);

        /// <summary>
        /// Set a PLC-Info flag.
        /// </summary>
        /// <param name="theInfoCode">Info code to set.</param>
        /// <returns>Result</returns>
        Result SetInfo(InfoCode theInfoCode);

        #endregion
        #region Laser

        /// <summary>
        /// Sets the laser enabled state.
        /// </summary>
        /// <param name="theIsEnabled">Laser enabled state.</param>
        /// <returns>Result</returns>
        Result SetLaserEnabled(bool theIsEnabled);

        #endregion
        #region Axis reference

        /// <summary>
        /// Reference the given axis.
        /// </summary>
        /// <param name="theShuttleNo">Shuttle number to reference, see <see cref="ShuttleIndexRange"/> for valid range of indices.</param>
        /// <param name="theDriveNo">Drive number to reference, see <see cref="DriveIndexRange"/> for valid range of indices.</param>
        /// <param name="theSyncMode">Select blocking or non blocking behavior.</param>
        /// <returns>Result</returns>
        Result ReferenceAxis(int theShuttleNo, int theDriveNo, Mode.SyncMode theSyncMode);

        #endregion
        #region SystemConfiguration

        /// <summary>
        /// Gets the system configuration type.
        /// </summary>
        /// <param name="theType">Out system configuration type.</param>
        /// <returns>Result</returns>
        Result GetSystemConfigurationType(out Type.SystemConfigurationType theType);

        /// <summary>
        /// Sets the system configuration type.
        /// </summary>
        /// <param name="theType">New system configuration type.</param>
        /// <returns>Result</returns>
        Result SetSystemConfigurationType(Type.SystemConfigurationType theType);

        #endregion
        /// <summary>
        /// Resets the PLC.
        /// </summary>
        /// <returns>Result</returns>
        Result ResetPLC();

        #endregion
    }
}
