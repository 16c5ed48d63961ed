/*
 * Runs an operator-guided teaching procedure for the milling width adjuster. Button presses in the
 * teaching dialog arrive as step events and run on a thread-pool thread. Simple steps store or
 * drive to positions and heights in the adjuster's MillingDepthComponent. Teach steps start a
 * search that picks up a tool, adjusts it to a distance, mills or marks, measures the width with
 * the camera and lets the operator confirm, moving the distance until the width falls into a
 * target band, first for an upper point and then a lower one. mIsCurrentlyRunning and mIsAborted
 * coordinate the UI and worker threads, and confirmed values are written into the component;
 * closing the dialog rates the step as succeeded or failed.
 */
namespace GALDELIO.Machines.Pritalio.Calibration
{
	using System;
    using System.Collections.Generic;
	using System.ComponentModel;
	using System.Threading;
	using System.Windows.Forms;

    using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.Client.IContracts.Enumerations.Setting;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.UI;

	using GALDELIO.Machines;
    using GALDELIO.Machines.Pritalio.Machine;
    using GALDELIO.Machines.Pritalio.Common;
    using GALDELIO.Machines.Pritalio.ToolControlling;    
    using GALDELIO.Machines.Pritalio.Settings;
	using GALDELIO.Machines.Pritalio.UI;
    using GALDELIO.Machines.Pritalio.Auxiliaries;
    using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;

	/// <summary>
	/// Hidden from COM. Owns at most one teaching dialog at a time and creates a new one whenever
	/// the previous dialog has been disposed.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class AutomatedAdjusterTeachingController : SetUpStepController
	{
		/// <summary>
		/// Carries the requested step from the dialog's OperationCalled event to
		/// Dialog_OperationCalled. The Step setter lets a handler change the step after the event
		/// is raised.
		/// </summary>
		public class AdjusterTeachingStepsEventArgs : EventArgs
		{
			private AdjusterTeachingSteps mStep;

            public AdjusterTeachingSteps Step
			{
				get { return mStep; }
				set { mStep = value; }
            }

            public AdjusterTeachingStepsEventArgs(AdjusterTeachingSteps theStep)
			{
				mStep = theStep;
			}
        }

		/// <summary>
		/// Set* steps store the current machine position or Z height. MoveTo* steps drive to stored
		/// values. Teach* steps start the automatic width search. AbortOperation only raises the
		/// abort flag, and SaveAndClose writes the component file and closes the dialog.
		/// </summary>
		public enum AdjusterTeachingSteps
        {
			SetUpperPosition,
            MoveToUpperPosition,
			SetLowerPosition,
			MoveToLowerPosition,
            SetDropDepth,
			MoveToDropDepth,
            SetPickHeight,
			MoveToPickHeight,
			TeachMicroCutter,
			TeachUniCutter,
			TeachEndMill,
			SetCurrentPosAsNextLine,
            AbortOperation,
            SaveAndClose
        } ;

        /// <summary>
        /// Executer of the steps.
        /// </summary>
        /// <param name="theStep">Step that should be executed.</param>
        private delegate void executeStepDelegate(AdjusterTeachingSteps theStep);

        /// <summary>
        /// Added for clearity of the code.
        /// </summary>
        /// <param name="isLineFound">isLineFound.</param>
        /// <param name="theMeasuredWidth_mm">theMeasuredWidth_mm.</param>
        /// <returns>MillingDepthAdjustmentTeachingResult.</returns>
        private delegate MillingDepthAdjustmentTeachingResult askForResultDelegate(bool isLineFound, double theMeasuredWidth_mm);

		/// <summary>
		/// Identifies this controller as the TeachMillingWidthAdjuster set-up step.
		/// </summary>
		public override SetUpSteps StepOfController
		{
			get { return GALDELIO.Machines.Pritalio.Calibration.SetUpSteps.TeachMillingWidthAdjuster; }
		}

		/// <summary>
		/// Shared with the dialog through updateView. The teach methods overwrite the current-tool
		/// min/max fields, and the searches write the distance and width results back into it.
		/// </summary>
		public AutomatedAdjusterTeachingParameters Parameters
		{
			get { return mParameters; }
			set { mParameters = value; }
        }
        
        private AutomatedAdjusterTeachingParameters mParameters;

        /// <summary>
        /// Set by the Teach* methods before the worker starts, and cleared on failures and in the
        /// finally of executeTeachTool. While it is true, executeStep rejects every step except
        /// AbortOperation.
        /// </summary>
        private bool mIsCurrentlyRunning = false;

        /// <summary>
        /// Raised by AbortOperation, by StopStep, or when the operator chooses abort in the result
        /// dialog. searchForPos polls it between machine actions, and each teach run resets it.
        /// </summary>
        private bool mIsAborted = false;

        /// <summary>
        /// History of (distance, width) pairs used for extrapolation. Each teach run replaces it
        /// with the list it passes in, and getNextStepDistance keeps at most five entries.
        /// </summary>
        private List<Point2D> mPreviousResults;

        /// <summary>
        /// A value of -1 means no focus height is known yet, so the next marking autofocuses around
        /// the camera's default focus height. After each measurement it takes the current expected
        /// Z position.
        /// </summary>
        private double mAutoFocusHeight = -1;

        private AutomatedMillingDepthAdjusterTeaching mDialog;

		/// <summary>
		/// Starts with default parameters, no dialog and an empty history. The dialog is created
		/// later by startStep or executePreShowSteps.
		/// </summary>
		public AutomatedAdjusterTeachingController(PritalioController thePritalio)
			: base(thePritalio)
		{
			mParameters = new AutomatedAdjusterTeachingParameters();
            mIsCurrentlyRunning = false;
            mIsAborted = false;
            mDialog = null;
            mPreviousResults = new List<Point2D>();
        }

		/// <summary>
		/// Create dialog if not yet done.
		/// Attention: For the executeSteps a send system is needed. Therefore this object has to be returned from a static start step in the factory.
		/// </summary>
		/// <param name="theParentForm">Parent of the dialog.</param>
		protected override void startStep(Form theParentForm)
        {
			// Create the dialog if not yet done or if it has been disposed.
            if ((mDialog == null) || (mDialog.IsDisposed == true))
            {
                mDialog = new AutomatedMillingDepthAdjusterTeaching();
                // Handlers are attached only when a dialog is newly created, so showing the same
                // undisposed dialog again does not subscribe twice.
                mDialog.OperationCalled += new EventHandler<AdjusterTeachingStepsEventArgs>(Dialog_OperationCalled);
                mDialog.FormClosed += new FormClosedEventHandler(Dialog_FormClosed);
            }

            // To avoid misunderstanding of the user.
            mParameters.UsedCopperThickness_mm = m_Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm;
            
            // Pushes the parameters with the refreshed copper thickness into the dialog before it
            // is shown.
            updateView();

            // Resets both flags so a new session starts neither running nor aborted.
            mIsCurrentlyRunning = false;
            mIsAborted = false;

            Show(theParentForm);
        }

        private void Dialog_OperationCalled(object sender, AdjusterTeachingStepsEventArgs e)
        {
            // executeStep runs on a thread-pool thread through the delegate's BeginInvoke, so the
            // dialog's event handler returns at once.
            executeStepDelegate executer = new executeStepDelegate(executeStep);

            // Give the time to leave the button call event and set the button to unpressed.
            executer.BeginInvoke(e.Step, null, null);
        }
        
		/// <summary>
		/// Always reports OK. A running teach sequence is only flagged and then stops at its next
		/// abort check; when nothing is running, the call changes nothing.
		/// </summary>
		internal override Result StopStep()
        {
            // Not Alloed to stop the teach operation with all steps. Just indecate for the teach operation to be stopped.
            if (mIsCurrentlyRunning == true)
            {
                mIsAborted = true;
            }

            return Result.OK;
        }

		private void executeStep(AdjusterTeachingSteps theStep)
        {
            // Every step needs a MillingDepthAdjusterS63. For any other adjuster type, or when
            // none is present, the operator is told and the step is dropped.
            if ((m_Pritalio.ToolController == null) || (m_Pritalio.ToolController.MillingDepthAdjuster == null) || (!(m_Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjusterS63)))
			{
                MessageBox.Show(mDialog, "No operation possible. No automatic milling width adjuster available");
                return;
			}

            // Blocks a second operation while a teach search runs. The Teach* methods set the
            // running flag on this thread before they start their own worker, so a quick second
            // click is already rejected.
            if ((mIsCurrentlyRunning == true) && (theStep != AdjusterTeachingSteps.AbortOperation))
            {
                MessageBox.Show(mDialog, "Stop operation first!");
                return;
            }

            MillingDepthAdjusterS63 adjuster = m_Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjusterS63;
            // Creates an empty component on first use, so every later step can write into it
            // without null checks.
            if (adjuster.MillingDepthComponent == null)
            {
                adjuster.MillingDepthComponent = new MillingDepthComponent();
            }

            MillingDepthComponent theComponent = adjuster.MillingDepthComponent;
            switch (theStep)
            {
				case AdjusterTeachingSteps.AbortOperation:
                    {
                        mIsAborted = true;
                        break;
                    }

				case AdjusterTeachingSteps.MoveToLowerPosition:
					{
                        // The Z axis is moved to absolute 0 before the XY move. Negative stored
                        // coordinates mean the position was never taught, so a fixed fallback XY
                        // is used.
                        m_Pritalio.ZAxis.MoveAbsZ(0);
                        if ((theComponent.LowestPositionX < 0) || (theComponent.LowestPositionY < 0))
                        {
                            m_Pritalio.Movement.MoveAbs(250, 262);
                        }
                        else
                        {
                            m_Pritalio.Movement.MoveAbs(theComponent.LowestPositionX, theComponent.LowestPositionY);
                        }
                        break;
                    }

				case AdjusterTeachingSteps.MoveToUpperPosition:
					{
                        // Same pattern as the lower position: Z goes to 0 first, and the fixed
                        // fallback XY is used while the stored upper coordinates are negative.
                        m_Pritalio.ZAxis.MoveAbsZ(0);
                        if ((theComponent.HighestPositionX < 0) || (theComponent.HighestPositionY < 0))
                        {
                            m_Pritalio.Movement.MoveAbs(75, 262);
                        }
                        else
                        {
                            m_Pritalio.Movement.MoveAbs(theComponent.HighestPositionX, theComponent.HighestPositionY);
                        }
                        break;
                    }

				case AdjusterTeachingSteps.SaveAndClose:
					{
                        // Persists the component, then closes the dialog. Closing raises
                        // FormClosed, which grades the step and fires StepDone.
                        adjuster.writeComponentFile();
                        mDialog.Close();
                        break;
                    }

				case AdjusterTeachingSteps.SetCurrentPosAsNextLine:
					{
						// The expected position becomes the start of the next test line.
						// updateNextPosition later advances it after each milled or measured line.
						mParameters.PositionOfNextLine_mm = m_Pritalio.Movement.GetExpectedPosition();
						break;
                    }

				case AdjusterTeachingSteps.SetLowerPosition:
					{
                        Point2D actualPos = this.m_Pritalio.Movement.GetExpectedPosition();
                        // The position is stored only when AreAllValuesPositive(true) accepts it.
                        // Otherwise the previously taught lower position stays unchanged.
                        if (actualPos.AreAllValuesPositive(true) == true)
                        {
                            theComponent.LowestPositionX = actualPos.X;
                            theComponent.LowestPositionY = actualPos.Y;
                        }

                        // A default pick height of 2 is written when none has been set yet.
                        if (theComponent.LowestPositionPickHeight_mm <= 0)
                        {
                            theComponent.LowestPositionPickHeight_mm = 2;
                        }
                        break;
					}

				case AdjusterTeachingSteps.SetUpperPosition:
					{
                        Point2D actualPos = this.m_Pritalio.Movement.GetExpectedPosition();
                        // Stored under the same positivity check as the lower position.
                        if (actualPos.AreAllValuesPositive(true) == true)
                        {
                            theComponent.HighestPositionX = actualPos.X;
                            theComponent.HighestPositionY = actualPos.Y;
                        }
                        break;
					}

				case AdjusterTeachingSteps.TeachUniCutter:
					{
                        // The teach cases return quickly because the search itself is started
                        // asynchronously. The updateView at the end therefore runs before the
                        // search has produced any result.
                        executeTeachUniCutter(theComponent);
                        break;
                    }

				case AdjusterTeachingSteps.TeachMicroCutter:
					{
                        executeTeachMicroCutter(theComponent);
                        break;
                    }

				case AdjusterTeachingSteps.TeachEndMill:
					{
                        executeTeachEndMill(theComponent);
						break;
					}

				case AdjusterTeachingSteps.SetDropDepth:
					{
						// Only a positive expected Z height is accepted as drop height. Otherwise
						// the stored value stays and the operator is told.
						if(m_Pritalio.ZAxis.ExpectedZPosition_mm > 0)
						{
                            theComponent.DropHeight = m_Pritalio.ZAxis.ExpectedZPosition_mm;
						}
						else
						{
							MessageBox.Show(mDialog, "Current value is not valid for drop depth.");
						}
						break;
					}

				case AdjusterTeachingSteps.SetPickHeight:
					{
						// The pick height is stored as BlockHeight under the same positive-height
						// rule as the drop depth.
						if(m_Pritalio.ZAxis.ExpectedZPosition_mm > 0)
						{
                            theComponent.BlockHeight = m_Pritalio.ZAxis.ExpectedZPosition_mm;
						}
						else
						{
							MessageBox.Show(mDialog, "Current value is not valid for pick up depth.");
						}
						break;
					}

				case AdjusterTeachingSteps.MoveToDropDepth:
					{
                        // Drives Z to the stored drop height. MoveToPickHeight does the same with
                        // BlockHeight.
                        m_Pritalio.ZAxis.MoveAbsZ(theComponent.DropHeight);
						break;
					}

				case AdjusterTeachingSteps.MoveToPickHeight:
					{
                        m_Pritalio.ZAxis.MoveAbsZ(theComponent.BlockHeight);
						break;
					}

				default:
					{
						MessageBox.Show(mDialog, "Operation unknown!");
						break;
					}

			}

            // Refreshes the dialog's parameters and mode after every step, including rejected and
            // unknown ones.
            updateView();
        }
        
		/// <summary>
		/// Prepares an end mill run. The target band comes from the cylindrical depth limits, and
		/// the search runs as Tool180Deg with the end mill holder.
		/// </summary>
		private void executeTeachEndMill(MillingDepthComponent theComponent)
        {
            mIsAborted = false;
            mIsCurrentlyRunning = true;
                                                    
            try
            {
                // Make parameter set for ranges.
                if (this.mParameters == null)
                {
                    this.mParameters = new AutomatedAdjusterTeachingParameters();
                }

                this.mParameters.MaxWantedWidthForCurrentTool_mm = this.mParameters.MaxWantedDepth_cylindrical_mm;
                this.mParameters.MinWantedWidthForCurrentTool_mm = this.mParameters.MinWantedDepth_cylindrical_mm;

                List<Point2D> previousResults = new List<Point2D>();
                // When both stored 90 degree depth points are positive, they seed the history as
                // (distance, depth) pairs, so the first distance can be extrapolated instead of
                // taken from StartDistanceForEndMill.
                if ((theComponent.MillingDepthLowest_90_deg_mm > 0) && (theComponent.MillingDepthUpper_90_deg_mm > 0))
                {
                    Point2D pos = new Point2D(theComponent.DistanceUpperCalibrationPoint_90deg_mm, theComponent.MillingDepthUpper_90_deg_mm);
                    previousResults.Add(pos);
                    pos = new Point2D(theComponent.DistanceLowerCalibrationPoint_90deg_mm, theComponent.MillingDepthLowest_90_deg_mm);
                    previousResults.Add(pos);
                }

                Action execute = delegate()
                {
                    executeTeachTool(this.mParameters.HolderWithEndMill, ToolShapeType.Tool180Deg, this.mParameters.StartDistanceForEndMill, theComponent, previousResults);
                };

                // Fire and forget on a thread-pool thread. The running flag is already set and is
                // cleared by executeTeachTool when it ends.
                execute.BeginInvoke(null,null);
            }
            catch (Exception ex)
            {
                // Catches only failures while preparing and starting the worker. Errors inside the
                // search are handled in executeTeachTool.
                UIHelper.ServiceExceptionMessage(this, ex, "Teach End Mill failed!");
            }
        }

        /// <summary>
        /// Just setting the right parameters and the calling the routine to execute the steps.
        /// </summary>
        /// <param name="theComponent">Container that should be changed.</param>
        private void executeTeachMicroCutter(MillingDepthComponent theComponent)
        {
            mIsAborted = false;
            mIsCurrentlyRunning = true;

            try
            {
                // Make parameter set for ranges.
                if (this.mParameters == null)
                {
                    this.mParameters = new AutomatedAdjusterTeachingParameters();
                }

                // The 60 degree width limits become the band for the current tool. The search
                // starts with an empty history, so the first pass uses
                // StartDistanceForMicroCutter_mm.
                this.mParameters.MaxWantedWidthForCurrentTool_mm = this.mParameters.MaxWantedWidth_60deg_mm;
                this.mParameters.MinWantedWidthForCurrentTool_mm = this.mParameters.MinWantedWidth_60deg_mm;

                Action execute = delegate()
                {
                    executeTeachTool(this.mParameters.HolderWithMicroCutter, ToolShapeType.Tool60Deg, this.mParameters.StartDistanceForMicroCutter_mm, theComponent, new List<Point2D>());
                };

                execute.BeginInvoke(null, null);
            }
            catch (Exception ex)
            {
                UIHelper.ServiceExceptionMessage(this, ex, "Teach Micro cutter failed!");
            }
        }

        /// <summary>
        /// Just setting the right parameters and the calling the routine to execute the steps.
        /// </summary>
        /// <param name="theComponent">Container that should be changed.</param>
        private void executeTeachUniCutter(MillingDepthComponent theComponent)
        {
            mIsAborted = false;
            mIsCurrentlyRunning = true;

            try
            {
                // Make parameter set for ranges.
                if (this.mParameters == null)
                {
                    this.mParameters = new AutomatedAdjusterTeachingParameters();
                }

                // The 90 degree width limits become the band for the current tool. The search
                // starts with an empty history, so the first pass uses
                // StartDistanceForUniCutter_mm.
                this.mParameters.MaxWantedWidthForCurrentTool_mm = this.mParameters.MaxWantedWidth_90deg_mm;
                this.mParameters.MinWantedWidthForCurrentTool_mm = this.mParameters.MinWantedWidth_90deg_mm;

                Action execute = delegate() 
                {
                    executeTeachTool(this.mParameters.HolderWithUniCutter, ToolShapeType.Tool90Deg, this.mParameters.StartDistanceForUniCutter_mm, theComponent, new List<Point2D>());
                };

                execute.BeginInvoke(null,null);
            }
            catch (Exception ex)
            {
                UIHelper.ServiceExceptionMessage(this, ex, "Teach Uni cutter failed!");
            }
        }

        /// <summary>
        /// Done in a kind of synchrounos way.
        /// </summary>
        /// <param name="theComponent">Container that should be changed.</param>
        private void executeTeachTool(int theHolder, ToolShapeType theToolAngle, double theStartDistance_mm, MillingDepthComponent theComponent, List<Point2D> thePreviousResults)
        {
            // The component's vacuum state is saved here and restored in the finally block.
            // Teaching runs with it switched to On.
            ActivityState oldVacuumState = theComponent.VacuumStateAtTeaching;

            try
            {
                // Stops before touching the machine when an abort arrived between starting the
                // worker and this point.
                if (this.mIsAborted)
                {
                    this.mIsCurrentlyRunning = false;
                    return;
                }

                // Returns without teaching when no copper thickness was entered. The finally block
                // still restores the vacuum state and clears the running flag.
                if (mParameters.UsedCopperThickness_mm <= 0)
                {
                    ThreadSafeAccess.InvokeIfRequired(this.mDialog, new Action(delegate() { MessageBox.Show(this.mDialog, "Enter Copper thickness first!"); }));
                    return;
                }

                // The entered thickness is written into the material settings, so the milling that
                // follows uses the same value that is later recorded with the results.
                m_Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm = mParameters.UsedCopperThickness_mm;

                // Forgets the focus height of any earlier run, so the first marking autofocuses
                // around the camera's default focus height.
                this.mAutoFocusHeight = -1;
                this.mDialog.ClearLog();
                this.mDialog.AddToLog(string.Format("Starting teaching. Holder: {0} ToolAngle: {1}", theHolder, theToolAngle));
                this.mDialog.AddToLog(string.Format("The goals: Lower value for milling width: {0} Upper value for milling width: {1}", mParameters.MinWantedWidthForCurrentTool_mm, mParameters.MaxWantedWidthForCurrentTool_mm));
            
                theComponent.VacuumStateAtTeaching = ActivityState.On;

                // The history for this run is the caller's list: empty for the cutters, or the two
                // seeded points for the end mill.
                this.mPreviousResults = thePreviousResults;

                bool lineIsFoundCoarse;

                // First find an upper position -> means that the whole range should be covered with the given parameters.
                bool wasUpperPosFound = searchForUpperPos(theHolder, theToolAngle, theStartDistance_mm, out lineIsFoundCoarse);
                // Without an upper point there is nothing to confirm, so the run ends here. The
                // finally block still restores the vacuum state.
                if (wasUpperPosFound == false)
                {
                    this.mIsCurrentlyRunning = false;
                    return;
                }

                // Find a lower position, but at a position where slight changes of the position result in a huge change of the milling depth/milling width.
                // This section has been found to be only valid for steep angles.
                if (lineIsFoundCoarse == false)
                {
                    // The lower search runs only if the upper search did not already see a width
                    // in the second interval. It starts 10 mm beyond the taught upper distance.
                    if (searchForLowerPos(theHolder, theToolAngle, mParameters.DistanceAtUpperTeachedPosition_mm + 10) == false)
                    {
                        return;
                    }
                }

                if (wasUpperPosFound == true)
                {
                    // Shows both taught points so the operator can confirm them. Nothing is
                    // written into the component unless the answer is Yes.
                    string text = "Are the following values ok?" +
                                  string.Format("{0}{1}{0}{2}{0}{3}{0}{4}", Environment.NewLine,
                                                "Distance Upper Position: " + mParameters.DistanceAtUpperTeachedPosition_mm.ToString(),
                                                "Width At Upper Position in mm" + mParameters.WidthAtUpperPosition_mm.ToString(),
                                                "Distance Lower Position: " + mParameters.DistanceAtLowerPosition_mm.ToString(),
                                                "Width At Lower Position in mm" + mParameters.WidthAtLowerPosition_mm.ToString());

                    if (MessageBox.Show(mDialog, text, "Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Replacing the saved state with the current one means that, after a Yes,
                        // the finally block leaves VacuumStateAtTeaching at On. After a No or an
                        // error, the original state returns.
                        oldVacuumState = theComponent.VacuumStateAtTeaching;
                        
                        // The tool shape chooses which set of component fields receives the two
                        // points.
                        switch (theToolAngle)
                        {
						    case ToolShapeType.Tool90Deg:
						    {
                                theComponent.MillingWidthLowest_90deg_mm = mParameters.WidthAtLowerPosition_mm;
                                theComponent.MillingWidthUpper_90deg_mm = mParameters.WidthAtUpperPosition_mm;

                                theComponent.DistanceLowerCalibrationPoint_90deg_mm = mParameters.DistanceAtLowerPosition_mm;
                                theComponent.DistanceUpperCalibrationPoint_90deg_mm = mParameters.DistanceAtUpperTeachedPosition_mm;
							    break;
						    }

						    case ToolShapeType.Tool60Deg:
						    {
                                theComponent.MillingWidthLowest_60deg_mm = mParameters.WidthAtLowerPosition_mm;
                                theComponent.MillingWidthUpper_60deg_mm = mParameters.WidthAtUpperPosition_mm;

                                theComponent.DistanceLowerCalibrationPoint_60deg_mm = mParameters.DistanceAtLowerPosition_mm;
                                theComponent.DistanceUpperCalibrationPoint_60deg_mm = mParameters.DistanceAtUpperTeachedPosition_mm;
							    break;
						    }

						    case ToolShapeType.Tool180Deg:
						    case ToolShapeType.CylindricalTool:
						    {
                                // For the end mill and cylindrical shapes, the measured widths are
                                // stored as depths together with their distances.
                                theComponent.DepthLowerPoint_mm = mParameters.WidthAtLowerPosition_mm;
                                theComponent.DepthUpperPoint_mm = mParameters.WidthAtUpperPosition_mm;

                                theComponent.DistanceLowerPoint_Depth_mm = mParameters.DistanceAtLowerPosition_mm;
                                theComponent.DistanceUpperPoint_Depth_mm = mParameters.DistanceAtUpperTeachedPosition_mm;
							    break;
						    }

						    default:
						    {
							    // For any other shape nothing is stored, and the teaching copper
							    // thickness below is not updated either.
							    MessageBox.Show(mDialog, "Not implemented yet.");
							    return;
						    }
					    }
                        // Records the copper thickness the taught values belong to.
                        theComponent.TeachingCopperThickness_mm = mParameters.UsedCopperThickness_mm;
                    }
                }
            }
            catch (Exception ex)
            {
                UIHelper.ServiceExceptionMessage(this, ex, "Execute Teach Tool with parameters: Holder: {0}, Angle: {1}, StartDistance {2} failed.", theHolder, theToolAngle, theStartDistance_mm);
            }
            finally
            {
                // Runs on every exit, including the early returns, so the running flag is always
                // cleared when this method ends.
                theComponent.VacuumStateAtTeaching = oldVacuumState;
                this.mIsCurrentlyRunning = false;
            }
        }

		/// <summary>
        /// Corodinate the sequence to find/teach a lower valid position.
		/// </summary>
		private bool searchForLowerPos(int theHolder, ToolShapeType theToolAngle, double theStartDistance_mm)
        {
            double actualDistance_mm;
            double actualDepth_mm;
            bool hasFoundValueFor2ndInterval;
            double distance2ndInterval;
            double width2ndInterval;
            // The lower band is the top 20% of the wanted range, and the second interval is
            // switched off with -1. Example: min 0.2 and max 0.4 give the band 0.36 to 0.4.
            bool isOk = searchForPos(true, 
                                     theHolder, 
                                     theToolAngle, 
                                     theStartDistance_mm, 
                                     this.mParameters.MaxWantedWidthForCurrentTool_mm - 0.2 * (this.mParameters.MaxWantedWidthForCurrentTool_mm - this.mParameters.MinWantedWidthForCurrentTool_mm),
                                     this.mParameters.MaxWantedWidthForCurrentTool_mm,
                                     -1, 
                                     -1,
                                     out actualDistance_mm, 
                                     out actualDepth_mm, 
                                     out hasFoundValueFor2ndInterval, 
                                     out distance2ndInterval,
                                     out width2ndInterval);
            // The distance and width are accepted only when the search finished and both values
            // are non-negative; then they are stored as the lower position.
            if ((isOk == true) && (actualDistance_mm >= 0) && (actualDepth_mm >= 0))
            {
                mParameters.WidthAtLowerPosition_mm = actualDepth_mm;
                mParameters.DistanceAtLowerPosition_mm = actualDistance_mm;
                return true;
            }

            return false;
		}

		/// <summary>
		/// Iterates over tool distances until a measured width lies within the given min/max band.
		/// Along the way it also records the first width that falls into the optional second
		/// interval. It returns false on abort, on a stop, or on a pick-up or adjust failure, and
		/// in that case every out value stays at -1.
		/// </summary>
		private bool searchForPos(bool theDoMillLines, int theHolder, ToolShapeType theToolAngle, double theStartDistance_mm, double theMinWidthToReach, double theMaxWidthToReach, double theMinWidth2ndInterval, double theMaxWidth2ndInterval, out double theDistance, out double theWidth, out bool theHasFoundValueFor2ndInterval, out double theDistanceFor2ndInterval, out double theWidthFor2ndInterval)
        {            
            theDistance = -1;
            theWidth = -1;

            theHasFoundValueFor2ndInterval = false;
            theDistanceFor2ndInterval = -1;
            theWidthFor2ndInterval = -1;
            
            if (mIsAborted == true)
            {
                mIsCurrentlyRunning = false;
                return false;
            }

            bool isDone = false;

            double nextDistance_mm = theStartDistance_mm;

            double measuredWidth = 0;
            double lastDistanceStep_mm = 10;

            // Tries to predict a start distance for the middle of the band from the history. A
            // negative result keeps theStartDistance_mm.
            double extrapolatedValue = extrapolateFromPrevResults(((0.5 * (theMinWidthToReach + theMaxWidthToReach))));
            if (extrapolatedValue >= 0)
            {
                nextDistance_mm = extrapolatedValue;
                // The extrapolated start is kept 0.001 below the adjuster length whenever a length
                // above 0.001 is known.
                if (m_Pritalio.ToolController.MillingDepthAdjuster.AdjusterLength > 0.001)
                {
                    nextDistance_mm = Math.Min(nextDistance_mm, m_Pritalio.ToolController.MillingDepthAdjuster.AdjusterLength - 0.001);
                }
            }
        
            // Each pass picks up the tool, adjusts it, mills or marks, measures and chooses the
            // next distance. The loop also ends as soon as an abort or stop is seen.
            while (isDone == false)
            {
                if (mIsAborted == true)
                {
                    break;
                }

                if (mIsCurrentlyRunning == false)
                {
                    break;
                }

                // The tool is only put away and picked up again when needed (see pickUpTool). A
                // failure there has already shown a message and cleared the running flag, so the
                // loop simply exits.
                Result tempResult = pickUpTool(theHolder, theToolAngle, nextDistance_mm);
                if ((mIsAborted == false) && (mIsCurrentlyRunning == true) && (tempResult == Result.OK))
                {
                    // Sets the adjuster to the current trial distance before the line is milled.
                    tempResult = m_Pritalio.ToolController.MillingDepthAdjuster.AdjustAtDistance(nextDistance_mm, true);
                    if (tempResult != Result.OK)
                    {
                        MessageBox.Show(mDialog, "Error adjusting the tool");
                        mIsCurrentlyRunning = false;
                        break;
                    }

                    if ((mIsAborted == false) && (mIsCurrentlyRunning == true))
                    {
                        mDialog.AddToLog("Picked up tool at distance: " + nextDistance_mm.ToString());

                        bool isLineFound = false;
                        // The width and line-found flag come back through ref parameters, already
                        // corrected by any manual choice the operator made.
                        millAndGetResult(theDoMillLines, theToolAngle, ref measuredWidth, ref tempResult, ref isLineFound);

                        if ((mIsAborted == false) && (mIsCurrentlyRunning == true))
                        {
                            // Extrapolate it - even if this is the last step, since we still know we will stop soon after since this point is ok.
                            double extrapolatedNextStep = getNextStepDistance(theMinWidthToReach, theMaxWidthToReach, nextDistance_mm, ref measuredWidth, isLineFound);
                            // Only the first width inside the second interval is kept, and only
                            // when both of its limits are non-negative. searchForUpperPos uses it
                            // as the lower point.
                            if ((theMinWidth2ndInterval >= 0) && (theMaxWidth2ndInterval >= 0) && (measuredWidth <= theMaxWidth2ndInterval) && (measuredWidth >= theMinWidth2ndInterval) && (theHasFoundValueFor2ndInterval == false))
                            {
                                theHasFoundValueFor2ndInterval = true;
                                theWidthFor2ndInterval = measuredWidth;
                                theDistanceFor2ndInterval = nextDistance_mm;
                            }
                            // Either marks the search as done or moves nextDistance_mm.
                            // lastDistanceStep_mm starts at 10 and carries the step size between
                            // passes.
                            checkIfDone(theMinWidthToReach, theMaxWidthToReach, measuredWidth, isLineFound, extrapolatedNextStep, ref isDone, ref nextDistance_mm, ref lastDistanceStep_mm);
                        }
                    }
                }
                else
                {
                    break;
                }
            }

            // The distance that produced the accepted width is still in nextDistance_mm, because
            // checkIfDone does not move it once it reports done.
            if (isDone == true)
            {
                mDialog.AddToLog(String.Format("The following values are good: Distance {0}; Width {1}", nextDistance_mm, measuredWidth));
                theDistance = nextDistance_mm;
                theWidth = measuredWidth;
                return true;
            }

            return false;
        }


		/// <summary>
        /// Put it to done if the value is within the range and otherwise calculate a new distance.
		/// </summary>
		private void checkIfDone(double theMinWidthToReach, double theMaxWidthToReach, double aCurrentWidth, bool isLineFound, double anExtrapolatedNextStep, ref bool isPosFound, ref double aNextDistance_mm, ref double aLastDistanceStep)
        {
            // When no line was found or the width is too small, the distance grows. The
            // extrapolated distance is used if it is ahead of the current one and below the
            // adjuster length; otherwise the last step is repeated as a positive value.
            if ((isLineFound == false) || (aCurrentWidth < theMinWidthToReach))
            {
                if ((anExtrapolatedNextStep >= 0) && (anExtrapolatedNextStep < m_Pritalio.ToolController.MillingDepthAdjuster.AdjusterLength) && (anExtrapolatedNextStep > aNextDistance_mm))
                {
                    aLastDistanceStep = anExtrapolatedNextStep - aNextDistance_mm;
                    aNextDistance_mm = anExtrapolatedNextStep;
                }
                else
                {
                    if (aLastDistanceStep < 0)
                    {
                        aLastDistanceStep = (aLastDistanceStep * -1);
                    }
                    aNextDistance_mm = aNextDistance_mm + aLastDistanceStep;
                }
            }
            else if (aCurrentWidth > theMaxWidthToReach)
            {
                // When the width is too wide, the distance shrinks. Example with band 0.2 to 0.24
                // at 30 mm: an extrapolation of 26 is used, giving a step of -4. With no usable
                // extrapolation and a last step of 10, the step becomes -5 and the next distance
                // is 25.
                if ((anExtrapolatedNextStep >= 0) && (anExtrapolatedNextStep < m_Pritalio.ToolController.MillingDepthAdjuster.AdjusterLength) && (anExtrapolatedNextStep < aNextDistance_mm))
                {
                    aLastDistanceStep = anExtrapolatedNextStep - aNextDistance_mm;
                    aNextDistance_mm = anExtrapolatedNextStep;
                }
                else
                {
                    if (aLastDistanceStep > 0)
                    {
                        aLastDistanceStep = -0.5 * aLastDistanceStep; // start with half the step but other direction
                    }
                    aNextDistance_mm = aNextDistance_mm + aLastDistanceStep;
                }
            }
            else
            {
                // A width inside the band with a found line ends the search and leaves the
                // distance unchanged.
                isPosFound = true;
            }
        }

		/// <summary>
		/// Logs the measurement, records it in the history and returns the distance extrapolated
		/// for the middle of the band, or -1 when none can be found.
		/// </summary>
		private double getNextStepDistance(double theMinWidthToReach, double theMaxWidthToReach, double aNextDistance_mm, ref double aCurrentWidth, bool isLineFound)
        {
            double extrapolatedNextStep = -1;            
            if (isLineFound == true)
            {
                mDialog.AddToLog("Found a Line. Measured width: " + aCurrentWidth.ToString());
            }
            else
            {
                mDialog.AddToLog("No line was milled with the current parameters.");
                // A missing line is recorded as width 0. Points with zero width are skipped by the
                // fit-count check in extrapolateFromPrevResults.
                aCurrentWidth = 0;
            }
            
            // Removing the oldest point before adding keeps at most five entries, so older points
            // drop out of the extrapolation.
            if (mPreviousResults.Count > 4)
            {
                mPreviousResults.RemoveAt(0);
            }
            mPreviousResults.Add(new GALDELIO.Core.Utility.Point2D(aNextDistance_mm, aCurrentWidth));

            // 0.5 average of min/max value.
            extrapolatedNextStep = extrapolateFromPrevResults((0.5 * (theMaxWidthToReach + theMinWidthToReach)));
            return extrapolatedNextStep;
        }

        /// <summary>
        /// Runs one mill or mark attempt, then lets the operator accept it, correct it or repeat
        /// it. The loop repeats for MillAgain and MeasureAgain, and MeasureAgain skips the
        /// machining step on the next pass.
        /// </summary>
        private void millAndGetResult(bool theDoLine, ToolShapeType theToolAngle, ref double aCurrentWidth, ref Result aResult, ref bool isLineFound)
        {
            bool repeatMilling = true;
            bool onlyMeasure = false;
            while (repeatMilling == true)
            {
                if (theDoLine == true)
                {
                    if (onlyMeasure == false)
                    {
                        if (theToolAngle == ToolShapeType.CylindricalTool)
                        {
                            // Mills 10 mm lines in X at Y offsets stepping by 0.8 of the end mill
                            // diameter from -1 up to 1. Example: diameter 1.0 gives the offsets
                            // -1, -0.2 and 0.6. No width is measured here.
                            for (double Height_mm = -1; Height_mm <= 1; Height_mm = Height_mm + 0.8*mParameters.EndMillTool_Diameter_mm)
                            {
                                Point2D start = mParameters.PositionOfNextLine_mm + new Point2D(0, Height_mm) + new Point2D(5, 0);
                                Point2D end = mParameters.PositionOfNextLine_mm + new Point2D(0, Height_mm) - new Point2D(5, 0);

                                aResult = this.m_Pritalio.Milling.MillLine(start, end);
                            }
                            // After the cylindrical lines the spindle is switched off and the
                            // machine moves to its pause position. The prompt below is always
                            // shown for this shape.
                            this.m_Pritalio.SpindleMotor.SwitchOff(false);
                            this.m_Pritalio.Movement.MoveToPause();
                        }
                        else
                        {
                            // Mills the line at the next line position and measures its width. A
                            // known focus height is passed on, and -1 means there is none.
                            aResult = this.m_Pritalio.Milling.MillLineAndMeasureWidth(mParameters.PositionOfNextLine_mm, false, this.mAutoFocusHeight, out isLineFound, out aCurrentWidth);
                        }
                    }
                    else
                    {
                        // A measure-only pass measures the channel without milling, and a failed
                        // measurement counts as no line.
                        aResult = this.m_Pritalio.Camera.MeasureChannelWidth(out aCurrentWidth);
                        if (aResult != Result.OK)
                        {
                            isLineFound = false;
                        }
                    }
                }
                else
                {
                    if (onlyMeasure == false)
                    {
                        // In marking mode a hole is drilled and the residual circle is measured
                        // (see markAndMeasure).
                        aResult = markAndMeasure(mParameters.PositionOfNextLine_mm, this.mAutoFocusHeight, out isLineFound, out aCurrentWidth);
                    }
                    else
                    {
                        aResult = measureMarking(out isLineFound, out aCurrentWidth);
                        if (aResult != Result.OK)
                        {
                            isLineFound = false;
                        }
                    }

                    // Converts the marking diameter into a width value. Example: diameter 1.0 and
                    // residual 0.5 give a threshold of 0.95; a reading at or above it becomes
                    // 0.001, and a missing mark becomes the full diameter 1.0.
                    if (aCurrentWidth >= ((0.9 * mParameters.EndMillTool_Diameter_mm) + (0.1 * mParameters.EndMill_ResidualCircleDiameter_mm)))
                    {
                        aCurrentWidth = 0.001;
                    }
                    else if (isLineFound == false)
                    {
                        aCurrentWidth = mParameters.EndMillTool_Diameter_mm;
                    }
                }

                // The current Z position becomes the focus height for the next measurement.
                this.mAutoFocusHeight = m_Pritalio.ZAxis.ExpectedZPosition_mm;

                // The line position is advanced after every pass, including measure-only passes,
                // so the next machining goes to fresh material.
                updateNextPosition();
                
                MillingDepthAdjustmentTeachingResult result = null;

                // The operator is always asked when no line was found, the machining failed, or
                // the tool is cylindrical. The prompt is then shown without a width, as a no-line
                // case.
                if ((isLineFound == false) || (aResult != Result.OK) || (theToolAngle == ToolShapeType.CylindricalTool))
                {
                    askForResultDelegate asking = new askForResultDelegate(askForResult);
                    // The prompt runs on another thread while this loop keeps processing messages
                    // every 250 ms until it returns.
                    IAsyncResult waiter = asking.BeginInvoke(false, -1, null, null);
                    while (waiter.IsCompleted == false)
                    {
                        Application.DoEvents();
						Thread.Sleep(250);
                    }

                    result = asking.EndInvoke(waiter);
                }
                else if (this.mParameters.AskForConfirmations == true)
                {
                    // With confirmations enabled, a found line and its width are shown for
                    // approval as well.
                    askForResultDelegate asking = new askForResultDelegate(askForResult);
                    IAsyncResult waiter = asking.BeginInvoke(isLineFound, aCurrentWidth, null, null);
                    while (waiter.IsCompleted == false)
                    {
                        Application.DoEvents();
						Thread.Sleep(250);
                    }

                    result = asking.EndInvoke(waiter);
                }
                else
                {
                    // Without confirmations, a found line is accepted as measured and the loop
                    // ends.
                    repeatMilling = false;
                }

                if (result != null)
                {
                    switch (result.SelectedOperation)
                    {
                        // Stops the whole search: both the running and abort flags make
                        // searchForPos leave its loop.
                        case MillingDepthAdjustmentTeachingResult.SelectedOption.AbortExecution:
                            {
                                this.mIsCurrentlyRunning = false;
                                repeatMilling = false;
                                onlyMeasure = false;
                                mIsAborted = true;
                                break;
                            }

                        // The operator says nothing was milled, so this pass is recorded as having
                        // no line and the search continues.
                        case MillingDepthAdjustmentTeachingResult.SelectedOption.NoLineMilledAtAll:
                            {
                                isLineFound = false;
                                repeatMilling = false;
                                onlyMeasure = false;
                                break;
                            }

                        case MillingDepthAdjustmentTeachingResult.SelectedOption.Accept:
                            {
                                repeatMilling = false;
                                onlyMeasure = false;
                                break;
                            }

                        // Machines again at the next line position, because updateNextPosition has
                        // already moved it.
                        case MillingDepthAdjustmentTeachingResult.SelectedOption.MillAgain:
                            {
                                isLineFound = false;
                                repeatMilling = true;
                                onlyMeasure = false;
                                break;
                            }

                        // Repeats the loop measuring only, without machining again.
                        case MillingDepthAdjustmentTeachingResult.SelectedOption.MeasureAgain:
                            {
                                repeatMilling = true;
                                onlyMeasure = true;
                                break;
                            }

                        case MillingDepthAdjustmentTeachingResult.SelectedOption.ManualValue:
                            {
                                repeatMilling = false;
                                onlyMeasure = false;

                                // A positive manual value is taken as a found line of that width.
                                // Zero or less is recorded as no line.
                                if (result.ManualEnteredValue_mm > 0)
                                {
                                    aCurrentWidth = result.ManualEnteredValue_mm;
                                    isLineFound = true;
                                }
                                else
                                {
                                    aCurrentWidth = 0;
                                    isLineFound = false;
                                }
                                break;
                            }

                        // Any other option, including an unset choice from a prompt closed without
                        // selection, stops the run with a message.
                        default:
                            {
                                MessageBox.Show(mDialog, "Aborting! Unknown Dialog result: " + result.SelectedOperation);
                                this.mIsCurrentlyRunning = false;
                                repeatMilling = false;
                                onlyMeasure =  false;
                                break;
                            }
                    }

                    // The result dialog is disposed here once its choice has been read.
                    if(result.IsDisposed == false)
                    {
                        result.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Measures the drilled mark as a circular fiducial with the camera. Width -1 means nothing
        /// was found.
        /// </summary>
        private Result measureMarking(out bool isLineFound, out double aCurrentWidth)
        {
            try
            {                
                // The expected circle diameter is the end mill's residual circle. The minimum
                // diameter and quality limits are set here before every search.
                m_Pritalio.Camera.FiducialSearchConfig.FiducialCircleDiameter = mParameters.EndMill_ResidualCircleDiameter_mm;
                m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = 0.1;
                m_Pritalio.Camera.FiducialSearchConfig.MinFiducialQuality_Percent = 0.5;

                FiducialSearchResult worstFiducHit;
                Result aFindTestResult = m_Pritalio.Camera.FindBestFiducial(out isLineFound, out worstFiducHit);
                if (aFindTestResult != Result.OK)
                {
                    aCurrentWidth = -1;
                    return aFindTestResult;
                }

                // A successful search without a hit is not an error: the result is OK with width
                // -1.
                if ((worstFiducHit == null) || (isLineFound == false))
                {
                    aCurrentWidth = -1;
                    return Result.OK;
                }

                // The diameter of the hit returned as worstFiducHit is used as the width.
                aCurrentWidth = worstFiducHit.Diameter_mm;
                return Result.OK;
            }
            catch (Exception ex)
            {
                // Exceptions are reported and turned into LineWidthMeasureFailed with no line.
                UIHelper.ServiceExceptionMessage(this, ex, "Error teaching end mill.");
                isLineFound = false;
                aCurrentWidth = -1;
                return Result.LineWidthMeasureFailed;
            }
        }

        /// <summary>
        /// Drills at the point, then measures the mark with the camera at the same point. Every
        /// failing stage returns its result immediately, and width -1 stays set as the output.
        /// </summary>
        private Result markAndMeasure(Point2D thePoint2D, double theAutoFocusHeight, out bool isLineFound, out double theCurrentWidth)
        {
            isLineFound = false;
            theCurrentWidth = -1;
            Result aResult = this.m_Pritalio.Drilling.Drill(thePoint2D);
            if (aResult != Result.OK)
            {
                return aResult;
            }

            // The spindle is switched off before the camera moves over the drilled point.
            this.m_Pritalio.SpindleMotor.SwitchOff(true, true);

            ProcessingMode oldProcessingMode = this.m_Pritalio.ProcessingMode;
            // The camera moves and autofocus run in synchronous processing mode. The previous mode
            // is restored in the finally block even when a stage fails; a drill failure returns
            // before the mode is changed.
            m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;

            try
            {
                aResult = this.m_Pritalio.ZAxis.MoveAbsZ(0);
                if (aResult != Result.OK)
                {
                    return aResult;
                }

                aResult = this.m_Pritalio.Camera.MoveCameraToPosition(thePoint2D);
                if (aResult != Result.OK)
                {
                    return aResult;
                }

                // Without a stored focus height, autofocus searches around the camera's default
                // focus height; otherwise it searches around the stored height.
                if (theAutoFocusHeight < 0)
                {
                    aResult = this.m_Pritalio.Camera.AutoFocusAroundFocusHeight();
                }
                else
                {
                    aResult = this.m_Pritalio.Camera.AutoFocusAround(theAutoFocusHeight);
                }

                if (aResult != Result.OK)
                {
                    return aResult;
                }

                aResult = this.measureMarking(out isLineFound, out theCurrentWidth);
            }
            finally
            {
                m_Pritalio.ProcessingMode = oldProcessingMode;
            }

            return aResult;
        }

		/// <summary>
		/// Makes sure the wanted holder is active with matching dummy tool parameters. It returns
		/// the failing result after showing a message and clearing the running flag.
		/// </summary>
		private Result pickUpTool(int theHolder, ToolShapeType theToolAngle, double aNextDistance_mm)
        {
            Result aResult = Result.OK;
            // The tool is changed when another holder is active, or when the new distance is
            // greater than the last adjusted distance. A shorter or equal distance reuses the tool
            // already in place.
            if ((theHolder != m_Pritalio.ToolController.ActiveToolId) || (aNextDistance_mm > m_Pritalio.ToolController.LastUsedDistanceForMillingDepthAdjustment_mm))
            {
                aResult = m_Pritalio.ToolController.RemoveTool();

                if (aResult != Result.OK)
                {
                    MessageBox.Show(mDialog, "Error laying down the tool");
                    this.mIsCurrentlyRunning = false;
                    return aResult;
                }

                // The holder is picked up with the tool type that belongs to the shape for
                // adjuster teaching.
                aResult = m_Pritalio.ToolController.ExchangeTool(theHolder, theToolAngle.ToolTypeForAdjusterTeaching());

                if (aResult != Result.OK)
                {
                    MessageBox.Show(mDialog, "Error picking up the tool");
                    this.mIsCurrentlyRunning = false;
                    return aResult;
                }

                // Replaces the loaded tool definition with a dummy for the shape and syncs it, so
                // milling uses known tool parameters.
                aResult = loadDummyToolParameters(theToolAngle);

                if (aResult != Result.OK)
                {
                    MessageBox.Show(mDialog, "Error syncing tool parameters");
                    this.mIsCurrentlyRunning = false;
                    return aResult;
                }
            }
            
            return aResult;
        }

		/// <summary>
		/// Shows a MillingDepthAdjustmentTeachingResult dialog and waits until the operator
		/// chooses. It returns the dialog so the caller can read the choice, or null when creation
		/// failed or an exception occurred.
		/// </summary>
		private MillingDepthAdjustmentTeachingResult askForResult(bool isLineFound, double theMeasuredWidth_mm)
        {
            // When called on the dialog's thread, the call re-dispatches itself through
            // BeginInvoke and keeps processing messages until the result is there.
            if (mDialog.InvokeRequired == false)
            {
                try
                {
                    askForResultDelegate del = new askForResultDelegate(askForResult);
                    IAsyncResult res = del.BeginInvoke(isLineFound, theMeasuredWidth_mm, null, null);
                    while (res.IsCompleted == false)
                    {
                        Application.DoEvents();
                        Thread.Sleep(250);
                    }

                    MillingDepthAdjustmentTeachingResult theResult = del.EndInvoke(res);

                    return theResult;
                }
                catch (Exception ex)
                {
                    UIHelper.ServiceExceptionMessage(this, ex, " Failed!");
                    return null;
                }
            }

            try
            {
                string text;
                // The width is mentioned only for a found line with a non-negative width. The same
                // condition tells CreateDialog whether a measured value is on offer.
                if ((theMeasuredWidth_mm >= 0) && (isLineFound == true))
                {
                    text = "The line was found. Measured width " + theMeasuredWidth_mm.ToString();
                }
                else
                {
                    text = "There was no line found or the current tool is cylinrical.";
                }
                text = text + String.Format(".{0} Please choose what to do.", Environment.NewLine);

                MillingDepthAdjustmentTeachingResult theResult = MillingDepthAdjustmentTeachingResult.CreateDialog(this.mDialog, ((theMeasuredWidth_mm >= 0) && (isLineFound == true)), text);
                if (theResult == null)
                {
                    return null;
                }

                ThreadSafeAccess.ParameterlessVoidFunctionDelegate showDelegate = theResult.Show;
                // Show and Activate are run on the teaching dialog's thread through Invoke,
                // because this code runs on a worker thread.
                this.mDialog.Invoke(showDelegate);
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate activateDelegate = theResult.Activate;
                this.mDialog.Invoke(activateDelegate);

                int counter = 0;
                // Polls every 250 ms until a choice is made, or the dialog is disposed or closed.
                // In the last two cases the returned selection is still Unset.
                while ((theResult.SelectedOperation == MillingDepthAdjustmentTeachingResult.SelectedOption.Unset) && (theResult.IsDisposed == false) && (theResult.HasBeenClosed == false))
                {
                    counter++;
                    if (counter >= 20)
                    {
                        counter = 0;
                    }                    

                    // A hidden but undisposed prompt is shown and activated again, so the operator
                    // can still answer.
                    if((theResult.Visible == false) && (theResult.IsDisposed == false))
                    {
                        ThreadSafeAccess.ParameterlessVoidFunctionDelegate showDelegate1 = theResult.Show;
                        this.mDialog.Invoke(showDelegate1);

                        ThreadSafeAccess.ParameterlessVoidFunctionDelegate activateDelegate1 = theResult.Activate;
                        this.mDialog.Invoke(activateDelegate1);
                    }

                    Application.DoEvents();
				    Thread.Sleep(250);
                }

                return theResult;
            }
            catch (Exception ex)
            {
                UIHelper.ServiceExceptionMessage(this, ex, " Failed!");
                return null;
            }
		}

        /// <summary>
        /// Maps the tool shape to a dummy tool and installs it as the loaded tool. CylindricalTool
        /// and any other shape give ToolDefinitionNotLoaded.
        /// </summary>
        private Result loadDummyToolParameters(ToolShapeType theToolAngle)
        {
            DummyTools.DummyToolTypes toolType;

            switch (theToolAngle)
            {
                case ToolShapeType.Tool180Deg: { toolType = DummyTools.DummyToolTypes.EndMill1_0; break; }
                case ToolShapeType.Tool90Deg: { toolType = DummyTools.DummyToolTypes.UniCutter0_2; break; }
                case ToolShapeType.Tool60Deg: { toolType = DummyTools.DummyToolTypes.MicroCutter; break; }
                default: { return Result.ToolDefinitionNotLoaded; }
            }

            if (toolType != DummyTools.DummyToolTypes.Unknown)
            {
                DummyTools tmpTools = new DummyTools(toolType, this.m_Pritalio);
                m_Pritalio.ToolController.CurrentlyLoadedTool = tmpTools;
                return m_Pritalio.ToolController.SyncToolParameters();
            }

            return Result.ToolDefinitionNotLoaded;
        }

        /// <summary>
        /// Try to extrapolate a value before really milling.
        /// </summary>
        private double extrapolateFromPrevResults(double theValueToReach)
        {
            // Returns a distance expected to give theValueToReach, or -1 when no prediction is
            // possible, for example with an empty history.
            if ((mPreviousResults == null) || (mPreviousResults.Count == 0))
            {
                return -1;
            }

            double result = -1;

            List<Point2D> workResults = new List<Point2D>();
            foreach (Point2D aPoint in mPreviousResults)
            {
                // Only points with a positive width count, so no-line entries stored as 0 do not
                // decide which branch runs.
                if (aPoint.Y > 0)
                {
                    Point2D aCopy = new Point2D();
                    aPoint.CopyValuesTo(ref aCopy);
                    workResults.Add(aCopy);
                }
            }

            // A line fit is tried only when at least two points with positive width exist. Slopes
            // with a magnitude of 0.001 or less are treated as flat and give no result.
            if (workResults.Count >= 2)
            {
                // Get the slope of the line and try to calculate the position.
                double slope;
                double intercept;
                bool isOk = PritalioUtility.GetBestFitLine(mPreviousResults, out slope, out intercept);
                if ((isOk == true) && (Math.Abs(slope) > 0.001))
                {
                    // For width = slope * distance + intercept, the wanted distance is (target -
                    // intercept) / slope. Example: slope 0.02, intercept -0.1 and target 0.22 give
                    // 16.
                    double x = (theValueToReach - intercept) / slope;
                    result = x;
                }
            }
            else if (workResults.Count == 1)
            {
                // Can only move a bit away from the first point to see if there is any change.
                if (theValueToReach >= workResults[0].Y)
                {
                    // With one usable point the prediction steps 5 mm towards the target. Example:
                    // point (20, 0.1) with target 0.22 gives 25, and a target below 0.1 gives 15.
                    result = workResults[0].X + 5;
                }
                else
                {
                    result = workResults[0].X - 5;
                }
            }

            // The procedure in this dialog can probably create hat milling
            // This function helps to really find the value that should be reached, but to be shorten if
            // too much material has been taken off.
            foreach (Point2D aPoint in mPreviousResults)
            {
                // For any stored point at a distance of 0 or less, a prediction at or below that
                // distance is moved up. Otherwise it is left unchanged.
                if (aPoint.X <= 0)
                {
                    if (result <= aPoint.X)
                    {
                        // 9999 marks that no positive-width point reached the target. In that case
                        // the result is raised to at least 5 mm above the stored distance.
                        double next = 9999;
                        foreach (Point2D aBetter in workResults)
                        {
                            if (aBetter.Y >= theValueToReach)
                            {
                                next = Math.Min(next, aBetter.X);
                            }
                        }

                        if (next >= 9998)
                        {
                            result = Math.Max(result, aPoint.X + 5);
                        }
                        else
                        {
                            // Otherwise the midpoint is used. Example: a stored point at -2 and
                            // the smallest reaching distance 8 give 3.
                            result = 0.5 * (aPoint.X + next);
                        }
                    }
                }
            }
            return result;
        }

		/// <summary>
		/// Moves the next test line one line spacing in Y, or starts a new column 10 mm further in
		/// X at Y 30 when the shifted point would leave the working area.
		/// </summary>
		private void updateNextPosition()
        {
			Point2D cameraoffset = new Point2D(0, 0);
			if (m_Pritalio.PritalioSettings.CameraOffset_mm != null)
			{
                cameraoffset = m_Pritalio.PritalioSettings.CameraOffset_mm;
			}

            // The check subtracts the camera offset, so the point checked for the working area is
            // the camera-adjusted one. A missing offset counts as (0, 0). Example: line at (50,
            // 100) with spacing 2 checks (50, 102) minus the offset.
            Point2D nextPos = mParameters.PositionOfNextLine_mm + new Point2D(0, mParameters.DistanceBetweenLines_mm) - cameraoffset;
            if (m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(nextPos) == true)
            {
                mParameters.PositionOfNextLine_mm = mParameters.PositionOfNextLine_mm + new Point2D(0, mParameters.DistanceBetweenLines_mm);
            }
            else
            {
                mParameters.PositionOfNextLine_mm = new Point2D(mParameters.PositionOfNextLine_mm.X + 10, 30);
            }
		}

		/// <summary>
		/// Searches for the upper point in the bottom 20% of the wanted range and watches the top
		/// 20% as a second interval. A width seen there is returned as the lower point, so the
		/// separate lower search is skipped.
		/// </summary>
		private bool searchForUpperPos(int theHolder, ToolShapeType theToolAngle, double theStartDistance_mm, out bool aHasLowerPosFound)
        {
            double actualDistance_mm;
            double actualDepth_mm;
            bool lineIsFoundCoarse;

            aHasLowerPosFound = false;
            double distance2ndInterval;
            double width2ndInterval;
            // Example: min 0.2 and max 0.4 give the target band 0.2 to 0.24 and the second
            // interval 0.36 to 0.4. Extrapolation aims at the band middle, 0.22.
            bool isOk = searchForPos(true, 
                                     theHolder, 
                                     theToolAngle, 
                                     theStartDistance_mm, 
                                     this.mParameters.MinWantedWidthForCurrentTool_mm,
                                     this.mParameters.MinWantedWidthForCurrentTool_mm + 0.2 * (this.mParameters.MaxWantedWidthForCurrentTool_mm - this.mParameters.MinWantedWidthForCurrentTool_mm),
                                     this.mParameters.MaxWantedWidthForCurrentTool_mm - 0.2 * (this.mParameters.MaxWantedWidthForCurrentTool_mm - this.mParameters.MinWantedWidthForCurrentTool_mm), 
                                     this.mParameters.MaxWantedWidthForCurrentTool_mm,
                                     out actualDistance_mm, 
                                     out actualDepth_mm, 
                                     out lineIsFoundCoarse,
                                     out distance2ndInterval,
                                     out width2ndInterval);
            if ((isOk == true) && (actualDistance_mm >= 0) && (actualDepth_mm >= 0))
            {
                mParameters.WidthAtUpperPosition_mm = actualDepth_mm;
                mParameters.DistanceAtUpperTeachedPosition_mm = actualDistance_mm;

                // The lower point is taken from the second interval only when both of its values
                // are non-negative. aHasLowerPosFound then tells executeTeachTool to skip
                // searchForLowerPos.
                if ((lineIsFoundCoarse == true) && (distance2ndInterval >= 0) && (width2ndInterval >= 0))
                {
                    mParameters.WidthAtLowerPosition_mm = width2ndInterval;
                    mParameters.DistanceAtLowerPosition_mm = distance2ndInterval;
                    aHasLowerPosFound = true;
                }

                return true;
            }

            return false;
		}

		/// <summary>
		/// Pushes the parameters and the controller mode into the dialog when one exists and has
		/// not been disposed.
		/// </summary>
		private void updateView()
        {
            if ((mDialog != null) && (mDialog.IsDisposed == false))
			{
                mDialog.AdjusterTeachingParameters = mParameters;
                mDialog.SetControllerMode(this.m_Mode);
			}
        }

        /// <summary>
        /// Rates the step when the dialog closes. It succeeds only if the component reports the
        /// ramp, 60 degree and 90 degree definitions all as well defined; a missing S63 adjuster or
        /// component counts as failed.
        /// </summary>
        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            MillingDepthComponent theTeachingComponent = null;
            if ((m_Pritalio != null) && (m_Pritalio.ToolController != null))
            {
                MillingDepthAdjusterS63 tmpMillAdjuster = m_Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjusterS63;
                if (tmpMillAdjuster != null)
                {
                    theTeachingComponent = tmpMillAdjuster.MillingDepthComponent;
                }
            }

			if(theTeachingComponent != null)
			{
				if((theTeachingComponent.IsRampWellDefined == true) && (theTeachingComponent.Is60DegWellDefined == true) && (theTeachingComponent.Is90DegWellDefined == true))
				{
					this.m_LastExecutionResult = ExecutionResult.Succeeded;
				}
				else
				{
					this.m_LastExecutionResult = ExecutionResult.Failed;
				}
			}
			else
			{
				this.m_LastExecutionResult = ExecutionResult.Failed;
			}

			// Reports completion to whoever drives the set-up steps, on every close whatever the
			// outcome.
			fireStepDone();
        }

		/// <summary>
		/// The dialog the base class shows for this step. It may be null before the first create.
		/// </summary>
		protected override Form StepDialog
		{
			get { return mDialog; }
		}

		/// <summary>
		/// Prepares the dialog before it is shown and reuses an undisposed one.
		/// </summary>
		protected override void executePreShowSteps()
		{
			// Create the dialog if not yet done or if it has been disposed.
            if ((mDialog == null) || (mDialog.IsDisposed == true))
            {
                mDialog = new AutomatedMillingDepthAdjusterTeaching();
                mDialog.OperationCalled += new EventHandler<AdjusterTeachingStepsEventArgs>(Dialog_OperationCalled);
                mDialog.FormClosed += new FormClosedEventHandler(Dialog_FormClosed);

				// The last execution result is reset to Unknown only when a new dialog is created.
				this.m_LastExecutionResult = ExecutionResult.Unknown;
            }

            updateView();
		}
    }

}
