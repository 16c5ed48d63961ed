using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.ATE.Controls;
using GALDELIO.CPro2DBase.ATE.Core;

namespace GALDELIO.CPro2DBase.ATE
{
    public partial class FormMain : CProBaseForm
    {
        private void InitializeComponent()
        {
            this.myMainMenu = new CProMenuStrip();
            this.fileToolStripMenuItem1 = new CProToolStripMenuItem();
            this.myNewItem = new CProToolStripMenuItem();
            this.myOpenMenuItem = new CProToolStripMenuItem();
            this.mySaveMenuItem = new CProToolStripMenuItem();
            this.mySaveAsMenuItem = new CProToolStripMenuItem();
            this.myExitItem = new CProToolStripMenuItem();
            this.editToolStripMenuItem2 = new CProToolStripMenuItem();
            this.myAddMenuItem = new CProToolStripMenuItem();
            this.myDeleteMenuItem = new CProToolStripMenuItem();
            this.helpToolStripMenuItem2 = new CProToolStripMenuItem();
            this.myAboutItem = new CProToolStripMenuItem();
            this.myGuideItem = new CProToolStripMenuItem();
            this.toolStripContainer2 = new ToolStripContainer();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.myTreeView = new CProTreeView();
            this.myTablePanel = new TableLayoutPanel();
            this.label9 = new CProLabel();
            this.label10 = new CProLabel();
            this.groupBox1 = new CProGroupBox();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.myScale = new CProNumericUpDown();
            this.myNDigits = new CProNumericUpDown();
            this.myCoordUnits = new CProComboBox();
            this.myMDigits = new CProNumericUpDown();
            this.myZeros = new CProComboBox();
            this.myCoordMode = new CProComboBox();
            this.label2 = new CProLabel();
            this.label1 = new CProLabel();
            this.label3 = new CProLabel();
            this.myConfig = new CProComboBox();
            this.label6 = new CProLabel();
            this.label5 = new CProLabel();
            this.label4 = new CProLabel();
            this.myApertUnits = new CProComboBox();
            this.label7 = new CProLabel();
            this.label11 = new CProLabel();
            this.label12 = new CProLabel();
            this.myTemplateName = new CProTextBox();
            this.myFormatTbl = new CProDataGridView();
            this.myDrawMode = new CProDataGridViewComboBoxColumn();
            this.myFlashMode = new CProDataGridViewComboBoxColumn();
            this.myFormat = new CProDataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.myAddBtn = new CProButton();
            this.myRemoveBtn = new CProButton();
            this.label8 = new CProLabel();
            this.myApertureToolEditor = new ApertureToolListEditor();
            this.myRequiredString = new CProTextBox();
            this.myComment = new CProTextBox();
            this.label13 = new CProLabel();
            this.myEncodingCombo = new CProComboBox();
            this.myMainMenu.SuspendLayout();
            this.toolStripContainer2.ContentPanel.SuspendLayout();
            this.toolStripContainer2.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.myTablePanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((ISupportInitialize)(this.myScale)).BeginInit();
            ((ISupportInitialize)(this.myNDigits)).BeginInit();
            ((ISupportInitialize)(this.myMDigits)).BeginInit();
            ((ISupportInitialize)(this.myFormatTbl)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new Size(380, 209);
            this.myBaseMainPanel.Controls.Add(this.toolStripContainer2);
            // 
            // myMainMenu
            // 
            this.myMainMenu.Dock = DockStyle.None;
            this.myMainMenu.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem1,
                this.editToolStripMenuItem2,
                this.helpToolStripMenuItem2});
            this.myMainMenu.Location = new Point(0, 0);
            this.myMainMenu.Name = AppConfig.FeatureFlags.GetString(2920);
            this.myMainMenu.Size = new Size(872, 24);
            this.myMainMenu.TabIndex = 1;
            this.myMainMenu.Text = AppConfig.FeatureFlags.GetString(2944);
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                this.myNewItem,
                this.myOpenMenuItem,
                this.mySaveMenuItem,
                this.mySaveAsMenuItem,
                this.myExitItem});
            this.fileToolStripMenuItem1.Name = AppConfig.FeatureFlags.GetString(2968);
            this.fileToolStripMenuItem1.Size = new Size(35, 20);
            this.fileToolStripMenuItem1.LocKey = AppConfig.FeatureFlags.GetString(3016);
            this.fileToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.F;
            // 
            // myNewItem
            // 
            this.myNewItem.Name = AppConfig.FeatureFlags.GetString(3054);
            this.myNewItem.Size = new Size(135, 22);
            this.myNewItem.LocKey = AppConfig.FeatureFlags.GetString(3076);
            this.myNewItem.ShortcutKeyDisplayString = AppConfig.FeatureFlags.GetString(3112);
            this.myNewItem.ShortcutKeys = Keys.Control | Keys.N;
            this.myNewItem.Click += new System.EventHandler(this.onNewMenuItemClicked);
            // 
            // myOpenMenuItem
            // 
            this.myOpenMenuItem.Name = AppConfig.FeatureFlags.GetString(3128);
            this.myOpenMenuItem.Size = new Size(135, 22);
            this.myOpenMenuItem.LocKey = AppConfig.FeatureFlags.GetString(3160);
            this.myOpenMenuItem.ShortcutKeyDisplayString = AppConfig.FeatureFlags.GetString(3198);
            this.myOpenMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.myOpenMenuItem.Click += new System.EventHandler(this.onOpenMenuItemClicked);
            // 
            // mySaveMenuItem
            // 
            this.mySaveMenuItem.Enabled = false;
            this.mySaveMenuItem.Name = AppConfig.FeatureFlags.GetString(3214);
            this.mySaveMenuItem.Size = new Size(135, 22);
            this.mySaveMenuItem.LocKey = AppConfig.FeatureFlags.GetString(3246);
            this.mySaveMenuItem.ShortcutKeyDisplayString = AppConfig.FeatureFlags.GetString(3284);
            this.mySaveMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            this.mySaveMenuItem.Click += new System.EventHandler(this.onSaveMenuItemClicked);
            // 
            // mySaveAsMenuItem
            // 
            this.mySaveAsMenuItem.Enabled = false;
            this.mySaveAsMenuItem.Name = AppConfig.FeatureFlags.GetString(3300);
            this.mySaveAsMenuItem.Size = new Size(135, 22);
            this.mySaveAsMenuItem.LocKey = AppConfig.FeatureFlags.GetString(3336);
            this.mySaveAsMenuItem.ShortcutKeyDisplayString = AppConfig.FeatureFlags.GetString(3380);
            this.mySaveAsMenuItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.S;
            this.mySaveAsMenuItem.Click += new System.EventHandler(this.onSaveMenuItemClicked);
            // 
            // myExitItem
            // 
            this.myExitItem.Name = AppConfig.FeatureFlags.GetString(3408);
            this.myExitItem.Size = new Size(135, 22);
            this.myExitItem.LocKey = AppConfig.FeatureFlags.GetString(3432);
            this.myExitItem.ShortcutKeyDisplayString = AppConfig.FeatureFlags.GetString(3470);
            this.myExitItem.ShortcutKeys = Keys.Alt | Keys.F4;
            this.myExitItem.Click += new System.EventHandler(this.onExitMenuItemClicked);
            // 
            // editToolStripMenuItem2
            // 
            this.editToolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] {
                this.myAddMenuItem,
                this.myDeleteMenuItem});
            this.editToolStripMenuItem2.Name = AppConfig.FeatureFlags.GetString(3486);
            this.editToolStripMenuItem2.Size = new Size(37, 20);
            this.editToolStripMenuItem2.LocKey = AppConfig.FeatureFlags.GetString(3534);
            this.editToolStripMenuItem2.ShortcutKeys = Keys.Control | Keys.E;
            // 
            // myAddMenuItem
            // 
            this.myAddMenuItem.Enabled = false;
            this.myAddMenuItem.Name = AppConfig.FeatureFlags.GetString(3572);
            this.myAddMenuItem.Size = new Size(116, 22);
            this.myAddMenuItem.LocKey = AppConfig.FeatureFlags.GetString(3602);
            this.myAddMenuItem.ShortcutKeyDisplayString = AppConfig.FeatureFlags.GetString(3638);
            this.myAddMenuItem.ShortcutKeys = Keys.Control | Keys.A;
            this.myAddMenuItem.Click += new System.EventHandler(this.onAddMenuItemClicked);
            // 
            // myDeleteMenuItem
            // 
            this.myDeleteMenuItem.Enabled = false;
            this.myDeleteMenuItem.Name = AppConfig.FeatureFlags.GetString(3654);
            this.myDeleteMenuItem.Size = new Size(116, 22);
            this.myDeleteMenuItem.LocKey = AppConfig.FeatureFlags.GetString(3690);
            this.myDeleteMenuItem.ShortcutKeyDisplayString = AppConfig.FeatureFlags.GetString(3732);
            this.myDeleteMenuItem.ShortcutKeys = Keys.Control | Keys.D;
            this.myDeleteMenuItem.Click += new System.EventHandler(this.onDeleteMenuItemClicked);
            // 
            // helpToolStripMenuItem2
            // 
            this.helpToolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] {
                this.myAboutItem});
            this.helpToolStripMenuItem2.Name = AppConfig.FeatureFlags.GetString(3748);
            this.helpToolStripMenuItem2.Size = new Size(40, 20);
            this.helpToolStripMenuItem2.LocKey = AppConfig.FeatureFlags.GetString(3796);
            this.helpToolStripMenuItem2.ShortcutKeys = Keys.Control | Keys.H;
            // 
            // myAboutItem
            // 
            this.myAboutItem.Name = AppConfig.FeatureFlags.GetString(3834);
            this.myAboutItem.Size = new Size(114, 22);
            this.myAboutItem.LocKey = AppConfig.FeatureFlags.GetString(3860);
            this.myAboutItem.Click += new System.EventHandler(this.onAboutMenuItemClicked);
            this.myAboutItem.ShortcutKeys = Keys.Control | Keys.I;
            // 
            // myGuideItem
            // 
            this.myGuideItem.Name = AppConfig.FeatureFlags.GetString(3900);
            this.myGuideItem.Size = new Size(114, 22);
            this.myGuideItem.Text = AppConfig.FeatureFlags.GetString(3926);
            this.myGuideItem.Click += new System.EventHandler(this.onGuideMenuItemClicked);
            this.myGuideItem.ShortcutKeys = Keys.Control | Keys.G;
            // 
            // toolStripContainer2
            // 
            this.toolStripContainer2.BottomToolStripPanelVisible = false;
            this.toolStripContainer2.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer2.ContentPanel.Size = new Size(872, 709);
            this.toolStripContainer2.Dock = DockStyle.Fill;
            this.toolStripContainer2.LeftToolStripPanelVisible = false;
            this.toolStripContainer2.Location = new Point(0, 0);
            this.toolStripContainer2.Name = AppConfig.FeatureFlags.GetString(3942);
            this.toolStripContainer2.RightToolStripPanelVisible = false;
            this.toolStripContainer2.Size = new Size(872, 733);
            this.toolStripContainer2.TabIndex = 2;
            this.toolStripContainer2.Text = AppConfig.FeatureFlags.GetString(3984);
            this.toolStripContainer2.TopToolStripPanel.Controls.Add(this.myMainMenu);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = AppConfig.FeatureFlags.GetString(4026);
            this.splitContainer1.Panel1.Controls.Add(this.myTreeView);
            this.splitContainer1.Panel2.Controls.Add(this.myTablePanel);
            this.splitContainer1.Size = new Size(480, 709);
            this.splitContainer1.SplitterDistance = 130;
            this.splitContainer1.TabIndex = 13;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.myTablePanel.SetColumnSpan(this.splitContainer2, 2);
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = AppConfig.FeatureFlags.GetString(4060);
            this.splitContainer2.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer2.Panel2.Controls.Add(this.myApertureToolEditor);
            this.splitContainer2.Size = new Size(100, 300);
            this.splitContainer2.SplitterDistance = 100;
            this.splitContainer2.TabIndex = 13;
            // 
            // myTreeView
            // 
            this.myTreeView.Dock = DockStyle.Fill;
            this.myTreeView.HideSelection = false;
            this.myTreeView.Location = new Point(0, 0);
            this.myTreeView.Name = AppConfig.FeatureFlags.GetString(4094);
            this.myTreeView.Size = new Size(210, 707);
            this.myTreeView.TabIndex = 0;
            // 
            // myTablePanel
            // 
            this.myTablePanel.Dock = DockStyle.Fill;
            this.myTablePanel.ColumnCount = 2;
            this.myTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.myTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.myTablePanel.Controls.Add(this.label9, 0, 2);
            this.myTablePanel.Controls.Add(this.label10, 0, 0);
            this.myTablePanel.Controls.Add(this.groupBox1, 0, 1);
            this.myTablePanel.Controls.Add(this.myTemplateName, 1, 0);
            this.myTablePanel.Controls.Add(this.splitContainer2, 0, 3);
            this.myTablePanel.Name = AppConfig.FeatureFlags.GetString(4118);
            this.myTablePanel.RowCount = 4;
            this.myTablePanel.RowStyles.Add(new RowStyle());
            this.myTablePanel.RowStyles.Add(new RowStyle());
            this.myTablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));
            this.myTablePanel.RowStyles.Add(new RowStyle());
            this.myTablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 2F));
            this.myTablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.myTablePanel.RowStyles.Add(new RowStyle());
            this.myTablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.myTablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 66.66666F));
            this.myTablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 2F));
            this.myTablePanel.TabIndex = 12;
            this.myTablePanel.AutoSize = true;
            this.myTablePanel.Padding = new Padding(0, 3, 0, 0);
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label9.BorderStyle = BorderStyle.Fixed3D;
            this.myTablePanel.SetColumnSpan(this.label9, 2);
            this.label9.Location = new Point(3, 190);
            this.label9.Name = AppConfig.FeatureFlags.GetString(4146);
            this.label9.TabIndex = 21;
            // 
            // label10
            // 
            this.label10.Anchor = AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.Location = new Point(3, 0);
            this.label10.Name = AppConfig.FeatureFlags.GetString(4162);
            this.label10.TabIndex = 24;
            this.label10.LocKey = AppConfig.FeatureFlags.GetString(4180);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myTablePanel.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.tableLayoutPanel4);
            this.groupBox1.Name = AppConfig.FeatureFlags.GetString(4218);
            this.groupBox1.AutoSize = true;
            this.groupBox1.TabIndex = 28;
            this.groupBox1.TabStop = false;
            this.groupBox1.LocKey = AppConfig.FeatureFlags.GetString(4240);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.ColumnCount = 8;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.myScale, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.myNDigits, 5, 3);
            this.tableLayoutPanel4.Controls.Add(this.myCoordUnits, 4, 2);
            this.tableLayoutPanel4.Controls.Add(this.myMDigits, 4, 3);
            this.tableLayoutPanel4.Controls.Add(this.myZeros, 4, 1);
            this.tableLayoutPanel4.Controls.Add(this.myCoordMode, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.myConfig, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.label6, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.label5, 3, 1);
            this.tableLayoutPanel4.Controls.Add(this.label4, 3, 2);
            this.tableLayoutPanel4.Controls.Add(this.myApertUnits, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.label7, 3, 3);
            this.tableLayoutPanel4.Controls.Add(this.label12, 6, 1);
            this.tableLayoutPanel4.Controls.Add(this.label11, 6, 0);
            this.tableLayoutPanel4.Controls.Add(this.myRequiredString, 7, 0);
            this.tableLayoutPanel4.Controls.Add(this.myComment, 7, 1);
            this.tableLayoutPanel4.Controls.Add(this.label13, 6, 2);
            this.tableLayoutPanel4.Controls.Add(this.myEncodingCombo, 7, 2);
            this.tableLayoutPanel4.Location = new Point(6, 19);
            this.tableLayoutPanel4.Name = AppConfig.FeatureFlags.GetString(4284);
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel4.TabIndex = 23;
            this.tableLayoutPanel4.AutoSize = true;
            // 
            // myScale
            // 
            this.tableLayoutPanel4.SetColumnSpan(this.myScale, 2);
            this.myScale.Dock = DockStyle.Fill;
            this.myScale.Name = AppConfig.FeatureFlags.GetString(4322);
            this.myScale.Location = new Point(89, 63);
            this.myScale.MeasureType = MeasureType.None;
            this.myScale.Size = new Size(55, 20);
            this.myScale.TabIndex = 18;
            this.myScale.TextAlign = HorizontalAlignment.Right;
            this.myScale.Value = 1D;
            this.myScale.ValueRangeType = ValueRangeType.Factor;
            // 
            // myNDigits
            // 
            this.myNDigits.Anchor = AnchorStyles.Right;
            this.myNDigits.Location = new Point(362, 94);
            this.myNDigits.MeasureType = MeasureType.None;
            this.myNDigits.Name = AppConfig.FeatureFlags.GetString(4340);
            this.myNDigits.Size = new Size(55, 20);
            this.myNDigits.TabIndex = 14;
            this.myNDigits.TextAlign = HorizontalAlignment.Right;
            this.myNDigits.ValueRangeType = ValueRangeType.Count;
            // 
            // myCoordUnits
            // 
            this.myCoordUnits.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel4.SetColumnSpan(this.myCoordUnits, 2);
            this.myCoordUnits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myCoordUnits.FormattingEnabled = true;
            this.myCoordUnits.Items.AddRange(new object[] {
                Units.Inch,
                Units.Millimeter,
                Units.Mil});
            this.myCoordUnits.Location = new Point(291, 63);
            this.myCoordUnits.Name = AppConfig.FeatureFlags.GetString(4362);
            this.myCoordUnits.Size = new Size(126, 21);
            this.myCoordUnits.TabIndex = 15;
            this.myCoordUnits.SelectedIndexChanged += new System.EventHandler(this.onParamValueChanged);
            // 
            // myMDigits
            // 
            this.myMDigits.Anchor = AnchorStyles.Left;
            this.myMDigits.Location = new Point(291, 94);
            this.myMDigits.MeasureType = MeasureType.None;
            this.myMDigits.Name = AppConfig.FeatureFlags.GetString(4390);
            this.myMDigits.Size = new Size(55, 20);
            this.myMDigits.TabIndex = 13;
            this.myMDigits.TextAlign = HorizontalAlignment.Right;
            this.myMDigits.ValueRangeType = ValueRangeType.Count;
            // 
            // myZeros
            // 
            this.myZeros.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel4.SetColumnSpan(this.myZeros, 2);
            this.myZeros.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myZeros.FormattingEnabled = true;
            this.myZeros.Items.AddRange(new object[] {
                ViewZeros.Leading,
                ViewZeros.Trailing,
                ViewZeros.None});
            this.myZeros.Location = new Point(291, 33);
            this.myZeros.Name = AppConfig.FeatureFlags.GetString(4412);
            this.myZeros.Size = new Size(126, 21);
            this.myZeros.TabIndex = 16;
            this.myZeros.SelectedIndexChanged += new System.EventHandler(this.onParamValueChanged);
            // 
            // myCoordMode
            // 
            this.myCoordMode.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel4.SetColumnSpan(this.myCoordMode, 2);
            this.myCoordMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myCoordMode.FormattingEnabled = true;
            this.myCoordMode.Items.AddRange(new object[] {
                ViewMode.Absolute,
                ViewMode.Incremental});
            this.myCoordMode.Location = new Point(291, 3);
            this.myCoordMode.Name = AppConfig.FeatureFlags.GetString(4430);
            this.myCoordMode.Size = new Size(126, 21);
            this.myCoordMode.TabIndex = 17;
            this.myCoordMode.SelectedIndexChanged += new System.EventHandler(this.onParamValueChanged);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 67);
            this.label2.Name = AppConfig.FeatureFlags.GetString(4456);
            this.label2.Size = new Size(77, 13);
            this.label2.TabIndex = 1;
            this.label2.LocKey = AppConfig.FeatureFlags.GetString(4472);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 37);
            this.label1.Name = AppConfig.FeatureFlags.GetString(4512);
            this.label1.Size = new Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.LocKey = AppConfig.FeatureFlags.GetString(4528);
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(3, 7);
            this.label3.Name = AppConfig.FeatureFlags.GetString(4568);
            this.label3.Size = new Size(77, 13);
            this.label3.TabIndex = 2;
            this.label3.LocKey = AppConfig.FeatureFlags.GetString(4584);
            // 
            // myConfig
            // 
            this.myConfig.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel4.SetColumnSpan(this.myConfig, 2);
            this.myConfig.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myConfig.FormattingEnabled = true;
            this.myConfig.Items.AddRange(new object[] {
                Config.Standard,
                Config.Extended,
                Config.Excellon,
                Config.Custom});
            this.myConfig.Location = new Point(89, 3);
            this.myConfig.Name = AppConfig.FeatureFlags.GetString(4622);
            this.myConfig.Size = new Size(126, 21);
            this.myConfig.TabIndex = 8;
            this.myConfig.SelectedIndexChanged += new System.EventHandler(this.onParamValueChanged);
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(224, 7);
            this.label6.Name = AppConfig.FeatureFlags.GetString(4642);
            this.label6.Size = new Size(58, 13);
            this.label6.TabIndex = 5;
            this.label6.LocKey = AppConfig.FeatureFlags.GetString(4658);
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(224, 37);
            this.label5.Name = AppConfig.FeatureFlags.GetString(4678);
            this.label5.Size = new Size(58, 13);
            this.label5.TabIndex = 4;
            this.label5.LocKey = AppConfig.FeatureFlags.GetString(4694);
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(224, 67);
            this.label4.Name = AppConfig.FeatureFlags.GetString(4716);
            this.label4.Size = new Size(61, 13);
            this.label4.TabIndex = 3;
            this.label4.LocKey = AppConfig.FeatureFlags.GetString(4732);
            // 
            // myApertUnits
            // 
            this.myApertUnits.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel4.SetColumnSpan(this.myApertUnits, 2);
            this.myApertUnits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myApertUnits.FormattingEnabled = true;
            this.myApertUnits.Items.AddRange(new object[] {
                Units.Inch,
                Units.Millimeter,
                Units.Mil});
            this.myApertUnits.Location = new Point(89, 33);
            this.myApertUnits.Name = AppConfig.FeatureFlags.GetString(4754);
            this.myApertUnits.Size = new Size(126, 21);
            this.myApertUnits.TabIndex = 7;
            this.myApertUnits.SelectedIndexChanged += new System.EventHandler(this.onParamValueChanged);
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(224, 98);
            this.label7.Name = AppConfig.FeatureFlags.GetString(4782);
            this.label7.Size = new Size(58, 13);
            this.label7.TabIndex = 6;
            this.label7.LocKey = AppConfig.FeatureFlags.GetString(4798);
            // 
            // label11
            // 
            this.label11.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label11.AutoSize = true;
            this.label11.Name = AppConfig.FeatureFlags.GetString(4820);
            this.label11.Size = new Size(78, 13);
            this.label11.TabIndex = 6;
            this.label11.LocKey = AppConfig.FeatureFlags.GetString(4838);
            // 
            // label12
            // 
            this.label12.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label12.AutoSize = true;
            this.label12.Name = AppConfig.FeatureFlags.GetString(4880);
            this.label12.Size = new Size(78, 13);
            this.label12.TabIndex = 6;
            this.label12.LocKey = AppConfig.FeatureFlags.GetString(4898);
            // 
            // myTemplateName
            // 
            this.myTemplateName.Dock = DockStyle.Fill;
            this.myTemplateName.Name = AppConfig.FeatureFlags.GetString(4924);
            this.myTemplateName.TabIndex = 25;
            this.myTemplateName.KeyPress += new KeyPressEventHandler(this.onTextBoxKeyPress);
            this.myTemplateName.Validating += new CancelEventHandler(this.onTextBoxValidating);
            // 
            // myFormatTbl
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.myFormatTbl, 3);
            this.myFormatTbl.AllowUserToAddRows = false;
            this.myFormatTbl.AllowUserToDeleteRows = false;
            this.myFormatTbl.AllowUserToResizeColumns = false;
            this.myFormatTbl.AllowUserToResizeRows = false;
            this.myFormatTbl.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.myFormatTbl.Columns.AddRange(new DataGridViewColumn[] {
                this.myDrawMode,
                this.myFlashMode,
                this.myFormat});
            this.myFormatTbl.Dock = DockStyle.Fill;
            this.myFormatTbl.Location = new Point(3, 195);
            this.myFormatTbl.Name = AppConfig.FeatureFlags.GetString(4956);
            this.myFormatTbl.RowHeadersVisible = true;
            this.myFormatTbl.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.myFormatTbl.RowHeadersWidth = 15;
            this.myFormatTbl.TabIndex = 20;
            this.myFormatTbl.KeyPress += new KeyPressEventHandler(this.onApertureTableKeyPressed);
            // 
            // myDrawMode
            // 
            this.myDrawMode.LocKey = AppConfig.FeatureFlags.GetString(4982);
            this.myDrawMode.HeaderText = AppConfig.FeatureFlags.GetString(5000);
            this.myDrawMode.DisplayStyleForCurrentCellOnly = true;
            this.myDrawMode.Width = 90;
            this.myDrawMode.Items.AddRange(new object[] {
                ApertureType.Donut,
                ApertureType.Circle,
                ApertureType.Thermal,
                ApertureType.Oval,
                ApertureType.Octagon,
                ApertureType.Square,
                ApertureType.Polygon,
                ApertureType.Target,
                ApertureType.Rectangle,
                ApertureType.None,
                ApertureType.Macro});
            // 
            // myFlashMode
            // 
            this.myFlashMode.LocKey = AppConfig.FeatureFlags.GetString(5024);
            this.myFlashMode.HeaderText = AppConfig.FeatureFlags.GetString(5044);
            this.myFlashMode.DisplayStyleForCurrentCellOnly = true;
            this.myFlashMode.Width = 90;
            this.myFlashMode.Items.AddRange(new object[] {
                ApertureType.Donut,
                ApertureType.Circle,
                ApertureType.Thermal,
                ApertureType.Oval,
                ApertureType.Octagon,
                ApertureType.Square,
                ApertureType.Polygon,
                ApertureType.Target,
                ApertureType.Rectangle,
                ApertureType.None,
                ApertureType.Macro});
            // 
            // myFormat
            // 
            this.myFormat.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.myFormat.LocKey = AppConfig.FeatureFlags.GetString(5070);
            this.myFormat.HeaderText = AppConfig.FeatureFlags.GetString(5092);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.myTablePanel.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel1.Controls.Add(this.myFormatTbl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myAddBtn, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.myRemoveBtn, 2, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 353);
            this.tableLayoutPanel1.Name = AppConfig.FeatureFlags.GetString(5112);
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            this.tableLayoutPanel1.Size = new Size(500, 28);
            this.tableLayoutPanel1.TabIndex = 29;
            // 
            // myAddBtn
            // 
            this.myAddBtn.Anchor = AnchorStyles.Right;
            this.myAddBtn.Name = AppConfig.FeatureFlags.GetString(5150);
            this.myAddBtn.Size = new Size(75, 23);
            this.myAddBtn.TabIndex = 1;
            this.myAddBtn.LocKey = AppConfig.FeatureFlags.GetString(5170);
            this.myAddBtn.UseVisualStyleBackColor = true;
            this.myAddBtn.Click += new System.EventHandler(this.onAddRowPressed);
            // 
            // myRemoveBtn
            // 
            this.myRemoveBtn.Anchor = AnchorStyles.Right;
            this.myRemoveBtn.Name = AppConfig.FeatureFlags.GetString(5188);
            this.myRemoveBtn.Size = new Size(75, 23);
            this.myRemoveBtn.TabIndex = 0;
            this.myRemoveBtn.LocKey = AppConfig.FeatureFlags.GetString(5214);
            this.myRemoveBtn.UseVisualStyleBackColor = true;
            this.myRemoveBtn.Click += new System.EventHandler(this.onRemoveRowPressed);
            // 
            // label8
            // 
            this.label8.BorderStyle = BorderStyle.Fixed3D;
            this.myTablePanel.SetColumnSpan(this.label8, 2);
            this.label8.Dock = DockStyle.Top;
            this.label8.Location = new Point(3, 384);
            this.label8.Name = AppConfig.FeatureFlags.GetString(5238);
            this.label8.TabIndex = 35;
            // 
            // myRequiredString
            // 
            this.myRequiredString.Dock = DockStyle.Fill;
            this.myRequiredString.Name = AppConfig.FeatureFlags.GetString(5254);
            this.myRequiredString.TabIndex = 19;
            this.myRequiredString.KeyPress += new KeyPressEventHandler(this.onTextBoxKeyPress);
            this.myRequiredString.Validating += new CancelEventHandler(this.onTextBoxValidating);
            // 
            // myComment
            // 
            this.myComment.Dock = DockStyle.Fill;
            this.myComment.Name = AppConfig.FeatureFlags.GetString(5290);
            this.myComment.TabIndex = 20;
            this.myComment.KeyPress += new KeyPressEventHandler(this.onTextBoxKeyPress);
            this.myComment.Validating += new CancelEventHandler(this.onTextBoxValidating);
            // 
            // label13
            // 
            this.label13.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label13.AutoSize = true;
            this.label13.Name = AppConfig.FeatureFlags.GetString(5312);
            this.label13.Size = new Size(78, 13);
            this.label13.TabIndex = 6;
            this.label13.LocKey = AppConfig.FeatureFlags.GetString(5330);
            // 
            // myEncodingCombo
            // 
            this.myEncodingCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myEncodingCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myEncodingCombo.FormattingEnabled = true;
            this.myEncodingCombo.Name = AppConfig.FeatureFlags.GetString(5358);
            this.myEncodingCombo.TabIndex = 21;
            this.myEncodingCombo.SelectedIndexChanged += new System.EventHandler(this.onEncodingChanged);
            // 
            // myApertureToolEditor
            // 
            this.myApertureToolEditor.AutoSize = true;
            this.myApertureToolEditor.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.myTablePanel.SetColumnSpan(this.myApertureToolEditor, 2);
            this.myApertureToolEditor.Dock = DockStyle.Fill;
            this.myApertureToolEditor.Name = AppConfig.FeatureFlags.GetString(5392);
            this.myApertureToolEditor.Size = new Size(500, 230);
            this.myApertureToolEditor.TabIndex = 36;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(877, 743);
            this.AutoSize = true;
            this.MainMenuStrip = this.myMainMenu;
            this.Name = AppConfig.FeatureFlags.GetString(5436);
            this.Padding = new Padding(0, 0, 5, 10);
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Text = AppConfig.FeatureFlags.GetString(5456);
            this.WindowState = FormWindowState.Maximized;
            this.IsMainForm = true;
            this.PersistWindowState = true;
            this.myMainMenu.ResumeLayout(false);
            this.myMainMenu.PerformLayout();
            this.toolStripContainer2.ContentPanel.ResumeLayout(false);
            this.toolStripContainer2.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.myTablePanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((ISupportInitialize)(this.myScale)).EndInit();
            ((ISupportInitialize)(this.myNDigits)).EndInit();
            ((ISupportInitialize)(this.myMDigits)).EndInit();
            ((ISupportInitialize)(this.myFormatTbl)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
