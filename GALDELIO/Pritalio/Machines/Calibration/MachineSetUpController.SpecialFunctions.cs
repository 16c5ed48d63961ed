/*
 * Turns a misc option chosen in the machine set-up dialog into one action and reports its outcome.
 * The actions are calibration scenarios, offset teaching, settings and flash-memory operations,
 * dispenser checks and diagnostic dialogs. executeMiscOption switches on the option, stores a
 * Result from the chosen branch, and ends with a status line that names the option and that
 * result. The three public Execute methods create their controller on first use, keep it in a
 * field and reuse it on later calls. deleteSetUpStepProgress clears set-up progress in the
 * settings, in the controller's own step dictionary and in the machine's flash memory, in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using eFA9rssiBlScN2ilnW;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Alignment;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Operations;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;


namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class MachineSetUpController
    {
        #region Miscellaneous

        /// <summary>
        /// Every branch assigns theResult, and the method always ends with a combined status line,
        /// so a branch that already showed its own text leads to two status messages. Options
        /// without their own case reach the default branch and end as Error.
        /// </summary>
        private void executeMiscOption(MiscOptions miscOptions)
        {
            Result theResult = Result.Ok;
            string message = string.Empty;

            switch (miscOptions)
            {
                #region Calibration

                case MiscOptions.Calib_Glasmaster:
                    {
                        // Passes true and SetUpSteps.DrillCalibrationPattern to
                        // startCalibScenario, while the circle test below passes false and
                        // SetUpSteps.Unknown with its own scenario.
                        theResult = this.startCalibScenario(PointMeasurementScenario.CreateGlasmasterScenario(), true, SetUpSteps.DrillCalibrationPattern);

                        break;
                    }


                case MiscOptions.CalibrationAdjustment:
                    {
                        // The field m_MainDialog is the parent form; the adjustment controller is
                        // created on the first call and reused afterwards.
                        theResult = this.ExecuteCalibrationAdjustment(m_MainDialog);
                        break;
                    }


                case MiscOptions.MeasureCircleTest:
                    {
                        theResult = this.startCalibScenario(PointMeasurementScenario.CreateCircleTestScenario(ScenarioMode.CIRCLETEST_CHECK), false, SetUpSteps.Unknown);
                        break;
                    }


                #region camera

                case MiscOptions.TeachCameraOffsetViaGrid:
                    {
                        theResult = this.ExecuteTeachCameraOffsetViaGrid(m_MainDialog);
                        break;
                    }

                #endregion

                #region laser

                case MiscOptions.TeachLaserOffsetViaGrid:
                    {
                        theResult = this.ExecuteTeachLaserOffsetViaGrid(m_MainDialog);
                        break;
                    }

                #endregion
            

                #endregion


                #region Machine Settings File

                case MiscOptions.LoadFromStoredMachineFile:
                    {
                        bool reinitialize;
                        theResult = LoadMachineSettingsFile(out reinitialize);

                        break;
                    }

                #endregion
                

                #region Misc

                case MiscOptions.DeleteSettingsInMachine:
                    {
                        // The Result decides which of two status texts is shown, and only the
                        // failure text has the Result name appended.
                        theResult = m_Pritalio.FlashMemory.DeleteSettingsInMachineMemory();

                        if (theResult != Result.Ok)
                            m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(169968) + theResult.ToString());
                        else
                            m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(169872));

                        break;
                    }


                case MiscOptions.SaveSettingsAsDefault:
                    {
                        // Only this settings option checks m_Pritalio for null and then reports
                        // NotInitialized; the neighbouring options dereference it directly.
                        if (m_Pritalio != null)
                        {
                            theResult = SettingsReaderWriter.SaveSettingsAsDefault(m_Pritalio, m_Pritalio.PritalioSettings);
                            if (theResult == Result.Ok)
                                m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(169622));
                            else
                                m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(169698) + theResult.ToString());
                        }
                        else
                            theResult = Result.NotInitialized;

                        break;
                    }


                case MiscOptions.LoadDefaultSettings:
                    {
                        // Loads the default settings with the argument true; as with deletion,
                        // only the failure text carries the Result name.
                        theResult = m_Pritalio.LoadDefaultSettings(true);

                        if (theResult != Result.Ok)
                            m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(170156) + theResult.ToString());
                        else
                            m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(170086));

                        break;
                    }

                #region Clean Dispenser

                case MiscOptions.CleanDispenser:
                    {
                        theResult = m_Pritalio.Dispenser.CleanDispenser();

                        break;
                    }

                #endregion
                

                #region Functions for Dispenser

                case MiscOptions.MeasureDispenserSizes:
                    {
                        double AverageWeight;
                        // The list must exist before the call because it is passed by ref, and the
                        // average arrives through out, so both hold whatever CheckDispenseShotSize
                        // left in them.
                        List<double> AllMeasuredWeights = new List<double>();

                        theResult = m_Pritalio.Dispenser.CheckDispenseShotSize(out AverageWeight, ref AllMeasuredWeights);

                        // The message gets one line each for the result, the average and the
                        // count, then one line per measured weight; three weights give six lines.
                        // Doubles use the default culture-dependent ToString.
                        message = eYIf5BMTNt9E1sp7pC.eddZd7xLc(170248) + theResult.ToString();
                        message += Environment.NewLine;
                        message += eYIf5BMTNt9E1sp7pC.eddZd7xLc(170314) + AverageWeight.ToString();
                        message += Environment.NewLine;
                        message += eYIf5BMTNt9E1sp7pC.eddZd7xLc(170348) + AllMeasuredWeights.Count;


                        foreach (double theValue in AllMeasuredWeights)
                        {
                            message += Environment.NewLine;
                            message += eYIf5BMTNt9E1sp7pC.eddZd7xLc(170410) + theValue.ToString();
                        }

                        m_MainDialog.GaldelioShowStatusText(message);

                        break;
                    }


                case MiscOptions.TestDeleteOldestFiles:
                    {
                        // The string is passed by ref so AddPathInformation can change it before
                        // DeleteOldestFiles receives it with the argument 35. theResult is set to
                        // Ok no matter what the deletion did.
                        string theString = eYIf5BMTNt9E1sp7pC.eddZd7xLc(170458);
                        m_Pritalio.AddPathInformation(ref theString);
                        Common.PritalioUtility.DeleteOldestFiles(theString, 35);

                        theResult = Result.Ok;
                        break;
                    }
                #endregion



                case MiscOptions.MeasureTopographyProfile:
                    {
                        // A new alignment object is built on each selection, and the dialog gets
                        // m_MainDialog for both of its form arguments.
                        TopographyAlignmentWithAutoFocus theAlignment = new TopographyAlignmentWithAutoFocus(m_Pritalio);
                        theAlignment.ShowTestDialog(m_MainDialog, m_MainDialog);

                        theResult = Result.Ok;
                        break;
                    }



                case MiscOptions.DepthLimiterGrinding:
                    {
                        theResult = executeDepthLimiterGrinding(m_MainDialog);
                        break;
                    }


                case MiscOptions.MovementStressTest:
                    {
                        // BeginInvoke runs executeStep with MovementStressTest on a thread-pool
                        // thread and returns at once. Ok here means only that the test was
                        // started; its own outcome never reaches this method's final status line.
                        ExecuteStepDelegate theDelegate = executeStep;
                        theDelegate.BeginInvoke(SetUpSteps.MovementStressTest, null, null);

                        theResult = Result.Ok;
                        break;
                    }


                case MiscOptions.SendCommandToMachine:
                    {
                        theResult = executeSendCommandToMachine();
                        break;
                    }


                case MiscOptions.UpdateAndShowTemperatures:
                    {
                        // A failed read shows a status text but the counter dialog still opens,
                        // and the failed Result stays in theResult for the final status line.
                        theResult = m_Pritalio.LifeTimeCounter.ReadAndUpdateTemperatures();

                        if (theResult != Result.Ok)
                            m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(169798));

                        m_Pritalio.LifeTimeCounter.ShowDialog(m_MainDialog, m_MainDialog);

                        break;
                    }



                case MiscOptions.LoadCountersFromFile:
                    {
                        theResult = executeLoadCountersFromFile();
                        break;
                    }


                case MiscOptions.DeleteSetUpStepProgress:
                {
                    theResult = deleteSetUpStepProgress();

                    break;
                }

                case MiscOptions.ShowCameraImage:
                {
                    // When the Pritalio object or its camera is missing, no dialog opens and the
                    // branch still reports Ok.
                    if (m_Pritalio != null && m_Pritalio.Camera != null)
                    {
                        m_Pritalio.Camera.ShowCameraDialog(m_MainDialog, true);
                    }

                    theResult = Result.Ok;

                    break;
                }


                case MiscOptions.MillingWidthAdjusterConfig:
                {
                    // Returns Error when the Pritalio object or its tool controller is missing.
                    // Otherwise the config dialog's own Result is passed through.
                    if (m_Pritalio != null && m_Pritalio.ToolController != null)
                        theResult = m_Pritalio.ToolController.MillingDepthAdjuster.ShowConfigDialog(m_MainDialog);
                    else
                        theResult = Result.Error;

                    break;
                }


                // These three options are listed only so that they share the default branch, which
                // shows the option name and returns Error.
                case MiscOptions.TeachLaserPowerMap:
                case MiscOptions.TeachLaserOffset:
                case MiscOptions.TeachLaserFocus:
                default:
                    {
                        m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(170482) + miscOptions);
                        theResult = Result.Error;
                        break;
                    }

                #endregion
            }


            // The format string resolved at runtime receives the option as argument 0 and the
            // result as argument 1.
            m_MainDialog.GaldelioShowStatusText(string.Format(eYIf5BMTNt9E1sp7pC.eddZd7xLc(170524), miscOptions, theResult));
        }


        /// <summary>
        /// wrapper function for depth limiter calibration.
        /// </summary>
        private Result executeDepthLimiterGrinding(SettingUpMachineForm m_MainDialog)
        {
            // The limiter is constructed before the user is asked, so it is built even when the
            // user cancels.
            GrindDepthLimiter theDepthLimiter = new GrindDepthLimiter(m_Pritalio);

            DialogResult theResult = m_Pritalio.EventsAndMessages.ShowMessage(m_MainDialog,
                                                                                       m_MainDialog,
                                                                                       eYIf5BMTNt9E1sp7pC.eddZd7xLc(170580),
                                                                                       eYIf5BMTNt9E1sp7pC.eddZd7xLc(170732),
                                                                                       MessageBoxButtons.OKCancel,
                                                                                       MessageBoxIcon.Question);

            // Any answer other than OK, such as Cancel or closing the box, returns Aborted without
            // running the grinding.
            if (theResult != DialogResult.OK)
                return Result.Aborted;


            Result theCalibResult = theDepthLimiter.Run();

            if (theCalibResult != Result.Ok)
            {
                // After the error box the failing Result is still returned, so executeMiscOption
                // also names it in its final status line.
                m_Pritalio.EventsAndMessages.ShowError(m_MainDialog, eYIf5BMTNt9E1sp7pC.eddZd7xLc(170752) + theCalibResult.ToString());
            }

            return theCalibResult;
        }


        #region Execute Special Function

        /// <summary>
        ///  Execute the calibration adjustment controller.
        /// </summary>
        /// <param name="theParent">corresponding form to the controller</param>
        /// <returns>success result</returns>
        public Result ExecuteCalibrationAdjustment(Form theParent)
        {
            // The controller is bound to the m_Pritalio instance present at the first call; later
            // calls reuse it without reading the field again.
            if (m_CalibAdjustController == null)
                m_CalibAdjustController = new CalibrationAdjustmentController(m_Pritalio);

            return m_CalibAdjustController.ExecuteCalibrationAdjustment(theParent);
        }


        /// <summary>
        /// Execute the camera offset grid controller
        /// </summary>
        /// <param name="theParent">corresponding form to the controller</param>
        /// <returns>success result</returns>
        public Result ExecuteTeachCameraOffsetViaGrid(Form theParent)
        {
            // Same lazy creation as the calibration adjustment: built once, then every call goes
            // to Execute on the cached instance.
            if (m_CameraOffsetGridController == null)
                m_CameraOffsetGridController = new TeachCameraOffsetGridController(m_Pritalio);

            return m_CameraOffsetGridController.Execute(theParent);
        }


        /// <summary>
        /// Execute the laser offset grid controller.
        /// </summary>
        /// <param name="theParent">corresponding form to the controller</param>
        /// <returns>success result</returns>
        public Result ExecuteTeachLaserOffsetViaGrid(Form theParent)
        {
            // Builds the laser grid controller on first use and reuses it on every later call.
            if (m_LaserOffsetGridController == null)
                m_LaserOffsetGridController = new TeachLaserOffsetGridController(m_Pritalio);
            
            return m_LaserOffsetGridController.Execute(theParent);
        }

        #endregion

        #region Delete Set Up Process

        /// <summary>
        /// Delete all setup processes.
        /// </summary>
        /// <returns>Result</returns>
        private Result deleteSetUpStepProgress()
        {
            Result theResult;

            // Every recorded step keeps its entry in the settings list and only has its success
            // flag set to false.
            if (m_Pritalio.PritalioSettings.ExecutedSetUpSteps != null)
            {
                for (int i = 0; i < m_Pritalio.PritalioSettings.ExecutedSetUpSteps.Count; i++)
                {
                    m_Pritalio.PritalioSettings.ExecutedSetUpSteps[i].ExecutionSucceeded = false;
                }
            }

            if (m_ExecutedSteps != null)
            {
                // The indexer inserts missing keys, so after this loop the dictionary holds false
                // for every SetUpSteps value, including ones that were absent.
                foreach (SetUpSteps theStep in SetUpSteps.GetValues(typeof(SetUpSteps)))
                {
                    m_ExecutedSteps[theStep] = false;
                }
            }

            // The flash write gets a fresh dictionary of all steps set to false, so it runs even
            // when m_ExecutedSteps is null.
            Dictionary<SetUpSteps, bool> theCompleteList = new Dictionary<SetUpSteps, bool>();
            foreach (SetUpSteps theStep in SetUpSteps.GetValues(typeof(SetUpSteps)))
            {
                theCompleteList[theStep] = false;
            }

            theResult = m_Pritalio.FlashMemory.WriteExecutedSetUpSteps(theCompleteList);

            // If the write fails, the settings list and the in-memory flags are already cleared,
            // and only the stored copy in flash keeps the earlier progress.
            if (theResult != Result.Ok)
            {
                m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(170892) + theResult.ToString());
                return theResult;
            }


            m_MainDialog.GaldelioShowStatusText(eYIf5BMTNt9E1sp7pC.eddZd7xLc(170792));
            return Result.Ok;
        }

        #endregion

        #endregion
    }
}
