/*
 * Records machine faults in the fault monitor panel and the status server, and clears faults when
 * an acknowledgement arrives. faultMonitoring adds each fault, opens the fault sidebar and counts
 * errors. For the fast-stop group of codes it also sets shared flags and runs follow-up dialogs,
 * one of which is insufficientVacuumErrorOccurred. OnNewFaultInfo parses an acknowledgement
 * string, clears the fault on the machine and undoes the counter and flags. It then passes the
 * clear result to a two-argument faultMonitoring overload. myMachineErrorCount, myFastStopError
 * and myFastStopErrorTime are shared across these paths.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TD.SandDock;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ParameterServer;

namespace GALDELIO.Pritalio.UI
{
	/// <summary> 
	/// Controller of the machine logic for managing the path and the machine.
	/// </summary>
	public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal void faultMonitoring(errorUnit theUnit, Result theErrorID, String theErrorText, InfoType theLevel)
        {
            FaultMonitorController faultMonitor;
            String time;
            errorClient client;
            DockControl tbSideBar;
            CoverState coverState = CoverState.UNKNOWN;
            Result result;
            DateTime timeConvert;
            faultMonitor = UILogicController.Instance2DBase.FaultMonitor;
            // get and format time for the fault monitoring
            timeConvert = DateTime.Now;
            // DateTime.ToString() gives whole seconds in the current culture, so the milliseconds
            // are appended unpadded, e.g. 7 ms gives ".7". For fast-stop faults this string is
            // kept in myFastStopErrorTime.
            time = timeConvert.ToString() + "." + timeConvert.Millisecond.ToString();
            // save the origin of the error
            client = errorClient.Pritalio;
            // The sidebar is opened only if closed, then activated so the new fault is visible at
            // once.
            tbSideBar = (DockControl)((FormMainFrame)UILogicController.MainFrame).FaultMonitorViewFrame;
            if (!tbSideBar.IsOpen)
                tbSideBar.Open();
            tbSideBar.Activate();
            UILogicController.MainFrame.UpdateStatusBar();
            UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(DateTime.Now, MachineStatusType.Error, MachineStatusOriginCP.Pritalio,
                            "Pritalio; Error code: " + theErrorID + "; Unit: " + theUnit + "; Message: " + theErrorText));
            // myFaultID is post-incremented, so each fault gets the next ID and the first uses the
            // field's current value.
            faultMonitor.AddFault((Int32)client, client.ToString(),
                                       (Int32)theUnit, theUnit.ToString(),
                                       myFaultID++, theLevel, time, theErrorID, theErrorText, false, "", true);
            // Only Error-level faults are counted; OnNewFaultInfo decrements this count when it
            // clears a fault.
            if (theLevel == InfoType.Error)
                myMachineErrorCount++;
            // These four codes form the fast-stop group; every one of them stops the machine
            // before its own follow-up below.
            if ((theErrorID == Result.FastStop) || (theErrorID == Result.CompressedAirTooLow) ||
                (theErrorID == Result.InsufficientVacuum) || (theErrorID == Result.SafetyRelaisIsNotSet))
            {
                myFastStopError = true;
                myFastStopErrorTime = time;
                // The machine is marked inactive before the follow-up handlers below run.
                IsMachineActive = false;
                if (theErrorID == Result.FastStop)
                {
                    result = Pritalio.Cover.GetCoverState(ref coverState, true);
                    // The cover message is shown both when the cover reads open and when its state
                    // cannot be read; DoEvents lets the message paint at once.
                    if ((result != Result.NoError) || (coverState == CoverState.Open))
                    {
                        Messages.CoverOpenMessage(true);
                        Application.DoEvents();
                    }
                }
                if (theErrorID == Result.SafetyRelaisIsNotSet)
                    smcu2FaststopOccured();
                if (theErrorID == Result.CompressedAirTooLow)
                    compressedAirErrorOccurred();
                if (theErrorID == Result.InsufficientVacuum)
                    insufficientVacuumErrorOccurred();
            }
            // These codes only bring an existing cover message forward; they set no flags.
            if ((theErrorID == Result.DoorOpened) || (theErrorID == Result.ProcessIsActual) || (theErrorID == Result.TeachProcessIsActual))
                Messages.CoverOpenMessageToFront();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNewFaultInfo(object theSender, InfoEventArgs theInfo)
        {
            String[] splitString;
            Result r;
            FaultMonitorController faultMonitor;
            // Expects at least seven ';'-separated fields: field 2 holds the level, field 3 is
            // passed to AcceptByFaultCode and field 6 must be 0. Convert.ToInt32 throws if field 6
            // is not numeric.
            splitString = theInfo.InfoCodeDescription.Split(new char[] { ';' });
            if (splitString.Length < 7)
                return;
            // The level checks are substring matches, so any field 2 containing "Information" is
            // ignored.
            if (splitString[2].IndexOf(InfoType.Information.ToString()) > -1)
                return;
            if (Convert.ToInt32(splitString[6]) != 0)
                return;
            // Warnings are only accepted in the monitor; the machine is not asked to clear them.
            if (splitString[2].IndexOf(InfoType.Warning.ToString()) > -1)
            {
                UILogicController.Instance2DBase.FaultMonitor.AcceptByFaultCode(splitString[3], (Result)theInfo.InfoCode);
                return;
            }
            r = Pritalio.ClearError(theInfo.InfoCode);
            if (r == Result.NoError)
            {
                faultMonitor = UILogicController.Instance2DBase.FaultMonitor;
                faultMonitor.AcceptByFaultCode(splitString[3], (Result)theInfo.InfoCode);
                // The count is clamped at 0 so that extra acknowledgements cannot drive it
                // negative.
                myMachineErrorCount--;
                if (myMachineErrorCount < 0)
                    myMachineErrorCount = 0;
                // InsufficientVacuum is not in this list, so clearing it here leaves
                // myFastStopError set; insufficientVacuumErrorOccurred accepts that fault itself.
                if ((theInfo.InfoCode == (int)Result.FastStop) || (theInfo.InfoCode == (int)Result.CompressedAirTooLow) ||
                    (theInfo.InfoCode == (int)Result.SafetyRelaisIsNotSet))
                {
                    myFastStopError = false;
                    Messages.CoverOpenMessage(false);
                    Messages.PressureLowMessage(false);
                }
            }
            else
            {
                ((FormMainFrame)UILogicController.MainFrame).FaultMonitorViewFrame.Parent.Parent.Visible = true;
                // When the clear fails, the fault panel's container is made visible again and the
                // status light turns red.
                Pritalio.StatusLight.SetLight(StatusLightColor.Red);
            }
            // The clear result is passed on with errorUnit.Reset for both success and failure.
            faultMonitoring(r, errorUnit.Reset);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onPressureStateChanged(object theSender, PressureStateEventArgs theArgs)
        {
            // Only stores the latest pressure state; nothing else happens on the event.
            myPressureState = theArgs.CurrentPressureState;
        }

        /// <summary>
        /// Asks the user how to handle lost vacuum. Retry resets and, if a process was running,
        /// repeats the current step once the reset succeeded, else ends the process. Any other
        /// answer ends a running process, or does nothing when idle. The method always returns
        /// NoError.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Result insufficientVacuumErrorOccurred()
        {
            MachineProcessDatas processChain;
            DialogResult decissionMessageBox;
            Result continueAtError;
            processChain = ProcessDatas;
            // Blocks until the user answers; only Retry attempts a reset.
            decissionMessageBox = Messages.InsufficientVacuumMessageWithButtons();
            if (decissionMessageBox == DialogResult.Retry)
            {
                if (IsMachineActive)
                {
                    // The reset notice is shown and painted before ClearError runs, and hidden
                    // again afterwards whatever the result.
                    Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.MachineReset, TemporaryMessageEventArgs.Status.Show);
                    Application.DoEvents();
                    continueAtError = Pritalio.ClearError((int)Result.InsufficientVacuum);   // reset of machine or axes
                    // The step is reset before the outcome is checked, so continueActualProcess
                    // repeats that step rather than moving on.
                    processChain.ResetCurrentStep();
                    Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.MachineReset, TemporaryMessageEventArgs.Status.Hide);
                    // The step is repeated only on a machine that was reset; otherwise the
                    // process ends as on cancel.
                    if (continueAtError == Result.NoError)
                        continueActualProcess();
                    else
                        endOfProcessActions();
                }
                else
                {
                    Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.MachineReset, TemporaryMessageEventArgs.Status.Show);
                    Application.DoEvents();
                    continueAtError = Pritalio.ClearError((int)Result.InsufficientVacuum);   // reset of machine or axes
                    Pritalio.CommunicationController.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.MachineReset, TemporaryMessageEventArgs.Status.Hide);
                }
                // In both Retry branches the fault is accepted only after a successful reset. It
                // is keyed by myFastStopErrorTime, the time of the latest fast-stop-group fault.
                if (continueAtError == Result.NoError)
                    UILogicController.Instance2DBase.FaultMonitor.AcceptByFaultCode(myFastStopErrorTime, Result.InsufficientVacuum);
            }
            else if (IsMachineActive)
            {
                processChain.ResetCurrentStep();
                // When the user declines, the clear result is not checked; the fault is accepted
                // and the process ends regardless.
                Pritalio.ClearError((int)Result.InsufficientVacuum);
                UILogicController.Instance2DBase.FaultMonitor.AcceptByFaultCode(myFastStopErrorTime, Result.InsufficientVacuum);
                endOfProcessActions();
            }
            return Result.NoError;
        }
    }
}
