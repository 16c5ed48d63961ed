/*
 * Static forwarding helpers that take their receivers and arguments as object, cast each one to a
 * concrete machine, message, fault-monitor, process-data, view or framework type, and make exactly
 * one call or property access. Each helper is marked NoInlining, so the JIT keeps it as its own
 * method instead of folding it into callers. Because typing goes through object, mistakes surface
 * only at runtime: a receiver of the wrong type throws InvalidCastException, a null receiver
 * passes the reference cast and then throws NullReferenceException, and unboxing null into a value
 * type throws NullReferenceException. Getters return object, and several pairs chain when the
 * runtime type matches the next helper's cast. The helpers keep no state of their own.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Pritalio.Machines;
using CPro2DBaseMachineApplicationMode = GALDELIO.CPro2DBase.Machines.Enumerations.ApplicationMode;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.FaultMonitor;


namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Forwards to the static SynchronizeViewMenuItems on OperationShowView, so no instance is
        /// passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSynchronizeViewMenuItems()
        {
            OperationShowView.SynchronizeViewMenuItems();
        }

        /// <summary>
        /// Any object deriving from UILogicController passes the cast. The StatusServer value comes
        /// back as object, and CallSendMachineStatus accepts it when it is a StatusInfoServer at
        /// runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetStatusServer(object theController)
        {
            return ((UILogicController)theController).StatusServer;
        }

        /// <summary>
        /// theParts must be a string array. string.Concat treats null elements as empty, so {"a",
        /// null, "b"} yields "ab", and an empty array yields an empty string. A null array throws
        /// ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallConcatStrings(object theParts)
        {
            return string.Concat((string[])theParts);
        }

        /// <summary>
        /// theStatus is unboxed to MachineStatus, so it must hold a boxed MachineStatus. A null
        /// status throws NullReferenceException, and a boxed value of another type throws
        /// InvalidCastException, both before SendMachineStatus runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSendMachineStatus(object theServer, object theStatus)
        {
            ((StatusInfoServer)theServer).SendMachineStatus((MachineStatus)theStatus);
        }

        /// <summary>
        /// The arguments reach AddFault in the order they arrive. The five object arguments are
        /// cast to string, so a null among them passes through as a null string rather than failing
        /// the cast. AddFault's Result is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CallAddFault(object theFaultMonitor, long theId, object theText, long theCode, object theSource, long theTime, InfoType theInfoType, object theDescription, GALDELIO.Core.Client.IContracts.Enumerations.Result theResult, object theAction, bool theFlag1, object theDetail, bool theFlag2)
        {
            return ((FaultMonitorController)theFaultMonitor).AddFault(theId, (string)theText, theCode, (string)theSource, theTime, theInfoType, (string)theDescription, theResult, (string)theAction, theFlag1, (string)theDetail, theFlag2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallCoverOpenMessage(object theMessages, bool theIsOpen)
        {
            ((MachineMessages)theMessages).CoverOpenMessage(theIsOpen);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallErrConnectionLost(object theMessages)
        {
            ((MachineMessages)theMessages).ErrConnectionLost();
        }

        /// <summary>
        /// With ',' as the only separator, "a,,b" splits into "a", "", "b", because empty entries
        /// between adjacent separators are kept. A null or empty separator array makes Split break
        /// on white space instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallSplitString(object theText, object theSeparators)
        {
            return ((string)theText).Split((char[])theSeparators);
        }

        /// <summary>
        /// IndexOf(string) compares with the current culture and returns the zero-based start, so
        /// "abc" with "c" gives 2. A missing value gives -1, an empty value gives 0, and a null
        /// value throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CallIndexOfString(object theText, object theValue)
        {
            return ((string)theText).IndexOf((string)theValue);
        }

        /// <summary>
        /// A null text passes the string cast and then throws NullReferenceException on Length, so
        /// this never returns a value for null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CallGetStringLength(object theText)
        {
            return ((string)theText).Length;
        }

        /// <summary>
        /// The fault code is a string key handed straight to AcceptByFaultCode together with the
        /// caller's Result. CallSendInfoByFaultCode takes the same arguments but calls
        /// SendInfoByFaultCode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CallAcceptByFaultCode(object theFaultMonitor, object theFaultCode, GALDELIO.Core.Client.IContracts.Enumerations.Result theResult)
        {
            return ((FaultMonitorController)theFaultMonitor).AcceptByFaultCode((string)theFaultCode, theResult);
        }

        /// <summary>
        /// The machine must be a PritalioController at runtime. The other machine helpers here cast
        /// to Machine2D instead, so an object accepted by them is not automatically accepted here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CallClearError(object theMachine, int theErrorCode)
        {
            return ((PritalioController)theMachine).ClearError(theErrorCode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallPressureLowMessage(object theMessages, bool theIsLow)
        {
            ((MachineMessages)theMessages).PressureLowMessage(theIsLow);
        }

        /// <summary>
        /// Returns the panel as object. CallGetFaultMonitor casts its argument to
        /// FaultMonitorViewPanel, so the two chain when the panel has that runtime type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetFaultMonitorPanel(object theViewFrame)
        {
            return ((ViewFrameFaultMonitor)theViewFrame).FaultMonitorPanel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetFaultMonitor(object thePanel)
        {
            return ((FaultMonitorViewPanel)thePanel).FaultMonitor;
        }

        /// <summary>
        /// The receiver is cast to FaultMonitorView, not to FaultMonitorController. An object that
        /// only works with the controller helpers, such as CallAddFault, throws
        /// InvalidCastException here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetAbortSendingAllFaults(object theView, bool theValue)
        {
            ((FaultMonitorView)theView).AbortSendingAllFaults = theValue;
        }

        /// <summary>
        /// StatusLight is read through the Machine2D type and returned as object. CallSetLight
        /// accepts it when it is a StatusLight at runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetStatusLight(object theMachine)
        {
            return ((Machine2D)theMachine).StatusLight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CallSetLight(object theStatusLight, StatusLightColor theColor)
        {
            return ((StatusLight)theStatusLight).SetLight(theColor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PressureState CallGetCurrentPressureState(object theArgs)
        {
            // The qualified name selects the Pritalio PressureStateEventArgs. Args of another
            // pressure event type fail the cast even if they have the same shape.
            return ((GALDELIO.Pritalio.Machines.Common.PressureStateEventArgs)theArgs).CurrentPressureState;
        }

        /// <summary>
        /// Returns the DialogResult of the dialog with buttons so the caller can branch on the
        /// choice. The plain message helpers, such as CallPressureLowMessage, return nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallInsufficientVacuumMessageWithButtons(object theMessages)
        {
            return ((MachineMessages)theMessages).InsufficientVacuumMessageWithButtons();
        }

        /// <summary>
        /// The abort-related helpers in this group all cast to MachineProcessDatas, so one instance
        /// serves them together: CallSaveAbortStatus, CallClearAbortStatus, CallGetAbortedTask,
        /// CallGetAbortedPhase and CallGetAbortInfos.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallGetWasProcessAborted(object theDatas)
        {
            return ((MachineProcessDatas)theDatas).WasProcessAborted;
        }

        /// <summary>
        /// The sender is forwarded as object without a cast. The type and status are nested enums
        /// of TemporaryMessageEventArgs, and the DialogResult from CommunicationController is
        /// returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallExecuteTemporaryMessageNeeded(object theCommunication, object theSender, TemporaryMessageEventArgs.Type theType, TemporaryMessageEventArgs.Status theStatus)
        {
            return ((CommunicationController)theCommunication).ExecuteTemporaryMessageNeeded(theSender, theType, theStatus);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallClearAbortStatus(object theDatas)
        {
            ((MachineProcessDatas)theDatas).ClearAbortStaus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallSmcu2FaststopMessageWithButtons(object theMessages)
        {
            return ((MachineMessages)theMessages).Smcu2FaststopMessageWithButtons();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetIsSpindleActive(object theViewFrame, bool value)
        {
            ((ViewFramePositioning)theViewFrame).IsSpindleActive = value;
        }

        /// <summary>
        /// The text is cast to string and passed on, so null text reaches AskContinueProcessing as
        /// null. CallAskRestartProcessing has the same shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallAskContinueProcessing(object theMessages, object theText)
        {
            return ((MachineMessages)theMessages).AskContinueProcessing((string)theText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallPressureLowMessageWithButtons(object theMessages)
        {
            return ((MachineMessages)theMessages).PressureLowMessageWithButtons();
        }

        /// <summary>
        /// Reads HasUnclearedError through the Machine2D cast, whereas CallClearError requires a
        /// PritalioController.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallGetHasUnclearedError(object theMachine)
        {
            return ((Machine2D)theMachine).HasUnclearedError;
        }

        /// <summary>
        /// CoverStateEventArgs is not namespace-qualified here, so it binds through this file's
        /// using directives, unlike the fully qualified pressure args above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CoverState CallGetCurrentCoverState(object theArgs)
        {
            return ((CoverStateEventArgs)theArgs).CurrentCoverState;
        }

        /// <summary>
        /// The ToolExchange is returned as object. CallGetIsCurrentlyExchanging reads its flag when
        /// it is a ToolExchange at runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetToolExchange(object theToolController)
        {
            return ((ToolController)theToolController).ToolExchange;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallGetIsCurrentlyExchanging(object theToolExchange)
        {
            return ((ToolExchange)theToolExchange).IsCurrentlyExchanging;
        }

        /// <summary>
        /// The timer must be a System.Windows.Forms.Timer, so a System.Timers or System.Threading
        /// timer throws InvalidCastException. Stop sets Enabled to false, and stopping an already
        /// stopped timer has no further effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallStopTimer(object theTimer)
        {
            ((System.Windows.Forms.Timer)theTimer).Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CallSendInfoByFaultCode(object theFaultMonitor, object theFaultCode, GALDELIO.Core.Client.IContracts.Enumerations.Result theResult)
        {
            return ((FaultMonitorController)theFaultMonitor).SendInfoByFaultCode((string)theFaultCode, theResult);
        }

        /// <summary>
        /// The CPro2DBaseMachineApplicationMode alias fixes the parameter to the CPro2DBase
        /// enumeration, so the ApplicationMode name cannot bind to another type in scope.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetApplicationMode(object theMachine, CPro2DBaseMachineApplicationMode theMode)
        {
            ((Machine2D)theMachine).ApplicationMode = theMode;
        }

        /// <summary>
        /// Cover helpers cast to Cover2DBase, and CallGetIsRealCover reads from the same type.
        /// SwitchFastStop's Result is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CallSwitchFastStop(object theCover, bool theOn)
        {
            return ((Cover2DBase)theCover).SwitchFastStop(theOn);
        }

        /// <summary>
        /// This overload passes one more string than CallShowDialogOn. Both cast the owner to
        /// Control, so any Windows Forms control or form is accepted as owner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallShowDialogOnWithDetail(object theOwner, object theText, object theCaption, object theDetail, object theExtra, MessageBoxIcon theIcon)
        {
            return CProMessageBox.ShowDialogOn((Control)theOwner, (string)theText, (string)theCaption, (string)theDetail, (string)theExtra, theIcon);
        }

        /// <summary>
        /// theForceContinueAborted is forwarded as given, and StartBPProcessing's bool comes back
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallStartBPProcessing(object theProcessingController, bool theForceContinueAborted)
        {
            return ((MachineProcessingController)theProcessingController).StartBPProcessing(theForceContinueAborted);
        }

        /// <summary>
        /// Returns the search controller as object. CallSetHasOperationBeenAborted accepts it when
        /// it is a SpiralSearchController at runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetSpiralFiducialSearchController(object theCamera)
        {
            return ((CameraController)theCamera).SpiralFiducialSearchController;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetHasOperationBeenAborted(object theSearchController, bool theValue)
        {
            ((SpiralSearchController)theSearchController).HasOperationBeenAborted = theValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallGetIsRealCover(object theCover)
        {
            return ((Cover2DBase)theCover).IsRealCover;
        }

        /// <summary>
        /// CallMax(-3, 2) returns 2 and CallMax(5, 5) returns 5. No overflow can occur, because
        /// Math.Max only compares the two values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CallMax(int theFirst, int theSecond)
        {
            return Math.Max(theFirst, theSecond);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallGetIsDataPhase(object thePhase)
        {
            return ((PhaseDescriptorObject)thePhase).IsDataPhase;
        }

        /// <summary>
        /// theTask is cast explicitly to GALDELIO.CPro2DBase.UI.ProcessTask and the phase to
        /// PhaseDescriptorObject. The indices, count and value go through in order, unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSaveAbortStatus(object theDatas, ProcessTask theTask, object thePhase, int theToolpathIndex, int theIndex, uint theCount, double theValue)
        {
            ((MachineProcessDatas)theDatas).SaveAbortStatus((GALDELIO.CPro2DBase.UI.ProcessTask)theTask, (PhaseDescriptorObject)thePhase, theToolpathIndex, theIndex, theCount, theValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetSelectedPhase(object theViewFrame, int thePhaseID)
        {
            ((ViewFramePositioning)theViewFrame).SetSelectedPhase(thePhaseID);
        }

        /// <summary>
        /// FromBinary decodes a value produced by DateTime.ToBinary and restores its Kind. A Local
        /// value is adjusted to the current time zone offset, and an out-of-range value throws
        /// ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime CallDateTimeFromBinary(long theData)
        {
            return DateTime.FromBinary(theData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallStartOperation(object theStack, int theOperationID)
        {
            return ((OperationStack)theStack).StartOperation(theOperationID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CallClearOverlay(object theCamera)
        {
            return ((CameraController)theCamera).ClearOverlay();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallCheck4Saving(object theDatas)
        {
            return ((MachineProcessDatas)theDatas).Check4Saving();
        }

        /// <summary>
        /// The cast targets this Pritalio MachineLogicController, which lets the static helper call
        /// the instance member quickInfo. CallQuickWarning does the same for quickWarning.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallQuickInfo(object theController, object theText, object theSender)
        {
            ((MachineLogicController)theController).quickInfo((string)theText, theSender);
        }

        /// <summary>
        /// Takes a PhaseID, while CallIsDispensePhase takes a plain int phase id. Both forward to
        /// static checks on PhaseCheck.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallIsReadFiducialPhase(PhaseID thePhase)
        {
            return PhaseCheck.IsReadFiducialPhase(thePhase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallGetIsMirrored(object thePhase)
        {
            return ((PhaseDescriptorObject)thePhase).IsMirrored;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetActualToolpathIndex(object theDatas, int theIndex)
        {
            ((MachineProcessDatas)theDatas).ActualToolpathIndex = theIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetIsPure25DMode(object theSettings, bool theValue)
        {
            ((Settings_Material)theSettings).IsPure25DMode = theValue;
        }

        /// <summary>
        /// GetView's result comes back as object, and the caller must know its runtime type.
        /// CallGetTabWindowView expects a TabWindow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetView(object theMainFrame, GALDELIO.Core.IContracts.ViewType theViewType)
        {
            return ((FormMainFrame)theMainFrame).GetView(theViewType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetTabWindowView(object theTabWindow)
        {
            return ((TabWindow)theTabWindow).View;
        }

        /// <summary>
        /// CallSetOperationValid and CallSetViewValid share the AccessController cast.
        /// CallInstallVirtualAccessController requires the narrower VirtualAccessController type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetOperationValid(object theAccessController, int theOperationID, bool theValid)
        {
            ((AccessController)theAccessController).SetOperationValid(theOperationID, theValid);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetViewValid(object theAccessController, GALDELIO.Core.IContracts.ViewType theViewType, bool theValid)
        {
            ((AccessController)theAccessController).SetViewValid(theViewType, theValid);
        }

        /// <summary>
        /// Install and uninstall are static members of UILogicController, so they act on no
        /// controller instance passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallInstallVirtualAccessController(object theAccessController)
        {
            UILogicController.InstallVirtualAccessController((VirtualAccessController)theAccessController);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetSelectionButtonsEnabled(object theWindow, bool theEnabled)
        {
            ((MachViewWindow)theWindow).SetSelectionButtonsEnabled(theEnabled);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetFaultMonitorViewActive(object theFaultMonitor, bool theActive)
        {
            ((FaultMonitorController)theFaultMonitor).ViewActive = theActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallUninstallVirtualAccessController()
        {
            UILogicController.UninstallVirtualAccessController();
        }

        /// <summary>
        /// SetLayout takes a string. An object from CallGetLayout passes here only if it is a
        /// string at runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetLayout(object theMainFrame, object theLayout)
        {
            ((FormMainFrame)theMainFrame).SetLayout((string)theLayout);
        }

        /// <summary>
        /// The cast is to the base GALDELIO.CPro2DBase.UI.MachineLogicController, so any instance
        /// of the base type is accepted, not only the Pritalio subclass that CallQuickInfo
        /// requires.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallGetIsWeldingScenario(object theController)
        {
            return ((GALDELIO.CPro2DBase.UI.MachineLogicController)theController).IsWeldingScenario;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallAskWeldingStart(object theMessages)
        {
            return ((MachineMessages)theMessages).AskWeldingStart();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallIniAskSaveFile(object theDatas)
        {
            ((MachineProcessDatas)theDatas).IniAskSaveFile();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallInitializeProcessingDatas(object theDatas)
        {
            ((MachineProcessDatas)theDatas).InitializeProcessingDatas();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetIgnoreToolLifeTime(object theProcessTools, bool value)
        {
            ((MachineProcessTools)theProcessTools).IgnoreToolLifeTime = value;
        }

        /// <summary>
        /// AbortedTask is cast to ProcessTask on the way out, matching the type that
        /// CallSaveAbortStatus takes in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ProcessTask CallGetAbortedTask(object theDatas)
        {
            return (ProcessTask)((MachineProcessDatas)theDatas).AbortedTask;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetAbortedPhase(object theDatas)
        {
            return ((MachineProcessDatas)theDatas).AbortedPhase;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetAbortInfos(object theDatas)
        {
            return ((MachineProcessDatas)theDatas).AbortInfos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallAskRestartProcessing(object theMessages, object theText)
        {
            return ((MachineMessages)theMessages).AskRestartProcessing((string)theText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallErrAbort(object theMessages, object theText)
        {
            ((MachineMessages)theMessages).ErrAbort((string)theText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetLayout(object theMainFrame)
        {
            return ((FormMainFrame)theMainFrame).GetLayout();
        }

        /// <summary>
        /// The phase is cast explicitly to GALDELIO.CPro2DBase.UI.PhaseID, the type that
        /// GetPhysicalLayer takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CallGetPhysicalLayer(object theDatas, PhaseID thePhase)
        {
            return ((MachineProcessDatas)theDatas).GetPhysicalLayer((GALDELIO.CPro2DBase.UI.PhaseID)thePhase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallShowDialogOn(object theOwner, object theText, object theCaption, object theDetail, MessageBoxIcon theIcon)
        {
            return CProMessageBox.ShowDialogOn((Control)theOwner, (string)theText, (string)theCaption, (string)theDetail, theIcon);
        }

        /// <summary>
        /// Any object implementing ICollection&lt;FiducialDescription&gt; works, including a
        /// FiducialDescription array or List. An object that implements only IEnumerable throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CallGetFiducialCount(object theFiducials)
        {
            return ((ICollection<FiducialDescription>)theFiducials).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallErrIgnoreAbort(object theMessages, object theText, object theDetail)
        {
            return ((MachineMessages)theMessages).ErrIgnoreAbort((string)theText, (string)theDetail);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallIsAlignmentSet()
        {
            return OperationAlignment.IsAlignmentSet();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetProcessTools(object theController)
        {
            return ((UILogicController)theController).ProcessTools;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallGetIsPhaseVisible(object thePhaseModel, int thePhaseID)
        {
            return ((PhaseModel)thePhaseModel).GetIsVisible(thePhaseID);
        }

        /// <summary>
        /// Uses the magazine's indexer. theIndex is passed as given, so its range is checked only
        /// by that indexer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetMagazineSpot(object theMagazine, int theIndex)
        {
            return ((ToolHolderMagazine)theMagazine)[theIndex];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetSpotPosition(object theSpot)
        {
            return ((ToolHolderMagazineSpot)theSpot).Position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetCameraOffset(object theSettings)
        {
            return ((Settings_Camera)theSettings).Offset_mm;
        }

        /// <summary>
        /// The builder type is fully qualified because none of the using directives here covers
        /// GALDELIO.Core.CAAManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallAddScalingAlgorithm(object theBuilder, double theScale)
        {
            ((GALDELIO.Core.CAAManager.CAATransformationBuilder)theBuilder).AddScalingAlgorithm(theScale);
        }

        /// <summary>
        /// Returns the tool model as object. CallGetToolType accepts it when it is a ToolModel at
        /// runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallGetToolModel(object theDatas)
        {
            return ((MachineProcessDatas)theDatas).ToolModel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ToolType CallGetToolType(object theToolModel, int theToolID)
        {
            return ((ToolModel)theToolModel).GetToolType(theToolID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallIsDispensePhase(int thePhaseID)
        {
            return PhaseCheck.IsDispensePhase(thePhaseID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallQuickWarning(object theController, object theText, object theSender)
        {
            ((MachineLogicController)theController).quickWarning((string)theText, theSender);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallViewFitJob(object theViewController)
        {
            ((MachViewController)theViewController).ViewFitJob();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult CallAskOutOfWorkingArea(object theMessages)
        {
            return ((MachineMessages)theMessages).AskOutOfWorkingArea();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSetProductionMode(object theOperation, ProcessTask value)
        {
            ((OperationPlacement)theOperation).ProductionMode = value;
        }

        /// <summary>
        /// The operation is cast to OperationController, and its ExecutionStatus comes back as the
        /// typed enum, not as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.IContracts.ExecutionStatus CallGetExecutionStatus(object theOperation)
        {
            return ((OperationController)theOperation).ExecutionStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CallGetProcessingCycle(object theDatas, int thePhaseID)
        {
            return ((MachineProcessDatas)theDatas).GetProcessingCycle(thePhaseID);
        }

        /// <summary>
        /// Maps a toolpath index to the phase id that PhaseModel reports. The result can be fed to
        /// CallGetIsPhaseVisible or CallGetProcessingCycle, which take an int phase id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CallGetPhaseOfToolpath(object thePhaseModel, int theToolpathIndex)
        {
            return ((PhaseModel)thePhaseModel).GetPhaseOfToolpath(theToolpathIndex);
        }
    }
}
