/*
 * Declares a COM dispatch interface through which managed code drives a motion-control component:
 * it connects, moves axes and paths, reads and writes ports, and gets and sets parameters. The
 * runtime supplies the implementation as a wrapper around a COM object, and each call goes through
 * IDispatch::Invoke with the member's DispId. Every member except AboutBox returns an int produced
 * by the component. COM-level failures are raised as exceptions instead, so callers must handle
 * both. Getters return their data through ref parameters, which the component fills in.
 */
using System;
using System.Runtime.InteropServices;


namespace SyviZo
{
    /// <summary>
    /// ComImport means no managed code implements this interface, and the Guid is the interface ID
    /// that the COM object is queried for. Because the interface is dispatch-only, calls bind by
    /// DispId rather than vtable slot, so the numbers must match the component's type library.
    /// Declaration order does not matter.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("288A71FA-EDF6-4B65-9E36-C65381B69A6F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DLPKFMotionIO
    {
        /// <summary>
        /// -552 is the standard OLE DISPID_ABOUTBOX, which is why this one member has a negative id
        /// outside the 1-based numbering and returns no status.
        /// </summary>
        [DispId(-552)]
        void AboutBox();

        /// <summary>
        /// The int is the method's return value as reported by IDispatch. An HRESULT failure from
        /// Invoke does not show up here; it surfaces as a COMException.
        /// </summary>
        [DispId(1)]
        int AbortExecution();

        [DispId(2)]
        int AddItemToMonitor(int lItemName, int lUpdateRate_ms);

        [DispId(3)]
        int ClearError(int lErrorCode);

        [DispId(4)]
        int ConnectDevice();

        [DispId(5)]
        int DisconnectDevice();

        [DispId(6)]
        int ExitClient();

        /// <summary>
        /// The value of a ref double goes to the component and comes back as the value it wrote.
        /// Initialise it before the call, because that starting value is sent across.
        /// </summary>
        [DispId(7)]
        int GetAxisAcceleration(short dAxis, ref double pfAcceleration);

        [DispId(8)]
        int GetAxisJerk(short dAxis, ref double pfJerk);

        /// <summary>
        /// The component returns four limits through separate ref slots, but SetAxisLimits accepts
        /// only the first two.
        /// </summary>
        [DispId(9)]
        int GetAxisLimits(short dAxis, ref double pfLowerSoftLimit, ref double pfUpperSoftLimit, ref double pfLowerHardLimit, ref double pfUpperHardLimit);

        [DispId(10)]
        int GetAxisPosition(short dAxis, ref double pfPosition);

        [DispId(11)]
        int GetAxisResolution(short dAxis, ref double pfResolution);

        [DispId(12)]
        int GetAxisVelocity(short dAxis, ref double pfVelocity);

        [DispId(13)]
        int GetBufferFillSize(int lSubBuffer, ref int plBufferFillSize);

        /// <summary>
        /// The string travels as a BSTR in both directions. The marshaler builds a new managed
        /// string from whatever BSTR the component leaves, so the caller's variable is replaced,
        /// not modified.
        /// </summary>
        [DispId(14)]
        int GetErrorDescription(int lErrorCode, [MarshalAs(UnmanagedType.BStr)] ref string pstrDescription);

        [DispId(15)]
        int GetIOPort(uint ulPortId, ref int plPortValue);

        [DispId(16)]
        int GetLanguage(ref int plLanguage);

        [DispId(17)]
        int GetLastError(ref int plErrorCode);

        [DispId(18)]
        int GetUserLevel(ref int plLevel);

        [DispId(19)]
        int GetVersion(int lSubVersion, [MarshalAs(UnmanagedType.BStr)] ref string pstrVersion);

        /// <summary>
        /// strConfigPath is passed by value as a BSTR and only read by the call. lpParam is the
        /// sole ref argument, so it is the only place this call can hand back data apart from its
        /// int result.
        /// </summary>
        [DispId(20)]
        int InitClient(int lModuleId, int lLanguage, int lLevel, [MarshalAs(UnmanagedType.BStr)] string strConfigPath, ref int lpParam);

        [DispId(21)]
        int LoadClientSettings([MarshalAs(UnmanagedType.BStr)] string strConfigPath);

        /// <summary>
        /// IDispatch binds arguments by position, so these six doubles must stay in this order.
        /// Renaming parameters here has no effect on which value reaches which slot.
        /// </summary>
        [DispId(22)]
        int Move6DAbsolute(double fX, double fY, double fZ, double fZ1, double fZ2, double fZ3);

        [DispId(23)]
        int Move6DRelative(double fX, double fY, double fZ, double fZ1, double fZ2, double fZ3);

        [DispId(24)]
        int MoveArcAbsolute(double fX, double fY, double fRad);

        [DispId(25)]
        int MoveArcRelative(double fX, double fY, double fRad);

        [DispId(26)]
        int MoveAxisAbsolute(short dAxis, double fZ);

        [DispId(27)]
        int MoveAxisRelative(short dAxis, double fZ);

        [DispId(28)]
        int MoveAxisToReference(short dAxis);

        [DispId(29)]
        int MoveLineAbsolute(double fX, double fY);

        [DispId(30)]
        int MoveLineRelative(double fX, double fY);

        [DispId(31)]
        int MoveMeasureAxisMotionRange(short dAxis, int lMeasureType);

        [DispId(32)]
        int PutScriptCommand([MarshalAs(UnmanagedType.BStr)] string strScriptCommand);

        [DispId(33)]
        int RemoveItemFromMonitor(int lItemName);

        [DispId(34)]
        int ResumeExecution();

        [DispId(35)]
        int ResumeFaultMonitoring();

        [DispId(36)]
        int ResumeMonitoring();

        [DispId(37)]
        int SaveClientSettings([MarshalAs(UnmanagedType.BStr)] string strConfigPath);

        [DispId(38)]
        int SetAxisAcceleration(short dAxis, double fAcceleration);

        [DispId(39)]
        int SetAxisJerk(short dAxis, double fJerk);

        /// <summary>
        /// This setter accepts only the soft limits. The hard limits from GetAxisLimits have no
        /// setter in this interface.
        /// </summary>
        [DispId(40)]
        int SetAxisLimits(short dAxis, double fLowerSoftLimit, double fUpperSoftLimit);

        [DispId(41)]
        int SetAxisResolution(short dAxis, double fResolution);

        [DispId(42)]
        int SetAxisVelocity(short dAxis, double fVelocity);

        [DispId(43)]
        int SetIOPort(uint ulPortId, int lPortValue);

        [DispId(44)]
        int SetLanguage(int lLanguage);

        [DispId(45)]
        int SetUserLevel(int lLevel);

        [DispId(46)]
        int ShowDialog(int lDialogId, int lShow);

        [DispId(47)]
        int SuspendExecution();

        [DispId(48)]
        int SuspendFaultMonitoring();

        [DispId(49)]
        int SuspendMonitoring();

        [DispId(50)]
        int TimeToWait(double fTime_ms);

        [DispId(51)]
        int WaitExecutionFinished(int lTimeout_ms);

        /// <summary>
        /// DispIds 52 onward continue the same numbering. New members need the exact ids from the
        /// component, not the next free number.
        /// </summary>
        [DispId(52)]
        int SetTransactionId(uint ulTransactionId);

        [DispId(53)]
        int MoveStepAbsolute(double fX, double fY);

        /// <summary>
        /// The flag is a 16-bit short, and its matching getter returns the same type through a ref
        /// short. Other Set/Get...State pairs below share this shape.
        /// </summary>
        [DispId(54)]
        int SetStepmodeState(short dEnabled);

        [DispId(55)]
        int GetStepmodeState(ref short pdEnabled);

        [DispId(56)]
        int GetTrajectoryVelocity(ref double pfVelocity);

        [DispId(57)]
        int SetTrajectoryVelocity(double fVelocity);

        [DispId(58)]
        int GetContinuousVectorsState(ref short pdEnabled);

        [DispId(59)]
        int SetContinuousVectorsState(short dEnabled);

        [DispId(60)]
        int GetConnectionState(ref short psConnectionState);

        [DispId(61)]
        int GetScriptResponse([MarshalAs(UnmanagedType.BStr)] ref string pstrResponse);

        [DispId(62)]
        int StartAxisProcesses(short dAxis);

        [DispId(63)]
        int StopAxisProcesses(short dAxis);

        [DispId(64)]
        int SetPenState(int lPenState);

        [DispId(65)]
        int SetTrajectoryVelocityPenUp(double fVelocity);

        [DispId(66)]
        int SetTrajectoryVelocityPenDown(double fVelocity);

        [DispId(67)]
        int SetTimesForDrilling(double fT1, double fT2, double fT3, double fT4);

        [DispId(68)]
        int SetTimesForMilling(double fT1, double fT2, double fT3, double fT4);

        [DispId(69)]
        int SetWorkingMode(int lMode);

        /// <summary>
        /// lBurnToDevice is a plain int passed alongside the value. GetParameterValue reads back
        /// with the same set and id pair but has no matching flag.
        /// </summary>
        [DispId(70)]
        int SetParameterValue(int lParameterSet, int lParameterId, double fValue, int lBurnToDevice);

        [DispId(71)]
        int GetPenState(ref int plPenState);

        [DispId(72)]
        int GetTrajectoryVelocityPenUp(ref double pfVelocity);

        [DispId(73)]
        int GetTrajectoryVelocityPenDown(ref double pfVelocity);

        [DispId(74)]
        int GetTimesForDrilling(ref double pfT1, ref double pfT2, ref double pfT3, ref double pfT4);

        [DispId(75)]
        int GetTimesForMilling(ref double pfT1, ref double pfT2, ref double pfT3, ref double pfT4);

        [DispId(76)]
        int GetWorkingMode(ref int plWorkingMode);

        [DispId(77)]
        int GetParameterValue(int lParameterSet, int lParameterId, ref double pfValue);

        [DispId(78)]
        int SetSimulatePenWithAxis(short dAxis, double fHub, double fVelocityPenDown);

        /// <summary>
        /// The port id is an unsigned 32-bit value here and in the other port calls. Keep the uint
        /// type so large ids are not reinterpreted as negative.
        /// </summary>
        [DispId(79)]
        int SetSimulatePenWithPort(uint ulPortId, short sInvert);

        [DispId(80)]
        int GetSimulatePenWithAxis(ref short pdAxis, ref double pfHub, ref double pfVelocityDown);

        /// <summary>
        /// Both results come back through ref parameters, typed uint and short like the inputs of
        /// SetSimulatePenWithPort, so values read here can be passed straight back to that setter.
        /// </summary>
        [DispId(81)]
        int GetSimulatePenWithPort(ref uint plPortId, ref short psInvert);

        [DispId(82)]
        int GetConnectionPort([MarshalAs(UnmanagedType.BStr)] ref string pstrPortId);

        [DispId(83)]
        int GetSystemType(ref int plSystemType);

        [DispId(84)]
        int GetExtendedMoveState(ref short pdEnabled);

        [DispId(85)]
        int SetExtendedMoveState(short dEnabled);

        /// <summary>
        /// GetMoveSet and SetMoveSet take the same seven values in the same order after lSetId. A
        /// set read here can be written back unchanged by passing the values positionally to
        /// SetMoveSet.
        /// </summary>
        [DispId(86)]
        int GetMoveSet(int lSetId, ref double pfTrajectoryVelocity, ref double pfVelocityX, ref double pfVelocityY, ref double pfAccelerationX, ref double pfAccelerationY, ref double pfJerkX, ref double pfJerkY);

        [DispId(87)]
        int SetMoveSet(int lSetId, double fTrajectoryVelocity, double fVelocityX, double fVelocityY, double fAccelerationX, double fAccelerationY, double fJerkX, double fJerkY);

        [DispId(88)]
        int GetMoveSetPenUp(ref int plSetId);

        [DispId(89)]
        int SetMoveSetPenUp(int lSetId);

        [DispId(90)]
        int GetMoveSetPenDown(ref int plSetId);

        [DispId(91)]
        int SetMoveSetPenDown(int lSetId);

        [DispId(92)]
        int GetMoveSetForPen(int lPen, ref int plSetId);

        /// <summary>
        /// lPen and lSetId are both int, so swapping them compiles without error. Because dispatch
        /// binds by position, a swap silently sends each value to the other slot.
        /// </summary>
        [DispId(93)]
        int SetMoveSetForPen(int lPen, int lSetId);

        [DispId(94)]
        int GetCommandFilterState(ref short pdEnabled);

        [DispId(95)]
        int SetCommandFilterState(short dEnabled);

        [DispId(96)]
        int GetVectorFilterState(ref short pdEnabled);

        [DispId(97)]
        int SetVectorFilterState(short dEnabled);

        [DispId(98)]
        int GetSegmentedMotionState(ref short pdEnabled);

        [DispId(99)]
        int SetSegmentedMotionState(short dEnabled);

        /// <summary>
        /// dForceCreation is passed as a short, consistent with the other 16-bit flags in this
        /// interface.
        /// </summary>
        [DispId(100)]
        int CreateNativeHandle(short dForceCreation);

        [DispId(101)]
        int GetAnalogPort(uint ulPortId, ref double pfValue);

        /// <summary>
        /// The analog counterpart of SetIOPort: the same uint port id, but a double value instead
        /// of an int.
        /// </summary>
        [DispId(102)]
        int SetAnalogPort(uint ulPortId, double fValue);

        [DispId(103)]
        int GetConfigFileSearchPath([MarshalAs(UnmanagedType.BStr)] ref string bstrConfigPath);

        [DispId(104)]
        int SetConfigFileSearchPath([MarshalAs(UnmanagedType.BStr)] string bstrConfigPath);

        [DispId(105)]
        int GetEnableSpindleCorrection(short dAxis, ref short pdEnabled);

        [DispId(106)]
        int SetEnableSpindleCorrection(short dAxis, short dEnable);

        /// <summary>
        /// dAxis selects the spindle, and the correction file name comes back as a BSTR-marshaled
        /// string, replacing the caller's variable.
        /// </summary>
        [DispId(107)]
        int GetSpindleCorrectionFile(short dAxis, [MarshalAs(UnmanagedType.BStr)] ref string pbstrCorrectionFile);

        [DispId(108)]
        int SetSpindleCorrectionFile(short dAxis, [MarshalAs(UnmanagedType.BStr)] string bstrCorrectionFile);

        [DispId(109)]
        int GetInlineProcessControlState(ref short pdEnabled);

        [DispId(110)]
        int SetInlineProcessControlState(short dEnabled);

        /// <summary>
        /// The last member, at DispId 111. It takes an int with no paired getter, unlike the state
        /// flags just above it.
        /// </summary>
        [DispId(111)]
        int SetInlineProcessControlPadId(int lPadId);
    }
}
