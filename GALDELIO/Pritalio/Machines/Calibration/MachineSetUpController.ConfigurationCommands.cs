/*
 * Dispatches the setup dialog's configuration commands and runs the machine actions behind them.
 * An event handler casts the incoming ID to a command and runs it through a switch, and any
 * exception is shown as a service message. Commands open settings, a simple tool exchange or a
 * laser panel picked by machine type, run the dialog's selected misc option, switch between simple
 * and advanced mode, pick the active Z axis, or let the user switch off calibration corrections.
 * Switching off a correction writes the calibration flags and then synchronizes all settings to
 * the machine. The methods share m_Pritalio, m_MainDialog, m_Mode, m_Z2AxisActive and the panel
 * controllers, which are created on first use.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Setup, tool matching, service and configuration of a machine. Controller part for the relevant dialogs.
/// </summary>
namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Controller for the Setup, about, advanced, tool and matching operations.
    /// </summary>
    public partial class MachineSetUpController
    {
        /// <summary>
        /// Moving the tool to the packing position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void executeMoveToPackingPosition()
        {
            // The lambda captures messageResult and sets it on another thread, so its value is
            // only read after the wait loop has seen the call complete.
            DialogResult messageResult = DialogResult.None;
            Action showMessage = () =>
            {
                messageResult = MessageBox.Show(CoreStrings.QuestionMoveToPackingPosition, CoreStrings.ToolTableDlgQuestion,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            };
            // BeginInvoke runs the message box off the UI thread. The loop then calls DoEvents
            // every 20 ms so the dialog keeps repainting and handling input until the user
            // answers.
            IAsyncResult asyncResult = showMessage.BeginInvoke(null, null);
            while (!asyncResult.IsCompleted)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // The processing mode is set and the clamp state is read whatever the user answered,
            // before the cancel check. The value read is discarded, and the check below uses
            // Clamp.State.
            m_Pritalio.ProcessingMode = ProcessingMode.FAST;
            m_Pritalio.Clamp.ReadClampStateFromMachine(out ToolClampState _);
            if (messageResult != DialogResult.OK)
            {
                return;
            }
            // The machine moves only when the clamp reports Closed. The loaded tool is then
            // cleared (slot 0, no tool), the tool type is set to BLIND and the clamp is closed
            // again before the move. Any other clamp state returns without moving.
            if (m_Pritalio.Clamp.State == ToolClampState.Closed)
            {
                m_Pritalio.ToolController.SetCurrentlyLoadedTool(0, null);
                m_Pritalio.ToolController.SetCurrentToolType(PritalioToolType.BLIND);
                m_Pritalio.Clamp.Close();
                m_Pritalio.Movement.MoveToPackingPosition();
            }
        }
        /// <summary>
        /// Asking for resetting the lifetime data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void askForResettingLifeTimeData()
        {
            // The main dialog is passed as the owner, and only a Yes answer resets the counter,
            // with the argument false.
            DialogResult result = m_Pritalio.EventsAndMessages.ShowMessage(m_MainDialog, m_MainDialog, CoreStrings.QuestionAskForResetLifetimeData,
                            CoreStrings.ToolTableDlgQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                m_Pritalio.LifeTimeCounter.ResetValues(false);
            }
        }
        #region event handles
        /// <summary>
        /// Handling the selected configuration command.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConfigurationCommandEventHandler(object sender, Core.Utility.EventArgs.IdEventArgs e)
        {
            try
            {
                // The ID is cast to the enum without a range check, so an ID with no matching case
                // reaches the default branch instead of throwing.
                ConfigurationCommands command = (ConfigurationCommands)e.ID;
                executeConfigurationCommand(command);
            }
            catch (System.Exception ex)
            {
                // Every exception from the command, including ones from dialogs it opens, is
                // caught here and reported together with the command ID, so it never reaches the
                // event source.
                UIHelper.ServiceExceptionMessage(this, ex, CoreStrings.ErrorDlgHeaderOperationFailed, e.ID);
            }
        }
        #endregion event handles
        #region other private methods
        /// <summary>
        /// Executes the selected configuration command.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void executeConfigurationCommand(ConfigurationCommands theCommand)
        {
            // Each case checks only the members it needs for null. updateView runs after the
            // switch for every command, so SwitchAdvanced refreshes the view twice.
            switch (theCommand)
            {
                case ConfigurationCommands.ShowSettings:
                    {
                        if (m_Pritalio != null)
                        {
                            m_Pritalio.ShowSettings();
                        }
                        break;
                    }
                case ConfigurationCommands.ShowSimpleToolExchange:
                    {
                        if (m_Pritalio != null && m_Pritalio.ToolController != null)
                        {
                            createAndShowSimpleToolExchange();
                        }
                        break;
                    }
                case ConfigurationCommands.LaserPanel:
                    {
                        if (m_Pritalio == null || m_Pritalio.Laser == null)
                        {
                            break;
                        }
                        createAndShowLaserPanel();
                        break;
                    }
                case ConfigurationCommands.MiscOptions:
                    {
                        if (m_Pritalio != null)
                        {
                            // The option to run is read from the main dialog at the moment the
                            // command arrives.
                            executeMiscOption(m_MainDialog.SelectedMiscOption);
                        }
                        break;
                    }
                case ConfigurationCommands.SwitchOffCorrection:
                    {
                        switchOffCorrection();
                        break;
                    }
                case ConfigurationCommands.SwitchAdvanced:
                    {
                        // This is a toggle: Advanced becomes Simple, and any other mode becomes
                        // Advanced.
                        if (m_Mode == SetUpControllerMode.Advanced)
                        {
                            m_Mode = SetUpControllerMode.Simple;
                        }
                        else
                        {
                            m_Mode = SetUpControllerMode.Advanced;
                        }
                        updateView();
                        break;
                    }
                case ConfigurationCommands.SwitchZAxis:
                    {
                        // The dialog marks the Z button of the axis that is now active. The mark always
                        // follows m_Z2AxisActive.
                        m_Z2AxisActive = false;
                        m_MainDialog.SetActiveZButton(m_Z2AxisActive);
                        break;
                    }
                case ConfigurationCommands.SwitchZ2Axis:
                    {
                        // Selecting Z2 is not a toggle; sending the command again keeps Z2 active.
                        m_Z2AxisActive = true;
                        m_MainDialog.SetActiveZButton(m_Z2AxisActive);
                        break;
                    }
                default:
                    // An unknown command is only reported in the status text and is not an error.
                    m_MainDialog.GaldelioShowStatusText(CoreStrings.UnknownConfigurationCommand + theCommand.ToString());
                    break;
            }
            updateView();
        }

        /// <summary>
        /// Tries to show the panel controller if exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createAndShowLaserPanel()
        {
            // H100 machines get the H100 panel, and every other machine type gets the SX4 panel.
            // Each controller is created once and reused on later calls, so StartPanel may run on
            // an existing instance.
            if (m_Pritalio.MachineType == PritalioTypes.H100)
            {
                if (m_100PanelController == null)
                {
                    m_100PanelController = new H100PanelController(m_Pritalio);
                }
                m_100PanelController.StartPanel();
            }
            else
            {
                if (m_PanelControllerSX4 == null)
                {
                    m_PanelControllerSX4 = new PanelControllerSX4(m_Pritalio);
                }
                m_PanelControllerSX4.StartPanel();
            }
        }

        /// <summary>
        /// Switches off the correction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void switchOffCorrection()
        {
            string cancelMs = GALDELIO.Core.UI.Common.CoreResources.Strings.CommonCancel;
            string workingAreaMs = CoreStrings.SwitchOffWorkingAreaCorrection;
            string cameraMs = CoreStrings.SwitchOffCameraCorrection;
            string heightMs = CoreStrings.SwitchOffHeightCorrection;
            string heightMapMs = CoreStrings.SwitchOffHeightMapOnly;
            string heightCompleteMs = CoreStrings.SwitchOffHeightCorrectionCompletely;
            string allMs = CoreStrings.SwitchOffAllCorrections;
            // Cancel is always the first choice. The others appear only for corrections that are
            // currently enabled.
            List<string> theCollection = new List<string>();
            // allActive stays true only if both spindle calibrations X and Y are on. The
            // calibration-file flag does not affect it, so "all" is offered even when file
            // correction is off.
            bool allActive = true;

            theCollection.Add(cancelMs);
            if (m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX)
            {
                theCollection.Add(workingAreaMs);
            }
            else
            {
                allActive = false;
            }
            if (m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY)
            {
                theCollection.Add(cameraMs);
            }
            else
            {
                allActive = false;
            }
            if (m_Pritalio.PritalioSettings.Calibration.UseCalibrationFromFile)
            {
                // With an adjusted-correction file named and enabled, the user gets two height
                // choices: switch off completely, or only the height map. Otherwise a single
                // height choice is shown.
                if (!string.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection) && m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection)
                {
                    theCollection.Add(heightCompleteMs);
                    theCollection.Add(heightMapMs);
                }
                else
                {
                    theCollection.Add(heightMs);
                }
            }
            if (allActive)
            {
                theCollection.Add(allMs);
            }

            // The choices are passed as plain strings. The result is matched back by text,
            // ignoring case, so each resource string must be distinct for the right branch to run.
            PickFromStringsDialog mb = new PickFromStringsDialog(GALDELIO.Core.UI.Common.CoreResources.Strings.CommonMeasurementModes, GALDELIO.Core.UI.Common.CoreResources.Strings.MeasurementModeMessage, theCollection.ToArray());
            if (mb.ShowDialog(m_MainDialog) == DialogResult.OK)
            {
                string theResult = mb.SelectedString;
                // An empty selection or Cancel leaves every flag and the machine unchanged.
                if (string.IsNullOrEmpty(theResult) || theResult.Equals(cancelMs, StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }
                if (theResult.Equals(workingAreaMs, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Example: choosing the working-area entry sets X to false and also turns file
                    // correction off through switchCorrection(Off). Both changes are then
                    // synchronized to the machine.
                    m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX = false;
                    switchCorrection(State.SwitchState.Off);
                }
                else if (theResult.Equals(cameraMs, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY = false;
                    switchCorrection(State.SwitchState.Off);
                }
                else if (theResult.Equals(heightMs, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Only the file-correction flag is cleared here; the adjusted-correction flag
                    // keeps its value.
                    switchCorrection(State.SwitchState.Off);
                }
                else if (theResult.Equals(allMs, StringComparison.InvariantCultureIgnoreCase))
                {
                    // All three correction flags are cleared, and file correction is switched off
                    // as well.
                    m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX = false;
                    m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY = false;
                    m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = false;
                    switchCorrection(State.SwitchState.Off);
                }
                else if (theResult.Equals(heightCompleteMs, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = false;
                    switchCorrection(State.SwitchState.Off);
                }
                else if (theResult.Equals(heightMapMs, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Only the adjusted (height map) part is dropped. File correction is switched
                    // back On, so the base correction from the file stays active.
                    m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = false;
                    switchCorrection(State.SwitchState.On);
                }
            }
        }
        /// <summary>
        /// Switches the correction from the calibration file on or off and hands the settings and
        /// the correction to the machine.
        /// </summary>
        private Result switchCorrection(State.SwitchState theState)
        {
            // The flag is derived from the requested state: On enables file correction and Off
            // disables it. The whole settings object is then pushed to the machine, so changes the
            // caller made to other calibration flags go along with it.
            m_Pritalio.PritalioSettings.Calibration.UseCalibrationFromFile = theState == State.SwitchState.On;
            return SettingsManagement.SettingSynchronization.synchronizeAllSettingsToMachine(m_Pritalio, m_Pritalio.PritalioSettings, true);
        }
        #endregion other private methods
    }
}
