/*
 * Teaches the camera-measured positions of a tool holder magazine through a dialog and, when the
 * dialog closes with OK, writes them into the magazine and saves them. Dialog events arrive on the
 * UI thread; Start hands startOperation to a thread-pool delegate, which advances a step machine
 * kept in m_Parameters.NextStep: accept holder 1, accept the last holder, interpolate the rest,
 * then locate every holder's teaching ring by circle search and fit a line through the rings.
 * m_IsCurrentlyRunning blocks a second start, closing and manual moves while work runs, and
 * m_IsAborted, set by Stop, is polled by the measuring loops.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using GALDELIO.CAAManager;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.EventsAndMessages;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.ToolControlling;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    /// <summary>
    /// Setup-step controller for the magazine teaching; m_Pritalio, m_Mode, m_LastExecutionResult,
    /// Show and fireStepDone are not declared here and come from SetUpStepController.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TeachToolHolderPositionsController : SetUpStepController
    {
        #region Interface members

        /// <summary>
        /// Contract the controller needs from its dialog: a status line, the parameter object, the
        /// current step and the mode as outputs, and button events as inputs. startStep creates
        /// TeachToolHolderPositionsDialog as the implementation, and StepDialog casts the view to
        /// Form.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public interface ITeachToolHolderView : IWin32Window
        {
            /// <summary>
            /// Used as the owner window for the error, warning and question boxes the controller
            /// shows.
            /// </summary>
            [System.Runtime.InteropServices.ComVisible(false)]
            Control UnderlyingControl { get; }

            /// <summary>
            /// Event rasied if the user wants to start an action.
            /// </summary>
            event EventHandler<EventArgs> StartCalled;
            
            /// <summary>
            /// Event rasied if the user wants to abort an acction.
            /// </summary>
            event EventHandler<EventArgs> StopCalled;
            
            /// <summary>
            /// Read in Dialog_FormClosing; only OK makes the controller copy Positions into the
            /// magazine and save them.
            /// </summary>
            DialogResult DialogResult { get; }
            bool IsDisposed { get; }
            /// <summary>
            /// Write-only status line; the step methods set it both directly and through
            /// ThreadSafeAccess.InvokeIfRequired.
            /// </summary>
            string StatusText { set; }
            event FormClosingEventHandler FormClosing;
            event FormClosedEventHandler FormClosed;

            #region Parameters

            /// <summary>
            /// Gets or sets the parameters.
            /// </summary>
            /// <value>The parameters.</value>
            TeachToolHolderPositionsParameter Parameters { set; }

            /// <summary>
            /// Receives m_Mode on each updateView; Dialog_AdvancedClicked switches that mode
            /// between Simple and Advanced.
            /// </summary>
            void SetMode(SetUpControllerMode theMode);
            
            /// <summary>
            /// Gets m_Parameters.NextStep on each updateView; startOperation chooses its action
            /// from that same value.
            /// </summary>
            TeachToolHolderPositionsParameter.TeachSteps NextStep { set; }

            /// <summary>
            /// Holder number read by Dialog_MoveToToolHolderCalled; MoveCameraOverToolHolderPos
            /// only moves for values from 1 to NumberOfToolHolderPositions.
            /// </summary>
            int ToolHolderPos { get;  }

            /// <summary>
            /// 1-based holder number for the manual head operations; setHeadPosAsHolderPos and
            /// moveHeadToToolHolderPos subtract one to index Positions.
            /// </summary>
            int SelectedHolderIdForManualOperation { get; set; }

            /// <summary>
            /// The ID selects the manual action in m_Dialog_ManualToolHolderCheckOperationCalled: 0
            /// moves the head, 1 stores the head position, 2 interpolates; any other ID does
            /// nothing.
            /// </summary>
            event EventHandler<IdEventArgs> ManualToolHolderCheckOperationCalled;

            event EventHandler<EventArgs> MoveToToolHolderCalled;

            event EventHandler<EventArgs> RefreshCalled;

            event EventHandler<EventArgs> AdvancedClicked;

            #endregion
        }
        #endregion

        # region Private members

        /// <summary>
        /// Indicates the GUI interface.
        /// </summary>
        ITeachToolHolderView m_Dialog = null;

        /// <summary>
        /// Indicates the parameters The object encapsulates all input and out parameters needed in this controller.
        /// </summary>
        TeachToolHolderPositionsParameter m_Parameters = new TeachToolHolderPositionsParameter();

        /// <summary>
        /// Flag whether a current operation is running.
        /// </summary>
        bool m_IsCurrentlyRunning = false;

        /// <summary>
        /// Flag whether a particular operation has already been aborted.
        /// </summary>
        bool m_IsAborted = false;

        #endregion

        #region External members

        #region Public properties

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        /// <value>The view.</value>
        public ITeachToolHolderView View
        {
            // No event handlers are attached here, and startStep subscribes only to a dialog it
            // creates itself when m_Dialog is null or disposed; a live view assigned here is kept
            // as it is and not subscribed.
            set
            {
                m_Dialog = value;
            }
        }
        
        /// <summary>
        /// Gets the set up step handled by this controller.
        /// </summary>
        /// <value>
        ///     <value>TeachToolHolderPositions.</value>.
        /// </value>
        public override SetUpSteps StepOfController
        {
            get
            {
                return SetUpSteps.TeachToolHolderPositions;
            }
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Handles the RefreshCalled event of the Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Dialog_RefreshCalled(object sender, EventArgs e)
        {
            // Rebuilds Positions from the magazine, so values taught in the dialog but not yet
            // saved are replaced by the stored ones.
            refreshDialog();
        }

        /// <summary>
        /// Refreshes the dialog
        /// </summary>
        private void refreshDialog()
        {
            // The try/finally makes updateView run even on the early return for an invalid
            // magazine, so the dialog still receives the current parameters, step and mode.
            try
            {
                if (isInvalidMagazine()) 
                {
                    return;
                }

                // The target length of Positions is the magazine's MaxToolPositions, not the
                // number of spots it holds; if the magazine holds more spots than that, the list
                // below ends up longer than NumberOfToolHolderPositions.
                m_Parameters.NumberOfToolHolderPositions = m_Pritalio.ToolController.ToolHolderMagazine.MaxToolPositions;

                // update positions.
                m_Parameters.Positions = new List<Point2D>();
                // Magazine spots are indexed from 1, so spot i lands in Positions[i - 1]. Example:
                // Count 3 and MaxToolPositions 5 give three spot positions followed by two default
                // Point2D entries from the padding loop.
                for (int i = 1; i <= m_Pritalio.ToolController.ToolHolderMagazine.Count; i++)
                {
                    ToolHolderMagazineSpot spot = m_Pritalio.ToolController.ToolHolderMagazine[i];
                    m_Parameters.Positions.Add(new Point2D(spot.Position.X, spot.Position.Y));
                }
                // Holders without an existing spot get an untaught entry, which is moved to the
                // default position on the magazine row.
                while (m_Parameters.Positions.Count < m_Parameters.NumberOfToolHolderPositions)
                {
                    m_Parameters.Positions.Add(new Point2D());
                }

                Point2D offset = new Point2D();
                bool recovered;
                // Only a recovered offset replaces OffsetFromCircleToToolHolderPosition; otherwise
                // the value already in m_Parameters stays. The ref argument starts as a default
                // Point2D.
                m_Pritalio.ToolController.ToolExchange.GetToolHolderOffsetForAutomaticPositioning(ref offset,
                    out recovered);
                if (recovered)
                {
                    m_Parameters.OffsetFromCircleToToolHolderPosition = offset;
                }
            }
            finally
            {
                updateView();
            }
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        private void updateView()
        {
            // Pushes the parameter object first, then the step and the mode; the step methods call
            // this after changing NextStep so the dialog shows the step the next Start will run.
            m_Dialog.Parameters = m_Parameters;
            m_Dialog.NextStep = m_Parameters.NextStep;
            m_Dialog.SetMode(m_Mode);
        }

        /// <summary>
        /// Handles the FormClosing event of the Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // don't close the window when an operation is ongoing.
            if (m_IsCurrentlyRunning)
            {
                // Closing is refused while startOperation runs on its worker thread; Stop only
                // raises the abort flag, and the dialog can close after the worker's finally
                // clears m_IsCurrentlyRunning.
                e.Cancel = true;
            }
            else
            {
                // save the positions.
                if (m_Dialog.DialogResult == DialogResult.OK)
                {
                    bool allOk = true;
                    // Holders are copied from 1 up to the end of Positions or MaxToolPositions,
                    // whichever comes first; a negative MaxToolPositions removes the second bound.
                    // Example: 8 positions with MaxToolPositions 6 write holders 1 to 6.
                    for (int i = 1; (i <= m_Parameters.Positions.Count) && ((i <= m_Pritalio.MaxToolPositions) || (m_Pritalio.MaxToolPositions < 0)); i++)
                    {
                        try
                        {
                            // The magazine is built inside the loop from MaxToolPositions when it
                            // is missing, so the first holder creates it before any spot is
                            // written.
                            if (m_Pritalio.ToolController.ToolHolderMagazine == null)
                            {
                                m_Pritalio.ToolController.ToolHolderMagazine =
                                    new ToolHolderMagazine(m_Pritalio.MaxToolPositions);
                            }

                            // Holders beyond the magazine's current Count get a new spot appended;
                            // holders already present have their spot's Position overwritten
                            // through the 1-based indexer.
                            if (m_Pritalio.ToolController.ToolHolderMagazine.Count < i)
                            {
                                ToolHolderMagazineSpot spot = new ToolHolderMagazineSpot();
                                spot.Position.X = m_Parameters.Positions[i - 1].X;
                                spot.Position.Y = m_Parameters.Positions[i - 1].Y;
                                m_Pritalio.ToolController.ToolHolderMagazine.AddMagazineSpot(spot);
                            }
                            else
                            {
                                ToolHolderMagazineSpot spot = m_Pritalio.ToolController.ToolHolderMagazine[i];
                                spot.Position.X = m_Parameters.Positions[i - 1].X;
                                spot.Position.Y = m_Parameters.Positions[i - 1].Y;
                            }
                        }
                        catch
                        {
                            // The first failing holder stops the loop; holders before it stay
                            // written to the magazine, but nothing is saved, the close is
                            // cancelled and the step result becomes Failed.
                            allOk = false;
                            m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
                                                                           string.Format(
                                                                               TranslationController.tr("MSG_ERROR_{0}_SAVING", this),i));
                            break;
                        }
                    }

                    if (!allOk)
                    {
                        e.Cancel = true;
                        m_LastExecutionResult = ExecutionResult.Failed;
                        return;
                    }

                    // Saving happens only after every holder in range was written without an
                    // exception.
                    m_Pritalio.ToolController.SaveToolHolderMagazineSettings();

                    m_LastExecutionResult = ExecutionResult.Succeeded;
                }
            }
        }

        /// <summary>
        /// Handles the StartCalled event of the Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Dialog_StartCalled(object sender, EventArgs e)
        {
            // BeginInvoke runs startOperation on a thread-pool thread, so the UI thread returns at
            // once and the dialog stays responsive while the camera moves.
            UIHelper.ParameterlessResultFunctionDelegate teachDelegate = new UIHelper.ParameterlessResultFunctionDelegate(startOperation);
            teachDelegate.BeginInvoke(null, null);
        }

        /// <summary>
        /// Perform all Operations for the current Step
        /// </summary>
        /// <returns>Success Code</returns>
        private Result startOperation()
        {
            Result retValue = Result.SUCCESS;

            // A Start while a step is running returns E_ILLEGAL_METHOD_CALL and changes no state.
            if (m_IsCurrentlyRunning)
            {
                retValue = Result.E_ILLEGAL_METHOD_CALL;

            }
            else
            {
                // The fast stop is switched on for the run except in service mode, under the
                // set-up tool host, or when it is already active; only a switch made here is
                // undone in the finally block.
                bool fastStopNeedsToBeReset = false;
                if (m_Pritalio.ApplicationMode != ApplicationMode.SERVICE && m_Pritalio.Host != HostApplication.SetUpTool && (!m_Pritalio.Cover.IsFastStopActive))
                {
                    fastStopNeedsToBeReset = true;
                    m_Pritalio.Cover.SwitchFastStop(true);
                }
                
                // Set before the step runs so Dialog_FormClosing, the manual operations and
                // another Start see the controller as busy; m_IsAborted is cleared so a Stop from
                // an earlier run does not end this one.
                m_IsCurrentlyRunning = true;
                m_IsAborted = false;
                try
                {

                // Each Start advances the step machine in m_Parameters.NextStep. A pending
                // ManualAcceptanceNeededForCurrentStep means teachOnePosition already moved the
                // camera and waits for confirmation, so the next Start applies the current camera
                // position instead of moving again.
                switch (m_Parameters.NextStep)
                {
                    case TeachToolHolderPositionsParameter.TeachSteps.Start:
                        executeFirstStep();
                        break;
                    case TeachToolHolderPositionsParameter.TeachSteps.TeachFirstToolHolder:
                        {
                            // With acceptance pending, the current camera position becomes holder
                            // 1, then the camera moves to the last holder and waits for its
                            // confirmation. Without it, the move to holder 1 is repeated.
                            if (m_Parameters.ManualAcceptanceNeededForCurrentStep)
                            {
                                applyPosition(1);

                                m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.TeachLastToolHolder;

                                teachOnePosition(m_Parameters.NumberOfToolHolderPositions, false);
                            }
                            else
                            {
                                executeFirstStep();
                            }
                        }
                        break;

                    case TeachToolHolderPositionsParameter.TeachSteps.TeachLastToolHolder:
                        {
                            // Accepting the last holder chains the remaining work: store it, clear
                            // acceptance, fill the inner holders by interpolation, then measure
                            // every holder. Because NextStep is set before each stage, an
                            // exception leaves it at the stage that was running.
                            if (m_Parameters.ManualAcceptanceNeededForCurrentStep)
                            {
                                // Apply the previously detected position.
                                applyPosition(m_Parameters.NumberOfToolHolderPositions);
                                m_Parameters.ManualAcceptanceNeededForCurrentStep = false;

                                m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Interpolate;

                                // Automatically interpolate after the second teach step.
                                ThreadSafeAccess.InvokeIfRequired(m_Dialog as Control,
                                                                  new Action(() =>
                                                                  m_Dialog.StatusText = "Click Start to interpolate all tool holders from the settings for position 1 and last position"));

                                interpolateToolHolderPositions();
                                
                                m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.CheckAllHolder;
                                // And automatically check all holders.

                                checkAllHolders();

                                // After checking all, we're done.
                                m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Done;
                            }
                            else
                            {
                                teachOnePosition(m_Parameters.NumberOfToolHolderPositions, false);
                            }
                        }
                        break;

                    case TeachToolHolderPositionsParameter.TeachSteps.Interpolate:
                        {
                            // Reached when a Start arrives with NextStep at Interpolate; holders 1
                            // and N keep their taught values.
                            interpolateToolHolderPositions();

                            m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.CheckAllHolder;
                        }
                        break;

                    case TeachToolHolderPositionsParameter.TeachSteps.CheckAllHolder:
                        {
                            // checkAllHolders sets NextStep to Done itself when no circle finder
                            // exists; this assignment gives the same value either way.
                            checkAllHolders();

                            // Done.
                            m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Done;
                        }
                        break;

                    case TeachToolHolderPositionsParameter.TeachSteps.TeachStressTest:
                        {
                            // The stress test only logs measurements to a file and leaves
                            // Positions unchanged.
                            stressTest();

                            // Done.
                            m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Done;
                        }
                        break;

                    case TeachToolHolderPositionsParameter.TeachSteps.TeachOnlyOnePosition:
                        {
                            // Single-holder teaching takes two presses like the other steps: the
                            // first moves to PositionForOneHolderTeaching and sets acceptance, the
                            // second stores the position. NextStep stays TeachOnlyOnePosition, so
                            // a third press moves again.
                            if (m_Parameters.ManualAcceptanceNeededForCurrentStep)
                            {
                                // Apply the previously detected position.
                                applyPosition(m_Parameters.PositionForOneHolderTeaching);
                            }
                            else
                            {
                                teachOnePosition(m_Parameters.PositionForOneHolderTeaching, false);
                            }
                        }
                        break;

                    // After Done, the next Start returns to holder 1 with acceptance pending,
                    // ready for the TeachFirstToolHolder branch on the press after that.
                    case TeachToolHolderPositionsParameter.TeachSteps.Done:
                        {
                            // go back to the start.
                            m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.TeachFirstToolHolder;
                            executeFirstStep();
                        }
                        break;

                    default:
                        // An unknown step value is reported by name and the run returns E_FAIL;
                        // NextStep is left unchanged.
                        m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
                                                                       string.Format(
                                                                           TranslationController.tr("MSG_UNKNOWN_{0}_STEP", this), m_Parameters.NextStep));
                        retValue = Result.E_FAIL;
                        break;
                }

                // This call sits inside the try, so an exception skips it and the dialog keeps the
                // step values from before the run until updateView runs again.
                updateView();
                }
                catch (Exception ex)
                {
                    // Any exception from a step surfaces as an error box with its message; the
                    // finally still clears the busy and abort flags and restores the fast stop.
                    m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl, ex.Message);
                    retValue = Result.E_FAIL;
                }
                finally
                {
                m_IsCurrentlyRunning = false;
                m_IsAborted = false;
                if (fastStopNeedsToBeReset)
                {
                    m_Pritalio.Cover.SwitchFastStop(false);
                }
                }
            }
            return retValue;
        }

        ///<summary>
        /// performs the initial move for the calibration
        ///</summary>
        void executeFirstStep()
        {
            // Because IsFastStopActive is checked, nothing is switched here when the caller, such
            // as startOperation, already turned the fast stop on; when called from startStep this
            // block guards the move and autofocus on its own.
            bool fastStopNeedsToBeReset = false;
            if (m_Pritalio.ApplicationMode != ApplicationMode.SERVICE && m_Pritalio.Host != HostApplication.SetUpTool && (!m_Pritalio.Cover.IsFastStopActive))
            {
                fastStopNeedsToBeReset = true;
                m_Pritalio.Cover.SwitchFastStop(true);
            }
            
            // Moves to holder 1 and sets ManualAcceptanceNeededForCurrentStep, so a following
            // Start can take the current position as holder 1.
            teachOnePosition(1, false);

            // Auto Focus with new Default Cam param set
            m_Dialog.StatusText = "Auto Focus started!";

            // Autofocus runs after the move, over holder 1; the two status lines mark its start
            // and its end.
            m_Pritalio.Camera.AutoFocus();

            m_Dialog.StatusText = "Moved to first position . Make sure the holder hole is centered. Click 'Start' to take the current position as Position One";
            
            if (fastStopNeedsToBeReset)
            {
                m_Pritalio.Cover.SwitchFastStop(false);
            }
        }
        void stressTest()
        {
            // do the search and centers calculation repeatedly so we can have a broader impression on the reliability.
            CAAManagerData data = new CAAManagerData();

            // Each run measures every holder with a coarse and a refining pass and collects the
            // refined ring centers; any holder failure sets m_IsAborted, which ends this run and
            // all later ones.
            for (int i = 0; i < m_Parameters.NumberOfRunsInStressTest; i++)
            {
                if (m_IsAborted)
                {
                    break;
                }

                // The log text restarts with every run, so the status line finally shows only the
                // last run's log.
                string messageString = "Teach Result for all holders " + System.Environment.NewLine;
                CAAManagerData automaticTeachData = new CAAManagerData();
                List<Point2D> automaticTeachingRingPositions = new List<Point2D>();

                for (int j = 1; j <= m_Parameters.NumberOfToolHolderPositions; j++)
                {
                    if (m_IsAborted)
                    {
                        break;
                    }

                    Point2D position = null;

                    // The coarse pass returns the averaged center in position, and the refining
                    // pass measures again around that center and overwrites it.
                    if (checkSingleHolder(j, automaticTeachData, ref position, ref messageString, false))
                    {
                        if (checkSingleHolder(j, automaticTeachData, ref position, ref messageString, true))
                        {
                            automaticTeachingRingPositions.Add(position);
                        }
                        else
                        {
                            m_IsAborted = true;
                        }
                    }
                    else
                    {
                        m_IsAborted = true;
                    }


                    if (m_IsAborted)
                    {
                        break;
                    }
                }

                if (!m_IsAborted)
                {
                    // Only complete runs add points. Each ring center is stored with identical old
                    // and new coordinates, so the file lists the measured centers of every run.
                    foreach (var p in automaticTeachingRingPositions)
                    {
                        CAADataPoint pnt = new CAADataPoint();
                        pnt.X_mm = p.X;
                        pnt.Y_mm = p.Y;
                        pnt.XNew_mm = p.X;
                        pnt.YNew_mm = p.Y;

                        data.AddDataPoint(pnt);
                    }
                }

                m_Dialog.StatusText = messageString;
            }

            // The file is written even after an abort and then holds the points from the runs that
            // finished.
            CAAFileReaderWriter.SaveDataToFile(data, CAAFileType.verify, "toolholderstresstest.dat");
        }

        void checkAllHolders()
        {
            m_Dialog.StatusText = "Busy! Started check for all holders!";

            // Without a circle finder the step ends at Done with only a status message; Positions
            // are not touched.
            if (!m_Pritalio.Camera.CircleFinderAvailable)
            {
                m_Dialog.StatusText = "Not supported for this machine!";

                m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Done;
                return;
            }

            Result loadParameterSetResult = Result.S_UNEXPECTED;
            
            // This method runs on the startOperation worker, while loading the camera parameter
            // set and initialising the circle search go through InvokeIfRequired on the dialog
            // control. The result starts as S_UNEXPECTED, so a set that was never loaded counts as
            // not SUCCESS.
            ThreadSafeAccess.InvokeIfRequired(m_Dialog as Control,
                                                                   new Action(() =>
                                    {
                                        loadParameterSetResult =
                                            m_Pritalio.Camera.LoadCameraParameterSet(
                                                CameraParameterSetNameSpecification.DefaultToolHolderParameterSet, false);
                                        
                                    }));
            // A failed load only warns; the search continues with whatever camera parameters are
            // active.
            if (loadParameterSetResult != Result.SUCCESS)
            {
                m_Pritalio.EventsAndMessages.ShowWarning(m_Dialog.UnderlyingControl,
                                                                          string.Format(
                                                                              TranslationController.tr("MSG_ERROR_LOAD_CAMERA_{0}_PARAMS", this),
                                                                              CameraParameterSetNameSpecification.DefaultToolHolderParameterSet));
            }

            ThreadSafeAccess.InvokeIfRequired(m_Dialog as Control,
                                                                    new Action(() => m_Pritalio.Camera.InitFindCirclesParams()));

            string messageString = "Teach Result for all holders " + System.Environment.NewLine;
            CAAManagerData data = new CAAManagerData();
            List<Point2D> teachRingPositions = new List<Point2D>();

            // Holders are measured in order 1 to N; a failure in either pass names the holder,
            // sets m_IsAborted and stops, so later holders are not measured and no refit happens.
            for (int i = 1; i <= m_Parameters.NumberOfToolHolderPositions; i++)
            {
                if (m_IsAborted)
                {
                    break;
                }

                Point2D position = null;

                if (!checkSingleHolder(i, data, ref position, ref messageString, false))
                {
                    m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl, string.Format(
                                                                               TranslationController.tr(
                                                                                   "MSG_HOLDER_{0}_NOT_FOUND", this), i));

                    m_IsAborted = true;
                    break;
                }

                if (!checkSingleHolder(i, data, ref position, ref messageString, true))
                {
                    m_IsAborted = true;
                    m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl, string.Format(
                                                                               TranslationController.tr(
                                                                                   "MSG_HOLDER_{0}_NOT_FOUND_REFINE", this), i));
                    break;
                }

                // teachRingPositions[k] belongs to holder k + 1, which lets
                // calculateToolHolderPositions write Positions[k] with the same index.
                teachRingPositions.Add(position);

                if (m_IsAborted)
                {
                    break;
                }
            }

            if (m_IsAborted)
            {
                m_Dialog.StatusText = "Checking all holders done! Operation aborted!";
            } else
            {
                m_Dialog.StatusText = "Checking all holders done! Operation finished!";
                // The refit runs only on a complete set of rings; the status text just set is then
                // replaced by the full log below.
                calculateToolHolderPositions(teachRingPositions, ref messageString);
            }

            m_Dialog.StatusText = messageString;
        }

        /// <summary>
        /// Conditional DEBUG means calls to this method are compiled only into DEBUG builds. It
        /// saves the data file, appends an abort note, and writes the log into a Logs folder under
        /// the path from AddPathInformation, creating the folder if missing and overwriting
        /// ToolHolderLog.txt.
        /// </summary>
        [Conditional("DEBUG")]
        private void writeEndOfTeachingDebugData(ref string theMessageString, CAAManagerData theData)
        {
            // After all positions are calculated, save a summary for all holders.
            CAAFileReaderWriter.SaveDataToFile(theData, CAAFileType.verify, "toolholder.txt");

            // stop statement
            if (m_IsAborted)
            {
                theMessageString += System.Environment.NewLine + "Operation aborted by user" +
                                    System.Environment.NewLine;
            }

            string path = string.Empty;
            m_Pritalio.AddPathInformation(ref path);
            path += "\\Logs";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            StreamWriter writer = new StreamWriter(path + "\\ToolHolderLog.txt");
            writer.WriteLine(theMessageString);
            writer.Close();
        }

        /// <summary>
        /// predict positions based on the teaching ring positions given.
        /// </summary>
        /// <param name="theTeachRingPositions">The teach ring positions.</param>
        /// <param name="theMessageString">The message string.</param>
        private void calculateToolHolderPositions(List<Point2D> theTeachRingPositions, ref string theMessageString)
        {
            // Calculate Best Fit Line.
            double aLineSlope, aLineIntercept;
            // GetBestFitLine returns the slope and intercept of a line through the ring centers;
            // if it fails, no ring is judged and Positions stay as they were.
            if (!PritalioUtility.GetBestFitLine(theTeachRingPositions, out aLineSlope, out aLineIntercept))
            {
                m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
                                                               TranslationController.tr("MSG_ERROR_CALCULATION", this));
                return;
            }

            string logString = string.Format("Best Fit Line: Slope: {0} Intercept : {1} ", aLineSlope, aLineIntercept);
            theMessageString += System.Environment.NewLine + logString;

            List<int> aBadIDs = new List<int>();

            // Take the slope to calc the extra offset as we now have a different x axis to work with.

            double aDirectionAngle = Math.Atan(aLineSlope);

            // Rotates OffsetFromCircleToToolHolderPosition by the line's angle, so the
            // ring-to-holder offset follows the fitted magazine row instead of the machine X axis.
            // Example: slope 1 gives 45 degrees, and offset (1, 0) becomes about (0.707, 0.707).
            Point2D aNewOffsetAxis =
                new Point2D((m_Parameters.OffsetFromCircleToToolHolderPosition.X * Math.Cos(aDirectionAngle))
                            - (m_Parameters.OffsetFromCircleToToolHolderPosition.Y * Math.Sin(aDirectionAngle)),
                            (m_Parameters.OffsetFromCircleToToolHolderPosition.X * Math.Sin(aDirectionAngle))
                            + (m_Parameters.OffsetFromCircleToToolHolderPosition.Y * Math.Cos(aDirectionAngle)));

            theMessageString +=
                string.Format(
                    "{0} Calculated Slope Angle: {1} Offset: {2}", System.Environment.NewLine,
                    aDirectionAngle, aNewOffsetAxis);

            // Rings are judged and written into Positions only while
            // ManualAcceptanceNeededForCurrentStep is set; otherwise the loop just watches for an
            // abort. Index i is 0-based, one less than the holder number.
            for (int i = 0; i < theTeachRingPositions.Count; i++)
            {
                // On abort, this ring and every later one are listed as bad and the method returns
                // before the summary, so no service info box appears.
                if (m_IsAborted)
                {
                    // indicate all other rings as discarded if Op is aborted.
                    for (int j = i; j < theTeachRingPositions.Count; j++)
                    {
                        aBadIDs.Add(j);
                        theMessageString += "Holder " + j + " added to Bad IDs because operation has been aborted.";
                    }
                    return;
                }

                if (m_Parameters.ManualAcceptanceNeededForCurrentStep)
                {
                    askForManualAcceptanceOfRing(aLineSlope, aLineIntercept,
                        aBadIDs, aNewOffsetAxis, i, theTeachRingPositions[i], ref theMessageString);
                }
            }

            // The summary turns the 0-based IDs back into holder numbers and shows the Positions
            // entries as they stand now.
            if (aBadIDs.Count > 0)
            {
                string msg = @" The following holders have not been correctly taught: ";

                foreach (int id in aBadIDs)
                {
                    msg += string.Format(@"{0} Holder number : {1} Position: {2}", System.Environment.NewLine, id + 1,
                            m_Parameters.Positions[id]);
                }

                theMessageString += msg;
                // The service info box appears in service mode, or for any host other than the one
                // named in this condition.
                if (m_Pritalio.Host != HostApplication.CircuitPro ||
                    m_Pritalio.ApplicationMode == ApplicationMode.SERVICE)
                {
                    GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, msg); 
                }
            }
        }

        /// <summary>
        /// A ring is accepted only if it lies within AcceptanceDistanceFromBestFitLine of the
        /// fitted line and the user confirms it in the camera view; both kinds of rejection add the
        /// 0-based index to aBadIDs and leave Positions[i] unchanged.
        /// </summary>
        private void askForManualAcceptanceOfRing(double aLineSlope, double aLineIntercept, List<int> aBadIDs, Point2D aNewOffsetAxis, int i, Point2D aCurrentRingPosition, ref string theMessageString)
        {
            double aRingDistanceToLine = aCurrentRingPosition.DistanceToLine(aLineSlope, aLineIntercept);

            if (aRingDistanceToLine > m_Parameters.AcceptanceDistanceFromBestFitLine)
            {
                aBadIDs.Add(i);
                theMessageString +=
                    string.Format(
                        "{0} !Out of range! Holder Number: {1}  Teach Ring Position: {2} Distance of teaching ring to best fit line: {3}.",
                        System.Environment.NewLine, i, aCurrentRingPosition, aRingDistanceToLine);
            }
            else
            {
                // Check whether the measured position is really the teaching ring.
                // Move over the measured position
                m_Pritalio.Camera.MoveCameraToPosition(aCurrentRingPosition.X, aCurrentRingPosition.Y);

                // The overlay circle has a diameter of twice RadiusCircle_mm, matching the
                // expected ring size for comparison with the image.
                m_Pritalio.Camera.ClearOverlay();
                m_Pritalio.Camera.ShowCircleOverlay(1, m_Parameters.RadiusCircle_mm * 2);

                // Holder position is the ring center minus the rotated offset. Example: ring (50,
                // 285) and rotated offset (1, 2) give (49, 283).
                Point2D aPositionForHoldingTestTool = aCurrentRingPosition - aNewOffsetAxis;

                string acceptanceMessage = string.Format(
                                    TranslationController.tr("MSG_CHECK_{0}_{1}_POS", this), aCurrentRingPosition, aPositionForHoldingTestTool);
                acceptanceMessage += System.Environment.NewLine;
                acceptanceMessage += System.Environment.NewLine;
                acceptanceMessage += string.Format(
                                        TranslationController.tr("MSG_CHECK_{0}_CENTER", this), m_Parameters.RadiusCircle_mm * 2);

                if (m_Pritalio.EventsAndMessages.ShowMessage(m_Dialog.UnderlyingControl,
                                             m_Dialog.UnderlyingControl, acceptanceMessage,
                                             TranslationController.tr("FRM_ACCEPTANCE", this),
                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    // Only a Yes answer writes the computed holder position.
                    m_Parameters.Positions[i] = aPositionForHoldingTestTool;

                    theMessageString +=
                        string.Format(
                            "{0} !OK! Holder Number: {1}  Teach Ring Position: {2} Distance of teaching ring to best fit line: {3}. Calculated tool holder position: {4} ",
                            System.Environment.NewLine, i, aCurrentRingPosition, aRingDistanceToLine,
                            m_Parameters.Positions[i]);
                }
                else
                {
                    aBadIDs.Add(i);
                    theMessageString +=
                        string.Format(
                            "{0} !Was not accepted! Holder Number: {1}  Teach Ring Position: {2} Distance of teaching ring to best fit line: {3}. ",
                            System.Environment.NewLine, i, aCurrentRingPosition, aRingDistanceToLine);
                }
            }
        }

        /// <summary>
        /// Measures one holder's teaching ring and returns its averaged center through
        /// theTeachRingPosition. The coarse pass starts from the stored or default holder position;
        /// the refining pass starts from the center passed in and uses the refining radius and
        /// point count. Returns false on abort, a failed move, or when no circle was accepted.
        /// </summary>
        bool checkSingleHolder(int theHolderIndex, CAAManagerData theData, ref Point2D theTeachRingPosition, ref string theMessageString, bool isRefining)
        {
            m_Dialog.StatusText = "Busy! Checking holder number " + theHolderIndex;

            // A coarse pass, or a refine without a previous center, starts from (-1, -1); the
            // coarse moves below ignore this value, and it is replaced once centers are found.
            if (theTeachRingPosition == null || !isRefining)
            {
                // Get Horizontal position over the holder.
                theTeachRingPosition = new Point2D(-1, -1);
            }

            if (m_IsAborted)
            {
                return false;
            }

            List<Point2D> aCenterList = new List<Point2D>();
            // Go to holder and get the center position of the current holder.
            Result aResult = Result.SUCCESS;
            
            // Both passes first approach from DirectionToComeFrom_mm; for the coarse pass
            // MoveCameraOverToolHolderPos does this and skips it for a near-zero direction.
            if (!isRefining)
            {
                aResult = MoveCameraOverToolHolderPos(theHolderIndex, null, m_Parameters.DirectionToComeFrom_mm);
            }
            else
            {
                // do some vertical adjustment to compensate for potential device backlash.
                aResult = m_Pritalio.Camera.MoveCameraToPosition(theTeachRingPosition.X + m_Parameters.DirectionToComeFrom_mm.X, theTeachRingPosition.Y + m_Parameters.DirectionToComeFrom_mm.Y);

                // set horizontal parameters.
                aResult = m_Pritalio.Camera.MoveCameraToPosition(theTeachRingPosition.X, theTeachRingPosition.Y);
            }

            // A failed move ends this holder with false and no error box; the callers then report
            // the holder as not found.
            if (aResult != Result.SUCCESS)
            {
                return false;
            }

            // The first sample is taken at the start point itself, before the circle of search
            // points.
            findCenter(theHolderIndex, aCenterList);

            if (m_IsAborted)
            {
                return false;
            }

            int aSearchRunsCount;
            if (!isRefining)
            {
                aSearchRunsCount = m_Parameters.NumberOfPointsForAutomaticTeaching;
            }
            else
            {
                aSearchRunsCount = m_Parameters.NumberOfPointsForAutomaticTeachingRefining;
            }
            // Search points are evenly spaced on a circle: with 4 runs the step is pi / 2, giving
            // points at 90, 180, 270 and 360 degrees.
            double aIterationAngle = Math.PI * 2 / aSearchRunsCount;


            // Search Positions around center circle.
            {

                for (int j = 1; j <= aSearchRunsCount; j++)
                {
                    if (m_IsAborted)
                    {
                        return false;
                    }

                    checkOnePointOnCircleAroundCenter(theHolderIndex, theTeachRingPosition, aCenterList, aIterationAngle, j, isRefining);
                }
            }
            if (m_IsAborted)
            {
                return false;
            }
            

            // One accepted center is enough; the mean of all of them becomes the ring center.
            // Example: centers (10, 20) and (12, 22) average to (11, 21).
            if (aCenterList.Count > 0)
            {
                theMessageString += System.Environment.NewLine + @"Result for Holder : " + theHolderIndex;

                Point2D aSumm = new Point2D(0, 0);
                foreach (Point2D aCenter in aCenterList)
                {
                    theMessageString += aCenter + System.Environment.NewLine;
                    aSumm = aSumm + aCenter;
                }

                aSumm = aSumm / (1.0 * aCenterList.Count);

                if (!isRefining)
                {
                    theMessageString += @"checkAllHolders: Center of Centers: " + aSumm + System.Environment.NewLine;
                }
                else
                {
                    theMessageString += @"checkAllHolders(Refining: Center of Centers: " + aSumm +
                                        System.Environment.NewLine;
                }

                // Each center is stored with the mean as its old and the single center as its new
                // coordinates, so theData records the scatter around the mean.
                foreach (Point2D aCenter in aCenterList)
                {
                    CAADataPoint pnt = new CAADataPoint();
                    pnt.X_mm = aSumm.X;
                    pnt.Y_mm = aSumm.Y;
                    pnt.XNew_mm = aCenter.X;
                    pnt.YNew_mm = aCenter.Y;

                    theData.AddDataPoint(pnt);
                }
                
                // Passed back through ref, so the refining call that follows starts from this
                // mean.
                theTeachRingPosition = aSumm;
                return true;
            }

            // Reached when every sample failed or was rejected.
            theMessageString += @"Can't teach position " + theHolderIndex + @". Not enough data recognized.";

            m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl, string.Format(
                                       TranslationController.tr("MSG_HOLDER__NOT_FOUND_DATA", this), theHolderIndex));

            return false;
        }

        /// <summary>
        /// Finds the center.
        /// </summary>
        /// <param name="theHolderIndex">Index of the holder.</param>
        /// <param name="aCenterList">The center list.</param>
        private void findCenter(int theHolderIndex, List<Point2D> aCenterList)
        {
            // Waits WaitingTimeForPicture_s before the image search, converted to milliseconds:
            // 0.25 s sleeps 250 ms. Zero or a negative value skips the wait.
            if (m_Parameters.WaitingTimeForPicture_s > 0)
            {
                Thread.Sleep((int) (m_Parameters.WaitingTimeForPicture_s*1000));
            }

            if (m_IsAborted)
            {
                return;
            }

            double aMeasuredRadius = 0;
            Point2D aMeasureDistanceToCenter = new Point2D();
            // FindAndReturnBestCircle gives the circle radius and its offset from the image
            // center; on failure no sample is added and nothing is reported.
            Result aResult = m_Pritalio.Camera.FindAndReturnBestCircle(ref aMeasuredRadius,
                                                                       ref aMeasureDistanceToCenter);

            if (aResult != Result.SUCCESS)
            {
                return;
            }

            addPointToCenterListIfOK(theHolderIndex, aCenterList, aMeasuredRadius, aMeasureDistanceToCenter);
        }

        private void addPointToCenterListIfOK(int theHolderIndex, List<Point2D> aCenterList, double aMeasuredRadius, Point2D aMeasureDistanceToCenter)
        {
            // A circle is accepted only within 15 percent of RadiusCircle_mm: with a 2 mm radius,
            // 1.7 to 2.3 mm pass. Outside that range a warning names the position, radius and
            // holder, and no sample is added.
            if (Math.Abs(aMeasuredRadius - m_Parameters.RadiusCircle_mm) >
                0.15*m_Parameters.RadiusCircle_mm)
            {
                // Circle is out of our expectations.
                string messageText = string.Format(TranslationController.tr("MSG_{0}_{1}_{2}_OUT_OF_RANGE", this),
                                                              calculatedTeachRingPosition + aMeasureDistanceToCenter,
                                                              aMeasuredRadius, theHolderIndex);

                m_Pritalio.EventsAndMessages.ShowWarning(m_Dialog.UnderlyingControl, messageText);
            }
            else
            {
                // The ring center is the current camera position from calculatedTeachRingPosition
                // plus the measured offset of the circle from the image center.
                string aLogString =
                    string.Format("checkSingle Holder: Found Center : {0} Radius : {1} Ring Pos: {2} Distance To Center itself: {3}",
                    calculatedTeachRingPosition + aMeasureDistanceToCenter,
                    aMeasuredRadius, theHolderIndex, aMeasureDistanceToCenter);
                var abort = DialogResult.OK;
                // With ManualAcceptanceForWholeScenario the user confirms each sample; only an
                // explicit No drops it, any other answer keeps it.
                if (m_Parameters.ManualAcceptanceForWholeScenario)
                {
                    abort = GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceMessageBox(m_Dialog.UnderlyingControl,
                        aLogString + System.Environment.NewLine + " Is Value ok ? "
                        , "check", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                if (abort != DialogResult.No)
                {
                    aCenterList.Add(calculatedTeachRingPosition + aMeasureDistanceToCenter);
                }
            }
        }

        /// <summary>
        /// Moves to search point j on a circle and samples it. The coarse pass hands the point as
        /// extra offset to MoveCameraOverToolHolderPos around the stored holder position; the
        /// refining pass moves around theRingCenter directly.
        /// </summary>
        private void checkOnePointOnCircleAroundCenter(int i, Point2D theRingCenter, List<Point2D> aCenterList, double anAngleOffset, int j, bool isRefining)
        {
            // Get Horizontal position over the holder.
            double radius = m_Parameters.CircleRadiusForAutomaticTeachingPoints;
            if (isRefining)
            {
                radius = m_Parameters.CircleRadiusForAutomaticTeachingRefining;
            }

            // Example: radius 1.5 mm, anAngleOffset pi / 2 and j = 2 give (-1.5, about 0).
            Point2D aSearchRingPos = radius *
                                     new Point2D(Math.Cos(anAngleOffset * j), Math.Sin(anAngleOffset * j));
            // Go to holder and get the center position of the current holder.
            Result aResult = Result.SUCCESS;
            if (!isRefining)
            {
                aResult = MoveCameraOverToolHolderPos(i, aSearchRingPos, m_Parameters.DirectionToComeFrom_mm); 
            }
            else
            {
                // do some vertical adjustment to compensate for potential device backlash.
                aResult = m_Pritalio.Camera.MoveCameraToPosition(theRingCenter.X + aSearchRingPos.X + m_Parameters.DirectionToComeFrom_mm.X, theRingCenter.Y + aSearchRingPos.Y + m_Parameters.DirectionToComeFrom_mm.Y);

                // set horizontal parameters.
                aResult = m_Pritalio.Camera.MoveCameraToPosition(theRingCenter.X + aSearchRingPos.X, theRingCenter.Y + aSearchRingPos.Y);
            }

            // A failed move skips this sample without aborting; fewer samples simply feed the
            // mean.
            if (aResult != Result.SUCCESS)
            {
                return;
            }

            findCenter(i, aCenterList);
        }

        ///<summary>
        /// For all given positions: Interpolate linear between both positions and fill in all others.
        ///</summary>
        private void interpolateToolHolderPositions()
        {
            // Linear fill between holder 1 and holder N, both kept. Example: N = 5, holder 1 at
            // (0, 0), holder 5 at (8, 4): step (2, 1), so holders 2 to 4 become (2, 1), (4, 2),
            // (6, 3). With two or fewer holders nothing changes.
            if (m_Parameters.NumberOfToolHolderPositions > 2)
            {
                Point2D Pos0 = m_Parameters.Positions[0];
                Point2D PosN = m_Parameters.Positions[m_Parameters.NumberOfToolHolderPositions - 1];

                Point2D distance = (1.0 / (m_Parameters.NumberOfToolHolderPositions - 1)) * (PosN - Pos0);

                for (int i = 1; i < (m_Parameters.NumberOfToolHolderPositions - 1); i++)
                {
                    m_Parameters.Positions[i] = m_Parameters.Positions[0] + (i * distance);
                }
            }
        }

        /// <summary>
        /// Handles the StopCalled event of the Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Dialog_StopCalled(object sender, EventArgs e)
        {
            StopStep();
        }

        /// <summary>
        /// Runs on the UI thread, possibly while startOperation works on its own thread;
        /// m_IsAborted is the only signal to the worker, whose loops poll it. The step machine goes
        /// back to Start and pending acceptance is cleared whether or not anything was running.
        /// </summary>
        internal override Result StopStep()
        {
            if (m_IsCurrentlyRunning)
            {
                m_IsAborted = true;
            }
            if (m_Parameters != null)
            {
                m_Parameters.ManualAcceptanceNeededForCurrentStep = false;
                m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Start;
            }
            // The disposed check lets StopStep be called after the dialog has closed.
            if (m_Dialog != null && !m_Dialog.IsDisposed)
            {
                m_Dialog.StatusText = "Stopped.";
                updateView();
            }
            return Result.SUCCESS;
        }

        ///<summary>
        /// Aborts the current operation = "Stop" ("Abort" is already used for a lot more!)
        ///</summary>
        public Result Stop() 
        {
            return StopStep();
        }

        /// <summary>
        /// Handles the FormClosed event of the Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs"/> instance containing the event data.</param>
        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A close without a saved OK leaves the result Undefined, reported here as Aborted; a
            // Succeeded set in Dialog_FormClosing is kept.
            if (m_LastExecutionResult == ExecutionResult.Undefined)
            {
                m_LastExecutionResult = ExecutionResult.Aborted;
            }

            // The end of the step is signalled whatever the result.
            fireStepDone();
        }

        /// <summary>
        /// Handles the MoveToToolHolderCalled event of the Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Dialog_MoveToToolHolderCalled(object sender, EventArgs e)
        {
            // Ignored while startOperation runs, so moves from this button and from the worker do
            // not interleave.
            if (m_IsCurrentlyRunning)
            {
                return;
            }

            // No approach direction or extra offset: the camera goes straight to the holder.
            MoveCameraOverToolHolderPos(m_Dialog.ToolHolderPos);
        }

        ///<summary>
        /// Moves the camera over the given tool holder position. <br />
        /// Parameter 'isAutomatic' is used to indicate if some feedback is needed (when running manually) or everything is done by the controller itself.
        ///</summary>
        private void teachOnePosition(int thePosition, bool isAutomatic)
        {
            m_Dialog.StatusText = "Busy!";

            MoveCameraOverToolHolderPos(thePosition);

            // The callers in this controller pass false; true would stop after the move and leave
            // acceptance unset.
            if (isAutomatic)
            {
                return;
            }

            string aMessage = "Moved to position " + thePosition +
                                ". Make sure the holder hole is centered. Click 'Start' to take the current position as Position One";
            m_Dialog.StatusText = aMessage;

            m_Pritalio.Camera.ClearOverlay();
            m_Pritalio.Camera.SetCrosshairState(true);
            m_Pritalio.Camera.ShowCircleOverlay(1, m_Parameters.RadiusCircle_mm * 2);

            // Pending acceptance tells the next startOperation to apply the current camera
            // position to this holder instead of moving again.
            m_Parameters.ManualAcceptanceNeededForCurrentStep = true;
        }

        ///<summary>
        /// Applies the calculated position for the given tool holder position.
        ///</summary>
        private void applyPosition(int thePosition)
        {
            // Only single-holder teaching offers the fitted-line option: the offset is rotated to
            // the line through all current Positions, as in calculateToolHolderPositions, and
            // subtracted from the point under the camera. Otherwise the unrotated offset applies
            // through calculatedToolHolderPosition.
            if (m_Parameters.NextStep == TeachToolHolderPositionsParameter.TeachSteps.TeachOnlyOnePosition)
            {
                DialogResult result =
                    GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceMessageBox(m_Dialog.UnderlyingControl,
                                                                     "Use axes of already known positions for adjusting the angle of the offset?", "",
                                                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    // Calculate Best Fit Line.
                    double aLineSlope, aLineIntercept;
                    if (!PritalioUtility.GetBestFitLine(m_Parameters.Positions, out aLineSlope, out aLineIntercept))
                    {
                        m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
                                                                       TranslationController.tr("MSG_ERROR_CALCULATION", this));
                        // A failed fit returns before acceptance is cleared, so the next Start
                        // tries to apply this holder again.
                        return;
                    }

                    double aDirectionAngle = Math.Atan(aLineSlope);

                    // apply offset to the calculated position for usage with axis from known tool holders.
                    Point2D aNewOffsetAxis =
                        new Point2D((m_Parameters.OffsetFromCircleToToolHolderPosition.X * Math.Cos(aDirectionAngle))
                                    - (m_Parameters.OffsetFromCircleToToolHolderPosition.Y * Math.Sin(aDirectionAngle)),
                                    (m_Parameters.OffsetFromCircleToToolHolderPosition.X * Math.Sin(aDirectionAngle))
                                    + (m_Parameters.OffsetFromCircleToToolHolderPosition.Y * Math.Cos(aDirectionAngle)));

                    m_Parameters.Positions[thePosition - 1] = calculatedTeachRingPosition - aNewOffsetAxis;
                }
                else
                {
                    m_Parameters.Positions[thePosition - 1] = calculatedToolHolderPosition;
                }
            }
            else
            {
                m_Parameters.Positions[thePosition - 1] = calculatedToolHolderPosition;
            }

            // Cleared so the next Start moves on instead of applying again.
            m_Parameters.ManualAcceptanceNeededForCurrentStep = false;

            m_Dialog.StatusText = string.Format("Set Position {0} as tool holder position {1}.", m_Parameters.Positions[thePosition - 1], thePosition);
        }

        /// <summary>
        /// Holder position under the camera: machine position plus CameraOffset_mm minus the
        /// ring-to-holder offset. Example: machine (100, 200), camera offset (10, -5) and offset
        /// (1, 2) give (109, 193).
        /// </summary>
        private Point2D calculatedToolHolderPosition
        {
            get
            {
                Point2D offset = m_Pritalio.PritalioSettings.CameraOffset_mm;

                Point2D currentPos = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);

                Point2D valueToApply = currentPos + offset - m_Parameters.OffsetFromCircleToToolHolderPosition; 

                return valueToApply;
            }
        }

        /// <summary>
        /// Point under the camera center without the ring-to-holder offset; for the example above,
        /// (110, 195).
        /// </summary>
        private Point2D calculatedTeachRingPosition
        {
            get
            {
                Point2D offset = m_Pritalio.PritalioSettings.CameraOffset_mm;

                Point2D currentPos = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);

                Point2D valueToApply = currentPos + offset;

                return valueToApply;
            }
        }

        /// <summary>
        /// Plain move used by the buttons and by manual teaching: no search offset and no approach
        /// direction.
        /// </summary>
        public Result MoveCameraOverToolHolderPos(int thePosition)
        {
            return MoveCameraOverToolHolderPos(thePosition, null, null);
        }

        /// <summary>
        /// Moves the camera over stored holder thePosition, plus theAdditionalOffset when given,
        /// approaching from theDirectionToComeFrom_mm when given. Returns E_FAIL without moving for
        /// a holder outside 1 to NumberOfToolHolderPositions, an invalid magazine, no camera, or an
        /// unspecified camera offset.
        /// </summary>
        private Result MoveCameraOverToolHolderPos(int thePosition, Point2D theAdditionalOffset, Point2D theDirectionToComeFrom_mm)
        {
            Result retVal = Result.SUCCESS;

            if (thePosition <= 0 || isInvalidMagazine() ||
                (m_Parameters.NumberOfToolHolderPositions < thePosition) || m_Pritalio.Camera == null ||
                !m_Pritalio.PritalioSettings.CameraOffset_mmSpecified) 
            {
                retVal = Result.E_FAIL;
            }
            else
            {
                
                bool offsetRecovered;
                Point2D zeroOffset = new Point2D();

                // Only the recovered flag of this call is used; the offset added below is the one
                // held in m_Parameters.
                m_Pritalio.ToolController.ToolExchange.GetToolHolderOffsetForAutomaticPositioning(ref zeroOffset,
                                                                                                    out offsetRecovered);
                zeroOffset = m_Parameters.OffsetFromCircleToToolHolderPosition;

                Point2D targetPos = new Point2D();
                
                m_Parameters.Positions[thePosition - 1].CopyValuesTo(ref targetPos);

                // Sanitycheck - tool holders that have not been taught get a default position on the magazine row.
                if (targetPos.Y < 275.0 && targetPos.X <= (thePosition-1)*22.87)
                {
                    // Example: holder 3 stored at (0, 0) has X 0 <= 45.74 and Y below 275, so it
                    // goes to X = 4.8 + 45.74 = 50.54, Y = 285.
                    targetPos.X = 4.8 + ((thePosition - 1)*22.87);
                    targetPos.Y = 285.0;
                }

                // The ring-to-holder offset is added only when the tool exchange reports it as
                // recovered.
                if (offsetRecovered)
                {
                    // apply additional offset of machine into the tool holder.
                    targetPos.X += zeroOffset.X;
                    targetPos.Y += zeroOffset.Y;
                }

                if (theAdditionalOffset != null)
                {
                    targetPos += theAdditionalOffset;
                }
                m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

                if (theDirectionToComeFrom_mm != null)
                {
                    // The approach move is skipped when both components of the direction are below
                    // 0.001 mm.
                    if (Math.Abs(theDirectionToComeFrom_mm.X) >= 0.001 || Math.Abs(theDirectionToComeFrom_mm.Y) >= 0.001)
                    {
                        // first step - move over the point before
                        retVal = m_Pritalio.Camera.MoveCameraToPosition(targetPos.X + theDirectionToComeFrom_mm.X, targetPos.Y + theDirectionToComeFrom_mm.Y);
                    }
                }

                // second step - move over the actual position
                retVal = m_Pritalio.Camera.MoveCameraToPosition(targetPos.X, targetPos.Y);


                // do some sleeping after execution to stabilize.
                System.Threading.Thread.Sleep(1);

            }
            return retVal;
        }

        /// <summary>
        /// True when any link from the controller to the magazine is missing or the magazine
        /// reports itself as not defined; refreshDialog and MoveCameraOverToolHolderPos stop on it.
        /// </summary>
        private bool isInvalidMagazine()
        {
            return (m_Pritalio == null || m_Pritalio.ToolController == null ||
                    m_Pritalio.ToolController.ToolHolderMagazine == null ||
                    !m_Pritalio.ToolController.ToolHolderMagazine.IsMagazineDefined);
        }

        #endregion

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="TeachToolHolderPositionsController"/> class.
        /// </summary>
        /// <param name="thePritalio">The the pritalio.</param>
        public TeachToolHolderPositionsController(PritalioController thePritalio) : base(thePritalio)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Starts the step.
        /// </summary>
        /// <param name="theParentForm">The parent form.</param>
        protected override void startStep(Form theParentForm)
        {
            // Without a magazine the step ends at once: the error is shown when the machine
            // controller exists, and fireStepDone runs either way, so the sequence is not left
            // waiting for a dialog that never opens.
            if (m_Pritalio == null || m_Pritalio.ToolController == null
                || m_Pritalio.ToolController.ToolHolderMagazine == null)
            {
                if (m_Pritalio != null)
                m_Pritalio.EventsAndMessages.ShowError(theParentForm,
                                                               TranslationController.tr("MSG_ERROR_MAGAZINE", this));
                fireStepDone();
                return;
            }
            // A dialog is created and wired once and reused until disposed; wiring a reused dialog
            // again would attach each handler a second time.
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new TeachToolHolderPositionsDialog();
                m_Dialog.MoveToToolHolderCalled += Dialog_MoveToToolHolderCalled;
                m_Dialog.StartCalled += Dialog_StartCalled;
                m_Dialog.FormClosing += Dialog_FormClosing;
                m_Dialog.FormClosed += Dialog_FormClosed;
                m_Dialog.RefreshCalled += Dialog_RefreshCalled;
                m_Dialog.StopCalled += Dialog_StopCalled;
                m_Dialog.AdvancedClicked += Dialog_AdvancedClicked;
                m_Dialog.ManualToolHolderCheckOperationCalled += m_Dialog_ManualToolHolderCheckOperationCalled;
            }

            Show(theParentForm);

            // Add additional abort options for tool exchange dialogs.
            m_Pritalio.ActiveOperations.Add(ActiveOperation.TeachToolExchange);


            // save z-Position to be sure we are in a security-zone to avoid collisions while moving around.
            m_Pritalio.ZAxis.MoveAbsZ(0);

            // Runs on the calling thread, not a worker: it moves to holder 1, autofocuses and
            // leaves acceptance pending; what the first Start then does depends on NextStep.
            executeFirstStep();
            updateView();
        }

        /// <summary>
        /// Handles the AdvancedClicked event of the Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Dialog_AdvancedClicked(object sender, EventArgs e)
        {
            // Switches Advanced to Simple; any other mode goes to Advanced.
            if (m_Mode == SetUpControllerMode.Advanced)
            {
                m_Mode = SetUpControllerMode.Simple;
            }
            else
            {
                m_Mode = SetUpControllerMode.Advanced;
            }
            updateView();
        }

        /// <summary>
        /// Handles the ManualToolHolderCheckOperationCalled event of the m_Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GALDELIO.Core.Utility.EventArgs.IdEventArgs"/> instance containing the event data.</param>
        private void m_Dialog_ManualToolHolderCheckOperationCalled(object sender, IdEventArgs e)
        {
            if (m_IsCurrentlyRunning)
            {
                return;
            }
            
            // IDs outside 0 to 2 are ignored.
            switch (e.ID)
            {
                // move head to position.
                case 0:
                    moveHeadToToolHolderPos(m_Dialog.SelectedHolderIdForManualOperation);
                    break;

                // Save the current position for the tool holder.
                case 1:
                    setHeadPosAsHolderPos(m_Dialog.SelectedHolderIdForManualOperation);
                    break;

                case 2:
                    interpolateHolderPositions();
                    break;
            }
        }

        /// <summary>
        /// Sets the current head position as the position of the holder.
        /// </summary>
        /// <param name="thePosition">The thePosition.</param>
        private void setHeadPosAsHolderPos(int thePosition)
        {
            // Stores the machine's expected position as it is, without the camera offset used by
            // camera teaching; holder numbers of 0 or less, numbers beyond Positions and positions
            // failing AreAllValuesPositive are ignored without a message.
            if (m_IsCurrentlyRunning || m_Pritalio == null || m_Parameters.Positions == null || thePosition <= 0 || thePosition > m_Parameters.Positions.Count)
            {
                return;
            }

            Point2D pos = m_Pritalio.Movement.GetExpectedPosition();
            if (!pos.AreAllValuesPositive(true))
            {
                return;
            }

            m_Parameters.Positions[thePosition - 1] = pos;

            // After storing, the clamp opens and only then is Z raised to 0; a failed open leaves
            // Z where it is.
            Result res = m_Pritalio.Clamp.Open();
            if (res == Result.SUCCESS)
            {
                m_Pritalio.ZAxis.MoveAbsZ(0);
            }
        }

        // will interpolate positions between index 0 and end holder!
        private void interpolateHolderPositions()
        {
            // Needs at least three entries, because the first and last holders stay fixed.
            if (m_IsCurrentlyRunning || m_Pritalio == null || m_Parameters == null || m_Parameters.Positions == null ||  m_Parameters.Positions.Count <=2)
            {
                return;
            }

            Point2D p0 = m_Parameters.Positions[0];
            Point2D p1 = m_Parameters.Positions[m_Parameters.Positions.Count - 1];

            // Each inner holder is its predecessor plus one step of (last - first) / (Count - 1).
            // Example: Count 5, first (0, 0), last (8, 4): step (2, 1), so the inner holders
            // become (2, 1), (4, 2), (6, 3).
            int numHolders = m_Parameters.Positions.Count - 1;
            Point2D delta = (1.0/numHolders)*(p1 - p0);

            for (int i = 1; i < m_Parameters.Positions.Count - 1; i++)
            {
                m_Parameters.Positions[i] = m_Parameters.Positions[i-1] + delta;
            }
        }

        /// <summary>
        /// Moves the head to tool holder pos.
        /// </summary>
        /// <param name="thePosition">The thePosition.</param>
        private void moveHeadToToolHolderPos(int thePosition)
        {
            // A holder number beyond the list, a missing list or a running step produces the move
            // error box without any motion.
            if (m_IsCurrentlyRunning || m_Parameters == null || m_Parameters.Positions == null
                || m_Parameters.Positions.Count < thePosition)
            {
                m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl, TranslationController.tr("MSG_ERROR_MOVE", this));
                return;
            }

            // Make sure we got our tool and clamp open to avoid dragging stuff along.
            if (m_Pritalio.ToolController.RemoveTool() != Result.SUCCESS)
            {
                m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl, TranslationController.tr("MSG_ERROR_MOVE", this));
                return;
            }

            // The || chain runs in order and stops at the first failure: open the clamp, raise Z
            // to 0, then move the head to the stored position, which is used directly as a head
            // position.
            if ((m_Pritalio.Clamp.Open() != Result.SUCCESS) ||
                (m_Pritalio.ZAxis.MoveAbsZ(0) != Result.SUCCESS) || (m_Pritalio.Movement.MoveAbs(m_Parameters.Positions[thePosition - 1]) != Result.SUCCESS))
            {
                m_Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl, TranslationController.tr("MSG_ERROR_MOVE", this));
            }
        }

        /// <summary>
        /// Gets the step dialog.
        /// </summary>
        /// <value>The step dialog.</value>
        protected override Form StepDialog
        {
            // The as cast yields null when the view is not a Form.
            get { return m_Dialog as Form; }
        }


        /// <summary>
        /// Executes the pre show steps.
        /// </summary>
        protected override void executePreShowSteps()
        {
            // Loads Positions and the offset from the magazine, so the dialog opens with the saved
            // values.
            refreshDialog();
        }

        #endregion
    }
}
