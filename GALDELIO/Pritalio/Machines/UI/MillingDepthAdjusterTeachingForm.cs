/*
 * Runs a dialog that teaches the milling depth adjuster for the chosen tool angle. The adjuster is
 * driven to an upper and then a lower distance on its ramp, the user enters the milling widths
 * measured at those distances, and on OK the two distance/width pairs are written into the
 * settings block given to the constructor. Three property grids show the input parameters, the
 * measured values and a hidden pattern, and the buttons advance a step counter in m_CurrentStep: 0
 * is not started, 1 is at the upper position and 2 is at the lower position. makefirstStep and
 * makeSecondStep run the same sequence: refresh the view, check the tool id and angle, clamp the
 * distance, remove the tool, exchange it for the teaching tool type, then move the adjuster.
 * Stored values are read from the settings block when the angle changes and are written back only
 * in buttonOK_Click after validateInput passes, so Cancel leaves the block unwritten by this form.
 */
namespace GALDELIO.Pritalio.Machines.UI
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
    using GALDELIO.Pritalio.Machines.Common;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using System;
    using System.Windows.Forms;
    using GALDELIO.Pritalio.Machines.Properties;

    /// <summary>
    /// Teaching of the milling depth adjuster
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MillingDepthAdjusterTeachingForm: GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
    {
        #region CTor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theController">ToolController whose properties are used for fitting</param>
        /// <param name="theAdjustBlock">PritalioSettings_AdjusterRamp whose properties are set after fitting</param>
        public MillingDepthAdjusterTeachingForm(ToolController theController, SettingsManagement.PritalioSettings_AdjusterRamp theAdjustBlock)
        {
            // InitializeComponent has to run first, because the property grids and buttons used
            // below are created there.
            InitializeComponent();
            m_Controller = theController;
            m_AdjustBlock = theAdjustBlock;
            // At step 0, pressing Start performs the move to the upper teaching position.
            m_CurrentStep = 0; // do first step

            // The pattern is created and set to manual milling mode, but its grid is hidden right
            // after, so the user cannot edit it in this dialog.
            m_Pattern = new MillingWidthTeachingPattern();
            m_Pattern.updateAttributes();
            m_Pattern.MillingMode = MillingModeTeaching.Manual;
            propertyGridPattern.SelectedObject = m_Pattern;
            propertyGridPattern.Visible = false;
            // Both widths start at -1.0, which fails the "greater than zero" check in
            // validateInput. OK is therefore refused until the user enters real widths or
            // readCurrentValues loads stored ones.
            m_MeasuredValues = new MillingWidthAdjustTeachingMeasuredValues(-1.0, -1.0);
            m_InputParameters = new MillingWidthTeachingInputParameters();
            // The input parameters start from the controller's current tool angle, loaded tool
            // type and active tool id.
            m_InputParameters.AngleOfMeasuringTool = m_Controller.CurrentToolAngle;
            m_InputParameters.CurrentlyLoadedToolType = m_Controller.Pritalio.Pen.CurrentToolType;
            m_InputParameters.ToolId = m_Controller.ActiveToolId;
            // An undefined angle has no matching set of stored values, so the distances and widths
            // keep their defaults.
            if (m_InputParameters.AngleOfMeasuringTool != ToolShapeType.Undefined)
                readCurrentValues();

            propertyGridInputParameters.SelectedObject = m_InputParameters;
            // Only edits made in the input grid can reload stored values; edits in the
            // measured-values grid do not trigger this handler.
            propertyGridInputParameters.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGridInputParameters_PropertyValueChanged);

            propertyGridMeasuredValues.SelectedObject = m_MeasuredValues;
        }



        #endregion

        #region  EventHandler:  

        private void propertyGridInputParameters_PropertyValueChanged(object theSender, PropertyValueChangedEventArgs theEventArgs)
        {
            // The property is matched by its name. Changing the angle reloads the stored distances
            // and widths for the new angle, which overwrites whatever the user had typed into
            // those four fields.
            if (theEventArgs.ChangedItem.PropertyDescriptor.Name.Contains("AngleOfMeasuringTool"))
            {
                readCurrentValues();
                updateView();
            }
        }

        /// <summary>
        /// Read the current values from the AdjusterBlock
        /// </summary>
        private void readCurrentValues()
        {
            // Angle60 and Angle90 each have their own calibration pair, and Angle180 uses the
            // depth pair. For any other value the method returns without touching the fields, so
            // they keep their previous contents.
            switch (m_InputParameters.AngleOfMeasuringTool)
            {
                case ToolShapeType.Angle60:
                    m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm = m_AdjustBlock.DistanceLowerCalibrationPoint_60deg_mm;
                    m_MeasuredValues.MillingWidthAtLowerPosition_mm = m_AdjustBlock.MillingWidthLowest_60deg_mm;
                    m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm = m_AdjustBlock.DistanceUpperCalibrationPoint_60deg_mm;
                    m_MeasuredValues.MillingWidthAtUpperPosition_mm = m_AdjustBlock.MillingWidthUpper_60deg_mm;
                    break;
                case ToolShapeType.Angle90:
                    m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm = m_AdjustBlock.DistanceLowerCalibrationPoint_90deg_mm;
                    m_MeasuredValues.MillingWidthAtLowerPosition_mm = m_AdjustBlock.MillingWidthLowest_90deg_mm;
                    m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm = m_AdjustBlock.DistanceUpperCalibrationPoint_90deg_mm;
                    m_MeasuredValues.MillingWidthAtUpperPosition_mm = m_AdjustBlock.MillingWidthUpper_90deg_mm;
                    break;
                case ToolShapeType.Angle180:
                    m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm = m_AdjustBlock.DistanceLowerPoint_Depth_mm;
                    m_MeasuredValues.MillingWidthAtLowerPosition_mm = m_AdjustBlock.DepthLowerPoint_mm;
                    m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm = m_AdjustBlock.DistanceUpperPoint_Depth_mm;
                    m_MeasuredValues.MillingWidthAtUpperPosition_mm = m_AdjustBlock.DepthUpperPoint_mm;
                    break;
                default:
                    return;
            }
        }


        /// <summary>
        /// Update the shown values
        /// </summary>
        private void updateView()
        {
            // Tool type, tool id and ramp length are re-read on every call, because a teaching
            // step may have exchanged the tool in the meantime.
            m_InputParameters.CurrentlyLoadedToolType = m_Controller.Pritalio.Pen.CurrentToolType;
            m_InputParameters.ToolId = m_Controller.ActiveToolId;
            m_InputParameters.LengthOfAdjusterRamp_mm = m_AdjustBlock.LengthOfAdjustingRamp;
            // Reassigning SelectedObject is how this form makes each grid show values that were
            // changed in code.
            propertyGridInputParameters.SelectedObject = m_InputParameters;
            propertyGridMeasuredValues.SelectedObject = m_MeasuredValues;
            propertyGridPattern.SelectedObject = m_Pattern;
        }


        /// <summary>
        /// Completion of the calibration
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theEventArgs"></param>
        private void buttonOK_Click(object theSender, EventArgs theEventArgs)
        {
            // These locals start at 0.0 and are filled through the ref parameters of
            // validateInput.
            double angle_deg = 0.0;
            double millingWidthHigh = 0.0;
            double millingWidthLow = 0.0;
            double usedDistanceAtHigh = 0.0;
            double usedDistanceAtLow = 0.0;
            if (!validateInput(ref angle_deg, ref millingWidthHigh, ref millingWidthLow, ref usedDistanceAtHigh, ref usedDistanceAtLow))
            {
                // Every rejection by validateInput shows this same status text, including an
                // undefined angle or a caught exception.
                textBoxStatus.Text = MillingDepthAdjusterResources.ErrorStatus_MismatchBetweenDistanceAndWidth;
                return;
            }

            // Writing back the input and everything
            if (Math.Abs(angle_deg - 0.0) < 1.0)
            {
                m_AdjustBlock.DistanceUpperPoint_Depth_mm = usedDistanceAtHigh;
                m_AdjustBlock.DepthUpperPoint_mm = millingWidthHigh;
                m_AdjustBlock.DistanceLowerPoint_Depth_mm = usedDistanceAtLow;
                m_AdjustBlock.DepthLowerPoint_mm = millingWidthLow;
            }
            else if (Math.Abs(angle_deg - 60.0) < 1.0)
            {
                m_AdjustBlock.DistanceUpperCalibrationPoint_60deg_mm = usedDistanceAtHigh;
                m_AdjustBlock.MillingWidthUpper_60deg_mm = millingWidthHigh;
                m_AdjustBlock.DistanceLowerCalibrationPoint_60deg_mm = usedDistanceAtLow;
                m_AdjustBlock.MillingWidthLowest_60deg_mm = millingWidthLow;
            }
            else if (Math.Abs(angle_deg - 90.0) < 1.0)
            {
                m_AdjustBlock.DistanceUpperCalibrationPoint_90deg_mm = usedDistanceAtHigh;
                m_AdjustBlock.MillingWidthUpper_90deg_mm = millingWidthHigh;
                m_AdjustBlock.DistanceLowerCalibrationPoint_90deg_mm = usedDistanceAtLow;
                m_AdjustBlock.MillingWidthLowest_90deg_mm = millingWidthLow;
            }
            else if (Math.Abs(angle_deg - 180.0) < 1.0)
            {
                m_AdjustBlock.DepthUpperPoint_mm = millingWidthHigh;
                m_AdjustBlock.DistanceUpperPoint_Depth_mm = usedDistanceAtHigh;
                m_AdjustBlock.DepthLowerPoint_mm = millingWidthLow;
                m_AdjustBlock.DistanceLowerPoint_Depth_mm = usedDistanceAtLow;
            }
            else
            {
                textBoxStatus.Text = MillingDepthAdjusterResources.ErrorStatus_UnknownToolAngle;
                return;
            }

            // DialogResult OK is set only after all four values have been written to the settings
            // block.
            DialogResult = DialogResult.OK;
            Close();

        }


        /// <summary>
        /// Check given Data for Validity
        /// </summary>
        /// <param name="theAngle_deg">Tool-Angle in degrees</param>
        /// <param name="theMillingWidthHigh">Milling width at higher position in mm</param>
        /// <param name="theMillingWidthLow">Milling width at lower position in mm</param>
        /// <param name="theUsedDistanceAtHigh">Distance to reference surface at higher position in mm</param>
        /// <param name="theUsedDistanceAtLow">Distance to reference surface at lower position in mm</param>
        /// <returns></returns>
        private bool validateInput(ref double theAngle_deg,
                                   ref double theMillingWidthHigh,
                                   ref double theMillingWidthLow, 
                                   ref double theUsedDistanceAtHigh,
                                   ref double theUsedDistanceAtLow)
        {
            // The method returns false when either width is 0 or less, or when the lower distance
            // is negative, at least the ramp length, or not greater than the upper distance. It
            // also returns false for an Undefined angle or on an exception. Example with a 20 mm
            // ramp: upper 0 and lower 19.999 pass, but lower 20 fails, and so does lower 0 with
            // upper 0.
            bool returnValue = false;
            ToolShapeType toolAngleType = ToolShapeType.Undefined;
            try
            {
                if (m_MeasuredValues.MillingWidthAtUpperPosition_mm <= 0.0 || m_MeasuredValues.MillingWidthAtLowerPosition_mm <= 0.0)
                    return false; // The user didn't fill in milling widths
                if (m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm < 0.0
                    || m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm >= m_AdjustBlock.LengthOfAdjustingRamp
                    || m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm <= m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm)
                    return false; // The distances don't fit to the ramp

                toolAngleType = m_InputParameters.AngleOfMeasuringTool;
                // There is no default case: a shape other than the four listed leaves theAngle_deg
                // unchanged and validation still passes.
                switch (toolAngleType)
                {
                    case ToolShapeType.Undefined:
                        return false;
                    case ToolShapeType.Angle60:
                        theAngle_deg = 60.0;
                        break;
                    case ToolShapeType.Angle90:
                        theAngle_deg = 90.0;
                        break;
                    case ToolShapeType.Angle180:
                        theAngle_deg = 180.0;
                        break;
                }
                // The width and distance outputs are written only after every check has passed, so
                // a false return leaves them at the caller's initial values.
                theMillingWidthHigh = m_MeasuredValues.MillingWidthAtUpperPosition_mm;
                theMillingWidthLow = m_MeasuredValues.MillingWidthAtLowerPosition_mm;
                theUsedDistanceAtHigh = m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm;
                theUsedDistanceAtLow = m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm;
                returnValue = true;
            }
            catch {returnValue = false;}
            return returnValue;
        }
        /// <summary>
        /// Restart Routine
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theEventArgs"></param>
        private void buttonRestart_Click(object theSender, EventArgs theEventArgs)
        {
            // Restart always begins again with the move to the upper position, whatever step had
            // been reached.
            makefirstStep();
            return;
        }

        /// <summary>
        /// Proceed with the current step
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theEventArgs"></param>
        private void buttonStart_Click(object theSender, EventArgs theEventArgs)
        {
            // The step methods reassign m_CurrentStep, so the case to run is fixed from the local
            // copy.
            var activeStep = m_CurrentStep; // Don't read m_CurrentStep during switch
            switch (activeStep)
            {
                case 0:
                    makefirstStep();
                    break;
                case 1:
                    makeSecondStep();
                    break;
                // At step 2 the button reads Finish. Pressing it resets the controls and the step
                // to 0, then shows the finished status. No values are saved here; only OK saves.
                case 2:
                    reInitiateTexts();
                    textBoxStatus.Text = MillingDepthAdjusterResources.Status_Finished;
                    break;
                // An unexpected step value just resets the controls and sets the step back to 0.
                default:
                    reInitiateTexts();
                    break;
            }
            return;
        }


        /// <summary>
        /// Move to the specified position and update the User-Message
        /// </summary>
        private void makeSecondStep()
        {
            // The tool id is taken before updateView. An id below 1 stops the step before any
            // machine call is made.
            var activeToolId = m_Controller.ActiveToolId;
            updateView();
            if (activeToolId < 1)
            {
                textBoxStatus.Text = MillingDepthAdjusterResources.Warning_NotCorrectTool;
                return;
            }
            if (m_InputParameters.AngleOfMeasuringTool == ToolShapeType.Undefined)
            {
                textBoxStatus.Text = MillingDepthAdjusterResources.ErrorStatus_UnknownToolAngle;
                return;
            }

            // The lower distance must lie above the upper distance and below the ramp length.
            // Otherwise it is replaced by the ramp length minus 0.001 mm; for example, a 20 mm
            // ramp gives 19.999, which passes the same checks in validateInput as long as the
            // upper distance is smaller.
            if (m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm < 0.0
                || m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm <= m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm
                || m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm >= m_AdjustBlock.LengthOfAdjustingRamp)
            {
                m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm = m_AdjustBlock.LengthOfAdjustingRamp - 0.001;
                updateView();
            }
            // showBusy disables the action buttons during the machine calls. Each exit below
            // re-enables them, either through reInitiateTexts or in the success block.
            showBusy();
            // The tool is removed first; ExchangeTool then loads the teaching tool type derived
            // from the angle, under the same tool id.
            if (m_Controller.RemoveTool() != Result.Success)
            {
                // reInitiateTexts clears the status box, so the warning has to be set after it.
                reInitiateTexts();
                textBoxStatus.Text = MillingDepthAdjusterResources.Warning_ToolProblem;
                return;
            }
            // Because || short-circuits, AdjustAtDistance runs only if the exchange succeeded. A
            // failure in either call resets the dialog to step 0.
            if (m_Controller.ExchangeTool(activeToolId, ToolTypeExtensions.ToolTypeForAdjusterTeaching(m_InputParameters.AngleOfMeasuringTool)) != Result.Success
                || m_Controller.MillingDepthAdjuster.AdjustAtDistance(m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm, true) != Result.Success)
            {
                reInitiateTexts();
                textBoxStatus.Text = MillingDepthAdjusterResources.ErrorStatus_no_operation;
                return;
            }

            textBoxStatus.Text = MillingDepthAdjusterResources.Status_2Start_FinalizeMovement;
            buttonStart.Text = MillingDepthAdjusterResources.Action_Finish;
            buttonRestart.Visible = true;
            buttonStart.Enabled = true;
            buttonRestart.Enabled = true; // restart should be enabled from now on
            buttonTeachLower.Enabled = true;
            buttonTeachUpper.Enabled = true;
            // Step 2 means the next Start press finishes the routine.
            m_CurrentStep = 2;
            return;
        }

        /// <summary>
        /// Shows the wait message and disables Start, Restart and both teach buttons; OK and Cancel
        /// are not touched here.
        /// </summary>
        private void showBusy()
        {
            textBoxStatus.Text = MillingDepthAdjusterResources.Action_WaitForCompletion;
            buttonStart.Enabled = false;
            buttonRestart.Enabled = false;
            buttonTeachLower.Enabled = false;
            buttonTeachUpper.Enabled = false;
        }
        /// <summary>
        /// Move into the first position and update the UserMessage
        /// </summary>
        private void makefirstStep()
        {
            var activeToolId = m_Controller.ActiveToolId;
            updateView();
            // Same checks as in makeSecondStep: a tool id below 1 or an undefined angle returns
            // before any machine call.
            if (activeToolId < 1)
            {
                this.textBoxStatus.Text = MillingDepthAdjusterResources.Warning_NotCorrectTool;
                return;
            }
            if (m_InputParameters.AngleOfMeasuringTool == ToolShapeType.Undefined)
            {
                textBoxStatus.Text = MillingDepthAdjusterResources.ErrorStatus_UnknownToolAngle;
                return;
            }
            // The upper distance is reset to 0.0 if it is negative or beyond the ramp length.
            // Unlike the lower distance, a value exactly equal to the ramp length is kept.
            if (m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm < 0.0
                || m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm > m_AdjustBlock.LengthOfAdjustingRamp)
            {
                m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm = 0.0;
                updateView();
            }
            // The following sequence matches makeSecondStep, except that it moves the adjuster to
            // the upper distance.
            showBusy();
            if (m_Controller.RemoveTool() != Result.Success)
            {
                // The status text is set after reInitiateTexts, because that call clears it.
                reInitiateTexts();
                textBoxStatus.Text = MillingDepthAdjusterResources.Warning_ToolProblem;
                return;
            }
            if (m_Controller.ExchangeTool(activeToolId, ToolTypeExtensions.ToolTypeForAdjusterTeaching(m_InputParameters.AngleOfMeasuringTool)) != Result.Success
                || m_Controller.MillingDepthAdjuster.AdjustAtDistance(m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm, true) != Result.Success)
            {
                reInitiateTexts();
                textBoxStatus.Text = MillingDepthAdjusterResources.ErrorStatus_no_operation;
                return;
            }

            textBoxStatus.Text = MillingDepthAdjusterResources.Status_1Start_StartOne;
            buttonStart.Text = MillingDepthAdjusterResources.Action_Continue;
            buttonStart.Enabled = true;
            buttonRestart.Visible = true;
            buttonRestart.Enabled = true;
            buttonTeachLower.Enabled = true;
            buttonTeachUpper.Enabled = true;
            // Step 1 means the next Start press runs makeSecondStep.
            m_CurrentStep = 1;
            return;
        }

        /// <summary>
        /// Reset the controls to their initial state
        /// </summary>
        private void reInitiateTexts()
        {
            // Restores the Start label, clears the status, hides Restart and sets the step to 0,
            // so the next Start press begins again at the upper position.
            buttonStart.Text = MillingDepthAdjusterResources.Action_Start;
            this.textBoxStatus.Text = "";
            buttonRestart.Visible = false;

            buttonStart.Enabled = true;
            buttonTeachLower.Enabled = true;
            buttonTeachUpper.Enabled = true;
            m_CurrentStep = 0;
            return;
        }


        /// <summary>
        /// Cancel operation
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theEventArgs"></param>
        private void buttonCancel_Click(object theSender, EventArgs theEventArgs)
        {
            // Nothing is written to the settings block here; writes happen only in buttonOK_Click.
            DialogResult = DialogResult.Cancel;
            Close();
        }


        /// <summary>
        /// This is invoked when pressing the "Teach lower position" button
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theEventArgs"></param>
        private void buttonTeachLower_Click(object theSender, EventArgs theEventArgs)
        {
            // This jumps straight to the lower position without requiring the upper step first; on
            // success the step becomes 2.
            makeSecondStep();
        }

        /// <summary>
        /// Move to the upper position
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void buttonTeachUpper_Click(object sender, EventArgs e)
        {
            // This reruns the move to the upper position; on success the step becomes 1.
            makefirstStep();
        }

        /// <summary>
        /// Mill a line and measure its width
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void buttonMillLineAndMeasure_Click(object sender, EventArgs e)
        {
            // Mills a line at the machine's expected position and measures its width. The result
            // is only shown in a message and is not stored in m_MeasuredValues, so the user has to
            // enter it into the grid.
            Result tempResult = m_Controller.Pritalio.Milling.MillLineAndMeasureWidth(
                m_Controller.Pritalio.Movement.GetExpectedPosition(), 
                false, 
                out bool correctMeasured, 
                out double result_mm);
            if (tempResult != Result.Success)
            {
                UIHelper.ShowServiceInfo(this, ResourceErrorCommon.ErrorOccured + tempResult.ToString());
                return;
            }
            // A width is shown only when the call succeeded and reports a correct measurement;
            // otherwise the error message is shown with the result text.
            if (correctMeasured)
            {
                UIHelper.ShowServiceInfo(this, string.Format(MillingDepthAdjusterResources.PerformMeasureQuadxMeasuredValue_mm, result_mm) );
                return;
            }
            
            UIHelper.ShowServiceInfo(this, ResourceErrorCommon.ErrorOccured + tempResult.ToString());
        }
        #endregion
        #region Resources


		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only when disposing is true, while base disposal
			// runs in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.buttonStart = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.textBoxStatus = new System.Windows.Forms.TextBox();
			this.buttonRestart = new System.Windows.Forms.Button();
			this.buttonTeachLower = new System.Windows.Forms.Button();
			this.propertyGridPattern = new System.Windows.Forms.PropertyGrid();
			this.propertyGridMeasuredValues = new System.Windows.Forms.PropertyGrid();
			this.propertyGridInputParameters = new System.Windows.Forms.PropertyGrid();
			this.buttonTeachUpper = new System.Windows.Forms.Button();
			this.buttonMillLineAndMeasure = new System.Windows.Forms.Button();
			this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.SystemColors.Control;
            this.buttonStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStart.Location = new System.Drawing.Point(501, 19);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(190, 44);
            this.buttonStart.TabIndex = 0;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseCompatibleTextRendering = true;
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.Location = new System.Drawing.Point(244, 407);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(251, 65);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Location = new System.Drawing.Point(501, 407);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(190, 65);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 5;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 3.188201F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.46108F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.7672F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.39532F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 3.188201F));
            this.tableLayoutPanelMain.Controls.Add(this.buttonStart, 3, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonCancel, 3, 10);
            this.tableLayoutPanelMain.Controls.Add(this.buttonOK, 2, 10);
            this.tableLayoutPanelMain.Controls.Add(this.textBoxStatus, 1, 8);
            this.tableLayoutPanelMain.Controls.Add(this.buttonRestart, 3, 2);
            this.tableLayoutPanelMain.Controls.Add(this.buttonTeachLower, 3, 4);
            this.tableLayoutPanelMain.Controls.Add(this.propertyGridPattern, 1, 5);
            this.tableLayoutPanelMain.Controls.Add(this.propertyGridMeasuredValues, 1, 3);
            this.tableLayoutPanelMain.Controls.Add(this.propertyGridInputParameters, 1, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonTeachUpper, 3, 3);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMillLineAndMeasure, 3, 5);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 11;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.465136F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.941967F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.923827F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.27749F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.319373F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30.0722F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(719, 475);
            this.tableLayoutPanelMain.TabIndex = 7;
            // 
            // textBoxStatus
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.textBoxStatus, 3);
            this.textBoxStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxStatus.Location = new System.Drawing.Point(25, 304);
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.Size = new System.Drawing.Size(666, 77);
            this.textBoxStatus.TabIndex = 7;
            // 
            // buttonRestart
            // 
            this.buttonRestart.BackColor = System.Drawing.SystemColors.Control;
            this.buttonRestart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonRestart.Location = new System.Drawing.Point(501, 69);
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonRestart.Size = new System.Drawing.Size(190, 44);
            this.buttonRestart.TabIndex = 12;
            this.buttonRestart.Text = "Restart";
            this.buttonRestart.UseVisualStyleBackColor = false;
            this.buttonRestart.Visible = false;
            this.buttonRestart.Click += new System.EventHandler(this.buttonRestart_Click);
            // 
            // buttonTeachLower
            // 
            this.buttonTeachLower.BackColor = System.Drawing.SystemColors.Control;
            this.buttonTeachLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTeachLower.Location = new System.Drawing.Point(501, 169);
            this.buttonTeachLower.Name = "buttonTeachLower";
            this.buttonTeachLower.Size = new System.Drawing.Size(190, 44);
            this.buttonTeachLower.TabIndex = 17;
            this.buttonTeachLower.Text = "Teach lower position";
            this.buttonTeachLower.UseVisualStyleBackColor = false;
            this.buttonTeachLower.Click += new System.EventHandler(this.buttonTeachLower_Click);
            // 
            // propertyGridPattern
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.propertyGridPattern, 2);
            this.propertyGridPattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridPattern.HelpVisible = false;
            this.propertyGridPattern.Location = new System.Drawing.Point(25, 219);
            this.propertyGridPattern.Name = "propertyGridPattern";
            this.tableLayoutPanelMain.SetRowSpan(this.propertyGridPattern, 2);
            this.propertyGridPattern.Size = new System.Drawing.Size(470, 57);
            this.propertyGridPattern.TabIndex = 18;
            this.propertyGridPattern.ToolbarVisible = false;
            // 
            // propertyGridMeasuredValues
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.propertyGridMeasuredValues, 2);
            this.propertyGridMeasuredValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridMeasuredValues.HelpVisible = false;
            this.propertyGridMeasuredValues.Location = new System.Drawing.Point(25, 119);
            this.propertyGridMeasuredValues.Name = "propertyGridMeasuredValues";
            this.tableLayoutPanelMain.SetRowSpan(this.propertyGridMeasuredValues, 2);
            this.propertyGridMeasuredValues.Size = new System.Drawing.Size(470, 94);
            this.propertyGridMeasuredValues.TabIndex = 19;
            this.propertyGridMeasuredValues.ToolbarVisible = false;
            // 
            // propertyGridInputParameters
            // 
            this.tableLayoutPanelMain.SetColumnSpan(this.propertyGridInputParameters, 2);
            this.propertyGridInputParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridInputParameters.HelpVisible = false;
            this.propertyGridInputParameters.Location = new System.Drawing.Point(25, 19);
            this.propertyGridInputParameters.Name = "propertyGridInputParameters";
            this.tableLayoutPanelMain.SetRowSpan(this.propertyGridInputParameters, 2);
            this.propertyGridInputParameters.Size = new System.Drawing.Size(470, 94);
            this.propertyGridInputParameters.TabIndex = 20;
            this.propertyGridInputParameters.ToolbarVisible = false;
            // 
            // buttonTeachUpper
            // 
            this.buttonTeachUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTeachUpper.Location = new System.Drawing.Point(501, 119);
            this.buttonTeachUpper.Name = "buttonTeachUpper";
            this.buttonTeachUpper.Size = new System.Drawing.Size(190, 44);
            this.buttonTeachUpper.TabIndex = 21;
            this.buttonTeachUpper.Text = "Teach upper position";
            this.buttonTeachUpper.UseVisualStyleBackColor = true;
            this.buttonTeachUpper.Click += new System.EventHandler(this.buttonTeachUpper_Click);
            // 
            // buttonMillLineAndMeasure
            // 
            this.buttonMillLineAndMeasure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMillLineAndMeasure.Location = new System.Drawing.Point(501, 219);
            this.buttonMillLineAndMeasure.Name = "buttonMillLineAndMeasure";
            this.buttonMillLineAndMeasure.Size = new System.Drawing.Size(190, 44);
            this.buttonMillLineAndMeasure.TabIndex = 22;
            this.buttonMillLineAndMeasure.Text = "Mill line and measure";
            this.buttonMillLineAndMeasure.UseVisualStyleBackColor = true;
            this.buttonMillLineAndMeasure.Click += new System.EventHandler(this.buttonMillLineAndMeasure_Click);
            //
            // MillingDepthAdjusterTeachingForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 475);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "MillingDepthAdjusterTeachingForm";
            this.Text = "Milling Depth Adjuster Teaching";
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.ResumeLayout(false);
		}
		#endregion
        /// <summary>
        /// Designer components
        /// </summary>
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Panel that contains the form.
        /// </summary>
        TableLayoutPanel tableLayoutPanelMain;
        /// <summary>
        /// DialogbButton that shows that the form was abandoned.
        /// </summary>
        Button buttonCancel;
        /// <summary>
        /// Panel for the InputParameters
        /// </summary>
        PropertyGrid propertyGridInputParameters;
        /// <summary>
        /// Panel for the measured values
        /// </summary>
        PropertyGrid propertyGridMeasuredValues;
        /// <summary>
        /// DialogButton that shows that the form was accepted
        /// </summary>
        Button buttonOK;
        /// <summary>
        /// Textbox that shows the current text
        /// </summary>
        TextBox textBoxStatus;
        /// <summary>
        /// Restarts the teaching with the first step
        /// </summary>
        Button buttonRestart;
        /// <summary>
        /// Proceeds with the current teaching step
        /// </summary>
        Button buttonStart;
        /// <summary>
        /// Performs the measurement at its lowest position
        /// </summary>
        Button buttonTeachLower;
        /// <summary>
        /// Panel whose properties can be queried
        /// </summary>
        PropertyGrid propertyGridPattern;
        /// <summary>
        /// Performs the measurement at its highest position
        /// </summary>
        Button buttonTeachUpper;
        /// <summary>
        /// Mills a line and measures its width
        /// </summary>
        Button buttonMillLineAndMeasure;
        #region Variables

        /// <summary>
        /// Tool controller used for the teaching
        /// </summary>
        readonly ToolController m_Controller;

        /// <summary>
        /// The ADJUST block that shall be modified
        /// </summary>
        readonly SettingsManagement.PritalioSettings_AdjusterRamp m_AdjustBlock;

        /// <summary>
        /// Track at which step we are
        /// </summary>
        int m_CurrentStep;

        /// <summary>
        /// the pattern that is used for the measuring
        /// </summary>
        readonly MillingWidthTeachingPattern m_Pattern;

        /// <summary>
        /// Measured Values in mm 
        /// </summary>
        readonly MillingWidthAdjustTeachingMeasuredValues m_MeasuredValues;

        /// <summary>
        /// Environmental Data
        /// </summary>
        readonly MillingWidthTeachingInputParameters m_InputParameters;
        #endregion
    }
}
