using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio;
using Point3D = GALDELIO.Core.Utility.Point3D;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// This form allows the user to specify the material to be used (and all of their parameters)
    /// </summary>
    public class FormMaterialParameters : OperationView
    {
        private IContainer components;
        private CProLabel labelMaterialType;
        private CProComboBox myMaterialTypeComboBox;
        private CProLabel labelSurfaceThickness;
        private CProLabel labelMaterialThickness;
        private CProLabel labelUnderlayPlateThickness;
        private NumericUpDownValueList mySurfaceThicknessSpn;
        private CProNumericUpDown myMaterialThicknessSpn;
        private CProNumericUpDown myUnderlayPlateSpn;
        private CProLabel labelWidth;
        private CProNumericUpDown mySizeX;
        private CProNumericUpDown mySizeY;
        private CProLabel labelSizeY;
        private CProLabel labelMachineAction;
        private ControlCornerSetter myCornerSetter;
        private CProLabel labelPosition;
        private CProLabel myCorners;
        private CProGroupBox myPropGB;
        private TableLayoutPanel tableLayoutPanel1;
        private CProGroupBox myLocationGB;
        private TableLayoutPanel tableLayoutPanel2;
        private CProLineControl cProLineControl1;
        private CProGroupBox formGroupBox1;
        private CProLabel labelSurfaceLevel;
        private CProRadioButton myApplicationFrontPanelBtn;
        private CProRadioButton myApplicationPCBBtn;
        private CProLabel mySurfaceLevelLbl;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;

        #region Events
        /// <summary>Occurs when [lower left changed].</summary>
        public event EventHandler<Point3DEventArgs> LowerLeftChanged;

        /// <summary>Occurs when [upper right changed].</summary>
        public event EventHandler<Point3DEventArgs> UpperRightChanged;

        /// <summary>Occurs when [position changed].</summary>
        public event EventHandler<Point3DEventArgs> PositionChanged;
        /// <summary>Occurs when [application mode changed].</summary>
        public event EventHandler<EventArgs> ApplicationModeChanged;
        #endregion

        #region Fields
        private bool myIsProductionViewMode;
        private bool myVacuumTableMounted;
        private bool myIs25DPossible;
        private bool myIsModeChangeEnabled;
        private Point3D myLowerCorner;
        private Point3D myUpperCorner;
        private bool myBlockSizeChangedEvent;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FormMaterialParameters"/> class.
        /// </summary>
        public FormMaterialParameters()
        {
            this.myIs25DPossible = true;
            this.myIsModeChangeEnabled = true;
            InitializeComponent();

            this.mySurfaceThicknessSpn.StepValues = new List<double>(new double[] { 5d, 9d, 18d, 25d, 35d, 50d, 70d });

            this.myCornerSetter.PositionChanged += CornerSetter_PositionChanged;
            this.myCornerSetter.LowerLeftChanged += CornerSetter_LowerLeftChanged;
            this.myCornerSetter.UpperRightChanged += CornerSetter_UpperRightChanged;

            this.IsPCB = true;
        }
        #endregion

        #region Disposing
        /// <summary>Releases unmanaged resources and performs other cleanup operations before the <see cref="System.Windows.Forms.Control"/> is reclaimed by garbage collection.</summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMaterialParameters));
            this.formGroupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.myApplicationPCBBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
            this.myApplicationFrontPanelBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
            this.myPropGB = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myUnderlayPlateSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.labelUnderlayPlateThickness = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelMaterialThickness = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMaterialThicknessSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.labelSurfaceThickness = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMaterialTypeComboBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.mySurfaceThicknessSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.NumericUpDownValueList();
            this.labelMaterialType = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myLocationGB = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.mySurfaceLevelLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelSurfaceLevel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.mySizeY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.mySizeX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myCorners = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelPosition = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelSizeY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelWidth = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.cProLineControl1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.myCornerSetter = new GALDELIO.Pritalio.UI.ControlCornerSetter();
            this.labelMachineAction = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            TableLayoutPanel theMainTableLayout_myMainTableLayout = new System.Windows.Forms.TableLayoutPanel();

            this.myMainPanel.SuspendLayout();
            theMainTableLayout_myMainTableLayout.SuspendLayout();
            this.formGroupBox1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.myPropGB.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myUnderlayPlateSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myMaterialThicknessSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySurfaceThicknessSpn)).BeginInit();
            this.myLocationGB.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeX)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            //
            // myMainPanel
            //
            this.myMainPanel.Controls.Add(theMainTableLayout_myMainTableLayout);
            this.myMainPanel.Size = new System.Drawing.Size(490, 664);
            //
            // myUserBtnPanel
            //
            this.myUserBtnPanel.Location = new System.Drawing.Point(490, 78);
            //
            // myBaseMainPanel
            //
            this.myBaseMainPanel.Size = new System.Drawing.Size(674, 690);
            //
            // theMainTableLayout_myMainTableLayout
            //
            theMainTableLayout_myMainTableLayout.ColumnCount = 1;
            theMainTableLayout_myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            theMainTableLayout_myMainTableLayout.Controls.Add(this.formGroupBox1, 0, 0);
            theMainTableLayout_myMainTableLayout.Controls.Add(this.myPropGB, 0, 1);
            theMainTableLayout_myMainTableLayout.Controls.Add(this.myLocationGB, 0, 2);
            theMainTableLayout_myMainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            theMainTableLayout_myMainTableLayout.Location = new System.Drawing.Point(0, 0);
            theMainTableLayout_myMainTableLayout.Name = "myMainTableLayout";
            theMainTableLayout_myMainTableLayout.RowCount = 3;
            theMainTableLayout_myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            theMainTableLayout_myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            theMainTableLayout_myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            theMainTableLayout_myMainTableLayout.Size = new System.Drawing.Size(490, 664);
            theMainTableLayout_myMainTableLayout.TabIndex = 1;
            //
            // formGroupBox1
            //
            this.formGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.formGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.formGroupBox1.Controls.Add(this.tableLayoutPanel3);
            this.formGroupBox1.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.formGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formGroupBox1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.formGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.formGroupBox1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.formGroupBox1.IsLocalizable = true;
            this.formGroupBox1.Location = new System.Drawing.Point(10, 10);
            this.formGroupBox1.LocKey = "";
            this.formGroupBox1.Margin = new System.Windows.Forms.Padding(10);
            this.formGroupBox1.Name = "formGroupBox1";
            this.formGroupBox1.Size = new System.Drawing.Size(470, 76);
            this.formGroupBox1.TabIndex = 2;
            this.formGroupBox1.TabStop = false;
            this.formGroupBox1.Text = "GR_APPLICATION";
            this.formGroupBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // tableLayoutPanel3
            //
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent , 50F));
            this.tableLayoutPanel3.Controls.Add(this.myApplicationPCBBtn, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.myApplicationFrontPanelBtn, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 18);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(464, 55);
            this.tableLayoutPanel3.TabIndex = 4;
            //
            // myApplicationPCBBtn
            //
            this.myApplicationPCBBtn.AutoSize = true;
            this.myApplicationPCBBtn.BackColor = System.Drawing.Color.Transparent;
            this.myApplicationPCBBtn.Checked = true;
            this.myApplicationPCBBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myApplicationPCBBtn.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myApplicationPCBBtn.ForeColor = System.Drawing.Color.Black;
            this.myApplicationPCBBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myApplicationPCBBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myApplicationPCBBtn.IsLocalizable = true;
            this.myApplicationPCBBtn.Location = new System.Drawing.Point(3, 3);
            this.myApplicationPCBBtn.LocKey = "";
            this.myApplicationPCBBtn.Name = "myApplicationPCBBtn";
            this.myApplicationPCBBtn.Size = new System.Drawing.Size(74, 20);
            this.myApplicationPCBBtn.TabIndex = 2;
            this.myApplicationPCBBtn.TabStop = true;
            this.myApplicationPCBBtn.Text = "LBL_PCB";
            this.myApplicationPCBBtn.UseVisualStyleBackColor = false;
            this.myApplicationPCBBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            this.myApplicationPCBBtn.CheckedChanged += new EventHandler(this.onApplicationPCBCheckedChanged);
            //
            // myApplicationFrontPanelBtn
            //
            this.myApplicationFrontPanelBtn.AutoSize = true;
            this.myApplicationFrontPanelBtn.BackColor = System.Drawing.Color.Transparent;
            this.myApplicationFrontPanelBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myApplicationFrontPanelBtn.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myApplicationFrontPanelBtn.ForeColor = System.Drawing.Color.Black;
            this.myApplicationFrontPanelBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myApplicationFrontPanelBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myApplicationFrontPanelBtn.IsLocalizable = true;
            this.myApplicationFrontPanelBtn.Location = new System.Drawing.Point(3, 30);
            this.myApplicationFrontPanelBtn.LocKey = "";
            this.myApplicationFrontPanelBtn.Name = "myApplicationFrontPanelBtn";
            this.myApplicationFrontPanelBtn.Size = new System.Drawing.Size(134, 20);
            this.myApplicationFrontPanelBtn.TabIndex = 3;
            this.myApplicationFrontPanelBtn.Text = "LBL_FRONT_PANEL";
            this.myApplicationFrontPanelBtn.UseVisualStyleBackColor = false;
            this.myApplicationFrontPanelBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // myPropGB
            //
            this.myPropGB.AutoSize = true;
            this.myPropGB.BackColor = System.Drawing.Color.Transparent;
            this.myPropGB.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myPropGB.Controls.Add(this.tableLayoutPanel1);
            this.myPropGB.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myPropGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPropGB.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myPropGB.ForeColor = System.Drawing.Color.Black;
            this.myPropGB.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.myPropGB.IsLocalizable = true;
            this.myPropGB.Location = new System.Drawing.Point(10, 106);
            this.myPropGB.LocKey = "";
            this.myPropGB.Margin = new System.Windows.Forms.Padding(10);
            this.myPropGB.Name = "myPropGB";
            this.myPropGB.Size = new System.Drawing.Size(470, 134);
            this.myPropGB.TabIndex = 0;
            this.myPropGB.TabStop = false;
            this.myPropGB.Text = "GR_PROPERTIES";
            this.myPropGB.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent , 100F));
            this.tableLayoutPanel1.Controls.Add(this.myUnderlayPlateSpn, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelUnderlayPlateThickness, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelMaterialThickness, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.myMaterialThicknessSpn, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelSurfaceThickness, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.myMaterialTypeComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.mySurfaceThicknessSpn, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelMaterialType, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(464, 113);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // myUnderlayPlateSpn
            //
            this.myUnderlayPlateSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myUnderlayPlateSpn.BackColor = System.Drawing.Color.White;
            this.myUnderlayPlateSpn.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myUnderlayPlateSpn.ForeColor = System.Drawing.Color.Black;
            this.myUnderlayPlateSpn.Increment = 0.1d;
            this.myUnderlayPlateSpn.Location = new System.Drawing.Point(217, 88);
            this.myUnderlayPlateSpn.Maximum = 1000d;
            this.myUnderlayPlateSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myUnderlayPlateSpn.Minimum = 0d;
            this.myUnderlayPlateSpn.Name = "myUnderlayPlateSpn";
            this.myUnderlayPlateSpn.Size = new System.Drawing.Size(244, 22);
            this.myUnderlayPlateSpn.TabIndex = 12;
            this.myUnderlayPlateSpn.UserUnit = null;
            this.myUnderlayPlateSpn.UserValue = 0d;
            this.myUnderlayPlateSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // labelUnderlayPlateThickness
            //
            this.labelUnderlayPlateThickness.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left));
            this.labelUnderlayPlateThickness.AutoSize = true;
            this.labelUnderlayPlateThickness.BackColor = System.Drawing.Color.Transparent;
            this.labelUnderlayPlateThickness.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelUnderlayPlateThickness.ForeColor = System.Drawing.Color.Black;
            this.labelUnderlayPlateThickness.IsLocalizable = true;
            this.labelUnderlayPlateThickness.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelUnderlayPlateThickness.Location = new System.Drawing.Point(3, 91);
            this.labelUnderlayPlateThickness.LocKey = "";
            this.labelUnderlayPlateThickness.Name = "labelUnderlayPlateThickness";
            this.labelUnderlayPlateThickness.Size = new System.Drawing.Size(208, 15);
            this.labelUnderlayPlateThickness.TabIndex = 6;
            this.labelUnderlayPlateThickness.Text = "LBL_UNDERLAY_PLATE_THICKNESS";
            this.labelUnderlayPlateThickness.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelUnderlayPlateThickness.UseScrollBar = false;
            this.labelUnderlayPlateThickness.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // labelMaterialThickness
            //
            this.labelMaterialThickness.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left));
            this.labelMaterialThickness.AutoSize = true;
            this.labelMaterialThickness.BackColor = System.Drawing.Color.Transparent;
            this.labelMaterialThickness.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelMaterialThickness.ForeColor = System.Drawing.Color.Black;
            this.labelMaterialThickness.IsLocalizable = true;
            this.labelMaterialThickness.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelMaterialThickness.Location = new System.Drawing.Point(3, 63);
            this.labelMaterialThickness.LocKey = "";
            this.labelMaterialThickness.Name = "labelMaterialThickness";
            this.labelMaterialThickness.Size = new System.Drawing.Size(164, 15);
            this.labelMaterialThickness.TabIndex = 5;
            this.labelMaterialThickness.Text = "LBL_MATERIAL_THICKNESS";
            this.labelMaterialThickness.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMaterialThickness.UseScrollBar = false;
            this.labelMaterialThickness.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // myMaterialThicknessSpn
            //
            this.myMaterialThicknessSpn.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.myMaterialThicknessSpn.BackColor = System.Drawing.Color.White;
            this.myMaterialThicknessSpn.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myMaterialThicknessSpn.ForeColor = System.Drawing.Color.Black;
            this.myMaterialThicknessSpn.Increment = 0.1d;
            this.myMaterialThicknessSpn.Location = new System.Drawing.Point(217, 60);
            this.myMaterialThicknessSpn.Maximum = 1000d;
            this.myMaterialThicknessSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myMaterialThicknessSpn.Minimum = 0d;
            this.myMaterialThicknessSpn.Name = "myMaterialThicknessSpn";
            this.myMaterialThicknessSpn.Size = new System.Drawing.Size(244, 22);
            this.myMaterialThicknessSpn.TabIndex = 10;
            this.myMaterialThicknessSpn.UserUnit = null;
            this.myMaterialThicknessSpn.UserValue = 0d;
            this.myMaterialThicknessSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // labelSurfaceThickness
            //
            this.labelSurfaceThickness.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left));
            this.labelSurfaceThickness.AutoSize = true;
            this.labelSurfaceThickness.BackColor = System.Drawing.Color.Transparent;
            this.labelSurfaceThickness.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelSurfaceThickness.ForeColor = System.Drawing.Color.Black;
            this.labelSurfaceThickness.IsLocalizable = true;
            this.labelSurfaceThickness.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelSurfaceThickness.Location = new System.Drawing.Point(3, 35);
            this.labelSurfaceThickness.LocKey = "";
            this.labelSurfaceThickness.Name = "labelSurfaceThickness";
            this.labelSurfaceThickness.Size = new System.Drawing.Size(153, 15);
            this.labelSurfaceThickness.TabIndex = 4;
            this.labelSurfaceThickness.Text = "LBL_COPPER_THICKNESS";
            this.labelSurfaceThickness.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelSurfaceThickness.UseScrollBar = false;
            this.labelSurfaceThickness.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // myMaterialTypeComboBox
            //
            this.myMaterialTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.myMaterialTypeComboBox.BackColor = System.Drawing.Color.White;
            this.myMaterialTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myMaterialTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myMaterialTypeComboBox.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myMaterialTypeComboBox.ForeColor = System.Drawing.Color.Black;
            this.myMaterialTypeComboBox.FormattingEnabled = true;
            this.myMaterialTypeComboBox.Location = new System.Drawing.Point(217, 3);
            this.myMaterialTypeComboBox.Name = "myMaterialTypeComboBox";
            this.myMaterialTypeComboBox.Size = new System.Drawing.Size(244, 23);
            this.myMaterialTypeComboBox.TabIndex = 3;
            this.myMaterialTypeComboBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            this.myMaterialTypeComboBox.SelectedValueChanged += new System.EventHandler(this.onSelectedMaterialChanged);
            //
            // mySurfaceThicknessSpn
            //
            this.mySurfaceThicknessSpn.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.mySurfaceThicknessSpn.BackColor = System.Drawing.Color.White;
            this.mySurfaceThicknessSpn.DecimalPlaces = 1;
            this.mySurfaceThicknessSpn.Font = new System.Drawing.Font("Tahoma", 9F);
            this.mySurfaceThicknessSpn.ForeColor = System.Drawing.Color.Black;
            this.mySurfaceThicknessSpn.Location = new System.Drawing.Point(217, 32);
            this.mySurfaceThicknessSpn.Maximum = new decimal(new int[]
            {
            100000,
            0,
            0,
            0});
            this.mySurfaceThicknessSpn.Name = "mySurfaceThicknessSpn";
            this.mySurfaceThicknessSpn.Size = new System.Drawing.Size(244, 22);
            this.mySurfaceThicknessSpn.StepValues = ((System.Collections.Generic.List<double>)(resources.GetObject("mySurfaceThicknessSpn.StepValues")));
            this.mySurfaceThicknessSpn.TabIndex = 9;
            this.mySurfaceThicknessSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // labelMaterialType
            //
            this.labelMaterialType.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left));
            this.labelMaterialType.AutoSize = true;
            this.labelMaterialType.BackColor = System.Drawing.Color.Transparent;
            this.labelMaterialType.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelMaterialType.ForeColor = System.Drawing.Color.Black;
            this.labelMaterialType.IsLocalizable = true;
            this.labelMaterialType.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelMaterialType.Location = new System.Drawing.Point(3, 7);
            this.labelMaterialType.LocKey = "";
            this.labelMaterialType.Name = "labelMaterialType";
            this.labelMaterialType.Size = new System.Drawing.Size(129, 15);
            this.labelMaterialType.TabIndex = 2;
            this.labelMaterialType.Text = "LBL_MATERIAL_TYPE";
            this.labelMaterialType.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMaterialType.UseScrollBar = false;
            this.labelMaterialType.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // myLocationGB
            //
            this.myLocationGB.BackColor = System.Drawing.Color.Transparent;
            this.myLocationGB.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myLocationGB.Controls.Add(this.tableLayoutPanel2);
            this.myLocationGB.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myLocationGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myLocationGB.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myLocationGB.ForeColor = System.Drawing.Color.Black;
            this.myLocationGB.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.myLocationGB.IsLocalizable = true;
            this.myLocationGB.Location = new System.Drawing.Point(10, 260);
            this.myLocationGB.LocKey = "";
            this.myLocationGB.Margin = new System.Windows.Forms.Padding(10);
            this.myLocationGB.Name = "myLocationGB";
            this.myLocationGB.Size = new System.Drawing.Size(470, 394);
            this.myLocationGB.TabIndex = 1;
            this.myLocationGB.TabStop = false;
            this.myLocationGB.Text = "GR_LOCATION";
            this.myLocationGB.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent , 100F));
            this.tableLayoutPanel2.Controls.Add(this.mySurfaceLevelLbl, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelSurfaceLevel, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.mySizeY, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.mySizeX, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.myCorners, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelPosition, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelSizeY, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelWidth, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cProLineControl1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 18);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 205F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(464, 373);
            this.tableLayoutPanel2.TabIndex = 0;
            //
            // mySurfaceLevelLbl
            //
            this.mySurfaceLevelLbl.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.mySurfaceLevelLbl.AutoSize = true;
            this.mySurfaceLevelLbl.BackColor = System.Drawing.Color.Transparent;
            this.mySurfaceLevelLbl.Font = new System.Drawing.Font("Tahoma", 9F);
            this.mySurfaceLevelLbl.ForeColor = System.Drawing.Color.Black;
            this.mySurfaceLevelLbl.IsLocalizable = false;
            this.mySurfaceLevelLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.mySurfaceLevelLbl.Location = new System.Drawing.Point(162, 278);
            this.mySurfaceLevelLbl.LocKey = "";
            this.mySurfaceLevelLbl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.mySurfaceLevelLbl.Name = "mySurfaceLevelLbl";
            this.mySurfaceLevelLbl.Size = new System.Drawing.Size(299, 18);
            this.mySurfaceLevelLbl.TabIndex = 23;
            this.mySurfaceLevelLbl.Text = "0.00";
            this.mySurfaceLevelLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.mySurfaceLevelLbl.UseScrollBar = false;
            this.mySurfaceLevelLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // labelSurfaceLevel
            //
            this.labelSurfaceLevel.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left));
            this.labelSurfaceLevel.AutoSize = true;
            this.labelSurfaceLevel.BackColor = System.Drawing.Color.Transparent;
            this.labelSurfaceLevel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelSurfaceLevel.ForeColor = System.Drawing.Color.Black;
            this.labelSurfaceLevel.IsLocalizable = true;
            this.labelSurfaceLevel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelSurfaceLevel.Location = new System.Drawing.Point(3, 278);
            this.labelSurfaceLevel.LocKey = "";
            this.labelSurfaceLevel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.labelSurfaceLevel.Name = "labelSurfaceLevel";
            this.labelSurfaceLevel.Size = new System.Drawing.Size(128, 18);
            this.labelSurfaceLevel.TabIndex = 22;
            this.labelSurfaceLevel.Text = "LBL_SURFACE_LEVEL";
            this.labelSurfaceLevel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelSurfaceLevel.UseScrollBar = false;
            this.labelSurfaceLevel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // mySizeY
            //
            this.mySizeY.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.mySizeY.BackColor = System.Drawing.Color.White;
            this.mySizeY.DecimalPlaces = 2;
            this.mySizeY.Font = new System.Drawing.Font("Tahoma", 9F);
            this.mySizeY.ForeColor = System.Drawing.Color.Black;
            this.mySizeY.Increment = 0.1d;
            this.mySizeY.Location = new System.Drawing.Point(162, 250);
            this.mySizeY.Maximum = 1000d;
            this.mySizeY.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.mySizeY.Minimum = 0d;
            this.mySizeY.Name = "mySizeY";
            this.mySizeY.Size = new System.Drawing.Size(299, 22);
            this.mySizeY.TabIndex = 15;
            this.mySizeY.UserUnit = null;
            this.mySizeY.UserValue = 0d;
            this.mySizeY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            this.mySizeY.ValueChanged += new System.EventHandler(this.onSizeChanged);
            //
            // mySizeX
            //
            this.mySizeX.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.mySizeX.BackColor = System.Drawing.Color.White;
            this.mySizeX.DecimalPlaces = 2;
            this.mySizeX.Font = new System.Drawing.Font("Tahoma", 9F);
            this.mySizeX.ForeColor = System.Drawing.Color.Black;
            this.mySizeX.Increment = 0.1d;
            this.mySizeX.Location = new System.Drawing.Point(162, 222);
            this.mySizeX.Maximum = 1000d;
            this.mySizeX.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.mySizeX.Minimum = 0d;
            this.mySizeX.Name = "mySizeX";
            this.mySizeX.Size = new System.Drawing.Size(299, 22);
            this.mySizeX.TabIndex = 14;
            this.mySizeX.UserUnit = null;
            this.mySizeX.UserValue = 0d;
            this.mySizeX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            this.mySizeX.ValueChanged += new System.EventHandler(this.onSizeChanged);
            //
            // myCorners
            //
            this.myCorners.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.myCorners.AutoSize = true;
            this.myCorners.BackColor = System.Drawing.Color.Transparent;
            this.myCorners.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myCorners.ForeColor = System.Drawing.Color.Black;
            this.myCorners.IsLocalizable = false;
            this.myCorners.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.myCorners.Location = new System.Drawing.Point(162, 299);
            this.myCorners.LocKey = "";
            this.myCorners.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.myCorners.MinimumSize = new System.Drawing.Size(239, 24);
            this.myCorners.Name = "myCorners";
            this.myCorners.Size = new System.Drawing.Size(299, 24);
            this.myCorners.TabIndex = 20;
            this.myCorners.Text = "0.00 / 0.00";
            this.myCorners.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCorners.UseScrollBar = false;
            this.myCorners.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // labelPosition
            //
            this.labelPosition.AutoSize = true;
            this.labelPosition.BackColor = System.Drawing.Color.Transparent;
            this.labelPosition.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelPosition.ForeColor = System.Drawing.Color.Black;
            this.labelPosition.IsLocalizable = true;
            this.labelPosition.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelPosition.Location = new System.Drawing.Point(3, 299);
            this.labelPosition.LocKey = "";
            this.labelPosition.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(153, 18);
            this.labelPosition.TabIndex = 19;
            this.labelPosition.Text = "LBL_MATERIAL_CORNERS";
            this.labelPosition.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelPosition.UseScrollBar = false;
            this.labelPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // labelSizeY
            //
            this.labelSizeY.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left));
            this.labelSizeY.AutoSize = true;
            this.labelSizeY.BackColor = System.Drawing.Color.Transparent;
            this.labelSizeY.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelSizeY.ForeColor = System.Drawing.Color.Black;
            this.labelSizeY.IsLocalizable = true;
            this.labelSizeY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelSizeY.Location = new System.Drawing.Point(3, 253);
            this.labelSizeY.LocKey = "";
            this.labelSizeY.Name = "labelSizeY";
            this.labelSizeY.Size = new System.Drawing.Size(144, 15);
            this.labelSizeY.TabIndex = 16;
            this.labelSizeY.Text = "LBL_MATERIAL_HEIGHT";
            this.labelSizeY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelSizeY.UseScrollBar = false;
            this.labelSizeY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // labelWidth
            //
            this.labelWidth.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Left));
            this.labelWidth.AutoSize = true;
            this.labelWidth.BackColor = System.Drawing.Color.Transparent;
            this.labelWidth.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelWidth.ForeColor = System.Drawing.Color.Black;
            this.labelWidth.IsLocalizable = true;
            this.labelWidth.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelWidth.Location = new System.Drawing.Point(3, 225);
            this.labelWidth.LocKey = "";
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(140, 15);
            this.labelWidth.TabIndex = 13;
            this.labelWidth.Text = "LBL_MATERIAL_WIDTH";
            this.labelWidth.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelWidth.UseScrollBar = false;
            this.labelWidth.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // cProLineControl1
            //
            this.cProLineControl1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.SetColumnSpan(this.cProLineControl1, 2);
            this.cProLineControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProLineControl1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.cProLineControl1.Location = new System.Drawing.Point(15, 210);
            this.cProLineControl1.Margin = new System.Windows.Forms.Padding(15, 5, 15, 5);
            this.cProLineControl1.Name = "cProLineControl1";
            this.cProLineControl1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.cProLineControl1.ShadowColor = System.Drawing.Color.DarkGray;
            this.cProLineControl1.Size = new System.Drawing.Size(434, 4);
            this.cProLineControl1.TabIndex = 21;
            this.cProLineControl1.Text = "cProLineControl1";
            this.cProLineControl1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            //
            // tableLayoutPanel4
            //
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel4, 2);
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent , 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 185F));
            this.tableLayoutPanel4.Controls.Add(this.myCornerSetter, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.labelMachineAction, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(458, 199);
            this.tableLayoutPanel4.TabIndex = 24;
            //
            // myCornerSetter
            //
            this.myCornerSetter.AutoSize = true;
            this.myCornerSetter.BackColor = System.Drawing.Color.White;
            this.myCornerSetter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myCornerSetter.EnableZ = true;
            this.myCornerSetter.Location = new System.Drawing.Point(273, 0);
            this.myCornerSetter.Margin = new System.Windows.Forms.Padding(0);
            this.myCornerSetter.Name = "myCornerSetter";
            this.myCornerSetter.Size = new System.Drawing.Size(185, 199);
            this.myCornerSetter.TabIndex = 18;
            //
            // labelMachineAction
            //
            this.labelMachineAction.AutoSize = true;
            this.labelMachineAction.BackColor = System.Drawing.Color.Transparent;
            this.labelMachineAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMachineAction.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelMachineAction.ForeColor = System.Drawing.Color.Black;
            this.labelMachineAction.IsLocalizable = false;
            this.labelMachineAction.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.labelMachineAction.Location = new System.Drawing.Point(3, 0);
            this.labelMachineAction.LocKey = "";
            this.labelMachineAction.Name = "labelMachineAction";
            this.labelMachineAction.Size = new System.Drawing.Size(267, 199);
            this.labelMachineAction.TabIndex = 17;
            this.labelMachineAction.Text = "LBL_USE_BUTTONS_TO_SET";
            this.labelMachineAction.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelMachineAction.UseScrollBar = false;
            this.labelMachineAction.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            //
            // FormMaterialParameters
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 700);
            this.Name = "FormMaterialParameters";
            this.ShowDialogButtons = "OK;Cancel;";
            this.Text = "FRM_MATERIAL_SETTINGS";
            this.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.MSOffice12;
            this.myMainPanel.ResumeLayout(false);
            theMainTableLayout_myMainTableLayout.ResumeLayout(false);
            theMainTableLayout_myMainTableLayout.PerformLayout();
            this.formGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.myPropGB.ResumeLayout(false);
            this.myPropGB.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myUnderlayPlateSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myMaterialThicknessSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySurfaceThicknessSpn)).EndInit();
            this.myLocationGB.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeX)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the list of <see cref="GALDELIO.Pritalio.UI.FormMaterialParameters.AvailableMaterials" />, from which the user can choose.
        /// </summary>
        public IEnumerable<string> AvailableMaterials
        {
            set
            {
                var theMaterials = new List<object>();
                foreach (string theMaterial in value)
                {
                    theMaterials.Add(theMaterial);
                }
                ThreadSafeAccess.SetComboBoxSelectables(this, myMaterialTypeComboBox, theMaterials);
            }
        }

        /// <summary>
        /// This function should be called upon changing the material type, as it has a visible side effect.
        /// If no material is selected, it warns the user and disables the OK button and the application buttons.
        /// </summary>
        public void ActionsForMaterialChange()
        {
             //when no Material available the user will be warned
            if (String.IsNullOrEmpty(this.SelectedMaterial))
            {
                CProMessageBox.ShowWarning(TranslationController.tr(@"FRM_NO_MATERIAL", this), TranslationController.tr(@"MSG_NO_MATERIAL", this));
                this.myOkBtn.Enabled = false;
                this.myApplicationFrontPanelBtn.Enabled = false;
                this.myApplicationPCBBtn.Enabled = false;
                return;
            }

            this.myOkBtn.Enabled = true;
            this.myApplicationFrontPanelBtn.Enabled = this.myIsModeChangeEnabled && this.myIs25DPossible;
            this.myApplicationPCBBtn.Enabled = this.myIsModeChangeEnabled;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// This property gets or sets this form's application setting.
        /// </summary>
        public bool IsPCB
        {
            get
            {
                return this.myApplicationPCBBtn.Checked;
            }
            set
            {
                this.myApplicationPCBBtn.Checked = value;
                this.myApplicationFrontPanelBtn.Checked = !value;
                this.onApplicationPCBCheckedChanged(this, null);
            }
        }

        /// <summary>
        /// <para>If enabled, the buttons come out as Continue, Close and Abort, instead of OK, Close.</para>
        /// </summary>
        /// <value> <c>true</c> if on ProductionViewMode; otherwise, <c>false</c>.</value>
        public bool ProductionViewMode
        {
            get
            {
                return myIsProductionViewMode;
            }

            set
            {
                this.myIsProductionViewMode = value;
                if (value)
                {
                    this.myOkBtn.LocKey = "BTN_CONTINUE";
                    this.myOkBtn.LocalizeObject(this);
                    
                    this.myCancelBtn.LocKey = "BTN_CLOSE";
                    this.myCancelBtn.LocalizeObject(this);

                    this.myCloseBtn.LocKey = "BTN_ABORT";
                    this.myCloseBtn.LocalizeObject(this);

                    this.ShowDialogButtons = "OK;Cancel;Close;";
                }
                else
                {
                    this.myOkBtn.LocKey = "BTN_OK";
                    this.myOkBtn.LocalizeObject(this);

                    this.myCancelBtn.LocKey = "BTN_CLOSE";
                    this.myCancelBtn.LocalizeObject(this);

                    this.ShowDialogButtons = "OK;Cancel;";
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected material.
        /// </summary>
        public string SelectedMaterial
        {
            get
            {
                var theSelectedMaterial = myMaterialTypeComboBox.SelectedItem;

                if (theSelectedMaterial == null)
                {
                    return string.Empty;
                }
                if (theSelectedMaterial is string)
                {
                    return theSelectedMaterial as string;
                }
                return myMaterialTypeComboBox.SelectedText;
            }

            set
            {
                ThreadSafeAccess.SetComboBoxSelectedItem(this, myMaterialTypeComboBox, value);
            }
        }

        /// <summary>
        /// Gets or sets the surface thickness in mm.
        /// </summary>
        /// <value>
        /// The surface thickness in mm.
        /// </value>
        public double SurfaceThickness_mm
        {
            get
            {
                return (double)mySurfaceThicknessSpn.Value / 1000;
            }
            set
            {
                value *= 1000;
                if ((decimal) value > this.mySurfaceThicknessSpn.Maximum)
                {
                    ThreadSafeAccess.SetNumericMinMax(mySurfaceThicknessSpn, mySurfaceThicknessSpn.Minimum,
                                         (decimal) (value + 1));
                }
                ThreadSafeAccess.SetNumericValue(mySurfaceThicknessSpn, Math.Max((decimal) value, mySurfaceThicknessSpn.Minimum));
            }
        }

        /// <summary>
        /// Gets or sets the material thickness in mm.
        /// </summary>
        /// <value>
        /// The material thickness in mm.
        /// </value>
        public double MaterialThickness_mm
        {
            get
            {
                return this.myMaterialThicknessSpn.Value;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() => { this.MaterialThickness_mm = value; }));
                }
                else
                {
                    this.myMaterialThicknessSpn.Value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the underlay plate thickness in mm.
        /// </summary>
        /// <value>
        /// The underlay plate thickness in mm.
        /// </value>
        public double UnderlayPlateThickness_mm
        {
            get
            {
                return this.myUnderlayPlateSpn.Value;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new System.Action(() => { this.UnderlayPlateThickness_mm = value; }));
                }
                else
                {
                    this.myUnderlayPlateSpn.Value = value;
                }
            }
        }

        /// <summary>
        /// Sets the flag for availability of a vacuum table.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the vacuum table is mounted; otherwise, <c>false</c>.
        /// </value>
        public bool VacuumTableMounted
        {
            set
            {
                this.myVacuumTableMounted = value;
            }
        }

        /// <summary>
        /// Sets the current actuator position.
        /// </summary>
        public Point3D ActualPosition
        {
            set
            {
                this.myCornerSetter.PositionChanged -= CornerSetter_PositionChanged;
                this.myCornerSetter.ActualPosition = value;
                this.myCornerSetter.PositionChanged += CornerSetter_PositionChanged;
            }
        }

        /// <summary>
        /// Sets the machine's current working area.
        /// </summary>
        public Rect2D WorkingArea
        {
            set
            {
                this.myCornerSetter.WorkingArea = value;
            }
        }

        /// <summary>
        /// Sets whether the buttons for mode changing should be enabled.
        /// </summary>
        public bool EnableModeChange
        {
            set
            {
                myIsModeChangeEnabled = value;
                ThreadSafeAccess.SetControlEnabled(myApplicationFrontPanelBtn, myIsModeChangeEnabled && myIs25DPossible);
                ThreadSafeAccess.SetControlEnabled(myApplicationPCBBtn, myIsModeChangeEnabled);
            }
        }

        /// <summary>
        /// Sets tells if 25d mode is possible.
        /// </summary>
        public bool Is25DModePossible
        {
            set
            {
                myIs25DPossible = value;
                myApplicationFrontPanelBtn.Enabled = myIsModeChangeEnabled && myIs25DPossible;
            }
        }

        /// <summary>
        /// Gets or sets the size of the material.
        /// </summary>
        /// <value>
        /// The size of the material.
        /// </value>
        public Point2D MaterialSize
        {
            get
            {
                return new Point2D((double)mySizeX.Value, (double)mySizeY.Value);
            }
            set
            {
                this.myBlockSizeChangedEvent = true;// temporarily blocks the events to get correct corners
                this.mySizeX.Value = value.X;
                this.mySizeY.Value = value.Y;
                this.myBlockSizeChangedEvent = false; 
            }
        }

        /// <summary>
        /// Gets or sets the lower corner of the material.
        /// </summary>
        /// <value>
        /// The material's lower corner.
        /// </value>
        public Point3D MaterialLowerCorner
        {
            get
            {
                return myLowerCorner;
            }

            set
            {
                this.myLowerCorner = value;
                this.printCorners();
            }
        }

        /// <summary>
        /// Gets or sets the upper corner of the material.
        /// </summary>
        /// <value>
        /// The material's upper corner.
        /// </value>
        public Point3D MaterialUpperCorner
        {
            get
            {
                return myUpperCorner;
            }

            set
            {
                this.myUpperCorner = value;
                this.printCorners();
            }
        }
        #endregion

        #region Private Methods
        private void printCorners()
        {
            if (this.myLowerCorner != null)
            {
                this.myCorners.Text = string.Format("({0:F2} / {1:F2})", myLowerCorner.X, myLowerCorner.Y);
            }
            else
            {
                this.myCorners.Text = TranslationController.tr(@"MSG_UNDEFINED_VALUE", "GALDELIO.Core.Utility.Properties.ReadOnlyPointTypeConverter");
            }

            if (myUpperCorner != null)
            {
                this.myCorners.Text += " : ";
                this.myCorners.Text += string.Format("({0:F2} / {1:F2})", myUpperCorner.X, myUpperCorner.Y);
            }
            else
            {
                this.myCorners.Text += " : ";
                this.myCorners.Text += TranslationController.tr(@"MSG_UNDEFINED_VALUE", "GALDELIO.Core.Utility.Properties.ReadOnlyPointTypeConverter");
            }

            if ((myCornerSetter.EnableZ) && (myLowerCorner != null))
            {
                double theAbsoluteSurfaceHeight = myLowerCorner.Z;
                if (myUpperCorner != null)
                {
                    theAbsoluteSurfaceHeight = Math.Min(myLowerCorner.Z, myUpperCorner.Z);
                }
                mySurfaceLevelLbl.Text = String.Format("({0:F2})", theAbsoluteSurfaceHeight);
            }
            else
            {
                mySurfaceLevelLbl.Text = TranslationController.tr(@"MSG_UNDEFINED_VALUE", "GALDELIO.Core.Utility.Properties.ReadOnlyPointTypeConverter");
            }
        }

        private void CornerSetter_LowerLeftChanged(object theSender, Point3DEventArgs theArgs)
        {
            if (this.LowerLeftChanged != null)
            {
                this.LowerLeftChanged(theSender, theArgs);
            }
        }

        private void CornerSetter_UpperRightChanged(object theSender, Point3DEventArgs theArgs)
        {
            if (this.UpperRightChanged != null)
            {
                this.UpperRightChanged(theSender, theArgs);
            }
        }

        private void CornerSetter_PositionChanged(object theSender, Point3DEventArgs theArgs)
        {
            if (this.PositionChanged != null)
            {
                this.PositionChanged(theSender, theArgs);
            }
        }

        private void onSizeChanged(object theSender, EventArgs theArgs)
        {
            if (this.myBlockSizeChangedEvent) return;
            if (this.myLowerCorner != null)
            {
                Point3DEventArgs theUpperCorner = new Point3DEventArgs(this.myLowerCorner.X + (double)this.mySizeX.Value, this.myLowerCorner.Y + (double)this.mySizeY.Value, this.myLowerCorner.Z);
                CornerSetter_UpperRightChanged(theSender, theUpperCorner);
            }
        }

        private void onApplicationPCBCheckedChanged(object sender, EventArgs e)
        {
            ThreadSafeAccess.SetControlEnabled(labelSurfaceThickness, this.IsPCB);
            ThreadSafeAccess.SetControlEnabled(mySurfaceThicknessSpn, this.IsPCB);
            ThreadSafeAccess.SetControlEnabled(labelSurfaceLevel, !this.IsPCB);
            ThreadSafeAccess.SetControlEnabled(mySurfaceLevelLbl, !this.IsPCB);

            this.myCornerSetter.PositionChanged -= CornerSetter_PositionChanged;
            this.myCornerSetter.EnableZ = !this.IsPCB;
            this.myCornerSetter.PositionChanged += CornerSetter_PositionChanged;

            ThreadSafeAccess.SetControlEnabled(this.myUnderlayPlateSpn, this.IsPCB && !this.myVacuumTableMounted);
            ThreadSafeAccess.SetControlEnabled(this.labelUnderlayPlateThickness, this.IsPCB && !this.myVacuumTableMounted);

            if (this.IsPCB && this.myLowerCorner != null && this.myUpperCorner != null)
            {
                this.myLowerCorner.Z = 0;
                this.myUpperCorner.Z = 0;
                printCorners();
            }

            if (this.IsPCB)
            {
                this.labelMachineAction.Text = TranslationController.tr(@"LBL_USE_BUTTONS_TO_SET", this);
            }
            else
            {
                this.labelMachineAction.Text = TranslationController.tr(@"LBL_USE_BUTTONS_TO_SET_Z", this);
            }

            if (!myVacuumTableMounted)
            {
                this.labelMachineAction.Text += TranslationController.tr(@"LBL_INFO_FOR_NONE_VACUUM", this);
            }

            if (this.ApplicationModeChanged != null)
            {
                this.ApplicationModeChanged(this, new EventArgs());
            }
        }

        private void onSelectedMaterialChanged(object theSender, EventArgs theArgs)
        {
            this.ActionsForMaterialChange();
        }
        #endregion
    }

}
