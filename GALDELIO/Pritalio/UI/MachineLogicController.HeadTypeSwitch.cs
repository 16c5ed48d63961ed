/*! \file
 *
 * Source File for machine specific methods.
 * The Controller is the central part of a machine to control all Machine capabilities.
 */

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

using GALDELIO.Core.ParameterServer;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Handles the communication to the machine
	/// </summary>
	public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
	{
		/*! Toggle the Pen between up and down */
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		void togglePenUpDown()
		{
			// The status refresh is flagged before any branch, so it is set even when the method
			// returns early with an error or after lifting the pen.
			Pritalio.Status.RefreshRequired = true;

			// The positioning view's pen state is set before each pen command is sent, so the
			// display and the machine change together.
			ViewFramePositioning form = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;

			// A pen that is down is only lifted; the Z checks and laser setup below apply only
			// when lowering.
			if (Pritalio.Pen.CurrentState == PenState.PEN_DOWN)
			{
				form.SetCurrentPenState(PenState.PEN_UP);
				setPenStateUpCmd();
				return;
			}

			// The Z positions are checked only when the axis reports an upper or a lower limit.
			if (Pritalio.ZAxis.Limits.HasUpperLimit || Pritalio.ZAxis.Limits.HasLowerLimit)
			{
				// Apply the default Z positions
				if (Pritalio.MachineType == PritalioTypes.Pritalio_ProtoAssist
						&& Pritalio.ZAxis.SurfacePosition < 0.0
						&& Pritalio.ZAxis.DepthPosition < 0.0)
				{
					// On the ProtoAssist type, a negative surface and a negative depth are both
					// replaced by the configured ZDefaults. For example, surface -1.0 and depth
					// -1.0 both become the default values.
					Pritalio.ZAxis.SurfacePosition = Pritalio.MachineConfig.ZDefaults.SurfacePosition;
					Pritalio.ZAxis.DepthPosition = Pritalio.MachineConfig.ZDefaults.DepthPosition;
				}

				// If both positions are still negative while a non-laser tool is loaded, lowering
				// stops with an error. With no tool loaded, or with a laser tool, this check is
				// skipped.
				if (Pritalio.ZAxis.SurfacePosition < 0.0
						&& Pritalio.ZAxis.DepthPosition < 0.0
						&& Pritalio.ToolController.CurrentlyLoadedTool != null
						&& Pritalio.Pen.CurrentToolType != PritalioToolType.LASER)
				{
					Messages.ErrAbort(Result.LPMERR_ZAXIS_POSITIONS_UNDEFINED.ToString());
					return;
				}
			}

			// When the setting asks for it, the laser is initialized on pen down, but only while
			// the NF head is active and the laser is not yet initialized.
			if (Pritalio.PritalioSettings.Laser.InitializeOnPenDown
					&& Pritalio.Laser != null
					&& Pritalio.Head.ActiveHead == HeadTypes.NF_HEAD
					&& !Pritalio.Laser.IsInitialized)
			{
				// Non-processing operations stay locked and the view stays marked as operating for
				// the whole of Initialize. Both are released afterwards in reverse order.
				lockNonProcessingOperations(TripleState.False);
				ViewFramePositioning positioningForm = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
				positioningForm.IsOperating = true;
				Pritalio.Laser.Initialize();
				positioningForm.IsOperating = false;
				lockNonProcessingOperations(TripleState.UNDEFINED);
			}

			form.SetCurrentPenState(PenState.PEN_DOWN);
			setPenStateDownCmd();

			// After lowering, the pen is raised again at once when the loaded tool's class name is
			// empty or AutoPenUp is set, which gives a short down-up cycle.
			if ((Pritalio.ToolController.CurrentlyLoadedTool != null && string.IsNullOrEmpty(Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Name))
					|| Pritalio.AutoPenUp)
			{
				form.SetCurrentPenState(PenState.PEN_UP);
				setPenStateUpCmd();
			}
		}

		/*! Set up Pen */
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		void setPenStateUpCmd()
		{
			// Outside 2.5D mode the pen uses its pen positions. In 2.5D mode it is moved to an
			// absolute Z height instead, which needs valid processing data.
			bool usePenPosition = !Pritalio.ZAxis.IsIn25DMode;

			if (usePenPosition)
			{
				setPenState(PenState.PEN_UP);
			}
			else
			{
				if (ProcessDatas.ProcessingDatasValid)
				{
					double z = Pritalio.Pen.PenUpHeight_mm;
					setPenState25D(PenState.PEN_UP, z, DepthProcessMode.Absolute);
				}
				else
				{
					MessageBox.Show(TranslationController.tr("", this), TranslationController.tr("", this));
				}
			}

			// Lifting the pen also stops a rotating spindle, in either Z mode.
			if (Pritalio.SpindleMotor.IsRotating)
			{
				Pritalio.SpindleMotor.SetRotation(0);
			}
		}

		/*! Set down Pen */
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		void setPenStateDownCmd()
		{
			// Uses the same Z mode split as setPenStateUpCmd, but does not stop the spindle.
			bool usePenPosition = !Pritalio.ZAxis.IsIn25DMode;

			if (usePenPosition)
			{
				setPenState(PenState.PEN_DOWN);
			}
			else
			{
				if (ProcessDatas.ProcessingDatasValid)
				{
					double z = Pritalio.Pen.PenUpHeight_mm;
					setPenState25D(PenState.PEN_DOWN, z, DepthProcessMode.Absolute);
				}
				else
				{
					MessageBox.Show(TranslationController.tr("", this), TranslationController.tr("", this));
				}
			}
		}

		/*! Switch the Headtype to the given Headtype and set up the Pen */
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		void switchHeadTypePenUp(HeadTypes theHeadType)
		{
			// Leaving the NF head for another head flags a status refresh.
			if (Pritalio.Head.ActiveHead == HeadTypes.NF_HEAD
					&& theHeadType != HeadTypes.NF_HEAD)
			{
				Pritalio.Status.RefreshRequired = true;
			}

			// The pen is raised with setPenState directly, not through setPenStateUpCmd, before
			// the head changes. The switch then requests the offset move.
			setPenState(PenState.PEN_UP);
			switchHeadType(theHeadType);
		}

		/*! Selects the Spindel or the Laser depending on the ToolType given. */
		/*! \param theToolType (ToolType) */
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		bool switchHeadType(ToolType theToolType, bool theMoveOffset)
		{
			bool lRes = false;
			ToolType myToolType = theToolType;

			// Both laser tool types map to NF_HEAD, Spindle maps to Manual_HEAD, and any other
			// type maps to Laser_HEAD. The result is taken from the HeadTypes overload.
			switch (myToolType)
			{
				case ToolType.Laser: // 84 = 'T'
				case ToolType.LaserPocket: // 85 = 'U' 
					lRes = switchHeadType(HeadTypes.NF_HEAD, theMoveOffset);
					break;

				case ToolType.Spindle:
					lRes = switchHeadType(HeadTypes.Manual_HEAD, theMoveOffset);
					break;

				default:
					lRes = switchHeadType(HeadTypes.Laser_HEAD, theMoveOffset);
					break;
			}

			return lRes;
		}

		/*! Selects the given Headtype. (With Offsetmove)*/
		/*! \param theHeadType (HeadTypes) */
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		bool switchHeadType(HeadTypes theHeadType)
		{
			// This overload always requests the offset move.
			bool theMoveOffset = true;
			return switchHeadType(theHeadType, theMoveOffset);
		}

		/*! Selects the Spindle or the Laser depending on the HeadType given. */
		/*! \param theHeadType (HeadTypes) */
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		bool switchHeadType(
						HeadTypes theHeadType,
						bool theMoveOffset)
		{
			// res starts as true, so a missing machine returns success without changing the head.
			bool res = true;
			HeadTypes curHeadType = HeadTypes.NONE_HEAD;
			bool wasBusy = false;
			Result result;
			string msg = string.Empty;
			string msg_log = string.Empty;
			IList<ToolClass> tools = null;
			Point4D curPos = new Point4D();

			if (myMachine == null)
			{
				return res;
			}

			// A head the machine does not offer is rejected before IsBusy is changed.
			if (!Pritalio.Head.IsHeadAvailableForMachine(theHeadType))
			{
				return false;
			}

			// The previous head and busy flag are saved. IsBusy stays true during the switch and
			// is restored to its saved value at the end, whatever the outcome.
			curHeadType = Pritalio.Head.ActiveHead;
			wasBusy = IsBusy;
			IsBusy = true;

			// Headtype setzen:
			result = Pritalio.Head.SetActiveHead(theHeadType, theMoveOffset);
			if (result == Result.LPMERR_OK)
			{
				if (theHeadType == HeadTypes.NF_HEAD)
				{
					// When switching to the NF head, the laser is connected on every type except
					// D104. Then the tool classes for the laser type are loaded and the first one
					// is applied.
					if (Pritalio.MachineType != PritalioTypes.Pritalio_D104)
					{
						if (Pritalio.Laser.Connect() != Result.LPMERR_LASER_CONNECTED)
						{
							Pritalio.Laser.ReportConnectionFailure();
						}
					}

					tools = ProcessTools.GetAllToolClasses(Pritalio.PritalioLaser.LaserType);

					// The laser state is refreshed only when arriving from a different head.
					if (curHeadType != HeadTypes.NF_HEAD)
					{
						Pritalio.Laser.UpdateState();
					}

					if (tools != null && tools.Count > 0)
					{
						ProcessLaserToolChange(tools[0]);
					}
				}
				else if ((curHeadType == HeadTypes.NF_HEAD)
						&& (theHeadType != HeadTypes.Laser_SPINDLE_HEAD))
				{
					// Leaving the NF head for any head other than Laser_SPINDLE_HEAD also
					// refreshes the laser state.
					Pritalio.Laser.UpdateState();
				}
			}
			else if (Pritalio.Head.ActiveHead == theHeadType)
			{
				try
				{
					// If the change failed but the requested head is already active, a warning is
					// logged and the switch counts as success.
					msg_log = string.Format(TranslationController.tr("", this), new object[] { theHeadType });
				}
				catch
				{
				}
				GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, msg_log);
				res = true;
			}
			else
			{
				// Any other failure counts as an error. Timeout and failed codes add the result
				// name on a new line.
				msg = string.Format(TranslationController.tr("", this), new object[] { theHeadType });
				try
				{
					if (result == Result.LPMERR_HEADCHANGE_TIMEOUT
							|| result == Result.LPMERR_HEADCHANGE_FAILED)
					{
						msg = string.Concat(msg, Environment.NewLine, result.ToString());
					}
				}
				catch
				{
				}
				GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, msg);
				res = false;
			}

			// The processing position is read after every outcome and used to restrict movements.
			// If it cannot be read, the restriction is skipped.
			result = Pritalio.Head.GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Processing, out curPos);
			if (result == Result.LPMERR_OK)
			{
				disableNotAllowedMovings(curPos);
			}

			IsBusy = wasBusy;

			return res;
		}
	}
}
