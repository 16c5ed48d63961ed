using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using System.Xml.Serialization;


namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Main logic controller for Pritalio.
    /// </summary>

    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        public const int ControlCommand_Connect = (int)OperationID.MachineConnect;
        public const int ControlCommand_Processing = (int)OperationID.ProcessAll;
        public const int ControlCommand_Abort = (int)OperationID.ProcessStop;
        public const int ControlCommand_ToolLibrary = (int)GALDELIO.Core.UI.OperationID.ToolLibrary;

        #region private fields

        /// <summary>
        ///  The machines connection mutex.
        /// </summary>
        private Mutex myConnectionMutex;

        #region thread and process pause trial version

        private object myLockObject = new object();

        #endregion thread and process pause trial version

        private bool myIsMutexOwnedHere;

        private Result myMachineError = Result.RESULT_OK;

        private Point3D myZeroPos;

        private int myDefaultDrillSpeed;

        private int myDefaultMillSpeed;

        private List<ToolOfToolHolder> myToolInHolder = new List<ToolOfToolHolder>();

        /// <summary>
        /// Actual processing time in s
        /// </summary>
        private double myStartProcessTime_s;

        /// <summary>
        /// last three axes position
        /// </summary>
        private Point4D myLastPos;

        /// <summary>
        /// Is the machine waiting during dispenser tool change until the dispenser is dismounted manually 
        /// </summary>
        private bool myIsWaitingForDispenserDismount;

        /// <summary>
        /// Actual processing cycles
        /// </summary>
        private double myStartProcessCycles;

        private uint myTransactionID;

        private EventHandler myEventNotification;

        private EventHandler<CancelEventArgs> myManualCoordinatesEntered;

        private bool myHoldVacuumAfterProcess;

        private double myProcessingZPos;

        private bool myOldMouseMoverActive;

        private bool myOldMouseMoverEnabled;

        private bool myOldJoystickActive;

        public EventHandler<Point4DEventArgs> MachiningPointClicked;

        /// <summary>
        /// Is the mouse mover active?
        /// </summary>
        private bool myIsMouseMoverActiv;

        /// <summary>
        /// Has the connection to the camera already been lost in the past?
        /// </summary>
        private bool myIsCameraConnectionLost;

        /// <summary>
        /// FastStop-Error appeared
        /// </summary>
        private bool myFastStopError;

        /// <summary>
        /// FastStop-Error occured at
        /// </summary>
        private string myFastStopErrorTime;

        /// <summary>
        /// Fault-ID-Counter  
        /// </summary>
        private int myFaultID;

        /// <summary>
        /// counter to check count of machine started procedures
        /// </summary>
        private int myMachineErrorCount;
        /// <summary>
        /// status of gas pressure inside the machine
        /// </summary>
        private PressureState myPressureState;

        private bool m_SMCUFaststopCleanupActive;

        /// <summary>
        /// timer to update cover state
        /// </summary>
        private System.Windows.Forms.Timer myCoverTimer;

        /// <summary>
        /// is currently a tool exchange running?
        /// </summary>
        private bool myWaitOnToolExchange;

        /// <summary>
        /// saved cover state to show message boxes about cover state changes
        /// </summary>
        private CoverState myCoverState;

        /// <summary>
        /// current application mode
        /// </summary>
        private ApplicationMode myApplicationMode;

        /// <summary>
        /// timer to show to remind the user to close the cover
        /// </summary>
        private System.Windows.Forms.Timer myPauseTimer;

        private bool myIsPause;

        /// <summary>
        /// before production layout
        /// </summary>
        private string myBeforeProductionLayout;

        /// <summary>
        /// remembers main safety door closed status
        /// </summary>
        private TripleState myIsLocked;

        /// <summary>
        /// reference to first phase
        /// </summary>
        private PhaseDescriptorObject myFirstPhase;
        private bool myDoReadFiducials;
        private long myProcessingTicks;
        private bool myOldMirroredSide;

        /// <summary>
        /// is it necessary to be zoomed while running through the phases?
        /// </summary>
        private bool myIsAutozoomed;

        private PhaseDescriptorObject myCurrentPhase;

        private bool isSilentMode;

        private ProcessTask myProcessTask;

        private bool isAlignmentActive;

        private bool isAlignmentAborted;

        #region activated phases related members

        /// <summary>
        /// contains all active perspective. key phase id, value three reference coordinate systems in
        /// a specific order: reference coordinates
        /// </summary>
        internal Dictionary<PhaseID, CAATransformationBuilder> myAlignments;

        /// <summary>
        /// toolpath element transformations for alignment checks
        /// </summary>
        private IList<MachineLogicController.sToolpathElement> myToolpathElements = new List<MachineLogicController.sToolpathElement>();

        /// <summary>
        /// activated toolpath ids
        /// </summary>
        private IList<Int32> myToolpathIDs = new List<Int32>();

        /// <summary>
        /// descriptor of activated phases
        /// </summary>
        private IList<PhaseDescriptorObject> myPhases = new List<PhaseDescriptorObject>();

        /// <summary>
        /// Indexes are pahse_index, toolpath_index, transaction_id, elements
        /// </summary>
        private IList<IDictionary<int, IList<Toolpath2DElement>>> myElementList;
        #endregion activated phases related members

        private int myToolpathInProcess = 0;

        private Rect2D myProcessingArea = new Rect2D();

        private bool myAtomicTransaction;

        private int myElementNumber;

        private int myOldElementNumber;

        private uint myOldTransactionID;

        /// <summary>
        /// spooler has been paused by incomming error
        /// </summary>
        private uint mySpoolerPauseID;

        private System.Windows.Forms.Timer mySpoolerTimer;

        /// <summary>The spooler hands the job's elements to the machine, one at each tick of its timer.</summary>
        public MachineLogicController()
        {
            mySpoolerTimer = new System.Windows.Forms.Timer();
            mySpoolerTimer.Tick += processSpooler;
        }

        private bool isSpoolerActive;

        private bool isProcessActive;

        private bool isCoverOpenUnderProcess;
        private bool myIsProcessAborted;

        /// <summary>
        /// Defines if the exposure process is active at the moment.
        /// If this flag is set, all form field are locked against changes during the process.
        /// </summary>
        private bool myIsMachineActive;

        private Point2D myLastProcessPos;
        private double myCurrentDepth;
        private double myDepthToolpath;
        private double myDepthSteps;
        private bool myDoDustBuster;

        /// <summary>
        /// currently executed tool repetition. first one is 1.
        /// </summary>
        private int myToolRepetitionCount;
        private double myContourSpeed;
        private uint myProcessTransactionID;
        private int[] myToolpathTransactionLink = new int[0];
        private double[] myToolpathElementLength = new double[0];

        /// <summary>
        /// last in the system fine adjusted tool id
        /// </summary>
        private int myLastFineAdjustedToolID;

        /// <summary>
        /// false, if and only if at the moment no fine adjustment of a tool is being performed
        /// </summary>
        private bool myIsCurrentlyPerformingFineAdjustment;

        /// <summary>
        /// false, if and only if after a last tool exchange failure the state is still "dirty"
        /// </summary>
        private bool myWasLastToolChangeOK;

        // If a Tool change is aborted, the 3D-Video shows this tool instead of Tool 0
        private int myAbortedToolID;

        // If a Tool change is aborted, this Values have to be saved for the next start.
        // reached machining time for this tool (in s).
        private double myAbortedToolCycle;
        // reached deep of this tool in this cycle (in mm)
        private double myAbortedToolDepth;

        // Is there a necessary tool change?
        // should a tool change command be ignored? -> jump to the start position
        private bool myIgnoreToolChange;

        private string myToolInUseID;

        private double myToolInUseCycle;

        private double myToolInUseMaxCycle;

        private bool isFirstPhase;

        private bool isFirstToolChange;

        #region new warmup procedure
        private bool myWarmUpRunning;
        #endregion
        #region new stuff for milling width measurement
        /// <summary>
        /// Is it necessary to measure the milling width after tool exchange?
        /// </summary>
        private bool isMeasureManualMillingWidthNecessary;

        /// <summary>
        /// Is it necessary to measure the milling width during milling process?
        /// </summary>
        private bool isCheckMillingWidth;

        /// <summary>
        /// Triggers the UI messages for manual tool changes.
        /// </summary>
        public EventHandler<IdAndBoolEventArgs> ManualToolChangeActive;

        /// <summary>
        /// Triggers the UI message for manual forced alignment.
        /// </summary>
        private EventHandler<GALDELIO.Pritalio.Machines.Machine.ToolExchangeNeededEventArgs> ManualForcedAlignmentRequest;
        #endregion

        #region modify iovs raw data

        /// <summary>
        /// A string constant for the logging operation "None tool".
        /// </summary>
        private string m_NoneToolString;

        /// <summary>
        /// A string constant for the logging operation "Unknown tool".
        /// </summary>
        private string m_UnknownToolString;

        private IDictionary<MachineState, bool> myStateCash;

        #endregion

        #endregion private fields

        #region static stuff

        private static string _ListTab;
        private static Predicate<Transformation> myFinderRuleColor;
        private static Predicate<Transformation> myFinderRuleBoard;
        #endregion static stuff

        #region public properties

        public PritalioController Pritalio
        {
            get { return (PritalioController)myMachine; }
        }

        #endregion

        #region private properties

        private MachineMessages Messages
        {
            get { return (MachineMessages)myMessages; }
        }

        #endregion private properties

        #region private methods

        /// <summary>
        /// checks whether the targetted machine position lies inside the safety zone of the tool holder
        /// </summary>
        /// <param name="theTargetPoint">coordinate point which will be accessed by the machine</param>
        /// <returns>true if the target point must not be accessed</returns>
        private bool isMoveIntoToolHolderSafetyZone(Point4D theTargetPoint)
        {
            Point2D adjustedHeadPosition;

            // Without a defined machine there is nothing to protect, so no move is blocked here.
            if (Pritalio == null)
            {
                return false;
            }

            // With manual tool exchange the zone check is skipped and every target is allowed.
            if (Pritalio.TypeOfToolExchange == ToolExchangeType.MANUAL)
            {
                return false;
            }

            // The check runs on the main-head equivalent of the target, so a camera, dispenser or
            // laser offset is taken into account before testing the zone.
            var result = Pritalio.Head.ConvertToMainHeadPosition(new Point2D(theTargetPoint), out adjustedHeadPosition);

            // If the position cannot be converted to main-head coordinates the move is refused, so
            // an unknown position is never let through.
            if (Result.RESULT_OK != result)
            {
                return true;
            }

            // The tool-holder zone is the machine's own: the head behind the taught tool magazine
            // (an untaught magazine has no spot placed, LastDefinedPos -1).
            return Pritalio.ToolController.ToolHolderMagazine != null && Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos > 0
                && Pritalio.ToolController.ToolExchange != null && Pritalio.ToolController.ToolExchange.isHeadBehindMagazine(adjustedHeadPosition);
        }

        /// <summary>
        /// Handles jog input: the event values are deltas added to the current reference position,
        /// and an axis delta near zero leaves that axis unmoved.
        /// </summary>
        public void OnPositionChanged(Object sender, Point4DEventArgs theArgs)
        {
            // arguments are relative to last position

            Result res;

            double targetZ;
            double targetW;

            CancelEventArgs args;

            // The current position is read fresh before every jog, so the deltas are added to the
            // real position and not to a stale one.
            res = this.Pritalio.Head.GetHeadPosition(CurrentPosition.REFERENCE, out myLastPos);

            // If the position cannot be read, no move is sent, because the target would be
            // computed from a wrong base.
            if (Result.RESULT_OK != res)
            {
                quickError("", this);
                return;
            }

            targetZ = theArgs.Z + myLastPos.Z;
            targetW = theArgs.Z2 + myLastPos.Z2;

            // A W delta under 0.001 counts as no W movement; positive infinity is passed as the
            // target and stands for "leave this axis where it is". Example: W delta 0.0004 leaves
            // W unchanged instead of moving it by 0.0004.
            if (Math.Abs(theArgs.Z2) < 0.001)
            {
                targetW = Double.PositiveInfinity;
            }

            // Same rule for Z: a Z delta under 0.001 means Z is not moved.
            if (Math.Abs(theArgs.Z) < 0.001)
            {
                targetZ = Double.PositiveInfinity;
            }
            else if ((targetZ > 0.0) && (myManualCoordinatesEntered != null))
            {
                myManualCoordinatesEntered(this, args = new CancelEventArgs(false));

                if (args.Cancel)
                {
                    return;
                }
            }

            // X and Y are always moved by their deltas, even when they are zero, because they have
            // no near-zero rule like Z and W.
            Point4D nextPosition = new Point4D(theArgs.X + myLastPos.X, theArgs.Y + myLastPos.Y, targetZ, targetW);

            // The zone check runs on the final absolute target, so a chain of small jogs cannot
            // creep into the zone step by step.
            if (this.isMoveIntoToolHolderSafetyZone(nextPosition))
            {
                quickError("", this);
                return;
            }

            var positioningView = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;

            // All three axes are shown busy for the time of the move and set back to OK
            // afterwards. The reset depends on MoveToAbsPos returning normally.
            positioningView.SetErrorReading('X', Result.RESULT_BUSY);
            positioningView.SetErrorReading('Y', Result.RESULT_BUSY);
            positioningView.SetErrorReading('Z', Result.RESULT_BUSY);

            MoveToAbsPos(nextPosition);

            positioningView.SetErrorReading('X', Result.RESULT_OK);
            positioningView.SetErrorReading('Y', Result.RESULT_OK);
            positioningView.SetErrorReading('Z', Result.RESULT_OK);
        }
        #endregion private methods

        #region public properties

        /// <summary>
        /// Returns the configured first reference hole only when it is enabled and differs from the
        /// undefined marker; otherwise it returns (-1, -1), which callers treat as "no hole".
        /// </summary>
        public override Point2D FirstReferenceHole
        {
            get
            {
                if ((Pritalio != null) && (Pritalio.PritalioSettings != null))
                {
                    if (Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mmSpecified &&
                        (Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm != null))
                    {
                        return Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm;
                    }

                    else
                    {
                        return new Point2D(-1, -1);
                    }
                }

                return new Point2D(-1, -1);
            }
        }

        /// <summary>
        /// Same rule as the first reference hole: (-1, -1) when the machine, the configuration, the
        /// enable flag or a defined value is missing.
        /// </summary>
        public override Point2D SecondReferenceHole
        {
            get
            {
                if ((Pritalio != null) && (Pritalio.PritalioSettings != null))
                {
                    if (Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mmSpecified &&
                        (Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm != null))
                    {
                        return Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm;
                    }

                    else
                    {
                        return new Point2D(-1, -1);
                    }
                }

                return new Point2D(-1, -1);
            }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Dispatches special tasks by id. Unknown ids and the Z1/Z2 axis switches do nothing.
        /// </summary>
        public void OnSpecialTaskActivated(Object theSender, IdEventArgs theArgs)
        {
            switch ((SpecialTask)theArgs.ID)
            {
                case SpecialTask.MoveHome:
                    MoveToHome();
                    break;

                case SpecialTask.MovePause:
                    MoveToPause();
                    break;

                case SpecialTask.MoveZero:
                    MoveToZero();
                    break;

                case SpecialTask.MoveByMouse:
                    // The mouse cursor is refreshed before the mouse mover is toggled; the view
                    // may be null, and then only the toggle happens.
                    MachViewController machView = CPro2DBase.UI.OperationUtilities.GetMachiningView();

                    if (machView != null)
                    {
                        machView.VPort.Refresh();
                    }

                    MouseMoverActive = !MouseMoverActive;
                    break;

                case SpecialTask.HeadUpDown:
                    togglePenUpDown();
                    break;

                case SpecialTask.Switch2CameraHead:
                    // The head is switched with the pen up, and only then is the camera switched
                    // on.
                    switchHeadTypePenUp(HeadTypes.CAMERA);
                    switchCamera(SwitchState.ON);
                    break;

                case SpecialTask.Switch2DispenserHead:
                    // The current head type is saved before switching, so it can be put back if
                    // the dispenser tool change does not finish with an OK status.
                    HeadTypes headType = Pritalio.Head.ActiveHead;

                    switchHeadTypePenUp(HeadTypes.DISPENSER);

                    // A failed or cancelled dispenser change returns to the previous head, so the
                    // head type does not point at a dispenser that is not mounted.
                    if (!isOKStatus(processDispenserToolChange(null)))
                    {
                        switchHeadType(headType);
                    }
                    break;

                case SpecialTask.Switch2MilDrilHead:
                    switchHeadTypePenUp(HeadTypes.MILDRILL);
                    break;

                case SpecialTask.Switch2LaserHead:
                    switchHeadTypePenUp(HeadTypes.LASER);
                    break;

                case SpecialTask.Switch2Z1Axis:
                    break;

                case SpecialTask.Switch2Z2Axis:
                    break;

                case SpecialTask.SpindleOnOff:

                    // Switching the spindle selects the mill/drill head first, except when the
                    // laser head is active; in that case the toggle is applied to the laser head.
                    if (Pritalio.Head.ActiveHead != HeadTypes.LASER)
                    {
                        switchHeadType(HeadTypes.MILDRILL);
                    }

                    toggleSpindleState();

                    break;

                case SpecialTask.VacuumOnOff:

                    vacuumState = !vacuumState;
                    break;

                case SpecialTask.CleanDispenser:
                    cleanDispenser();
                    break;

                case SpecialTask.ChangePhase:

                    // the machining view shows the phase the positioning panel selected
                    UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation();

                    break;

                case SpecialTask.CameraAutofocus:

                    // Autofocus needs a camera; without one the task is silently ignored.
                    if (myMachine.Camera != null)  // only if camera available
                    {
                        // The focus offset is set before autofocus starts, so the run uses that
                        // offset.
                        myMachine.Camera.FocusController.MoveToFocusHeight(-1.0);
                        myMachine.Camera.FocusController.AutoFocus();
                    }

                    break;

                case SpecialTask.CameraBrightMinus:

                    changeCameraLight(false);

                    break;

                case SpecialTask.CameraBrightPlus:

                    changeCameraLight(true);

                    break;

                case SpecialTask.ReAdjustTool:

                    manualReadjustTool();

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// shows a warning and cancels exiting while the connected machine is still operating
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onApplicationPreExiting(Object theSender, System.ComponentModel.CancelEventArgs theArgs)
        {
            // Exiting is cancelled only when a machine exists, is connected and is still
            // operating; in every other case the application may close.
            if ((null != myMachine) &&
                Pritalio.IsConnected &&
                IsMachineOperating)
            {
                quickInfo("Misc_File_CloseWarning", this);

                // Setting Cancel stops the exit; the user sees the warning and has to stop the
                // work first.
                theArgs.Cancel = true;
            }
        }


        /// <summary>
        /// disconnects the machine when the application exits.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onApplicationExiting(Object theSender, EventArgs theArgs)
        {
            // On exit the connected machine loses its handlers before the disconnect, so no error
            // or camera events reach this controller while the machine is being torn down.
            if (myMachine != null)
            {
                if (Pritalio.IsConnected)
                {
                    Pritalio.EventsAndMessages.ErrorOccured -= onErrorOccured;
                    Pritalio.CommunicationController.CameraInfo -= onCameraInfo;

                    MachineDisconnect();
                }

                // Disconnect is called even when IsConnected is false, and the reference is
                // cleared afterwards, so later checks on myMachine see no machine.
                Pritalio.Connection.DisconnectDevice();
                myMachine = null;
            }
        }

        #endregion public methods

        #region members the pieces call

        /// <summary>
        /// Index of the X readout among the main frame's axis panels (X, Y, Z and two further axes follow it).
        /// </summary>
        private const int SPAxisIndex = 0;

        /// <summary>
        /// Handlers of <see cref="ToolDeeperThanPenUpHeight"/>.
        /// </summary>
        private EventHandler myToolDeeperThanPenUpHeight;

        /// <summary>
        /// Handlers of <see cref="MachineMovingDown"/>.
        /// </summary>
        private EventHandler<CancelEventArgs> myMachineMovingDown;

        /// <summary>
        /// True when no user works at the program (no interactive session), so no message box may block.
        /// </summary>
        private bool IsUnattendedMode
        {
            get { return !Environment.UserInteractive; }
        }

        /// <summary>
        /// Group of the factory parameters 2083 to 2086, as UILogicController registers them.
        /// </summary>
        private static string factoryParameterGroup
        {
            get { return eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(115892L); }
        }

        /// <summary>
        /// Name of this system (the computer), under which its own preferences are kept.
        /// </summary>
        private static string GetSystemNick()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// A click in the machine view moves the head while the machine works only when the mouse mover is on.
        /// </summary>
        private bool isClickMoveAllowed()
        {
            return MouseMoverActive;
        }

        /// <summary>
        /// Disconnects the machine; the positioning panel then shows no machine.
        /// </summary>
        public void MachineDisconnect()
        {
            if (Pritalio == null)
                return;
            Pritalio.Connection.DisconnectDevice();
            FormMainFrame aFrame = UILogicController.MainFrame as FormMainFrame;
            if (aFrame != null && aFrame.PositioningViewFrame != null)
                aFrame.PositioningViewFrame.IsConnected = false;
        }

        /// <summary>
        /// Caption prefix of the connection and start-up messages: the main window's title.
        /// </summary>
        private string myWindowName
        {
            get { return UILogicController.MainFrame.Text + ": "; }
        }

        /// <summary>
        /// Set while a head switch runs.
        /// </summary>
        private bool IsBusy { get; set; }

        /// <summary>
        /// Shows the wait cursor on the main window, or the default cursor again.
        /// </summary>
        private void setWaitCursor(bool isWaiting)
        {
            UILogicController.MainFrame.Cursor = isWaiting ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// Writes a diagnostic line of the given context to the debug output.
        /// </summary>
        private void DebugPrint(string theText, object theContext)
        {
            System.Diagnostics.Debug.WriteLine(theText, theContext.GetType().Name);
        }

        #endregion
    }
}
