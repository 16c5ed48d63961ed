/*
 * Lets a user run a PLC device's operations from a test page and see each outcome in a status log.
 * The constructor uses reflection to bind each button event of the PLC test control to a handler
 * in this class by name. The handlers that call the device return at once when the inherited
 * device is null. Otherwise they cast the device to IPLC, call one get or set operation, and write
 * a formatted line with the returned Result, plus any value read or sent, into the shared status
 * log. Get handlers take the value from an out parameter, and set handlers take it from a property
 * of the PLC test control.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.UI;

namespace GALDELIO.Core.Client.ClientDevicePLC
{
	public partial class FormClientDevicePLCTestController : FormClientDeviceTestController
	{
		/// <summary>
		/// PLC test control whose button events are bound in the constructor; the set handlers send
		/// its selected values (handshaking state, debug mode and the like) to the device.
		/// </summary>
		private ControlPLCTest m_ControlPLCTest;

		/// <summary>
		/// Passes the shared device, client and log controls to the base class, then stores the PLC
		/// control. The store must come before the loop, because AddEventHandler uses the stored
		/// field as the instance whose events are subscribed.
		/// </summary>
		public FormClientDevicePLCTestController(ControlPLCTest theControlPLCTest, ControlDeviceTest theControlDeviceTest,
			ControlClientTest theControlClientTest, ControlStatusLog theControlStatusLog)
			: base(theControlDeviceTest, theControlClientTest, theControlStatusLog)
		{
			m_ControlPLCTest = theControlPLCTest;
			// Each button event OnButtonX_Click of the PLC page goes to its handler m_ControlPLCTest_OnButtonX_Click.
			foreach (EventInfo anEvent in typeof(ControlPLCTest).GetEvents())
			{
				// Only events whose names start with OnButton are bound, and any other public
				// event of ControlPLCTest is left alone. For example, event OnButtonResetPLC_Click
				// maps to method m_ControlPLCTest_OnButtonResetPLC_Click.
				if (anEvent.Name.StartsWith("OnButton"))
				{
					// The handler is found by name at run time, so renaming an event or a handler
					// still compiles but fails here. If this instance has no method with that name
					// and a signature matching the event's delegate type, CreateDelegate throws
					// and construction fails. Any new OnButton event on the control therefore
					// needs a matching handler in this class.
					anEvent.AddEventHandler(m_ControlPLCTest, Delegate.CreateDelegate(anEvent.EventHandlerType, this, "m_ControlPLCTest_" + anEvent.Name));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetAliveHandshakingState_Click(object sender, EventArgs e)
		{
			// With no device there is nothing to query, so the click is ignored and nothing is
			// logged; the same guard opens every handler here that calls the device.
			if (m_Device == null)
			{
				return;
			}
			HandshakingState handshakingState;
			// The device is reached through its IPLC interface. The out value is logged together
			// with the Result whatever that Result is, so after a failed call the logged state is
			// whatever the device method assigned to the out parameter.
			Result result = (m_Device as IPLC).GetAliveHandshakingState(out handshakingState);
			// The format string is a client text resource looked up by number. The Result goes in
			// as argument {0} and the read state as {1}, both as their ToString text, so a defined
			// enum value shows as its member name.
			string text = string.Format(GetClientTextResourceString(34940), result.ToString(), handshakingState.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetDebugMode_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			DebugMode debugMode;
			Result result = (m_Device as IPLC).GetDebugMode(out debugMode);
			string text = string.Format(GetClientTextResourceString(35044), result.ToString(), debugMode.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetEmergencyStopState_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			EmergencyStopState emergencyStopState;
			Result result = (m_Device as IPLC).GetEmergencyStopState(out emergencyStopState);
			string text = string.Format(GetClientTextResourceString(35110), result.ToString(), emergencyStopState.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetOperatingMode_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			PLCOperatingMode operatingMode;
			Result result = (m_Device as IPLC).GetOperatingMode(out operatingMode);
			string text = string.Format(GetClientTextResourceString(35212), result.ToString(), operatingMode.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetExecutionState_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			ExecutionState executionState;
			Result result = (m_Device as IPLC).GetExecutionState(out executionState);
			string text = string.Format(GetClientTextResourceString(35300), result.ToString(), executionState.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetPLCStep_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			int plcStep;
			// The PLC step is a plain int, so the log shows its decimal number rather than a name.
			Result result = (m_Device as IPLC).GetPLCStep(out plcStep);
			string text = string.Format(GetClientTextResourceString(35386), result.ToString(), plcStep.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetPositionCurrent_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetPositionTarget_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetQuickStopState_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonGetSystemConfigurationType_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			SystemConfigurationType systemConfigurationType;
			Result result = (m_Device as IPLC).GetSystemConfigurationType(out systemConfigurationType);
			string text = string.Format(GetClientTextResourceString(35444), result.ToString(), systemConfigurationType.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonReferenceAxis_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonStoreReferenceOffset_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonResetPLC_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			// Reset takes no argument and returns only a Result, so only that Result is passed to
			// the format.
			Result result = (m_Device as IPLC).ResetPLC();
			string text = string.Format(GetClientTextResourceString(35566), result.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetAliveHandshakingState_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			// Set handlers read the value chosen on the PLC control at the moment of the click.
			// They log that value as sent, not a value read back from the device; the matching Get
			// button shows what the device actually holds.
			HandshakingState handshakingState = m_ControlPLCTest.HandshakingState;
			Result result = (m_Device as IPLC).SetAliveHandshakingState(handshakingState);
			string text = string.Format(GetClientTextResourceString(35594), result.ToString(), handshakingState.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetDebugMode_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			DebugMode debugMode = m_ControlPLCTest.DebugMode;
			Result result = (m_Device as IPLC).SetDebugMode(debugMode);
			string text = string.Format(GetClientTextResourceString(35698), result.ToString(), debugMode.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetEmergencyStopState_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			EmergencyStopState emergencyStopState = m_ControlPLCTest.EmergencyStopState;
			Result result = (m_Device as IPLC).SetEmergencyStopState(emergencyStopState);
			string text = string.Format(GetClientTextResourceString(35764), result.ToString(), emergencyStopState.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetNextPLCStep_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			// Stepping forward needs no value, so the outcome is logged with the Result alone;
			// SetPreviousPLCStep below works the same way.
			Result result = (m_Device as IPLC).SetNextPLCStep();
			string text = string.Format(GetClientTextResourceString(35866), result.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetOperatingMode_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			PLCOperatingMode operatingMode = m_ControlPLCTest.PLCOperatingMode;
			Result result = (m_Device as IPLC).SetOperatingMode(operatingMode);
			string text = string.Format(GetClientTextResourceString(35906), result.ToString(), operatingMode.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetExecutionState_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			ExecutionState executionState = m_ControlPLCTest.ExecutionState;
			Result result = (m_Device as IPLC).SetExecutionState(executionState);
			string text = string.Format(GetClientTextResourceString(35994), result.ToString(), executionState.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetPositionAbs_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetPositionRel_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetPositionZero_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetPreviousPLCStep_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			Result result = (m_Device as IPLC).SetPreviousPLCStep();
			string text = string.Format(GetClientTextResourceString(36080), result.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetQuickStopState_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonSetSystemConfigurationType_Click(object sender, EventArgs e)
		{
			if (m_Device == null)
			{
				return;
			}
			SystemConfigurationType systemConfigurationType = m_ControlPLCTest.SystemConfigurationType;
			// As with the other setters, the logged system configuration type is the one taken
			// from the control, even when the Result reports a failure.
			Result result = (m_Device as IPLC).SetSystemConfigurationType(systemConfigurationType);
			string text = string.Format(GetClientTextResourceString(36128), result.ToString(), systemConfigurationType.ToString());
			m_ControlStatusLog.AddStatusText(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_ControlPLCTest_OnButtonWaitTargetPositionReached_Click(object sender, EventArgs e)
		{
			_ = m_Device;
		}
	}
}
