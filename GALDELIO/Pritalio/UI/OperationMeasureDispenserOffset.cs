/*
 * Runs one of three dispenser service operations, chosen by the parameter given to SetParameter
 * before the operation starts. If the parameter is a view, it runs an interactive Z-offset
 * measurement. If it is the matching Mode value, it runs an XY-offset measurement or a dispenser
 * clean instead. On the Z path, startOperation activates the dispense head, subscribes to the
 * view, moves the head over the measurement area, lowers Z and turns fast stop off. Later view
 * commands then jog Z, store the offset and commit, or abort. stopOperation switches fast stop
 * back on if it was on before, and failures are shown in a message box using the texts from
 * GetText.
 */
using System;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;

namespace GALDELIO.Pritalio.UI
	{
	public partial class OperationMeasureDispenserOffset : GALDELIO.Core.UI.Common.OperationController, IParameterizable
		{
      /// <summary>
      /// Commands that the view raises through CommandCalled, each handled in
      /// DispenserOffsetZView_CommandCalled.
      /// </summary>
      public enum Commands
      {
         MoveUp = 0,
         MoveDown,
         Apply,
         Cancel,
      }

      /// <summary>
      /// Passing an instance of this view through SetParameter selects the Z-offset measurement in
      /// startOperation.
      /// </summary>
      public interface IMeasureDispenserOffsetZView
      {
         event EventHandler<MeasureOffsetCommandArgs> CommandCalled;
         void ShowMessage(Messages theMessage);
         void SetMovementStep(double theValue_mm);
      }

      public enum Messages
      {
         ClientNotInitialized = 0,
         NoConnection,
         DispenseHeadNotActive,
         UnknownMode,
         ServiceAreaNotDefined,
         ErrorInMovement,
         ErrorReceivingPosition,
      }

      /// <summary>
      /// OffsetXY and CleanDispenser are selected by passing the Mode value itself as the
      /// parameter; myMode becomes OffsetZ only on the view path.
      /// </summary>
      private enum Mode
      {
         Unknown = 0,
         OffsetXY,
         OffsetZ,
         CleanDispenser,
      }

      /// <summary>
      /// Set by SetParameter before start, and read again by startMeasureZ and the command handler
      /// to reach the view.
      /// </summary>
      private object myParameter;
      private Mode myMode;
      /// <summary>
      /// Records whether fast stop was active before startMeasureZ switched it off, so that
      /// stopOperation can restore it.
      /// </summary>
      private bool myEnableFastStopAtEnd;

      /// <summary>
      /// Kept in a field so that connectToEvents removes and adds the same delegate instance.
      /// </summary>
      private EventHandler<MeasureOffsetCommandArgs> myMeasureOffsetCommandArgsHandler;

      private Machines.Machine.PritalioController myPritalio;

      public OperationMeasureDispenserOffset()
         : base((int)EnumOperationID.MeasureDispenserOffset)
      {
         OperationView = null;
         myParameter = null;
         myMode = Mode.Unknown;
         myMeasureOffsetCommandArgsHandler = new EventHandler<MeasureOffsetCommandArgs>(DispenserOffsetZView_CommandCalled);
         myPritalio = null;
      }
		public void SetParameter(object theParameter)
			{
			myParameter = theParameter;
			}

		protected override void startOperation()
			{
			IMeasureDispenserOffsetZView aMeasureDispenserOffsetZView;

			myPritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

			// The call's result is not checked; ActiveHead is read afterwards to decide whether to
			// continue.
			myPritalio.Head.SetActiveHead(HeadTypes.Dispense, false);

			if (myPritalio.Head.ActiveHead != HeadTypes.Dispense)
				{
				showMessage(Messages.DispenseHeadNotActive);
				this.Abort();
				return;
				}

			// The view is tested first, so a view parameter wins over any Mode value; every other
			// parameter, including null, ends in UnknownMode and Abort.
			aMeasureDispenserOffsetZView = this.myParameter as IMeasureDispenserOffsetZView;
			if (aMeasureDispenserOffsetZView != null)
				{
				this.connectToEvents(aMeasureDispenserOffsetZView);
				this.myMode = Mode.OffsetZ;
				this.startMeasureZ();
				}
			else if (this.myParameter is Mode && (Mode)this.myParameter == Mode.OffsetXY)
				{
				this.startMeasureXY();
				}
			else if (this.myParameter is Mode && (Mode)this.myParameter == Mode.CleanDispenser)
				{
				this.startCleanDispenser();
				}
			else
				{
				this.showMessage(Messages.UnknownMode);
				this.myMode = Mode.Unknown;
				this.Abort();
				}
			}

		/// <summary>
		/// Commits as soon as CleanDispenser returns, and aborts if either the client or its
		/// dispenser is null.
		/// </summary>
		private void startCleanDispenser()
			{
			if (this.myPritalio == null)
				{
				this.showMessage(Messages.ClientNotInitialized);
				this.Abort();
				return;
				}

			if (this.myPritalio.Dispenser != null)
				{
				this.myPritalio.Dispenser.CleanDispenser();
				}
			else
				{
				this.showMessage(Messages.ClientNotInitialized);
				this.Abort();
				return;
				}

			this.Commit();
			}

		private void startMeasureXY()
			{
			if (this.myPritalio == null)
				{
				this.showMessage(Messages.ClientNotInitialized);
				this.Abort();
				return;
				}

			if (this.myPritalio.Dispenser != null)
				{
				// Hands over the controller's manual-centering callback, so the measurement can
				// ask for manual centering through it.
				this.myPritalio.Dispenser.MeasureOffsetXY(UILogicController.InstanceRP.MachineControllerPritalio.onAlignment_ManualCenteringNeeded);
				}
			else
				{
				this.showMessage(Messages.ClientNotInitialized);
				this.Abort();
				return;
				}

			this.Commit();
			}

		/// <summary>
		/// Does not commit on success; the operation stays open until the view sends Apply or
		/// Cancel.
		/// </summary>
		private void startMeasureZ()
			{
			Result aResult;
			Point2D aPointXY;
			Double aOffsetZ = 0.0;
			Double aZ;

			if (this.myPritalio == null || !this.myPritalio.IsConnected)
				{
				this.showMessage(Messages.ClientNotInitialized);
				this.Abort();
				return;
				}

			// The measurement area must exist and report all values positive, because its center
			// is used as the XY target.
			if (this.myPritalio.PritalioSettings == null
				|| this.myPritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm == null
				|| !this.myPritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm.AreAllValuesPositive())
				{
				this.showMessage(Messages.ServiceAreaNotDefined);
				this.Abort();
				return;
				}

			aPointXY = this.myPritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm.Center;
			aResult = this.myPritalio.Head.MoveAbs(aPointXY);

			if (aResult != Result.OK)
				{
				this.showMessage(Messages.ErrorInMovement);
				this.Abort();
				return;
				}

			// The start height sits 0.75 mm below the raw surface height, e.g. a raw height of
			// 10.0 gives 9.25; a raw height under 0.75 gives a negative Z and aborts.
			aZ = this.myPritalio.Dispenser.SurfaceHeightRaw_mm - 0.75;

			if (aZ < 0.0)
				{
				this.showMessage(Messages.ErrorInMovement);
				this.Abort();
				return;
				}

			// With a service-area topography, the local offset at the target point is added, e.g.
			// 9.25 + 0.1 = 9.35.
			if (this.myPritalio.Dispenser.Topography_ServiceArea != null)
				{
				this.myPritalio.Dispenser.GetTopographyOffset(aPointXY, out aOffsetZ);
				aZ += aOffsetZ;
				}

			aResult = this.myPritalio.ZAxis.MoveAbsZ(aZ);

			if (aResult != Result.OK)
				{
				this.showMessage(Messages.ErrorInMovement);
				this.Abort();
				return;
				}

			// The current state is read before fast stop is switched off; reversing these two
			// lines would always record it as off.
			this.myEnableFastStopAtEnd = this.myPritalio.Cover.IsFastStopActive;
			this.myPritalio.Cover.SwitchFastStop(false);

			// Tells the view the initial jog step of 0.05 mm.
			if (this.myParameter is IMeasureDispenserOffsetZView)
				(this.myParameter as IMeasureDispenserOffsetZView).SetMovementStep(0.05);
			}

		private void connectToEvents(IMeasureDispenserOffsetZView theView)
			{
			if (theView != null)
				{
				// Removing before adding keeps the handler from being attached twice when the
				// operation restarts with the same view.
				theView.CommandCalled -= this.myMeasureOffsetCommandArgsHandler;
				theView.CommandCalled += this.myMeasureOffsetCommandArgsHandler;
				}
			}

		private void DispenserOffsetZView_CommandCalled(Object theSender, MeasureOffsetCommandArgs theEventArgs)
			{
			Result aResult;
			ApplicationMode aMode;

			Double aOffsetZ;
			Point3D aPos = null;
			IMeasureDispenserOffsetZView aView;

			aView = this.myParameter as IMeasureDispenserOffsetZView;

			switch (theEventArgs.Command)
				{
				case Commands.MoveDown:
					aMode = this.myPritalio.ApplicationMode;
					// The mode is switched to TeachIn only for the jog and sync. On a failed
					// MoveRelZ the previous mode in aMode is written back before the early return.
					this.myPritalio.ApplicationMode = ApplicationMode.TeachIn;

					// Relative Z step of +0.05 mm; the view is told 0.05, and the machine is then
					// synchronized while still in TeachIn.
					aResult = this.myPritalio.ZAxis.MoveRelZ(0.05);
					if (aResult != Result.OK)
						{
						this.myPritalio.ApplicationMode = aMode;
						this.showMessage(Messages.ErrorInMovement);
						return;
						}

					if (aView != null)
						aView.SetMovementStep(0.05);

					aResult = this.myPritalio.SynchronizeMachine();
					// The previous mode is restored whether or not synchronization succeeded.
					this.myPritalio.ApplicationMode = aMode;

					if (aResult != Result.OK)
						this.showMessage(Messages.ErrorInMovement);

					break;
				case Commands.MoveUp:
					aMode = this.myPritalio.ApplicationMode;
					this.myPritalio.ApplicationMode = ApplicationMode.TeachIn;

					// Relative Z step of -0.01 mm; the view receives the magnitude 0.01.
					aResult = this.myPritalio.ZAxis.MoveRelZ(-0.01);
					if (aResult != Result.OK)
						{
						this.myPritalio.ApplicationMode = aMode;
						this.showMessage(Messages.ErrorInMovement);
						return;
						}

					if (aView != null)
						aView.SetMovementStep(Math.Abs(-0.01));

					aResult = this.myPritalio.SynchronizeMachine();
					this.myPritalio.ApplicationMode = aMode;

					if (aResult != Result.OK)
						this.showMessage(Messages.ErrorInMovement);

					break;
				// Apply re-activates the dispense head and reads the Aimer position in user axes.
				// On failure it shows a message but does not abort, so the operator can retry.
				case Commands.Apply:
					aResult = this.myPritalio.Head.SetActiveHead(HeadTypes.Dispense, false);

					if (aResult == Result.OK)
						aResult = this.myPritalio.Head.GetHeadPosition(HeadTypes.Aimer, CurrentPosition.Useraxis, out aPos);

					if (aResult != Result.OK || aPos == null)
						{
						this.showMessage(Messages.ErrorReceivingPosition);
						return;
						}

					this.myPritalio.Dispenser.GetTopographyOffsetForCurrentPosition(out aOffsetZ);

					// The stored offset is the head Z minus the topography offset and the surface
					// height at the current position, e.g. 5.0 - (0.1 + 1.2) = 3.7.
					aOffsetZ += this.myPritalio.Pen.GetSurfaceHeight(this.myPritalio.Dispenser.MaterialThicknessCurrentPosition_mm);

					this.myPritalio.PritalioSettings.Dispenser.OffsetZ_mm = aPos.Z - aOffsetZ;

					this.Commit();

					break;

				// Cancel aborts without writing any offset.
				case Commands.Cancel:
					this.Abort();

					break;
				default:
					break;
				}
			}

		/// <summary>
		/// Shows a modal OK box on the main frame, with a translated title and the text from
		/// GetText.
		/// </summary>
		private void showMessage(Messages theMessage)
			{
			GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialogOn(GALDELIO.Core.UI.UILogicController.MainFrame, Core.Utility.TranslationController.tr("Auxiliaries.Dispensing Module", this), GetText(theMessage), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}

		/// <summary>
		/// The flag is cleared after use, so a later stop does not switch fast stop on again.
		/// </summary>
		protected override void stopOperation()
			{
			if (myEnableFastStopAtEnd == true)
				{
				if (myPritalio != null)
					{
					this.myPritalio.Cover.SwitchFastStop(true);
					}
				}
			this.myEnableFastStopAtEnd = false;
			}

		/// <summary>
		/// ClientNotInitialized and NoConnection map to the same text. Unlisted values give an
		/// empty string, which is returned untranslated; other texts are translated using the
		/// declaring type's full name as context.
		/// </summary>
		public static string GetText(Messages theMessage)
			{
			String aText;

			switch (theMessage)
				{
				case Messages.DispenseHeadNotActive:
					aText = "Operation aborted because the dispense head is currently not used.";
					break;
				case Messages.ErrorReceivingPosition:
					aText = "Position report error. Operation aborted";
					break;
				case Messages.ClientNotInitialized:
					aText = "No PRITALIO is connected.";
					break;
				case Messages.NoConnection:
					aText = "No PRITALIO is connected.";
					break;
				case Messages.UnknownMode:
					aText = "Unknown mode.";
					break;
				case Messages.ErrorInMovement:
					aText = "Movement error. Operation aborted";
					break;
				case Messages.ServiceAreaNotDefined:
					aText = "The service area is not defined. Complete this definition prior to meausring the Z offset.";
					break;
				default:
					aText = string.Empty;
					break;
				}

			if (!string.IsNullOrEmpty(aText))
				aText = GALDELIO.Core.Utility.TranslationController.tr(aText, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName);

			return aText;
			}

		/// <summary>
		/// The abort, commit, resume and suspend hooks do nothing here; the cleanup lives in
		/// stopOperation.
		/// </summary>
		protected override void abortOperation()
			{
			}

		protected override void commitOperation()
			{
			}

		protected override void resumeOperation()
			{
			}

		protected override void suspendOperation()
			{
			}

		public partial class MeasureOffsetCommandArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
			{
         /// <summary>
         /// The command the view raised, read by the handler's switch.
         /// </summary>
         private Commands m_Command;
			public Commands Command
				{
				get { return this.m_Command; }
				set { this.m_Command = value; }
				}

			public MeasureOffsetCommandArgs(Commands theCommand)
				: base()
				{
				this.m_Command = theCommand;
				}
			}
		}
	}
