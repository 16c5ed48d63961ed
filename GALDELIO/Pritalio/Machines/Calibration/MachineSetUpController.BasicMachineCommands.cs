/*
 * Turns basic setup-dialog commands into calls on the machine object and reports the outcome
 * through the dialog's status text. An id event is cast to a command and dispatched by one switch,
 * and each command toggles a device, moves an axis by the dialog's step size, or runs a helper.
 * Non-success results are reported once after the switch, and the view is always refreshed.
 * Connecting and disconnecting share the m_ExecutedSteps history: it is merged into flash before
 * disconnecting, and reset then reloaded after connecting.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
namespace GALDELIO.Pritalio.Machines.Calibration;
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.Machines;
public partial class MachineSetUpController {
    /// <summary>
    /// Casts the event id straight to a command; any exception from the command is caught here and
    /// shown as status text with the id, so it never reaches the event source.
    /// </summary>
    private void BasicMachineCommandEventHandler(object sender, IdEventArgs e) {
        try {
            this.executeBasicMachineCommand((BasicMachineCommands)e.ID);
        }
        catch (Exception exception) {
            this.m_MainDialog.GaldelioShowStatusText("BasicMachineCommands" + e.ID.ToString());
        }
    }
    /// <summary>
    /// result starts as Success, and only cases that assign it can trigger the summary message
    /// after the switch. Startup, TestIOPorts, SwitchPneumatic, TestDispenser and ClearError leave
    /// it untouched and report on their own, if at all.
    /// </summary>
    private void executeBasicMachineCommand(BasicMachineCommands theCommand) {
        GALDELIO.Core.Client.IContracts.Enumerations.Result result = GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
        int errorCode = 0;
        GALDELIO.Core.Client.IContracts.Enumerations.Result lastError;
        GALDELIO.Core.Client.IContracts.Enumerations.Result clearErrorResult;
        GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState state;
        GALDELIO.Core.Client.IContracts.Enumerations.Result ioPortsResult;
        switch(theCommand) {
            case BasicMachineCommands.SwitchPenState:
                // Toggles from the expected state, not a measured one: Up requests Down, and any
                // other value requests Up.
                result = this.m_Pritalio.Pen.SetPenState((State.PenState.Up == this.m_Pritalio.Pen.ExpectedState) ? State.PenState.Down : State.PenState.Up);
                break;
            case BasicMachineCommands.SwitchPneumatic:
                // The return value of the read is ignored; the state is then inverted, with On
                // becoming Off and any other value becoming On.
                this.m_Pritalio.ToolBox.GetPneumaticState(out state);
                state = (state == State.SwitchState.On) ? State.SwitchState.Off : State.SwitchState.On;
                ioPortsResult = this.m_Pritalio.ToolBox.SetPneumaticState(state);
                if (Result.Success == ioPortsResult) {
                    this.m_MainDialog.GaldelioShowStatusText("PneumaticDrive" + state.ToString());
                }
                else {
                    this.m_MainDialog.GaldelioShowStatusText("Switching the pneumatic drive failed: " + ioPortsResult.ToString());
                }
                break;
            // Position inside the switch does not matter, because default is only taken for
            // unmatched values. Setting InvalidCommand also makes the summary message after the
            // switch fire, so two messages are shown.
            default:
                result = Result.InvalidCommand;
                this.m_MainDialog.GaldelioShowStatusText("Invalid machine command: " + theCommand.ToString());
                break;
            case BasicMachineCommands.SwitchConnectionState:
                result = this.executeSwitchConnectionState();
                break;
            case BasicMachineCommands.Startup:
                this.m_Pritalio.Startup.StartUp();
                break;
            case BasicMachineCommands.TestIOPorts:
                TestIOPortsController testIOPortsController = new TestIOPortsController(this.m_Pritalio);
                testIOPortsController.Start(this.m_MainDialog);
                break;
            case BasicMachineCommands.TestDispenser:
                ioPortsResult = this.m_Pritalio.Dispenser.CleanWithOneShot();
                if (Result.Success == ioPortsResult) {
                    this.m_MainDialog.GaldelioShowStatusText("Dispenser purged.");
                }
                else {
                    this.m_MainDialog.GaldelioShowStatusText("PurgeDispenser" + ioPortsResult.ToString());
                }
                break;
            case BasicMachineCommands.SetRotation:
                result = this.m_Pritalio.SpindleMotor.SetRotation(this.m_MainDialog.GaldelioWantedRpm, false);
                break;
            case BasicMachineCommands.MoveUp:
                // m_Z2AxisActive picks ZAxis1 instead of ZAxis. Up is a negative relative move, so
                // a 0.5 mm step gives MoveRelZ(-0.5).
                if (this.m_Z2AxisActive) {
                    result = this.m_Pritalio.ZAxis1.MoveRelZ(0.0 - this.m_MainDialog.GaldelioMovementStepZ_mm);
                }
                else {
                    result = this.m_Pritalio.ZAxis.MoveRelZ(0.0 - this.m_MainDialog.GaldelioMovementStepZ_mm);
                }
                break;
            case BasicMachineCommands.MoveDown:
                if (this.m_Z2AxisActive) {
                    result = this.m_Pritalio.ZAxis1.MoveRelZ(this.m_MainDialog.GaldelioMovementStepZ_mm);
                }
                else {
                    result = this.m_Pritalio.ZAxis.MoveRelZ(this.m_MainDialog.GaldelioMovementStepZ_mm);
                }
                break;
            case BasicMachineCommands.MoveXPlus:
                // Each XY command moves along one axis only, with the other component 0. For
                // example, a 2 mm step makes MoveXMinus call MoveRel(-2, 0).
                result = this.m_Pritalio.Movement.MoveRel(this.m_MainDialog.GaldelioMovementStepXY_mm, 0.0);
                break;
            case BasicMachineCommands.MoveXMinus:
                result = this.m_Pritalio.Movement.MoveRel(0.0 - this.m_MainDialog.GaldelioMovementStepXY_mm, 0.0);
                break;
            case BasicMachineCommands.MoveYPlus:
                result = this.m_Pritalio.Movement.MoveRel(0.0, this.m_MainDialog.GaldelioMovementStepXY_mm);
                break;
            case BasicMachineCommands.MoveYMinus:
                result = this.m_Pritalio.Movement.MoveRel(0.0, 0.0 - this.m_MainDialog.GaldelioMovementStepXY_mm);
                break;
            case BasicMachineCommands.ClearError:
                // The code is reset before the ref call. ClearError runs only when GetLastError
                // succeeds; otherwise nothing is shown and result stays Success.
                errorCode = 0;
                lastError = this.m_Pritalio.GetLastError(ref errorCode);
                if (Result.Success == lastError) {
                    clearErrorResult = this.m_Pritalio.ClearError(errorCode);
                    this.m_MainDialog.GaldelioShowStatusText("ClearError: " + clearErrorResult.ToString() + ", error code: " + errorCode.ToString());
                }
                break;
            case BasicMachineCommands.SwitchVacuum:
                // Any state other than On switches the vacuum on and records the result. Switching
                // off discards its return value, so a failed switch-off is never reported.
                if (this.m_Pritalio.VacuumCleaner.CurrentState != State.ExhaustState.On) {
                    result = this.m_Pritalio.VacuumCleaner.SwitchOn();
                }
                else {
                    this.m_Pritalio.VacuumCleaner.SwitchOff();
                }
                break;
        }
        if (Result.Success != result) {
            this.m_MainDialog.GaldelioShowStatusText("Receive BasicCommands:" + theCommand.ToString() + " -> " + result.ToString());
        }
        // Runs after every command, including failed or invalid ones.
        this.updateView();
    }
    /// <summary>
    /// When connected, the executed steps are written before disconnecting, because the write
    /// returns NotConnected without a connection. Its result is discarded, and only the disconnect
    /// result is returned. When disconnected, the history is emptied, and the machine's steps are
    /// loaded even if ConnectDevice failed.
    /// </summary>
    private Result executeSwitchConnectionState() {
        if (this.m_Pritalio.IsConnected) {
            this.writeExecutedStepsToMachine();
            return this.m_Pritalio.Connection.DisconnectDevice();
        }
        this.m_ExecutedSteps = new Dictionary<SetUpSteps, bool>();
        Result result = this.m_Pritalio.Connection.ConnectDevice();
        this.getExecutedStepsFromMachine();
        return result;
    }
    /// <summary>
    /// Checks run in order: write support, then connection, then an empty or null history, which
    /// returns Success without touching flash. The merge only ever sets flash entries to true and
    /// never clears one, and flash is written only if at least one entry changed.
    /// </summary>
    internal Result writeExecutedStepsToMachine() {
        Result result;
        Result writeResult;
        Dictionary<SetUpSteps, bool> executedStepsFromFlash;
        bool writeToFlash = false;
        if (!this.m_Pritalio.SupportsWritingToMachineMemory) {
            return Result.Error;
        }
        if (this.m_Pritalio == null || !this.m_Pritalio.IsConnected) {
            return Result.NotConnected;
        }
        if (this.m_ExecutedSteps == null || 0 == this.m_ExecutedSteps.Count) {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
        }
        result = this.m_Pritalio.FlashMemory.ReadExecutedSetUpSteps(out executedStepsFromFlash);
        if (Result.Success != result) {
            return result;
        }
        // Executed steps not yet marked as executed in the flash memory are marked and written to the EEPROM.
        foreach (KeyValuePair<SetUpSteps, bool> pair in this.m_ExecutedSteps) {
            // Example: history {A: true, B: false} with flash {A: false, C: true} gives flash {A:
            // true, C: true} and sets writeToFlash. B is skipped because it is not executed.
            if (pair.Value && (executedStepsFromFlash.ContainsKey(pair.Key) == false || executedStepsFromFlash[pair.Key] == false)) {
                executedStepsFromFlash[pair.Key] = true;
                writeToFlash = true;
            }
        }
        if (!writeToFlash) {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
        }
        writeResult = this.m_Pritalio.FlashMemory.WriteExecutedSetUpSteps(executedStepsFromFlash);
        if (Result.Success != writeResult) {
            return writeResult;
        }
        // Reset the execution history.
        this.m_Pritalio.Settings.ExecutedSetUpSteps = new List<SetUpStepController.StepValuePair>();
        this.m_Pritalio.Settings.SaveSettings();
        return writeResult;
    }
    /// <summary>
    /// Toggles the tool clamp: Open is closed, while Closed or Unknown is opened. Any other state
    /// shows a message and returns early, skipping the height-flag reset.
    /// </summary>
    private void executeClampChange() {
        GALDELIO.Core.Client.IContracts.Enumerations.Result openResult;
        GALDELIO.Core.Client.IContracts.Enumerations.Result closeResult;
        ToolClampState currentToolClampState = this.m_Pritalio.Clamp.State;
        switch(currentToolClampState) {
            case ToolClampState.Open:
                closeResult = this.m_Pritalio.Clamp.Close();
                if (Result.Success != closeResult) {
                    this.m_MainDialog.GaldelioShowStatusText("Closing the tool clamp failed: " + closeResult.ToString());
                }
                break;
            case ToolClampState.Closed:
            case ToolClampState.Unknown:
                openResult = this.m_Pritalio.Clamp.Open();
                if (Result.Success != openResult) {
                    this.m_MainDialog.GaldelioShowStatusText("executeClampChange" + openResult.ToString());
                }
                break;
            default:
                this.m_MainDialog.GaldelioShowStatusText("VacuumCleanerOnwn");
                this.updateView();
                return;
        }
        // Cleared after every open or close attempt, even a failed one, so the active tool's
        // adjusted height counts as unspecified after any clamp change.
        this.m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
        this.updateView();
    }
}
