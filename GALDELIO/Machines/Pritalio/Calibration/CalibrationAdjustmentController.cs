/*
 * Runs an interactive calibration-adjustment workflow around a form whose CallOperationClicked
 * events carry an ID, handled here for 0 to 5. ExecuteCalibrationAdjustment starts the workflow:
 * it creates and shows the form and hooks its close handler. Each ID maps to drill, mill, measure,
 * create-calibration, use-without-adjustment or finish. Several of these configure a lazily
 * created PointMeasurementScenarioController and start one of its steps, and its StepDone event
 * brings the form back. The m_IsFinished flag and the form's IsClosing flag stop late step events
 * from reopening a form that is shutting down. Closing the form prompts the operator to clear the
 * stencil board and reference holes.
 */
namespace GALDELIO.Machines.Pritalio.Calibration
{
    public class CalibrationAdjustmentController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationAdjustmentController" /> class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CalibrationAdjustmentController(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            // The scenario controller is created on demand by
            // createCalibrationAdjustmentController.
            m_ScenarioController = null;
            // The handler is built once and kept, so ExecuteCalibrationAdjustment can remove and
            // re-add this same delegate without attaching it twice.
            m_DialogClosedHandler = new System.Windows.Forms.FormClosedEventHandler(m_CalibrationAdjustmentForm_FormClosed);
        }

        /// <summary>
        /// Updates the calibration adjustment form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCalibrationAdjustmentForm()
        {
            // Nothing happens when no form exists or it is disposed, so this can be called after
            // Finish has cleared the field.
            if ((m_CalibrationAdjustmentForm != null) && (!m_CalibrationAdjustmentForm.IsDisposed))
            {
                m_CalibrationAdjustmentForm.UpdateView(m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection);
            }
        }

        #region Event handler

        /// <summary>
        /// Handles the step done event of the scenario controller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CalibrationAdjustmentController_StepDone(object sender, System.EventArgs e)
        {
            // A step can complete after Finish or while the form is closing. Returning here keeps
            // it from recreating or reopening the form.
            if (m_IsFinished) { return; }
            if ((m_CalibrationAdjustmentForm != null) && (m_CalibrationAdjustmentForm.IsClosing)) { return; }

            // If the form is gone, a new one is built on the thread of InvokableForm and wired to
            // the same click handler.
            if ((m_CalibrationAdjustmentForm == null) || (m_CalibrationAdjustmentForm.IsDisposed))
            {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_Pritalio.InvokableForm, () =>
                {
                    m_CalibrationAdjustmentForm = new GALDELIO.Machines.Pritalio.UI.CalibrationAdjustmentForm();
                    m_CalibrationAdjustmentForm.CallOperationClicked += new System.EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(CalibrationAdjustment_CallOperationClicked);
                });
            }

            // A recreated form is shown as owned by InvokableForm.
            if (!m_CalibrationAdjustmentForm.Visible)
            {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_CalibrationAdjustmentForm, () => m_CalibrationAdjustmentForm.Show(m_Pritalio.InvokableForm));
            }

            updateCalibrationAdjustmentForm();
        }

        /// <summary>
        /// Calibrations the adjustment controller_ step done.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CalibrationAdjustmentControllerMillCircles_StepDone(object sender, System.EventArgs e)
        {
            // This runs after the milling step started by executeMilling. The refresh comes first
            // so the form is current when the question appears.
            updateCalibrationAdjustmentForm();

            System.Windows.Forms.DialogResult result = UI.UIHelper.ShowServiceMessageBox
            (
                m_CalibrationAdjustmentForm,
                m_CalibrationAdjustmentForm,
                "Do you want to start measuring now?",
                "Start measuring",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question
            );
            // On Yes, the same scenario controller switches to CIRCLETEST_CHECK and starts again.
            // On No, nothing further runs.
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                m_ScenarioController.Configuration.Mode = ScenarioMode.CIRCLETEST_CHECK;
                m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
            }

            // The handler removes itself so it fires for the milling step only. Removing it with a
            // new delegate works because delegates compare equal by target and method.
            m_ScenarioController.StepDone -= new System.EventHandler<System.EventArgs>(CalibrationAdjustmentControllerMillCircles_StepDone);
        }

        /// <summary>
        /// Creates the calibration adjustment controller and scenario.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void createCalibrationAdjustmentController()
        {
            // A controller is built only when none exists. Drill clears the field first to force a
            // fresh one, while Mill, Measure and Create reuse the existing one and its stored
            // data.
            if (m_ScenarioController == null)
            {
                m_ScenarioController = new PointMeasurementScenarioController(m_Pritalio);
                m_ScenarioController.Configuration = PointMeasurementScenario.CreateCircleTestScenario(ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST);
                // Every completed step returns to CalibrationAdjustmentController_StepDone, which
                // reshows and refreshes the form.
                m_ScenarioController.StepDone += new System.EventHandler<System.EventArgs>(CalibrationAdjustmentController_StepDone);
                m_ScenarioController.IsScenarioReadOnly = false;
                // Create-calibration stays read-only until action 4 unlocks it.
                m_ScenarioController.IsCreateCalibrationReadOnly = true;
                m_ScenarioController.SetActiveTab(3);

                if (m_UseStencilBoard)
                {
                    m_ScenarioController.Configuration.CircleDiameter_mm = 1.5;
                }
            }
        }

        /// <summary>
        /// Calibration adjustment call operation clicked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CalibrationAdjustment_CallOperationClicked(object sender, GALDELIO.Core.Utility.EventArgs.IdEventArgs e)
        {
            // A null event carries no ID, so nothing runs, not even hiding the form.
            if (e == null) { return; }

            // Hide form during operation execution.
            GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_CalibrationAdjustmentForm, () =>
            {
                if ((m_CalibrationAdjustmentForm != null) && (!m_CalibrationAdjustmentForm.IsDisposed))
                {
                    m_CalibrationAdjustmentForm.Hide();
                }
            });

            // IDs outside 0 to 5 match no case and go straight to re-showing and updating the
            // form.
            switch (e.ID)
            {
                case 1: // "Drill"
                    {
                        // Clearing the controller makes executeDrill create a new one, which
                        // discards data from earlier steps.
                        m_ScenarioController = null;
                        executeDrill();
                    }
                    break;

                case 2: // "Mill"
                    {
                        createCalibrationAdjustmentController();
                        executeMilling();
                    }
                    break;

                case 3: // "Measure"
                    {
                        executeMeasure();
                    }
                    break;

                case 0: // "Use without adjustment"
                    {
                        // Adjusted correction is turned off, and movement correction follows
                        // UseCalibrationFromFile: ON when it is true, OFF otherwise.
                        m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = false;
                        m_Pritalio.Movement.SwitchCorrection(m_Pritalio.PritalioSettings.UseCalibrationFromFile ? GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.ON : GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.OFF);
                    }
                    break;

                case 4: // "Create adjusted calibration"
                    {
                        createCalibrationAdjustmentController();
                        m_ScenarioController.IsCreateCalibrationReadOnly = false;
                        m_ScenarioController.CreateCalibrationController.Configuration.IsCalibrationAdjustment = true;

                        // A new output file is started when adjusted correction is off or has no
                        // file name. Otherwise the existing adjusted file is reused and the new
                        // results are added to it.
                        if ((!m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection) || (string.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection)))
                        {
                            // The name embeds the current date, hour and minute, and
                            // AddPathInformation then completes it with path information.
                            string theName = string.Format("Adjustment_{0}.dat", GALDELIO.Machines.Pritalio.Common.PritalioUtility.GetCurrentDateTime_Short(GALDELIO.Machines.Pritalio.Common.PritalioUtility.DateTimeStringMode.DateHourMinute));
                            m_Pritalio.AddPathInformation(ref theName);
                            m_ScenarioController.CreateCalibrationController.Configuration.OutputFileName = theName;
                            m_ScenarioController.CreateCalibrationController.Configuration.AddToCurrentCalibration = false;
                        }
                        else
                        {
                            m_ScenarioController.CreateCalibrationController.Configuration.OutputFileName = m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection;
                            m_ScenarioController.CreateCalibrationController.Configuration.AddToCurrentCalibration = true;
                        }

                        // The input file is the last data the measurement step stored for this
                        // workflow: raw stored data for the stencil board, center differences for
                        // the milled circle test.
                        if (m_UseStencilBoard)
                        {
                            m_ScenarioController.CreateCalibrationController.Configuration.InputFileName = m_ScenarioController.Configuration.LastStoredData;
                            m_ScenarioController.Configuration.Mode = ScenarioMode.STENCIL_BOARD_MEASUREMENT;
                        }
                        else
                        {
                            m_ScenarioController.CreateCalibrationController.Configuration.InputFileName = m_ScenarioController.Configuration.LastStoredCenterDifference;
                            m_ScenarioController.Configuration.Mode = ScenarioMode.CIRCLETEST_CHECK;
                        }

                        m_ScenarioController.RefreshCreateCalibrationPage();

                        // Clear execution result to allow creation with appropriate file input.
                        m_ScenarioController.LastExecutionResult = SetUpStepController.ExecutionResult.Unknown;

                        // Tab 4 is selected before the step starts, so the create-calibration page
                        // is the one shown.
                        m_ScenarioController.SetActiveTab(4);
                        m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
                    }
                    break;

                case 5: // "Finish"
                    {
                        // This is set before closing, so a StepDone arriving during or after the
                        // close is ignored.
                        m_IsFinished = true;
                        if (m_ScenarioController != null)
                        {
                            m_ScenarioController.IsClosed = true;
                        }
                        GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_CalibrationAdjustmentForm, () =>
                        {
                            if ((m_CalibrationAdjustmentForm != null) && (!m_CalibrationAdjustmentForm.IsDisposed))
                            {
                                // IsClosing is set before Close so StepDone returns early while
                                // the form shuts down. The field is then cleared so the next
                                // ExecuteCalibrationAdjustment builds a new form.
                                m_CalibrationAdjustmentForm.IsClosing = true;
                                m_CalibrationAdjustmentForm.Close();
                                m_CalibrationAdjustmentForm = null;
                            }
                        });
                        // Returning skips the re-show and update below.
                        return;
                    }
            }

            // Show form after operation execution.
            if (!m_IsFinished)
            {
                // Operations run while the form is hidden. It is made visible again unless the
                // action ended the workflow.
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_CalibrationAdjustmentForm, () =>
                {
                    if ((m_CalibrationAdjustmentForm != null) && (!m_CalibrationAdjustmentForm.IsDisposed))
                    {
                        m_CalibrationAdjustmentForm.Visible = true;
                    }
                });
            }

            // Update form.
            updateCalibrationAdjustmentForm();
        }

        /// <summary>
        /// Executes the measure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void executeMeasure()
        {
            createCalibrationAdjustmentController();

            if (m_UseStencilBoard)
            {
                m_ScenarioController.Configuration.Mode = ScenarioMode.STENCIL_BOARD_MEASUREMENT;
                m_ScenarioController.Configuration.AcceptableDistanceToCenter_mm = 9999;

                // Stencil board must be mounted also in case of manual machines.
                if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.StencilBoardForAdjustment) && (m_Pritalio.ToolController.ActiveToolId >= 0) && (m_Pritalio.HasAutoToolExchange))
                {
                    // This branch applies only on auto-exchange machines where the board is still
                    // marked as mounted and a tool is held. It unmarks the board, removes the tool
                    // and resets the camera focus distance to -1.
                    UI.UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, "Please remove the stencil board to make tool removal possible", "Remove board");
                    m_Pritalio.ActiveOperations.Remove(ActiveOperation.StencilBoardForAdjustment);
                    m_Pritalio.ToolController.RemoveTool();
                    m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
                }
                else if (m_Pritalio.ToolController.ActiveToolId >= 0)
                {
                    // Without that combination, a held tool is simply removed.
                    m_Pritalio.ToolController.RemoveTool();
                    m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
                }

                // A tool still held on an auto-exchange machine means removal failed, so measuring
                // is abandoned before the board is requested.
                if ((m_Pritalio.ToolController.ActiveToolId >= 0) && (m_Pritalio.HasAutoToolExchange))
                {
                    UI.UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, "Tool removal failed", "Failed");
                    return;
                }

                // The board is requested and marked only when not already marked, so a repeated
                // Measure does not ask again.
                if (!m_Pritalio.ActiveOperations.Contains(ActiveOperation.StencilBoardForAdjustment))
                {
                    UI.UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, "Please mount the stencil board", "Mount board");
                    m_Pritalio.ActiveOperations.Add(ActiveOperation.StencilBoardForAdjustment);
                    m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
                }

                // The grid is locked for the stencil board measurement.
                m_ScenarioController.IsGridReadOnly = true;
            }
            else
            {
                // Without the stencil board, the operator is asked about keeping the alignment
                // before the circle test check.
                m_ScenarioController.AskForKeepingAlignment();
                m_ScenarioController.Configuration.Mode = ScenarioMode.CIRCLETEST_CHECK;
            }

            m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
        }

        /// <summary>
        /// Form closed callback.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_CalibrationAdjustmentForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // This runs when the form is closed by Finish or by the window frame, so late step
            // events are ignored either way.
            m_IsFinished = true;

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.StencilBoardForAdjustment))
            {
                UI.UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, "Please remove the stencil board to make normal work possible.", "Remove board");
                m_Pritalio.ActiveOperations.Remove(ActiveOperation.StencilBoardForAdjustment);
                m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
            }

            // Reference holes are invalidated when the machine is mirrored, a vacuum table is
            // mounted, or either stored hole's Y differs from home Y by more than 0.001 mm. For
            // example, a hole at Y 10.000 with home Y 10.0005 passes, while home Y 10.002 triggers
            // the reset.
            if ((m_Pritalio.MirroringAxis != GALDELIO.Core.Machines.MirroringAxis.None)
                || (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                || ((m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mmSpecified) && (System.Math.Abs(m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm.Y - m_Pritalio.PritalioSettings.HomePosition_mm.Y) > 0.001))
                || ((m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mmSpecified) && (System.Math.Abs(m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm.Y - m_Pritalio.PritalioSettings.HomePosition_mm.Y) > 0.001)))
            {
                string message = "Please remove the reference hole pins. The reference hole positions will be deleted.";
                // The re-drill advice is added only when no vacuum table is mounted.
                if (!m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                {
                    message += System.Environment.NewLine;
                    message += System.Environment.NewLine;
                    message += "Please drill the reference holes again using standard reference hole drilling operation.";
                }
                UI.UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, message, "Reference holes");

                // Need to reset reference holes to force re-drilling.
                if ((m_Pritalio != null) && (m_Pritalio.PritalioSettings != null))
                {
                    // Both holes are set to (-1, -1) and the settings are saved, so the reset
                    // persists.
                    m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new GALDELIO.Core.Utility.Point2D(-1d, -1d);
                    m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new GALDELIO.Core.Utility.Point2D(-1d, -1d);
                }
                m_Pritalio.PritalioSettings.SaveSettings();
            }
        }

        /// <summary>
        /// Executes the milling of circles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void executeMilling()
        {
            // In the stencil board workflow, milling starts no step and attaches no handler.
            if (m_UseStencilBoard)
            {
                return;
            }

            m_ScenarioController.Configuration.Mode = ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST;
            m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
            // This is attached after StartStep. The handler asks whether to measure and then
            // unsubscribes itself.
            m_ScenarioController.StepDone += new System.EventHandler<System.EventArgs>(CalibrationAdjustmentControllerMillCircles_StepDone);
        }

        /// <summary>
        /// Executes the drilling for circle test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void executeDrill()
        {
            createCalibrationAdjustmentController();

            if (!m_UseStencilBoard)
            {
                // Without the stencil board, drilling runs as a scenario step like the others.
                m_ScenarioController.Configuration.Mode = ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST;
                m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
            }
            else
            {
                // Stencil board must not be mounted.
                if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.StencilBoardForAdjustment))
                {
                    // Any board still marked as mounted is unmarked and the focus distance reset
                    // before drilling.
                    UI.UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, "Please remove the stencil board to make normal work possible.", "Remove board");
                    m_Pritalio.ActiveOperations.Remove(ActiveOperation.StencilBoardForAdjustment);
                    m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
                }

                // Drill reference holes only by separate operation because stencil board has no holes.
                System.Windows.Forms.DialogResult result = UI.UIHelper.ShowServiceMessageBox
                (
                    m_CalibrationAdjustmentForm,
                    m_CalibrationAdjustmentForm,
                    "Please remove the existing reference hole pins." + System.Environment.NewLine + System.Environment.NewLine +
                    "Make sure that the camera offset is set properly." +
                    "If you are not sure, then cancel this operation and check camera offset first." + System.Environment.NewLine +
                    "Click OK to start drilling reference holes",
                    "Start drilling",
                    System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Information
                );
                // Any answer other than OK ends the method before drilling.
                if (result != System.Windows.Forms.DialogResult.OK) { return; }

                // Reference-hole settings are modified only in the SetUpTool host when the pen's
                // current tool is not the reference-hole drilling type. They are never modified
                // without automatic tool exchange. The controller receives the negated flag.
                bool isModifyRefhole = (m_Pritalio.Host == HostApplication.SetUpTool) && (m_Pritalio.Pen.CurrentToolType != PritalioToolType.REFHOLEDRILLING);
                if (!m_Pritalio.HasAutoToolExchange)
                {
                    // Ref-hole test drilling is possible.
                    isModifyRefhole = false;
                }

                Operations.ReferenceHoleDrillingController rhdController = new Operations.ReferenceHoleDrillingController(m_Pritalio, !isModifyRefhole);

                if (!m_Pritalio.HasAutoToolExchange)
                {
                    // Holder 0 is used without automatic tool exchange, and -2 with it.
                    rhdController.Parameters.HolderWithRefHoleDrillingTool = 0;
                }
                else
                {
                    rhdController.Parameters.HolderWithRefHoleDrillingTool = -2;
                }
                // Both offsets start from the camera offset. With a camera offset of (12.5, -3)
                // mm, OffsetToHome_mm is 12.5 and OrthogonalOffset_mm is 37.
                rhdController.Parameters.OffsetToHome_mm = 0.0 + m_Pritalio.PritalioSettings.CameraOffset_mm.X;
                rhdController.Parameters.OrthogonalOffset_mm = 0.0 + m_Pritalio.PritalioSettings.CameraOffset_mm.Y + 40.0; // 40 mm away from vacuum table border.
                if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                {
                    // With a vacuum table mounted, the controller is told to drill for sinter
                    // plate pins.
                    rhdController.IsSinterPlatePins = true;
                }
                rhdController.ExecuteDrillBoth();
            }
        }

        #endregion Event handler

        #region Members

        /// <summary>
        /// This is static, so the choice between the stencil board and milled circle-test workflows
        /// is shared by every instance. It is true here, which routes Drill, Mill, Measure and
        /// Create to their stencil board branches.
        /// </summary>
        private static bool m_UseStencilBoard = true;

        private System.Windows.Forms.FormClosedEventHandler m_DialogClosedHandler;
        /// <summary>
        /// Set by Finish and by the close handler, and cleared by ExecuteCalibrationAdjustment.
        /// While it is set, StepDone does nothing and the form is not re-shown.
        /// </summary>
        private bool m_IsFinished;
        private GALDELIO.Machines.Pritalio.Machine.PritalioController m_Pritalio;
        /// <summary>
        /// Created on demand and replaced on Drill. It holds the scenario configuration and the
        /// last stored measurement data that Create reads.
        /// </summary>
        private PointMeasurementScenarioController m_ScenarioController;
        private GALDELIO.Machines.Pritalio.UI.CalibrationAdjustmentForm m_CalibrationAdjustmentForm;

        #endregion Members

        #region Methods

        /// <summary>
        /// Executes the calibration adjustment.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Result ExecuteCalibrationAdjustment(System.Windows.Forms.Form theParent)
        {
            // Reset first so a restarted workflow responds to step events again.
            m_IsFinished = false;
            if ((m_CalibrationAdjustmentForm == null) || (m_CalibrationAdjustmentForm.IsDisposed))
            {
                // The form is created on the thread that owns InvokableForm.
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_Pritalio.InvokableForm, () =>
                {
                    m_CalibrationAdjustmentForm = new GALDELIO.Machines.Pritalio.UI.CalibrationAdjustmentForm();
                    m_CalibrationAdjustmentForm.CallOperationClicked += new System.EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs>(CalibrationAdjustment_CallOperationClicked);
                });
            }

            if (!m_CalibrationAdjustmentForm.Visible)
            {
                // Here the form is owned by the caller's theParent, whereas forms recreated in
                // StepDone are owned by InvokableForm.
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_CalibrationAdjustmentForm, () => m_CalibrationAdjustmentForm.Show(theParent));
            }

            // Removing before adding keeps exactly one subscription, even when this method runs
            // again on the same form.
            m_CalibrationAdjustmentForm.FormClosed -= m_DialogClosedHandler;
            m_CalibrationAdjustmentForm.FormClosed += m_DialogClosedHandler;

            // Update form.
            updateCalibrationAdjustmentForm();

            // Returns OK as soon as the form is shown. The operations themselves run later from
            // the form's click events.
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
        }

        #endregion Methods
    }
}
