using System.Windows.Forms;

namespace GALDELIO.Pritalio.ATE {
    partial class FormMain {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.myMainMenu = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.myNewItem = new System.Windows.Forms.ToolStripMenuItem();
			this.myOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mySaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mySaveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.myExitItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.myAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.myDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.myAboutItem = new System.Windows.Forms.ToolStripMenuItem();
			this.myGuideItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.guideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripContainer2 = new System.Windows.Forms.ToolStripContainer();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.myTreeView = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTreeView();
			this.myTablePanel = new System.Windows.Forms.TableLayoutPanel();
			this.label9 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.label10 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.groupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.myScale = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			this.myNDigits = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			this.myCoordUnits = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
			this.myMDigits = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			this.myZeros = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
			this.myCoordMode = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
			this.label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.label1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.label3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myConfig = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
			this.label6 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.label5 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.label4 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myApertUnits = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
			this.label7 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.label11 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.label12 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myTemplateName = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myFormatTbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridView();
			this.myDrawMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.myFlashMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.myFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.myAddBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myRemoveBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.label8 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.guideToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.myApertureToolEditor = new GALDELIO.Pritalio.ATE.Controls.ApertureToolListEditor();
			this.myRequiredString = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.myComment = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
			this.label13 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myEncodingCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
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
			((System.ComponentModel.ISupportInitialize)(this.myScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myNDigits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myMDigits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myFormatTbl)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Size = new System.Drawing.Size(380, 209);
			this.myBaseMainPanel.Controls.Add(this.toolStripContainer2);
			// 
			// myMainMenu
			// 
			this.myMainMenu.Dock = System.Windows.Forms.DockStyle.None;
			this.myMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.editToolStripMenuItem2,
            this.helpToolStripMenuItem2});
			this.myMainMenu.Location = new System.Drawing.Point(0, 0);
			this.myMainMenu.Name = "myMainMenu";
			this.myMainMenu.Size = new System.Drawing.Size(872, 24);
			this.myMainMenu.TabIndex = 1;
			this.myMainMenu.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem1
			// 
			this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myNewItem,
            this.myOpenMenuItem,
            this.mySaveMenuItem,
            this.mySaveAsMenuItem,
            this.myExitItem});
			this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
			this.fileToolStripMenuItem1.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem1.Text = "&File";
			this.fileToolStripMenuItem1.ShortcutKeys = Keys.F | Keys.Control;
			// 
			// myNewItem
			// 
			this.myNewItem.Name = "myNewItem";
			this.myNewItem.Size = new System.Drawing.Size(135, 22);
			this.myNewItem.Text = "&New";
			this.myNewItem.ShortcutKeyDisplayString = "Ctrl+N";
			this.myNewItem.ShortcutKeys = Keys.N | Keys.Control;
			this.myNewItem.Click += new System.EventHandler(this.onNewMenuItemClicked);
			// 
			// myOpenMenuItem
			// 
			this.myOpenMenuItem.Name = "myOpenMenuItem";
			this.myOpenMenuItem.Size = new System.Drawing.Size(135, 22);
			this.myOpenMenuItem.Text = "&Open...";
			this.myOpenMenuItem.ShortcutKeyDisplayString = "Ctrl+O";
			this.myOpenMenuItem.ShortcutKeys = Keys.O | Keys.Control;
			this.myOpenMenuItem.Click += new System.EventHandler(this.onOpenMenuItemClicked);
			// 
			// mySaveMenuItem
			// 
			this.mySaveMenuItem.Enabled = false;
			this.mySaveMenuItem.Name = "mySaveMenuItem";
			this.mySaveMenuItem.Size = new System.Drawing.Size(135, 22);
			this.mySaveMenuItem.Text = "&Save";
			this.mySaveMenuItem.ShortcutKeyDisplayString = "Ctrl+S";
			this.mySaveMenuItem.ShortcutKeys = Keys.S | Keys.Control;
			this.mySaveMenuItem.Click += new System.EventHandler(this.onSaveMenuItemClicked);
			// 
			// mySaveAsMenuItem
			// 
			this.mySaveAsMenuItem.Enabled = false;
			this.mySaveAsMenuItem.Name = "mySaveAsMenuItem";
			this.mySaveAsMenuItem.Size = new System.Drawing.Size(135, 22);
			this.mySaveAsMenuItem.Text = "&Save as...";
			this.mySaveAsMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+S";
			this.mySaveAsMenuItem.ShortcutKeys = Keys.S | Keys.Shift | Keys.Control;
			this.mySaveAsMenuItem.Click += new System.EventHandler(this.onSaveMenuItemClicked);
			// 
			// myExitItem
			// 
			this.myExitItem.Name = "myExitItem";
			this.myExitItem.Size = new System.Drawing.Size(135, 22);
			this.myExitItem.Text = "E&xit";
			this.myExitItem.ShortcutKeyDisplayString = "Alt+F4";
			this.myExitItem.ShortcutKeys = Keys.F4 | Keys.Alt;
			this.myExitItem.Click += new System.EventHandler(this.onExitMenuItemClicked);
			// 
			// editToolStripMenuItem2
			// 
			this.editToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myAddMenuItem,
            this.myDeleteMenuItem});
			this.editToolStripMenuItem2.Name = "editToolStripMenuItem2";
			this.editToolStripMenuItem2.Size = new System.Drawing.Size(37, 20);
			this.editToolStripMenuItem2.Text = "&Edit";
			this.editToolStripMenuItem2.ShortcutKeys = Keys.E | Keys.Control;

			// 
			// myAddMenuItem
			// 
			this.myAddMenuItem.Enabled = false;
			this.myAddMenuItem.Name = "myAddMenuItem";
			this.myAddMenuItem.Size = new System.Drawing.Size(116, 22);
			this.myAddMenuItem.Text = "&Add";
			this.myAddMenuItem.ShortcutKeyDisplayString = "Ctrl+A";
			this.myAddMenuItem.ShortcutKeys = Keys.A | Keys.Control;
			this.myAddMenuItem.Click += new System.EventHandler(this.onAddMenuItemClicked);
			// 
			// myDeleteMenuItem
			// 
			this.myDeleteMenuItem.Enabled = false;
			this.myDeleteMenuItem.Name = "myDeleteMenuItem";
			this.myDeleteMenuItem.Size = new System.Drawing.Size(116, 22);
			this.myDeleteMenuItem.Text = "&Delete";
			this.myDeleteMenuItem.ShortcutKeyDisplayString = "Ctrl+D";
			this.myDeleteMenuItem.ShortcutKeys = Keys.D | Keys.Control;
			this.myDeleteMenuItem.Click += new System.EventHandler(this.onDeleteMenuItemClicked);
			// 
			// helpToolStripMenuItem2
			// 
			this.helpToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myAboutItem});
			this.helpToolStripMenuItem2.Name = "helpToolStripMenuItem2";
			this.helpToolStripMenuItem2.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem2.Text = "&Help";
			this.helpToolStripMenuItem2.ShortcutKeys = Keys.H | Keys.Control;
			// 
			// myAboutItem
			// 
			this.myAboutItem.Name = "myAboutItem";
			this.myAboutItem.Size = new System.Drawing.Size(114, 22);
			this.myAboutItem.Text = "A&bout";
			this.myAboutItem.Click += new System.EventHandler(this.onAboutMenuItemClicked);
			this.myAboutItem.ShortcutKeys = Keys.I | Keys.Control;
            //
            // myGuideItem
            // 
            this.myGuideItem.Name = "myGuideItem";
            this.myGuideItem.Size = new System.Drawing.Size(114, 22);
            this.myGuideItem.Text = "&Guide";
            this.myGuideItem.Click += new System.EventHandler(this.onGuideMenuItemClicked);
			this.myGuideItem.ShortcutKeys = Keys.G | Keys.Control;

			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
			// 
			// newToolStripMenuItem
			// 
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addTemplateToolStripMenuItem,
            this.deleteTemplateToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.editToolStripMenuItem.Text = "&Edit";
			// 
			// addTemplateToolStripMenuItem
			// 
			this.addTemplateToolStripMenuItem.Name = "addTemplateToolStripMenuItem";
			this.addTemplateToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
			this.addTemplateToolStripMenuItem.Text = "Add";
			this.addTemplateToolStripMenuItem.Click += new System.EventHandler(this.onAddMenuItemClicked);
			// 
			// deleteTemplateToolStripMenuItem
			// 
			this.deleteTemplateToolStripMenuItem.Name = "deleteTemplateToolStripMenuItem";
			this.deleteTemplateToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
			this.deleteTemplateToolStripMenuItem.Text = "Delete";
			this.deleteTemplateToolStripMenuItem.Click += new System.EventHandler(this.onDeleteMenuItemClicked);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.guideToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.onAboutMenuItemClicked);
			// 
			// guideToolStripMenuItem
			// 
			this.guideToolStripMenuItem.Name = "guideToolStripMenuItem";
			this.guideToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.guideToolStripMenuItem.Text = "Guide";
			this.guideToolStripMenuItem.Click += new System.EventHandler(this.onGuideMenuItemClicked);
			// 
			// toolStripContainer2
			// 
			// 
			// toolStripContainer2.BottomToolStripPanel
			// 
			this.toolStripContainer2.BottomToolStripPanelVisible = false;
			// 
			// toolStripContainer2.ContentPanel
			// 
			this.toolStripContainer2.ContentPanel.Controls.Add(this.splitContainer1);
			this.toolStripContainer2.ContentPanel.Size = new System.Drawing.Size(872, 709);
			this.toolStripContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer2.LeftToolStripPanelVisible = false;
			this.toolStripContainer2.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer2.Name = "toolStripContainer2";
			// 
			// toolStripContainer2.RightToolStripPanel
			// 
			this.toolStripContainer2.RightToolStripPanelVisible = false;
			this.toolStripContainer2.Size = new System.Drawing.Size(872, 733);
			this.toolStripContainer2.TabIndex = 2;
			this.toolStripContainer2.Text = "toolStripContainer2";
			// 
			// toolStripContainer2.TopToolStripPanel
			// 
			this.toolStripContainer2.TopToolStripPanel.Controls.Add(this.myMainMenu);
			// 
			// splitContainer1
			// 
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.myTreeView);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.myTablePanel);
			this.splitContainer1.Size = new System.Drawing.Size(480, 709);
			this.splitContainer1.SplitterDistance = 130;
			this.splitContainer1.TabIndex = 13;
			// 
			// splitContainer2
			// 
			this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.myTablePanel.SetColumnSpan(this.splitContainer2, 2);
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.tableLayoutPanel1);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.myApertureToolEditor);
			this.splitContainer2.Size = new System.Drawing.Size(100, 300);
			this.splitContainer2.SplitterDistance = 100;
			this.splitContainer2.TabIndex = 13;
			// 
			// myTreeView
			// 
			this.myTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myTreeView.HideSelection = false;
			this.myTreeView.Location = new System.Drawing.Point(0, 0);
			this.myTreeView.Name = "myTreeView";
			this.myTreeView.Size = new System.Drawing.Size(210, 707);
			this.myTreeView.TabIndex = 0;
			// 
			// myTablePanel
			// 
			this.myTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myTablePanel.ColumnCount = 2;
			this.myTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.myTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.myTablePanel.Controls.Add(this.label9, 0, 2);
			this.myTablePanel.Controls.Add(this.label10, 0, 0);
			this.myTablePanel.Controls.Add(this.groupBox1, 0, 1);
			this.myTablePanel.Controls.Add(this.myTemplateName, 1, 0);
			this.myTablePanel.Controls.Add(this.splitContainer2, 0, 3);
			this.myTablePanel.Name = "myTablePanel";
			this.myTablePanel.RowCount = 4;
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
			this.myTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.myTablePanel.TabIndex = 12;
			this.myTablePanel.AutoSize = true;
			this.myTablePanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			// 
			// label9
			// 
			this.label9.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.myTablePanel.SetColumnSpan(this.label9, 2);
			this.label9.Location = new System.Drawing.Point(3, 190);
			this.label9.Name = "label9";
			this.label9.TabIndex = 21;
			// 
			// label10
			// 
			this.label10.Anchor = AnchorStyles.Left;
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(3, 0);
			this.label10.Name = "label10";
			this.label10.TabIndex = 24;
			this.label10.Text = "Template Name:";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.myTablePanel.SetColumnSpan(this.groupBox1, 2);
			this.groupBox1.Controls.Add(this.tableLayoutPanel4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.AutoSize = true;
			this.groupBox1.TabIndex = 28;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Input Parameters";
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel4.ColumnCount = 8;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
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
			this.tableLayoutPanel4.Controls.Add(this.myRequiredString, 7,0);
			this.tableLayoutPanel4.Controls.Add(this.myComment, 7, 1);
			this.tableLayoutPanel4.Controls.Add(this.label13, 6, 2);
			this.tableLayoutPanel4.Controls.Add(this.myEncodingCombo, 7, 2);
			this.tableLayoutPanel4.Location = new System.Drawing.Point(6, 19);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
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
			this.myScale.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myScale.Minimum = 0.001D;
			this.myScale.Maximum = 1000D;
			this.myScale.DecimalPlaces = 3;
			this.myScale.Name = "myScale";
			this.myScale.Location = new System.Drawing.Point(89, 63);
			this.myScale.Size = new System.Drawing.Size(55, 20);
			this.myScale.TabIndex = 18;
			this.myScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.myScale.Value = 1D;
			// 
			// myNDigits
			// 
			this.myNDigits.Anchor = AnchorStyles.Right;
			this.myNDigits.Location = new System.Drawing.Point(362, 94);
			this.myNDigits.Maximum = 9D;
			this.myNDigits.Name = "myNDigits";
			this.myNDigits.Size = new System.Drawing.Size(55, 20);
			this.myNDigits.TabIndex = 14;
			this.myNDigits.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// myCoordUnits
			// 
			this.myCoordUnits.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.tableLayoutPanel4.SetColumnSpan(this.myCoordUnits, 2);
			this.myCoordUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myCoordUnits.FormattingEnabled = true;
			this.myCoordUnits.Items.AddRange(new object[] {
            GALDELIO.Pritalio.ATE.Core.Units.MICROMETER,
            GALDELIO.Pritalio.ATE.Core.Units.MILLIMETER,
            GALDELIO.Pritalio.ATE.Core.Units.CENTIMETER});
			this.myCoordUnits.Location = new System.Drawing.Point(291, 63);
			this.myCoordUnits.Name = "myCoordUnits";
			this.myCoordUnits.Size = new System.Drawing.Size(126, 21);
			this.myCoordUnits.TabIndex = 15;
			this.myCoordUnits.SelectionChangeCommitted += new System.EventHandler(this.onParamValueChanged);
			// 
			// myMDigits
			// 
			this.myMDigits.Anchor = AnchorStyles.Left;
			this.myMDigits.Location = new System.Drawing.Point(291, 94);
			this.myMDigits.Maximum = 9D;
			this.myMDigits.Name = "myMDigits";
			this.myMDigits.Size = new System.Drawing.Size(55, 20);
			this.myMDigits.TabIndex = 13;
			this.myMDigits.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// myZeros
			// 
			this.myZeros.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.tableLayoutPanel4.SetColumnSpan(this.myZeros, 2);
			this.myZeros.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myZeros.FormattingEnabled = true;
			this.myZeros.Items.AddRange(new object[] {
            GALDELIO.Pritalio.ATE.Core.ViewZeros.AUTO,
            GALDELIO.Pritalio.ATE.Core.ViewZeros.LEADING,
            GALDELIO.Pritalio.ATE.Core.ViewZeros.TRAILING});
			this.myZeros.Location = new System.Drawing.Point(291, 33);
			this.myZeros.Name = "myZeros";
			this.myZeros.Size = new System.Drawing.Size(126, 21);
			this.myZeros.TabIndex = 16;
			this.myZeros.SelectionChangeCommitted += new System.EventHandler(this.onParamValueChanged);
			// 
			// myCoordMode
			// 
			this.myCoordMode.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.tableLayoutPanel4.SetColumnSpan(this.myCoordMode, 2);
			this.myCoordMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myCoordMode.FormattingEnabled = true;
			this.myCoordMode.Items.AddRange(new object[] {
            GALDELIO.Pritalio.ATE.Core.ViewMode.ABSOLUTE,
            GALDELIO.Pritalio.ATE.Core.ViewMode.INCREMENTAL});
			this.myCoordMode.Location = new System.Drawing.Point(291, 3);
			this.myCoordMode.Name = "myCoordMode";
			this.myCoordMode.Size = new System.Drawing.Size(126, 21);
			this.myCoordMode.TabIndex = 17;
			this.myCoordMode.SelectionChangeCommitted += new System.EventHandler(this.onParamValueChanged);
			// 
			// label2
			// 
			this.label2.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 67);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Aperture Scale";
			// 
			// label1
			// 
			this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Aperture Units";
			// 
			// label3
			// 
			this.label3.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 7);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Configuration";
			// 
			// myConfig
			// 
			this.myConfig.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.tableLayoutPanel4.SetColumnSpan(this.myConfig, 2);
			this.myConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myConfig.FormattingEnabled = true;
			this.myConfig.Items.AddRange(new object[] {
            GALDELIO.Pritalio.ATE.Core.Config.ASCII_ONE_SUP_X_Y_J,
            GALDELIO.Pritalio.ATE.Core.Config.ASCII_TWO,
            GALDELIO.Pritalio.ATE.Core.Config.BINARY_ONE_INF_L,
            GALDELIO.Pritalio.ATE.Core.Config.BINARY_TWO});
			this.myConfig.Location = new System.Drawing.Point(89, 3);
			this.myConfig.Name = "myConfig";
			this.myConfig.Size = new System.Drawing.Size(126, 21);
			this.myConfig.TabIndex = 8;
			this.myConfig.SelectionChangeCommitted += new System.EventHandler(this.onParamValueChanged);
			// 
			// label6
			// 
			this.label6.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(224, 7);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 13);
			this.label6.TabIndex = 5;
			this.label6.Text = "Mode";
			// 
			// label5
			// 
			this.label5.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(224, 37);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Zeros";
			// 
			// label4
			// 
			this.label4.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(224, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(61, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "Units";
			// 
			// myApertUnits
			// 
			this.myApertUnits.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.tableLayoutPanel4.SetColumnSpan(this.myApertUnits, 2);
			this.myApertUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myApertUnits.FormattingEnabled = true;
			this.myApertUnits.Items.AddRange(new object[] {
            GALDELIO.Pritalio.ATE.Core.Units.MICROMETER,
            GALDELIO.Pritalio.ATE.Core.Units.MILLIMETER,
            GALDELIO.Pritalio.ATE.Core.Units.CENTIMETER});
			this.myApertUnits.Location = new System.Drawing.Point(89, 33);
			this.myApertUnits.Name = "myApertUnits";
			this.myApertUnits.Size = new System.Drawing.Size(126, 21);
			this.myApertUnits.TabIndex = 7;
			this.myApertUnits.SelectionChangeCommitted += new System.EventHandler(this.onParamValueChanged);
			// 
			// label7
			// 
			this.label7.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(224, 98);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(58, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Coord m.n.";
			// 
			// label11
			// 
			this.label11.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label11.AutoSize = true;
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(78, 13);
			this.label11.TabIndex = 6;
			this.label11.Text = "Required string";
			// 
			// label12
			// 
			this.label12.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label12.AutoSize = true;
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(78, 13);
			this.label12.TabIndex = 6;
			this.label12.Text = "Comment";
			// 
			// myTemplateName
			// 
			this.myTemplateName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myTemplateName.Name = "myTemplateName";
			this.myTemplateName.TabIndex = 25;
			this.myTemplateName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onTextBoxKeyPress);
			this.myTemplateName.Validating += new System.ComponentModel.CancelEventHandler(this.onTextBoxValidating);
			// 
			// myFormatTbl
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.myFormatTbl, 3);
			this.myFormatTbl.AllowUserToAddRows = false;
			this.myFormatTbl.AllowUserToDeleteRows = false;
			this.myFormatTbl.AllowUserToResizeColumns = false;
			this.myFormatTbl.AllowUserToResizeRows = false;
			this.myFormatTbl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.myFormatTbl.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.myDrawMode,
            this.myFlashMode,
            this.myFormat});
			this.myFormatTbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myFormatTbl.Location = new System.Drawing.Point(3, 195);
			this.myFormatTbl.Name = "myFormatTbl";
			this.myFormatTbl.RowHeadersVisible = true;
			this.myFormatTbl.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.myFormatTbl.RowHeadersWidth = 15;
			this.myFormatTbl.TabIndex = 20;
			this.myFormatTbl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onApertureTableKeyPressed);
			// 
			// myDrawMode
			// 
			this.myDrawMode.HeaderText = "Draw";
			this.myDrawMode.Name = "myDrawMode";
			this.myDrawMode.Sorted = true;
			this.myDrawMode.Width = 90;
			this.myDrawMode.Items.AddRange(new object[] {
				GALDELIO.Pritalio.ATE.Core.ApertureType.DRAW,
				GALDELIO.Pritalio.ATE.Core.ApertureType.RECTANGLE,
				GALDELIO.Pritalio.ATE.Core.ApertureType.ROUNDRECT,
				GALDELIO.Pritalio.ATE.Core.ApertureType.ROUTE,
				GALDELIO.Pritalio.ATE.Core.ApertureType.SECTOR,
				GALDELIO.Pritalio.ATE.Core.ApertureType.ROUNDFLASH,
                GALDELIO.Pritalio.ATE.Core.ApertureType.SQUAREFLASH,
				GALDELIO.Pritalio.ATE.Core.ApertureType.THERMAL,
				GALDELIO.Pritalio.ATE.Core.ApertureType.CAPSULEFLASH,
				GALDELIO.Pritalio.ATE.Core.ApertureType.NONE,
				GALDELIO.Pritalio.ATE.Core.ApertureType.CUSTOM
			});
			// 
			// myFlashMode
			// 
			this.myFlashMode.HeaderText = "Flash";
			this.myFlashMode.Name = "myFlashMode";
			this.myFlashMode.Sorted = true;
			this.myFlashMode.Width = 90;
			this.myFlashMode.Items.AddRange(new object[] {
				GALDELIO.Pritalio.ATE.Core.ApertureType.DRAW,
				GALDELIO.Pritalio.ATE.Core.ApertureType.RECTANGLE,
				GALDELIO.Pritalio.ATE.Core.ApertureType.ROUNDRECT,
				GALDELIO.Pritalio.ATE.Core.ApertureType.ROUTE,
				GALDELIO.Pritalio.ATE.Core.ApertureType.SECTOR,
				GALDELIO.Pritalio.ATE.Core.ApertureType.ROUNDFLASH,
                GALDELIO.Pritalio.ATE.Core.ApertureType.SQUAREFLASH,
				GALDELIO.Pritalio.ATE.Core.ApertureType.THERMAL,
				GALDELIO.Pritalio.ATE.Core.ApertureType.CAPSULEFLASH,
				GALDELIO.Pritalio.ATE.Core.ApertureType.NONE,
				GALDELIO.Pritalio.ATE.Core.ApertureType.CUSTOM
			});
			// 
			// myFormat
			// 
			this.myFormat.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.myFormat.HeaderText = "Format";
			this.myFormat.Name = "myFormat";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.myTablePanel.SetColumnSpan(this.tableLayoutPanel1, 2);
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel1.Controls.Add(this.myFormatTbl, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.myAddBtn, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.myRemoveBtn, 2, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 353);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 29));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(500, 28);
			this.tableLayoutPanel1.TabIndex = 29;
			// 
			// myAddBtn
			// 
			this.myAddBtn.Anchor = AnchorStyles.Right;
			this.myAddBtn.Name = "myAddBtn";
			this.myAddBtn.Size = new System.Drawing.Size(75, 23);
			this.myAddBtn.TabIndex = 1;
			this.myAddBtn.Text = "Add";
			this.myAddBtn.UseVisualStyleBackColor = true;
			this.myAddBtn.Click += new System.EventHandler(this.onAddRowPressed);
			// 
			// myRemoveBtn
			// 
			this.myRemoveBtn.Anchor = AnchorStyles.Right;
			this.myRemoveBtn.Name = "myRemoveBtn";
			this.myRemoveBtn.Size = new System.Drawing.Size(75, 23);
			this.myRemoveBtn.TabIndex = 0;
			this.myRemoveBtn.Text = "Remove";
			this.myRemoveBtn.UseVisualStyleBackColor = true;
			this.myRemoveBtn.Click += new System.EventHandler(this.onRemoveRowPressed);
			// 
			// label8
			// 
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.myTablePanel.SetColumnSpan(this.label8, 2);
			this.label8.Dock = System.Windows.Forms.DockStyle.Top;
			this.label8.Location = new System.Drawing.Point(3, 384);
			this.label8.Name = "label8";
			this.label8.TabIndex = 35;
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// editToolStripMenuItem1
			// 
			this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
			this.editToolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
			this.editToolStripMenuItem1.Text = "&Edit";
			// 
			// helpToolStripMenuItem1
			// 
			this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
			this.helpToolStripMenuItem1.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem1.Text = "&Help";
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.addToolStripMenuItem.Text = "&Add";
			this.addToolStripMenuItem.Click += new System.EventHandler(this.onAddMenuItemClicked);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.deleteToolStripMenuItem.Text = "&Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.onDeleteMenuItemClicked);
			// 
			// aboutToolStripMenuItem1
			// 
			this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
			this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
			this.aboutToolStripMenuItem1.Text = "&About";
			this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.onAboutMenuItemClicked);
			// 
			// guideToolStripMenuItem1
			// 
			this.guideToolStripMenuItem1.Name = "guideToolStripMenuItem1";
			this.guideToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
			this.guideToolStripMenuItem1.Text = "&Guide";
			this.guideToolStripMenuItem1.Click += new System.EventHandler(this.onGuideMenuItemClicked);
			// 
			// newToolStripMenuItem1
			// 
			this.newToolStripMenuItem1.Name = "newToolStripMenuItem1";
			this.newToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
			this.newToolStripMenuItem1.Text = "&New";
			this.newToolStripMenuItem1.Click += new System.EventHandler(this.onNewMenuItemClicked);
			// 
			// openToolStripMenuItem1
			// 
			this.openToolStripMenuItem1.Name = "openToolStripMenuItem1";
			this.openToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
			this.openToolStripMenuItem1.Text = "&Open...";
			this.openToolStripMenuItem1.Click += new System.EventHandler(this.onOpenMenuItemClicked);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.saveToolStripMenuItem.Text = "&Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.onSaveMenuItemClicked);
			// 
			// saveasToolStripMenuItem
			// 
			this.saveasToolStripMenuItem.Name = "saveasToolStripMenuItem";
			this.saveasToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.saveasToolStripMenuItem.Text = "Save &as...";
			this.saveasToolStripMenuItem.Click += new System.EventHandler(this.onSaveMenuItemClicked);
			// 
			// exitToolStripMenuItem1
			// 
			this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
			this.exitToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
			this.exitToolStripMenuItem1.Text = "E&xit";
			this.exitToolStripMenuItem1.Click += new System.EventHandler(this.onExitMenuItemClicked);
			// 
			// myRequiredString
			// 
			this.myRequiredString.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myRequiredString.Name = "myRequiredString";
			this.myRequiredString.TabIndex = 19;
			this.myRequiredString.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onTextBoxKeyPress);
			this.myRequiredString.Validating += new System.ComponentModel.CancelEventHandler(this.onTextBoxValidating);
			// 
			// myComment
			// 
			this.myComment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myComment.Name = "myComment";
			this.myComment.TabIndex = 20;
			this.myComment.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.onTextBoxKeyPress);
			this.myComment.Validating += new System.ComponentModel.CancelEventHandler(this.onTextBoxValidating);
			// 
			// label13
			// 
			this.label13.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.label13.AutoSize = true;
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(78, 13);
			this.label13.TabIndex = 6;
			this.label13.Text = "Encoding";
			// 
			// myEncodingCombo
			// 
			this.myEncodingCombo.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this.myEncodingCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myEncodingCombo.FormattingEnabled = true;
			this.myEncodingCombo.Name = "myEncodingCombo";
			this.myEncodingCombo.TabIndex = 21;
			this.myEncodingCombo.SelectionChangeCommitted += new System.EventHandler(this.onEncodingChanged);
			// 
			// myApertureToolEditor
			//
			this.myApertureToolEditor.AutoSize = true;
			this.myApertureToolEditor.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.myTablePanel.SetColumnSpan(this.myApertureToolEditor, 2);
			this.myApertureToolEditor.Dock = DockStyle.Fill;
			this.myApertureToolEditor.Name = "myApertureToolEditor";
			this.myApertureToolEditor.Size = new System.Drawing.Size(500, 230);
			this.myApertureToolEditor.TabIndex = 36;
			// 
			// FormMain
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(877, 743);
			this.AutoSize = true;
			this.MainMenuStrip = this.myMainMenu;
			this.Name = "FormMain";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 5, 10);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Aperture Template Editor";
			this.WindowState = FormWindowState.Maximized;
			this.MinimizeIconVisible = true;
			this.MaximizeIconVisible = true;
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
			((System.ComponentModel.ISupportInitialize)(this.myScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myNDigits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myMDigits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myFormatTbl)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
        #endregion

		private System.Windows.Forms.MenuStrip myMainMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripContainer toolStripContainer2;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem guideToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addTemplateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteTemplateToolStripMenuItem;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTreeView myTreeView;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.TableLayoutPanel myTablePanel;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveasToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem guideToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem myNewItem;
		private System.Windows.Forms.ToolStripMenuItem myOpenMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mySaveMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mySaveAsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem myExitItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem myAddMenuItem;
		private System.Windows.Forms.ToolStripMenuItem myDeleteMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem myAboutItem;
		private System.Windows.Forms.ToolStripMenuItem myGuideItem;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label9;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label10;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBox1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myScale;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myNDigits;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myCoordUnits;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myMDigits;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myZeros;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myCoordMode;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label2;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label3;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myConfig;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label6;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label5;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label4;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myApertUnits;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label7;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label11;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label12;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myTemplateName;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridView myFormatTbl;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myAddBtn;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myRemoveBtn;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label8; 
		private GALDELIO.Pritalio.ATE.Controls.ApertureToolListEditor myApertureToolEditor;
		private System.Windows.Forms.DataGridViewComboBoxColumn myDrawMode;
		private System.Windows.Forms.DataGridViewComboBoxColumn myFlashMode;
		private System.Windows.Forms.DataGridViewTextBoxColumn myFormat;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myRequiredString;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myComment;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label13;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myEncodingCombo;
    }
}
