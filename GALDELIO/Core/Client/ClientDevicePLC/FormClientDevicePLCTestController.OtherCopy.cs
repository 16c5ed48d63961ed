/*
 * Connects the buttons of a PLC test panel to calls on the current device through the IPLC
 * interface, and writes each call's outcome to the status log. The constructor passes the device,
 * client and log controls to the base controller and attaches one handler to each panel button.
 * Each handler runs only while the inherited m_Device is set. It reads its inputs from the panel,
 * makes one IPLC call and appends a line that pairs the returned Result with the values read or
 * sent. Handlers that parse typed text do nothing, and log nothing, when parsing fails.
 */
using System;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.UI;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.ClientDevice;

namespace GALDELIO.Core.Client.ClientDevicePLC {
	public class FormClientDevicePLCTestController : FormClientDeviceTestController {
		/// <summary>
		/// Panel that supplies the button events and the selected input values (axis, modes,
		/// states, position and timeout text) that the handlers read at click time.
		/// </summary>
		private ControlPLCTest m_ControlPLCTest;

		/// <summary>
		/// NoInlining keeps the JIT from inlining this method. It therefore appears as its own
		/// frame in stack traces, and the same attribute is on every handler below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormClientDevicePLCTestController(ControlPLCTest theControlPLCTest,
			ControlDeviceTest theControlDeviceTest, 
			ControlClientTest theControlClientTest, 
			ControlStatusLog theControlStatusLog) 
			: base(theControlDeviceTest, theControlClientTest, theControlStatusLog) {

			// Must be assigned before the subscriptions below, because each subscription
			// dereferences this field. A null panel would throw NullReferenceException at the
			// first += line.
			m_ControlPLCTest  = theControlPLCTest;

            // add PLCTest object eventhandler for custom buttons 
			m_ControlPLCTest.OnButtonGetAliveHandshakingState_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetAliveHandshakingState_Click);
			m_ControlPLCTest.OnButtonGetDebugMode_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetDebugMode_Click);
			m_ControlPLCTest.OnButtonGetEmergencyStopState_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetEmergencyStopState_Click);
			m_ControlPLCTest.OnButtonGetOperatingMode_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetOperatingMode_Click);
			m_ControlPLCTest.OnButtonGetExecutionState_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetExecutionState_Click);
			m_ControlPLCTest.OnButtonGetPLCStep_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetPLCStep_Click);
			m_ControlPLCTest.OnButtonGetPositionCurrent_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetPositionCurrent_Click);
			m_ControlPLCTest.OnButtonGetPositionTarget_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetPositionTarget_Click);
			m_ControlPLCTest.OnButtonGetQuickStopState_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetQuickStopState_Click);
			m_ControlPLCTest.OnButtonReferenceAxis_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonReferenceAxis_Click);
			m_ControlPLCTest.OnButtonStoreReferenceOffset_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonStoreReferenceOffset_Click);
			m_ControlPLCTest.OnButtonResetPLC_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonResetPLC_Click);
			m_ControlPLCTest.OnButtonSetAliveHandshakingState_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetAliveHandshakingState_Click);
			m_ControlPLCTest.OnButtonSetDebugMode_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetDebugMode_Click);
			m_ControlPLCTest.OnButtonSetEmergencyStopState_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetEmergencyStopState_Click);
			m_ControlPLCTest.OnButtonSetNextPLCStep_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetNextPLCStep_Click);
			m_ControlPLCTest.OnButtonSetOperatingMode_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetOperatingMode_Click);
			m_ControlPLCTest.OnButtonSetExecutionState_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetExecutionState_Click);
			m_ControlPLCTest.OnButtonSetPositionAbs_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetPositionAbs_Click);
			m_ControlPLCTest.OnButtonSetPositionRel_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetPositionRel_Click);
			m_ControlPLCTest.OnButtonSetPositionZero_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetPositionZero_Click);
			m_ControlPLCTest.OnButtonSetPreviousPLCStep_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetPreviousPLCStep_Click);
			m_ControlPLCTest.OnButtonSetQuickStopState_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetQuickStopState_Click);
			m_ControlPLCTest.OnButtonWaitTargetPositionReached_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonWaitTargetPositionReached_Click);
			// The handlers never read sender or e, so the order of these subscriptions has no
			// effect.
			m_ControlPLCTest.OnButtonGetSystemConfigurationType_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonGetSystemConfigurationType_Click);
			m_ControlPLCTest.OnButtonSetSystemConfigurationType_Click += new EventHandler<EventArgs>(m_ControlPLCTest_OnButtonSetSystemConfigurationType_Click);

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetAliveHandshakingState_Click(object sender, EventArgs e) {

			// Without a device the click is silently ignored and no log line appears. The device
			// must also implement IPLC: the as cast yields null otherwise, and the call would
			// throw NullReferenceException.
			if (m_Device != null) {
				HandshakingState aHandshakingState;

				// C# requires the callee to assign the out value, so it can always be formatted
				// below, even when the Result reports failure. What it holds in that case depends
				// on the IPLC implementation.
				Result aResult = (m_Device as IPLC).GetAliveHandshakingState(out aHandshakingState);

				string aLogMessage = string.Empty;

				// The message has the form "GetAliveHandshakingState=<Result>,
				// HandshakingState=<state>". Both parts come from the enums' ToString, so they
				// show member names, or the number if a value matches no named member.
				aLogMessage = string.Format("GetAliveHandshakingState={0}, HandshakingState={1}", 
					aResult.ToString(), aHandshakingState.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetDebugMode_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				DebugMode aDebugMode;

				// Same read-and-log pattern as the handshaking handler: the device fills the out
				// value, and both it and the Result go into one log line.
				Result aResult = (m_Device as IPLC).GetDebugMode(out aDebugMode);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("GetDebugMode={0}, DebugMode={1}", 
					aResult.ToString(), aDebugMode.ToString());

                m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetEmergencyStopState_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				EmergencyStopState aEmergencyStopState;

				Result aResult = (m_Device as IPLC).GetEmergencyStopState(out aEmergencyStopState);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("GetEmergencyStopState={0}, EmergencyStopState={1}", 
					aResult.ToString(), aEmergencyStopState.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetOperatingMode_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				PLCOperatingMode aPLCOperatingMode;

				// Reads the PLC's current operating mode. The setter handler further down sends
				// whichever mode is selected on the panel.
				Result aResult = (m_Device as IPLC).GetOperatingMode(out aPLCOperatingMode);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("GetOperatingMode={0}, PLCOperatingMode={1}", 
					aResult.ToString(), aPLCOperatingMode.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetExecutionState_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				ExecutionState aExecutionState;

				Result aResult = (m_Device as IPLC).GetExecutionState(out aExecutionState);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("GetExecutionState={0}, ExecutionState={1}", 
					aResult.ToString(), aExecutionState.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetPLCStep_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// The step is a plain int from the device. The next and previous step handlers
				// move it without taking any argument from the panel.
				int aPLCStep;

				Result aResult = (m_Device as IPLC).GetPLCStep(out aPLCStep);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("GetPLCStep={0}, PLCStep={1}", 
					aResult.ToString(), aPLCStep.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetPositionCurrent_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// Each button has its own axis selector on the panel. The axis read here is
				// independent of the one used by the target-position button.
				AxisID aAxisID = m_ControlPLCTest.AxisIDPositionCurrent;
				double aPos;

				Result aResult = (m_Device as IPLC).GetPositionCurrent(aAxisID, out aPos);
				
				string aLogMessage = string.Empty;

				// The "mm" suffix is fixed text in the format string; the number is logged exactly
				// as the device returned it. A returned 12.5 logs as "PositionCurrent=12.5 mm",
				// using the current culture's decimal separator.
				aLogMessage = string.Format("GetPositionCurrent={0}, AxisID={1}, PositionCurrent={2} mm", 
					aResult.ToString(), aAxisID.ToString(), aPos.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetPositionTarget_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				AxisID aAxisID = m_ControlPLCTest.AxisIDPositionTarget;
				double aPos;

				Result aResult = (m_Device as IPLC).GetPositionTarget(aAxisID, out aPos);
				
				string aLogMessage = string.Empty;

				aLogMessage = string.Format("GetPositionTarget={0}, AxisID={1}, PositionTarget={2} mm", 
					aResult.ToString(), aAxisID.ToString(), aPos.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetQuickStopState_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// Quick-stop state is queried per axis, unlike emergency stop, which is a single
				// device-wide value with no axis argument.
				AxisID aAxisID = m_ControlPLCTest.AxisIDGetQuickStopState;
				QuickStopState aQuickStopState;

				Result aResult = (m_Device as IPLC).GetQuickStopState(aAxisID, out aQuickStopState);
				
				string aLogMessage = string.Empty;

				aLogMessage = string.Format("GetQuickStopState={0}, AxisID={1}, QuickStopState={2}", 
					aResult.ToString(), aAxisID.ToString(), aQuickStopState.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetSystemConfigurationType_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				SystemConfigurationType aSC;

				// The configuration type is read without any panel input. The matching setter
				// sends the value selected in the panel's SystemConfigurationType property.
				Result aResult = (m_Device as IPLC).GetSystemConfigurationType(out aSC);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("GetSystemConfigurationType={0}, SystemConfigurationType={1}", 
					aResult.ToString(), aSC.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonReferenceAxis_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// The axis and the sync mode are both taken from the panel at click time, so
				// changing the selection between clicks references a different axis or uses a
				// different mode.
				AxisID aAxisID = m_ControlPLCTest.AxisIDReferenceAxis;
				SyncMode aSyncMode = m_ControlPLCTest.SyncModeReferenceAxis;

				Result aResult = (m_Device as IPLC).ReferenceAxis(aAxisID, aSyncMode);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("ReferenceAxis={0}, AxisID={1}, SyncMode={2}", 
					aResult.ToString(), aAxisID.ToString(), aSyncMode.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonStoreReferenceOffset_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				AxisID aAxisID = m_ControlPLCTest.AxisIDStoreReferenceOffset;

				// Takes only the axis. Any offset value involved is handled on the device side,
				// and this handler passes none.
				Result aResult = (m_Device as IPLC).StoreReferenceOffset(aAxisID);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("StoreReferenceOffset={0}, AxisID={1}", 
					aResult.ToString(), aAxisID.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonResetPLC_Click(object sender, EventArgs e) {

			if (m_Device != null) {

				// Takes no arguments, so the log line holds only the Result.
				Result aResult = (m_Device as IPLC).ResetPLC();

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("ResetPLC={0}", 
					aResult.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetAliveHandshakingState_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// The logged state is the one sent, read from the panel, and not a value read back
				// from the device. Use the Get button to confirm what the PLC holds.
				HandshakingState aHandshakingState = m_ControlPLCTest.HandshakingState;

				Result aResult = (m_Device as IPLC).SetAliveHandshakingState(aHandshakingState);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetAliveHandshakingState={0}, HandshakingState={1}", 
					aResult.ToString(), aHandshakingState.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetDebugMode_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// Like every setter here, the value logged is the panel's selection at click time.
				DebugMode aDebugMode = m_ControlPLCTest.DebugMode;

				Result aResult = (m_Device as IPLC).SetDebugMode(aDebugMode);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetDebugMode={0}, DebugMode={1}", 
					aResult.ToString(), aDebugMode.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetEmergencyStopState_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// Sends the selected emergency-stop state exactly as chosen. This handler asks for
				// no confirmation and does no checking.
				EmergencyStopState aEmergencyStopState = m_ControlPLCTest.EmergencyStopState;

				Result aResult = (m_Device as IPLC).SetEmergencyStopState(aEmergencyStopState);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetEmergencyStopState={0}, EmergencyStopState={1}", 
					aResult.ToString(), aEmergencyStopState.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetNextPLCStep_Click(object sender, EventArgs e) {

			if (m_Device != null) {

				// Moves the PLC forward one step with no argument; the new step can be read back
				// with the GetPLCStep button.
				Result aResult = (m_Device as IPLC).SetNextPLCStep();

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetNextPLCStep={0}", 
					aResult.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetOperatingMode_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				PLCOperatingMode aPLCOperatingMode = m_ControlPLCTest.PLCOperatingMode;

				Result aResult = (m_Device as IPLC).SetOperatingMode(aPLCOperatingMode);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetOperatingMode={0}, PLCOperatingMode={1}", 
					aResult.ToString(), aPLCOperatingMode.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetExecutionState_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// Execution state is sent as selected on the panel; the Result in the log is the
				// only feedback here.
				ExecutionState aExecutionState = m_ControlPLCTest.ExecutionState;

				Result aResult = (m_Device as IPLC).SetExecutionState(aExecutionState);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetExecutionState={0}, ExecutionState={1}", 
					aResult.ToString(), aExecutionState.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetPositionAbs_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// Axis and sync mode are read before parsing. A parse failure discards them
				// without any call or log line.
				AxisID aAxisID = m_ControlPLCTest.AxisIDSetPositionAbs;
				double aPos;
				SyncMode aSyncMode = m_ControlPLCTest.SyncModeSetPositionAbs;

				// Uses double.TryParse with the current culture. For example, "12.5" gives 12.5
				// where '.' is the decimal separator. Empty or null text returns false, so nothing
				// is sent and nothing is logged.
				if (double.TryParse(m_ControlPLCTest.PositionAbs, out aPos)) {
					Result aResult = (m_Device as IPLC).SetPositionAbs(aAxisID, aPos, aSyncMode);

					string aLogMessage = string.Empty;

					// The message holds the Result, position and sync mode, but not the axis. For
					// example, "SetPositionAbs=<Result>, Position=12.5, SyncMode=<mode>".
					aLogMessage = string.Format("SetPositionAbs={0}, Position={1}, SyncMode={2}", 
						aResult.ToString(), aPos.ToString(), aSyncMode.ToString());

					m_ControlStatusLog.AddStatusText(aLogMessage);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetPositionRel_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				AxisID aAxisID = m_ControlPLCTest.AxisIDSetPositionRel;
				double aPos;
				SyncMode aSyncMode = m_ControlPLCTest.SyncModeSetPositionRel;

				// Same parsing rules as the absolute move. The parsed number is passed as-is to
				// SetPositionRel, so "-3" gives -3.
				if (double.TryParse(m_ControlPLCTest.PositionRel, out aPos)) {
					Result aResult = (m_Device as IPLC).SetPositionRel(aAxisID, aPos, aSyncMode);

					string aLogMessage = string.Empty;

					aLogMessage = string.Format("SetPositionRel={0}, Position={1}, SyncMode={2}", 
						aResult.ToString(), aPos.ToString(), aSyncMode.ToString());

					m_ControlStatusLog.AddStatusText(aLogMessage);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetPositionZero_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				AxisID aAxisID = m_ControlPLCTest.AxisIDSetPositionZero;
				double aPos;

				// The value parsed from the PositionZero text is sent with the axis. Text that
				// does not parse, such as "abc" or "", skips the call entirely.
				if (double.TryParse(m_ControlPLCTest.PositionZero, out aPos)) {
					Result aResult = (m_Device as IPLC).SetPositionZero(aAxisID, aPos);

					string aLogMessage = string.Empty;

					aLogMessage = string.Format("SetPositionZero={0}, Position={1}", 
						aResult.ToString(), aPos.ToString());

					m_ControlStatusLog.AddStatusText(aLogMessage);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetPreviousPLCStep_Click(object sender, EventArgs e) {

			if (m_Device != null) {

				// Steps the PLC back one step; as with the next step, only the Result is logged.
				Result aResult = (m_Device as IPLC).SetPreviousPLCStep();

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetPreviousPLCStep={0}", 
					aResult.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetQuickStopState_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// The axis comes from a selector separate from the one used by GetQuickStopState,
				// so the two buttons can target different axes.
				AxisID aAxis = m_ControlPLCTest.AxisIDSetQuickStopState;
				QuickStopState aQuickStopState = m_ControlPLCTest.QuickStopState;

				Result aResult = (m_Device as IPLC).SetQuickStopState(aAxis, aQuickStopState);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetQuickStopState={0}, AxisID={1}, QuickStopState={2}", 
					aResult.ToString(), aAxis.ToString(), aQuickStopState.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetSystemConfigurationType_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				// Sends the panel's selected configuration type; the log shows the value sent, not
				// a read-back.
				SystemConfigurationType aSC = m_ControlPLCTest.SystemConfigurationType;

				Result aResult = (m_Device as IPLC).SetSystemConfigurationType(aSC);

				string aLogMessage = string.Empty;

				aLogMessage = string.Format("SetSystemConfigurationType={0}, SystemConfigurationType={1}", 
					aResult.ToString(), aSC.ToString());

				m_ControlStatusLog.AddStatusText(aLogMessage);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonWaitTargetPositionReached_Click(object sender, EventArgs e) {

			if (m_Device != null) {
				AxisID aAxis = m_ControlPLCTest.AxisIDWaitTargetPositionReached;
				int aTimeout;

				// The timeout text must parse as an int. "500" gives 500, while "1.5" or empty
				// text fails and the button does nothing. The call runs on the UI event thread, so
				// the form waits until WaitTargetPositionReached returns.
				if (int.TryParse(m_ControlPLCTest.WaitTargetPositionReached, out aTimeout)) {
					Result aResult = (m_Device as IPLC).WaitTargetPositionReached(aAxis, aTimeout);

					string aLogMessage = string.Empty;

					// The "ms" unit is fixed text. A parsed 500 logs as "TimeOut=500 ms" next to
					// the Result and the axis.
					aLogMessage = string.Format("WaitTargetPositionReached={0}, AxisID={1}, TimeOut={2} ms", 
						aResult.ToString(), aAxis.ToString(), aTimeout.ToString());

					m_ControlStatusLog.AddStatusText(aLogMessage);
				}
			}
		}

    }
}
