// Stand-in for the PLC's driver link "Shuttle" that 013 ClientDevicePLCControl calls (a control,
// reached through Invoke when called from another thread), its Get/Set delegates and PLCState.
// The PLC is not here: the link answers as an idle, connected PLC would. Every state it is given
// is held and read back; covers are closed, the emergency stop is not pressed, drives stand still
// and reach any target within 0..1000 mm at once (a zero setting renames the current position).
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.Client.ClientDevicePLC
{
    public enum PLCState { Undefined, Idle, Running, Stopped, Error }

    public delegate Result GetAliveHandshakingStateDelegate(out HandshakingState theHandshakingState);
    public delegate Result GetCoverStateDelegate(int theCoverNo, out CoverState theState);
    public delegate Result GetDebugModeDelegate(out DebugMode theDebugMode);
    public delegate Result GetEmergencyStopStateDelegate(out EmergencyStopState theEmergencyStopState);
    public delegate Result GetExecutionStateDelegate(out ExecutionState theExecutionState);
    public delegate Result GetOperatingModeDelegate(out PLCOperatingMode theOperatingMode);
    public delegate Result GetPLCStepDelegate(out int thePLCStep);
    public delegate Result GetPLCStepDescriptionDelegate(int thePLCStep, out string thePLCStepDescription);
    public delegate Result GetPositionCurrentDelegate(int theShuttleNo, int theDriveNo, out double thePosition_mm);
    public delegate Result GetPositionTargetDelegate(int theShuttleNo, int theDriveNo, out double thePosition_mm);
    public delegate Result GetMinPositionDelegate(int theShuttleNo, int theDriveNo, out double theMinPosition_mm);
    public delegate Result GetMaxPositionDelegate(int theShuttleNo, int theDriveNo, out double theMaxPosition_mm);
    public delegate Result GetQuickStopStateDelegate(int theShuttleNo, int theDriveNo, out QuickStopState theQuickStopState);
    public delegate Result GetSystemConfigurationTypeDelegate(out SystemConfigurationType theType);

    public class PLCShuttle : Control
    {
        private const double MaxPosition_mm = 1000.0;
        private PLCState m_PLCState = PLCState.Idle;
        private HandshakingState m_Handshaking = HandshakingState.ON;
        private DebugMode m_DebugMode = DebugMode.OFF;
        private EmergencyStopState m_EmergencyStop = EmergencyStopState.DISABLED;
        private ExecutionState m_Execution = ExecutionState.STOPPED;
        private PLCOperatingMode m_OperatingMode = PLCOperatingMode.AUTOMATIC;
        private SystemConfigurationType m_Configuration = SystemConfigurationType.NotConfigured;
        private int m_Step;
        private bool m_LaserEnabled;
        private readonly HashSet<InfoCode> m_Infos = new HashSet<InfoCode>();
        private readonly Dictionary<int, IOPortState> m_Ports = new Dictionary<int, IOPortState>();
        private readonly Dictionary<long, double> m_Positions = new Dictionary<long, double>();
        private readonly Dictionary<long, QuickStopState> m_QuickStops = new Dictionary<long, QuickStopState>();

        private static long Drive(int theShuttleNo, int theDriveNo) { return ((long)theShuttleNo << 32) | (uint)theDriveNo; }

        private double Position(int theShuttleNo, int theDriveNo)
        {
            double aPosition;
            m_Positions.TryGetValue(Drive(theShuttleNo, theDriveNo), out aPosition);
            return aPosition;
        }

        private Result MoveTo(int theShuttleNo, int theDriveNo, double thePosition)
        {
            if (thePosition < 0 || thePosition > MaxPosition_mm) return Result.ErrorGeneral;
            m_Positions[Drive(theShuttleNo, theDriveNo)] = thePosition;
            return Result.OK;
        }

        public Result SetPLCState(PLCState theState) { m_PLCState = theState; return Result.OK; }
        public Result GetAliveHandshakingState(out HandshakingState theState) { theState = m_Handshaking; return Result.OK; }
        public Result SetAliveHandshakingState(HandshakingState theState) { m_Handshaking = theState; return Result.OK; }
        public Result GetCoverState(int theCoverNo, out CoverState theState) { theState = CoverState.CLOSED; return Result.OK; }
        public Result GetDebugMode(out DebugMode theMode) { theMode = m_DebugMode; return Result.OK; }
        public Result SetDebugMode(DebugMode theMode) { m_DebugMode = theMode; return Result.OK; }
        public Result GetEmergencyStopState(out EmergencyStopState theState) { theState = m_EmergencyStop; return Result.OK; }
        public Result SetEmergencyStopState(EmergencyStopState theState) { m_EmergencyStop = theState; return Result.OK; }
        public Result GetExecutionState(out ExecutionState theState) { theState = m_Execution; return Result.OK; }
        public Result SetExecutionState(ExecutionState theState) { m_Execution = theState; return Result.OK; }
        public Result GetOperatingMode(out PLCOperatingMode theMode) { theMode = m_OperatingMode; return Result.OK; }
        public Result SetOperatingMode(PLCOperatingMode theMode) { m_OperatingMode = theMode; return Result.OK; }
        public Result GetSystemConfigurationType(out SystemConfigurationType theType) { theType = m_Configuration; return Result.OK; }
        public Result SetSystemConfigurationType(SystemConfigurationType theType) { m_Configuration = theType; return Result.OK; }
        public Result SetLaserEnabled(bool theIsEnabled) { m_LaserEnabled = theIsEnabled; return Result.OK; }
        public Result SetInfo(InfoCode theInfoCode) { m_Infos.Add(theInfoCode); return Result.OK; }
        public Result ResetInfo(InfoCode theInfoCode) { m_Infos.Remove(theInfoCode); return Result.OK; }

        public Result ResetPLC()
        {
            m_Step = 0;
            m_Infos.Clear();
            m_Execution = ExecutionState.STOPPED;
            m_PLCState = PLCState.Idle;
            return Result.OK;
        }

        public Result GetPLCStep(out int theStep) { theStep = m_Step; return Result.OK; }
        public Result SetPLCStep(int theStep) { m_Step = theStep; return Result.OK; }
        public Result SetNextPLCStep() { m_Step++; return Result.OK; }
        public Result SetPreviousPLCStep() { if (m_Step > 0) m_Step--; return Result.OK; }
        public Result WaitPLCStepReached(int theStep) { return theStep == m_Step ? Result.OK : Result.CommandTimeout; }
        public Result GetPLCStepDescription(int theStep, out string theDescription) { theDescription = "Step " + theStep; return Result.OK; }

        public Result GetPort(int thePortNo, out IOPortState theState)
        {
            if (!m_Ports.TryGetValue(thePortNo, out theState)) theState = IOPortState.OFF;
            return Result.OK;
        }

        public Result SetPort(int thePortNo, IOPortState theState) { m_Ports[thePortNo] = theState; return Result.OK; }

        public Result GetPositionCurrent(int theShuttleNo, int theDriveNo, out double thePosition) { thePosition = Position(theShuttleNo, theDriveNo); return Result.OK; }
        public Result GetPositionTarget(int theShuttleNo, int theDriveNo, out double thePosition) { thePosition = Position(theShuttleNo, theDriveNo); return Result.OK; }
        public Result GetMinPosition(int theShuttleNo, int theDriveNo, out double thePosition) { thePosition = 0; return Result.OK; }
        public Result GetMaxPosition(int theShuttleNo, int theDriveNo, out double thePosition) { thePosition = MaxPosition_mm; return Result.OK; }
        public Result SetPositionAbs(int theShuttleNo, int theDriveNo, double thePosition, SyncMode theSyncMode) { return MoveTo(theShuttleNo, theDriveNo, thePosition); }
        public Result SetPositionRel(int theShuttleNo, int theDriveNo, double theStep, SyncMode theSyncMode) { return MoveTo(theShuttleNo, theDriveNo, Position(theShuttleNo, theDriveNo) + theStep); }
        public Result SetPositionZero(int theShuttleNo, int theDriveNo, double thePosition) { m_Positions[Drive(theShuttleNo, theDriveNo)] = thePosition; return Result.OK; }
        public Result ReferenceAxis(int theShuttleNo, int theDriveNo, SyncMode theSyncMode) { return MoveTo(theShuttleNo, theDriveNo, 0); }
        public Result WaitTargetPositionReached(int theShuttleNo, int theDriveNo, int theTimeout_ms) { return Result.OK; }

        public Result GetQuickStopState(int theShuttleNo, int theDriveNo, out QuickStopState theState)
        {
            if (!m_QuickStops.TryGetValue(Drive(theShuttleNo, theDriveNo), out theState)) theState = QuickStopState.DISABLED;
            return Result.OK;
        }

        public Result SetQuickStopState(int theShuttleNo, int theDriveNo, QuickStopState theState) { m_QuickStops[Drive(theShuttleNo, theDriveNo)] = theState; return Result.OK; }
    }

    public partial class ClientDevicePLCControl
    {
        /// <summary>The PLC's driver link.</summary>
        protected readonly PLCShuttle Shuttle = new PLCShuttle();
    }
}
