using System.Runtime.CompilerServices;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using System.Windows.Forms;

namespace GALDELIO.Core.UI;

public partial class FormUICustomization:OperationView
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void InitializeComponent()
	{
		this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
		this.tabControl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabControl();
		this.tabPageCommands = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
		this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
		this.mySeparatorButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.myCommandsLb = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox();
		this.myCommandsCategoryLb = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox();
		this.tabPageToolbars = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
		this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
		this.myDeleteToolStripBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.myToolbarsLv = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView();
		this.myRenameToolStripBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.myNewToolStripBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.tabPageKeyboard = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
		this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
		this.groupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
		this.myShortCutDescriptionEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
		this.myCurrentShortCutEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
		this.myKeyboardCommandsLst = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox();
		this.myAssignShortCutBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.myKeyboardCategoryLst = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox();
		this.myNewShortCutEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
		this.myDeleteShortCutBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.tabPageOptions = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
		this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
		this.myToolbarButtonStyleCbb = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
		this.mySymbolScalingCbb = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
		this.myShowShortCutKeysOnScreenTipsChb = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
		this.myShowScreenTipsOnToolbarsChb = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
		this.myMenuAnimationStyleCbb = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
		this.tabPage1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
		this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
		this.label13 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		this.myDeleteSelectedLayoutBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.myLayoutRenameBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.myLayoutsLst = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox();
		this.mySaveCurrentLayoutBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
		this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
		this.myWarningLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		this.myWarningPictureBox = new System.Windows.Forms.PictureBox();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel currentShortCutLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel newShortCutLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel keyboardCommandsLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel keyboardCategoriesLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel symbolScalingLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel toolbarButtonStyleLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel menuAnimationStyleLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel commandsLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel commandsCategoriesLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel toolbarsLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
		this.myMainPanel.SuspendLayout();
		this.tableLayoutPanel1.SuspendLayout();
		this.tabControl.SuspendLayout();
		this.tabPageCommands.SuspendLayout();
		this.tableLayoutPanel3.SuspendLayout();
		this.tabPageToolbars.SuspendLayout();
		this.tableLayoutPanel4.SuspendLayout();
		this.tabPageKeyboard.SuspendLayout();
		this.tableLayoutPanel5.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.tabPageOptions.SuspendLayout();
		this.tableLayoutPanel6.SuspendLayout();
		this.tabPage1.SuspendLayout();
		this.tableLayoutPanel7.SuspendLayout();
		this.tableLayoutPanel2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.myWarningPictureBox).BeginInit();
		this.SuspendLayout();
		// 
		// myMainPanel
		// 
		this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
		this.myMainPanel.Size = new System.Drawing.Size(510, 464);
		// 
		// myUserBtnPanel
		// 
		this.myUserBtnPanel.Location = new System.Drawing.Point(510, 39);
		this.myUserBtnPanel.Size = new System.Drawing.Size(184, 425);
		// 
		// myBaseMainPanel
		// 
		this.myBaseMainPanel.Size = new System.Drawing.Size(694, 490);
		// 
		// currentShortCutLbl
		// 
		currentShortCutLbl.AutoSize = true;
		currentShortCutLbl.BackColor = System.Drawing.Color.Transparent;
		currentShortCutLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		currentShortCutLbl.ForeColor = System.Drawing.Color.Black;
		currentShortCutLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		currentShortCutLbl.Location = new System.Drawing.Point(3, 241);
		currentShortCutLbl.Margin = new System.Windows.Forms.Padding(3);
		currentShortCutLbl.Name = "currentShortCutLbl";
		currentShortCutLbl.Size = new System.Drawing.Size(177, 17);
		currentShortCutLbl.TabIndex = 7;
		currentShortCutLbl.Text = "Current shortcut assignment:";
		currentShortCutLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		currentShortCutLbl.UseCompatibleTextRendering = false;
		currentShortCutLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// newShortCutLbl
		// 
		newShortCutLbl.AutoSize = true;
		newShortCutLbl.BackColor = System.Drawing.Color.Transparent;
		newShortCutLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		newShortCutLbl.ForeColor = System.Drawing.Color.Black;
		newShortCutLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		newShortCutLbl.Location = new System.Drawing.Point(3, 185);
		newShortCutLbl.Margin = new System.Windows.Forms.Padding(3);
		newShortCutLbl.Name = "newShortCutLbl";
		newShortCutLbl.Size = new System.Drawing.Size(147, 17);
		newShortCutLbl.TabIndex = 5;
		newShortCutLbl.Text = "Enter a new shortcut key:";
		newShortCutLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		newShortCutLbl.UseCompatibleTextRendering = false;
		newShortCutLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// keyboardCommandsLbl
		// 
		keyboardCommandsLbl.AutoSize = true;
		keyboardCommandsLbl.BackColor = System.Drawing.Color.Transparent;
		keyboardCommandsLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		keyboardCommandsLbl.ForeColor = System.Drawing.Color.Black;
		keyboardCommandsLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		keyboardCommandsLbl.Location = new System.Drawing.Point(213, 3);
		keyboardCommandsLbl.Margin = new System.Windows.Forms.Padding(3);
		keyboardCommandsLbl.Name = "keyboardCommandsLbl";
		keyboardCommandsLbl.Size = new System.Drawing.Size(112, 17);
		keyboardCommandsLbl.TabIndex = 3;
		keyboardCommandsLbl.Text = "Commands:";
		keyboardCommandsLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		keyboardCommandsLbl.UseCompatibleTextRendering = false;
		keyboardCommandsLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// keyboardCategoriesLbl
		// 
		keyboardCategoriesLbl.AutoSize = true;
		keyboardCategoriesLbl.BackColor = System.Drawing.Color.Transparent;
		keyboardCategoriesLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		keyboardCategoriesLbl.ForeColor = System.Drawing.Color.Black;
		keyboardCategoriesLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		keyboardCategoriesLbl.Location = new System.Drawing.Point(3, 3);
		keyboardCategoriesLbl.Margin = new System.Windows.Forms.Padding(3);
		keyboardCategoriesLbl.Name = "keyboardCategoriesLbl";
		keyboardCategoriesLbl.Size = new System.Drawing.Size(107, 17);
		keyboardCategoriesLbl.TabIndex = 1;
		keyboardCategoriesLbl.Text = "Select a category:";
		keyboardCategoriesLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		keyboardCategoriesLbl.UseCompatibleTextRendering = false;
		keyboardCategoriesLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// symbolScalingLbl
		// 
		symbolScalingLbl.AutoSize = true;
		symbolScalingLbl.BackColor = System.Drawing.Color.Transparent;
		symbolScalingLbl.Dock = System.Windows.Forms.DockStyle.Fill;
		symbolScalingLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		symbolScalingLbl.ForeColor = System.Drawing.Color.Black;
		symbolScalingLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		symbolScalingLbl.Location = new System.Drawing.Point(8, 8);
		symbolScalingLbl.Margin = new System.Windows.Forms.Padding(3);
		symbolScalingLbl.Name = "symbolScalingLbl";
		symbolScalingLbl.Size = new System.Drawing.Size(205, 24);
		symbolScalingLbl.TabIndex = 7;
		symbolScalingLbl.Text = "Symbol scaling:";
		symbolScalingLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		symbolScalingLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		symbolScalingLbl.UseCompatibleTextRendering = false;
		symbolScalingLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// toolbarButtonStyleLbl
		// 
		toolbarButtonStyleLbl.AutoSize = true;
		toolbarButtonStyleLbl.BackColor = System.Drawing.Color.Transparent;
		toolbarButtonStyleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
		toolbarButtonStyleLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		toolbarButtonStyleLbl.ForeColor = System.Drawing.Color.Black;
		toolbarButtonStyleLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		toolbarButtonStyleLbl.Location = new System.Drawing.Point(8, 68);
		toolbarButtonStyleLbl.Margin = new System.Windows.Forms.Padding(3);
		toolbarButtonStyleLbl.Name = "toolbarButtonStyleLbl";
		toolbarButtonStyleLbl.Size = new System.Drawing.Size(205, 24);
		toolbarButtonStyleLbl.TabIndex = 5;
		toolbarButtonStyleLbl.Text = "Toolbar button style:";
		toolbarButtonStyleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		toolbarButtonStyleLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		toolbarButtonStyleLbl.UseCompatibleTextRendering = false;
		toolbarButtonStyleLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// menuAnimationStyleLbl
		// 
		menuAnimationStyleLbl.AutoSize = true;
		menuAnimationStyleLbl.BackColor = System.Drawing.Color.Transparent;
		menuAnimationStyleLbl.Dock = System.Windows.Forms.DockStyle.Fill;
		menuAnimationStyleLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		menuAnimationStyleLbl.ForeColor = System.Drawing.Color.Black;
		menuAnimationStyleLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		menuAnimationStyleLbl.Location = new System.Drawing.Point(8, 38);
		menuAnimationStyleLbl.Margin = new System.Windows.Forms.Padding(3);
		menuAnimationStyleLbl.Name = "menuAnimationStyleLbl";
		menuAnimationStyleLbl.Size = new System.Drawing.Size(205, 24);
		menuAnimationStyleLbl.TabIndex = 0;
		menuAnimationStyleLbl.Text = "Menu animation style:";
		menuAnimationStyleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		menuAnimationStyleLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		menuAnimationStyleLbl.UseCompatibleTextRendering = false;
		menuAnimationStyleLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// commandsLbl
		// 
		commandsLbl.AutoSize = true;
		commandsLbl.BackColor = System.Drawing.Color.Transparent;
		commandsLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		commandsLbl.ForeColor = System.Drawing.Color.Black;
		commandsLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		commandsLbl.Location = new System.Drawing.Point(248, 3);
		commandsLbl.Margin = new System.Windows.Forms.Padding(3);
		commandsLbl.Name = "commandsLbl";
		commandsLbl.Size = new System.Drawing.Size(104, 17);
		commandsLbl.TabIndex = 2;
		commandsLbl.Text = "Commands:";
		commandsLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		commandsLbl.UseCompatibleTextRendering = false;
		commandsLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// commandsCategoriesLbl
		// 
		commandsCategoriesLbl.AutoSize = true;
		commandsCategoriesLbl.BackColor = System.Drawing.Color.Transparent;
		commandsCategoriesLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		commandsCategoriesLbl.ForeColor = System.Drawing.Color.Black;
		commandsCategoriesLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		commandsCategoriesLbl.Location = new System.Drawing.Point(3, 3);
		commandsCategoriesLbl.Margin = new System.Windows.Forms.Padding(3);
		commandsCategoriesLbl.Name = "commandsCategoriesLbl";
		commandsCategoriesLbl.Size = new System.Drawing.Size(107, 17);
		commandsCategoriesLbl.TabIndex = 1;
		commandsCategoriesLbl.Text = "Select a category:";
		commandsCategoriesLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		commandsCategoriesLbl.UseCompatibleTextRendering = false;
		commandsCategoriesLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// toolbarsLbl
		// 
		toolbarsLbl.AutoSize = true;
		toolbarsLbl.BackColor = System.Drawing.Color.Transparent;
		toolbarsLbl.Dock = System.Windows.Forms.DockStyle.Fill;
		toolbarsLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		toolbarsLbl.ForeColor = System.Drawing.Color.Black;
		toolbarsLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		toolbarsLbl.Location = new System.Drawing.Point(3, 3);
		toolbarsLbl.Margin = new System.Windows.Forms.Padding(3);
		toolbarsLbl.Name = "toolbarsLbl";
		toolbarsLbl.Size = new System.Drawing.Size(358, 17);
		toolbarsLbl.TabIndex = 1;
		toolbarsLbl.Text = "Toolbars:";
		toolbarsLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		toolbarsLbl.UseCompatibleTextRendering = false;
		toolbarsLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// tableLayoutPanel1
		// 
		this.tableLayoutPanel1.ColumnCount = 2;
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
		this.tableLayoutPanel1.Controls.Add(this.tabControl, 0, 0);
		this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
		this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanel1.Name = "tableLayoutPanel1";
		this.tableLayoutPanel1.RowCount = 2;
		this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel1.Size = new System.Drawing.Size(510, 464);
		this.tableLayoutPanel1.TabIndex = 0;
		// 
		// tabControl
		// 
		this.tabControl.BackColor = System.Drawing.Color.White;
		this.tableLayoutPanel1.SetColumnSpan(this.tabControl, 2);
		this.tabControl.Controls.Add(this.tabPageCommands);
		this.tabControl.Controls.Add(this.tabPageToolbars);
		this.tabControl.Controls.Add(this.tabPageKeyboard);
		this.tabControl.Controls.Add(this.tabPageOptions);
		this.tabControl.Controls.Add(this.tabPage1);
		this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
		this.tabControl.HeaderColor = System.Drawing.Color.FromArgb(22, 79, 142);
		this.tabControl.HoverColor = System.Drawing.Color.FromArgb(0, 157, 224);
		this.tabControl.Location = new System.Drawing.Point(3, 3);
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(504, 396);
		this.tabControl.StripColor = System.Drawing.SystemColors.Control;
		this.tabControl.TabIndex = 1;
		this.tabControl.TabSelectedColor = System.Drawing.Color.FromArgb(0, 157, 224);
		this.tabControl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.tabControl.SelectedIndexChanged += new System.EventHandler(this.onTabControlChanged);
		// 
		// tabPageCommands
		// 
		this.tabPageCommands.BackColor = System.Drawing.Color.Transparent;
		this.tabPageCommands.Controls.Add(this.tableLayoutPanel3);
		this.tabPageCommands.Location = new System.Drawing.Point(4, 25);
		this.tabPageCommands.Name = "tabPageCommands";
		this.tabPageCommands.Padding = new System.Windows.Forms.Padding(3);
		this.tabPageCommands.Size = new System.Drawing.Size(496, 367);
		this.tabPageCommands.TabIndex = 0;
		this.tabPageCommands.Text = "Commands";
		// 
		// tableLayoutPanel3
		// 
		this.tableLayoutPanel3.ColumnCount = 2;
		this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tableLayoutPanel3.Controls.Add(commandsCategoriesLbl, 0, 0);
		this.tableLayoutPanel3.Controls.Add(this.mySeparatorButton, 1, 2);
		this.tableLayoutPanel3.Controls.Add(commandsLbl, 1, 0);
		this.tableLayoutPanel3.Controls.Add(this.myCommandsLb, 1, 1);
		this.tableLayoutPanel3.Controls.Add(this.myCommandsCategoryLb, 0, 1);
		this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
		this.tableLayoutPanel3.Name = "tableLayoutPanel3";
		this.tableLayoutPanel3.RowCount = 3;
		this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel3.Size = new System.Drawing.Size(490, 361);
		this.tableLayoutPanel3.TabIndex = 7;
		// 
		// mySeparatorButton
		// 
		this.mySeparatorButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.mySeparatorButton.AutoSize = true;
		this.mySeparatorButton.BackColor = System.Drawing.Color.Transparent;
		this.mySeparatorButton.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.mySeparatorButton.DisabledBackColor = System.Drawing.Color.White;
		this.mySeparatorButton.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.mySeparatorButton.ForeColor = System.Drawing.Color.Black;
		this.mySeparatorButton.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.mySeparatorButton.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.mySeparatorButton.Location = new System.Drawing.Point(5, 327);
		this.mySeparatorButton.Margin = new System.Windows.Forms.Padding(5);
		this.mySeparatorButton.Name = "mySeparatorButton";
		this.mySeparatorButton.ShowFocusRectangle = false;
		this.mySeparatorButton.Size = new System.Drawing.Size(160, 29);
		this.mySeparatorButton.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
		this.mySeparatorButton.TabIndex = 6;
		this.mySeparatorButton.Text = "Separator line";
		this.mySeparatorButton.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.mySeparatorButton.UseCompatibleTextRendering = false;
		this.mySeparatorButton.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.mySeparatorButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onSeparatorMouseDown);
		// 
		// myCommandsLb
		// 
		this.myCommandsLb.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.myCommandsLb.BackColor = System.Drawing.Color.White;
		this.myCommandsLb.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
		this.myCommandsLb.ForeColor = System.Drawing.SystemColors.WindowText;
		this.myCommandsLb.FormattingEnabled = true;
		this.myCommandsLb.ItemHeight = 17;
		this.myCommandsLb.Location = new System.Drawing.Point(248, 26);
		this.myCommandsLb.Name = "myCommandsLb";
		this.myCommandsLb.Size = new System.Drawing.Size(239, 293);
		this.myCommandsLb.TabIndex = 5;
		this.myCommandsLb.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.myCommandsLb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onCommandsLbMouseDown);
		// 
		// myCommandsCategoryLb
		// 
		this.myCommandsCategoryLb.BackColor = System.Drawing.Color.White;
		this.myCommandsCategoryLb.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myCommandsCategoryLb.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
		this.myCommandsCategoryLb.ForeColor = System.Drawing.SystemColors.WindowText;
		this.myCommandsCategoryLb.FormattingEnabled = true;
		this.myCommandsCategoryLb.ItemHeight = 17;
		this.myCommandsCategoryLb.Location = new System.Drawing.Point(3, 26);
		this.myCommandsCategoryLb.Name = "myCommandsCategoryLb";
		this.myCommandsCategoryLb.Size = new System.Drawing.Size(239, 293);
		this.myCommandsCategoryLb.TabIndex = 4;
		this.myCommandsCategoryLb.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// tabPageToolbars
		// 
		this.tabPageToolbars.BackColor = System.Drawing.Color.Transparent;
		this.tabPageToolbars.Controls.Add(this.tableLayoutPanel4);
		this.tabPageToolbars.Location = new System.Drawing.Point(4, 25);
		this.tabPageToolbars.Name = "tabPageToolbars";
		this.tabPageToolbars.Padding = new System.Windows.Forms.Padding(3);
		this.tabPageToolbars.Size = new System.Drawing.Size(496, 367);
		this.tabPageToolbars.TabIndex = 1;
		this.tabPageToolbars.Text = "Toolbars";
		// 
		// tableLayoutPanel4
		// 
		this.tableLayoutPanel4.ColumnCount = 2;
		this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel4.Controls.Add(toolbarsLbl, 0, 0);
		this.tableLayoutPanel4.Controls.Add(this.myDeleteToolStripBtn, 1, 3);
		this.tableLayoutPanel4.Controls.Add(this.myToolbarsLv, 0, 1);
		this.tableLayoutPanel4.Controls.Add(this.myRenameToolStripBtn, 1, 2);
		this.tableLayoutPanel4.Controls.Add(this.myNewToolStripBtn, 1, 1);
		this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
		this.tableLayoutPanel4.Name = "tableLayoutPanel4";
		this.tableLayoutPanel4.RowCount = 4;
		this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel4.Size = new System.Drawing.Size(490, 361);
		this.tableLayoutPanel4.TabIndex = 5;
		// 
		// myDeleteToolStripBtn
		// 
		this.myDeleteToolStripBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.myDeleteToolStripBtn.AutoSize = true;
		this.myDeleteToolStripBtn.BackColor = System.Drawing.Color.Transparent;
		this.myDeleteToolStripBtn.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myDeleteToolStripBtn.DisabledBackColor = System.Drawing.Color.White;
		this.myDeleteToolStripBtn.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myDeleteToolStripBtn.ForeColor = System.Drawing.Color.Black;
		this.myDeleteToolStripBtn.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.myDeleteToolStripBtn.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myDeleteToolStripBtn.Location = new System.Drawing.Point(367, 92);
		this.myDeleteToolStripBtn.Name = "myDeleteToolStripBtn";
		this.myDeleteToolStripBtn.ShowFocusRectangle = false;
		this.myDeleteToolStripBtn.Size = new System.Drawing.Size(120, 27);
		this.myDeleteToolStripBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
		this.myDeleteToolStripBtn.TabIndex = 4;
		this.myDeleteToolStripBtn.Text = "Delete";
		this.myDeleteToolStripBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.myDeleteToolStripBtn.UseCompatibleTextRendering = false;
		this.myDeleteToolStripBtn.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.myDeleteToolStripBtn.Click += new System.EventHandler(this.onDeleteToolStripBtnClick);
		// 
		// myToolbarsLv
		// 
		this.myToolbarsLv.CheckBoxes = true;
		this.myToolbarsLv.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myToolbarsLv.Location = new System.Drawing.Point(3, 26);
		this.myToolbarsLv.MultiSelect = false;
		this.myToolbarsLv.Name = "myToolbarsLv";
		this.tableLayoutPanel4.SetRowSpan(this.myToolbarsLv, 3);
		this.myToolbarsLv.Size = new System.Drawing.Size(358, 332);
		this.myToolbarsLv.TabIndex = 0;
		this.myToolbarsLv.UseCompatibleStateImageBehavior = false;
		this.myToolbarsLv.View = System.Windows.Forms.View.List;
		this.myToolbarsLv.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myRenameToolStripBtn
		// 
		this.myRenameToolStripBtn.AutoSize = true;
		this.myRenameToolStripBtn.BackColor = System.Drawing.Color.Transparent;
		this.myRenameToolStripBtn.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myRenameToolStripBtn.DisabledBackColor = System.Drawing.Color.White;
		this.myRenameToolStripBtn.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myRenameToolStripBtn.ForeColor = System.Drawing.Color.Black;
		this.myRenameToolStripBtn.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.myRenameToolStripBtn.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myRenameToolStripBtn.Location = new System.Drawing.Point(367, 59);
		this.myRenameToolStripBtn.Name = "myRenameToolStripBtn";
		this.myRenameToolStripBtn.ShowFocusRectangle = false;
		this.myRenameToolStripBtn.Size = new System.Drawing.Size(120, 27);
		this.myRenameToolStripBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
		this.myRenameToolStripBtn.TabIndex = 3;
		this.myRenameToolStripBtn.Text = "Rename...";
		this.myRenameToolStripBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.myRenameToolStripBtn.UseCompatibleTextRendering = false;
		this.myRenameToolStripBtn.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.myRenameToolStripBtn.Click += new System.EventHandler(this.onRenameToolbarBtnClick);
		// 
		// myNewToolStripBtn
		// 
		this.myNewToolStripBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.myNewToolStripBtn.AutoSize = true;
		this.myNewToolStripBtn.BackColor = System.Drawing.Color.Transparent;
		this.myNewToolStripBtn.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myNewToolStripBtn.DisabledBackColor = System.Drawing.Color.White;
		this.myNewToolStripBtn.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myNewToolStripBtn.ForeColor = System.Drawing.Color.Black;
		this.myNewToolStripBtn.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.myNewToolStripBtn.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myNewToolStripBtn.Location = new System.Drawing.Point(367, 26);
		this.myNewToolStripBtn.Name = "myNewToolStripBtn";
		this.myNewToolStripBtn.ShowFocusRectangle = false;
		this.myNewToolStripBtn.Size = new System.Drawing.Size(120, 27);
		this.myNewToolStripBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
		this.myNewToolStripBtn.TabIndex = 2;
		this.myNewToolStripBtn.Text = "New...";
		this.myNewToolStripBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.myNewToolStripBtn.UseCompatibleTextRendering = false;
		this.myNewToolStripBtn.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.myNewToolStripBtn.Click += new System.EventHandler(this.onNewToolbarBtnClick);
		// 
		// tabPageKeyboard
		// 
		this.tabPageKeyboard.BackColor = System.Drawing.Color.Transparent;
		this.tabPageKeyboard.Controls.Add(this.tableLayoutPanel5);
		this.tabPageKeyboard.Location = new System.Drawing.Point(4, 25);
		this.tabPageKeyboard.Name = "tabPageKeyboard";
		this.tabPageKeyboard.Padding = new System.Windows.Forms.Padding(3);
		this.tabPageKeyboard.Size = new System.Drawing.Size(496, 367);
		this.tabPageKeyboard.TabIndex = 2;
		this.tabPageKeyboard.Text = "Keyboard";
		// 
		// tableLayoutPanel5
		// 
		this.tableLayoutPanel5.ColumnCount = 3;
		this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel5.Controls.Add(keyboardCategoriesLbl, 0, 0);
		this.tableLayoutPanel5.Controls.Add(this.groupBox1, 0, 7);
		this.tableLayoutPanel5.Controls.Add(this.myCurrentShortCutEdt, 0, 6);
		this.tableLayoutPanel5.Controls.Add(this.myKeyboardCommandsLst, 1, 1);
		this.tableLayoutPanel5.Controls.Add(this.myAssignShortCutBtn, 2, 1);
		this.tableLayoutPanel5.Controls.Add(keyboardCommandsLbl, 1, 0);
		this.tableLayoutPanel5.Controls.Add(this.myKeyboardCategoryLst, 0, 1);
		this.tableLayoutPanel5.Controls.Add(newShortCutLbl, 0, 3);
		this.tableLayoutPanel5.Controls.Add(currentShortCutLbl, 0, 5);
		this.tableLayoutPanel5.Controls.Add(this.myNewShortCutEdt, 0, 4);
		this.tableLayoutPanel5.Controls.Add(this.myDeleteShortCutBtn, 2, 2);
		this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
		this.tableLayoutPanel5.Name = "tableLayoutPanel5";
		this.tableLayoutPanel5.RowCount = 8;
		this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel5.Size = new System.Drawing.Size(490, 361);
		this.tableLayoutPanel5.TabIndex = 14;
		// 
		// groupBox1
		// 
		this.groupBox1.BackColor = System.Drawing.Color.Transparent;
		this.groupBox1.BorderColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(165)))), ((System.Int32)(((System.Byte)(165)))), ((System.Int32)(((System.Byte)(165)))));
		this.tableLayoutPanel5.SetColumnSpan(this.groupBox1, 3);
		this.groupBox1.Controls.Add(this.myShortCutDescriptionEdt);
		this.groupBox1.DisabledColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.groupBox1.ForeColor = System.Drawing.Color.Black;
		this.groupBox1.HeaderColor = System.Drawing.Color.FromArgb(127, 157, 185);
		this.groupBox1.Location = new System.Drawing.Point(3, 297);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Padding = new System.Windows.Forms.Padding(7);
		this.groupBox1.Size = new System.Drawing.Size(484, 61);
		this.groupBox1.TabIndex = 10;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Modifier keys";
		this.groupBox1.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myShortCutDescriptionEdt
		// 
		this.myShortCutDescriptionEdt.BackColor = System.Drawing.Color.White;
		this.myShortCutDescriptionEdt.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myShortCutDescriptionEdt.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myShortCutDescriptionEdt.ForeColor = System.Drawing.Color.Black;
		this.myShortCutDescriptionEdt.Location = new System.Drawing.Point(7, 24);
		this.myShortCutDescriptionEdt.Margin = new System.Windows.Forms.Padding(5);
		this.myShortCutDescriptionEdt.Multiline = true;
		this.myShortCutDescriptionEdt.Name = "myShortCutDescriptionEdt";
		this.myShortCutDescriptionEdt.Size = new System.Drawing.Size(470, 30);
		this.myShortCutDescriptionEdt.TabIndex = 0;
		this.myShortCutDescriptionEdt.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myCurrentShortCutEdt
		// 
		this.myCurrentShortCutEdt.BackColor = System.Drawing.Color.White;
		this.myCurrentShortCutEdt.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myCurrentShortCutEdt.ForeColor = System.Drawing.Color.Black;
		this.myCurrentShortCutEdt.Location = new System.Drawing.Point(3, 264);
		this.myCurrentShortCutEdt.Name = "myCurrentShortCutEdt";
		this.myCurrentShortCutEdt.Size = new System.Drawing.Size(105, 27);
		this.myCurrentShortCutEdt.TabIndex = 12;
		this.myCurrentShortCutEdt.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myKeyboardCommandsLst
		// 
		this.myKeyboardCommandsLst.BackColor = System.Drawing.Color.White;
		this.myKeyboardCommandsLst.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myKeyboardCommandsLst.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
		this.myKeyboardCommandsLst.ForeColor = System.Drawing.SystemColors.WindowText;
		this.myKeyboardCommandsLst.FormattingEnabled = true;
		this.myKeyboardCommandsLst.ItemHeight = 17;
		this.myKeyboardCommandsLst.Location = new System.Drawing.Point(213, 26);
		this.myKeyboardCommandsLst.Name = "myKeyboardCommandsLst";
		this.tableLayoutPanel5.SetRowSpan(this.myKeyboardCommandsLst, 6);
		this.myKeyboardCommandsLst.Size = new System.Drawing.Size(148, 259);
		this.myKeyboardCommandsLst.TabIndex = 13;
		this.myKeyboardCommandsLst.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myAssignShortCutBtn
		// 
		this.myAssignShortCutBtn.AutoSize = true;
		this.myAssignShortCutBtn.BackColor = System.Drawing.Color.Transparent;
		this.myAssignShortCutBtn.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myAssignShortCutBtn.DisabledBackColor = System.Drawing.Color.White;
		this.myAssignShortCutBtn.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myAssignShortCutBtn.ForeColor = System.Drawing.Color.Black;
		this.myAssignShortCutBtn.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.myAssignShortCutBtn.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myAssignShortCutBtn.Location = new System.Drawing.Point(367, 26);
		this.myAssignShortCutBtn.Name = "myAssignShortCutBtn";
		this.myAssignShortCutBtn.ShowFocusRectangle = false;
		this.myAssignShortCutBtn.Size = new System.Drawing.Size(120, 27);
		this.myAssignShortCutBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
		this.myAssignShortCutBtn.TabIndex = 8;
		this.myAssignShortCutBtn.Text = "Assign";
		this.myAssignShortCutBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.myAssignShortCutBtn.UseCompatibleTextRendering = false;
		this.myAssignShortCutBtn.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myKeyboardCategoryLst
		// 
		this.myKeyboardCategoryLst.BackColor = System.Drawing.Color.White;
		this.myKeyboardCategoryLst.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myKeyboardCategoryLst.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
		this.myKeyboardCategoryLst.ForeColor = System.Drawing.SystemColors.WindowText;
		this.myKeyboardCategoryLst.FormattingEnabled = true;
		this.myKeyboardCategoryLst.ItemHeight = 17;
		this.myKeyboardCategoryLst.Location = new System.Drawing.Point(3, 26);
		this.myKeyboardCategoryLst.Name = "myKeyboardCategoryLst";
		this.tableLayoutPanel5.SetRowSpan(this.myKeyboardCategoryLst, 2);
		this.myKeyboardCategoryLst.Size = new System.Drawing.Size(204, 140);
		this.myKeyboardCategoryLst.TabIndex = 11;
		this.myKeyboardCategoryLst.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myNewShortCutEdt
		// 
		this.myNewShortCutEdt.BackColor = System.Drawing.Color.White;
		this.myNewShortCutEdt.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myNewShortCutEdt.ForeColor = System.Drawing.Color.Black;
		this.myNewShortCutEdt.Location = new System.Drawing.Point(3, 208);
		this.myNewShortCutEdt.Name = "myNewShortCutEdt";
		this.myNewShortCutEdt.Size = new System.Drawing.Size(105, 27);
		this.myNewShortCutEdt.TabIndex = 4;
		this.myNewShortCutEdt.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myDeleteShortCutBtn
		// 
		this.myDeleteShortCutBtn.AutoSize = true;
		this.myDeleteShortCutBtn.BackColor = System.Drawing.Color.Transparent;
		this.myDeleteShortCutBtn.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myDeleteShortCutBtn.DisabledBackColor = System.Drawing.Color.White;
		this.myDeleteShortCutBtn.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myDeleteShortCutBtn.ForeColor = System.Drawing.Color.Black;
		this.myDeleteShortCutBtn.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.myDeleteShortCutBtn.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myDeleteShortCutBtn.Location = new System.Drawing.Point(367, 59);
		this.myDeleteShortCutBtn.Name = "myDeleteShortCutBtn";
		this.myDeleteShortCutBtn.ShowFocusRectangle = false;
		this.myDeleteShortCutBtn.Size = new System.Drawing.Size(120, 27);
		this.myDeleteShortCutBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
		this.myDeleteShortCutBtn.TabIndex = 9;
		this.myDeleteShortCutBtn.Text = "Delete";
		this.myDeleteShortCutBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.myDeleteShortCutBtn.UseCompatibleTextRendering = false;
		this.myDeleteShortCutBtn.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.myDeleteShortCutBtn.Click += new System.EventHandler(this.onDeleteShortCutBtnClick);
		// 
		// tabPageOptions
		// 
		this.tabPageOptions.BackColor = System.Drawing.Color.Transparent;
		this.tabPageOptions.Controls.Add(this.tableLayoutPanel6);
		this.tabPageOptions.Location = new System.Drawing.Point(4, 25);
		this.tabPageOptions.Name = "tabPageOptions";
		this.tabPageOptions.Size = new System.Drawing.Size(496, 367);
		this.tabPageOptions.TabIndex = 4;
		this.tabPageOptions.Text = "Options";
		// 
		// tableLayoutPanel6
		// 
		this.tableLayoutPanel6.ColumnCount = 3;
		this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel6.Controls.Add(symbolScalingLbl, 0, 0);
		this.tableLayoutPanel6.Controls.Add(this.myToolbarButtonStyleCbb, 1, 2);
		this.tableLayoutPanel6.Controls.Add(this.mySymbolScalingCbb, 1, 0);
		this.tableLayoutPanel6.Controls.Add(this.myShowShortCutKeysOnScreenTipsChb, 0, 4);
		this.tableLayoutPanel6.Controls.Add(toolbarButtonStyleLbl, 0, 2);
		this.tableLayoutPanel6.Controls.Add(this.myShowScreenTipsOnToolbarsChb, 0, 3);
		this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanel6.Name = "tableLayoutPanel6";
		this.tableLayoutPanel6.Padding = new System.Windows.Forms.Padding(5);
		this.tableLayoutPanel6.RowCount = 6;
		this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel6.Size = new System.Drawing.Size(496, 367);
		this.tableLayoutPanel6.TabIndex = 9;
		// 
		// myToolbarButtonStyleCbb
		// 
		this.myToolbarButtonStyleCbb.BackColor = System.Drawing.Color.White;
		this.myToolbarButtonStyleCbb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		this.myToolbarButtonStyleCbb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.myToolbarButtonStyleCbb.Font = new System.Drawing.Font("Segoe UI", 9F);
		this.myToolbarButtonStyleCbb.ForeColor = System.Drawing.Color.Black;
		this.myToolbarButtonStyleCbb.FormattingEnabled = true;
		this.myToolbarButtonStyleCbb.Location = new System.Drawing.Point(219, 68);
		this.myToolbarButtonStyleCbb.Name = "myToolbarButtonStyleCbb";
		this.myToolbarButtonStyleCbb.Size = new System.Drawing.Size(121, 23);
		this.myToolbarButtonStyleCbb.TabIndex = 6;
		this.myToolbarButtonStyleCbb.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// mySymbolScalingCbb
		// 
		this.mySymbolScalingCbb.BackColor = System.Drawing.Color.White;
		this.mySymbolScalingCbb.DisplayMember = "Text";
		this.mySymbolScalingCbb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		this.mySymbolScalingCbb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.mySymbolScalingCbb.Font = new System.Drawing.Font("Segoe UI", 9F);
		this.mySymbolScalingCbb.ForeColor = System.Drawing.Color.Black;
		this.mySymbolScalingCbb.FormattingEnabled = true;
		this.mySymbolScalingCbb.Location = new System.Drawing.Point(219, 8);
		this.mySymbolScalingCbb.Name = "mySymbolScalingCbb";
		this.mySymbolScalingCbb.Size = new System.Drawing.Size(121, 23);
		this.mySymbolScalingCbb.TabIndex = 8;
		this.mySymbolScalingCbb.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myShowShortCutKeysOnScreenTipsChb
		// 
		this.myShowShortCutKeysOnScreenTipsChb.BackColor = System.Drawing.Color.Transparent;
		this.myShowShortCutKeysOnScreenTipsChb.BorderColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myShowShortCutKeysOnScreenTipsChb.BoxColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.tableLayoutPanel6.SetColumnSpan(this.myShowShortCutKeysOnScreenTipsChb, 3);
		this.myShowShortCutKeysOnScreenTipsChb.DisabledColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myShowShortCutKeysOnScreenTipsChb.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myShowShortCutKeysOnScreenTipsChb.DrawFocusRectangle = false;
		this.myShowShortCutKeysOnScreenTipsChb.Font = new System.Drawing.Font("Segoe UI", 9F);
		this.myShowShortCutKeysOnScreenTipsChb.ForeColor = System.Drawing.Color.Black;
		this.myShowShortCutKeysOnScreenTipsChb.HighlightBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
		this.myShowShortCutKeysOnScreenTipsChb.HighlightColor = System.Drawing.Color.FromArgb(0, 157, 224);
		this.myShowShortCutKeysOnScreenTipsChb.Location = new System.Drawing.Point(8, 129);
		this.myShowShortCutKeysOnScreenTipsChb.Name = "myShowShortCutKeysOnScreenTipsChb";
		this.myShowShortCutKeysOnScreenTipsChb.Size = new System.Drawing.Size(480, 25);
		this.myShowShortCutKeysOnScreenTipsChb.TabIndex = 4;
		this.myShowShortCutKeysOnScreenTipsChb.Text = "Show shortcut keys in screen tips";
		this.myShowShortCutKeysOnScreenTipsChb.UseCompatibleTextRendering = false;
		this.myShowShortCutKeysOnScreenTipsChb.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myShowScreenTipsOnToolbarsChb
		// 
		this.myShowScreenTipsOnToolbarsChb.BackColor = System.Drawing.Color.Transparent;
		this.myShowScreenTipsOnToolbarsChb.BorderColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myShowScreenTipsOnToolbarsChb.BoxColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.tableLayoutPanel6.SetColumnSpan(this.myShowScreenTipsOnToolbarsChb, 3);
		this.myShowScreenTipsOnToolbarsChb.DisabledColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myShowScreenTipsOnToolbarsChb.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myShowScreenTipsOnToolbarsChb.Font = new System.Drawing.Font("Segoe UI", 9F);
		this.myShowScreenTipsOnToolbarsChb.ForeColor = System.Drawing.Color.Black;
		this.myShowScreenTipsOnToolbarsChb.HighlightBorderColor = System.Drawing.Color.FromArgb(22, 79, 142);
		this.myShowScreenTipsOnToolbarsChb.HighlightColor = System.Drawing.Color.FromArgb(0, 157, 224);
		this.myShowScreenTipsOnToolbarsChb.Location = new System.Drawing.Point(8, 98);
		this.myShowScreenTipsOnToolbarsChb.Name = "myShowScreenTipsOnToolbarsChb";
		this.myShowScreenTipsOnToolbarsChb.Size = new System.Drawing.Size(480, 25);
		this.myShowScreenTipsOnToolbarsChb.TabIndex = 2;
		this.myShowScreenTipsOnToolbarsChb.Text = "Show screen tips on toolbars";
		this.myShowScreenTipsOnToolbarsChb.UseCompatibleTextRendering = false;
		this.myShowScreenTipsOnToolbarsChb.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myMenuAnimationStyleCbb
		// 
		this.myMenuAnimationStyleCbb.BackColor = System.Drawing.Color.White;
		this.myMenuAnimationStyleCbb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		this.myMenuAnimationStyleCbb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.myMenuAnimationStyleCbb.Font = new System.Drawing.Font("Segoe UI", 9F);
		this.myMenuAnimationStyleCbb.ForeColor = System.Drawing.Color.Black;
		this.myMenuAnimationStyleCbb.FormattingEnabled = true;
		this.myMenuAnimationStyleCbb.Items.AddRange(new object[] {
		"Do not animate",
		"Automatic",
		"System",
		"Unfold",
		"Slide"});
		this.myMenuAnimationStyleCbb.Location = new System.Drawing.Point(219, 38);
		this.myMenuAnimationStyleCbb.Name = "myMenuAnimationStyleCbb";
		this.myMenuAnimationStyleCbb.Size = new System.Drawing.Size(121, 23);
		this.myMenuAnimationStyleCbb.TabIndex = 1;
		this.myMenuAnimationStyleCbb.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// tabPage1
		// 
		this.tabPage1.BackColor = System.Drawing.Color.Transparent;
		this.tabPage1.Controls.Add(this.tableLayoutPanel7);
		this.tabPage1.Location = new System.Drawing.Point(4, 25);
		this.tabPage1.Name = "tabPage1";
		this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
		this.tabPage1.Size = new System.Drawing.Size(537, 421);
		this.tabPage1.TabIndex = 5;
		this.tabPage1.Text = "UI Layout";
		// 
		// tableLayoutPanel7
		// 
		this.tableLayoutPanel7.ColumnCount = 2;
		this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel7.Controls.Add(this.label13, 0, 0);
		this.tableLayoutPanel7.Controls.Add(this.myDeleteSelectedLayoutBtn, 1, 3);
		this.tableLayoutPanel7.Controls.Add(this.myLayoutRenameBtn, 1, 2);
		this.tableLayoutPanel7.Controls.Add(this.myLayoutsLst, 0, 1);
		this.tableLayoutPanel7.Controls.Add(this.mySaveCurrentLayoutBtn, 1, 1);
		this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel7.Location = new System.Drawing.Point(3, 3);
		this.tableLayoutPanel7.Name = "tableLayoutPanel7";
		this.tableLayoutPanel7.RowCount = 6;
		this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel7.Size = new System.Drawing.Size(531, 415);
		this.tableLayoutPanel7.TabIndex = 26;
		// 
		// label13
		// 
		this.label13.AutoSize = true;
		this.label13.BackColor = System.Drawing.Color.Transparent;
		this.label13.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.label13.ForeColor = System.Drawing.Color.Black;
		this.label13.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		this.label13.Location = new System.Drawing.Point(3, 3);
		this.label13.Margin = new System.Windows.Forms.Padding(3);
		this.label13.Name = "label13";
		this.label13.Size = new System.Drawing.Size(96, 17);
		this.label13.TabIndex = 15;
		this.label13.Text = "Current shortcut:";
		this.label13.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.label13.UseCompatibleTextRendering = false;
		this.label13.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myDeleteSelectedLayoutBtn
		// 
		this.myDeleteSelectedLayoutBtn.BackColor = System.Drawing.Color.Transparent;
		this.myDeleteSelectedLayoutBtn.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myDeleteSelectedLayoutBtn.DisabledBackColor = System.Drawing.Color.White;
		this.myDeleteSelectedLayoutBtn.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myDeleteSelectedLayoutBtn.ForeColor = System.Drawing.Color.Black;
		this.myDeleteSelectedLayoutBtn.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.myDeleteSelectedLayoutBtn.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myDeleteSelectedLayoutBtn.Location = new System.Drawing.Point(368, 92);
		this.myDeleteSelectedLayoutBtn.Name = "myDeleteSelectedLayoutBtn";
		this.myDeleteSelectedLayoutBtn.ShowFocusRectangle = false;
		this.myDeleteSelectedLayoutBtn.Size = new System.Drawing.Size(160, 27);
		this.myDeleteSelectedLayoutBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
		this.myDeleteSelectedLayoutBtn.TabIndex = 20;
		this.myDeleteSelectedLayoutBtn.Text = "Delete";
		this.myDeleteSelectedLayoutBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.myDeleteSelectedLayoutBtn.UseCompatibleTextRendering = false;
		this.myDeleteSelectedLayoutBtn.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.myDeleteSelectedLayoutBtn.Click += new System.EventHandler(this.onDeleteSelectedLayoutBtnClick);
		// 
		// myLayoutRenameBtn
		// 
		this.myLayoutRenameBtn.BackColor = System.Drawing.Color.Transparent;
		this.myLayoutRenameBtn.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.myLayoutRenameBtn.DisabledBackColor = System.Drawing.Color.White;
		this.myLayoutRenameBtn.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myLayoutRenameBtn.ForeColor = System.Drawing.Color.Black;
		this.myLayoutRenameBtn.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.myLayoutRenameBtn.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.myLayoutRenameBtn.Location = new System.Drawing.Point(368, 59);
		this.myLayoutRenameBtn.Name = "myLayoutRenameBtn";
		this.myLayoutRenameBtn.ShowFocusRectangle = false;
		this.myLayoutRenameBtn.Size = new System.Drawing.Size(160, 27);
		this.myLayoutRenameBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
		this.myLayoutRenameBtn.TabIndex = 25;
		this.myLayoutRenameBtn.Text = "Rename...";
		this.myLayoutRenameBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.myLayoutRenameBtn.UseCompatibleTextRendering = false;
		this.myLayoutRenameBtn.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.myLayoutRenameBtn.Click += new System.EventHandler(this.onLayoutRenameBtnClick);
		// 
		// myLayoutsLst
		// 
		this.myLayoutsLst.BackColor = System.Drawing.Color.White;
		this.myLayoutsLst.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myLayoutsLst.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
		this.myLayoutsLst.ForeColor = System.Drawing.SystemColors.WindowText;
		this.myLayoutsLst.FormattingEnabled = true;
		this.myLayoutsLst.ItemHeight = 17;
		this.myLayoutsLst.Location = new System.Drawing.Point(3, 26);
		this.myLayoutsLst.Name = "myLayoutsLst";
		this.tableLayoutPanel7.SetRowSpan(this.myLayoutsLst, 3);
		this.myLayoutsLst.Size = new System.Drawing.Size(359, 378);
		this.myLayoutsLst.TabIndex = 24;
		this.myLayoutsLst.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// mySaveCurrentLayoutBtn
		// 
		this.mySaveCurrentLayoutBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.mySaveCurrentLayoutBtn.BackColor = System.Drawing.Color.Transparent;
		this.mySaveCurrentLayoutBtn.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
		this.mySaveCurrentLayoutBtn.DisabledBackColor = System.Drawing.Color.White;
		this.mySaveCurrentLayoutBtn.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.mySaveCurrentLayoutBtn.ForeColor = System.Drawing.Color.Black;
		this.mySaveCurrentLayoutBtn.HoverBorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
		this.mySaveCurrentLayoutBtn.HoverColor = System.Drawing.Color.FromArgb(222, 222, 222);
		this.mySaveCurrentLayoutBtn.Location = new System.Drawing.Point(368, 26);
		this.mySaveCurrentLayoutBtn.Name = "mySaveCurrentLayoutBtn";
		this.mySaveCurrentLayoutBtn.ShowFocusRectangle = false;
		this.mySaveCurrentLayoutBtn.Size = new System.Drawing.Size(160, 27);
		this.mySaveCurrentLayoutBtn.StdWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
		this.mySaveCurrentLayoutBtn.TabIndex = 19;
		this.mySaveCurrentLayoutBtn.Text = "Save current layout...";
		this.mySaveCurrentLayoutBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.mySaveCurrentLayoutBtn.UseCompatibleTextRendering = false;
		this.mySaveCurrentLayoutBtn.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		this.mySaveCurrentLayoutBtn.Click += new System.EventHandler(this.onSaveCurrentLayoutBtnClick);
		// 
		// tableLayoutPanel2
		// 
		this.tableLayoutPanel2.AutoSize = true;
		this.tableLayoutPanel2.ColumnCount = 2;
		this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
		this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
		this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel2.Controls.Add(this.myWarningLbl, 1, 0);
		this.tableLayoutPanel2.Controls.Add(this.myWarningPictureBox, 0, 0);
		this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 405);
		this.tableLayoutPanel2.Name = "tableLayoutPanel2";
		this.tableLayoutPanel2.RowCount = 1;
		this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel2.Size = new System.Drawing.Size(504, 56);
		this.tableLayoutPanel2.TabIndex = 6;
		// 
		// myWarningLbl
		// 
		this.myWarningLbl.AutoSize = true;
		this.myWarningLbl.BackColor = System.Drawing.Color.Transparent;
		this.myWarningLbl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.myWarningLbl.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		this.myWarningLbl.ForeColor = System.Drawing.Color.Black;
		this.myWarningLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.myWarningLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
		this.myWarningLbl.Location = new System.Drawing.Point(53, 0);
		this.myWarningLbl.Name = "myWarningLbl";
		this.myWarningLbl.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
		this.myWarningLbl.Size = new System.Drawing.Size(448, 56);
		this.myWarningLbl.TabIndex = 2;
		this.myWarningLbl.Text = "Warning";
		this.myWarningLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.myWarningLbl.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		this.myWarningLbl.UseCompatibleTextRendering = false;
		this.myWarningLbl.Theme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
		// 
		// myWarningPictureBox
		// 
		this.myWarningPictureBox.Location = new System.Drawing.Point(3, 3);
		this.myWarningPictureBox.Name = "myWarningPictureBox";
		this.myWarningPictureBox.Size = new System.Drawing.Size(44, 50);
		this.myWarningPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
		this.myWarningPictureBox.TabIndex = 3;
		this.myWarningPictureBox.TabStop = false;
		// 
		// FormUICustomization
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.myCloseBtn;
		this.ClientSize = new System.Drawing.Size(700, 500);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(700, 500);
		this.Name = "FormUICustomization";
		this.Tag = "UICustomization";
		this.Text = "Customize";
		this.myMainPanel.ResumeLayout(false);
		this.tableLayoutPanel1.ResumeLayout(false);
		this.tableLayoutPanel1.PerformLayout();
		this.tabControl.ResumeLayout(false);
		this.tabPageCommands.ResumeLayout(false);
		this.tableLayoutPanel3.ResumeLayout(false);
		this.tableLayoutPanel3.PerformLayout();
		this.tabPageToolbars.ResumeLayout(false);
		this.tableLayoutPanel4.ResumeLayout(false);
		this.tableLayoutPanel4.PerformLayout();
		this.tabPageKeyboard.ResumeLayout(false);
		this.tableLayoutPanel5.ResumeLayout(false);
		this.tableLayoutPanel5.PerformLayout();
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.tabPageOptions.ResumeLayout(false);
		this.tableLayoutPanel6.ResumeLayout(false);
		this.tableLayoutPanel6.PerformLayout();
		this.tabPage1.ResumeLayout(false);
		this.tableLayoutPanel7.ResumeLayout(false);
		this.tableLayoutPanel7.PerformLayout();
		this.tableLayoutPanel2.ResumeLayout(false);
		this.tableLayoutPanel2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.myWarningPictureBox)).EndInit();
		this.ResumeLayout(false);

	}
}
