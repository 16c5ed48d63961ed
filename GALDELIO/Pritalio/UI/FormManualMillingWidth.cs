/*
 * A dialog for test-milling a line to check milling width. It passes the user's clicks (mill,
 * change tool, accept), line length edits and orientation changes to outside code as events. The
 * caller feeds state back in: tool shape, camera flags, the suggested micrometer screw value and
 * the line width. Setting LastMeasurementResult_mm then picks the instruction text from that
 * state. That setter reads the other properties once, so they must be set before it, and changing
 * them later does not refresh the text. The instruction text and Busy go through ThreadSafeAccess,
 * so they may be set from a non-UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// This class is the machine width estimation form.
    /// </summary>
    public class FormManualMillingWidth : CProBaseForm
    {
        #region Class Attributes

        /// <summary>
        /// Unit system information
        /// </summary>
        UnitSystemInfo myUSInfo;

        /// <summary>
        /// Starts as Undefined. While it stays Undefined, LastMeasurementResult_mm clears the
        /// instruction text.
        /// </summary>
        ToolShapeType m_ToolShape = ToolShapeType.Undefined;

        /// <summary>
        /// Read only in LastMeasurementResult_mm. While true, a 60° tool gets the plain instruction
        /// even when a camera is present.
        /// </summary>
        bool m_Manual60DegMode = false;

        #endregion

        #region Designer Fields

        /// <summary>
        /// Disposed in Dispose, and only when it is not null.
        /// </summary>
        private IContainer components = null;
        private CProButton myMillButton;
        private CProButton myToolButton;
        private CProButton myAcceptButton;
        private CProNumericUpDown myLineLength;
        private CProLabel LineLengthLabel;
        private CProGroupBox parameterGroupBox;
        private CProLabel myLineWidth;
        private CProLabel lineWidthLabel;
        private CProRadioButton myVerticalButton;
        private CProRadioButton myHorizontalButton;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private CProLabel instructionLabel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FormManualMillingWidth"/> class.
        /// </summary>
        public FormManualMillingWidth()
        {
            // Must run first, because the following lines use myLineLength, which is created here.
            InitializeComponent();

            Icon = Icons.Measure_MillingWidth;
            // The millimetre/degree unit system that values ending in _mm are taken to be in. It
            // is the source side of every conversion to the user's units.
            myUSInfo = new UnitSystemInfo();
            myUSInfo.LengthUnit = LengthUnits.Millimeter;
            myUSInfo.AngleUnit = AngleUnits.Degrees;
            // Overrides the designer's UserValue of 10 with 10 mm converted to user units. For
            // example, it stays 10 in millimetres and is about 0.394 in inches.
            myLineLength.UserValue = UnitSystem.ConvertBetween(10.0, MeasureType.Length, myUSInfo, UnitSystem.UserUnits);
            // Closing through the base form's closer is handled like the accept button, so the
            // dialog ends with OK.
            CloserPressed += new EventHandler<EventArgs>(acceptButtonClick);
        }

        #endregion

        #region public Properties

        /// <summary>
        /// Gets and sets the length of the test line.
        /// </summary>
        public double LineLength
        {
            get
            {
                // Reads and writes the control's Value, not the UserValue set in the constructor.
                return myLineLength.Value;
            }
            set
            {
                myLineLength.Value = value;
            }
        }

        /// <summary>
        /// Sets line width.
        /// </summary>
        public double LineWidth_mm
        {
            set
            {
                // The value is formatted as given, without the millimetre-to-user-unit conversion
                // used for the instruction text.
                myLineWidth.Text = NumberProvider.DoubleToString(value, MeasureType.Length);
            }
        }

        /// <summary>
        /// Sets the result of the last measurement and updates the instruction text.
        /// </summary>
        public double LastMeasurementResult_mm
        {
            set
            {   
                // Stays empty only if no branch below assigns it.
                string newInstructionText = "";

                // Millimetres to micrometres: converting the suggestion from the first system to
                // the second turns, for example, 0.025 mm into 25 µm.
                UnitSystemInfo wantedUnitSystem = new UnitSystemInfo(LengthUnits.Millimeter, UnitSystem.UserUnits.AngleUnit, UnitSystem.UserUnits.TimeUnit);
                UnitSystemInfo currentUnitSystem = new UnitSystemInfo(LengthUnits.Micrometers, UnitSystem.UserUnits.AngleUnit, UnitSystem.UserUnits.TimeUnit);

                // A measured value is only evaluated with a camera and a 90 ° tool or a 60 ° tool outside the manual 60 ° mode.
                bool measurementAvailable = HasCamera &&
                    ((m_ToolShape == ToolShapeType.Deg60 && !m_Manual60DegMode) || m_ToolShape == ToolShapeType.Deg90);

                // With a measurement, the value is split three ways with a ±0.001 tolerance. Below
                // -0.001 means failure, -0.001 up to 0.001 means nothing measured yet, and
                // anything larger is a result. For example, -1 gives the failure text, 0 gives
                // Instruction2 and 0.12 shows the value.
                if (measurementAvailable)
                {
                    if (value < -0.001)
                    {
                        newInstructionText = TranslationController.tr("IDS_ManualMillingWidth_MeasurementFailed", this);
                        // LocKey is kept in step with the fixed texts. The formatted branches
                        // below leave the previous LocKey in place.
                        instructionLabel.LocKey = "IDS_ManualMillingWidth_MeasurementFailed";
                    }
                    else if (value < 0.001)
                    {
                        // A value inside the tolerance around zero counts as no result yet, not as
                        // a zero width.
                        newInstructionText = TranslationController.tr("IDS_ManualMillingWidth_Instruction2", this);
                        instructionLabel.LocKey = "IDS_ManualMillingWidth_Instruction2";
                    }
                    else if (HasCameraAndScaledMicrometerScrew)
                    {
                        // The sign chooses the text. A positive suggestion uses the normal text,
                        // while zero or negative uses the Reverse text with the value negated, so
                        // the number shown is never negative. For example, -0.015 mm is shown as
                        // 15 µm with the Reverse text.
                        if (SuggestedValueForMicrometerScrew > 0)
                        {
                            // The measured width is converted to user units with three decimals.
                            // The screw suggestion is converted to micrometres and rounded to a
                            // whole number.
                            newInstructionText = TranslationController.format("IDS_ManualMillingWidth_LastMeasurement", this,
                                UnitSystem.ConvertBetween(value, MeasureType.Length, myUSInfo, UnitSystem.UserUnits).ToString("f3"), 
                                UnitSystem.GetUnitNotation(MeasureType.Length),
                                Math.Round(UnitSystem.ConvertBetween(SuggestedValueForMicrometerScrew, MeasureType.Length, wantedUnitSystem, currentUnitSystem), 0),
                                UnitSystem.GetUnitNotation(MeasureType.Length, currentUnitSystem));
                        }
                        else
                        {
                            newInstructionText = TranslationController.format("IDS_ManualMillingWidth_LastMeasurement_Reverse", this,
                                UnitSystem.ConvertBetween(value, MeasureType.Length, myUSInfo, UnitSystem.UserUnits).ToString("f3"), 
                                UnitSystem.GetUnitNotation(MeasureType.Length),
                                Math.Round(UnitSystem.ConvertBetween(-SuggestedValueForMicrometerScrew, MeasureType.Length, wantedUnitSystem, currentUnitSystem), 0),
                                UnitSystem.GetUnitNotation(MeasureType.Length, currentUnitSystem));
                        }
                    }
                    else
                    {
                        // Without a scaled screw, only the converted width and its unit are
                        // passed. The raw double is left to the resource string to format.
                        newInstructionText = TranslationController.format("IDS_ManualMillingWidth_MillingWidthValue", this, 
                            UnitSystem.ConvertBetween(value, MeasureType.Length, myUSInfo, UnitSystem.UserUnits), 
                            UnitSystem.GetUnitNotation(MeasureType.Length));
                    }
                }
                else if (m_ToolShape == ToolShapeType.Deg60 || m_ToolShape == ToolShapeType.Deg90)
                {
                    // Reached with a 60° or 90° tool when there is no camera, or a 60° tool in
                    // manual mode. The value itself is ignored.
                    newInstructionText = TranslationController.tr("IDS_ManualMillingWidth_Instruction", this);
                    instructionLabel.LocKey = "IDS_ManualMillingWidth_Instruction";
                }
                else if (m_ToolShape == ToolShapeType.Deg180)
                {
                    // A 180° tool always gets its own instruction, whatever the camera flags or
                    // the value.
                    newInstructionText = TranslationController.tr("IDS_ManualMillingWidth_Instruction_180deg", this);
                    instructionLabel.LocKey = "IDS_ManualMillingWidth_Instruction_180deg";
                }
                else
                {
                    // Undefined or any other shape clears the text but leaves the previous LocKey.
                    newInstructionText = string.Empty;
                }

                //  We are not on main thread so we need to invoke our label
                ThreadSafeAccess.SetControlText(instructionLabel, newInstructionText);

            }
        }


        /// <summary>
        /// Gets and sets the suggested value for the micrometer screw.
        /// </summary>
        public double SuggestedValueForMicrometerScrew { get; set; }

        /// <summary>
        /// Gets and sets If the system has a camera for optical measurements atached and if the micrometer screw is already scaled.
        /// </summary>
        public bool HasCameraAndScaledMicrometerScrew { get; set; }

        /// <summary>
        /// Gets and sets If the system has a camera for optical measurements atached.
        /// </summary>
        public bool HasCamera { get; set; }

        /// <summary>
        /// Gets and sets the tool shape.
        /// </summary>
        public ToolShapeType ToolShapeType 
        { 
            // Only stores the shape. Set LastMeasurementResult_mm again to update the instruction
            // for it.
            get { return m_ToolShape; } 
            set { m_ToolShape = value; } 
        }

        /// <summary>
        /// Gets the orientation of the test line.
        /// </summary>
        public bool LineIsHorizontal
        {
            // Vertical is the only other choice, so false means vertical.
            get { return myHorizontalButton.Checked; }
        }

        /// <summary>
        /// Sets whether the form is busy; while busy the buttons are disabled.
        /// </summary>
        public bool Busy
        {
            set
            {
                // Only the three buttons are disabled. The line length box and the orientation
                // buttons stay editable while busy.
                ThreadSafeAccess.SetControlEnabled(myMillButton, !value);
                ThreadSafeAccess.SetControlEnabled(myToolButton, !value);
                ThreadSafeAccess.SetControlEnabled(myAcceptButton, !value);
            }
        }

        #endregion

        #region public Events

        /// <summary>
        /// This event is used to transmit the fact, that the user clicked on
        /// the 'Test milling width' - button on this form.
        /// </summary>
        public event EventHandler<EventArgs> MillALinePressed;

        /// <summary>
        /// This event is used to transmit the fact, that the user clicked on
        /// the 'Use another tool' - button on this form.
        /// </summary>
        public event EventHandler<EventArgs> ChangeTheToolPressed;

        /// <summary>
        /// This event is raised if the linelength has been changed.
        /// </summary>
        public event EventHandler<EventArgs> LineLengthChanged;

        /// <summary>
        /// This event is raised if the direction of the line changed.
        /// </summary>
        public event EventHandler<EventArgs> LineDirectionChanged;

        #endregion 

        #region private Methods

        /// <summary>
        /// This controller method is using the EventMillALinePressed raising method to
        /// transfer the fakt, that the user wants to start a line-milling process,
        /// to outside consumers of this controller.
        /// </summary>
        /// <param name="theSender">The object this raising-request is coming from.</param>
        /// <param name="theArgs">Some optional arguments this event might transport.</param>
        private void millButtonClick(object theSender, EventArgs theArgs)
        {
            // With no subscriber, the click does nothing.
            if (MillALinePressed != null)
            {
               MillALinePressed(theSender, theArgs);
            }
        }

        /// <summary>
        /// This controller method is using the EventToolButtonPressed raising method to
        /// transfer the fakt, that the user wants to change the tool,
        /// to outside consumers of this controller.
        /// </summary>
        /// <param name="theSender">The object this raising-request is coming from.</param>
        /// <param name="theArgs">Some optional arguments this event might transport.</param>
        private void toolButtonClick(object theSender, EventArgs theArgs)
        {
            // Same pattern as the mill button: with no subscriber, the click is ignored.
            if (ChangeTheToolPressed != null)
            {
                ChangeTheToolPressed(theSender, theArgs);
            }
        }

        /// <summary>
        /// The 'Accept measurement' button has been pressed --> 
        /// close this form with the result OK.
        /// </summary>
        /// <param name="theSender">The object this raising-request is coming from.</param>
        /// <param name="theArgs">Some optional arguments this event might transport.</param>
        private void acceptButtonClick(object theSender, EventArgs theArgs)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it with this result.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The linelength has been changed --> forward this state to outside consumers.
        /// </summary>
        /// <param name="theSender">The object this raising-request is coming from.</param>
        /// <param name="theArgs">Some optional arguments this event might transport.</param>
        private void lineLengthChanged(object theSender, EventArgs theArgs)
        {
            // Wired to the numeric box's ValueChanged. The change made in the constructor reaches
            // no subscriber, since none can be attached before construction ends.
            if (LineLengthChanged != null)
            {
                LineLengthChanged(theSender, theArgs);
            }
        }

        /// <summary>
        /// The line direction has been changed, forward this state to outside consumers.
        /// </summary>
        /// <param name="theSender">The object this raising-request is coming from.</param>
        /// <param name="theArgs">Some optional arguments this event might transport.</param>
        private void lineDirectionChanged(object theSender, EventArgs theArgs)
        {
            // Wired only to the horizontal button's CheckedChanged. Its state flips on every
            // switch between the two options, so each change of direction raises this once.
            if (LineDirectionChanged != null)
            {
                LineDirectionChanged(theSender, theArgs);
            }
        }

        /// <summary>
        /// Used to suppress the beeps that are caused when the keys ALT, F4 are pressed.
        /// </summary>
        /// <param name="theSender">The object this raising-request is coming from.</param>
        /// <param name="theArgs">Some optional arguments this event might transport.</param>
        private void onKeyDown(object theSender, KeyEventArgs theArgs)
        {
            // suppress beep sound when alt-4 is pressed
            if (theArgs.Alt && theArgs.KeyCode == Keys.F4)
            {
                // Marks Alt+F4 as handled in this key handler so that it does not beep.
                theArgs.Handled = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called, so the base form releases its own resources in both cases.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            CProGroupBox myMainFrame;
            instructionLabel = new CProLabel();
            myMillButton = new CProButton();
            myToolButton = new CProButton();
            myAcceptButton = new CProButton();
            myLineLength = new CProNumericUpDown();
            LineLengthLabel = new CProLabel();
            parameterGroupBox = new CProGroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            myVerticalButton = new CProRadioButton();
            myHorizontalButton = new CProRadioButton();
            myLineWidth = new CProLabel();
            lineWidthLabel = new CProLabel();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel3 = new TableLayoutPanel();
            myMainFrame = new CProGroupBox();
            myBaseMainPanel.SuspendLayout();
            myMainFrame.SuspendLayout();
            ((ISupportInitialize)myLineLength).BeginInit();
            parameterGroupBox.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            myBaseMainPanel.Controls.Add(tableLayoutPanel1);
            myBaseMainPanel.Size = new Size(616, 292);
            // 
            // myMainFrame
            // 
            myMainFrame.AutoSize = true;
            myMainFrame.BackColor = Color.Transparent;
            myMainFrame.BorderColor = Color.FromArgb(165, 165, 165);
            myMainFrame.Controls.Add(instructionLabel);
            myMainFrame.DisableColor = Color.FromArgb(204, 204, 204);
            myMainFrame.Dock = DockStyle.Fill;
            myMainFrame.Font = new Font("Arial", 9F);
            myMainFrame.ForeColor = Color.Black;
            myMainFrame.FrameColor = Color.FromArgb(127, 157, 185);
            myMainFrame.IsLocalizable = true;
            myMainFrame.Location = new Point(5, 5);
            myMainFrame.LocKey = "IDS_ManualMillingWidth_InstructionFrame";
            myMainFrame.Margin = new Padding(5);
            myMainFrame.Name = "myMainFrame";
            myMainFrame.Size = new Size(601, 103);
            myMainFrame.TabIndex = 8;
            myMainFrame.TabStop = false;
            myMainFrame.Text = "Instruction";
            myMainFrame.VisualTheme = StyleTheme.Custom;
            // 
            // instructionLabel
            // 
            instructionLabel.AutoSize = true;
            instructionLabel.BackColor = Color.Transparent;
            instructionLabel.Dock = DockStyle.Fill;
            instructionLabel.Font = new Font("Arial", 9F);
            instructionLabel.ForeColor = Color.Black;
            instructionLabel.IsLocalizable = true;
            instructionLabel.LabelType = LabelType.H3_Label;
            instructionLabel.Location = new Point(3, 19);
            instructionLabel.LocKey = "IDS_ManualMillingWidth_Instruction";
            instructionLabel.Name = "instructionLabel";
            instructionLabel.Size = new Size(299, 15);
            instructionLabel.TabIndex = 7;
            instructionLabel.Text = "Instruction";
            instructionLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            instructionLabel.UseScrollBar = false;
            instructionLabel.VisualTheme = StyleTheme.Custom;
            // 
            // myMillButton
            // 
            myMillButton.Anchor = AnchorStyles.Right;
            myMillButton.AutoSize = true;
            myMillButton.BackColor = Color.Transparent;
            myMillButton.DisableForeColor = Color.FromArgb(204, 204, 204);
            myMillButton.FillColor = Color.White;
            myMillButton.Font = new Font("Arial", 9F);
            myMillButton.ForeColor = Color.Black;
            myMillButton.GradientBottom = Color.FromArgb(165, 165, 165);
            myMillButton.GradientTop = Color.FromArgb(222, 222, 222);
            myMillButton.IsLocalizable = true;
            myMillButton.Location = new Point(18, 17);
            myMillButton.LocKey = "IDS_ManualMillingWidth_TestCutWidth";
            myMillButton.Margin = new Padding(12, 17, 12, 12);
            myMillButton.Name = "myMillButton";
            myMillButton.Padding = new Padding(1);
            myMillButton.PrimaryButton = false;
            myMillButton.Size = new Size(160, 29);
            myMillButton.SizePolicy = CProButtonStdWidth.Width160;
            myMillButton.TabIndex = 3;
            myMillButton.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myMillButton.UseVisualStyleBackColor = false;
            myMillButton.VisualTheme = StyleTheme.Custom;
            myMillButton.Click += new EventHandler(millButtonClick);
            // 
            // myToolButton
            // 
            myToolButton.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            myToolButton.AutoSize = true;
            myToolButton.BackColor = Color.Transparent;
            myToolButton.DisableForeColor = Color.FromArgb(204, 204, 204);
            myToolButton.FillColor = Color.White;
            myToolButton.Font = new Font("Arial", 9F);
            myToolButton.ForeColor = Color.Black;
            myToolButton.GradientBottom = Color.FromArgb(165, 165, 165);
            myToolButton.GradientTop = Color.FromArgb(222, 222, 222);
            myToolButton.IsLocalizable = true;
            myToolButton.Location = new Point(202, 17);
            myToolButton.LocKey = "IDS_ManualMillingWidth_UseAnotherTool";
            myToolButton.Margin = new Padding(12, 17, 12, 12);
            myToolButton.Name = "myToolButton";
            myToolButton.Padding = new Padding(1);
            myToolButton.PrimaryButton = false;
            myToolButton.Size = new Size(200, 29);
            myToolButton.SizePolicy = CProButtonStdWidth.Width200;
            myToolButton.TabIndex = 4;
            myToolButton.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myToolButton.UseVisualStyleBackColor = false;
            myToolButton.VisualTheme = StyleTheme.Custom;
            myToolButton.Click += new EventHandler(toolButtonClick);
            // 
            // myAcceptButton
            // 
            myAcceptButton.Anchor = AnchorStyles.Left;
            myAcceptButton.AutoSize = true;
            myAcceptButton.BackColor = Color.Transparent;
            myAcceptButton.DisableForeColor = Color.FromArgb(204, 204, 204);
            myAcceptButton.FillColor = Color.White;
            myAcceptButton.Font = new Font("Arial", 9F);
            myAcceptButton.ForeColor = Color.White;
            myAcceptButton.GradientBottom = Color.FromArgb(22, 79, 142);
            myAcceptButton.GradientTop = Color.FromArgb(0, 157, 224);
            myAcceptButton.IsLocalizable = true;
            myAcceptButton.Location = new Point(426, 17);
            myAcceptButton.LocKey = "IDS_ManualMillingWidth_AcceptMeasurement";
            myAcceptButton.Margin = new Padding(12, 17, 12, 12);
            myAcceptButton.Name = "myAcceptButton";
            myAcceptButton.Padding = new Padding(1);
            myAcceptButton.PrimaryButton = true;
            myAcceptButton.Size = new Size(160, 29);
            myAcceptButton.SizePolicy = CProButtonStdWidth.Width160;
            myAcceptButton.TabIndex = 5;
            myAcceptButton.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myAcceptButton.UseVisualStyleBackColor = false;
            myAcceptButton.VisualTheme = StyleTheme.Custom;
            myAcceptButton.Click += new EventHandler(acceptButtonClick);
            // 
            // myLineLength
            // 
            myLineLength.Anchor = AnchorStyles.Left;
            myLineLength.BackColor = Color.White;
            myLineLength.Font = new Font("Arial", 10.25F);
            myLineLength.ForeColor = Color.Black;
            myLineLength.Increment = 0d;
            myLineLength.Location = new Point(142, 30);
            myLineLength.Maximum = 1000000d;
            myLineLength.MeasureType = MeasureType.Length;
            myLineLength.Minimum = 0d;
            myLineLength.Name = "myLineLength";
            myLineLength.Size = new Size(69, 24);
            myLineLength.TabIndex = 9;
            myLineLength.TextAlign = HorizontalAlignment.Right;
            myLineLength.UserValue = 10d;
            myLineLength.ValueType = ValueRangeType.Positive;
            myLineLength.ValueChanged += new EventHandler(lineLengthChanged);
            // 
            // LineLengthLabel
            // 
            LineLengthLabel.Anchor = AnchorStyles.Right;
            LineLengthLabel.AutoSize = true;
            LineLengthLabel.BackColor = Color.Transparent;
            LineLengthLabel.Font = new Font("Arial", 9F);
            LineLengthLabel.ForeColor = Color.Black;
            LineLengthLabel.IsLocalizable = true;
            LineLengthLabel.LabelType = LabelType.H3_Label;
            LineLengthLabel.Location = new Point(31, 34);
            LineLengthLabel.LocKey = "IDS_ManualMillingWidth_LineLength";
            LineLengthLabel.Name = "LineLengthLabel";
            LineLengthLabel.Size = new Size(105, 15);
            LineLengthLabel.TabIndex = 10;
            LineLengthLabel.Text = "Line length:";
            LineLengthLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            LineLengthLabel.UseScrollBar = false;
            LineLengthLabel.VisualTheme = StyleTheme.Custom;
            // 
            // parameterGroupBox
            // 
            parameterGroupBox.AutoSize = true;
            parameterGroupBox.BackColor = Color.Transparent;
            parameterGroupBox.BorderColor = Color.FromArgb(165, 165, 165);
            parameterGroupBox.Controls.Add(tableLayoutPanel2);
            parameterGroupBox.DisableColor = Color.FromArgb(204, 204, 204);
            parameterGroupBox.Dock = DockStyle.Fill;
            parameterGroupBox.Font = new Font("Arial", 9F);
            parameterGroupBox.ForeColor = Color.Black;
            parameterGroupBox.FrameColor = Color.FromArgb(127, 157, 185);
            parameterGroupBox.IsLocalizable = true;
            parameterGroupBox.Location = new Point(5, 118);
            parameterGroupBox.LocKey = "IDS_ManualMillingWidth_Parameters";
            parameterGroupBox.Margin = new Padding(5);
            parameterGroupBox.Name = "parameterGroupBox";
            parameterGroupBox.Size = new Size(601, 79);
            parameterGroupBox.TabIndex = 11;
            parameterGroupBox.TabStop = false;
            parameterGroupBox.VisualTheme = StyleTheme.Custom;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.ColumnCount = 3;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(myVerticalButton, 2, 1);
            tableLayoutPanel2.Controls.Add(myHorizontalButton, 2, 0);
            tableLayoutPanel2.Controls.Add(myLineWidth, 1, 0);
            tableLayoutPanel2.Controls.Add(myLineLength, 1, 1);
            tableLayoutPanel2.Controls.Add(lineWidthLabel, 0, 0);
            tableLayoutPanel2.Controls.Add(LineLengthLabel, 0, 1);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 19);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 3;
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new Size(595, 57);
            tableLayoutPanel2.TabIndex = 16;
            // 
            // myVerticalButton
            // 
            myVerticalButton.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            myVerticalButton.AutoSize = true;
            myVerticalButton.BackColor = Color.Transparent;
            myVerticalButton.DisableForeColor = Color.FromArgb(204, 204, 204);
            myVerticalButton.Font = new Font("Arial", 9F);
            myVerticalButton.ForeColor = Color.Black;
            myVerticalButton.GradientBottom = Color.FromArgb(22, 79, 142);
            myVerticalButton.GradientTop = Color.FromArgb(0, 157, 224);
            myVerticalButton.IsLocalizable = true;
            myVerticalButton.Location = new Point(229, 31);
            myVerticalButton.LocKey = "IDS_ManualMillingWidth_Vertical";
            myVerticalButton.Margin = new Padding(15, 3, 3, 3);
            myVerticalButton.Name = "myVerticalButton";
            myVerticalButton.Size = new Size(363, 21);
            myVerticalButton.TabIndex = 15;
            myVerticalButton.Text = "Vertical";
            myVerticalButton.TextRendering = TextRenderingHint.ClearTypeGridFit;
            myVerticalButton.UseVisualStyleBackColor = false;
            myVerticalButton.VisualTheme = StyleTheme.Custom;
            // 
            // myHorizontalButton
            // 
            myHorizontalButton.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            myHorizontalButton.AutoSize = true;
            myHorizontalButton.BackColor = Color.Transparent;
            myHorizontalButton.Checked = true;
            myHorizontalButton.DisableForeColor = Color.FromArgb(204, 204, 204);
            myHorizontalButton.Font = new Font("Arial", 9F);
            myHorizontalButton.ForeColor = Color.Black;
            myHorizontalButton.GradientBottom = Color.FromArgb(22, 79, 142);
            myHorizontalButton.GradientTop = Color.FromArgb(0, 157, 224);
            myHorizontalButton.IsLocalizable = true;
            myHorizontalButton.Location = new Point(229, 3);
            myHorizontalButton.LocKey = "IDS_ManualMillingWidth_Horizontal";
            myHorizontalButton.Margin = new Padding(15, 3, 3, 3);
            myHorizontalButton.Name = "myHorizontalButton";
            myHorizontalButton.Size = new Size(363, 21);
            myHorizontalButton.TabIndex = 14;
            myHorizontalButton.TabStop = true;
            myHorizontalButton.Text = "Horizontal";
            myHorizontalButton.TextRendering = TextRenderingHint.ClearTypeGridFit;
            myHorizontalButton.UseVisualStyleBackColor = false;
            myHorizontalButton.VisualTheme = StyleTheme.Custom;
            myHorizontalButton.CheckedChanged += new EventHandler(lineDirectionChanged);
            // 
            // myLineWidth
            // 
            myLineWidth.Anchor = AnchorStyles.Left;
            myLineWidth.AutoSize = true;
            myLineWidth.BackColor = Color.Transparent;
            myLineWidth.Font = new Font("Arial", 9F);
            myLineWidth.ForeColor = Color.Black;
            myLineWidth.IsLocalizable = false;
            myLineWidth.LabelType = LabelType.H3_Label;
            myLineWidth.Location = new Point(142, 6);
            myLineWidth.LocKey = "";
            myLineWidth.Name = "myLineWidth";
            myLineWidth.Size = new Size(47, 15);
            myLineWidth.TabIndex = 12;
            myLineWidth.Text = "0.000";
            myLineWidth.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myLineWidth.UseScrollBar = false;
            myLineWidth.VisualTheme = StyleTheme.Custom;
            // 
            // lineWidthLabel
            // 
            lineWidthLabel.Anchor = AnchorStyles.Right;
            lineWidthLabel.AutoSize = true;
            lineWidthLabel.BackColor = Color.Transparent;
            lineWidthLabel.Font = new Font("Arial", 9F);
            lineWidthLabel.ForeColor = Color.Black;
            lineWidthLabel.IsLocalizable = true;
            lineWidthLabel.LabelType = LabelType.H3_Label;
            lineWidthLabel.Location = new Point(3, 6);
            lineWidthLabel.LocKey = "IDS_ManualMillingWidth_LineWidth";
            lineWidthLabel.Name = "lineWidthLabel";
            lineWidthLabel.Size = new Size(133, 15);
            lineWidthLabel.TabIndex = 11;
            lineWidthLabel.Text = "Line width:";
            lineWidthLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            lineWidthLabel.UseScrollBar = false;
            lineWidthLabel.VisualTheme = StyleTheme.Custom;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(parameterGroupBox, 0, 1);
            tableLayoutPanel1.Controls.Add(myMainFrame, 0, 0);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 0, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 26);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(611, 266);
            tableLayoutPanel1.TabIndex = 12;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.AutoSize = true;
            tableLayoutPanel3.ColumnCount = 5;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel3.Controls.Add(myAcceptButton, 3, 0);
            tableLayoutPanel3.Controls.Add(myMillButton, 1, 0);
            tableLayoutPanel3.Controls.Add(myToolButton, 2, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(3, 205);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new Size(605, 58);
            tableLayoutPanel3.TabIndex = 12;
            // 
            // FormManualMillingWidth
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Resizable = false;
            ClientSize = new Size(622, 302);
            CloseIconVisible = false;
            LocKey = "IDS_ManualMillingWidth_WindowTitle";
            Name = "FormManualMillingWidth";
            KeyDown += new KeyEventHandler(onKeyDown);
            myBaseMainPanel.ResumeLayout(false);
            myBaseMainPanel.PerformLayout();
            myMainFrame.ResumeLayout(false);
            myMainFrame.PerformLayout();
            ((ISupportInitialize)myLineLength).EndInit();
            parameterGroupBox.ResumeLayout(false);
            parameterGroupBox.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
