/*
 * Runs a step-by-step dialog that teaches two calibration points of the milling depth adjuster for
 * one tool angle, then writes the results into the MillingDepthComponent. The first step lays down
 * the active tool, picks it up again as the teaching tool type for the chosen angle and moves the
 * adjuster to the upper distance. The second step does the same at the lower distance. After each
 * step the user mills a line and types the measured width into a property grid. m_CurrentStep
 * tracks which step the Start button runs next, and m_InputParameters and m_MeasuredValues are
 * shared between the grids and the handlers. Nothing reaches the adjust block until OK passes
 * validateInput.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.ToolControlling;
using GALDELIO.Machines.Pritalio.Laser;
using GALDELIO.Core;
using System.Drawing;
using GALDELIO.Core.Hardware;
using GALDELIO.Machines.Pritalio.UI.UserInterfaces.Tools.Components;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common.Global_Settings;
using GALDELIO.Core.Hardware.InOutBox;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using eType = GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Machines.Pritalio.UI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MillingDepthAdjusterTeachingForm:FormBase
    {
            #region member variables
        /// <summary>
        /// Holds designer components. Dispose releases it only when it has been created.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button buttonStart;
        private Button buttonOK;
        private Button buttonCancel;
        private TableLayoutPanel tableLayoutPanelMain;
        private TextBox textBoxStatus;
        private Button buttonRestart;
        private Button buttonTeachLower;
        /// <summary>
        /// Hardware entry point used for tool exchange, adjuster moves and line measurement.
        /// </summary>
        private ToolController m_Controller;
        /// <summary>
        /// Receives the taught values on OK and supplies the stored values shown when an angle is
        /// selected.
        /// </summary>
        private MillingDepthComponent m_AdjustBlock;
        /// <summary>
        /// Step the Start button runs next: 0 runs the upper step, 1 runs the lower step, 2
        /// finishes. reInitiateTexts resets it to 0 after any error.
        /// </summary>
        private int m_CurrentStep;
        private PropertyGrid propertyGridPattern;
        private MillingWidthTeachingPattern m_Pattern;
        private PropertyGrid propertyGridMeasuredValues;
        /// <summary>
        /// Widths the user enters after milling. validateInput requires both to be above 0.
        /// </summary>
        private MillingWidthAdjustTeachingMeasuredValues m_MeasuredValues;
        private PropertyGrid propertyGridInputParameters;
        /// <summary>
        /// Angle, tool data and the two ramp distances. It is bound to propertyGridInputParameters
        /// and edited there.
        /// </summary>
        private MillingWidthTeachingInputParameters m_InputParameters;
        private Button buttonTeachUpper;
        private Button buttonMillLineAndMeasure;
        #endregion


        #region construction and destruction
        protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
            {
				components.Dispose();
            }
			base.Dispose( disposing );
        }
        /// <summary>
        /// Lays the controls out in a 5-column, 11-row table. The restart button starts hidden, and
        /// ControlBox is off, so the form closes only through OK or Cancel.
        /// </summary>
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
            this.buttonRestart.Text = "Restart with upper position";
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
            this.buttonTeachLower.Text = "Teach Lower Position Only";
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
            this.buttonTeachUpper.Text = "Teach Upper Position Only";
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
            this.buttonMillLineAndMeasure.Text = "Mill Line At current Position And Measure Width";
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
            this.Text = "Milling Width Adjustment Teaching";
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.ResumeLayout(false);

        }
        public MillingDepthAdjusterTeachingForm( ToolController theController, MillingDepthComponent theAdjustBlock )
        {
            InitializeComponent();
            m_Controller = theController;
            m_AdjustBlock = theAdjustBlock;
            // Start the sequence at the upper-position step.
            m_CurrentStep = 0;
            m_Pattern = new MillingWidthTeachingPattern();
            m_Pattern.updateAttributes();
            // The pattern grid is hidden just below, so this object is only kept for updateView.
            m_Pattern.MillingMode = MillingModeTeaching.Manual;
            propertyGridPattern.SelectedObject = m_Pattern;
            propertyGridPattern.Visible = false; // for now
            // -1 widths fail validateInput's positive-width checks, so OK is refused until real
            // widths are read or entered.
            m_MeasuredValues = new MillingWidthAdjustTeachingMeasuredValues(-1,-1);

            m_InputParameters = new MillingWidthTeachingInputParameters();
            m_InputParameters.AngleOfMeasuringTool = m_Controller.CurrentToolAngle;
            m_InputParameters.CurrentlyLoadedToolType = m_Controller.Pritalio.Pen.CurrentToolType;
            m_InputParameters.ToolId = m_Controller.ActiveToolId;
            // Stored values are loaded only when an angle is already known. With _NULL the
            // distances keep their defaults and the widths stay -1.
            if( m_InputParameters.AngleOfMeasuringTool != eType.ToolShapeType._NULL )
            {
                readCurrentValues();
            }
            propertyGridInputParameters.SelectedObject=m_InputParameters;
            // The handler is attached after the object is bound, so the initial binding does not
            // trigger a reload.
            propertyGridInputParameters.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGridInputParameters_PropertyValueChanged);
            propertyGridMeasuredValues.SelectedObject=m_MeasuredValues;
        }
        #endregion


        #region events and eventhandlers
        /// <summary>
        /// Reloads the stored calibration only when the edited property's name contains "Angle".
        /// Editing distances or widths keeps the user's values.
        /// </summary>
        private void propertyGridInputParameters_PropertyValueChanged( object theSender, PropertyValueChangedEventArgs theEventArgs)
        {
            if( theEventArgs.ChangedItem.PropertyDescriptor.Name.Contains("Angle"))
            {
                readCurrentValues();
                updateView();
            }

        }
        /// <summary>
        /// Copies the adjust block's stored distances and widths for the selected angle into the
        /// editable objects. 180 degrees maps to the depth fields. Any other value, such as _NULL,
        /// leaves the current values untouched.
        /// </summary>
        private void readCurrentValues()
        {
            switch( m_InputParameters.AngleOfMeasuringTool )
            {
                case eType.ToolShapeType._180deg:
                    m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm = m_AdjustBlock.DistanceLowerPoint_Depth_mm;
                    m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm = m_AdjustBlock.DistanceUpperPoint_Depth_mm;
                    m_MeasuredValues.MillingWidthAtLowerPosition_mm = m_AdjustBlock.DepthLowerPoint_mm;
                    m_MeasuredValues.MillingWidthAtUpperPosition_mm = m_AdjustBlock.DepthUpperPoint_mm;
                    break;
                case eType.ToolShapeType._60deg:
                    m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm = m_AdjustBlock.DistanceLowerCalibrationPoint_60deg_mm;
                    m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm = m_AdjustBlock.DistanceUpperCalibrationPoint_60deg_mm;
                    m_MeasuredValues.MillingWidthAtLowerPosition_mm = m_AdjustBlock.MillingWidthLowest_60deg_mm;
                    m_MeasuredValues.MillingWidthAtUpperPosition_mm = m_AdjustBlock.MillingWidthUpper_60deg_mm;
                    break;
                case eType.ToolShapeType._90deg:
                    m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm = m_AdjustBlock.DistanceLowerCalibrationPoint_90deg_mm;
                    m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm = m_AdjustBlock.DistanceUpperCalibrationPoint_90deg_mm;
                    m_MeasuredValues.MillingWidthAtLowerPosition_mm = m_AdjustBlock.MillingWidthLowest_90deg_mm;
                    m_MeasuredValues.MillingWidthAtUpperPosition_mm = m_AdjustBlock.MillingWidthUpper_90deg_mm;
                    break;

            }
        }

        /// <summary>
        /// Refreshes tool data and ramp length from the hardware objects. It then reassigns every
        /// SelectedObject so the grids show values changed in code.
        /// </summary>
        private void updateView()
        {
            m_InputParameters.CurrentlyLoadedToolType = m_Controller.Pritalio.Pen.CurrentToolType;
            m_InputParameters.ToolId = m_Controller.ActiveToolId;
            m_InputParameters.LengthOfAdjusterRamp_mm= m_AdjustBlock.LengthOfAdjustingRamp;
            propertyGridInputParameters.SelectedObject=m_InputParameters;
            propertyGridMeasuredValues.SelectedObject=m_MeasuredValues;
            propertyGridPattern.SelectedObject = m_Pattern;
        }

        /// <summary>
        /// Writes the validated values into the angle-specific fields of the adjust block and
        /// closes with OK. If validation fails, the dialog stays open with a status message.
        /// </summary>
        private void buttonOK_Click( object theSender, EventArgs theEventArgs )
        {
            double angle_deg=0;
            double millingWidthHigh = 0; double millingWidthLow = 0;
            double usedDistanceAtHigh = 0; double usedDistanceAtLow = 0;

            if( validateInput(ref angle_deg,ref millingWidthHigh,ref millingWidthLow,ref usedDistanceAtHigh,ref usedDistanceAtLow))
            {
                // Matches the angle within 1 degree. For example, 60.0 gives |60 - 60| = 0 < 1, so
                // the 60-degree fields are set.
                if( Math.Abs(angle_deg-60.0)<1.0)
                {
                    m_AdjustBlock.MillingWidthUpper_60deg_mm          = millingWidthHigh;
                    m_AdjustBlock.MillingWidthLowest_60deg_mm         = millingWidthLow;
                    m_AdjustBlock.DistanceUpperCalibrationPoint_60deg_mm = usedDistanceAtHigh;
                    m_AdjustBlock.DistanceLowerCalibrationPoint_60deg_mm = usedDistanceAtLow;
                }
                else if( Math.Abs(angle_deg-90.0)<1.0)
                {
                    m_AdjustBlock.MillingWidthUpper_90deg_mm          = millingWidthHigh;
                    m_AdjustBlock.MillingWidthLowest_90deg_mm         = millingWidthLow;
                    m_AdjustBlock.DistanceUpperCalibrationPoint_90deg_mm = usedDistanceAtHigh;
                    m_AdjustBlock.DistanceLowerCalibrationPoint_90deg_mm = usedDistanceAtLow;
                }
                else if( Math.Abs(angle_deg-180.0)<1.0 || Math.Abs(angle_deg-0.0)<1.0)
                {
                    m_AdjustBlock.DepthUpperPoint_mm                  = millingWidthHigh;
                    m_AdjustBlock.DepthLowerPoint_mm                  = millingWidthLow;
                    m_AdjustBlock.DistanceUpperPoint_Depth_mm         = usedDistanceAtHigh;
                    m_AdjustBlock.DistanceLowerPoint_Depth_mm         = usedDistanceAtLow;
                }
                else
                {
                    textBoxStatus.Text = "Values are invalid. Please re-check what you entered. Angle not valid.";
                    return;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                textBoxStatus.Text = "Values are invalid. Please re-check what you entered.";
            }
        }
        /// <summary>
        /// Checks the entered values and copies them to the ref outputs only on success, so on
        /// false the caller keeps its zeros. Widths must be above 0. The lower distance must lie in
        /// [0, ramp length) and be strictly greater than the upper distance. For example, with a 20
        /// mm ramp, upper 0 and lower 19.999 pass, while lower 20 or lower equal to upper fail.
        /// </summary>
        private bool validateInput(ref double theAngle_deg, ref double theMillingWidthHigh, ref double theMillingWidthLow, ref double theUsedDistanceAtHigh,ref double theUsedDistanceAtLow )
        {
            // Any exception while reading the objects counts as invalid input and returns false
            // below.
            try
            {
                if(m_MeasuredValues.MillingWidthAtUpperPosition_mm<=0)
                {
                    return false;
                }
                if(m_MeasuredValues.MillingWidthAtLowerPosition_mm<=0)
                {
                    return false;
                }
                if(m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm<0.0 || m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm>=m_AdjustBlock.LengthOfAdjustingRamp)
                {
                    return false;
                }
                if(m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm<0.0 ||
                   m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm <= m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm ||
                   m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm>=m_AdjustBlock.LengthOfAdjustingRamp)
                {
                    return false;
                }
                switch( m_InputParameters.AngleOfMeasuringTool )
                {
                    // Rejects input when no angle has been chosen.
                    case eType.ToolShapeType._NULL:
                        return false;
                    case eType.ToolShapeType._60deg:
                        theAngle_deg=60.0;
                        break;
                    case eType.ToolShapeType._90deg:
                        theAngle_deg=90.0;
                        break;
                    case eType.ToolShapeType._180deg:
                        theAngle_deg=180.0;
                        break;
                    default:
                        break;
                }
                theMillingWidthHigh        = m_MeasuredValues.MillingWidthAtUpperPosition_mm;
                theMillingWidthLow         = m_MeasuredValues.MillingWidthAtLowerPosition_mm;
                theUsedDistanceAtHigh      = m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm;
                theUsedDistanceAtLow       = m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm ;


                return true;
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Repeats the upper-position step from any state.
        /// </summary>
        private void buttonRestart_Click( object theSender, EventArgs theEventArgs )
        {
            makefirstStep();
        }

        /// <summary>
        /// Each click advances the sequence. At step 2 it only resets the UI and shows "Done"; the
        /// values are stored only by OK.
        /// </summary>
        private void buttonStart_Click( object theSender, EventArgs theEventArgs )
        {
            switch( m_CurrentStep )
            {
                case 0: // start new dialog
                    makefirstStep();
                    break;
                case 1: // teach lower position
                    makeSecondStep();
                    break;
                case 2: // finish dialog
                    reInitiateTexts();
                    textBoxStatus.Text="Done";
                    break;

                default:
                    reInitiateTexts();
                    break;
            }
        }

        /// <summary>
        /// Second teaching step: repeats the tool exchange of makefirstStep but moves the adjuster
        /// to the lower distance, then waits for the lower width.
        /// </summary>
        private void makeSecondStep()
        {
            // The tool id is read before RemoveTool, so the same tool can be picked up again
            // afterwards.
            Int32 toolId = m_Controller.ActiveToolId;
            updateView();
            if( toolId<1)
            {
                textBoxStatus.Text = "Please pick up a tool first!";
                return;
            }
            if( m_InputParameters.AngleOfMeasuringTool==eType.ToolShapeType._NULL)
            {
                textBoxStatus.Text = "Please select a tool angle first!";
                return;
            }
            // An invalid lower distance is replaced by a point just inside the ramp. For example,
            // a 20 mm ramp gives 19.999, which then passes validateInput's check that the distance
            // is below the ramp length.
            if(m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm<0.0 || 
               m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm<=m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm ||
                m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm>=m_AdjustBlock.LengthOfAdjustingRamp)
            {
                m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm = m_AdjustBlock.LengthOfAdjustingRamp-1e-3; // inside to ovoid snap to do not adjust
                updateView();
            }

            // Buttons stay disabled during the hardware calls below and are re-enabled on both
            // success and error.
            showBusy();

            // On failure, reInitiateTexts resets the step to 0 before the error text is set, so
            // the message is not cleared.
            if( m_Controller.RemoveTool()!=Result.Ok)
            {
                reInitiateTexts();
                textBoxStatus.Text="An error occured laying down the tool.";
                return;

            }
            // || short-circuits, so the adjuster is not moved when the exchange fails.
            if( m_Controller.ExchangeTool( toolId, m_InputParameters.AngleOfMeasuringTool.ToolTypeForAdjusterTeaching() )!=Result.Ok ||
                m_Controller.MillingDepthAdjuster.AdjustAtDistance( m_InputParameters.DistanceUsedAtLowerTeachingPosition_mm,true )!=Result.Ok)
            {
                reInitiateTexts();
                textBoxStatus.Text="An error occured picking up the tool or adjusting it.";
                return;

            }
            textBoxStatus.Text="Please mill a line, measure the width and enter the value in field 'Milling Width Lower Position(mm)'";
            buttonStart.Text = "Milling Line 2 done! End teaching!";
            buttonRestart.Visible = true;
            buttonStart.Enabled=true;
            buttonRestart.Enabled=true;
            buttonTeachLower.Enabled=true;
            buttonTeachUpper.Enabled=true;
            m_CurrentStep=2;
        }
        /// <summary>
        /// Shows a busy message and disables the step buttons so no second sequence starts during a
        /// hardware call.
        /// </summary>
        private void showBusy()
        {
            textBoxStatus.Text = "Busy executing.";
            buttonRestart.Enabled=false;
            buttonStart.Enabled=false;
            buttonTeachLower.Enabled=false;
            buttonTeachUpper.Enabled=false;
        }

        /// <summary>
        /// First teaching step: lays down the active tool, picks it up as the teaching type for the
        /// selected angle and moves the adjuster to the upper distance.
        /// </summary>
        private void makefirstStep()
        {
            Int32 toolId = m_Controller.ActiveToolId;
            updateView();
            if( toolId<1)
            {
                textBoxStatus.Text = "Please pick up a tool first!";
                return;
            }
            if( m_InputParameters.AngleOfMeasuringTool==eType.ToolShapeType._NULL)
            {
                textBoxStatus.Text = "Please select a tool angle first!";
                return;
            }
            // An upper distance outside [0, ramp length] falls back to 0. For example, -5 or 25 on
            // a 20 mm ramp becomes 0.
            if(m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm<0.0 || m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm>m_AdjustBlock.LengthOfAdjustingRamp)
            {
                m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm = 0;
                updateView();
            }

            showBusy();
            if( m_Controller.RemoveTool()!=Result.Ok)
            {
                reInitiateTexts();
                textBoxStatus.Text="An error occured.";
                return;
            }
            // The same tool id is picked up with the tool type mapped from the selected angle. The
            // adjuster move runs only if this succeeds.
            if( m_Controller.ExchangeTool( toolId, m_InputParameters.AngleOfMeasuringTool.ToolTypeForAdjusterTeaching() )!=Result.Ok ||
                m_Controller.MillingDepthAdjuster.AdjustAtDistance( m_InputParameters.DistanceUsedAtUpperTeachingPosition_mm,true)!=Result.Ok)
            {
                reInitiateTexts();
                textBoxStatus.Text="An error occured.";
                return;
            }
            textBoxStatus.Text="Please mill a line, measure the width and enter the value in field 'Milling Width Upper Position (mm)'";
            buttonStart.Text = "Milling Line 1 done! Start Step 2!";
            buttonStart.Enabled=true;
            buttonRestart.Visible = true;
            buttonRestart.Enabled=true;
            buttonTeachLower.Enabled=true;
            buttonTeachUpper.Enabled=true;
            m_CurrentStep=1;
        }
        /// <summary>
        /// Returns the UI to its start state and sets the step to 0. The restart button is hidden
        /// rather than disabled.
        /// </summary>
        private void reInitiateTexts()
        {
            buttonStart.Text = "Start";
            textBoxStatus.Text="";
            buttonRestart.Visible = false;
            buttonStart.Enabled=true;
            buttonTeachLower.Enabled=true;
            buttonTeachUpper.Enabled=true;
            m_CurrentStep=0;
        }

        private void buttonCancel_Click( object theSender, EventArgs theEventArgs )
        {
            // Closes without writing anything to the adjust block. Only OK stores values.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        /// <summary>
        /// Runs only the lower step, regardless of m_CurrentStep, and leaves the step at 2 on
        /// success.
        /// </summary>
        private void buttonTeachLower_Click( object theSender, EventArgs theEventArgs )
        {
            makeSecondStep();

        }

        /// <summary>
        /// Runs only the upper step. On success the step becomes 1, so Start continues with the
        /// lower step.
        /// </summary>
        private void buttonTeachUpper_Click(object sender, EventArgs e)
        {
            makefirstStep();
        }

        /// <summary>
        /// Mills a line at the expected position and reports the measured width. The width is only
        /// shown and is not copied into m_MeasuredValues, so the user still enters it in the grid.
        /// </summary>
        private void buttonMillLineAndMeasure_Click(object sender, EventArgs e)
        {
            Boolean success; double measuredWidth;
            Result milWidthMeasurementResult = m_Controller.Pritalio.Milling.MillLineAndMeasureWidth(m_Controller.Pritalio.Movement.GetExpectedPosition(), false, out success, out measuredWidth);

            // The call must return Ok and also report success before any width is shown.
            if( milWidthMeasurementResult != Result.Ok || !success )
            {
                UIHelper.ShowServiceInfo(this, "The line was not succesfully found in the image. Result: "+milWidthMeasurementResult.ToString() );
                return;
            }
            UIHelper.ShowServiceInfo(this, 
                String.Format("Measured line width in mm: {0}", 
                    measuredWidth) );

        }
    }
}
