using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.Machines.UI
{
    partial class FormTeachLSCPositionToolSensorDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTeachLSCPositionToolSensorDialog));
            this.m_ButtonOne = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.m_ButtonTwo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.m_ButtonSaveExit = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.m_ButtonMeasure = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.m_NumericDiameter = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.m_NumericY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.m_NumericX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.m_NumericDepth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.m_NumericRotation = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.cProLabel2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.cProLabel1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.m_CheckBoxEnableLSC = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.m_ButtonMoveToPos = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.m_ButtonToolPickup = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myBaseMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericDiameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericRotation)).BeginInit();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.m_ButtonToolPickup);
            this.myBaseMainPanel.Controls.Add(this.m_ButtonMoveToPos);
            this.myBaseMainPanel.Controls.Add(this.m_CheckBoxEnableLSC);
            this.myBaseMainPanel.Controls.Add(this.m_NumericRotation);
            this.myBaseMainPanel.Controls.Add(this.cProLabel2);
            this.myBaseMainPanel.Controls.Add(this.cProLabel1);
            this.myBaseMainPanel.Controls.Add(this.m_NumericDiameter);
            this.myBaseMainPanel.Controls.Add(this.m_NumericY);
            this.myBaseMainPanel.Controls.Add(this.m_NumericX);
            this.myBaseMainPanel.Controls.Add(this.m_NumericDepth);
            this.myBaseMainPanel.Controls.Add(this.m_ButtonSaveExit);
            this.myBaseMainPanel.Controls.Add(this.m_ButtonMeasure);
            this.myBaseMainPanel.Controls.Add(this.m_ButtonTwo);
            this.myBaseMainPanel.Controls.Add(this.m_ButtonOne);
            this.myBaseMainPanel.Size = new System.Drawing.Size(608, 456);
            // 
            // m_ButtonOne
            // 
            this.m_ButtonOne.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonOne.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_ButtonOne.FillColor = System.Drawing.Color.White;
            this.m_ButtonOne.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_ButtonOne.ForeColor = System.Drawing.Color.Black;
            this.m_ButtonOne.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.m_ButtonOne.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_ButtonOne.IsLocalizable = true;
            this.m_ButtonOne.LocKey = "S_STEP5_APPROACH_HEIGHT";
            this.m_ButtonOne.Location = new System.Drawing.Point(116, 147);
            this.m_ButtonOne.Name = "m_ButtonOne";
            this.m_ButtonOne.PrimaryButton = false;
            this.m_ButtonOne.Size = new System.Drawing.Size(80, 29);
            this.m_ButtonOne.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Medium;
            this.m_ButtonOne.TabIndex = 0;
            this.m_ButtonOne.Text = "";
            this.m_ButtonOne.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_ButtonOne.UseVisualStyleBackColor = false;
            this.m_ButtonOne.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            this.m_ButtonOne.Click += new System.EventHandler(this.m_ButtonOne_Click);
            // 
            // m_ButtonTwo
            // 
            this.m_ButtonTwo.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonTwo.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_ButtonTwo.FillColor = System.Drawing.Color.White;
            this.m_ButtonTwo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_ButtonTwo.ForeColor = System.Drawing.Color.Black;
            this.m_ButtonTwo.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.m_ButtonTwo.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_ButtonTwo.IsLocalizable = true;
            this.m_ButtonTwo.LocKey = "T_TIP9";
            this.m_ButtonTwo.Location = new System.Drawing.Point(116, 182);
            this.m_ButtonTwo.Name = "m_ButtonTwo";
            this.m_ButtonTwo.PrimaryButton = false;
            this.m_ButtonTwo.Size = new System.Drawing.Size(80, 29);
            this.m_ButtonTwo.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Medium;
            this.m_ButtonTwo.TabIndex = 1;
            this.m_ButtonTwo.Text = "";
            this.m_ButtonTwo.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_ButtonTwo.UseVisualStyleBackColor = false;
            this.m_ButtonTwo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            this.m_ButtonTwo.Click += new System.EventHandler(this.m_ButtonTwo_Click);
            // 
            // m_ButtonSaveExit
            // 
            this.m_ButtonSaveExit.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonSaveExit.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_ButtonSaveExit.FillColor = System.Drawing.Color.White;
            this.m_ButtonSaveExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_ButtonSaveExit.ForeColor = System.Drawing.Color.Black;
            this.m_ButtonSaveExit.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.m_ButtonSaveExit.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_ButtonSaveExit.IsLocalizable = true;
            this.m_ButtonSaveExit.LocKey = "T_TIP10";
            this.m_ButtonSaveExit.Location = new System.Drawing.Point(113, 271);
            this.m_ButtonSaveExit.Name = "m_ButtonSaveExit";
            this.m_ButtonSaveExit.PrimaryButton = false;
            this.m_ButtonSaveExit.Size = new System.Drawing.Size(80, 29);
            this.m_ButtonSaveExit.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Medium;
            this.m_ButtonSaveExit.TabIndex = 4;
            this.m_ButtonSaveExit.Text = "";
            this.m_ButtonSaveExit.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_ButtonSaveExit.UseVisualStyleBackColor = false;
            this.m_ButtonSaveExit.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            this.m_ButtonSaveExit.Click += new System.EventHandler(this.m_ButtonSaveExit_Click);
            // 
            // m_ButtonMeasure
            // 
            this.m_ButtonMeasure.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonMeasure.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_ButtonMeasure.FillColor = System.Drawing.Color.White;
            this.m_ButtonMeasure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_ButtonMeasure.ForeColor = System.Drawing.Color.Black;
            this.m_ButtonMeasure.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.m_ButtonMeasure.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_ButtonMeasure.IsLocalizable = true;
            this.m_ButtonMeasure.LocKey = "B_READ SPECIMEN";
            this.m_ButtonMeasure.Location = new System.Drawing.Point(113, 235);
            this.m_ButtonMeasure.Name = "m_ButtonMeasure";
            this.m_ButtonMeasure.PrimaryButton = false;
            this.m_ButtonMeasure.Size = new System.Drawing.Size(80, 29);
            this.m_ButtonMeasure.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Medium;
            this.m_ButtonMeasure.TabIndex = 3;
            this.m_ButtonMeasure.Text = "";
            this.m_ButtonMeasure.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_ButtonMeasure.UseVisualStyleBackColor = false;
            this.m_ButtonMeasure.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            this.m_ButtonMeasure.Click += new System.EventHandler(this.m_ButtonMeasure_Click);
            // 
            // m_NumericDiameter
            // 
            this.m_NumericDiameter.BackColor = System.Drawing.Color.White;
            this.m_NumericDiameter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_NumericDiameter.ForeColor = System.Drawing.Color.Black;
            this.m_NumericDiameter.Increment = double.Parse("0", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericDiameter.Location = new System.Drawing.Point(113, 351);
            this.m_NumericDiameter.Maximum = double.Parse("5", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericDiameter.Minimum = double.Parse("0", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericDiameter.Name = "m_NumericDiameter";
            this.m_NumericDiameter.Size = new System.Drawing.Size(120, 23);
            this.m_NumericDiameter.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("m_NumericDiameter.StepValues")));
            this.m_NumericDiameter.TabIndex = 8;
            this.m_NumericDiameter.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeters, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.m_NumericDiameter.UserValue = 0D;
            this.m_NumericDiameter.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            // 
            // m_NumericY
            // 
            this.m_NumericY.BackColor = System.Drawing.Color.White;
            this.m_NumericY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_NumericY.ForeColor = System.Drawing.Color.Black;
            this.m_NumericY.Increment = double.Parse("0", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericY.Location = new System.Drawing.Point(415, 240);
            this.m_NumericY.Maximum = double.PositiveInfinity;
            this.m_NumericY.Minimum = double.NegativeInfinity;
            this.m_NumericY.Name = "m_NumericY";
            this.m_NumericY.Size = new System.Drawing.Size(120, 23);
            this.m_NumericY.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("m_NumericY.StepValues")));
            this.m_NumericY.TabIndex = 7;
            this.m_NumericY.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeters, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.m_NumericY.UserValue = 0D;
            this.m_NumericY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            // 
            // m_NumericX
            // 
            this.m_NumericX.BackColor = System.Drawing.Color.White;
            this.m_NumericX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_NumericX.ForeColor = System.Drawing.Color.Black;
            this.m_NumericX.Increment = double.Parse("0.001", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericX.Location = new System.Drawing.Point(275, 240);
            this.m_NumericX.Maximum = double.PositiveInfinity;
            this.m_NumericX.Minimum = double.NegativeInfinity;
            this.m_NumericX.Name = "m_NumericX";
            this.m_NumericX.Size = new System.Drawing.Size(120, 23);
            this.m_NumericX.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("m_NumericX.StepValues")));
            this.m_NumericX.TabIndex = 6;
            this.m_NumericX.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeters, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.m_NumericX.UserValue = 0D;
            this.m_NumericX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            // 
            // m_NumericDepth
            // 
            this.m_NumericDepth.BackColor = System.Drawing.Color.White;
            this.m_NumericDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_NumericDepth.ForeColor = System.Drawing.Color.Black;
            this.m_NumericDepth.Increment = double.Parse("0.001", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericDepth.Location = new System.Drawing.Point(275, 187);
            this.m_NumericDepth.Maximum = double.Parse("5", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericDepth.Minimum = double.Parse("0", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericDepth.Name = "m_NumericDepth";
            this.m_NumericDepth.Size = new System.Drawing.Size(120, 23);
            this.m_NumericDepth.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("m_NumericDepth.StepValues")));
            this.m_NumericDepth.TabIndex = 5;
            this.m_NumericDepth.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeters, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.m_NumericDepth.UserValue = 0.01D;
            this.m_NumericDepth.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            // 
            // m_NumericRotation
            // 
            this.m_NumericRotation.BackColor = System.Drawing.Color.White;
            this.m_NumericRotation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_NumericRotation.ForeColor = System.Drawing.Color.Black;
            this.m_NumericRotation.Increment = double.Parse("0", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericRotation.Location = new System.Drawing.Point(302, 351);
            this.m_NumericRotation.Maximum = double.Parse("100000", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericRotation.Minimum = double.Parse("1000", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
            this.m_NumericRotation.Name = "m_NumericRotation";
            this.m_NumericRotation.Size = new System.Drawing.Size(120, 23);
            this.m_NumericRotation.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("m_NumericRotation.StepValues")));
            this.m_NumericRotation.TabIndex = 11;
            this.m_NumericRotation.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeters, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.m_NumericRotation.UserValue = 30000D;
            this.m_NumericRotation.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            // 
            // cProLabel2
            // 
            this.cProLabel2.AutoSize = true;
            this.cProLabel2.BackColor = System.Drawing.Color.Transparent;
            this.cProLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProLabel2.ForeColor = System.Drawing.Color.Black;
            this.cProLabel2.IsLocalizable = true;
            this.cProLabel2.LocKey = "S_VIEW_GOTODESIGN";
            this.cProLabel2.Location = new System.Drawing.Point(299, 329);
            this.cProLabel2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Large;
            this.cProLabel2.Name = "cProLabel2";
            this.cProLabel2.Size = new System.Drawing.Size(52, 15);
            this.cProLabel2.TabIndex = 10;
            this.cProLabel2.Text = "";
            this.cProLabel2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel2.UseScrollBar = false;
            this.cProLabel2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            // 
            // cProLabel1
            // 
            this.cProLabel1.AutoSize = true;
            this.cProLabel1.BackColor = System.Drawing.Color.Transparent;
            this.cProLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProLabel1.ForeColor = System.Drawing.Color.Black;
            this.cProLabel1.IsLocalizable = true;
            this.cProLabel1.LocKey = "I_DIAMTER_DESC_LS";
            this.cProLabel1.Location = new System.Drawing.Point(113, 330);
            this.cProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Large;
            this.cProLabel1.Name = "cProLabel1";
            this.cProLabel1.Size = new System.Drawing.Size(121, 15);
            this.cProLabel1.TabIndex = 9;
            this.cProLabel1.Text = "";
            this.cProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel1.UseScrollBar = false;
            this.cProLabel1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            // 
            // m_CheckBoxEnableLSC
            // 
            this.m_CheckBoxEnableLSC.AutoSize = true;
            this.m_CheckBoxEnableLSC.BackColor = System.Drawing.Color.Transparent;
            this.m_CheckBoxEnableLSC.ButtonCheckedColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_CheckBoxEnableLSC.ButtonContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.m_CheckBoxEnableLSC.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_CheckBoxEnableLSC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_CheckBoxEnableLSC.ForeColor = System.Drawing.Color.Black;
            this.m_CheckBoxEnableLSC.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.m_CheckBoxEnableLSC.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.m_CheckBoxEnableLSC.IsLocalizable = true;
            this.m_CheckBoxEnableLSC.LocKey = "S_STEP2_TOOL";
            this.m_CheckBoxEnableLSC.Location = new System.Drawing.Point(113, 393);
            this.m_CheckBoxEnableLSC.Name = "m_CheckBoxEnableLSC";
            this.m_CheckBoxEnableLSC.Size = new System.Drawing.Size(171, 25);
            this.m_CheckBoxEnableLSC.TabIndex = 12;
            this.m_CheckBoxEnableLSC.Text = "";
            this.m_CheckBoxEnableLSC.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_CheckBoxEnableLSC.UseVisualStyleBackColor = false;
            this.m_CheckBoxEnableLSC.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            this.m_CheckBoxEnableLSC.CheckedChanged += new System.EventHandler(this.m_CheckBoxEnableLSC_CheckedChanged);
            // 
            // m_ButtonMoveToPos
            // 
            this.m_ButtonMoveToPos.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonMoveToPos.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_ButtonMoveToPos.FillColor = System.Drawing.Color.White;
            this.m_ButtonMoveToPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_ButtonMoveToPos.ForeColor = System.Drawing.Color.Black;
            this.m_ButtonMoveToPos.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.m_ButtonMoveToPos.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_ButtonMoveToPos.IsLocalizable = true;
            this.m_ButtonMoveToPos.LocKey = "T_TIP4";
            this.m_ButtonMoveToPos.Location = new System.Drawing.Point(116, 76);
            this.m_ButtonMoveToPos.Name = "m_ButtonMoveToPos";
            this.m_ButtonMoveToPos.PrimaryButton = false;
            this.m_ButtonMoveToPos.Size = new System.Drawing.Size(120, 29);
            this.m_ButtonMoveToPos.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Medium;
            this.m_ButtonMoveToPos.TabIndex = 13;
            this.m_ButtonMoveToPos.Text = "";
            this.m_ButtonMoveToPos.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_ButtonMoveToPos.UseVisualStyleBackColor = true;
            this.m_ButtonMoveToPos.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            this.m_ButtonMoveToPos.Click += new System.EventHandler(this.m_ButtonMoveToPos_Click);
            // 
            // m_ButtonToolPickup
            // 
            this.m_ButtonToolPickup.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonToolPickup.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_ButtonToolPickup.FillColor = System.Drawing.Color.White;
            this.m_ButtonToolPickup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_ButtonToolPickup.ForeColor = System.Drawing.Color.Black;
            this.m_ButtonToolPickup.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.m_ButtonToolPickup.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.m_ButtonToolPickup.IsLocalizable = true;
            this.m_ButtonToolPickup.LocKey = "S_STEP2_PICKUP";
            this.m_ButtonToolPickup.Location = new System.Drawing.Point(116, 112);
            this.m_ButtonToolPickup.Name = "m_ButtonToolPickup";
            this.m_ButtonToolPickup.PrimaryButton = false;
            this.m_ButtonToolPickup.Size = new System.Drawing.Size(120, 29);
            this.m_ButtonToolPickup.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Medium;
            this.m_ButtonToolPickup.TabIndex = 14;
            this.m_ButtonToolPickup.Text = "";
            this.m_ButtonToolPickup.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_ButtonToolPickup.UseVisualStyleBackColor = true;
            this.m_ButtonToolPickup.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.New;
            this.m_ButtonToolPickup.Click += new System.EventHandler(this.m_ButtonToolPickup_Click);
            // 
            // FormTeachLSCPositionToolSensorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 466);
            this.Name = "FormTeachLSCPositionToolSensorDialog";
            this.Text = "S_STEP1_TITLE";
            this.myBaseMainPanel.ResumeLayout(false);
            this.myBaseMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericDiameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumericRotation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_ButtonOne;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_ButtonTwo;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_ButtonSaveExit;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_ButtonMeasure;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown m_NumericDiameter;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown m_NumericY;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown m_NumericX;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown m_NumericDepth;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown m_NumericRotation;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel2;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox m_CheckBoxEnableLSC;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_ButtonMoveToPos;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_ButtonToolPickup;
    }
}
