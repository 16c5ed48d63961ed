/*
 * Wraps an ActiveX motion-and-I/O control in a Windows Forms AxHost so .NET code can call its
 * methods and subscribe to its events. AttachInterfaces casts the hosted COM object to
 * _DLPKFMotionIO and stores it in ocx. Every wrapper method first checks ocx and throws
 * InvalidActiveXStateException if it is null; otherwise it forwards its arguments unchanged to the
 * COM method of the same name and returns that method's int result, except AboutBox, which returns
 * nothing. CreateSink hands this control to an AxGALDELIOMotionIOEventMulticaster and connects it
 * to the control's event interface through a cookie, and DetachSink disconnects it again. The
 * internal RaiseOn* methods are the path by which incoming events reach the public
 * GALDELIOMotionIO_* events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SyviZo;

namespace AxSyviZo {
	/// <summary>
	/// The GUID in ClsidAttribute and the string passed to the base constructor below are the same
	/// value. AxHost creates the COM object from the constructor string, so if the class ID ever
	/// changes, both places must change together.
	/// </summary>
	[DefaultEvent("GALDELIOMotionIO_EventTriggered")]
	[AxHost.ClsidAttribute("{6f410745-8e9a-42aa-9430-bfb4546ee7fe}")]
	[DesignTimeVisible(true)]
	public class AxGALDELIOMotionIO : AxHost {
		/// <summary>
		/// The COM interface that every wrapper method forwards to. It stays null until
		/// AttachInterfaces succeeds, and it remains null if the cast there fails. In that state
		/// each call raises InvalidActiveXStateException rather than a NullReferenceException.
		/// </summary>
		private _DLPKFMotionIO ocx;
		/// <summary>
		/// Built in CreateSink with a reference back to this control. It is the sink object that
		/// the COM connection point calls when the control raises events.
		/// </summary>
		private AxGALDELIOMotionIOEventMulticaster eventMulticaster;
		/// <summary>
		/// Set only in CreateSink and read only in DetachSink. It stays null if the
		/// ConnectionPointCookie constructor throws.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;
		/// <summary>
		/// Passes the class ID string to AxHost, which creates the ActiveX object from it, and
		/// registers AboutBox as the about-box callback. That callback performs the same ocx check,
		/// so invoking it before the control is attached throws.
		/// </summary>
		public AxGALDELIOMotionIO() : base("6f410745-8e9a-42aa-9430-bfb4546ee7fe") {
			SetAboutBoxDelegate(new AxHost.AboutBoxDelegate(AboutBox));
		}

		/// <summary>
		/// The control writes the flag back through pdEnabled. The wrapper never inspects the int
		/// result, so checking whether the call succeeded is left to the caller before the ref
		/// value is used. The other Get*State methods follow the same pattern.
		/// </summary>
		public virtual int GetVectorFilterState(ref short pdEnabled) {
			// This guard is repeated in every wrapper method. A call made before attachment, or
			// after a failed cast, fails with an AxHost exception that names the method and the
			// MethodInvoke kind, instead of failing inside COM interop.
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetVectorFilterState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetVectorFilterState(ref pdEnabled);
			return r;
		}
		
		/// <summary>
		/// dEnabled is forwarded as a short with no range check, so any short value reaches the
		/// control unchanged.
		/// </summary>
		public virtual int SetVectorFilterState(short dEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetVectorFilterState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetVectorFilterState(dEnabled);
			return r;
		}
		
		public virtual int GetSegmentedMotionState(ref short pdEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetSegmentedMotionState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetSegmentedMotionState(ref pdEnabled);
			return r;
		}
		
		public virtual int SetSegmentedMotionState(short dEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetSegmentedMotionState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetSegmentedMotionState(dEnabled);
			return r;
		}
		
		/// <summary>
		/// Forwards dForceCreation to the COM method only. Nothing here touches the AxHost window
		/// handle on the .NET side.
		/// </summary>
		public virtual int CreateNativeHandle(short dForceCreation) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("CreateNativeHandle", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.CreateNativeHandle(dForceCreation);
			return r;
		}
		
		/// <summary>
		/// Ports are addressed by a uint ID, while axes elsewhere in this class are addressed by a
		/// short. The analog value comes back through pfValue as a double.
		/// </summary>
		public virtual int GetAnalogPort(uint ulPortId , ref double pfValue) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetAnalogPort", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetAnalogPort(ulPortId, ref pfValue);
			return r;
		}
		
		/// <summary>
		/// The value is forwarded as given. The wrapper neither clamps nor scales it before the COM
		/// call.
		/// </summary>
		public virtual int SetAnalogPort(uint ulPortId , double fValue) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetAnalogPort", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetAnalogPort(ulPortId, fValue);
			return r;
		}
		
		/// <summary>
		/// bstrConfigPath is passed by ref, so the string supplied by the caller is marshaled in
		/// and then replaced by the string the control writes back.
		/// </summary>
		public virtual int GetConfigFileSearchPath(ref string bstrConfigPath) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetConfigFileSearchPath", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetConfigFileSearchPath(ref bstrConfigPath);
			return r;
		}
		
		/// <summary>
		/// The wrapper keeps no copy of the path. A later read goes back to the control through
		/// GetConfigFileSearchPath.
		/// </summary>
		public virtual int SetConfigFileSearchPath(string bstrConfigPath) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetConfigFileSearchPath", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetConfigFileSearchPath(bstrConfigPath);
			return r;
		}
		
		/// <summary>
		/// Per-axis methods take the axis as their first argument, a short. The wrapper does not
		/// check it against any axis count, so every short value is forwarded.
		/// </summary>
		public virtual int GetEnableSpindleCorrection(short dAxis , ref short pdEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetEnableSpindleCorrection", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetEnableSpindleCorrection(dAxis, ref pdEnabled);
			return r;
		}
		
		public virtual int SetEnableSpindleCorrection(short dAxis , short dEnable) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetEnableSpindleCorrection", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetEnableSpindleCorrection(dAxis, dEnable);
			return r;
		}
		
		/// <summary>
		/// The file name is returned through a ref string for the axis given in dAxis. The setter
		/// below takes the same axis and a plain string.
		/// </summary>
		public virtual int GetSpindleCorrectionFile(short dAxis , ref string pbstrCorrectionFile) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetSpindleCorrectionFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetSpindleCorrectionFile(dAxis, ref pbstrCorrectionFile);
			return r;
		}
		
		public virtual int SetSpindleCorrectionFile(short dAxis , string bstrCorrectionFile) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetSpindleCorrectionFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetSpindleCorrectionFile(dAxis, bstrCorrectionFile);
			return r;
		}
		
		/// <summary>
		/// The state is read back as a short flag, written by the control into pdEnabled.
		/// </summary>
		public virtual int GetInlineProcessControlState(ref short pdEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetInlineProcessControlState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetInlineProcessControlState(ref pdEnabled);
			return r;
		}
		
		public virtual int SetInlineProcessControlState(short dEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetInlineProcessControlState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetInlineProcessControlState(dEnabled);
			return r;
		}
		
		/// <summary>
		/// This class has no matching getter, so the pad ID can only be written through this
		/// wrapper.
		/// </summary>
		public virtual int SetInlineProcessControlPadId(int lPadId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetInlineProcessControlPadId", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetInlineProcessControlPadId(lPadId);
			return r;
		}
		
		/// <summary>
		/// The pen state is an int here, and GetPenState returns it in the same int form.
		/// </summary>
		public virtual int SetPenState(int lPenState) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetPenState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetPenState(lPenState);
			return r;
		}
		
		/// <summary>
		/// Pen-up and pen-down velocities are set by separate methods, each with its own getter
		/// further down. SetTrajectoryVelocity is a third, separate setting.
		/// </summary>
		public virtual int SetTrajectoryVelocityPenUp(double fVelocity) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetTrajectoryVelocityPenUp", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetTrajectoryVelocityPenUp(fVelocity);
			return r;
		}
		
		public virtual int SetTrajectoryVelocityPenDown(double fVelocity) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetTrajectoryVelocityPenDown", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetTrajectoryVelocityPenDown(fVelocity);
			return r;
		}
		
		/// <summary>
		/// The four times are passed by position as fT1 to fT4. GetTimesForDrilling reads them back
		/// in the same order, and swapped arguments are not detected here.
		/// </summary>
		public virtual int SetTimesForDrilling(double fT1 , double fT2 , double fT3 , double fT4) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetTimesForDrilling", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetTimesForDrilling(fT1, fT2, fT3, fT4);
			return r;
		}
		
		/// <summary>
		/// This has the same four-double layout as the drilling times but goes to a separate COM
		/// method, so the two sets of times are read and written independently.
		/// </summary>
		public virtual int SetTimesForMilling(double fT1 , double fT2 , double fT3 , double fT4) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetTimesForMilling", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetTimesForMilling(fT1, fT2, fT3, fT4);
			return r;
		}
		
		/// <summary>
		/// The mode is forwarded as an int without validation. GetWorkingMode returns it in the
		/// same form.
		/// </summary>
		public virtual int SetWorkingMode(int lMode) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetWorkingMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetWorkingMode(lMode);
			return r;
		}
		
		/// <summary>
		/// A parameter is addressed by a set and ID pair. lBurnToDevice is forwarded as an int, and
		/// the wrapper gives it no meaning of its own.
		/// </summary>
		public virtual int SetParameterValue(int lParameterSet , int lParameterId , double fValue , int lBurnToDevice) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetParameterValue", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetParameterValue(lParameterSet, lParameterId, fValue, lBurnToDevice);
			return r;
		}
		
		/// <summary>
		/// The int result and plPenState are separate outputs. The first is the call's own return
		/// value, and the second is written by the control.
		/// </summary>
		public virtual int GetPenState(ref int plPenState) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetPenState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetPenState(ref plPenState);
			return r;
		}
		
		public virtual int GetTrajectoryVelocityPenUp(ref double pfVelocity) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetTrajectoryVelocityPenUp", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetTrajectoryVelocityPenUp(ref pfVelocity);
			return r;
		}
		
		public virtual int GetTrajectoryVelocityPenDown(ref double pfVelocity) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetTrajectoryVelocityPenDown", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetTrajectoryVelocityPenDown(ref pfVelocity);
			return r;
		}
		
		/// <summary>
		/// All four ref doubles are filled by a single COM call, not by four separate reads.
		/// </summary>
		public virtual int GetTimesForDrilling(ref double pfT1 , ref double pfT2 , ref double pfT3 , ref double pfT4) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetTimesForDrilling", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetTimesForDrilling(ref pfT1, ref pfT2, ref pfT3, ref pfT4);
			return r;
		}
		
		public virtual int GetTimesForMilling(ref double pfT1 , ref double pfT2 , ref double pfT3 , ref double pfT4) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetTimesForMilling", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetTimesForMilling(ref pfT1, ref pfT2, ref pfT3, ref pfT4);
			return r;
		}
		
		public virtual int GetWorkingMode(ref int plWorkingMode) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetWorkingMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetWorkingMode(ref plWorkingMode);
			return r;
		}
		
		/// <summary>
		/// Reads by the same lParameterSet and lParameterId pair that SetParameterValue takes,
		/// returning the value through pfValue.
		/// </summary>
		public virtual int GetParameterValue(int lParameterSet , int lParameterId , ref double pfValue) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetParameterValue", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetParameterValue(lParameterSet, lParameterId, ref pfValue);
			return r;
		}
		
		/// <summary>
		/// Pen simulation can be configured against an axis, with a stroke value and a pen-down
		/// velocity, or against a port with an invert flag. Each of the two setters has its own
		/// getter below.
		/// </summary>
		public virtual int SetSimulatePenWithAxis(short dAxis , double fHub , double fVelocityPenDown) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetSimulatePenWithAxis", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetSimulatePenWithAxis(dAxis, fHub, fVelocityPenDown);
			return r;
		}
		
		/// <summary>
		/// sInvert is a short flag and is forwarded unchanged with the port ID.
		/// </summary>
		public virtual int SetSimulatePenWithPort(uint ulPortId , short sInvert) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetSimulatePenWithPort", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetSimulatePenWithPort(ulPortId, sInvert);
			return r;
		}
		
		/// <summary>
		/// pfVelocityDown sits in the same position as fVelocityPenDown in the setter. The names
		/// differ, but the argument order matches.
		/// </summary>
		public virtual int GetSimulatePenWithAxis(ref short pdAxis , ref double pfHub , ref double pfVelocityDown) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetSimulatePenWithAxis", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetSimulatePenWithAxis(ref pdAxis, ref pfHub, ref pfVelocityDown);
			return r;
		}
		
		/// <summary>
		/// The port ID comes back as a uint and the invert flag as a short, both through ref
		/// parameters.
		/// </summary>
		public virtual int GetSimulatePenWithPort(ref uint plPortId , ref short psInvert) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetSimulatePenWithPort", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetSimulatePenWithPort(ref plPortId, ref psInvert);
			return r;
		}
		
		/// <summary>
		/// The port is returned as a string through pstrPortId, unlike the numeric port IDs used by
		/// the I/O methods.
		/// </summary>
		public virtual int GetConnectionPort(ref string pstrPortId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetConnectionPort", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetConnectionPort(ref pstrPortId);
			return r;
		}
		
		/// <summary>
		/// The system type is written into plSystemType as an int and is not interpreted here.
		/// </summary>
		public virtual int GetSystemType(ref int plSystemType) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetSystemType", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetSystemType(ref plSystemType);
			return r;
		}
		
		public virtual int GetExtendedMoveState(ref short pdEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetExtendedMoveState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetExtendedMoveState(ref pdEnabled);
			return r;
		}
		
		public virtual int SetExtendedMoveState(short dEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetExtendedMoveState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetExtendedMoveState(dEnabled);
			return r;
		}
		
		/// <summary>
		/// A move set is addressed by lSetId and holds seven values: one trajectory velocity, plus
		/// velocity, acceleration and jerk for X and for Y. All seven come back through ref
		/// parameters in the same order that SetMoveSet takes them.
		/// </summary>
		public virtual int GetMoveSet(int lSetId , ref double pfTrajectoryVelocity , ref double pfVelocityX , ref double pfVelocityY , ref double pfAccelerationX , ref double pfAccelerationY , ref double pfJerkX , ref double pfJerkY) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetMoveSet", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetMoveSet(lSetId, ref pfTrajectoryVelocity, ref pfVelocityX, ref pfVelocityY, ref pfAccelerationX, ref pfAccelerationY, ref pfJerkX, ref pfJerkY);
			return r;
		}
		
		/// <summary>
		/// Forwards all eight arguments in order. Passing X and Y values in swapped positions is
		/// not detected.
		/// </summary>
		public virtual int SetMoveSet(int lSetId , double fTrajectoryVelocity , double fVelocityX , double fVelocityY , double fAccelerationX , double fAccelerationY , double fJerkX , double fJerkY) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetMoveSet", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetMoveSet(lSetId, fTrajectoryVelocity, fVelocityX, fVelocityY, fAccelerationX, fAccelerationY, fJerkX, fJerkY);
			return r;
		}
		
		/// <summary>
		/// These accessors store only a set ID, the same kind of lSetId that SetMoveSet uses, not
		/// the set's values.
		/// </summary>
		public virtual int GetMoveSetPenUp(ref int plSetId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetMoveSetPenUp", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetMoveSetPenUp(ref plSetId);
			return r;
		}
		
		public virtual int SetMoveSetPenUp(int lSetId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetMoveSetPenUp", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetMoveSetPenUp(lSetId);
			return r;
		}
		
		public virtual int GetMoveSetPenDown(ref int plSetId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetMoveSetPenDown", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetMoveSetPenDown(ref plSetId);
			return r;
		}
		
		public virtual int SetMoveSetPenDown(int lSetId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetMoveSetPenDown", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetMoveSetPenDown(lSetId);
			return r;
		}
		
		/// <summary>
		/// The selection is keyed by the pen number lPen, an int, and the chosen set ID comes back
		/// through plSetId.
		/// </summary>
		public virtual int GetMoveSetForPen(int lPen , ref int plSetId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetMoveSetForPen", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetMoveSetForPen(lPen, ref plSetId);
			return r;
		}
		
		public virtual int SetMoveSetForPen(int lPen , int lSetId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetMoveSetForPen", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetMoveSetForPen(lPen, lSetId);
			return r;
		}
		
		/// <summary>
		/// The state is read as a short flag through pdEnabled, like the other Get*State methods.
		/// </summary>
		public virtual int GetCommandFilterState(ref short pdEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetCommandFilterState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetCommandFilterState(ref pdEnabled);
			return r;
		}
		
		public virtual int SetCommandFilterState(short dEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetCommandFilterState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetCommandFilterState(dEnabled);
			return r;
		}
		
		/// <summary>
		/// Only an int comes back from this call. The string reply is read through the separate
		/// GetScriptResponse method, which returns it through a ref parameter.
		/// </summary>
		public virtual int PutScriptCommand(string strScriptCommand) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("PutScriptCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.PutScriptCommand(strScriptCommand);
			return r;
		}
		
		/// <summary>
		/// The item is identified by an int, the same kind that AddItemToMonitor takes. Removing an
		/// item does not detach the ItemValueChanged subscribers on this control.
		/// </summary>
		public virtual int RemoveItemFromMonitor(int lItemName) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("RemoveItemFromMonitor", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.RemoveItemFromMonitor(lItemName);
			return r;
		}
		
		/// <summary>
		/// ResumeExecution, ResumeFaultMonitoring and ResumeMonitoring each have a Suspend
		/// counterpart further down. The wrapper tracks no suspended state, so pairing the calls is
		/// up to the caller.
		/// </summary>
		public virtual int ResumeExecution() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("ResumeExecution", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.ResumeExecution();
			return r;
		}
		
		public virtual int ResumeFaultMonitoring() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("ResumeFaultMonitoring", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.ResumeFaultMonitoring();
			return r;
		}
		
		public virtual int ResumeMonitoring() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("ResumeMonitoring", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.ResumeMonitoring();
			return r;
		}
		
		/// <summary>
		/// Takes the path on each call. It is independent of the path set through
		/// SetConfigFileSearchPath, since the wrapper stores neither.
		/// </summary>
		public virtual int SaveClientSettings(string strConfigPath) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SaveClientSettings", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SaveClientSettings(strConfigPath);
			return r;
		}
		
		/// <summary>
		/// The axis setters forward a (dAxis, value) pair unchanged. Their matching getters come
		/// later in the class, after AbortExecution.
		/// </summary>
		public virtual int SetAxisAcceleration(short dAxis , double fAcceleration) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetAxisAcceleration", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetAxisAcceleration(dAxis, fAcceleration);
			return r;
		}
		
		public virtual int SetAxisJerk(short dAxis , double fJerk) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetAxisJerk", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetAxisJerk(dAxis, fJerk);
			return r;
		}
		
		/// <summary>
		/// Only the two soft limits can be set, while GetAxisLimits returns four values, soft and
		/// hard. Hard limits therefore cannot be written through this class.
		/// </summary>
		public virtual int SetAxisLimits(short dAxis , double fLowerSoftLimit , double fUpperSoftLimit) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetAxisLimits", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetAxisLimits(dAxis, fLowerSoftLimit, fUpperSoftLimit);
			return r;
		}
		
		public virtual int SetAxisResolution(short dAxis , double fResolution) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetAxisResolution", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetAxisResolution(dAxis, fResolution);
			return r;
		}
		
		public virtual int SetAxisVelocity(short dAxis , double fVelocity) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetAxisVelocity", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetAxisVelocity(dAxis, fVelocity);
			return r;
		}
		
		/// <summary>
		/// The port value is an int, whereas GetAnalogPort and SetAnalogPort use doubles for the
		/// same uint port IDs.
		/// </summary>
		public virtual int SetIOPort(uint ulPortId , int lPortValue) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetIOPort", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetIOPort(ulPortId, lPortValue);
			return r;
		}
		
		/// <summary>
		/// The language is an int code, the same form that InitClient takes as lLanguage.
		/// </summary>
		public virtual int SetLanguage(int lLanguage) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetLanguage", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetLanguage(lLanguage);
			return r;
		}
		
		/// <summary>
		/// The level is an int, the same form that InitClient takes as lLevel.
		/// </summary>
		public virtual int SetUserLevel(int lLevel) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetUserLevel", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetUserLevel(lLevel);
			return r;
		}
		
		/// <summary>
		/// This forwards to the control's own ShowDialog with a dialog ID and a show flag and
		/// returns its int. It is unrelated to the Windows Forms Form.ShowDialog.
		/// </summary>
		public virtual int ShowDialog(int lDialogId , int lShow) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("ShowDialog", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.ShowDialog(lDialogId, lShow);
			return r;
		}
		
		public virtual int SuspendExecution() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SuspendExecution", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SuspendExecution();
			return r;
		}
		
		public virtual int SuspendFaultMonitoring() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SuspendFaultMonitoring", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SuspendFaultMonitoring();
			return r;
		}
		
		/// <summary>
		/// SuspendMonitoring pairs with ResumeMonitoring above. Between the two calls, the wrapper
		/// itself still forwards every call normally.
		/// </summary>
		public virtual int SuspendMonitoring() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SuspendMonitoring", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SuspendMonitoring();
			return r;
		}
		
		/// <summary>
		/// TimeToWait takes a double, while WaitExecutionFinished takes an int timeout. A
		/// fractional value such as 12.5 fits the first, but the caller must round or truncate it
		/// before passing it to the second.
		/// </summary>
		public virtual int TimeToWait(double fTime_ms) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("TimeToWait", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.TimeToWait(fTime_ms);
			return r;
		}
		
		/// <summary>
		/// The wrapper adds no timeout handling of its own. The timeout is forwarded, and the int
		/// result is returned unchanged.
		/// </summary>
		public virtual int WaitExecutionFinished(int lTimeout_ms) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("WaitExecutionFinished", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.WaitExecutionFinished(lTimeout_ms);
			return r;
		}
		
		/// <summary>
		/// The ID is a uint. This class has no getter for it, and the TransactionFinished event is
		/// the only other transaction-related member here.
		/// </summary>
		public virtual int SetTransactionId(uint ulTransactionId) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetTransactionId", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetTransactionId(ulTransactionId);
			return r;
		}
		
		/// <summary>
		/// Only X and Y are taken. The related mode flag is set separately through
		/// SetStepmodeState.
		/// </summary>
		public virtual int MoveStepAbsolute(double fX , double fY) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveStepAbsolute", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveStepAbsolute(fX, fY);
			return r;
		}
		
		public virtual int SetStepmodeState(short dEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetStepmodeState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetStepmodeState(dEnabled);
			return r;
		}
		
		public virtual int GetStepmodeState(ref short pdEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetStepmodeState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetStepmodeState(ref pdEnabled);
			return r;
		}
		
		/// <summary>
		/// Reads the general trajectory velocity, which is separate from the pen-up and pen-down
		/// velocities above.
		/// </summary>
		public virtual int GetTrajectoryVelocity(ref double pfVelocity) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetTrajectoryVelocity", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetTrajectoryVelocity(ref pfVelocity);
			return r;
		}
		
		public virtual int SetTrajectoryVelocity(double fVelocity) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetTrajectoryVelocity", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetTrajectoryVelocity(fVelocity);
			return r;
		}
		
		public virtual int GetContinuousVectorsState(ref short pdEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetContinuousVectorsState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetContinuousVectorsState(ref pdEnabled);
			return r;
		}
		
		public virtual int SetContinuousVectorsState(short dEnabled) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("SetContinuousVectorsState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.SetContinuousVectorsState(dEnabled);
			return r;
		}
		
		/// <summary>
		/// The connection state is a short written by the control. ConnectDevice and
		/// DisconnectDevice are the calls that act on it.
		/// </summary>
		public virtual int GetConnectionState(ref short psConnectionState) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetConnectionState", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetConnectionState(ref psConnectionState);
			return r;
		}
		
		/// <summary>
		/// The response string is written through pstrResponse. PutScriptCommand is the call that
		/// sends the command.
		/// </summary>
		public virtual int GetScriptResponse(ref string pstrResponse) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetScriptResponse", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetScriptResponse(ref pstrResponse);
			return r;
		}
		
		/// <summary>
		/// Start and stop take one axis each. No grouping across axes is done here.
		/// </summary>
		public virtual int StartAxisProcesses(short dAxis) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("StartAxisProcesses", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.StartAxisProcesses(dAxis);
			return r;
		}
		
		public virtual int StopAxisProcesses(short dAxis) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("StopAxisProcesses", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.StopAxisProcesses(dAxis);
			return r;
		}
		
		/// <summary>
		/// This is also reached through the delegate registered in the constructor. It is the only
		/// wrapper with no int result.
		/// </summary>
		public virtual void AboutBox() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.AboutBox();
		}
		
		/// <summary>
		/// Forwards with no arguments. The wrapper keeps no execution state that would need
		/// resetting afterwards.
		/// </summary>
		public virtual int AbortExecution() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("AbortExecution", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.AbortExecution();
			return r;
		}
		
		/// <summary>
		/// The update rate is in milliseconds. Changes to the monitored item are reported through
		/// the GALDELIOMotionIO_ItemValueChanged event, which arrives only if the event sink was
		/// attached.
		/// </summary>
		public virtual int AddItemToMonitor(int lItemName , int lUpdateRate_ms) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("AddItemToMonitor", AxHost.ActiveXInvokeKind.MethodInvoke);
			// With lUpdateRate_ms = 250 the request is forwarded as 250, neither clamped nor
			// converted, and the returned int carries no item data.
			int  r = ocx.AddItemToMonitor(lItemName, lUpdateRate_ms);
			return r;
		}
		
		/// <summary>
		/// Takes an error code in the same int form that GetLastError writes and
		/// GetErrorDescription reads.
		/// </summary>
		public virtual int ClearError(int lErrorCode) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("ClearError", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.ClearError(lErrorCode);
			return r;
		}
		
		/// <summary>
		/// ConnectDevice and DisconnectDevice act through the control and are separate from
		/// AxHost's own COM attachment. ocx must already be set before either one can be called.
		/// </summary>
		public virtual int ConnectDevice() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("ConnectDevice", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.ConnectDevice();
			return r;
		}
		
		public virtual int DisconnectDevice() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("DisconnectDevice", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.DisconnectDevice();
			return r;
		}
		
		/// <summary>
		/// ExitClient neither clears ocx nor detaches the sink, so wrapper methods still reach the
		/// control after it returns.
		/// </summary>
		public virtual int ExitClient() {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("ExitClient", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.ExitClient();
			return r;
		}
		
		public virtual int GetAxisAcceleration(short dAxis , ref double pfAcceleration) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetAxisAcceleration", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetAxisAcceleration(dAxis, ref pfAcceleration);
			return r;
		}
		
		public virtual int GetAxisJerk(short dAxis , ref double pfJerk) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetAxisJerk", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetAxisJerk(dAxis, ref pfJerk);
			return r;
		}
		
		/// <summary>
		/// Fills four doubles in one call: lower and upper soft limits, then lower and upper hard
		/// limits, in that order.
		/// </summary>
		public virtual int GetAxisLimits(short dAxis , ref double pfLowerSoftLimit , ref double pfUpperSoftLimit , ref double pfLowerHardLimit , ref double pfUpperHardLimit) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetAxisLimits", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetAxisLimits(dAxis, ref pfLowerSoftLimit, ref pfUpperSoftLimit, ref pfLowerHardLimit, ref pfUpperHardLimit);
			return r;
		}
		
		public virtual int GetAxisPosition(short dAxis , ref double pfPosition) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetAxisPosition", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetAxisPosition(dAxis, ref pfPosition);
			return r;
		}
		
		public virtual int GetAxisResolution(short dAxis , ref double pfResolution) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetAxisResolution", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetAxisResolution(dAxis, ref pfResolution);
			return r;
		}
		
		public virtual int GetAxisVelocity(short dAxis , ref double pfVelocity) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetAxisVelocity", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetAxisVelocity(dAxis, ref pfVelocity);
			return r;
		}
		
		/// <summary>
		/// Takes a sub-buffer index as an int and writes the fill size into plBufferFillSize.
		/// </summary>
		public virtual int GetBufferFillSize(int lSubBuffer , ref int plBufferFillSize) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetBufferFillSize", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetBufferFillSize(lSubBuffer, ref plBufferFillSize);
			return r;
		}
		
		/// <summary>
		/// The description is written as a string for the given code. The code itself is not
		/// validated here.
		/// </summary>
		public virtual int GetErrorDescription(int lErrorCode , ref string pstrDescription) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetErrorDescription", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetErrorDescription(lErrorCode, ref pstrDescription);
			return r;
		}
		
		public virtual int GetIOPort(uint ulPortId , ref int plPortValue) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetIOPort", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetIOPort(ulPortId, ref plPortValue);
			return r;
		}
		
		public virtual int GetLanguage(ref int plLanguage) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetLanguage", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetLanguage(ref plLanguage);
			return r;
		}
		
		public virtual int GetLastError(ref int plErrorCode) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetLastError", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetLastError(ref plErrorCode);
			return r;
		}
		
		public virtual int GetUserLevel(ref int plLevel) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetUserLevel", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetUserLevel(ref plLevel);
			return r;
		}
		
		/// <summary>
		/// lSubVersion selects which version string the control writes into pstrVersion.
		/// </summary>
		public virtual int GetVersion(int lSubVersion , ref string pstrVersion) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("GetVersion", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.GetVersion(lSubVersion, ref pstrVersion);
			return r;
		}
		
		/// <summary>
		/// Forwards five arguments in order. lpParam is passed by ref, so the control can change
		/// the caller's variable. lLanguage and lLevel are ints like those passed to SetLanguage
		/// and SetUserLevel.
		/// </summary>
		public virtual int InitClient(int lModuleId , int lLanguage , int lLevel , string strConfigPath , ref int lpParam) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("InitClient", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.InitClient(lModuleId, lLanguage, lLevel, strConfigPath, ref lpParam);
			return r;
		}
		
		/// <summary>
		/// Loads from the path given on this call. The wrapper keeps no record of which file was
		/// loaded.
		/// </summary>
		public virtual int LoadClientSettings(string strConfigPath) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("LoadClientSettings", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.LoadClientSettings(strConfigPath);
			return r;
		}
		
		/// <summary>
		/// Takes six coordinates: X, Y, Z, Z1, Z2 and Z3. Move6DAbsolute(10, 0, 0, 0, 0, 0) and
		/// Move6DRelative(10, 0, 0, 0, 0, 0) differ only in which COM method receives the same
		/// values.
		/// </summary>
		public virtual int Move6DAbsolute(double fX , double fY , double fZ , double fZ1 , double fZ2 , double fZ3) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("Move6DAbsolute", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.Move6DAbsolute(fX, fY, fZ, fZ1, fZ2, fZ3);
			return r;
		}
		
		public virtual int Move6DRelative(double fX , double fY , double fZ , double fZ1 , double fZ2 , double fZ3) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("Move6DRelative", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.Move6DRelative(fX, fY, fZ, fZ1, fZ2, fZ3);
			return r;
		}
		
		/// <summary>
		/// The arc end point comes first, then fRad. The absolute and relative forms share this
		/// signature, so a mix-up between them is not caught.
		/// </summary>
		public virtual int MoveArcAbsolute(double fX , double fY , double fRad) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveArcAbsolute", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveArcAbsolute(fX, fY, fRad);
			return r;
		}
		
		public virtual int MoveArcRelative(double fX , double fY , double fRad) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveArcRelative", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveArcRelative(fX, fY, fRad);
			return r;
		}
		
		/// <summary>
		/// The target is named fZ for any axis selected by dAxis. The wrapper does not tie it to a
		/// particular axis.
		/// </summary>
		public virtual int MoveAxisAbsolute(short dAxis , double fZ) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveAxisAbsolute", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveAxisAbsolute(dAxis, fZ);
			return r;
		}
		
		public virtual int MoveAxisRelative(short dAxis , double fZ) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveAxisRelative", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveAxisRelative(dAxis, fZ);
			return r;
		}
		
		/// <summary>
		/// Takes only the axis. No position argument is involved.
		/// </summary>
		public virtual int MoveAxisToReference(short dAxis) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveAxisToReference", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveAxisToReference(dAxis);
			return r;
		}
		
		/// <summary>
		/// Moves in X and Y only. Move6DAbsolute is the form that also carries Z and the extra
		/// axes.
		/// </summary>
		public virtual int MoveLineAbsolute(double fX , double fY) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveLineAbsolute", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveLineAbsolute(fX, fY);
			return r;
		}
		
		public virtual int MoveLineRelative(double fX , double fY) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveLineRelative", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveLineRelative(fX, fY);
			return r;
		}
		
		/// <summary>
		/// lMeasureType is forwarded as an int without interpretation.
		/// </summary>
		public virtual int MoveMeasureAxisMotionRange(short dAxis , int lMeasureType) {
			if ((ocx == null))
				throw new AxHost.InvalidActiveXStateException("MoveMeasureAxisMotionRange", AxHost.ActiveXInvokeKind.MethodInvoke);
			int  r = ocx.MoveMeasureAxisMotionRange(dAxis, lMeasureType);
			return r;
		}
		
		/// <summary>
		/// The multicaster is created before the cookie, so eventMulticaster can hold an object
		/// even when the cookie constructor fails and cookie stays null.
		/// </summary>
		protected override void CreateSink() {
			try {
				eventMulticaster = new AxGALDELIOMotionIOEventMulticaster(this); 
				// The cookie ties the multicaster to the component's _DLPKFMotionIOEvents
				// connection point. If this constructor throws, the exception is swallowed, cookie
				// stays null and none of the GALDELIOMotionIO_* events below are ever raised.
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(_DLPKFMotionIOEvents));
			}
			catch (Exception) {
			}
		}
		
		/// <summary>
		/// If CreateSink never set cookie, calling Disconnect on a null reference throws, and the
		/// catch absorbs that along with any failure from Disconnect itself. cookie is not cleared
		/// afterwards and still refers to the disconnected cookie.
		/// </summary>
		protected override void DetachSink() {
			try {
				cookie.Disconnect();
			}
			catch (Exception) {
			}
		}
		
		/// <summary>
		/// GetOcx returns the hosted COM object. The explicit cast throws InvalidCastException if
		/// the object lacks the _DLPKFMotionIO interface. The empty catch then leaves ocx null, and
		/// every wrapper method reports that state through InvalidActiveXStateException.
		/// </summary>
		protected override void AttachInterfaces() {
			try {
				ocx = (SyviZo._DLPKFMotionIO) GetOcx();
			}
			catch (Exception) {
			}
		}
		
		/// <summary>
		/// Raised by the multicaster through RaiseOnGALDELIOMotionIO_EventTriggered. The
		/// DefaultEvent attribute names this event, so the designer offers it first.
		/// </summary>
		public event _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEventHandler GALDELIOMotionIO_EventTriggered;
		
		/// <summary>
		/// Subscribers run synchronously on the calling thread, with sender and e passed through
		/// unchanged. When there are no subscribers, the event is dropped.
		/// </summary>
		internal void RaiseOnGALDELIOMotionIO_EventTriggered(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEvent e) {
			if (GALDELIOMotionIO_EventTriggered != null) GALDELIOMotionIO_EventTriggered(sender, e);
		}
		
		/// <summary>
		/// Nothing in this class links this event to SetTransactionId. Any matching of IDs has to
		/// be done by the handler from the event arguments.
		/// </summary>
		public event _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEventHandler GALDELIOMotionIO_TransactionFinished;
		
		/// <summary>
		/// Follows the same pattern as the other RaiseOn* methods: a null check, then a synchronous
		/// invoke with the original arguments.
		/// </summary>
		internal void RaiseOnGALDELIOMotionIO_TransactionFinished(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEvent e) {
			if (GALDELIOMotionIO_TransactionFinished != null) GALDELIOMotionIO_TransactionFinished(sender, e);
		}
		
		/// <summary>
		/// Delivers changes for items registered through AddItemToMonitor, provided the sink was
		/// connected.
		/// </summary>
		public event _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEventHandler GALDELIOMotionIO_ItemValueChanged;
		
		/// <summary>
		/// Like the other raise methods, this drops the event when nothing is subscribed. No
		/// queuing or replay takes place.
		/// </summary>
		internal void RaiseOnGALDELIOMotionIO_ItemValueChanged(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_ItemValueChangedEvent e) {
			if (GALDELIOMotionIO_ItemValueChanged != null) GALDELIOMotionIO_ItemValueChanged(sender, e);
		}
		
		/// <summary>
		/// PositionChanging and PositionChanged are separate events with separate handler types, so
		/// subscribing to one does not deliver the other.
		/// </summary>
		public event _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEventHandler GALDELIOMotionIO_PositionChanging;
		
		/// <summary>
		/// Passes e through unchanged. Any handler that reads its fields reads them from the object
		/// supplied by the caller.
		/// </summary>
		internal void RaiseOnGALDELIOMotionIO_PositionChanging(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangingEvent e) {
			if (GALDELIOMotionIO_PositionChanging != null) GALDELIOMotionIO_PositionChanging(sender, e);
		}
		
		public event _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEventHandler GALDELIOMotionIO_PositionChanged;
		
		/// <summary>
		/// Same null-check-then-invoke pattern as PositionChanging above, with its own argument
		/// type.
		/// </summary>
		internal void RaiseOnGALDELIOMotionIO_PositionChanged(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEvent e) {
			if (GALDELIOMotionIO_PositionChanged != null) GALDELIOMotionIO_PositionChanged(sender, e);
		}
		
		/// <summary>
		/// This is the only event whose name matches the InlineProcessControl setters above.
		/// </summary>
		public event _DLPKFMotionIOEvents_GALDELIOMotionIO_InlineProcessControlFinishedEventHandler GALDELIOMotionIO_InlineProcessControlFinished;
		
		/// <summary>
		/// Invokes subscribers synchronously. A handler that throws lets the exception propagate
		/// out to whoever called this method.
		/// </summary>
		internal void RaiseOnGALDELIOMotionIO_InlineProcessControlFinished(object sender, _DLPKFMotionIOEvents_GALDELIOMotionIO_InlineProcessControlFinishedEvent e) {
			if (GALDELIOMotionIO_InlineProcessControlFinished != null) GALDELIOMotionIO_InlineProcessControlFinished(sender, e);
		}
		
	}
}
