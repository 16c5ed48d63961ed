/*
 * Static call helpers for the Pritalio machine logic controller. Most of them take their operands
 * as object, cast each to a concrete machine, settings, view or WinForms type, and forward to one
 * member of it. Because helpers both accept and return object, results chain: a controller read by
 * one helper, such as the transactions, the spindle motor or the machine processing, is handed to
 * another that casts it back before use. A wrong runtime type raises InvalidCastException at the
 * cast, and a null operand fails with NullReferenceException wherever the helper reads a member of
 * it. Every helper is marked NoInlining, so the JIT keeps each as its own call frame, and none of
 * them holds a field.
 */
using GALDELIO.CPro2DBase.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;
using AxisID = GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID;
using ExhaustState = GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState;
using PenState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState;
using ToolType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType;
using InfoEventArgs = GALDELIO.Core.Client.InfoEventArgs;
using Point2D = GALDELIO.Core.Utility.Point2D;
using Point4D = GALDELIO.Core.Utility.Point4D;
using Rect3D = GALDELIO.Core.Utility.Maths.Rect3D;
using ThreadSafeAccess = GALDELIO.Core.Utility.UI.ThreadSafeAccess;
using PhaseDescriptorObject = GALDELIO.Core.OCC.Common.PhaseDescriptorObject;
using ToolpathModel = GALDELIO.Core.OCC.Common.ToolpathModel;
using ToolInstance = GALDELIO.Core.ToolLibrary.ToolInstance;
using ToolTask = GALDELIO.Core.ToolLibrary.ToolTask;
using OperationController = GALDELIO.Core.UI.Common.OperationController;
using CProMessageBox = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox;
using ViewController = GALDELIO.Core.UI.View3D.ViewController;
using SystemType = GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType;
using PritalioController = GALDELIO.Pritalio.Machines.Machine.PritalioController;
using TransactionEventArgs = GALDELIO.Pritalio.Machines.Machine.TransactionEventArgs;
using PritalioErrorEventArgs = GALDELIO.Pritalio.Machines.Machine.ErrorEventArgs;
using Head_Pritalio = GALDELIO.Pritalio.Machines.Auxiliaries.Head_Pritalio;
using Pen = GALDELIO.Pritalio.Machines.Auxiliaries.PenController.Pen;
using Spindle = GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor.SpindleMotor;
using ToolController = GALDELIO.Pritalio.Machines.ToolControlling.ToolController;
using PritalioSettings = GALDELIO.Pritalio.Machines.SettingsManagement.Settings;
using ToolControllerUtility = GALDELIO.Pritalio.Machines.Common.ToolControllerUtility;
using ToolTypeExtensions = GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions;
using Transaction2DBase = GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling.Transaction2DBase;
using ZAxis2DBase = GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes.ZAxis2DBase;
using Vacuum = GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner.Vacuum;
using Cover2DBase = GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches.Cover2DBase;
using CameraInfoEventArgs = GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraInfoEventArgs;
using Movement2DMachines = GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling.Movement2DMachines;
using CameraInfoCodes = GALDELIO.CPro2DBase.Machines.Enumerations.CameraInfoCodes;
using MachineSettings = GALDELIO.CPro2DBase.Machines.Settings.MachineSettings;
using Settings_Dimensions = GALDELIO.CPro2DBase.Machines.Settings.Settings_Dimensions;
using Settings_Material = GALDELIO.CPro2DBase.Machines.Settings.Settings_Material;
using Machine2D = GALDELIO.CPro2DBase.Machines.Controller.Machine2D;
using PlacementModel = GALDELIO.CPro2DBase.OCC.Algo.PlacementModel;
using MachineProcessDatas = GALDELIO.CPro2DBase.UI.MachineProcessDatas;
using PhaseID = GALDELIO.CPro2DBase.UI.PhaseID;
using MachineMessages = GALDELIO.CPro2DBase.UI.MachineMessages;
using FormMainFrame = GALDELIO.CPro2DBase.UI.FormMainFrame;
using BaseUILogicController = GALDELIO.CPro2DBase.UI.UILogicController;
using DockControl = TD.SandDock.DockControl;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Specifies the functions needed for the machine logic
    /// </summary>
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region Call helpers

        /// <summary>
        /// Writes Y on the caller's own Point4D instance. The assignment through the cast compiles
        /// only for a reference type, so the change is seen by every holder of that point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPointY(object thePoint, double theValue)
        {
            ((Point4D)thePoint).Y = theValue;
        }

        /// <summary>
        /// Returns the controller's transactions as object. SetCurrentTransactionId casts that same
        /// value to Transaction2DBase, so the two chain only while the runtime object is of that
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTransactions(object theController)
        {
            return ((PritalioController)theController).Transactions;
        }

        /// <summary>
        /// Stores the id on the transactions object. GetTransactionId reads such an id from a
        /// TransactionEventArgs, so an id taken from an event can be written back here as the
        /// current one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentTransactionId(object theTransactions, uint theTransactionId)
        {
            ((Transaction2DBase)theTransactions).CurrentTransactionId = theTransactionId;
        }

        /// <summary>
        /// Converts a Point4D into a Point2D and returns it as object. It can then feed
        /// GetDistance, MoveHeadAbs, MoveHeadArcAbsolute or MoveTableAbs, which all cast back to
        /// Point2D.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToPoint2D(object thePoint)
        {
            return ((Point4D)thePoint).ToPoint2D();
        }

        /// <summary>
        /// Both operands must be Point2D instances, for example results of ToPoint2D; the value
        /// comes from Point2D.DistanceTo of the first toward the second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDistance(object theFrom, object theTo)
        {
            return ((Point2D)theFrom).DistanceTo((Point2D)theTo);
        }

        /// <summary>
        /// Returns the head's Result for an absolute move to a Point2D target. MoveHeadAbsXY makes
        /// the same kind of head call but takes the coordinates as two doubles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result MoveHeadAbs(object theHead, object thePoint)
        {
            return ((Head_Pritalio)theHead).MoveAbs((Point2D)thePoint);
        }

        /// <summary>
        /// Like MoveHeadAbs but calls the head's arc move, passing theHeight through unchanged
        /// alongside the Point2D target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result MoveHeadArcAbsolute(object theHead, object thePoint, double theHeight)
        {
            return ((Head_Pritalio)theHead).MoveArcAbsolute((Point2D)thePoint, theHeight);
        }

        /// <summary>
        /// Returns the AxisID that the Z axis object reports as its code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AxisID GetZAxisCode(object theZAxis)
        {
            return ((ZAxis2DBase)theZAxis).ZAxisCode;
        }

        /// <summary>
        /// Writes Z2 on the caller's Point4D in place, as SetPointY does for Y.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPointZ2(object thePoint, double theValue)
        {
            ((Point4D)thePoint).Z2 = theValue;
        }

        /// <summary>
        /// Returns the phase descriptor's Technology value as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTechnology(object thePhase)
        {
            return ((PhaseDescriptorObject)thePhase).Technology;
        }

        /// <summary>
        /// Reads the remaining processing cycle for the given phase from the process data; the
        /// phase id is forwarded as the base PhaseID type the data object takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRemainingCycle(object theDatas, PhaseID thePhaseId)
        {
            return ((MachineProcessDatas)theDatas).GetRemainingProcessingCycle((GALDELIO.CPro2DBase.UI.PhaseID)thePhaseId);
        }

        /// <summary>
        /// Local wall-clock time, not UTC. Subtracting two results gives a TimeSpan that shifts if
        /// the system clock or daylight saving changes between the reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// One tick is 100 nanoseconds, so 10,000,000 ticks give a one-second TimeSpan and
        /// 600,000,000 ticks give one minute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan TimeSpanFromTicks(long theTicks)
        {
            return TimeSpan.FromTicks(theTicks);
        }

        /// <summary>
        /// Hands the estimate, in seconds, to the positioning view frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetViewEstimation(object theViewFrame, double theSeconds)
        {
            ((ViewFramePositioning)theViewFrame).SetEstimation(theSeconds);
        }

        /// <summary>
        /// The operand must implement ICollection&lt;PhaseDescriptorObject&gt; itself. A
        /// List&lt;PhaseDescriptorObject&gt; or an array works, but a lazily built IEnumerable or a
        /// List of a derived element type throws InvalidCastException, since ICollection&lt;T&gt;
        /// is not covariant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPhaseCount(object thePhases)
        {
            return ((ICollection<PhaseDescriptorObject>)thePhases).Count;
        }

        /// <summary>
        /// Reads the transaction id carried by a transaction event; see SetCurrentTransactionId for
        /// writing one back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint GetTransactionId(object theArgs)
        {
            return ((TransactionEventArgs)theArgs).TransactionId;
        }

        /// <summary>
        /// Returns the logic controller's machine processing object as object. FinishElement takes
        /// exactly this value and casts it to MachineProcessingController.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMachineProcessing(object theLogicController)
        {
            return ((UILogicController)theLogicController).MachineProcessing;
        }

        /// <summary>
        /// Calls elementFinisher with the toolpath element index; the processing object must be a
        /// MachineProcessingController, otherwise the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FinishElement(object theProcessing, int theToolpathElementIndex)
        {
            ((MachineProcessingController)theProcessing).elementFinisher(theToolpathElementIndex);
        }

        /// <summary>
        /// Asks the view displayer for the processed presentation at theIndex and returns whatever
        /// it produces as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DrawProcessed(object theDisplayer, int theIndex)
        {
            return ((MachineViewDisplayer)theDisplayer).DrawProcessedPresentation(theIndex);
        }

        /// <summary>
        /// Same cast rule as GetPhaseCount, here for collections of sToolpathElement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetToolpathElementCount(object theElements)
        {
            return ((ICollection<sToolpathElement>)theElements).Count;
        }

        /// <summary>
        /// Calls RefreshTheView on the same MachineViewDisplayer type that DrawProcessed uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RefreshView(object theDisplayer)
        {
            ((MachineViewDisplayer)theDisplayer).RefreshTheView();
        }

        /// <summary>
        /// Returns the toolpath model as object; GetToolOfToolpath casts it back to ToolpathModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolpathModel(object theDatas)
        {
            return ((MachineProcessDatas)theDatas).ToolpathModel;
        }

        /// <summary>
        /// Returns the tool number the model records for the toolpath at theIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetToolOfToolpath(object theModel, int theIndex)
        {
            return ((ToolpathModel)theModel).GetTool(theIndex);
        }

        /// <summary>
        /// Starts a WinForms timer, whose Tick events are raised on the thread that runs the owning
        /// message loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartTimer(object theTimer)
        {
            ((System.Windows.Forms.Timer)theTimer).Start();
        }

        /// <summary>
        /// True when the vacuum reports its cleaner as OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsVacuumOK(object theVacuum)
        {
            return ((Vacuum)theVacuum).IsVacuumCleanerOK;
        }

        /// <summary>
        /// Returns the spindle motor as object for GetExpectedMotorRotation,
        /// GetCurrentMotorRotation and SetSpindleRotation, which cast it back to SpindleMotor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpindleMotor(object theController)
        {
            return ((PritalioController)theController).SpindleMotor;
        }

        /// <summary>
        /// Expected rotation of the spindle; GetCurrentMotorRotation reads the current one for
        /// comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetExpectedMotorRotation(object theSpindle)
        {
            return ((Spindle)theSpindle).ExpectedMotorRotation;
        }

        /// <summary>
        /// Runs the action through ThreadSafeAccess.InvokeIfRequired for the given control.
        /// theAction must be an Action; a delegate of any other type, even with the same signature,
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeOnControl(object theControl, object theAction)
        {
            ThreadSafeAccess.InvokeIfRequired((Control)theControl, (Action)theAction);
        }

        /// <summary>
        /// Integer info code of the event; GetInfoCodeDescription reads the matching description
        /// from the same args.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetInfoCode(object theArgs)
        {
            return ((InfoEventArgs)theArgs).InfoCode;
        }

        /// <summary>
        /// Sets IsOperating on the positioning view frame; the other SetIs helpers set the sibling
        /// flags the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsOperating(object theViewFrame, bool value)
        {
            ((ViewFramePositioning)theViewFrame).IsOperating = value;
        }

        /// <summary>
        /// Returns the dimension settings as object for GetMaxZ2 and GetSoftFrame, which cast it to
        /// Settings_Dimensions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDimensions(object theSettings)
        {
            return ((MachineSettings)theSettings).Dimensions;
        }

        /// <summary>
        /// Maximum Z2 in millimetres from the dimension settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMaxZ2(object theDimensions)
        {
            return ((Settings_Dimensions)theDimensions).MaxZ2_mm;
        }

        /// <summary>
        /// Lowest Z of a Rect3D. GetZMax gives the highest, so the Z span is GetZMax minus GetZMin,
        /// for example 40 minus 5 gives 35.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetZMin(object theRect)
        {
            return ((Rect3D)theRect).ZMin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetZMax(object theRect)
        {
            return ((Rect3D)theRect).ZMax;
        }

        /// <summary>
        /// Id of the tool controller's active tool; PickToolFromMagazin compares this value before
        /// and after a pick.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetActiveToolId(object theToolController)
        {
            return ((ToolController)theToolController).ActiveToolId;
        }

        /// <summary>
        /// GetSurfaceHeight and GetSettingsPenUpHeight both read Pritalio settings in millimetres,
        /// while GetPenUpHeight reads the pen-up height from a Pen instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetSurfaceHeight(object theSettings)
        {
            return ((PritalioSettings)theSettings).SurfaceHeight_mm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPenUpHeight(object thePen)
        {
            return ((Pen)thePen).PenUpHeight_mm;
        }

        /// <summary>
        /// Invokes the handler synchronously with the given sender and args. A null handler throws
        /// NullReferenceException here, so check for subscribers first; args must derive from
        /// EventArgs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeEventHandler(object theHandler, object theSender, object theArgs)
        {
            ((EventHandler)theHandler).Invoke(theSender, (EventArgs)theArgs);
        }

        /// <summary>
        /// Returns the process data's phase model as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPhaseModel(object theDatas)
        {
            return ((MachineProcessDatas)theDatas).PhaseModel;
        }

        /// <summary>
        /// Asks the placement model whether the toolpath at thePhaseIndex is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsToolpathEmpty(object thePlacementModel, int thePhaseIndex)
        {
            return ((PlacementModel)thePlacementModel).IsToolpathEmpty(thePhaseIndex);
        }

        /// <summary>
        /// Sets IsStartAllowed on the positioning view frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsStartAllowed(object theViewFrame, bool value)
        {
            ((ViewFramePositioning)theViewFrame).IsStartAllowed = value;
        }

        /// <summary>
        /// Returns the soft frame from the dimension settings as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSoftFrame(object theDimensions)
        {
            return ((Settings_Dimensions)theDimensions).SoftFrame_mm;
        }

        /// <summary>
        /// Reads the static HasMagazin flag of OperationToolMagazin, so no operand is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasToolMagazin()
        {
            return OperationToolMagazin.HasMagazin;
        }

        /// <summary>
        /// Moves the controller to the manual tool exchange position through ToolControllerUtility
        /// and passes its Result back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result MoveToToolExchangePosition(object theController)
        {
            return ToolControllerUtility.MoveToManualToolExchangePosition((PritalioController)theController);
        }

        /// <summary>
        /// Current exhaust state of the vacuum. SetVacuumState requests a new state, while
        /// ForceVacuumOff calls the separate forced switch-off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ExhaustState GetVacuumState(object theVacuum)
        {
            return ((Vacuum)theVacuum).CurrentState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SetVacuumState(object theVacuum, ExhaustState theState)
        {
            return ((Vacuum)theVacuum).SetVacuumStatus(theState);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result ForceVacuumOff(object theVacuum)
        {
            return ((Vacuum)theVacuum).ForceSwitchOff();
        }

        /// <summary>
        /// Sets IsSpindleAllowed on the positioning view frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsSpindleAllowed(object theViewFrame, bool value)
        {
            ((ViewFramePositioning)theViewFrame).IsSpindleAllowed = value;
        }

        /// <summary>
        /// Sets IsPenDownAllowed on the positioning view frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsPenDownAllowed(object theViewFrame, bool value)
        {
            ((ViewFramePositioning)theViewFrame).IsPenDownAllowed = value;
        }

        /// <summary>
        /// Current rotation of the spindle as a double. SetSpindleRotation takes its target as a
        /// long, so a fractional value has to be rounded by the caller before it is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCurrentMotorRotation(object theSpindle)
        {
            return ((Spindle)theSpindle).CurrentMotorRotation;
        }

        /// <summary>
        /// Sets the pen's state and returns the pen's Result; SetPenState25D is the variant that
        /// also passes two heights.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SetPenStateOf(object thePen, PenState theState)
        {
            return ((Pen)thePen).SetPenState(theState);
        }

        /// <summary>
        /// Syncs the tool controller with the tool library and returns its Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SyncToolController(object theToolController)
        {
            return ((ToolController)theToolController).SyncWithToolLibrary();
        }

        /// <summary>
        /// Shows the adjust-milling-depth error message for the given Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowErrAdjustMillingDepth(object theMessages, Result theResult)
        {
            ((MachineMessages)theMessages).ErrAdjustMillingDepth(theResult);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result MoveHeadAbsXY(object theHead, double theX, double theY)
        {
            return ((Head_Pritalio)theHead).MoveAbs(theX, theY);
        }

        /// <summary>
        /// Moves the movement controller, not the head, to an absolute Point2D target.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result MoveTableAbs(object theMovement, object thePoint)
        {
            return ((Movement2DMachines)theMovement).MoveAbs((Point2D)thePoint);
        }

        /// <summary>
        /// Returns the Pritalio machine controller of the UI logic controller as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMachineControllerPritalio(object theLogicController)
        {
            return ((UILogicController)theLogicController).MachineControllerPritalio;
        }

        /// <summary>
        /// Calls UpdateToolHolderView on whichever MachineLogicController instance is passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RefreshToolHolderView(object theLogicController)
        {
            ((MachineLogicController)theLogicController).UpdateToolHolderView();
        }

        /// <summary>
        /// Returns the tool instance's current tool task as object, ready for UpdateViewToolInfo,
        /// which casts it to ToolTask.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentToolTask(object theToolInstance)
        {
            return ((ToolInstance)theToolInstance).CurrentToolTask;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateViewToolInfo(object theViewFrame, object theToolTask)
        {
            ((ViewFramePositioning)theViewFrame).UpdateToolInfo((ToolTask)theToolTask);
        }

        /// <summary>
        /// Pen-up height from the Pritalio settings, separate from the Pen's own value read by
        /// GetPenUpHeight.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetSettingsPenUpHeight(object theSettings)
        {
            return ((PritalioSettings)theSettings).PenUpHeight_mm;
        }

        /// <summary>
        /// Material surface level in millimetres from the material settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMaterialSurfaceLevel(object theMaterial)
        {
            return ((Settings_Material)theMaterial).Material_SurfaceLevel_mm;
        }

        /// <summary>
        /// Both heights are forwarded unchanged and in the given order to SetPenState2_5D.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SetPenState25D(object thePen, PenState theState, double theFirstHeight, double theSecondHeight)
        {
            return ((Pen)thePen).SetPenState2_5D(theState, theFirstHeight, theSecondHeight);
        }

        /// <summary>
        /// Only the view frame is told the state; the Pen itself is set through SetPenStateOf or
        /// SetPenState25D.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetViewPenState(object theViewFrame, PenState theState)
        {
            ((ViewFramePositioning)theViewFrame).SetCurrentPenState(theState);
        }

        /// <summary>
        /// Together with SetIsMouseMoverEnabled this lets a caller save the flag, change it, and
        /// restore it afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsMouseMoverEnabled(object theViewFrame)
        {
            return ((ViewFramePositioning)theViewFrame).IsMouseMoverEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsMouseMoverEnabled(object theViewFrame, bool value)
        {
            ((ViewFramePositioning)theViewFrame).IsMouseMoverEnabled = value;
        }

        /// <summary>
        /// Turns the view controller's external point-clicked handler on or off according to
        /// isActive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ActivatePointClickedHandler(object theViewController, bool isActive)
        {
            ((ViewController)theViewController).ActivateExternalPointClickedHandler(isActive);
        }

        /// <summary>
        /// Control.Visible reads false while any parent is hidden, even when the control's own flag
        /// was set to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsControlVisible(object theControl)
        {
            return ((Control)theControl).Visible;
        }

        /// <summary>
        /// KeyData combines the key code with modifier flags, so Ctrl+S reads as Keys.Control |
        /// Keys.S and does not equal Keys.S alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Keys GetKeyData(object theArgs)
        {
            return ((KeyEventArgs)theArgs).KeyData;
        }

        /// <summary>
        /// Lets the view frame process the key and returns whether it did, a value suited to
        /// SetKeyHandled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PerformViewCmdKey(object theViewFrame, Keys theKeyDataToPerform)
        {
            return ((ViewFramePositioning)theViewFrame).PerformProcessCmdKey(theKeyDataToPerform);
        }

        /// <summary>
        /// Setting Handled to true keeps the key event from reaching the control's default
        /// handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyHandled(object theArgs, bool isHandled)
        {
            ((KeyEventArgs)theArgs).Handled = isHandled;
        }

        /// <summary>
        /// Static query of whether material placement is currently active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPlacementActive()
        {
            return OperationMaterialPlacement.IsMaterialPlacementActive();
        }

        /// <summary>
        /// MouseButtons is a flags value, so a combined press is not equal to a single button such
        /// as MouseButtons.Left.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MouseButtons GetMouseButton(object theArgs)
        {
            return ((MouseEventArgs)theArgs).Button;
        }

        /// <summary>
        /// X and Y are client coordinates of the control that raised the mouse event, not screen
        /// coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMouseX(object theArgs)
        {
            return ((MouseEventArgs)theArgs).X;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMouseY(object theArgs)
        {
            return ((MouseEventArgs)theArgs).Y;
        }

        /// <summary>
        /// The coordinates go to OperationToolMagazin.PickTool, and the active id is read through
        /// the static InstanceRP chain rather than from an operand. Example: active id 3 before and
        /// 5 after returns true; if it stays 3, including a pick of the already active tool, it
        /// returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PickToolFromMagazin(double theToolX, double theToolY)
        {
            // The pick succeeded when the machine's active tool spot changed.
            int anActiveSpot = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController.ActiveToolId;
            OperationToolMagazin.PickTool(theToolX, theToolY);
            return UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController.ActiveToolId != anActiveSpot;
        }

        /// <summary>
        /// Returns the tool instance's LifeCycle value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetLifeCycle(object theToolInstance)
        {
            return ((ToolInstance)theToolInstance).LifeCycle;
        }

        /// <summary>
        /// Asks the user about the tool lifetime and returns the DialogResult chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult AskForToolLifeTime(object theMessages)
        {
            return ((MachineMessages)theMessages).AskToolLifeTime();
        }

        /// <summary>
        /// Forwards the tool type to ToolTypeExtensions.IsLaserTool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLaserToolType(ToolType theToolType)
        {
            return ToolTypeExtensions.IsLaserTool(theToolType);
        }

        /// <summary>
        /// Sets the spindle's rotation to the given long value and returns the spindle's Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SetSpindleRotation(object theSpindle, long theRotation)
        {
            return ((Spindle)theSpindle).SetRotation(theRotation);
        }

        /// <summary>
        /// Start resumes without resetting, so elapsed time accumulates across Start and Stop
        /// pairs: 200 ms running, a stop, then 300 ms more reads 500.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartStopwatch(object theStopwatch)
        {
            ((Stopwatch)theStopwatch).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopStopwatch(object theStopwatch)
        {
            ((Stopwatch)theStopwatch).Stop();
        }

        /// <summary>
        /// ElapsedMilliseconds is a whole, truncated count and can be read while the stopwatch is
        /// still running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetElapsedMilliseconds(object theStopwatch)
        {
            return ((Stopwatch)theStopwatch).ElapsedMilliseconds;
        }

        /// <summary>
        /// True when the cover reports its fast stop as active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCoverFastStopActive(object theCover)
        {
            return ((Cover2DBase)theCover).IsFastStopActive;
        }

        /// <summary>
        /// All four text operands are cast to string; a null passes the cast as null, but any
        /// non-string throws InvalidCastException before the dialog opens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageDialog(object theMessage, object theDetails, object theCaption, object theAction, MessageBoxIcon theIcon)
        {
            return CProMessageBox.ShowDialog((string)theMessage, (string)theDetails, (string)theCaption, (string)theAction, theIcon);
        }

        /// <summary>
        /// Starts the given OperationController.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartOperationController(object theOperationController)
        {
            ((OperationController)theOperationController).Start();
        }

        /// <summary>
        /// Pushes the tool instance's parameters into the tool controller and returns the resulting
        /// Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result UpdateToolControllerParameters(object theToolController, object theToolInstance)
        {
            return ((ToolController)theToolController).UpdateToolParameters((ToolInstance)theToolInstance);
        }

        /// <summary>
        /// Shows the no-tool-task error with the given text, which must be a string or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowErrNoToolTask(object theMessages, object theMessage)
        {
            ((MachineMessages)theMessages).ErrNoToolTask((string)theMessage);
        }

        /// <summary>
        /// Returns the camera info code carried by a camera event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CameraInfoCodes GetCameraInfoCode(object theArgs)
        {
            return ((CameraInfoEventArgs)theArgs).CameraInfoCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInfoCodeDescription(object theArgs)
        {
            return ((InfoEventArgs)theArgs).InfoCodeDescription;
        }

        /// <summary>
        /// Reads ErrorId. SetErrorId writes it on the same args instance, so every other holder of
        /// that instance sees the new id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetErrorId(object theArgs)
        {
            return ((PritalioErrorEventArgs)theArgs).ErrorId;
        }

        /// <summary>
        /// Returns the SystemType reported by the 2D machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SystemType GetSystemType(object theMachine)
        {
            return ((Machine2D)theMachine).SystemType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetErrorId(object theArgs, int theErrorId)
        {
            ((PritalioErrorEventArgs)theArgs).ErrorId = theErrorId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFaultMonitor(object theLogicController)
        {
            return ((BaseUILogicController)theLogicController).FaultMonitor;
        }

        /// <summary>
        /// Returns the main frame's fault monitor view frame as object; IsDockOpen, OpenDock and
        /// ActivateDock cast their operand to a SandDock DockControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFaultMonitorViewFrame(object theMainFrame)
        {
            return ((FormMainFrame)theMainFrame).FaultMonitorViewFrame;
        }

        /// <summary>
        /// Reading IsOpen first lets a caller open the dock only when it is closed and then
        /// activate it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDockOpen(object theDockControl)
        {
            return ((DockControl)theDockControl).IsOpen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OpenDock(object theDockControl)
        {
            ((DockControl)theDockControl).Open();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ActivateDock(object theDockControl)
        {
            ((DockControl)theDockControl).Activate();
        }

        #endregion
    }
}
