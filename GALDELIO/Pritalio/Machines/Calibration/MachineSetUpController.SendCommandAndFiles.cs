/*
 * Gives the machine set-up controller its service actions. These are a loop that sends typed
 * commands to the machine and shows each reply, a start for a point measurement calibration
 * scenario, and two loaders that read a counter state or machine settings from a file picked in an
 * open-file dialog. Each file loader, and the tool exchange method, checks whether it runs off the
 * thread of m_MainDialog and, if so, re-runs itself through Invoke, so its dialogs open on that
 * thread. Counter text goes into the SMCU4 flash memory object and is only written and reloaded
 * after ReadExecutedSetUpSteps succeeds. Otherwise the previous counter state is put back.
 */
using System.Collections.Generic;
using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using DeviceError;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class MachineSetUpController
    {
        /// <summary>
        /// The last command that the machine accepted from the send-command dialog.
        /// </summary>
        private string m_LastSentCommand;

        /// <summary>
        /// Shows the command dialog again and again until the user cancels or confirms an empty
        /// entry, so this method only ever returns t_OK. Every confirmed command is sent through
        /// SendAndGetResponse, and its outcome is shown in a service info box whether it succeeded
        /// or not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result executeSendCommandToMachine()
        {
            // Declared once outside the loop and passed by ref, so each send starts with whatever
            // text the previous send left in it.
            string theResult = null;

            PickFromStringsDialog aCommandDialog;

            while (true)
            {
                string theCommand;
                // Holds at most one entry, the last command the machine accepted, so the dialog
                // offers it for reuse.
                List<String> theLastCommands = new List<string>();

                if (string.IsNullOrEmpty(m_LastSentCommand) == false)
                {
                    theLastCommands.Add(m_LastSentCommand);
                }

                aCommandDialog = new PickFromStringsDialog("Enter a command:", "Send more commands", theLastCommands.ToArray());

                if (string.IsNullOrEmpty(m_LastSentCommand) == false)
                {
                    // Preselecting the last accepted command lets the user resend it by just
                    // pressing OK.
                    aCommandDialog.SelectedString = m_LastSentCommand;
                }

                DialogResult aCommandDialogResult = aCommandDialog.ShowDialog(m_MainDialog);

                if (aCommandDialogResult == DialogResult.OK)
                {
                    theCommand = aCommandDialog.SelectedString;

                    // An empty confirmed entry ends the loop the same way as cancelling.
                    if (string.IsNullOrEmpty(theCommand))
                    {
                        return Result.t_OK;
                    }

                    Result theReturn = m_Pritalio.SendAndGetResponse(theCommand, ref theResult);

                    // The machine's "?" reply is turned into readable text before it is shown.
                    if (string.Equals(theResult, "?"))
                    {
                        theResult = "Unknown command";
                    }

                    if ((theReturn == Result.t_Timeout) || (theReturn == Result.t_CommunicationError))
                    {
                        int theErrorCode = 0;
                        m_Pritalio.GetLastError(ref theErrorCode);
                    }

                    // One message format serves every outcome: a line break, then the command, the
                    // Result value and the reply. For example, a command answered with "?" and
                    // t_OK shows the command, t_OK and "Unknown command".
                    string theMessage = string.Format("Error: {0} {1} {2} {3}", Environment.NewLine, theCommand, theReturn, theResult);

                    UIHelper.ShowServiceInfo(m_MainDialog, theMessage, "Send more commands");

                    // Only accepted commands are remembered; after a failed send the earlier
                    // remembered command stays offered.
                    if (theReturn == Result.t_OK)
                    {
                        m_LastSentCommand = theCommand;
                    }
                }
                else
                {
                    return Result.t_OK;
                }
            }
        }

        /// <summary>
        /// Builds a scenario controller on m_Pritalio with the given scenario as its configuration,
        /// prepares GlasMaster reference calibration when requested, and starts the step in the
        /// current mode. Always returns t_OK.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result startCalibScenario(PointMeasurementScenario theScenario, bool isGlasmasterReferenceMode, SetUpSteps theStep)
        {
            PointMeasurementScenarioController aScenarioController;

            aScenarioController = new PointMeasurementScenarioController(m_Pritalio);
            aScenarioController.Configuration = theScenario;

            if (isGlasmasterReferenceMode == true)
            {
                // In reference mode the step-specific parameters are applied first, then the
                // calibration type GMReference is set and the previous calibration is marked to be
                // stored.
                setParametersForGlasMasterMode(theStep, aScenarioController);
                aScenarioController.CreateCalibrationController.Configuration.CalibrationMode = CreateCalibrationDataParameters.CalibrationSpecialType.GMReference;
                aScenarioController.CreateCalibrationController.Configuration.StorePreviousCalibration = true;
            }

            // The scenario's depth is taken from the current Z position only when a position is
            // known. Otherwise the scenario's own depth is used.
            if ((m_Pritalio != null) && (m_Pritalio.Movement != null) && (m_Pritalio.Movement.CurrentPosition_mm != null))
            {
                aScenarioController.Configuration.ZDepth_mm = m_Pritalio.Movement.CurrentPosition_mm.Z;
            }

            aScenarioController.StartStep(m_MainDialog, m_Mode);

            return Result.t_OK;
        }

        /// <summary>
        /// Lets the user pick a counter file and loads its whole text as the counter state of the
        /// SMCU4 flash memory. It returns t_AbortedByUser on cancel or empty path, t_Error without
        /// SMCU4 flash memory, t_FormatError for an empty file, t_InvalidData on any exception
        /// while reading or assigning, and otherwise the result of the set-up step check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result executeLoadCountersFromFile()
        {
            Result theFuncRes = Result.t_OK;
            object theResultDialog;

            // Called from another thread, the method re-runs itself on the dialog thread; if
            // Invoke does not hand back a Result, t_OK is returned.
            if ((m_MainDialog != null) && (m_MainDialog.IsDisposed == false) && (m_MainDialog.InvokeRequired == true))
            {
                theResultDialog = m_MainDialog.Invoke(new Func<Result>(this.executeLoadCountersFromFile));

                if (theResultDialog is Result)
                {
                    theFuncRes = (Result)theResultDialog;
                }

                return theFuncRes;
            }

            OpenFileDialog aDialog = new OpenFileDialog();

            DialogResult aDialogResult;
            string theResultPath = string.Empty;
            string theInitialDirectory = string.Empty;
            string theSubFolder;

            m_Pritalio.AddPathInformation(ref theInitialDirectory);
            theSubFolder = "Counters";

            if (Directory.Exists(Path.Combine(theInitialDirectory, theSubFolder)))
            {
                theInitialDirectory = Path.Combine(theInitialDirectory, theSubFolder);
            }

            // Checked against whatever folder was chosen so far. For example, with a Counters
            // subfolder present this yields "<base>\Counters\<serial>_<type>\"; without it,
            // "<base>\<serial>_<type>\" is tried.
            if (Directory.Exists(string.Format("{0}\\{1}_{2}", theInitialDirectory, m_Pritalio.PritalioSettings.SerialNumber, m_Pritalio.MachineType)))
            {
                theInitialDirectory = string.Format("{0}\\{1}_{2}\\", theInitialDirectory, m_Pritalio.PritalioSettings.SerialNumber, m_Pritalio.MachineType);
            }

            // When no candidate folder exists, the dialog keeps its own default directory.
            if (Directory.Exists(theInitialDirectory))
            {
                aDialog.InitialDirectory = theInitialDirectory;
            }

            aDialogResult = aDialog.ShowDialog(m_MainDialog);

            if (aDialogResult == DialogResult.OK)
            {
                theResultPath = aDialog.FileName;
            }
            else
            {
                return Result.t_AbortedByUser;
            }

            if (string.IsNullOrEmpty(theResultPath))
            {
                return Result.t_AbortedByUser;
            }

            // Counter state text is only handled by the SMCU4 flash memory type; any other type
            // ends with t_Error before the file is opened.
            FlashMemory_SMCU4 theFlashMemory = m_Pritalio.FlashMemory as FlashMemory_SMCU4;

            if (theFlashMemory == null)
            {
                return Result.t_Error;
            }

            // Kept so the counters can be restored if the set-up step check below fails.
            string thePreviousCounters = theFlashMemory.Counter.CurrentCounterState;

            StreamReader theInputStreamReader = null;
            string theFileContent;

            try
            {
                theInputStreamReader = new StreamReader(theResultPath);
                theFileContent = theInputStreamReader.ReadToEnd();

                // An empty file returns before the counter state is touched; the finally block
                // still disposes the reader.
                if (string.IsNullOrEmpty(theFileContent))
                {
                    return Result.t_FormatError;
                }
                else
                {
                    theFlashMemory.Counter.CurrentCounterState = theFileContent;
                }
            }
            catch (Exception theException)
            {
                // Exceptions from opening, reading or assigning the state are all reported to the
                // user and mapped to t_InvalidData.
                UIHelper.ServiceExceptionMessage(this, theException, Resources.MachineSetUpController_executeLoadCountersFromFile_wrong_file_format_detected,
                                                    theResultPath);

                return Result.t_InvalidData;
            }
            finally
            {
                if (theInputStreamReader != null)
                {
                    theInputStreamReader.Dispose();
                }
            }

            Result theResult;
            Dictionary<SetUpSteps, bool> theExecutedStepsDict;

            // Acts as a check of the newly loaded state: on failure the earlier counter text is
            // restored and nothing is written to the flash memory.
            theResult = m_Pritalio.FlashMemory.ReadExecutedSetUpSteps(out theExecutedStepsDict);

            if (theResult != Result.t_OK)
            {
                theFlashMemory.Counter.CurrentCounterState = thePreviousCounters;
                return theResult;
            }

            // The counters are written first and only then read back into the lifetime counter.
            m_Pritalio.FlashMemory.WriteCounters(false);
            m_Pritalio.LifeTimeCounter.ReadValues();

            return Result.t_OK;
        }

        /// <summary>
        /// Lets the user pick a settings file and reads it into the machine's SMCU4 flash memory,
        /// or into a new SMCU4 object when the machine has another type. For files whose persist
        /// type is the machine name, isSerialNumberSet is decided from the type part of the file
        /// name; on every other path it stays false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result LoadMachineSettingsFile(out bool isSerialNumberSet)
        {
            Result theResult = Result.t_OK;
            object theResultFromDialogThread;

            if ((m_MainDialog != null) && (m_MainDialog.IsDisposed == false) && (m_MainDialog.InvokeRequired == true))
            {
                // Invoke returns a single object, so the lambda packs the result and the out value
                // into a KeyValuePair. If something else comes back, the result stays t_OK and
                // isSerialNumberSet is false.
                theResultFromDialogThread = m_MainDialog.Invoke(new Func<KeyValuePair<Result, bool>>(() =>
                {
                    bool aIsSerialNumberSet;
                    Result aResult = LoadMachineSettingsFile(out aIsSerialNumberSet);
                    return new KeyValuePair<Result, bool>(aResult, aIsSerialNumberSet);
                }));

                if (theResultFromDialogThread is KeyValuePair<Result, bool>)
                {
                    KeyValuePair<Result, bool> theKeyValuePair = (KeyValuePair<Result, bool>)theResultFromDialogThread;
                    theResult = theKeyValuePair.Key;
                    isSerialNumberSet = theKeyValuePair.Value;
                }
                else
                {
                    isSerialNumberSet = false;
                }

                return theResult;
            }

            OpenFileDialog aDialog = new OpenFileDialog();

            DialogResult aDialogResult;
            string theResultPath = string.Empty;
            string theInitialDirectory = string.Empty;
            string theSubFolder;

            m_Pritalio.AddPathInformation(ref theInitialDirectory);
            theSubFolder = "MachineSettings";
            // Assigned before the first early return, because C# requires an out parameter to be
            // set on every return path.
            isSerialNumberSet = false;

            if (Directory.Exists(Path.Combine(theInitialDirectory, theSubFolder)))
            {
                theInitialDirectory = Path.Combine(theInitialDirectory, theSubFolder);
            }

            if (Directory.Exists(theInitialDirectory))
            {
                aDialog.InitialDirectory = theInitialDirectory;
            }

            aDialogResult = aDialog.ShowDialog(m_MainDialog);

            if (aDialogResult == DialogResult.OK)
            {
                theResultPath = aDialog.FileName;
            }
            else
            {
                return Result.t_AbortedByUser;
            }

            if (string.IsNullOrEmpty(theResultPath))
            {
                return Result.t_AbortedByUser;
            }

            StreamReader theInputStreamReader = null;

            try
            {
                theInputStreamReader = new StreamReader(theResultPath);

                FlashMemory_SMCU4 theFlashMemoryFromFile = m_Pritalio.FlashMemory as FlashMemory_SMCU4;

                if (theFlashMemoryFromFile == null)
                {
                    // With no SMCU4 flash memory on the machine, a fresh instance over m_Pritalio
                    // receives the settings instead.
                    theFlashMemoryFromFile = new FlashMemory_SMCU4(m_Pritalio);
                }

                theResult = theFlashMemoryFromFile.ReadSettingsFromStream(theInputStreamReader, UInt64.MinValue);

                if (theResult != Result.t_OK)
                {
                    // A failed read is returned as is; the finally block still disposes the
                    // reader.
                    return theResult;
                }
            }
            catch (Exception theException)
            {
                UIHelper.ServiceExceptionMessage(this, theException, Resources.MachineSetUpController_executeLoadCountersFromFile_wrong_file_format_detected,
                                                    theResultPath);

                return Result.t_InvalidData;
            }
            finally
            {
                if (theInputStreamReader != null)
                {
                    theInputStreamReader.Dispose();
                }
            }

            string thePersistDataType = ExportImportHelper.DeterminePersistDataType(theResultPath);

            if (thePersistDataType.Equals(ExportImportHelper.PERSISTDATATYPE_MACHINENAME, StringComparison.InvariantCultureIgnoreCase))
            {
                // The file name without extension is split on '_'; for "Name_TypeA_1" the parts
                // are "Name", "TypeA" and "1", and "TypeA" is compared with the machine type.
                string[] theSeperatedFilename = Path.GetFileNameWithoutExtension(theResultPath).Split('_');

                if (theSeperatedFilename.Length > 1)
                {
                    // A non-zero match result leaves the decision to the board exchange dialog;
                    // zero sets the flag directly. Names with fewer than two parts leave it false.
                    if (ExportImportHelper.AssertTypeMatch(m_Pritalio.MachineType, theSeperatedFilename[1], true) != 0)
                    {
                        isSerialNumberSet = SetMachineNameController.ShowBoardExchangeModeDlg(m_MainDialog, m_Pritalio, theSeperatedFilename[1]);
                    }
                    else
                    {
                        isSerialNumberSet = true;
                    }
                }
            }

            return theResult;
        }

        /// <summary>
        /// Marshals itself to the dialog thread when needed. It then creates the tool exchange
        /// controller on first use, reuses it on later calls, and shows it in the current mode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createAndShowSimpleToolExchange()
        {
            if ((m_MainDialog != null) && (m_MainDialog.IsDisposed == false) && (m_MainDialog.InvokeRequired == true))
            {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate theParameterlessVoidFunctionDelegate = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(createAndShowSimpleToolExchange);

                m_MainDialog.Invoke(theParameterlessVoidFunctionDelegate);
                return;
            }

            if (m_SimpleToolExchangeController == null)
            {
                m_SimpleToolExchangeController = new DummyToolExchangeController(m_Pritalio.ToolController);
            }

            m_SimpleToolExchangeController.ShowDialog(m_MainDialog, m_Mode);
        }
    }
}
