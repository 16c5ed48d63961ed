/*
 * Offers the set-up operator a menu of miscellaneous machine tests and actions, then runs the one
 * picked. executeMiscOptions builds the option list from what the machine reports: flash memory, a
 * camera or dispenser head, and a tool exchange with an auxiliary clamp. It shows the list in a
 * PickFromStringsDialog owned by m_MainDialog. It then matches the picked text against the same
 * label strings to choose one branch. Each branch calls into m_Pritalio or its tool exchange and
 * stores a Result, and each run that gets past the dialog ends by writing the picked label and
 * that Result to the main dialog's status text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Alignment;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>This class is used to do the Setup for a PritaLio machine.<BR></summary>
    public partial class MachineSetUpController
    {
        /// <summary>
        /// Miscellaneous tasks
        /// </summary>
        //-------------------------------------------------------------------------
        private void executeMiscOptions()
        {
            // Starts at OK, but every branch below sets it, the fallback included, so the value
            // shown at the end always comes from the chosen branch.
            Result loResult = Result.OK;
            // Each label is both the menu text and the key its branch matches, so renaming one
            // changes what is shown and what is matched. Labels must stay distinct after trimming,
            // or only the earlier branch in the chain can be reached.
            string lsTestConnection = "Test connection";
            string lsPrintStatusInfo = "Print status info";
            string lsTestFlashStorage = "Test flash storage";
            string lsTestFlashMemoryWriting = "Test flash memory writing";
            string lsCreateTopography = "Create topography";
            string lsTestDispenser = "Test dispenser";
            string lsTestShotSizes = "Test dispense shot sizes";
            string lsOpenToolBox = "Open tool box";
            string lsCloseToolBox = "Close tool box";
            string lsOpenToolBoxRepeat = "Open tool box (repeat)";
            string lsCloseToolBoxRepeat = "Close tool box (repeat)";
            string lsOpenToolClamp = "Open tool clamp";
            string lsCloseToolClamp = "Close tool clamp";
            string lsReadToolBoxState = "Read tool box state";
            string lsReadAuxiliaryClampState = "Read auxiliary clamp state";
            string lsReadToolClampState = "Read tool clamp state";
            string lsOpenAuxiliaryClamp = "Open auxiliary clamp";
            string lsCloseAuxiliaryClamp = "Close auxiliary clamp";
            string lsSwitchOnPneumatics = "Switch on pneumatics";
            string lsSwitchOffPneumatics = "Switch off pneumatics";
            string lsReadPneumaticState = "Read pneumatic state";

            // List order is menu order: the two entries that are always present come first, then
            // each group only when its condition holds.
            List<string> liListOfOptions = new List<string>();
            liListOfOptions.Add(lsTestConnection);
            liListOfOptions.Add(lsPrintStatusInfo);
            // Flash tests are offered only when the machine reports flash memory. The branches
            // below use m_Pritalio.FlashMemory without checking for that themselves.
            if (m_Pritalio.SupportsWritingToMachineMemory)
            {
                liListOfOptions.Add(lsTestFlashStorage);
                liListOfOptions.Add(lsTestFlashMemoryWriting);
            }
            // Topography needs a camera head, and the two dispenser tests need a dispenser head.
            if (m_Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Camera))
            {
                liListOfOptions.Add(lsCreateTopography);
            }
            if (m_Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Dispenser))
            {
                liListOfOptions.Add(lsTestDispenser);
                liListOfOptions.Add(lsTestShotSizes);
            }
            // Tool box, clamp and pneumatic entries are listed only for a
            // ToolExchangeWithAuxiliaryClamp. Switch off is listed before switch on.
            if (m_Pritalio.ToolController.ToolExchange is ToolExchangeWithAuxiliaryClamp)
            {
                liListOfOptions.Add(lsOpenToolBox);
                liListOfOptions.Add(lsCloseToolBox);
                liListOfOptions.Add(lsOpenToolBoxRepeat);
                liListOfOptions.Add(lsCloseToolBoxRepeat);
                liListOfOptions.Add(lsOpenToolClamp);
                liListOfOptions.Add(lsCloseToolClamp);
                liListOfOptions.Add(lsReadToolBoxState);
                liListOfOptions.Add(lsReadAuxiliaryClampState);
                liListOfOptions.Add(lsReadToolClampState);
                liListOfOptions.Add(lsOpenAuxiliaryClamp);
                liListOfOptions.Add(lsCloseAuxiliaryClamp);
                liListOfOptions.Add(lsSwitchOffPneumatics);
                liListOfOptions.Add(lsSwitchOnPneumatics);
                liListOfOptions.Add(lsReadPneumaticState);
            }
            // The as-cast yields null for any other tool exchange type. The clamp branches use
            // loToolExchange without a null check, relying on their entries being listed only when
            // this type test succeeds.
            ToolExchangeWithAuxiliaryClamp loToolExchange = m_Pritalio.ToolController.ToolExchange as ToolExchangeWithAuxiliaryClamp;

            //----------------------------------------------------------------
            // do list of free options
            PickFromStringsDialog loOptionsDialog = new PickFromStringsDialog(
                "Set-up",
                "Miscellaneous options",
                liListOfOptions.ToArray()
            );

            //----------------------------------------------------------------
            if (loOptionsDialog.ShowDialog(m_MainDialog) != DialogResult.OK)
            {
                // Cancelling or closing the picker ends here, with no status text.
                return;
            }
            string lsSelectedFeature = loOptionsDialog.SelectedString;
            // A confirmed dialog with a null or empty selection also ends without status text.
            if (string.IsNullOrEmpty(lsSelectedFeature))
            {
                return;
            }
            //----------------------------------------------------------------
            if (lsSelectedFeature.Trim() == lsTestConnection.Trim())
            {
                // test connection
                loResult = m_Pritalio.LifeTimeCounter.ReadAndUpdateTemperatures();
                // Reading and updating the temperatures serves as the connection test: any Result
                // other than OK counts as a failed connection.
                if (loResult != Result.OK)
                {
                    m_MainDialog.GaldelioShowStatusText("Connection test failed.");
                }
                // The temperature dialog is shown whether or not the update passed, so a failed update
                // still shows the last values.
                m_Pritalio.LifeTimeCounter.ShowDialog(m_MainDialog, m_MainDialog);
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsTestFlashStorage.Trim())
            {
                // test flash storage
                loResult = m_Pritalio.FlashMemory.DeleteSettingsInMachineMemory();
                // The test passes when deleting the settings held in machine memory returns OK. On
                // failure the Result name is appended to the message.
                if (loResult != Result.OK)
                {
                    m_MainDialog.GaldelioShowStatusText("Flash storage test failed: " + loResult.ToString());
                }
                else
                {
                    m_MainDialog.GaldelioShowStatusText("Flash storage test passed.");
                }
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsTestFlashMemoryWriting.Trim())
            {
                // Every SetUpSteps value is mapped to false and the whole map is written. For
                // example, an enum with five members gives five entries, all false. The indexer
                // assignment, unlike Add, does not throw if two enum names share a value and
                // GetValues returns it twice.
                Dictionary<SetUpSteps, bool> loSteps = new Dictionary<SetUpSteps, bool>();

                // test flash memory writting
                foreach (SetUpSteps loSetUpStep in Enum.GetValues(typeof(SetUpSteps)))
                {
                    loSteps[loSetUpStep] = false;
                }
                loResult = m_Pritalio.FlashMemory.WriteExecutedSetUpSteps(loSteps);
                if (loResult != Result.OK)
                {
                    m_MainDialog.GaldelioShowStatusText("Writing set-up steps failed: " + loResult.ToString());
                }
                else
                {
                    m_MainDialog.GaldelioShowStatusText("Set-up steps written.");
                }
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsPrintStatusInfo.Trim())
            {
                // print status info 
                loResult = m_Pritalio.LoadDefaultSettings(true);
                // Status info is produced by LoadDefaultSettings called with true; only its Result
                // is reported here.
                if (loResult != Result.OK)
                {
                    m_MainDialog.GaldelioShowStatusText("Status info failed: " + loResult.ToString());
                }
                else
                {
                    m_MainDialog.GaldelioShowStatusText("Status info printed.");
                }
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsCreateTopography.Trim())
            {
                // A new alignment object is built from m_Pritalio on each pick, and its test
                // dialog is shown over the main dialog.
                TopographyAlignmentWithAutoFocus loAlignment = new TopographyAlignmentWithAutoFocus(m_Pritalio);
                loAlignment.ShowTestDialog(m_MainDialog, m_MainDialog);
                // The result is set to OK without checking the outcome, because
                // ShowTestDialog is not checked here. Its own messages go to the
                // dialog passed in.
                loResult = Result.OK;
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsTestDispenser.Trim())
            {
                // test dispenser
                loResult = m_Pritalio.Dispenser.CleanDispenser();
                // The dispenser test is a CleanDispenser run. Its Result is shown here and again
                // in the closing status line.
                m_MainDialog.GaldelioShowStatusText(lsTestDispenser + ": " + loResult.ToString());
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsTestShotSizes.Trim())
            {
                // The list starts empty and is passed by ref for CheckDispenseShotSize to fill,
                // and the minimum comes back through the out parameter.
                List<double> lfShotSizes = new List<double>();
                loResult = m_Pritalio.Dispenser.CheckDispenseShotSize(out double lfMinimumShotSize, ref lfShotSizes);
                // Builds one multi-line message. For example, Result OK, minimum 0.5 and sizes 0.4
                // and 0.6 give the header line, then "Minimum shot size: 0.5", then "Number of
                // shot sizes: 2", then each size indented by two spaces on its own line. The
                // numbers use the current culture's default format.
                string lsMessage = lsTestShotSizes + ": " + loResult.ToString();
                lsMessage = lsMessage + Environment.NewLine;
                lsMessage = lsMessage + "Minimum shot size: " + lfMinimumShotSize.ToString();
                lsMessage = lsMessage + Environment.NewLine;
                lsMessage = lsMessage + "Number of shot sizes: " + lfShotSizes.Count;
                foreach (double ldShotSize in lfShotSizes)
                {
                    lsMessage = lsMessage + Environment.NewLine;
                    lsMessage = lsMessage + "  " + ldShotSize.ToString();
                }
                m_MainDialog.GaldelioShowStatusText(lsMessage);
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsOpenToolBox.Trim())
            {
                // Opening the tool box is a MoveUp call, and closing it is MoveDown. The move,
                // open, close and switch branches show no message of their own and rely on the
                // closing status line.
                loResult = m_Pritalio.ToolBox.MoveUp();
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsCloseToolBox.Trim())
            {
                loResult = m_Pritalio.ToolBox.MoveDown();
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsOpenToolBoxRepeat.Trim())
            {
                // The repeat entries call the same MoveUp and MoveDown as the single entries, so
                // each pick moves the box once.
                loResult = m_Pritalio.ToolBox.MoveUp();
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsCloseToolBoxRepeat.Trim())
            {
                loResult = m_Pritalio.ToolBox.MoveDown();
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsOpenToolClamp.Trim())
            {
                // Here "tool clamp" means the clamp at the exchange position of the tool exchange,
                // not the auxiliary clamp.
                loResult = loToolExchange.ExchangePositionClamp.Open();
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsCloseToolClamp.Trim())
            {
                loResult = loToolExchange.ExchangePositionClamp.Close();
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsReadAuxiliaryClampState.Trim())
            {
                // AuxiliaryClamp is cast to ToolClamp to reach ReadClampStateFromMachine. The
                // state is printed next to the Result, so a failed read still shows whatever state
                // the out parameter holds.
                loResult = ((ToolClamp)loToolExchange.AuxiliaryClamp).ReadClampStateFromMachine(out ToolClampState loClampState);
                m_MainDialog.GaldelioShowStatusText(string.Format("Auxiliary clamp state: {0} ({1})", loClampState, loResult));
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsReadToolClampState.Trim())
            {
                loResult = loToolExchange.ExchangePositionClamp.ReadClampStateFromMachine(out ToolClampState loClampState);
                m_MainDialog.GaldelioShowStatusText(string.Format("Tool clamp state: {0} ({1})", loClampState, loResult));
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsReadToolBoxState.Trim())
            {
                // The tool box state and its Result are printed together, in the same form as the
                // clamp reads above.
                loResult = m_Pritalio.ToolBox.GetToolBoxState(out ToolBoxState loToolBoxState);
                m_MainDialog.GaldelioShowStatusText(string.Format("Tool box state: {0} ({1})", loToolBoxState, loResult));
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsCloseAuxiliaryClamp.Trim())
            {
                loResult = loToolExchange.AuxiliaryClamp.Close();
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsOpenAuxiliaryClamp.Trim())
            {
                loResult = loToolExchange.AuxiliaryClamp.Open();
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsReadPneumaticState.Trim())
            {
                // Pneumatics are read and set through the tool box; the On and Off branches below
                // set the same SwitchState.
                loResult = m_Pritalio.ToolBox.GetPneumaticState(out SwitchState loState);
                m_MainDialog.GaldelioShowStatusText(string.Format("Pneumatic state: {0} ({1})", loState, loResult));
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsSwitchOnPneumatics.Trim())
            {
                loResult = m_Pritalio.ToolBox.SetPneumaticState(SwitchState.On);
            }
            //----------------------------------------------------------------
            else if (lsSelectedFeature.Trim() == lsSwitchOffPneumatics.Trim())
            {
                loResult = m_Pritalio.ToolBox.SetPneumaticState(SwitchState.Off);
            }
            //----------------------------------------------------------------
            else
            {
                // Reached only when the picked text matches none of the labels. After any branch,
                // this one included, the picked text (untrimmed) and loResult are written as a
                // final status line, for example "Close tool box: OK". For branches that show
                // their own message, this is a second status line.
                loResult = Result.FunctionNotAvailable;
            }
            //----------------------------------------------------------------
            m_MainDialog.GaldelioShowStatusText(string.Format("{0}: {1}", lsSelectedFeature, loResult));
        }
    }
}
