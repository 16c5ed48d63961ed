using System;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Machines.Pritalio.Machine;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Auxiliaries;

namespace GALDELIO.Machines.Pritalio.Com
{
	/// <summary>
	/// interface definition of the IDispatch-interface, which is to be derived from our class to make
	/// it compatible to any literal c-interface (well -- it is the c++ world, we want to tie together),
	/// so Galdelio.Com.Machines.Pritalio (the driver we hold) might be called from ActiveX etc. to control e.g. other software
	///
	/// This interface is a wrapper, which is the communicating interface to the software from "the outside" the main-program.
	/// ONLY DEFINE COMMUNICATING METHODS HERE!
	/// </summary>
	//-----------------------------------------------------------------------------------------------------------------------
	// if one of these family has used properly inside a DLL -- here Pritalio.dll, any other DLL should be able to access this
	// one without any further configuration.
	//-----------------------------------------------------------------------------------------------------------------------
	[ComVisible(true)]
	[Guid("6FDDE1E7-D763-4342-AD02-7A0A353A6EB8")]
	public interface IPritalioCom
	{
		//----------------------------------------------------------------------------
		/// <summary>
		/// A special va-function to return the Atlantic2 machine-object itself
		/// It is NOT COM visible, because it returns a plain c# object.
		/// </summary>
		/// <remarks>
		/// ...so c# software is able to get the object itself and manipulate it by any means.  
		/// </remarks>
		/// <param name="thePritalio">the machine-object</param>
		//----------------------------------------------------------------------------
		[ComVisible(false)]
		Result GetPritalioObject(out PritalioController thePritalio);

		//----------------------------------------------------------------------------
		/// <summary>
		/// convert a result-code to a public-visible message-text
		/// </summary>
		/// <param name="theResult">enum element of operation-result</param>
		/// <param name="theMessage">returned message-text</param>
		//----------------------------------------------------------------------------
		Result ResultToString(Result theResult, out String theMessage);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Creates the pritalio instance.
		/// described at a public method
		/// </summary>
		/// <param name="theType">The pritalio instrument type.</param>
		//----------------------------------------------------------------------------
		Result CreatePritalioObject(PritalioTypes theType);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Startups the pritalio instance.
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result Startup();

		//============================================================================
		//============================================================================

		//----------------------------------------------------------------------------
		/// <summary>
		/// Setups the motion IO configuration.
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result SetMotionIOConfig();

		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the pritalio type.
		/// described at a public method
		/// </summary>
		/// <param name="theType">Type of the instrument.</param>
		//----------------------------------------------------------------------------
		Result GetType(out PritalioTypes theType);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves to absolute position in x-y-plane with default jump speed.
		/// described at a public method
		/// </summary>
		/// <remarks>
		/// Shorthand function to make a jump with default jump speed settings and to manage the call
		/// to move to a specified x-y-position.
		/// 
		/// In its current implementation, this method does not load the default speed, but asks the
		/// machine for it, which also fixes all the current settings to be the later one. The
		/// restriction is, to know the related jump-speed in the assumed default-world.
		/// 
		/// Another restriction is about the x-parameter: which is the physical minimum: should be 0.01 mm.
		/// If not of this amount, an execution-result about physical layer may occur.
		/// </remarks>
		/// <param name="theX">X-coordinate to move to in mm.</param>
		/// <param name="theY">Y-coordinate to move to in mm.</param>
		//----------------------------------------------------------------------------
		Result MoveAbs(Double theX, Double theY);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves to a relative position in x-y-plane with default jump speed.
		/// described at a public method
		/// </summary>
		/// <remarks>
		/// sees also MoveAbs
		/// </remarks>
		/// <param name="theX">X-position in mm to move relatively to the current x-position.</param>
		/// <param name="theY">Y-position in mm to move relatively to the current y-position.</param>
		//----------------------------------------------------------------------------
		Result MoveRel(Double theX, Double theY);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves to an absolute position on the z-axis with default jump speed.
		/// described at a public method
		/// </summary>
		/// <remarks>
		/// For this function is also true to use a default jump speed and the machine's last speed setting.
		/// The restriction is, to know the related jump-speed in the assumed default-world.
		/// 
		/// 
		/// </remarks>
		/// <param name="theZ">Z-coordinate to move to in mm.</param>
		//----------------------------------------------------------------------------
		Result MoveAbsZ(Double theZ);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves to a relative position in the z-axis with default jump speed.
		/// described at a public method
		/// </summary>
		/// <remarks>
		/// sees also MoveAbsZ
		/// </remarks>
		/// <param name="theZ">Z-coordinate to move to in mm.</param>
		//----------------------------------------------------------------------------
		Result MoveRelZ(Double theZ);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Shows the pritalio camera settings.
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result ShowSettings();

		//----------------------------------------------------------------------------
		/// <summary>
		/// Saves the pritalio camera settings.
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result SaveSettings();

		//============================================================================
		//============================================================================

		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the pen state.
		/// described at a public method
		/// </summary>
		/// <param name="theState">returned pen state</param>
		//----------------------------------------------------------------------------
		Result GetPenState(ref Int16 theState);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the pen state.
		/// described at a public method
		/// </summary>
		/// <param name="theState">State of the pen.</param>
		//----------------------------------------------------------------------------
		Result SetPenState(Int16 theState);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the spindelmotor speed.
		/// described at a public method
		/// </summary>
		/// <param name="theRPM">the rpm for the spindel motor that do not be exceeded.</param>
		//----------------------------------------------------------------------------
		Result SetSpindelMotor(Int64 theRPM);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the current position.
		/// described at a public method
		/// </summary>
		/// <param name="theX">The x position in mm.</param>
		/// <param name="theY">The y position in mm.</param>
		/// <param name="theZ">The z position in mm.</param>
		//----------------------------------------------------------------------------
		Result GetCurrentPosition(ref Double theX, ref Double theY, ref Double theZ);

		//============================================================================
		//============================================================================

		//----------------------------------------------------------------------------
		/// <summary>
		/// Inits the client-API. It must be called before fist usage of the API.
		/// In some overload of this method also some configuration settings are done.
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result InitClient();

		//----------------------------------------------------------------------------
		/// <summary>
		/// Connects the pritalio device.
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result ConnectDevice();

		//----------------------------------------------------------------------------
		/// <summary>
		/// Disconnects the pritalio device.
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result DisconnectDevice();

		//----------------------------------------------------------------------------
		/// <summary>
		/// Closes all connections of the client and POST Open in ProcessScript. Must be called
		/// after last interaction with the client-API.
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result ExitClient();

		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the pen parameters. The pen hub is limited to the pen height parameter in SetSoftFrame, too.
		/// described at a public method
		/// </summary>
		/// <param name="theHub_mm">The pen hub in mm.</param>
		/// <param name="theSpeed_mm_s">The pen speed in mm/s</param>
		//----------------------------------------------------------------------------
		Result SetPenParams(Double theHub_mm, Double theSpeed_mm_s);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Mills a line.
		/// described at a public method
		/// </summary>
		/// <param name="theXStart">The x position in mm of line starting point.</param>
		/// <param name="theYStart">The y position in mm of line starting point.</param>
		/// <param name="theXEnd">The x position in mm of line end point.</param>
		/// <param name="theYEnd">The y position in mm of line end end point.</param>
		//----------------------------------------------------------------------------
		Result MillLine(Double theXStart, Double theYStart, Double theXEnd, Double theYEnd);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the soft frame range in z-direction where the pritalio is allowed to operate.
		/// described at a public method
		/// </summary>
		/// <param name="theXmin_mm">The x min position in mm.</param>
		/// <param name="theXMax_mm">The x max position in mm.</param>
		/// <param name="theYMin_mm">The y min position in mm.</param>
		/// <param name="theYMax_mm">The y max position in mm.</param>
		/// <param name="theZMin_mm">The z min position in mm.</param>
		/// <param name="theZMax_mm">The z max position in mm.</param>
		//----------------------------------------------------------------------------
		Result SetSoftFrame(Double theXmin_mm, Double theXMax_mm, Double theYMin_mm, Double theYMax_mm, Double theZMin_mm, Double theZMax_mm);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Enables the use of mill scripts specified in the laserog syntax.
		/// Especially useful for the demo mode.
		/// The maximum string length is 2400 chars (8*300).
		/// 
		/// @note Some commands are explicitly disallowed for execution via script. Calibration commands may only
		/// be processed on the machine control PC.
		/// 
		/// In particular the following commands are disallowed:
		/// 
		/// VF_PROCESS_ALL
		/// VH_CALIBRATE
		/// VH_RESET
		/// TP_REFERENCE
		/// TP_PROOF
		/// ZP_REFERENCE
		/// ZP_REFERENCE_FULL
		/// ZP_PROOF_EMERGANCY_UP
		/// ZP_PROOF_FULL
		/// ZP_PROOF_PROBE
		/// SC_PROCESS_ALL
		/// SC_START_CALIBRATION
		/// SC_STOP_CALIBRATION
		/// </summary>
		/// <param name="theCommand">String with command sequence in mill syntax.</param>
		//----------------------------------------------------------------------------
		Result PutScriptCommand(String theCommand);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves to home position.
		/// described at a public method
		/// </summary>
		/// <remarks>
		/// (Jump speed is used for movement.)
		/// </remarks>
		//----------------------------------------------------------------------------
		Result MoveToHomePos();

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves to pause position.
		/// described at a public method
		/// </summary>
		/// <remarks>
		/// (Jump speed is used for movement.)
		/// </remarks>
		//----------------------------------------------------------------------------
		Result MoveToPausePos();

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves in arc mode to an absolute position in the x-y-plane.
		/// described at a public method
		/// </summary>
		/// <param name="theX">X-position in mm.</param>
		/// <param name="theY">Y-position in mm.</param>
		/// <param name="theAngle_rad">Sweep angle im rad.</param>
		//----------------------------------------------------------------------------
		Result MoveArcAbsolute(Double theX, Double theY, Double theAngle_rad);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves in arc mode to a relative  position in the x-y-plane.
		/// described at a public method
		/// </summary>
		/// <param name="theX">X-position in mm.</param>
		/// <param name="theY">Y-position in mm.</param>
		/// <param name="theAngle_rad">Sweep angle im rad.</param>
		//----------------------------------------------------------------------------
		Result MoveArcRelative(Double theX, Double theY, Double theAngle_rad);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets a transaction
		/// described at a public method
		/// </summary>
		/// <param name="theTransactionId">The ID of the transaction.</param>
		//----------------------------------------------------------------------------
		Result SetTransactionId(UInt32 theTransactionId);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the vacuum time.
		/// described at a public method
		/// </summary>
		/// <param name="theCurrentValue">current lapse time in milliseconds</param>
		/// <param name="theMaxVacuumTime">max vacuum time</param>
		//----------------------------------------------------------------------------
		Result GetVacuumTime(ref Double theCurrentValue, ref Double theMaxVacuumTime);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the max vacuum time.
		/// described at a public method
		/// </summary>
		/// <param name="theCurrentValue">time lapsed after vacuum action has started</param>
		/// <param name="theMaxVacuumTime">max vacuum time</param>
		//----------------------------------------------------------------------------
		Result SetVacuumTime(Int32 theCurrentValue, Int32 theMaxVacuumTime);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the machine operating time. That' is the total duration that
		/// the motors have been switched on (Accumulated).
		/// described at a public method
		/// </summary>
		/// <param name="theHours_h">the hours</param>
		/// <param name="theMinutes_min">the minutes</param>
		/// <param name="theSeconds_sec">the sec</param>
		//----------------------------------------------------------------------------
		Result GetMachineOperatingTime(ref UInt32 theHours_h, ref UInt32 theMinutes_min, ref UInt32 theSeconds_sec);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Tries the clamp action.
		/// described at a public method
		/// </summary>
		/// <param name="theWantedState">State of the wanted.</param>
		//----------------------------------------------------------------------------
		Result TryClampAction(ToolClampState theWantedState);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the clamp state.
		/// described at a public method
		/// </summary>
		/// <param name="theState">State of the wanted clamp.</param>
		//----------------------------------------------------------------------------
		Result SetClampState(ToolClampState theState);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Moves an axis to its reference position.
		/// described at a public method
		/// </summary>
		/// <param name="theAxis">The axis.</param>
		/// <remarks>the actual behaviour: the axis runs in direction off, with additinal restraint offset to the
		/// cpu's reference hole - the cpu seeks itself a little more distance towards its internal zero point.
		/// Or - more practical understandable: the head is lifted about 1mm after each reference run - there is no
		/// misleading hardcoded 1am from the cpu about any head-up. Same will work in -x and -y axis - there is a
		/// hardcoded 1mm lifting in InternalIssueCommandReferenceX/Y</remarks>
		//----------------------------------------------------------------------------
		Result MoveAxisToReference(Axis theAxis);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets a version string. It is depending on a Sub version inserted as parameter.
		/// The sub version defines the parts which are contained in inside version string.
		/// described at a public method
		/// </summary>
		/// <param name="theSubVersion">The requested sub version.</param>
		/// <param name="theVersion">The version itself as string.</param>
		//----------------------------------------------------------------------------
		Result GetVersion(SubVersion theSubVersion, ref String theVersion);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the buffer fill grad in percent. Inse
		/// described at a public method
		/// </summary>
		/// <param name="theBufferSpecification">The buffer specification.
		/// two possibilities:
		/// 0 =  the number of items in buffer.
		/// 1 = the total device running time in ms bnf the fill grad in percentage.
		/// </param>
		/// <param name="theFillSize">Size of the fill.</param>
		//----------------------------------------------------------------------------
		Result GetBufferFillSize(Int32 theBufferSpecification, ref Int32 theFillSize);

		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the height of the pen in pen-up state.
		/// described at a public method
		/// </summary>
		/// <param name="theHeight_mm">The pen height in mm.</param>
		//----------------------------------------------------------------------------
		Result SetPenUpHeight(Double theHeight_mm);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// waits until the Connection client has finished the ScriptCommand execution. After sending the
		/// command, we wait for the first answer text (after completion) which can then be
		/// retrieved with getScriptResponseString().
		/// described at a public method
		/// </summary>
		/// <param name="theTimeout_ms">The timeout to wait till execution is finished.</param>
		//----------------------------------------------------------------------------
		Result WaitExecutionFinished(Int32 theTimeout_ms);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the version string from MotionIO.dll.
		/// described at a public method
		/// </summary>
		/// <param name="theSubVersion">The requested sub version.</param>
		/// <param name="theVersion">The version itself as string.</param>
		//----------------------------------------------------------------------------
		Result GetVersionFromMotionIO(Int32 theSubVersion, ref String theVersion);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the time to wait after processing for better signal stabilization.
		/// described at a public method
		/// </summary>
		/// <param name="theTimeToWait_ms">The time to wait in ms.</param>
		//----------------------------------------------------------------------------
		Result SetTimeToWait(Double theTimeToWait_ms);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the state of the command filter. If the command filter is switched on each jump
		/// command will be omitted because this commands are not necessary for the user.
		/// described at a public method
		/// </summary>
		/// <param name="theState">the current command filter state.</param>
		//----------------------------------------------------------------------------
		Result GetCommandFilterState(ref Int16 theState);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the command filter  state (default switch on).
		/// If the command filter is switched on each jump command will be omitted because this commands are
		/// not necessary for the user. Switch off the command filter can be important if program
		/// information in the user language are needed while processing.
		/// described at a public method
		/// </summary>
		/// <param name="theState">the new state of the command filter. 0 = Active, else = inactive.</param>
		//----------------------------------------------------------------------------
		Result SetCommandFilterState(Int16 theState);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the io port.
		/// described at a public method
		/// </summary>
		/// <param name="thePortId">The port: Digital ports: 0, 1, Input Ports: 4, 5.</param>
		/// <param name="thePortValue">The port value.</param>
		//----------------------------------------------------------------------------
		Result SetIOPort(UInt32 thePortId, Int32 thePortValue);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the state of the io port.
		/// described at a public method
		/// </summary>
		/// <remarks>
		/// sets also some release event (by polling to each state for each port, three "parallel" ports)
		/// </remarks>
		/// <param name="thePortId">The port: Digital ports: 0, 1, Input Ports: 4, 5.</param>
		/// <param name="thePortValue">The port value.</param>
		//----------------------------------------------------------------------------
		Result GetIOPort(UInt32 thePortId, ref Int32 thePortValue);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Starts the axis movement to origin position and from there to its reference switch.
		/// described at a public method
		/// </summary>
		/// <para>
		/// 0 = no axis
		/// </para>
		/// <para>
		/// 1 = x-axis
		/// </para>
		/// <para>
		/// 2 = y-axis
		/// </para>
		/// <para>
		/// 4 = z-axis
		/// </para>
		/// <para>
		/// Combinations are also allowed.
		/// </para>
		/// <param name="theAxis">The axis.</param>
		//----------------------------------------------------------------------------
		Result StartAxisProcesses(Int16 theAxis);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Sets the vacuum status. Switches vacuum ON or OFF (or SOFT_OFF?).
		/// described at a public method
		/// </summary>
		/// <param name="theWantedState">State of the vacuum exhaust.</param>
		/// <remarks>a soft switch off means, it is forced to run switch off until the
		/// now actual vacuum is sinking (about 4sec)</remarks>
		//----------------------------------------------------------------------------
		Result SetVacuumStatus(ExhaustState theWantedState);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets the vacuum status.
		/// described at a public method
		/// If this method is not available it must be implemented by calling GetVacuumTime();
		/// and evaluating the result
		/// </summary>
		/// <param name="theState">State of the vacuum exhaust.</param>
		//----------------------------------------------------------------------------
		Result GetVacuumStatus(ref ExhaustState theState);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Reset an error of one of the axis.
		/// described at a public method
		/// </summary>
		/// <param name="thErrorCode">The error number. Defined in MotionIOMessages.h</param>
		//----------------------------------------------------------------------------
		Result ClearError(Int32 thErrorCode);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Control the soft frame for test puposes.
		/// Primarily used with a oscilloscope while trying to find irritations
		/// on the axis.
		/// described at a public method
		/// </summary>
		/// <param name="theAxis">The axis.
		/// </param>
		/// <param name="theIsOff">The soft frame state. (Off/On)
		/// 0 = activate
		/// 1 = deactivate
		/// </param>
		//----------------------------------------------------------------------------
		Result ControlSoftFrame(Int16 theAxis, Int16 theIsOff);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Gets error description.
		/// described at a public method
		/// </summary>
		/// <param name="theErrorCode">The error code.</param>
		/// <param name="theDescription">The description.</param>
		//----------------------------------------------------------------------------
		Result GetErrorDescription(Int32 theErrorCode, ref String theDescription);
		
		//----------------------------------------------------------------------------
		/// <summary>
		/// Commands the processing to abort immediately, even during waiting for execution
		/// as "WaitExecutionFinished"
		/// described at a public method
		/// </summary>
		//----------------------------------------------------------------------------
		Result AbortExecution();

		//------------------------------------------------------------------------
		/// <summary>
		///
		/// described at a public method
		/// </summary>
		/// <param name="theState">the connection state</param>
		//------------------------------------------------------------------------
		Result GetConnectionState(ref Int16 theState);

		//------------------------------------------------------------------------
		/// <summary>
		///
		/// described at a public method
		/// </summary>
		/// <param name="theString">The string.</param>
		//------------------------------------------------------------------------
		Result GetScriptResponse(ref String theString);

		//------------------------------------------------------------------------
		/// <summary>
		/// sets the status light color on the front cover (green & red lamp is inside to be lit)
		/// </summary>
		/// <param name="theColor">the color to set the light bar to</param>
		//------------------------------------------------------------------------
		Result SetStatusLightColor(StatusLightColor theColor);

		//------------------------------------------------------------------------
		/// <summary>
		/// described at a public method
		/// </summary>
		/// <seealso cref="SetStatusLightColor"/>
		//------------------------------------------------------------------------
		Result GetStatusLightColor(ref StatusLightColor theColor);

		//-----------------------------------------------------------------
		/// <summary>
		/// Do all actions to get the machine in a safe state before switching off.
		/// Move everything to origin, stop m otors and switch off v acuum
		/// described at a public method
		/// </summary>
		///
		//-----------------------------------------------------------------
		Result EnterSafeStateForSwitchingOff();

		//------------------------------------------------------------------------
		/// <summary>
		/// Sets the processing mode (normal/latency/statistics).
		/// </summary>
		/// <param name="theMode">The mode for data processing</param>
		/// <remarks>
		/// We set the execution method for commands from main program to the execution object. This might be normal as
		/// we know it from edited PCB files, but also latency or statistics mode for first (LM attached to the cover) and
		/// second level (full machine) knr testing.
		/// </remarks>
		//------------------------------------------------------------------------
		Result SetProcessingMode(ProcessingMode theMode);

		/// <summary>
		/// Like the other getters, this one takes the mode by ref and hands the current mode back
		/// through it.
		/// </summary>
		Result GetProcessingMode(ref ProcessingMode theMode);

		/// <summary>
		/// All positions here are given in millimetres, and the X, Y, Z order matches
		/// GetCurrentPosition.
		/// </summary>
		Result GetHomePosition(ref Double theX_mm, ref Double theY_mm, ref Double theZ_mm);
		Result SetHomePosition(Double theX_mm, Double theY_mm, Double theZ_mm);
		Result GetPausePosition(ref Double theX_mm, ref Double theY_mm, ref Double theZ_mm);
		Result SetPausePosition(Double theX_mm, Double theY_mm, Double theZ_mm);
		Result SetInitString(String theInitString);
		Result GetInitString(ref String theInitString);
		/// <summary>
		/// Jump speeds are given in mm/s and rotation in rpm. The Set counterpart takes the same
		/// three values in the same order.
		/// </summary>
		Result GetSpeedAndMaxRotation(ref Double theJumpSpeedXY_mm_s, ref Double theJumpSpeedZ_mm_s, ref Int64 theRotation_rpm);
		Result SetSpeedAndMaxRotation(Double theJumpSpeedXY_mm_s, Double theJumpSpeedZ_mm_s, Int64 theRotation_rpm);
		Result GetConnectionString(ref String theConnectionString);
		/// <summary>
		/// The meaning of the port ID depends on the connection type that is passed with it.
		/// </summary>
		Result SetConnection(ConnectionType theConnectonType, Int32 theConnectionPortID);
		Result GetCurrentConnectionType(ref ConnectionType theConnectionType);
		Result GetAxisResolution(ref Double theX_mm, ref Double theY_mm, ref Double theZ_mm);
		Result SetAxisResolution(Double theX_mm, Double theY_mm, Double theZ_mm);
		/// <summary>
		/// The four times are in milliseconds. The drilling times below follow the same four-slot
		/// layout.
		/// </summary>
		Result GetMillingTimes(ref Double theTm1_ms, ref Double theTm2_ms, ref Double theTm3_ms, ref Double theTm4_ms);
		Result SetMillingTimes(Double theTm1_ms, Double theTm2_ms, Double theTm3_ms, Double theTm4_ms);
		Result GetDrillingTimes(ref Double theTd1_ms, ref Double theTd2_ms, ref Double theTd3_ms, ref Double theTd4_ms);
		Result SetDrillingTimes(Double theTd1_ms, Double theTd2_ms, Double theTd3_ms, Double theTd4_ms);
		Result GetTrajectoryVelocity(ref Double theVelocity_mm_s);
		Result SetTrajectoryVelocity(Double theVelocity_mm_s);

		/// <summary>
		/// Gets the velocity of the trajectory when pen is down.
		/// </summary>
		/// <param name="theVelocity_mm_s">The velocity_mm_s.</param>
		Result GetTrajectoryVelocityPenDown(ref Double theVelocity_mm_s);
		/// <summary>
		/// Sets the velocity of the trajectory when pen is down.
		/// </summary>
		/// <param name="theVelocity_mm_s">The velocity_mm_s.</param>
		Result SetTrajectoryVelocityPenDown(Double theVelocity_mm_s);

		/// <summary>
		/// Gets the velocity of the trajectory when pen is up.
		/// </summary>
		/// <param name="theVelocity_mm_s">The velocity_mm_s.</param>
		Result GetTrajectoryVelocityPenUp(ref Double theVelocity_mm_s);
		/// <summary>
		/// Sets the velocity of the trajectory when pen is up.
		/// </summary>
		/// <param name="theVelocity_mm_s">The velocity_mm_s.</param>
		Result SetTrajectoryVelocityPenUp(Double theVelocity_mm_s);

		/// <summary>
		/// Rotation here is in rpm and is stored as Int64, the same type as in SetSpindelMotor.
		/// </summary>
		Result SetDefaultDrillRotation(Int64 theDrillingRotation_rpm);
		Result GetDefaultDrillRotation(ref Int64 theDrillingRotation_rpm);

		/// <summary>
		/// Accelerations are in m/s², not mm, unlike most of the other units in this interface.
		/// </summary>
		Result SetAxisAccelerations(Double theAccelerationXY_m_s_s, Double theAccelerationZ_m_s_s);
		Result GetAxisAccelerations(ref Double theAccelerationXY_m_s_s, ref Double theAccelerationZ_m_s_s);
		/// <summary>
		/// The state comes back through a ref parameter, while the Result carries only whether the
		/// call succeeded.
		/// </summary>
		Result IsCAACorrectionSwitchedOn(ref SwitchState theCurrentState);
		Result SetCAACorrection(SwitchState theState);

		/// <param name="theKey">The key.</param>
		/// <param name="isAllowed">if set to <c>true</c> [is allowed].</param>
		Result IsCAACalibrationKeyAllowed(String theKey, ref Int32 isAllowed);
		/// <summary>
		/// Once this call succeeds the machine switches into calibration mode, and no other
		/// commands are meant to follow it.
		/// </summary>
		Result SetCAACalibrationKey(String theKey);  // when success, machine will go in calibration mode, there no other commands next to that one
       
		/// <summary>
		/// Get underlay plate thickness.
		/// </summary>
		/// <param name="theThickness_mm">The thickness_mm.</param>
        Result GetUnderlayPlateThickness(ref Double theThickness_mm);
		/// <summary>
		/// Set underlay plate thickness.
		/// </summary>
		/// <param name="theThickness_mm">The thickness_mm.</param>
		Result SetUnderlayPlateThickness(Double theThickness_mm);

		/// <summary>
		/// Material thickness is in mm, while copper thickness below is in µm. Mixing these units
		/// up changes the value by a factor of 1000.
		/// </summary>
		Result GetMaterialThickness(ref Double theThickness_mm);
		Result SetMaterialThickness(Double theThickness_mm);
		/// <summary>
		/// Flags in this interface are passed as Int32 rather than bool, which keeps the COM
		/// signature simple.
		/// </summary>
		Result GetVacuumTableMounted(ref Int32 isMounted);
		Result SetVacuumTableMounted(Int32 isMounted);
		Result GetTableHeightLevel(ref Double theHeightLevel_mm);
		Result SetTableHeightLevel(Double theHeightLevel_mm);
		Result GetFreeDriveHeight(ref Double theHeight_mm);
		// sets the height of the tool to reach to "start" rapid moves. 
		// This height is used by every command moving in xy-plane, move command with automatic up/down won't change this height.
		Result SetFreeDriveHeight(Double theHeight_mm);
		/// <summary>
		/// Hub is a Z travel distance in mm. SetPenParams and SetPenState2_5D take the same kind of
		/// value.
		/// </summary>
		Result GetCurrentToolZHub(ref Double theHub_mm);
		Result SetCurrentToolZHub(Double theHub_mm);                                  
		Result GetCopperThickness(ref Double theThickness_um);
		Result SetCopperThickness(Double theThickness_um);
		// sets the pen state and height parameters for up/down state, can be used for 2.5D use cases
		Result SetPenState2_5D(Int16 theState, Double thePenUpHeight_mm, Double thePenDownHub_mm);
		/// <summary>
		/// The speed is in mm/s. SetTrajectoryVelocityPenDown takes the same unit.
		/// </summary>
		Result SetPenDownVelocity(Double theSpeed_mm_s);

		/// <summary>
		/// Shows the machine initial SetUp dialog..
		/// </summary>
		Result ShowMachineInitialSetUpDialog();

		/// <summary>
		/// Shows the camera dialog.
		/// </summary>
		/// <param name="theDoShow">The do show.</param>
		Result ShowCameraDialog(Int32 theDoShow);

		/// <summary>
		/// Gets the soft frame.
		/// </summary>
		/// <param name="theXMin_mm">The x min_mm.</param>
		/// <param name="theXMax_mm">The x max_mm.</param>
		/// <param name="theYMin_mm">The y min_mm.</param>
		/// <param name="theYMax_mm">The y max_mm.</param>
		/// <param name="theZMin_mm">The z min_mm.</param>
		/// <param name="theZMax_mm">The z max_mm.</param>
		Result GetSoftFrame(ref double theXMin_mm, ref double theXMax_mm, ref double theYMin_mm, ref double theYMax_mm, ref double theZMin_mm, ref double theZMax_mm);

		/// <summary>
		/// The working area covers X and Y only, while the soft frame also limits Z.
		/// </summary>
		Result GetWorkingArea(ref double theXMin_mm, ref double theXMax_mm, ref double theYMin_mm, ref double theYMax_mm);
		Result SetWorkingArea(double theXMin_mm, double theXMax_mm, double theYMin_mm, double theYMax_mm);
		Result ShowServiceModeOperationsDialog();
		/// <summary>
		/// The Cover_ methods pass their states as Int32 flags, for example open or closed,
		/// controlled or not, and pressure OK or not.
		/// </summary>
		Result Cover_GetCoverState(ref Int32 theIsCoverOpen);
		Result Cover_SwitchCoverControl(Int32 theIsControlled);
		Result Cover_SwitchFastStop(Int32 theIsFastStopActive);
		Result Cover_GetPressureState(ref Int32 theIsPressureOK);

		/// <summary>
		/// Cameras the find best fiducial.
		/// </summary>
		/// <param name="theFiducialDiameter_mm">The fiducial diameter_mm.</param>
		/// <param name="theFiducialMinDiameter_mm">The fiducial min diameter_mm.</param>
		/// <param name="theFiducialMaxDiameter_mm">The fiducial max diameter_mm.</param>
		/// <param name="theNumberOfFiducials">The number of fiducials.</param>
		/// <param name="thePositionX_mm">The position X_mm.</param>
		/// <param name="thePositionY_mm">The position Y_mm.</param>
		/// <param name="theScore">The score.</param>
		Result Camera_FindBestFiducial(double theFiducialDiameter_mm, double theFiducialMinDiameter_mm, double theFiducialMaxDiameter_mm, ref int theNumberOfFiducials, ref double thePositionX_mm, ref double thePositionY_mm, ref double theScore);

		/// <summary>
		/// Gets the size of the camera image.
		/// </summary>
		/// <param name="theSizeX">The size X.</param>
		/// <param name="theSizeY">The size Y.</param>
		Result Camera_GetCameraImageSize(ref double theSizeX, ref double theSizeY);

		/// <summary>
		/// Gets the version string of camera-control.
		/// </summary>
		/// <param name="theVersion">The version.</param>
		Result Camera_GetVersion(ref String theVersion);
		/// <summary>
		/// The percentage arguments are on a 0 to 100 scale. The found flag and the position are
		/// returned through the three ref parameters at the end.
		/// </summary>
		Result Camera_SpiralSearch(double theSearchAreaLength_mm, double theStopIfCloserThan_mm, double theScoreThresholdToMoveOn_Percent, double theScoreImprovementToContinue_Percent, double theShowFiducialTime_s, int theIsAcceptanceNeeded, double theFiducialDiameterTolerance_mm, ref int theIsFiducialFound, ref double theFiducialPositionX_mm, ref double theFiducialPositionY_mm);
		/// <summary>
		/// The search distance is in mm around the current Z height.
		/// </summary>
		Result Camera_AutoFocusAroundCurrentPosition(double theSearchDistance_mm);
		/// <summary>
		/// This is a separate setting from GetTableHeightLevel, even though both values are in mm.
		/// </summary>
		Result Settings_GetVacuumTableHeight(ref double theHeight_mm);
		Result Settings_SetVacuumTableHeight(double theHeight_mm);

		/// <summary>
		/// Shows the camera dialog with parent.
		/// </summary>
		/// <param name="theParentHandle">The parent handle.</param>
		/// <param name="theDoShow">The do show.</param>
		Result ShowCameraDialogWithParent(Int32 theParentHandle, Int32 theDoShow);
		/// <summary>
		/// The Set method and the Get method below list their parameters in the same order, so
		/// values read with Get can be passed straight back to Set.
		/// </summary>
		Result Camera_SetFiducialSearchParameters(double theFiducialDiameter_mm, double theFiducialMinDiameter_mm, double theFiducialMaxDiameter_mm, int theFiducialCount, double theMinQuality_Percent, int theBiggestFittingFiducialOnly, double theTresholdFactor, double theFormFactor, int theMinContourLength_px);
		Result Camera_GetFiducialSearchParameters(ref double theFiducialDiameter_mm, ref double theFiducialMinDiameter_mm, ref double theFiducialMaxDiameter_mm, ref int theFiducialCount, ref double theMinQuality_Percent, ref int theBiggestFittingFiducialOnly, ref double theTresholdFactor, ref double theFormFactor, ref int theMinContourLength_px);
		/// <summary>
		/// This overload takes no search distance, unlike Camera_AutoFocusAroundCurrentPosition.
		/// </summary>
		Result Camera_AutoFocus();
		/// <summary>
		/// This overload also takes a parent window handle and a configuration path. The handle is
		/// passed as Int32.
		/// </summary>
		Result InitClient(Int32 theParentHandle, String theConfigPath);
		/// <summary>
		/// Dispose here returns a Result and is a plain interface member, not an IDisposable
		/// implementation.
		/// </summary>
		Result Dispose();

		/// <summary>
		/// Try to Connect all devices found on serial and parallel port.
		/// After process is done the device found can be got by calling method GetTryConnectDevicesResult()
		/// </summary>
		Result TryConnectDevices(Int32 theParentHandle, String theConfigPath, ref Int32 theNumberOfConnectedDevices);
		/// <summary>
		/// theResultNumber selects one entry from the devices counted by TryConnectDevices.
		/// </summary>
		Result GetTryConnectDevicesResult(Int32 theResultNumber, ref PritalioTypes theType, ref ConnectionType theConnectionType, ref Int32 thePortId);
        /// <summary>
        /// The path is passed by ref, so the callee can write a value back to the caller.
        /// </summary>
        Result SetMachineConfigurationDataPath(ref String thePath);
        /// <summary>
        /// This closes the camera itself, while Camera_ methods such as Camera_AutoFocus operate on
        /// it.
        /// </summary>
        Result Camera_CloseCamera();
    /// <summary>
    /// Gets the application mode.
    /// </summary>
    /// <param name="theMode">The mode.</param>
    Result GetApplicationMode(ref ApplicationMode theMode);

    /// <summary>
    /// Sets the application mode if allowed.
    /// </summary>
    /// <param name="theMode">The mode.</param>
    Result SetApplicationMode(ApplicationMode theMode);

    /// <summary>
    /// Vacuum_s the force switch off.
    /// </summary>
    Result Vacuum_ForceSwitchOff();

    /// <summary>
    /// Gets the soft switch off time.
    /// </summary>
    /// <param name="theSoftSwitchOffTime_s">The soft switch off time_s.</param>
    Result Vacuum_GetSoftSwitchOffTime(ref Double theSoftSwitchOffTime_s);

    /// <summary>
    /// Sets the soft switch off time.
    /// </summary>
    /// <param name="theSoftSwitchOffTime_s">The soft switch off time_s.</param>
    Result Vacuum_SetSoftSwitchOffTime(Double theSoftSwitchOffTime_s);

		/// <summary>
		/// Gets the mirroring axis.
		/// </summary>
		/// <param name="theType">Type of the mirroring axis.</param>
		Result GetMirroringAxis(ref MirroringAxisType theType);

		/// <summary>
		/// Offsets are per head type and in mm, and Get and Set use the same X, Y order.
		/// </summary>
		Result Head_GetOffset(HeadTypes theHead, ref double theOffsetX_mm, ref double theOffsetY_mm);
		Result Head_SetOffset(HeadTypes theHead, double theOffsetX_mm, double theOffsetY_mm);
		/// <summary>
		/// ForcePenState takes the same Int16 state as SetPenState.
		/// </summary>
		Result ForcePenState(Int16 theState);
		/// <summary>
		/// Availability is returned through the ref parameter, while the Result reports only
		/// whether the call succeeded.
		/// </summary>
		Result GetOptionAvailability(Options theOption, ref OptionState theAvailability);

		/// <summary>
		/// Move to the axis origin pad and drill reference hole there. Only for first level service. In case of unconfigured
		/// axis the method is ignored.
		/// </summary>
		/// <param name="theHoles">Number of holes to be drilled (1 or 2)</param>
		/// <param name="theDistanceOfReferenceHoles_mm">Distance of holes. Ignored in case of one mole be drilled.</param>
		/// <param name="theOffsetOfHoles_mm">Offset of holes, relative to soft frame border.</param>
		Result DrillReferenceHoles(Int16 theHoles, Double theDistanceOfReferenceHoles_mm, Double theOffsetOfHoles_mm);

		/// <summary>
		/// The camera image values are plain ints. Only Camera_SaveCurrentParameterSet persists
		/// them.
		/// </summary>
		Result Camera_GetContrast(ref int theValue);
		Result Camera_SetContrast(int theValue);
		Result Camera_GetMasterGain(ref int theValue);
		Result Camera_SetMasterGain(int theValue);
		Result Camera_GetBrightness(ref int theValue);
		Result Camera_SetBrightness(int theValue);
		/// <summary>
		/// This saves the contrast, gain and brightness values that were set above.
		/// </summary>
		Result Camera_SaveCurrentParameterSet();
		/**************************************************************************/
	}
}
