/*
 * Adjusts milling depth on the Z axis and supports depth adjustment but not width adjustment or a
 * ramp. For long tools it moves Z straight to the wanted depth. For short milling tools it
 * measures the tool on the configured depth sensor: it moves there, references Z with limit
 * switches on, lowers the pen and runs a reference move with temporarily changed homing
 * parameters. It then reads back the home offset and reference position, moves Z to that height
 * plus the wanted depth, and settles the axis. Width, distance and compensation requests return
 * Failed.
 */
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Device.Mobile.IO;
using GALDELIO.Core.Editor.MachinesAdmin;
using GALDELIO.Core.Editor.MachinesAdmin.CoreAdapter;
using GALDELIO.Core.KeyManagement;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.ToolNumberCheck;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.MovementControl.Ipc;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
	public class MillingDepthAdjuster_H100 : MillingDepthAdjuster
	{
		public MillingDepthAdjuster_H100(ToolController theController) : base(theController)
		{
		}

		public override bool SupportsWidthAdjustment
		{
			get
			{
				return false;
			}
		}

		public override bool SupportsDepthAdjustment_36mm
		{
			get
			{
				return true;
			}
		}

		public override bool SupportsDepthAdjustment_38mm
		{
			get
			{
				return true;
			}
		}

		public override double AdjusterLength => 0.0;

		public override bool HasAdjusterRamp
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Tool compensation is not available here. The offset is 0 and the result is Failed.
		/// </summary>
		public override Result CalculateToolCompensation(ToolShapeType theToolType, double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm)
		{
			theCompensationOffset_mm = 0.0;
			return Result.Failed;
		}

		public override Result LoadMillingDepthSettings()
		{
			return Result.Success;
		}

		internal override void writeComponentFile()
		{
		}

		public override Result ShowTeachingDialog()
		{
			return Result.Success;
		}

		public override Result AdjustDepth(double theDepth_mm, bool theForceOperation)
		{
			// Uses the pen's tool type. It falls back to the loaded tool's class only when the pen
			// reports None.
			PritalioToolType currentToolType = m_Controller.Pritalio.Pen.CurrentToolType;
			if (currentToolType == PritalioToolType.None && m_Controller.CurrentlyLoadedTool != null)
			{
				currentToolType = m_Controller.CurrentlyLoadedTool.ToolClass.Type.ConvertToolType();
			}

			if (currentToolType.IsLongTool())
			{
				// A negative depth for a long tool means going to 0.001 mm below the soft frame's
				// ZMax.
				if (theDepth_mm < 0.0)
				{
					theDepth_mm = m_Controller.Pritalio.PritalioSettings.SoftFrame_mm.ZMax - 0.001;
				}

				return m_Controller.Pritalio.ZAxis.MoveAbsZ(theDepth_mm);
			}

			// Only long tools and short milling tools are handled. Any other type returns
			// InvalidArgument.
			if (!currentToolType.IsShortMillingTool())
			{
				return Result.InvalidArgument;
			}

			double theGetPosition_mm = theDepth_mm;
			Result result;
			// A negative depth asks the controller for the tool's default depth. A failed lookup
			// or a negative default cancels the operation.
			if (theDepth_mm < 0.0)
			{
				result = m_Controller.GetDefaultAdjustingDepth(currentToolType, out theGetPosition_mm);
				if (result != 0 || theGetPosition_mm < 0.0)
				{
					return Result.OperationCanceled;
				}
			}

			// The sensor position must be set and pass AreAllValuesPositive(true). Otherwise the
			// result is NotSpecified.
			if (!m_Controller.Pritalio.PritalioSettings.ToolExchangeSettings.ShouldSerializeDepthSensorPosition_mm() || !m_Controller.Pritalio.PritalioSettings.ToolExchangeSettings.DepthSensorPosition_mm.AreAllValuesPositive(true))
			{
				return Result.NotSpecified;
			}

			result = m_Controller.Pritalio.Movement.MoveAbs(m_Controller.Pritalio.PritalioSettings.ToolExchangeSettings.DepthSensorPosition_mm);
			if (result != 0)
			{
				return result;
			}

			// Enabled before the try, so a failure here returns without the finally. Once inside
			// the try, every exit path switches the limit switches off again.
			result = m_Controller.Pritalio.ZAxis.EnableLimitSwitches(SwitchState.On);
			if (result != 0)
			{
				return result;
			}

			try
			{
				result = m_Controller.Pritalio.ZAxis.MoveToReference();
				if (result != 0)
				{
					return result;
				}

				result = m_Controller.Pritalio.Pen.SetPenState(PenState.Raise, Auxiliaries.PenController.Pen.ForceType.Forced);
				if (result != 0)
				{
					return result;
				}

				result = m_Controller.Pritalio.SpindleMotor.SwitchOff(theHardSwitchOff: false, theAdjustPosition: false);
				if (result != 0)
				{
					return result;
				}

				result = m_Controller.Pritalio.ZAxis.MoveAbsZ(0.0);
				if (result != 0)
				{
					return result;
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				// IO port 21 is set to 1 and synchronized before the pen is lowered.
				Result ioPortResult = m_Controller.Pritalio.SetIOPort(21u, 1);
				if (ioPortResult != 0)
				{
					return ioPortResult;
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				result = m_Controller.Pritalio.Pen.SetPenState(PenState.Lower, Auxiliaries.PenController.Pen.ForceType.Forced);
				if (result != 0)
				{
					return result;
				}

				int motionIOResult = m_Controller.Pritalio.MotionIO.TimeToWait(700.0);
				if (motionIOResult < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				string theReceivedResult;
				// The reply comes in brackets. Example: "[1500]" trims to 1500, and scaling by
				// 0.001 gives 1.5.
				result = m_Controller.Pritalio.SendAndGetResponse("_get_parameter(smcu.dmc1.mc.home_offset);", out theReceivedResult);
				if (result != 0)
				{
					return result;
				}

				if (string.IsNullOrEmpty(theReceivedResult))
				{
					return Result.ReceivedResponseNotValid;
				}

				string trimmedResponse = theReceivedResult.Trim().TrimStart('[');
				theReceivedResult = trimmedResponse.TrimEnd(']');
				double homeOffset_mm;
				if (!double.TryParse(theReceivedResult, out homeOffset_mm))
				{
					return Result.ReceivedResponseNotValid;
				}

				homeOffset_mm *= 0.001;
				// home_mode 2 and home_set_zero_position 0 are set only for the reference move
				// below. Later steps set both back to 1.
				motionIOResult = m_Controller.Pritalio.MotionIO.PutScriptCommand("_set_parameter(smcu.dmc1.mc.home_mode,2);");
				if (motionIOResult < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				motionIOResult = m_Controller.Pritalio.MotionIO.PutScriptCommand("_set_parameter(smcu.dmc1.mc.home_set_zero_position,0);");
				if (motionIOResult < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				// If the reference move or its synchronization fails, restoreHomingParameters puts
				// both homing parameters back before returning.
				motionIOResult = m_Controller.Pritalio.MotionIO.PutScriptCommand("_move_to_reference(axis_dmc1);");
				if (motionIOResult < 0)
				{
					restoreHomingParameters();
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					restoreHomingParameters();
					return result;
				}

				motionIOResult = m_Controller.Pritalio.MotionIO.PutScriptCommand("_set_parameter(smcu.dmc1.mc.home_set_zero_position,1);");
				if (motionIOResult < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				motionIOResult = m_Controller.Pritalio.MotionIO.PutScriptCommand("_set_parameter(smcu.dmc1.mc.home_mode,1);");
				if (motionIOResult < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				// The reply uses the same bracket format as the home offset.
				result = m_Controller.Pritalio.SendAndGetResponse("_get_axis_reference_position(axis_dmc1);", out theReceivedResult);
				if (result != 0)
				{
					return result;
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				trimmedResponse = theReceivedResult.Trim().TrimStart('[');
				theReceivedResult = trimmedResponse.TrimEnd(']');
				double referencePosition_mm;
				if (!double.TryParse(theReceivedResult, out referencePosition_mm))
				{
					return Result.ReceivedResponseNotValid;
				}

				// Example: a reported position of 10000 with a home offset of 2.5 gives 10.0 + 2.5
				// = 12.5.
				double referenceHeight_mm = referencePosition_mm * 0.001 + homeOffset_mm;
				// The pen is raised, a pause follows and the air cushion is switched off before Z
				// moves to the milling height.
				result = m_Controller.Pritalio.Pen.SetPenState(PenState.Raise);
				if (result != 0)
				{
					return result;
				}

				motionIOResult = m_Controller.Pritalio.MotionIO.TimeToWait(500.0);
				if (motionIOResult < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}

				result = m_Controller.Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
				if (result != 0)
				{
					return result;
				}

				// The reference height already holds the home offset; e.g. height 13.5 and depth 0.1
				// give 13.6.
				double theMovementZ = referenceHeight_mm + theGetPosition_mm;
				result = m_Controller.Pritalio.ZAxis.MoveAbsZ(theMovementZ);
				if (result != 0)
				{
					return result;
				}

				// Moves up 0.2, waits, and comes back down 0.2, so the axis ends at theMovementZ
				// after approaching it from above.
				result = m_Controller.Pritalio.ZAxis.MoveRelZ(0.2);
				if (result != 0)
				{
					return result;
				}

				motionIOResult = m_Controller.Pritalio.MotionIO.TimeToWait(200.0);
				if (motionIOResult < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}

				result = m_Controller.Pritalio.ZAxis.MoveRelZ(-0.2);
				if (result != 0)
				{
					return result;
				}

				result = m_Controller.Pritalio.SynchronizeMachine();
				if (result != 0)
				{
					return result;
				}

				return Result.Success;
			}
			finally
			{
				// Assigning result in finally does not change the value already being returned.
				// Only the switch-off itself takes effect.
				result = m_Controller.Pritalio.ZAxis.EnableLimitSwitches(SwitchState.Off);
			}
		}

		/// <summary>
		/// Sets both homing parameters back to 1. The results of these calls are ignored.
		/// </summary>
		private void restoreHomingParameters()
		{
			m_Controller.Pritalio.MotionIO.PutScriptCommand("_set_parameter(smcu.dmc1.mc.home_set_zero_position,1);");
			m_Controller.Pritalio.SynchronizeMachine();
			m_Controller.Pritalio.MotionIO.PutScriptCommand("_set_parameter(smcu.dmc1.mc.home_mode,1);");
			m_Controller.Pritalio.SynchronizeMachine();
		}

		public override Result AdjustAtDistance(double theDistance_mm, bool theForceOperation)
		{
			// Depth at a distance is not offered by this adjuster.
			return Result.Failed;
		}

		public override Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation)
		{
			// Width adjustment is not offered, matching SupportsWidthAdjustment.
			return Result.Failed;
		}

		public override Result ShowConfigDialog(Form theWindowOwner)
		{
			// No dialog of its own is shown; this opens the machine's general settings instead.
			m_Controller.Pritalio.ShowSettings();
			return Result.Success;
		}

		public override Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, ToolInstance theTool, out bool theIsPossible)
		{
			// Without a ramp, ramp offsets are never possible.
			theIsPossible = false;
			return Result.Success;
		}
	}
}
