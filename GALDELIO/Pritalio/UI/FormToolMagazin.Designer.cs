namespace GALDELIO.Pritalio.UI
{
	public partial class FormToolMagazin : GALDELIO.Core.UI.Common.OperationView
	{
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.myMainToolTip = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolTip(this.components);
            this.myButtonApply = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myMainDialogPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myMachineToolsGB = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myMachineLayout = new System.Windows.Forms.TableLayoutPanel();
            this.cProLineControl1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl();
            this.cProLineControl2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLineControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.myCheckMillingWidthButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myDiscardToolBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myDropToolButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myMachineInfoLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myFunctionInforLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myReqiredToolsGB = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myRequiredToolsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.cProCheckBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myMainToolLayout = new System.Windows.Forms.TableLayoutPanel();
            this.myToolLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myToolLifeLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMainInfoLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMainPanel.SuspendLayout();
            this.myMainDialogPanel.SuspendLayout();
            this.myMachineToolsGB.SuspendLayout();
            this.myMachineLayout.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.myReqiredToolsGB.SuspendLayout();
            this.myMainToolLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.myMainDialogPanel);
            this.myMainPanel.Size = new System.Drawing.Size(789, 564);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 564);
            this.myUserBtnPanel.Size = new System.Drawing.Size(1, 1);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(794, 590);
            // 
            // myButtonApply
            // 
            this.myButtonApply.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myButtonApply.BackColor = System.Drawing.Color.Transparent;
            this.myButtonApply.ButtonStandardWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width80;
            this.myButtonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.myButtonApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myButtonApply.ForeColor = System.Drawing.Color.White;
            this.myButtonApply.Location = new System.Drawing.Point(704, 528);
            this.myButtonApply.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myButtonApply.Name = "myButtonApply";
            this.myButtonApply.Size = new System.Drawing.Size(80, 29);
            this.myButtonApply.TabIndex = 2;
            this.myButtonApply.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myButtonApply.UseVisualStyleBackColor = false;
            this.myButtonApply.ControlStyleType = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myButtonApply.Click += new System.EventHandler(this.onButtonOkClick);
            // 
            // myMainDialogPanel
            // 
            this.myMainDialogPanel.AutoSize = true;
            this.myMainDialogPanel.ColumnCount = 2;
            this.myMainDialogPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainDialogPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myMainDialogPanel.Controls.Add(this.myMachineToolsGB, 1, 1);
            this.myMainDialogPanel.Controls.Add(this.myReqiredToolsGB, 0, 1);
            this.myMainDialogPanel.Controls.Add(this.myMainInfoLbl, 0, 0);
            this.myMainDialogPanel.Controls.Add(this.myButtonApply, 1, 2);
            this.myMainDialogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainDialogPanel.Location = new System.Drawing.Point(0, 0);
            this.myMainDialogPanel.Name = "myMainDialogPanel";
            this.myMainDialogPanel.RowCount = 3;
            this.myMainDialogPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainDialogPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myMainDialogPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainDialogPanel.Size = new System.Drawing.Size(789, 564);
            this.myMainDialogPanel.TabIndex = 24;
            // 
            // myMachineToolsGB
            // 
            this.myMachineToolsGB.BackColor = System.Drawing.Color.Transparent;
            this.myMachineToolsGB.Controls.Add(this.myMachineLayout);
            this.myMachineToolsGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMachineToolsGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMachineToolsGB.ForeColor = System.Drawing.Color.White;
            this.myMachineToolsGB.IsLargeText = true;
            this.myMachineToolsGB.Location = new System.Drawing.Point(209, 58);
            this.myMachineToolsGB.Name = "myMachineToolsGB";
            this.myMachineToolsGB.Size = new System.Drawing.Size(577, 460);
            this.myMachineToolsGB.TabIndex = 4;
            this.myMachineToolsGB.TabStop = false;
            this.myMachineToolsGB.Text = "Available tools";
            this.myMachineToolsGB.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            // 
            // myMachineLayout
            // 
            this.myMachineLayout.AutoSize = true;
            this.myMachineLayout.ColumnCount = 1;
            this.myMachineLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myMachineLayout.Controls.Add(this.cProLineControl1, 0, 3);
            this.myMachineLayout.Controls.Add(this.cProLineControl2, 0, 5);
            this.myMachineLayout.Controls.Add(this.flowLayoutPanel1, 0, 7);
            this.myMachineLayout.Controls.Add(this.myMainToolLayout, 0, 4);
            this.myMachineLayout.Controls.Add(this.myMachineInfoLbl, 0, 0);
            this.myMachineLayout.Controls.Add(this.myFunctionInforLabel, 0, 6);
            this.myMachineLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMachineLayout.Location = new System.Drawing.Point(3, 18);
            this.myMachineLayout.Name = "myMachineLayout";
            this.myMachineLayout.RowCount = 8;
            this.myMachineLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMachineLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMachineLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMachineLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMachineLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myMachineLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMachineLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMachineLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMachineLayout.Size = new System.Drawing.Size(571, 439);
            this.myMachineLayout.TabIndex = 1;
            // 
            // cProLineControl1
            // 
            this.cProLineControl1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cProLineControl1.BackColor = System.Drawing.Color.White;
            this.cProLineControl1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.cProLineControl1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.cProLineControl1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.cProLineControl1.Location = new System.Drawing.Point(3, 30);
            this.cProLineControl1.Name = "cProLineControl1";
            this.cProLineControl1.Size = new System.Drawing.Size(565, 10);
            this.cProLineControl1.TabIndex = 5;
            // 
            // cProLineControl2
            // 
            this.cProLineControl2.BackColor = System.Drawing.Color.White;
            this.cProLineControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProLineControl2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.cProLineControl2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.cProLineControl2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.cProLineControl2.Location = new System.Drawing.Point(3, 350);
            this.cProLineControl2.Name = "cProLineControl2";
            this.cProLineControl2.Size = new System.Drawing.Size(565, 10);
            this.cProLineControl2.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.myDropToolButton);
            this.flowLayoutPanel1.Controls.Add(this.myDiscardToolBtn);
            this.flowLayoutPanel1.Controls.Add(this.myCheckMillingWidthButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 393);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(565, 43);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // myCheckMillingWidthButton
            // 
            this.myCheckMillingWidthButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myCheckMillingWidthButton.BackColor = System.Drawing.Color.Transparent;
            this.myCheckMillingWidthButton.ButtonStandardWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width200;
            this.myCheckMillingWidthButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.myCheckMillingWidthButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myCheckMillingWidthButton.ForeColor = System.Drawing.Color.White;
            this.myCheckMillingWidthButton.Location = new System.Drawing.Point(5, 7);
            this.myCheckMillingWidthButton.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myCheckMillingWidthButton.Name = "myCheckMillingWidthButton";
            this.myCheckMillingWidthButton.Padding = new System.Windows.Forms.Padding(1);
            this.myCheckMillingWidthButton.Size = new System.Drawing.Size(200, 29);
            this.myCheckMillingWidthButton.TabIndex = 6;
            this.myCheckMillingWidthButton.Text = "Check milling width";
            this.myCheckMillingWidthButton.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCheckMillingWidthButton.UseVisualStyleBackColor = false;
            this.myCheckMillingWidthButton.ControlStyleType = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myCheckMillingWidthButton.Click += new System.EventHandler(this.onCheckMillingWidthButtonClick);
            // 
            // myDiscardToolBtn
            // 
            this.myDiscardToolBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myDiscardToolBtn.BackColor = System.Drawing.Color.Transparent;
            this.myDiscardToolBtn.ButtonStandardWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
            this.myDiscardToolBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myDiscardToolBtn.ForeColor = System.Drawing.Color.White;
            this.myDiscardToolBtn.Location = new System.Drawing.Point(215, 7);
            this.myDiscardToolBtn.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myDiscardToolBtn.Name = "myDiscardToolBtn";
            this.myDiscardToolBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myDiscardToolBtn.Size = new System.Drawing.Size(160, 29);
            this.myDiscardToolBtn.TabIndex = 0;
            this.myDiscardToolBtn.Text = "Discard from magazine";
            this.myDiscardToolBtn.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myDiscardToolBtn.UseVisualStyleBackColor = false;
            this.myDiscardToolBtn.ControlStyleType = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myDiscardToolBtn.Click += new System.EventHandler(this.onDiscardToolClick);
            // 
            // myDropToolButton
            // 
            this.myDropToolButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myDropToolButton.BackColor = System.Drawing.Color.Transparent;
            this.myDropToolButton.ButtonStandardWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
            this.myDropToolButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myDropToolButton.ForeColor = System.Drawing.Color.White;
            this.myDropToolButton.Location = new System.Drawing.Point(385, 7);
            this.myDropToolButton.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myDropToolButton.Name = "myDropToolButton";
            this.myDropToolButton.Padding = new System.Windows.Forms.Padding(1);
            this.myDropToolButton.Size = new System.Drawing.Size(160, 29);
            this.myDropToolButton.TabIndex = 7;
            this.myDropToolButton.Text = "Put in magazine";
            this.myDropToolButton.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myDropToolButton.UseVisualStyleBackColor = false;
            this.myDropToolButton.ControlStyleType = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myDropToolButton.Click += new System.EventHandler(this.onDropToolClick);
            // 
            // myMachineInfoLbl
            // 
            this.myMachineInfoLbl.AutoSize = true;
            this.myMachineInfoLbl.BackColor = System.Drawing.Color.Transparent;
            this.myMachineInfoLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myMachineInfoLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMachineInfoLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMachineInfoLbl.ForeColor = System.Drawing.Color.White;
            this.myMachineInfoLbl.IsLargeText = false;
            this.myMachineInfoLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Static;
            this.myMachineInfoLbl.Location = new System.Drawing.Point(3, 3);
            this.myMachineInfoLbl.Margin = new System.Windows.Forms.Padding(3);
            this.myMachineInfoLbl.Name = "myMachineInfoLbl";
            this.myMachineInfoLbl.Size = new System.Drawing.Size(565, 21);
            this.myMachineInfoLbl.TabIndex = 0;
            this.myMachineInfoLbl.Text = "These allow works to machine, if placed in the magazine:";
            this.myMachineInfoLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMachineInfoLbl.Visible = false;
            // 
            // myFunctionInforLabel
            // 
            this.myFunctionInforLabel.AutoSize = true;
            this.myFunctionInforLabel.BackColor = System.Drawing.Color.Transparent;
            this.myFunctionInforLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myFunctionInforLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myFunctionInforLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myFunctionInforLabel.ForeColor = System.Drawing.Color.White;
            this.myFunctionInforLabel.IsLargeText = true;
            this.myFunctionInforLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Static;
            this.myFunctionInforLabel.Location = new System.Drawing.Point(3, 366);
            this.myFunctionInforLabel.Margin = new System.Windows.Forms.Padding(3);
            this.myFunctionInforLabel.Name = "myFunctionInforLabel";
            this.myFunctionInforLabel.Size = new System.Drawing.Size(565, 21);
            this.myFunctionInforLabel.TabIndex = 4;
            this.myFunctionInforLabel.Text = "Function info";
            this.myFunctionInforLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myFunctionInforLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myFunctionInforLabel.Visible = false;
            // 
            // myReqiredToolsGB
            // 
            this.myReqiredToolsGB.AutoSize = true;
            this.myReqiredToolsGB.BackColor = System.Drawing.Color.Transparent;
            this.myReqiredToolsGB.Controls.Add(this.myRequiredToolsLayout);
            this.myReqiredToolsGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myReqiredToolsGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myReqiredToolsGB.ForeColor = System.Drawing.Color.White;
            this.myReqiredToolsGB.IsLargeText = true;
            this.myReqiredToolsGB.Location = new System.Drawing.Point(3, 58);
            this.myReqiredToolsGB.MinimumSize = new System.Drawing.Size(200, 0);
            this.myReqiredToolsGB.Name = "myReqiredToolsGB";
            this.myReqiredToolsGB.Size = new System.Drawing.Size(200, 460);
            this.myReqiredToolsGB.TabIndex = 3;
            this.myReqiredToolsGB.TabStop = false;
            this.myReqiredToolsGB.Text = "Required tools";
            this.myReqiredToolsGB.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            // 
            // myRequiredToolsLayout
            // 
            this.myRequiredToolsLayout.AutoScroll = true;
            this.myRequiredToolsLayout.AutoSize = true;
            this.myRequiredToolsLayout.ColumnCount = 2;
            this.myRequiredToolsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myRequiredToolsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myRequiredToolsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myRequiredToolsLayout.Location = new System.Drawing.Point(3, 18);
            this.myRequiredToolsLayout.Name = "myRequiredToolsLayout";
            this.myRequiredToolsLayout.RowCount = 1;
            this.myRequiredToolsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myRequiredToolsLayout.Size = new System.Drawing.Size(194, 439);
            this.myRequiredToolsLayout.TabIndex = 0;
            // 
            // cProCheckBox1
            // 
            this.cProCheckBox1.AutoSize = true;
            this.cProCheckBox1.BackColor = System.Drawing.Color.Transparent;
            this.cProCheckBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.cProCheckBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cProCheckBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProCheckBox1.ForeColor = System.Drawing.Color.White;
            this.cProCheckBox1.Location = new System.Drawing.Point(3, 3);
            this.cProCheckBox1.Name = "cProCheckBox1";
            this.cProCheckBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cProCheckBox1.Size = new System.Drawing.Size(22, 21);
            this.cProCheckBox1.TabIndex = 0;
            this.cProCheckBox1.Text = "All";
            this.cProCheckBox1.UseVisualStyleBackColor = false;
            this.cProCheckBox1.CheckedChanged += new System.EventHandler(this.onCheckAllChanged);
            // 
            // myMainToolLayout
            // 
            this.myMainToolLayout.AutoScroll = true;
            this.myMainToolLayout.ColumnCount = 6;
            this.myMainToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myMainToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.myMainToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainToolLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainToolLayout.Controls.Add(this.cProCheckBox1, 0, 0);
            this.myMainToolLayout.Controls.Add(this.myToolLabel, 2, 0);
            this.myMainToolLayout.Controls.Add(this.myToolLifeLabel, 4, 0);
            this.myMainToolLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainToolLayout.Location = new System.Drawing.Point(3, 46);
            this.myMainToolLayout.Name = "myMainToolLayout";
            this.myMainToolLayout.RowCount = 1;
            this.myMainToolLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainToolLayout.Size = new System.Drawing.Size(565, 298);
            this.myMainToolLayout.TabIndex = 3;
            // 
            // myToolLabel
            // 
            this.myToolLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myToolLabel.AutoSize = true;
            this.myToolLabel.BackColor = System.Drawing.Color.Transparent;
            this.myToolLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myToolLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myToolLabel.ForeColor = System.Drawing.Color.White;
            this.myToolLabel.IsLargeText = true;
            this.myToolLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Static;
            this.myToolLabel.Location = new System.Drawing.Point(24, 141);
            this.myToolLabel.Name = "myToolLabel";
            this.myToolLabel.Size = new System.Drawing.Size(506, 15);
            this.myToolLabel.TabIndex = 1;
            this.myToolLabel.Text = "3d . 100 (Flto, #1234567890), 4t . 300 (Flto, #7282)";
            this.myToolLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myToolLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myToolLabel.Visible = false;
            // 
            // myToolLifeLabel
            // 
            this.myToolLifeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myToolLifeLabel.AutoSize = true;
            this.myToolLifeLabel.BackColor = System.Drawing.Color.Transparent;
            this.myMainToolLayout.SetColumnSpan(this.myToolLifeLabel, 2);
            this.myToolLifeLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myToolLifeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myToolLifeLabel.ForeColor = System.Drawing.Color.White;
            this.myToolLifeLabel.IsLargeText = true;
            this.myToolLifeLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Static;
            this.myToolLifeLabel.Location = new System.Drawing.Point(556, 141);
            this.myToolLifeLabel.Name = "myToolLifeLabel";
            this.myToolLifeLabel.Size = new System.Drawing.Size(6, 15);
            this.myToolLifeLabel.TabIndex = 2;
            this.myToolLifeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myToolLifeLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myToolLifeLabel.Visible = false;
            // 
            // myMainInfoLbl
            // 
            this.myMainInfoLbl.AutoSize = true;
            this.myMainInfoLbl.BackColor = System.Drawing.Color.Transparent;
            this.myMainDialogPanel.SetColumnSpan(this.myMainInfoLbl, 2);
            this.myMainInfoLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.White;
            this.myMainInfoLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainInfoLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMainInfoLbl.ForeColor = System.Drawing.Color.White;
            this.myMainInfoLbl.IsLargeText = false;
            this.myMainInfoLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Static;
            this.myMainInfoLbl.Location = new System.Drawing.Point(10, 10);
            this.myMainInfoLbl.Margin = new System.Windows.Forms.Padding(10);
            this.myMainInfoLbl.Name = "myMainInfoLbl";
            this.myMainInfoLbl.Size = new System.Drawing.Size(769, 35);
            this.myMainInfoLbl.TabIndex = 0;
            this.myMainInfoLbl.Text = "This view is only informational. With Ok, the milling width check is started.\r\nLo" +
    "ad up to 8 tools in the magazine to produce correct results.";
            this.myMainInfoLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMainInfoLbl.Visible = false;
            // 
            // FormToolMagazin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.AccessibleDescription = "This operation allows to check milling width";
            this.Name = "FormToolMagazin";
            this.Text = "IO Checkup";
            this.myMainPanel.ResumeLayout(false);
            this.myMainDialogPanel.ResumeLayout(false);
            this.myMainDialogPanel.PerformLayout();
            this.myReqiredToolsGB.ResumeLayout(false);
            this.myReqiredToolsGB.PerformLayout();
            this.myMachineToolsGB.ResumeLayout(false);
            this.myMachineLayout.ResumeLayout(false);
            this.myMachineLayout.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.myMainToolLayout.ResumeLayout(false);
            this.myMainToolLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#region Automatisch von Klassenassistenten generierter Code

        #endregion
	}
}
