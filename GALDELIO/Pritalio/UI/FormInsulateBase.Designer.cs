namespace GALDELIO.Pritalio.UI
{
    partial class FormInsulateBase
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.myOptionsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myPrimToolCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myAvailableToolsList = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckedListBox();
            this.label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.label1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelAvailableTools = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.mySrcCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
            this.myRuboutTypeCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.label5 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.label6 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.label9 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.label10 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myPrimWidthSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myPadsWidthSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myRuboutObjectsCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
            this.myTolSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myDesignRuleCheckChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myIsOptimized = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myEnforceInsulationChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myInnerIsoChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myReplaceExistingToolpathChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.mySpikesChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myPadsChannels = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.cProLabel1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myOptionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myPrimWidthSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myPadsWidthSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myTolSpn)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myPadsChannels)).BeginInit();
            this.SuspendLayout();
            // 
            // myOptionsPanel
            // 
            this.myOptionsPanel.AutoSize = true;
            this.myOptionsPanel.BackColor = System.Drawing.Color.White;
            this.myOptionsPanel.ColumnCount = 7;
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.Controls.Add(this.myPrimToolCombo, 1, 1);
            this.myOptionsPanel.Controls.Add(this.myAvailableToolsList, 1, 2);
            this.myOptionsPanel.Controls.Add(this.label2, 0, 0);
            this.myOptionsPanel.Controls.Add(this.label1, 0, 1);
            this.myOptionsPanel.Controls.Add(this.labelAvailableTools, 0, 2);
            this.myOptionsPanel.Controls.Add(this.mySrcCombo, 1, 0);
            this.myOptionsPanel.Controls.Add(this.myRuboutTypeCombo, 4, 2);
            this.myOptionsPanel.Controls.Add(this.label5, 2, 0);
            this.myOptionsPanel.Controls.Add(this.label6, 2, 1);
            this.myOptionsPanel.Controls.Add(this.label9, 2, 2);
            this.myOptionsPanel.Controls.Add(this.label10, 2, 3);
            this.myOptionsPanel.Controls.Add(this.myPrimWidthSpn, 3, 0);
            this.myOptionsPanel.Controls.Add(this.myPadsWidthSpn, 3, 1);
            this.myOptionsPanel.Controls.Add(this.myRuboutObjectsCombo, 3, 2);
            this.myOptionsPanel.Controls.Add(this.myTolSpn, 3, 3);
            this.myOptionsPanel.Controls.Add(this.tableLayoutPanel1, 2, 4);
            this.myOptionsPanel.Controls.Add(this.myPadsChannels, 4, 1);
            this.myOptionsPanel.Controls.Add(this.cProLabel1, 5, 1);
            this.myOptionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myOptionsPanel.Location = new System.Drawing.Point(0, 0);
            this.myOptionsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myOptionsPanel.Name = "myOptionsPanel";
            this.myOptionsPanel.RowCount = 6;
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myOptionsPanel.Size = new System.Drawing.Size(860, 230);
            this.myOptionsPanel.TabIndex = 66;
            // 
            // myPrimToolCombo
            // 
            this.myPrimToolCombo.BackColor = System.Drawing.Color.White;
            this.myPrimToolCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPrimToolCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myPrimToolCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myPrimToolCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myPrimToolCombo.ForeColor = System.Drawing.Color.Black;
            this.myPrimToolCombo.FormattingEnabled = true;
            this.myPrimToolCombo.Location = new System.Drawing.Point(141, 33);
            this.myPrimToolCombo.Name = "myPrimToolCombo";
            this.myPrimToolCombo.Size = new System.Drawing.Size(194, 24);
            this.myPrimToolCombo.TabIndex = 9;
            this.myPrimToolCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myPrimToolCombo.SelectedIndexChanged += new System.EventHandler(this.onPrimaryToolChanged);
            // 
            // myAvailableToolsList
            // 
            this.myAvailableToolsList.BackColor = System.Drawing.Color.White;
            this.myAvailableToolsList.CheckOnClick = true;
            this.myAvailableToolsList.DisableUnchecks = true;
            this.myAvailableToolsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myAvailableToolsList.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myAvailableToolsList.ForeColor = System.Drawing.Color.Black;
            this.myAvailableToolsList.FormattingEnabled = true;
            this.myAvailableToolsList.Location = new System.Drawing.Point(141, 63);
            this.myAvailableToolsList.LocKey = "";
            this.myAvailableToolsList.Name = "myAvailableToolsList";
            this.myOptionsPanel.SetRowSpan(this.myAvailableToolsList, 4);
            this.myAvailableToolsList.Size = new System.Drawing.Size(194, 148);
            this.myAvailableToolsList.TabIndex = 10;
            this.myAvailableToolsList.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.IsLocalizable = true;
            this.label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.label2.Location = new System.Drawing.Point(3, 7);
            this.label2.LocKey = "Source objects";
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 15);
            this.label2.TabIndex = 42;
            this.label2.Text = "Source objects";
            this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label2.UseScrollBar = false;
            this.label2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.IsLocalizable = true;
            this.label1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.label1.Location = new System.Drawing.Point(3, 37);
            this.label1.LocKey = "Primary tool";
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 15);
            this.label1.TabIndex = 65;
            this.label1.Text = "Primary tool";
            this.label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label1.UseScrollBar = false;
            this.label1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // labelAvailableTools
            // 
            this.labelAvailableTools.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAvailableTools.AutoSize = true;
            this.labelAvailableTools.BackColor = System.Drawing.Color.Transparent;
            this.labelAvailableTools.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelAvailableTools.ForeColor = System.Drawing.Color.Black;
            this.labelAvailableTools.IsLocalizable = true;
            this.labelAvailableTools.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.labelAvailableTools.Location = new System.Drawing.Point(3, 67);
            this.labelAvailableTools.LocKey = "Available tools";
            this.labelAvailableTools.Name = "labelAvailableTools";
            this.labelAvailableTools.Size = new System.Drawing.Size(132, 15);
            this.labelAvailableTools.TabIndex = 46;
            this.labelAvailableTools.Text = "Available tools";
            this.labelAvailableTools.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelAvailableTools.UseScrollBar = false;
            this.labelAvailableTools.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // mySrcCombo
            // 
            this.mySrcCombo.BackColor = System.Drawing.Color.White;
            this.mySrcCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySrcCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mySrcCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mySrcCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySrcCombo.ForeColor = System.Drawing.Color.Black;
            this.mySrcCombo.FormattingEnabled = true;
            this.mySrcCombo.Items.AddRange(new object[] {
            "Object 1",
            "Object 2",
            "Object 3",
            "Object 4"});
            this.mySrcCombo.Location = new System.Drawing.Point(141, 3);
            this.mySrcCombo.Name = "mySrcCombo";
            this.mySrcCombo.Size = new System.Drawing.Size(194, 24);
            this.mySrcCombo.TabIndex = 7;
            this.mySrcCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myRuboutTypeCombo
            // 
            this.myRuboutTypeCombo.BackColor = System.Drawing.Color.White;
            this.myOptionsPanel.SetColumnSpan(this.myRuboutTypeCombo, 2);
            this.myRuboutTypeCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myRuboutTypeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myRuboutTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myRuboutTypeCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myRuboutTypeCombo.ForeColor = System.Drawing.Color.Black;
            this.myRuboutTypeCombo.FormattingEnabled = true;
            this.myRuboutTypeCombo.Location = new System.Drawing.Point(669, 63);
            this.myRuboutTypeCombo.Name = "myRuboutTypeCombo";
            this.myRuboutTypeCombo.Size = new System.Drawing.Size(188, 24);
            this.myRuboutTypeCombo.TabIndex = 13;
            this.myRuboutTypeCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.IsLocalizable = true;
            this.label5.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.label5.Location = new System.Drawing.Point(341, 7);
            this.label5.LocKey = "Primary width";
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(142, 15);
            this.label5.TabIndex = 48;
            this.label5.Text = "Primary width";
            this.label5.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label5.UseScrollBar = false;
            this.label5.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.IsLocalizable = true;
            this.label6.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.label6.Location = new System.Drawing.Point(341, 37);
            this.label6.LocKey = "Pads width";
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(133, 15);
            this.label6.TabIndex = 50;
            this.label6.Text = "Pads width";
            this.label6.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label6.UseScrollBar = false;
            this.label6.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.IsLocalizable = true;
            this.label9.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.label9.Location = new System.Drawing.Point(341, 67);
            this.label9.LocKey = "Rubout";
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 15);
            this.label9.TabIndex = 59;
            this.label9.Text = "Rubout";
            this.label9.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label9.UseScrollBar = false;
            this.label9.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.IsLocalizable = true;
            this.label10.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.label10.Location = new System.Drawing.Point(341, 97);
            this.label10.LocKey = "Tolerance";
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(97, 15);
            this.label10.TabIndex = 61;
            this.label10.Text = "Tolerance";
            this.label10.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label10.UseScrollBar = false;
            this.label10.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myPrimWidthSpn
            // 
            this.myPrimWidthSpn.BackColor = System.Drawing.Color.White;
            this.myPrimWidthSpn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPrimWidthSpn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myPrimWidthSpn.ForeColor = System.Drawing.Color.Black;
            this.myPrimWidthSpn.Increment = 0D;
            this.myPrimWidthSpn.Location = new System.Drawing.Point(489, 3);
            this.myPrimWidthSpn.Maximum = 100D;
            this.myPrimWidthSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myPrimWidthSpn.Minimum = 0D;
            this.myPrimWidthSpn.Name = "myPrimWidthSpn";
            this.myPrimWidthSpn.Size = new System.Drawing.Size(174, 23);
            this.myPrimWidthSpn.TabIndex = 66;
            this.myPrimWidthSpn.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeter, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.myPrimWidthSpn.UserValue = 0D;
            this.myPrimWidthSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.NonNegative;
            this.myPrimWidthSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myPadsWidthSpn
            // 
            this.myPadsWidthSpn.BackColor = System.Drawing.Color.White;
            this.myPadsWidthSpn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPadsWidthSpn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myPadsWidthSpn.ForeColor = System.Drawing.Color.Black;
            this.myPadsWidthSpn.Increment = 0D;
            this.myPadsWidthSpn.Location = new System.Drawing.Point(489, 33);
            this.myPadsWidthSpn.Maximum = 100D;
            this.myPadsWidthSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myPadsWidthSpn.Minimum = 0D;
            this.myPadsWidthSpn.Name = "myPadsWidthSpn";
            this.myPadsWidthSpn.Size = new System.Drawing.Size(174, 23);
            this.myPadsWidthSpn.TabIndex = 67;
            this.myPadsWidthSpn.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeter, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.myPadsWidthSpn.UserValue = 0D;
            this.myPadsWidthSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.NonNegative;
            this.myPadsWidthSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myPadsWidthSpn.ValueChanged += new System.EventHandler(this.onPadsWidthChanged);
            // 
            // myRuboutObjectsCombo
            // 
            this.myRuboutObjectsCombo.BackColor = System.Drawing.Color.White;
            this.myRuboutObjectsCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myRuboutObjectsCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myRuboutObjectsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myRuboutObjectsCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myRuboutObjectsCombo.ForeColor = System.Drawing.Color.Black;
            this.myRuboutObjectsCombo.FormattingEnabled = true;
            this.myRuboutObjectsCombo.Items.AddRange(new object[] {
            "Object 1",
            "Object 2",
            "Object 3",
            "Object 4",
            "Object 5"});
            this.myRuboutObjectsCombo.Location = new System.Drawing.Point(489, 63);
            this.myRuboutObjectsCombo.Name = "myRuboutObjectsCombo";
            this.myRuboutObjectsCombo.Size = new System.Drawing.Size(174, 24);
            this.myRuboutObjectsCombo.TabIndex = 72;
            this.myRuboutObjectsCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myTolSpn
            // 
            this.myTolSpn.BackColor = System.Drawing.Color.White;
            this.myTolSpn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTolSpn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myTolSpn.ForeColor = System.Drawing.Color.Black;
            this.myTolSpn.Increment = 0D;
            this.myTolSpn.Location = new System.Drawing.Point(489, 93);
            this.myTolSpn.Maximum = 0.1D;
            this.myTolSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myTolSpn.Minimum = 0.001D;
            this.myTolSpn.Name = "myTolSpn";
            this.myTolSpn.Size = new System.Drawing.Size(174, 23);
            this.myTolSpn.TabIndex = 71;
            this.myTolSpn.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeter, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.myTolSpn.UserValue = 0.001D;
            this.myTolSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Positive;
            this.myTolSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.myOptionsPanel.SetColumnSpan(this.tableLayoutPanel1, 5);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.myDesignRuleCheckChk, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.myIsOptimized, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myEnforceInsulationChk, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.myInnerIsoChk, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.myReplaceExistingToolpathChk, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.mySpikesChk, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(338, 119);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(522, 124);
            this.tableLayoutPanel1.TabIndex = 77;
            // 
            // myDesignRuleCheckChk
            // 
            this.myDesignRuleCheckChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myDesignRuleCheckChk.AutoSize = true;
            this.myDesignRuleCheckChk.BackColor = System.Drawing.Color.Transparent;
            this.myDesignRuleCheckChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myDesignRuleCheckChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myDesignRuleCheckChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myDesignRuleCheckChk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myDesignRuleCheckChk.ForeColor = System.Drawing.Color.Black;
            this.myDesignRuleCheckChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myDesignRuleCheckChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myDesignRuleCheckChk.IsLocalizable = true;
            this.myDesignRuleCheckChk.Location = new System.Drawing.Point(225, 65);
            this.myDesignRuleCheckChk.LocKey = "Design rule check";
            this.myDesignRuleCheckChk.Name = "myDesignRuleCheckChk";
            this.myDesignRuleCheckChk.Size = new System.Drawing.Size(166, 25);
            this.myDesignRuleCheckChk.TabIndex = 77;
            this.myDesignRuleCheckChk.Text = "Design rule check";
            this.myDesignRuleCheckChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myDesignRuleCheckChk.UseVisualStyleBackColor = false;
            this.myDesignRuleCheckChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myIsOptimized
            // 
            this.myIsOptimized.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myIsOptimized.AutoSize = true;
            this.myIsOptimized.BackColor = System.Drawing.Color.Transparent;
            this.myIsOptimized.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myIsOptimized.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myIsOptimized.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myIsOptimized.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myIsOptimized.ForeColor = System.Drawing.Color.Black;
            this.myIsOptimized.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myIsOptimized.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myIsOptimized.IsLocalizable = true;
            this.myIsOptimized.Location = new System.Drawing.Point(3, 3);
            this.myIsOptimized.LocKey = "Optimized insulation";
            this.myIsOptimized.Name = "myIsOptimized";
            this.myIsOptimized.Size = new System.Drawing.Size(200, 25);
            this.myIsOptimized.TabIndex = 76;
            this.myIsOptimized.Text = "Optimized insulation";
            this.myIsOptimized.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myIsOptimized.UseVisualStyleBackColor = false;
            this.myIsOptimized.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myEnforceInsulationChk
            // 
            this.myEnforceInsulationChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myEnforceInsulationChk.AutoSize = true;
            this.myEnforceInsulationChk.BackColor = System.Drawing.Color.Transparent;
            this.myEnforceInsulationChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myEnforceInsulationChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myEnforceInsulationChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myEnforceInsulationChk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myEnforceInsulationChk.ForeColor = System.Drawing.Color.Black;
            this.myEnforceInsulationChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myEnforceInsulationChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myEnforceInsulationChk.IsLocalizable = true;
            this.myEnforceInsulationChk.Location = new System.Drawing.Point(3, 34);
            this.myEnforceInsulationChk.LocKey = "Enforce insulation";
            this.myEnforceInsulationChk.Name = "myEnforceInsulationChk";
            this.myEnforceInsulationChk.Size = new System.Drawing.Size(175, 25);
            this.myEnforceInsulationChk.TabIndex = 73;
            this.myEnforceInsulationChk.Text = "Enforce insulation";
            this.myEnforceInsulationChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myEnforceInsulationChk.UseVisualStyleBackColor = false;
            this.myEnforceInsulationChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myInnerIsoChk
            // 
            this.myInnerIsoChk.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myInnerIsoChk.AutoSize = true;
            this.myInnerIsoChk.BackColor = System.Drawing.Color.Transparent;
            this.myInnerIsoChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myInnerIsoChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myInnerIsoChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myInnerIsoChk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myInnerIsoChk.ForeColor = System.Drawing.Color.Black;
            this.myInnerIsoChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myInnerIsoChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myInnerIsoChk.IsLocalizable = true;
            this.myInnerIsoChk.Location = new System.Drawing.Point(3, 65);
            this.myInnerIsoChk.LocKey = "Inner insulation";
            this.myInnerIsoChk.Name = "myInnerIsoChk";
            this.myInnerIsoChk.Size = new System.Drawing.Size(216, 25);
            this.myInnerIsoChk.TabIndex = 74;
            this.myInnerIsoChk.Text = "Inner insulation";
            this.myInnerIsoChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myInnerIsoChk.UseVisualStyleBackColor = false;
            this.myInnerIsoChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myReplaceExistingToolpathChk
            // 
            this.myReplaceExistingToolpathChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myReplaceExistingToolpathChk.AutoSize = true;
            this.myReplaceExistingToolpathChk.BackColor = System.Drawing.Color.Transparent;
            this.myReplaceExistingToolpathChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myReplaceExistingToolpathChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myReplaceExistingToolpathChk.Checked = true;
            this.myReplaceExistingToolpathChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.myReplaceExistingToolpathChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myReplaceExistingToolpathChk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myReplaceExistingToolpathChk.ForeColor = System.Drawing.Color.Black;
            this.myReplaceExistingToolpathChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myReplaceExistingToolpathChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myReplaceExistingToolpathChk.IsLocalizable = true;
            this.myReplaceExistingToolpathChk.Location = new System.Drawing.Point(225, 3);
            this.myReplaceExistingToolpathChk.LocKey = "Replace existing toolpath";
            this.myReplaceExistingToolpathChk.Name = "myReplaceExistingToolpathChk";
            this.myReplaceExistingToolpathChk.Size = new System.Drawing.Size(220, 25);
            this.myReplaceExistingToolpathChk.TabIndex = 75;
            this.myReplaceExistingToolpathChk.Text = "Replace existing toolpath";
            this.myReplaceExistingToolpathChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myReplaceExistingToolpathChk.UseVisualStyleBackColor = false;
            this.myReplaceExistingToolpathChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // mySpikesChk
            // 
            this.mySpikesChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mySpikesChk.AutoSize = true;
            this.mySpikesChk.BackColor = System.Drawing.Color.Transparent;
            this.mySpikesChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.mySpikesChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.mySpikesChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.mySpikesChk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySpikesChk.ForeColor = System.Drawing.Color.Black;
            this.mySpikesChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.mySpikesChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.mySpikesChk.IsLocalizable = true;
            this.mySpikesChk.Location = new System.Drawing.Point(225, 34);
            this.mySpikesChk.LocKey = "Remove spikes";
            this.mySpikesChk.Name = "mySpikesChk";
            this.mySpikesChk.Size = new System.Drawing.Size(137, 25);
            this.mySpikesChk.TabIndex = 16;
            this.mySpikesChk.Text = "Remove spikes";
            this.mySpikesChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.mySpikesChk.UseVisualStyleBackColor = false;
            this.mySpikesChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myPadsChannels
            // 
            this.myPadsChannels.BackColor = System.Drawing.Color.White;
            this.myPadsChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPadsChannels.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myPadsChannels.ForeColor = System.Drawing.Color.Black;
            this.myPadsChannels.Increment = 1D;
            this.myPadsChannels.Location = new System.Drawing.Point(669, 33);
            this.myPadsChannels.Maximum = 100D;
            this.myPadsChannels.Minimum = 0D;
            this.myPadsChannels.Name = "myPadsChannels";
            this.myPadsChannels.Size = new System.Drawing.Size(54, 23);
            this.myPadsChannels.TabIndex = 78;
            this.myPadsChannels.UserUnits = new GALDELIO.Core.Utility.UnitSystemInfo(GALDELIO.Core.Utility.LengthUnits.Millimeter, GALDELIO.Core.Utility.AngleUnits.Degrees, GALDELIO.Core.Utility.TimeUnits.Seconds);
            this.myPadsChannels.UserValue = 0D;
            this.myPadsChannels.ValueType = GALDELIO.Core.Utility.ValueRangeType.NonNegativeInteger;
            this.myPadsChannels.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myPadsChannels.ValueChanged += new System.EventHandler(this.onPadsChannelsChanged);
            // 
            // cProLabel1
            // 
            this.cProLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cProLabel1.AutoSize = true;
            this.cProLabel1.BackColor = System.Drawing.Color.Transparent;
            this.cProLabel1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cProLabel1.ForeColor = System.Drawing.Color.Black;
            this.cProLabel1.IsLocalizable = true;
            this.cProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            this.cProLabel1.Location = new System.Drawing.Point(729, 37);
            this.cProLabel1.LocKey = "Pads channels";
            this.cProLabel1.Name = "cProLabel1";
            this.cProLabel1.Size = new System.Drawing.Size(126, 15);
            this.cProLabel1.TabIndex = 79;
            this.cProLabel1.Text = "Pads channels";
            this.cProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel1.UseScrollBar = false;
            this.cProLabel1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // FormInsulateBase
            // 
            this.Controls.Add(this.myOptionsPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FormInsulateBase";
            this.Size = new System.Drawing.Size(860, 230);
            this.myOptionsPanel.ResumeLayout(false);
            this.myOptionsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myPrimWidthSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myPadsWidthSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myTolSpn)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myPadsChannels)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel myOptionsPanel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myReplaceExistingToolpathChk;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myPrimToolCombo;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox mySpikesChk;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myRuboutTypeCombo;
        private GALDELIO.Core.UI.Common.ControlObjectComboBox mySrcCombo;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myEnforceInsulationChk;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myInnerIsoChk;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myIsOptimized;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myPrimWidthSpn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myPadsWidthSpn;
        private GALDELIO.Core.UI.Common.ControlObjectComboBox myRuboutObjectsCombo;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myTolSpn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label10;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label2;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label9;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelAvailableTools;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label5;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label6;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckedListBox myAvailableToolsList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myPadsChannels;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myDesignRuleCheckChk;
    }
}
