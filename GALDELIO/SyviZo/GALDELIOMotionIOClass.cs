/*
 * Declares a .NET wrapper for a licensed COM ActiveX control that drives motion hardware. Creating
 * an instance asks COM for the coclass with the GUID given here. Every method is an extern stub
 * whose body the runtime supplies by forwarding the call to the matching member of the native
 * object. The class has no managed field, so any state these calls rely on (connection, axis
 * settings, move sets, pen and filter flags) is held on the native side and read or written
 * through the paired Get/Set methods. Events the control raises reach .NET handlers through the
 * event interface the class implements.
 */
namespace SyviZo
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport and the Guid make `new` go through COM activation instead of a managed
    /// constructor. The TypeLibType flags mark the class as creatable, licensed and a control, so
    /// creating it can require a valid COM license. ClassInterface None means no class interface is
    /// generated, so callers reach the members through the listed interfaces. ComSourceInterfaces
    /// names _DLPKFMotionIOEvents as the outgoing event interface. Implementing
    /// _DLPKFMotionIOEvents_Event is what lets C# `+=` handlers subscribe to those events.
    /// </summary>
    [ComImport, Guid("6F410745-8E9A-42AA-9430-BFB4546EE7FE"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(_DLPKFMotionIOEvents))]
    public class GALDELIOMotionIOClass : _DLPKFMotionIO, GALDELIOMotionIO, _DLPKFMotionIOEvents_Event
    {
        /// <summary>
        /// AboutBox is the only member that returns void and the only one with a negative dispatch
        /// id. The others use consecutive ids from 1 up to 0x6f, written sometimes in decimal and
        /// sometimes in hex. Each id has to match the type library, so a member added later must
        /// take the next id the library defines.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();

        /// <summary>
        /// The same pair of attributes appears on every member. InternalCall leaves the body to the
        /// runtime's COM forwarding, and PreserveSig keeps the signature exactly as declared. So
        /// the int return is handed to the caller as an ordinary value that the caller must
        /// inspect, and it is not turned into an exception here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern int AbortExecution();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern int AddItemToMonitor(int lItemName, int lUpdateRate_ms);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern int ClearError(int lErrorCode);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern int ConnectDevice();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern int DisconnectDevice();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern int ExitClient();

        /// <summary>
        /// Each ref double output is written by the native side. The caller has to pass an
        /// initialized variable and should only trust it after checking the returned int. The axis
        /// is selected by a short index, the same type that every per-axis setter and move method
        /// takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern int GetAxisAcceleration(short dAxis, ref double pfAcceleration);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern int GetAxisJerk(short dAxis, ref double pfJerk);

        /// <summary>
        /// The getter fills four limits, soft and hard for both the lower and upper end.
        /// SetAxisLimits accepts only the two soft values, so the hard limits can be read through
        /// this class but not changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern int GetAxisLimits(short dAxis, ref double pfLowerSoftLimit, ref double pfUpperSoftLimit, ref double pfLowerHardLimit, ref double pfUpperHardLimit);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern int GetAxisPosition(short dAxis, ref double pfPosition);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern int GetAxisResolution(short dAxis, ref double pfResolution);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern int GetAxisVelocity(short dAxis, ref double pfVelocity);

        /// <summary>
        /// The sub-buffer is chosen by an int, and the fill size comes back through a ref int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern int GetBufferFillSize(int lSubBuffer, ref int plBufferFillSize);

        /// <summary>
        /// The error code is an int, the same type that GetLastError writes. A caller can pass that
        /// code straight in here to get its text. The description comes back as a BSTR, marshaled
        /// into a managed string in place of the one passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern int GetErrorDescription(int lErrorCode, [MarshalAs(UnmanagedType.BStr)] ref string pstrDescription);

        /// <summary>
        /// Digital ports take a uint id and an int value. GetAnalogPort and SetAnalogPort use the
        /// same uint id but carry a double value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern int GetIOPort(uint ulPortId, ref int plPortValue);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x10)]
        public virtual extern int GetLanguage(ref int plLanguage);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x11)]
        public virtual extern int GetLastError(ref int plErrorCode);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x12)]
        public virtual extern int GetUserLevel(ref int plLevel);

        /// <summary>
        /// The int argument picks which version string is returned, and the result arrives as a
        /// BSTR through the ref string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x13)]
        public virtual extern int GetVersion(int lSubVersion, [MarshalAs(UnmanagedType.BStr)] ref string pstrVersion);

        /// <summary>
        /// The config path is passed in as a BSTR. lpParam is in/out: the caller's value goes in
        /// and whatever the control writes comes back. LoadClientSettings and SaveClientSettings
        /// accept a path of the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern int InitClient(int lModuleId, int lLanguage, int lLevel, [MarshalAs(UnmanagedType.BStr)] string strConfigPath, ref int lpParam);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x15)]
        public virtual extern int LoadClientSettings([MarshalAs(UnmanagedType.BStr)] string strConfigPath);

        /// <summary>
        /// The absolute and relative forms share the same six-double signature, so only the method
        /// chosen decides how the coordinates are read. The wrapper applies no range or limit check
        /// before forwarding.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x16)]
        public virtual extern int Move6DAbsolute(double fX, double fY, double fZ, double fZ1, double fZ2, double fZ3);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x17)]
        public virtual extern int Move6DRelative(double fX, double fY, double fZ, double fZ1, double fZ2, double fZ3);

        /// <summary>
        /// The arc moves take two coordinates plus a third double. The absolute/relative split
        /// works the same way as for line, axis and 6D moves.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x18)]
        public virtual extern int MoveArcAbsolute(double fX, double fY, double fRad);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x19)]
        public virtual extern int MoveArcRelative(double fX, double fY, double fRad);

        /// <summary>
        /// Single-axis moves take the same short axis index as the axis getters and setters, plus
        /// one double target.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1a)]
        public virtual extern int MoveAxisAbsolute(short dAxis, double fZ);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1b)]
        public virtual extern int MoveAxisRelative(short dAxis, double fZ);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1c)]
        public virtual extern int MoveAxisToReference(short dAxis);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1d)]
        public virtual extern int MoveLineAbsolute(double fX, double fY);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern int MoveLineRelative(double fX, double fY);

        /// <summary>
        /// The axis is chosen by a short, and the kind of measurement by an int whose accepted
        /// values are defined by the native control.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1f)]
        public virtual extern int MoveMeasureAxisMotionRange(short dAxis, int lMeasureType);

        /// <summary>
        /// A script command goes in as a BSTR. GetScriptResponse returns a BSTR through a ref
        /// string, so the two form a request/response pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x20)]
        public virtual extern int PutScriptCommand([MarshalAs(UnmanagedType.BStr)] string strScriptCommand);

        /// <summary>
        /// Items are named by the same int type that AddItemToMonitor takes. That means the value
        /// used to add an item is the one to pass when removing it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x21)]
        public virtual extern int RemoveItemFromMonitor(int lItemName);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x22)]
        public virtual extern int ResumeExecution();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x23)]
        public virtual extern int ResumeFaultMonitoring();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x24)]
        public virtual extern int ResumeMonitoring();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x25)]
        public virtual extern int SaveClientSettings([MarshalAs(UnmanagedType.BStr)] string strConfigPath);

        /// <summary>
        /// These setters mirror the ref getters above. The value passed here is what
        /// GetAxisAcceleration reads back through its ref double, unless the native side alters it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x26)]
        public virtual extern int SetAxisAcceleration(short dAxis, double fAcceleration);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x27)]
        public virtual extern int SetAxisJerk(short dAxis, double fJerk);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern int SetAxisLimits(short dAxis, double fLowerSoftLimit, double fUpperSoftLimit);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x29)]
        public virtual extern int SetAxisResolution(short dAxis, double fResolution);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x2a)]
        public virtual extern int SetAxisVelocity(short dAxis, double fVelocity);

        /// <summary>
        /// SetIOPort writes an int to the port named by a uint id, the reverse of GetIOPort.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x2b)]
        public virtual extern int SetIOPort(uint ulPortId, int lPortValue);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x2c)]
        public virtual extern int SetLanguage(int lLanguage);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x2d)]
        public virtual extern int SetUserLevel(int lLevel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x2e)]
        public virtual extern int ShowDialog(int lDialogId, int lShow);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x2f)]
        public virtual extern int SuspendExecution();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x30)]
        public virtual extern int SuspendFaultMonitoring();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x31)]
        public virtual extern int SuspendMonitoring();

        /// <summary>
        /// TimeToWait takes a double, while WaitExecutionFinished takes an int timeout. Fractional
        /// values are only possible for the former.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern int TimeToWait(double fTime_ms);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x33)]
        public virtual extern int WaitExecutionFinished(int lTimeout_ms);

        /// <summary>
        /// The transaction id is unsigned, unlike the signed int ids used elsewhere in the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x34)]
        public virtual extern int SetTransactionId(uint ulTransactionId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x35)]
        public virtual extern int MoveStepAbsolute(double fX, double fY);

        /// <summary>
        /// On/off states such as step mode, continuous vectors, extended move, filters, segmented
        /// motion and inline process control pass a short, not a bool. The caller chooses the
        /// numeric value the control expects, and the getters return it the same way through ref
        /// short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x36)]
        public virtual extern int SetStepmodeState(short dEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x37)]
        public virtual extern int GetStepmodeState(ref short pdEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x38)]
        public virtual extern int GetTrajectoryVelocity(ref double pfVelocity);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x39)]
        public virtual extern int SetTrajectoryVelocity(double fVelocity);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x3a)]
        public virtual extern int GetContinuousVectorsState(ref short pdEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x3b)]
        public virtual extern int SetContinuousVectorsState(short dEnabled);

        /// <summary>
        /// The connection state comes back as a short. ConnectDevice and DisconnectDevice take no
        /// arguments and report only through their int return.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(60)]
        public virtual extern int GetConnectionState(ref short psConnectionState);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x3d)]
        public virtual extern int GetScriptResponse([MarshalAs(UnmanagedType.BStr)] ref string pstrResponse);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x3e)]
        public virtual extern int StartAxisProcesses(short dAxis);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x3f)]
        public virtual extern int StopAxisProcesses(short dAxis);

        /// <summary>
        /// The pen state is an int here, and GetPenState returns the same type. Separate pen-up and
        /// pen-down trajectory velocities are set and read as doubles.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x40)]
        public virtual extern int SetPenState(int lPenState);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x41)]
        public virtual extern int SetTrajectoryVelocityPenUp(double fVelocity);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x42)]
        public virtual extern int SetTrajectoryVelocityPenDown(double fVelocity);

        /// <summary>
        /// Drilling and milling times are four doubles each. GetTimesForDrilling and
        /// GetTimesForMilling return four values in the same parameter order, so outputs can be fed
        /// back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x43)]
        public virtual extern int SetTimesForDrilling(double fT1, double fT2, double fT3, double fT4);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x44)]
        public virtual extern int SetTimesForMilling(double fT1, double fT2, double fT3, double fT4);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x45)]
        public virtual extern int SetWorkingMode(int lMode);

        /// <summary>
        /// lBurnToDevice is an extra int flag on the setter only. GetParameterValue takes the same
        /// set and id pair but has no such flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(70)]
        public virtual extern int SetParameterValue(int lParameterSet, int lParameterId, double fValue, int lBurnToDevice);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x47)]
        public virtual extern int GetPenState(ref int plPenState);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x48)]
        public virtual extern int GetTrajectoryVelocityPenUp(ref double pfVelocity);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x49)]
        public virtual extern int GetTrajectoryVelocityPenDown(ref double pfVelocity);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x4a)]
        public virtual extern int GetTimesForDrilling(ref double pfT1, ref double pfT2, ref double pfT3, ref double pfT4);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x4b)]
        public virtual extern int GetTimesForMilling(ref double pfT1, ref double pfT2, ref double pfT3, ref double pfT4);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x4c)]
        public virtual extern int GetWorkingMode(ref int plWorkingMode);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x4d)]
        public virtual extern int GetParameterValue(int lParameterSet, int lParameterId, ref double pfValue);

        /// <summary>
        /// A pen can be simulated either by an axis (index, hub and down velocity) or by a port
        /// (uint id and a short invert flag). Each getter returns its setter's arguments in the
        /// same order, and the port getter returns the id as uint through ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x4e)]
        public virtual extern int SetSimulatePenWithAxis(short dAxis, double fHub, double fVelocityPenDown);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x4f)]
        public virtual extern int SetSimulatePenWithPort(uint ulPortId, short sInvert);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(80)]
        public virtual extern int GetSimulatePenWithAxis(ref short pdAxis, ref double pfHub, ref double pfVelocityDown);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x51)]
        public virtual extern int GetSimulatePenWithPort(ref uint plPortId, ref short psInvert);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x52)]
        public virtual extern int GetConnectionPort([MarshalAs(UnmanagedType.BStr)] ref string pstrPortId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x53)]
        public virtual extern int GetSystemType(ref int plSystemType);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x54)]
        public virtual extern int GetExtendedMoveState(ref short pdEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x55)]
        public virtual extern int SetExtendedMoveState(short dEnabled);

        /// <summary>
        /// GetMoveSet fills seven outputs in the same order as SetMoveSet's arguments after the set
        /// id. A set read here can therefore be written back to the same or another id.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x56)]
        public virtual extern int GetMoveSet(int lSetId, ref double pfTrajectoryVelocity, ref double pfVelocityX, ref double pfVelocityY, ref double pfAccelerationX, ref double pfAccelerationY, ref double pfJerkX, ref double pfJerkY);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x57)]
        public virtual extern int SetMoveSet(int lSetId, double fTrajectoryVelocity, double fVelocityX, double fVelocityY, double fAccelerationX, double fAccelerationY, double fJerkX, double fJerkY);

        /// <summary>
        /// Pen-up, pen-down and per-pen assignments refer to move sets only by the int id used in
        /// SetMoveSet. They store no velocities of their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x58)]
        public virtual extern int GetMoveSetPenUp(ref int plSetId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x59)]
        public virtual extern int SetMoveSetPenUp(int lSetId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(90)]
        public virtual extern int GetMoveSetPenDown(ref int plSetId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x5b)]
        public virtual extern int SetMoveSetPenDown(int lSetId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x5c)]
        public virtual extern int GetMoveSetForPen(int lPen, ref int plSetId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x5d)]
        public virtual extern int SetMoveSetForPen(int lPen, int lSetId);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x5e)]
        public virtual extern int GetCommandFilterState(ref short pdEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x5f)]
        public virtual extern int SetCommandFilterState(short dEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x60)]
        public virtual extern int GetVectorFilterState(ref short pdEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x61)]
        public virtual extern int SetVectorFilterState(short dEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x62)]
        public virtual extern int GetSegmentedMotionState(ref short pdEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x63)]
        public virtual extern int SetSegmentedMotionState(short dEnabled);

        /// <summary>
        /// The forcing flag is a short, following the same pattern as the other flag parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(100)]
        public virtual extern int CreateNativeHandle(short dForceCreation);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x65)]
        public virtual extern int GetAnalogPort(uint ulPortId, ref double pfValue);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x66)]
        public virtual extern int SetAnalogPort(uint ulPortId, double fValue);

        /// <summary>
        /// The search path is read through a ref BSTR and written as a plain BSTR, matching the
        /// string handling in InitClient.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x67)]
        public virtual extern int GetConfigFileSearchPath([MarshalAs(UnmanagedType.BStr)] ref string bstrConfigPath);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x68)]
        public virtual extern int SetConfigFileSearchPath([MarshalAs(UnmanagedType.BStr)] string bstrConfigPath);

        /// <summary>
        /// Spindle correction is set per axis: an enable flag as a short, and a correction file
        /// path as a BSTR. Get and set are split the same way as the other per-axis settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x69)]
        public virtual extern int GetEnableSpindleCorrection(short dAxis, ref short pdEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x6a)]
        public virtual extern int SetEnableSpindleCorrection(short dAxis, short dEnable);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x6b)]
        public virtual extern int GetSpindleCorrectionFile(short dAxis, [MarshalAs(UnmanagedType.BStr)] ref string pbstrCorrectionFile);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x6c)]
        public virtual extern int SetSpindleCorrectionFile(short dAxis, [MarshalAs(UnmanagedType.BStr)] string bstrCorrectionFile);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x6d)]
        public virtual extern int GetInlineProcessControlState(ref short pdEnabled);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x6e)]
        public virtual extern int SetInlineProcessControlState(short dEnabled);

        /// <summary>
        /// The pad id is a plain int, set separately from the on/off state that
        /// SetInlineProcessControlState controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x6f)]
        public virtual extern int SetInlineProcessControlPadId(int lPadId);
    }
}
