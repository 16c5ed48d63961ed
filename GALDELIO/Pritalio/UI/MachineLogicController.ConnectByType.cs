/*
 * Connects the controller to a machine of the requested type and prepares it for work. It reuses
 * the existing controller or replaces it, takes the connection lock, initialises the client and
 * connects the device. It then runs the start-up, applies settings, cover state, camera, working
 * mode and the laser and power-meter preferences, waits for vacuum, picks a head and refreshes the
 * menus. It shares state with the rest of the class through myMachine, MachineType, myMachineError
 * and the wait cursor. Most failures after controller creation report through faultMonitoring and
 * set MachineType back to UNDEFINED.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Returns true only when every step passes and the client still reports itself connected
        /// at the end. Early returns for an UNDEFINED type, an already connected machine or a
        /// refused lock leave MachineType as it was.
        /// </summary>
        private bool machineConnect(PritalioTypes theType, bool theAskIfConnectionFailed)
        {
            PritalioController lP_Machine;
            bool isCaaKeyAllowed = false;
            Result lCaaResult;

            // The error state and the operating, spooler and fast-stop flags are reset before any
            // check, so even the early returns leave myMachineError at MachineNotConnected.
            myMachineError = Result.MachineNotConnected;
            myMachineErrorCount = 0;
            IsMachineOperating = false;
            isSpoolerActive = false;
            myFastStopError = false;
            try
            {
                if (theType == PritalioTypes.UNDEFINED)
                {
                    return false;
                }

                // A controller that is still connected is not reconnected, and the caller gets
                // false even though a machine is connected.
                if (myMachine != null && this.Pritalio.IsConnected)
                {
                    return false;
                }

                // A new controller is built when none exists or the requested type differs from
                // the current one; a matching type reuses the existing controller and its event
                // subscriptions.
                if (myMachine == null || theType != MachineType)
                {
                    // The old device is disconnected and its client exited before the reference is
                    // dropped, so it is released before a new controller is created.
                    if (myMachine != null)
                    {
                        this.Pritalio.Connection.DisconnectDevice();
                        this.Pritalio.ExitClient();
                        myMachine = null;
                    }

                    myMachineError = PritalioController.CreatePritalioController(theType, out lP_Machine, HostApplication.CircuitPro);
                    if (myMachineError != Result.Ok)
                    {
                        faultMonitoring(errorUnit.Connect, myMachineError, myWindowName + GlobalStrings.IDS_mes_connection_failed,
                                        InfoType.ErrorWithRetryCancel);
                        MachineType = PritalioTypes.UNDEFINED;
                        return false;
                    }

                    // Events are wired before the controller is stored, and the current
                    // application and cover mode is re-applied to the new controller.
                    connectToMachineEvents(lP_Machine);
                    myMachine = lP_Machine;
                    ApplicationAndCoverMode = myApplicationMode;
                }

                // When the lock is refused, the method returns before MachineType changes or any
                // client is initialised.
                if (!lockConnection())
                {
                    return false;
                }

                // MachineType is set before InitClient, and each later failure branch resets it to
                // UNDEFINED.
                MachineType = theType;
                setWaitCursor(true);
                myMachineError = this.Pritalio.InitClient(UILogicController.MainFrame, GetConfigPath(), UILogicController.Instance.ToolLibrary);
                if (myMachineError != Result.Ok)
                {
                    faultMonitoring(errorUnit.Connect, myMachineError, myWindowName + GlobalStrings.IDS_mes_connection_failed,
                                    InfoType.ErrorWithRetryCancel);
                    MachineType = PritalioTypes.UNDEFINED;
                    setWaitCursor(false);
                    return false;
                }

                // Material parameters, the camera view and the 2.5D mode are passed to the client
                // before the device connects; material parameters are sent again after start-up.
                UpdateMaterialParameters();
                connectCameraView();
                forward25DModeToMachine();
                Thread.Sleep(1);

                // The flag tells ConnectDevice whether to ask the user when the connection fails.
                myMachineError = this.Pritalio.Connection.ConnectDevice(theAskIfConnectionFailed);
                if (myMachineError == Result.Ok)
                {
                    // A failed key check or a refused key switches CAA calibration off and shows a
                    // warning, but the connection goes on.
                    if (this.Pritalio.RequiresCalibrationWithKey)
                    {
                        lCaaResult = this.Pritalio.Movement.IsCAACalibrationKeyAllowed(
                            this.Pritalio.PritalioSettings.SerialNumber, ref isCaaKeyAllowed);
                        if (lCaaResult != Result.Ok || !isCaaKeyAllowed)
                        {
                            this.Pritalio.Movement.CAACalibration = SwitchState.Off;
                            quickWarning(myWindowName + GlobalStrings.IDS_mes_CAA_Key_Not_Allowed, this);
                        }
                    }

                    clearAlignmentAndTopography();

                    FormMainFrame lMainFrame = (FormMainFrame)UILogicController.MainFrame;
                    if (lMainFrame != null && lMainFrame.PositioningViewFrame != null)
                    {
                        ViewFramePositioning lPositioningView = lMainFrame.PositioningViewFrame;
                        lPositioningView.SetMachineConfiguration(this.Pritalio);
                    }

                    setWaitCursor(true);
                    // The main frame serves as owner for the start-up failure messages, and the
                    // returned result decides whether the connection is kept.
                    myMachineError =
                        PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(this.Pritalio.Startup.StartUp, this.Pritalio,
                                                                                     (Control)UILogicController.MainFrame,
                                                                                     myWindowName + GlobalStrings.IDS_mes_StartUp_Failure,
                                                                                     myWindowName + GlobalStrings.IDS_mes_StartUp_Failure);
                    // A failed start-up disconnects the machine and disables the positioning view,
                    // then falls into the shared failure branch below.
                    if (myMachineError != Result.Ok)
                    {
                        MachineDisconnect();
                        ProjectManager.IsMachineConnected = false;
                        (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame.Enabled = false;
                    }
                }

                // This branch is reached both by a failed ConnectDevice and by a failed start-up;
                // the message box is skipped in unattended mode.
                if (myMachineError != Result.Ok)
                {
                    faultMonitoring(errorUnit.Connect, myMachineError, myWindowName + GlobalStrings.IDS_mes_connection_failed,
                                    InfoType.ErrorWithRetryCancel);
                    if (!IsUnattendedMode)
                    {
                        MessageBox.Show(UILogicController.MainFrame, GlobalStrings.IDS_mes_CheckMachineConnection,
                                        myWindowName + GlobalStrings.IDS_mes_connection_failed);
                    }
                    MachineType = PritalioTypes.UNDEFINED;
                    setWaitCursor(false);
                    return false;
                }

                updateMachineParametersIfNecessary(theType);
                UpdateMachineSettings();
                this.Pritalio.ProcessingMode = ProcessingMode.Standard;
                setWaitCursor(false);

                this.Pritalio.Head.GetHeadPosition(CurrentPosition.Actual, out myLastPos);
                UpdateMaterialParameters();
                setWaitCursor(false);

                // A machine without a real cover is treated as closed.
                if (this.Pritalio.Cover.IsRealCover)
                {
                    ((Cover2DBase)this.Pritalio.Cover).GetCoverState(ref myCoverState, true);
                }
                else
                {
                    myCoverState = CoverState.CoverClosed;
                }

                ConnectionCameraHandling(theType);

                // Preference 2084 selects automatic or manual working mode.
                if (UILogicController.PreferencesController.GetBoolValue(factoryParameterGroup, 2084))
                {
                    this.Pritalio.Processor.WorkingMode = WorkingMode.Automatic;
                }
                else
                {
                    this.Pritalio.Processor.WorkingMode = WorkingMode.Manual;
                }

                // Without a laser head or an available laser, preference 2085 is forced to true
                // before it is read, so LaserMarkSurface ends up true in that case.
                if (!this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Laser) || !this.Pritalio.Laser.IsAvailable())
                {
                    UILogicController.PreferencesController.SetValue(factoryParameterGroup, 2085, true);
                }
                this.Pritalio.Laser.LaserMarkSurface = UILogicController.PreferencesController.GetBoolValue(factoryParameterGroup, 2085);
                this.Pritalio.PowerMeter.IsEnabled = UILogicController.PreferencesController.GetBoolValue(factoryParameterGroup, 2086);

                // The vacuum wait runs only when the sensor is connected, vacuum table data exists
                // and the pump is available. WaitForLowPressure stays in ActiveOperations during
                // the wait and synchronisation, then is removed.
                if (this.Pritalio.AirPressureController.PressureSensor != null &&
                    this.Pritalio.AirPressureController.PressureSensor.IsConnected &&
                    this.Pritalio.MachineData.VacuumTable != null &&
                    this.Pritalio.VacuumPump.IsAvailable)
                {
                    this.Pritalio.ActiveOperations.Add(ActiveOperation.WaitForLowPressure);
                    this.Pritalio.VacuumPump.WaitForPressure(this.Pritalio.MachineData.VacuumTable.LowPressureLimit);
                    this.Pritalio.SynchronizeMachine();
                    this.Pritalio.ActiveOperations.Remove(ActiveOperation.WaitForLowPressure);
                }

                // An already active head is shown in the view as it is. Otherwise the first
                // available head in the order drilling, laser, dispenser is selected with the pen
                // up. For example, a machine with only laser and dispenser heads gets the laser.
                if (this.Pritalio.Head.ActiveHead != HeadTypes.Undefined)
                {
                    ViewFramePositioning lHeadView = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
                    lHeadView.SwitchActiveHead(this.Pritalio.Head.ActiveHead);
                }
                else if (this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Drilling))
                {
                    switchHeadTypePenUp(HeadTypes.Drilling);
                }
                else if (this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Laser))
                {
                    switchHeadTypePenUp(HeadTypes.Laser);
                }
                else if (this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Dispenser))
                {
                    switchHeadTypePenUp(HeadTypes.Dispenser);
                }

                UpdateMachineAndCameraMenus(true);

                // The result comes from the client's own connected state, not a fixed true.
                return this.Pritalio.IsConnected;
            }
            catch (Exception ex)
            {
                // Any exception is reported with its message, MachineType is reset, the cursor is
                // cleared and the method ends with false.
                quickError(myWindowName + GlobalStrings.IDS_mes_ErrorOccured + ex.Message, this);
                MachineType = PritalioTypes.UNDEFINED;
                setWaitCursor(false);
            }
            return false;

        }

        #region machine connection state of the project
        /// <summary>The project's record of whether a machine is connected, as the start-up left it.</summary>
        static class ProjectManager
        {
            /// <summary>
            /// machineConnect writes only false here, when start-up fails after the device has
            /// connected.
            /// </summary>
            internal static bool IsMachineConnected { get; set; }
        }
        #endregion
    }
}
