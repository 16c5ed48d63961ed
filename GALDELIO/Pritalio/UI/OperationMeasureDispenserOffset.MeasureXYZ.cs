/*
 * Runs one of three dispenser jobs, chosen by the parameter set before the operation starts: a
 * view object selects interactive Z offset measurement, and a Mode value selects XY offset
 * measurement or dispenser cleaning. Any other parameter aborts. For Z, startOperation activates
 * the dispenser head and moves it to the center of the measurement area at a safety height, then
 * turns fast stop off. After that, the view's commands jog the Z axis in small steps until Apply
 * stores the offset or Cancel aborts. Start-up failures show a translated dialog and abort, while
 * jogging failures only show the dialog. stopOperation turns fast stop back on only if it was
 * active before the measurement.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Algo;
using GALDELIO.MachLib.Driver.Algo;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Pritalio.UI
{
   /// <summary>
   /// Implements IParameterizable so the caller can pass a view or a Mode through SetParameter
   /// before start; later handlers read the same field again to reach the view.
   /// </summary>
   public class OperationMeasureDispenserOffset : Core.UI.Common.OperationController, GALDELIO.Core.IContracts.IParameterizable
   {
      public class MeasureOffsetCommandArgs : Core.IContracts.EventArgs.EventArgs
      {
         private Commands m_Command;
         public Commands Command
         {
            get { return m_Command; }
            set { m_Command = value; }
         }

         public MeasureOffsetCommandArgs(Commands theCommand) : base()
         {
            this.m_Command = theCommand;
         }
      }

      public enum Commands
      {
         MoveUp = 0,
         MoveDown,
         Apply,
         Cancel,
      }

      /// <summary>
      /// A parameter of this type selects the interactive Z mode: CommandCalled drives
      /// DispenserOffsetZView_CommandCalled, and SetMovementStep receives the current step size in
      /// mm as a positive number.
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
      /// Maps a message to its translation key and translates it in the scope of this class's full
      /// name, taken via reflection from the declaring type. Every defined value has a key; a value
      /// outside the enum returns an empty string without translating.
      /// </summary>
      public static string GetText(Messages theMessage)
      {
         string myText = string.Empty;
         switch (theMessage)
         {
            case Messages.ClientNotInitialized:
               myText = "MSG_CLIENT_NOT_INITIALIZED";
               break;
            case Messages.DispenseHeadNotActive:
               myText = "MSG_DISPENSE_HEAD_NOT_ACTIVE";
               break;
            case Messages.ErrorInMovement:
               myText = "MSG_ERROR_MOVEMENT";
               break;
            case Messages.ErrorReceivingPosition:
               myText = "MSG_ERROR_GET_POSITION";
               break;
            case Messages.NoConnection:
               myText = "MSG_NO_CONNECTION";
               break;
            case Messages.ServiceAreaNotDefined:
               myText = "MSG_SERVICE_ARE_NOT_DEFINED";
               break;
            case Messages.UnknownMode:
               myText = "MSG_UNKNOWN_MODE";
               break;
         }
         if (string.IsNullOrEmpty(myText))
         {
            return string.Empty;
         }
         return TranslationController.tr(myText, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName);
      }

      /// <summary>
      /// Only OffsetXY and CleanDispenser are accepted as parameter values; OffsetZ is set
      /// internally when a view is passed.
      /// </summary>
      private enum Mode
      {
         Unknown = 0,
         OffsetXY,
         OffsetZ,
         CleanDispenser,
      }

      /// <summary>
      /// The sign is the direction passed to MoveRelZ: MoveDown jogs by +0.05 mm and MoveUp by
      /// -0.01 mm, so one down press covers five times the distance of one up press.
      /// </summary>
      private const double MoveDownwardStep_mm = 0.05;
      private const double MoveUpwardStep_mm = -0.01;

      /// <summary>
      /// Subtracted from the raw surface height to get the start Z; for example, a surface at 12.00
      /// mm gives 11.25 mm, and a result below zero aborts.
      /// </summary>
      private const double SafetyDistanceZ_mm = 0.75;

      private object myParameter;
      private Mode myMode;
      /// <summary>
      /// Holds the fast-stop state from before startMeasureZ switched it off, so stopOperation
      /// restores exactly that state.
      /// </summary>
      private bool myEnableFastStopAtEnd;

      /// <summary>
      /// Kept in a field so connectToEvents removes and re-adds the same delegate instance.
      /// </summary>
      private EventHandler<MeasureOffsetCommandArgs> myMeasureOffsetCommandArgsHandler;

      private Machines.Pritalio.Machine.PritalioController myPritalio;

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
         myPritalio = UILogicController.InstanceRP.MachineController.Pritalio;

         // Success is judged by reading ActiveHead afterwards, not by the returned result; every
         // mode needs the dispenser head.
         myPritalio.Head.SetActiveHead(Machines.Pritalio.HeadTypes.Dispenser, false);
         if (myPritalio.Head.ActiveHead != Machines.Pritalio.HeadTypes.Dispenser)
         {
            showMessage(Messages.DispenseHeadNotActive);
            Abort();
            return;
         }


         // A view parameter takes priority over Mode values.
         IMeasureDispenserOffsetZView myView = myParameter as IMeasureDispenserOffsetZView;
         if (myView != null)
         {
            connectToEvents(myView);
            myMode = Mode.OffsetZ;
            startMeasureZ();
            return;
         }

         // The pattern check matches a boxed Mode; Unknown or OffsetZ passed as a parameter fall
         // through to UnknownMode.
         if (myParameter is Mode)
         {
            if ((Mode)myParameter == Mode.OffsetXY)
            {
               startMeasureXY();
               return;
            }
            else if ((Mode)myParameter == Mode.CleanDispenser)
            {
               startCleanDispenser();
               return;
            }
         }

         showMessage(Messages.UnknownMode);
         myMode = Mode.Unknown;
         Abort();
      }

      private void startCleanDispenser()
      {
         if (myPritalio == null || myPritalio.Dispenser == null)
         {
            showMessage(Messages.ClientNotInitialized);
            Abort();
            return;
         }

         // Commit follows the call directly, so the operation finishes when CleanDispenser
         // returns.
         myPritalio.Dispenser.CleanDispenser();
         Commit();
      }

      private void startMeasureXY()
      {
         if (myPritalio == null || myPritalio.Dispenser == null)
         {
            showMessage(Messages.ClientNotInitialized);
            Abort();
            return;
         }
         // The machine controller's manual-centering handler is passed as the callback for the XY
         // measurement.
         myPritalio.Dispenser.MeasureOffsetXY(UILogicController.InstanceRP.MachineController.onAlignment_ManualCenteringNeeded);
         Commit();
      }

      private void startMeasureZ()
      {

         if (myPritalio == null || !myPritalio.IsConnected)
         {
            showMessage(Messages.ClientNotInitialized);
            Abort();
            return;
         }

         // The measurement area must exist and all its values must be positive, because its center
         // is the XY target below.
         if (myPritalio.PritalioSettings == null ||
            myPritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm == null ||
            !myPritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.AreAllValuesPositive())
         {
            showMessage(Messages.ServiceAreaNotDefined);
            Abort();
            return;
         }


         Point2D myPointToMove = myPritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.Center;

         // XY is reached first, so the later Z move happens above the measurement area center.
         Result myResult = myPritalio.Head.MoveAbs(myPointToMove);

         if (myResult != Result.SUCCESS)
         {
            showMessage(Messages.ErrorInMovement); 
            Abort();
            return;
         }


         double myZValue_mm = myPritalio.Dispenser.SurfaceHeightRaw_mm - SafetyDistanceZ_mm;

         if (myZValue_mm < 0)
         {
            showMessage(Messages.ErrorInMovement); 
            Abort();
            return;
         }

         // With service-area topography present, the local offset is added; for example, 11.25 mm
         // + 0.02 mm gives a target of 11.27 mm.
         if (myPritalio.Dispenser.Topography_ServiceArea != null)
         {
            double myZOffsetFromTopography_mm;
            myPritalio.Dispenser.GetTopographyOffset(myPointToMove, out myZOffsetFromTopography_mm);
            myZValue_mm += myZOffsetFromTopography_mm;
         }

         myResult = myPritalio.ZAxis.MoveAbsZ(myZValue_mm);

         if (myResult != Result.SUCCESS)
         {
            showMessage(Messages.ErrorInMovement); 
            Abort();
            return;
         }

         // Safety Advice: While measurement of dispenser offset fast stop must be deactivated
         myEnableFastStopAtEnd = myPritalio.Cover.IsFastStopActive;
         // The previous state is read first; switching off before reading would make stopOperation
         // see false and leave fast stop off.
         myPritalio.Cover.SwitchFastStop(false);

         // Tells the view the initial step size, the downward step.
         IMeasureDispenserOffsetZView myView = myParameter as IMeasureDispenserOffsetZView;
         if (myView is IMeasureDispenserOffsetZView)
         {
            (myView as IMeasureDispenserOffsetZView).SetMovementStep(MoveDownwardStep_mm);
         }
      }

      /// <summary>
      /// Removing before adding keeps one subscription when the same view is connected again, so
      /// each command runs only once.
      /// </summary>
      private void connectToEvents(IMeasureDispenserOffsetZView theView)
      {
         if (theView != null)
         {
            theView.CommandCalled -= myMeasureOffsetCommandArgsHandler;
            theView.CommandCalled += myMeasureOffsetCommandArgsHandler;
         }
      }

      private void DispenserOffsetZView_CommandCalled(object theSender, MeasureOffsetCommandArgs theEventArgs)
      {
         IMeasureDispenserOffsetZView myView = myParameter as IMeasureDispenserOffsetZView;
         switch (theEventArgs.Command)
         {
            case Commands.MoveUp:
               // Jogging runs in TestOperation mode. On a failed move the handler restores the
               // old mode before returning.
               Machines.Pritalio.ApplicationMode myOldAppMode = myPritalio.ApplicationMode;
               myPritalio.ApplicationMode = Machines.Pritalio.ApplicationMode.TestOperation;

               // MoveUp passes -0.01 mm to MoveRelZ.
               Result myResult = myPritalio.ZAxis.MoveRelZ(MoveUpwardStep_mm);
               if (myResult != Result.SUCCESS)
               {
                  myPritalio.ApplicationMode = myOldAppMode;
                  showMessage(Messages.ErrorInMovement);
                  return;
               }
               
               if (myView != null)
               {
                  // The view always receives the step as a positive magnitude, here 0.01.
                  myView.SetMovementStep(System.Math.Abs(MoveUpwardStep_mm));
               }
               
               // Synchronization still runs in TestOperation mode; the mode is restored before the
               // result is checked, so both outcomes leave the old mode.
               myResult = myPritalio.SynchronizeMachine();

               myPritalio.ApplicationMode = myOldAppMode;

               if (myResult != Result.SUCCESS)
               {
                  showMessage(Messages.ErrorInMovement);
                  return;
               }
               break;

            // Mirrors MoveUp with the +0.05 mm step.
            case Commands.MoveDown:
               myOldAppMode = myPritalio.ApplicationMode;
               myPritalio.ApplicationMode = Machines.Pritalio.ApplicationMode.TestOperation;
               
               myResult = myPritalio.ZAxis.MoveRelZ(MoveDownwardStep_mm);
               if (myResult != Result.SUCCESS)
               {
                  myPritalio.ApplicationMode = myOldAppMode;
                  showMessage(Messages.ErrorInMovement);
                  return;
               }
               if (myView != null)
               {
                  myView.SetMovementStep(MoveDownwardStep_mm);
               }
               
               myResult = myPritalio.SynchronizeMachine();
               
               myPritalio.ApplicationMode = myOldAppMode;

               if (myResult != Result.SUCCESS)
               {
                  showMessage(Messages.ErrorInMovement);
                  return;
               }
               break;

            // Apply reactivates the dispenser head and reads its uncorrected position. The offset
            // is Z minus (the surface height for the current material thickness plus the
            // topography offset); for example, 11.27 − (11.20 + 0.02) = 0.05 mm. On success it
            // commits; otherwise it shows the error and stays open for more jogging.
            case Commands.Apply:
               Result myNewPositionResult = myPritalio.Head.SetActiveHead(Machines.Pritalio.HeadTypes.Dispenser, false);
               if (myNewPositionResult == Result.SUCCESS)
               {
                  Point3D myPosition;
                  Result myGetPositionResult = myPritalio.Head.GetHeadPosition(Machines.Pritalio.HeadTypes.Named, Machines.Pritalio.CurrentPosition.UncorrectedMaterext, out myPosition);
                  if (myGetPositionResult == Result.SUCCESS && myPosition != null)
                  {
                     double myTopographyOffset;
                     myPritalio.Dispenser.GetTopographyOffsetForCurrentPosition(out myTopographyOffset);
                     double mySurfaceHeight = myPritalio.Pen.GetSurfaceHeight(myPritalio.Dispenser.MaterialThicknessCurrentPosition_mm) + myTopographyOffset;
                     myPritalio.PritalioSettings.DispenserSettings.OffsetZ_mm = myPosition.Z - mySurfaceHeight;
                     Commit();
                     return;
                  }
               }
               showMessage(Messages.ErrorReceivingPosition);
               break;

            case Commands.Cancel:
               Abort();
               break;
         }
      }

      /// <summary>
      /// Always shows a modal information dialog on the main frame under the dispenser-info title.
      /// </summary>
      private void showMessage(Messages theMessage)
      {
         IMeasureDispenserOffsetZView myView = myParameter as IMeasureDispenserOffsetZView;
         CProMessageBox.ShowDialogOn(UILogicController.MainFrame,
                                                      TranslationController.tr("TITLE_DISPENSER_INFO", this),
                                                      GetText(theMessage),
                                                      MessageBoxButtons.OK,
                                                      MessageBoxIcon.Information);
      }

      /// <summary>
      /// Switches fast stop back on only if it was on when measurement began, then clears the flag
      /// so a later stop does not switch it on again.
      /// </summary>
      protected override void stopOperation()
      {
         if (myEnableFastStopAtEnd && myPritalio != null)
         {
            myPritalio.Cover.SwitchFastStop(true);
         }
         myEnableFastStopAtEnd = false;
      }

      /// <summary>
      /// Abort, commit, resume and suspend need no extra work here; fast-stop restoring is done
      /// only in stopOperation.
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
   }
}
