namespace GALDELIO.Pritalio.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using Resources = GALDELIO.Pritalio.UI.Properties.Resources;
    
    public partial class FormDispensing
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            CProLabel label3;
            CProLabel label4;
            CProLabel label5;
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            this.myAddBtn = new CProButton();
            this.myEditBtn = new CProButton();
            this.myDeleteBtn = new CProButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.myOptionsBtn = new CProCheckBox();
            this.label1 = new CProLabel();
            this.mySourceCombo = new ControlObjectComboBox();
            this.myOptionsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myTolerance = new CProNumericUpDown();
            this.myFillStrategy = new CProComboBox();
            this.myProcessDirection = new CProComboBox();
            this.myReplaceChk = new CProCheckBox();
            this.myIsSmooth = new CProCheckBox();
            this.cProLineControl1 = new CProLineControl();
            this.myParamTable = new CProDataGridView();
            this.myEnabledColumn = new CProDataGridViewCheckBoxColumn();
            this.mySizeColumn = new CProDataGridViewTextBoxColumn();
            this.myDistColumn = new CProDataGridViewTextBoxColumn();
            this.myAngleColumn = new CProDataGridViewTextBoxColumn();
            this.myMarginColumn = new CProDataGridViewTextBoxColumn();
            this.myToolColumn = new CProDataGridViewTextBoxColumn();
            label4 = new CProLabel();
            label3 = new CProLabel();
            label5 = new CProLabel();
            this.myMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.myOptionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myParamTable)).BeginInit();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(521, 377);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 377);
            this.myUserBtnPanel.Size = new System.Drawing.Size(444, 39);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(526, 442);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.Controls.Add(this.myOptionsBtn, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.myAddBtn, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.myEditBtn, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.myDeleteBtn, 4, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 140);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(390, 37);
            this.tableLayoutPanel2.TabIndex = 21;
            // 
            // myAddBtn
            // 
            this.myAddBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.myAddBtn.AutoSize = true;
            this.myAddBtn.BackColor = Color.Transparent;
            this.myAddBtn.DisabledBackColor = Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myAddBtn.DisabledForeColor = System.Drawing.SystemColors.Control;
            this.myAddBtn.Font = new System.Drawing.Font("Arial", 9F);
            this.myAddBtn.ForeColor = Color.Black;
            this.myAddBtn.HoverBackColor = Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myAddBtn.HoverBorderColor = Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myAddBtn.HoverEnabled = true;
            this.myAddBtn.Location = new System.Drawing.Point(5, 3);
            this.myAddBtn.Description = Resources.ADD_PARAM_DESC;
            this.myAddBtn.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.myAddBtn.Name = "myAddBtn";
            this.myAddBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myAddBtn.ShowCaption = false;
            this.myAddBtn.Size = new System.Drawing.Size(120, 31);
            this.myAddBtn.StdButtonWidth = CProButtonStdWidth.Extended;
            this.myAddBtn.TabIndex = 0;
            this.myAddBtn.Text = Resources.LABEL_ADD;
            this.myAddBtn.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myAddBtn.UseVisualStyleBackColor = false;
            this.myAddBtn.Style = StyleTheme.Violett;
            this.myAddBtn.Click += this.onAddParam;
            // 
            // myEditBtn
            // 
            this.myEditBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.myEditBtn.AutoSize = true;
            this.myEditBtn.BackColor = Color.Transparent;
            this.myEditBtn.DisabledBackColor = Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myEditBtn.DisabledForeColor = System.Drawing.SystemColors.Control;
            this.myEditBtn.Font = new System.Drawing.Font("Arial", 9F);
            this.myEditBtn.ForeColor = Color.Black;
            this.myEditBtn.HoverBackColor = Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myEditBtn.HoverBorderColor = Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myEditBtn.HoverEnabled = true;
            this.myEditBtn.Location = new System.Drawing.Point(135, 3);
            this.myEditBtn.Description = Resources.EDIT_PARAM_DESC;
            this.myEditBtn.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.myEditBtn.Name = "myEditBtn";
            this.myEditBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myEditBtn.ShowCaption = false;
            this.myEditBtn.Size = new System.Drawing.Size(120, 31);
            this.myEditBtn.StdButtonWidth = CProButtonStdWidth.Extended;
            this.myEditBtn.TabIndex = 1;
            this.myEditBtn.Text = Resources.LABEL_EDIT;
            this.myEditBtn.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myEditBtn.UseVisualStyleBackColor = false;
            this.myEditBtn.Style = StyleTheme.Violett;
            this.myEditBtn.Click += this.onEditParam;
            // 
            // myDeleteBtn
            // 
            this.myDeleteBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.myDeleteBtn.AutoSize = true;
            this.myDeleteBtn.BackColor = Color.Transparent;
            this.myDeleteBtn.DisabledBackColor = Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myDeleteBtn.DisabledForeColor = System.Drawing.SystemColors.Control;
            this.myDeleteBtn.Font = new System.Drawing.Font("Arial", 9F);
            this.myDeleteBtn.ForeColor = Color.Black;
            this.myDeleteBtn.HoverBackColor = Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myDeleteBtn.HoverBorderColor = Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myDeleteBtn.HoverEnabled = true;
            this.myDeleteBtn.Location = new System.Drawing.Point(265, 3);
            this.myDeleteBtn.Description = Resources.DELETE_PARAM_DESC;
            this.myDeleteBtn.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.myDeleteBtn.Name = "myDeleteBtn";
            this.myDeleteBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myDeleteBtn.ShowCaption = false;
            this.myDeleteBtn.Size = new System.Drawing.Size(120, 31);
            this.myDeleteBtn.StdButtonWidth = CProButtonStdWidth.Extended;
            this.myDeleteBtn.TabIndex = 2;
            this.myDeleteBtn.Text = Resources.LABEL_DELETE;
            this.myDeleteBtn.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myDeleteBtn.UseVisualStyleBackColor = false;
            this.myDeleteBtn.Style = StyleTheme.Violett;
            this.myDeleteBtn.Click += this.onDelete;
            // 
            // label4
            // 
            label4.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            label4.AutoSize = true;
            label4.BackColor = Color.Transparent;
            label4.Font = new Font("Arial", 9F);
            label4.ForeColor = Color.Black;
            label4.Public = true;
            label4.LabelType = LabelType.Flat;
            label4.Location = new Point(3, 19);
            label4.Description = Resources.TOLERANCE_DESC;
            label4.Name = "label4";
            label4.Size = new Size(145, 15);
            label4.TabIndex = 1;
            label4.Text = Resources.LABEL_TOLERANCE;
            label4.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label4.CustomStyleFont = false;
            label4.Style = StyleTheme.Violett;
            // 
            // label3
            // 
            label3.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Font = new Font("Arial", 9F);
            label3.ForeColor = Color.Black;
            label3.Public = true;
            label3.LabelType = LabelType.Flat;
            label3.Location = new Point(3, 48);
            label3.Description = Resources.FILL_STRATEGY_DESC;
            label3.Name = "label3";
            label3.Size = new Size(145, 15);
            label3.TabIndex = 3;
            label3.Text = Resources.LABEL_FILL_STRATEGY;
            label3.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label3.CustomStyleFont = false;
            label3.Style = StyleTheme.Violett;
            // 
            // label5
            // 
            label5.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Font = new Font("Arial", 9F);
            label5.ForeColor = Color.Black;
            label5.Public = true;
            label5.LabelType = LabelType.Flat;
            label5.Location = new Point(3, 78);
            label5.Description = Resources.PROCESSDIRECTION_DESC;
            label5.Name = "label5";
            label5.Size = new Size(145, 15);
            label5.TabIndex = 5;
            label5.Text = Resources.LABEL_PROCESSDIRECTION;
            label5.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label5.CustomStyleFont = false;
            label5.Style = StyleTheme.Violett;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.mySourceCombo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.myOptionsPanel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.myParamTable, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());            
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(521, 377);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // myOptionsBtn
            // 
            this.myOptionsBtn.Appearance = System.Windows.Forms.Appearance.Button;
            this.myOptionsBtn.AutoSize = true;
            this.myOptionsBtn.BackColor = Color.Transparent;
            this.myOptionsBtn.BorderColor = Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myOptionsBtn.CheckBackColor = Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myOptionsBtn.Checked = true;
            this.myOptionsBtn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.myOptionsBtn.DisabledBackColor = Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myOptionsBtn.Font = new System.Drawing.Font("Arial", 9F);
            this.myOptionsBtn.ForeColor = Color.Black;
            this.myOptionsBtn.HighlightColor = Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myOptionsBtn.HoverColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myOptionsBtn.Location = new System.Drawing.Point(7, 180);
            this.myOptionsBtn.Description = Resources.OPTIONS_DESC;
            this.myOptionsBtn.Margin = new System.Windows.Forms.Padding(7, 3, 5, 3);
            this.myOptionsBtn.Name = "myOptionsBtn";
            this.myOptionsBtn.Size = new System.Drawing.Size(153, 25);
            this.myOptionsBtn.TabIndex = 3;
            this.myOptionsBtn.Text = Resources.LABEL_OPTIONS;
            this.myOptionsBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myOptionsBtn.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myOptionsBtn.UseVisualStyleBackColor = false;
            this.myOptionsBtn.Style = StyleTheme.Violett;
            this.myOptionsBtn.CheckedChanged += this.onOptionsStateChanged;
            // 
            // label1
            // 
            this.label1.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 9F);
            this.label1.ForeColor = Color.Black;
            this.label1.Public = true;
            this.label1.LabelType = LabelType.Flat;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Description = Resources.SOURCE_DESC;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = Resources.LABEL_SOURCE;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label1.CustomStyleFont = false;
            this.label1.Style = StyleTheme.Violett;
            // 
            // mySourceCombo
            // 
            this.mySourceCombo.BackColor = System.Drawing.SystemColors.Control;
            this.mySourceCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySourceCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mySourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mySourceCombo.Font = new System.Drawing.Font("Arial", 9F);
            this.mySourceCombo.ForeColor = Color.Black;
            this.mySourceCombo.FormattingEnabled = true;
            this.mySourceCombo.Items.AddRange(new object[] {
                        Resources.LABEL_CADDATA,
                        Resources.LABEL_CHANNELWAYS});
            this.mySourceCombo.Location = new System.Drawing.Point(84, 3);
            this.mySourceCombo.Name = "mySourceCombo";
            this.mySourceCombo.SelectedIndex = -1;
            this.mySourceCombo.Size = new System.Drawing.Size(434, 24);
            this.mySourceCombo.TabIndex = 1;
            this.mySourceCombo.Style = StyleTheme.Violett;
            // 
            // myOptionsPanel
            // 
            this.myOptionsPanel.AutoSize = true;
            this.myOptionsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myOptionsPanel.ColumnCount = 3;
            this.tableLayoutPanel1.SetColumnSpan(this.myOptionsPanel, 2);
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.myOptionsPanel.Controls.Add(this.myTolerance, 1, 1);
            this.myOptionsPanel.Controls.Add(label4, 0, 1);
            this.myOptionsPanel.Controls.Add(label3, 0, 2);
            this.myOptionsPanel.Controls.Add(this.myFillStrategy, 1, 2);
            this.myOptionsPanel.Controls.Add(this.myProcessDirection, 1, 3);
            this.myOptionsPanel.Controls.Add(label5, 0, 3);
            this.myOptionsPanel.Controls.Add(this.myReplaceChk, 0, 5);
            this.myOptionsPanel.Controls.Add(this.myIsSmooth, 0, 4);
            this.myOptionsPanel.Controls.Add(this.cProLineControl1, 0, 0);
            this.myOptionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myOptionsPanel.Location = new System.Drawing.Point(3, 211);
            this.myOptionsPanel.Name = "myOptionsPanel";
            this.myOptionsPanel.RowCount = 7;
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));            
            this.myOptionsPanel.Size = new System.Drawing.Size(515, 163);
            this.myOptionsPanel.TabIndex = 19;
            // 
            // myTolerance
            // 
            this.myTolerance.BackColor = System.Drawing.SystemColors.Control;
            this.myTolerance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTolerance.Font = new System.Drawing.Font("Arial", 9F);
            this.myTolerance.ForeColor = Color.Black;
            this.myTolerance.Increment = 0.1;
            this.myTolerance.Location = new System.Drawing.Point(154, 15);
            this.myTolerance.Maximum = 0.1;
            this.myTolerance.RealUnitType = MeasureType.Length;
            this.myTolerance.Minimum = 0.001;
            this.myTolerance.Name = "myTolerance";
            this.myTolerance.Size = new System.Drawing.Size(267, 23);
            this.myTolerance.TabIndex = 2;
            this.myTolerance.Value = 0.001;
            this.myTolerance.ValueRangeType = ValueRangeType.Tolerance;
            // 
            // myFillStrategy
            // 
            this.myFillStrategy.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.myFillStrategy.BackColor = System.Drawing.SystemColors.Control;
            this.myFillStrategy.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myFillStrategy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myFillStrategy.Font = new System.Drawing.Font("Arial", 9F);
            this.myFillStrategy.ForeColor = Color.Black;
            this.myFillStrategy.FormattingEnabled = true;
            this.myFillStrategy.Location = new System.Drawing.Point(154, 44);
            this.myFillStrategy.Name = "myFillStrategy";
            this.myFillStrategy.Size = new System.Drawing.Size(267, 24);
            this.myFillStrategy.TabIndex = 4;
            this.myFillStrategy.Style = StyleTheme.Violett;
            this.myFillStrategy.SelectedIndexChanged += this.onStrategyChanged;            
            // 
            // myProcessDirection
            // 
            this.myProcessDirection.BackColor = System.Drawing.SystemColors.Control;
            this.myProcessDirection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myProcessDirection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myProcessDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myProcessDirection.Font = new System.Drawing.Font("Arial", 9F);
            this.myProcessDirection.ForeColor = Color.Black;
            this.myProcessDirection.FormattingEnabled = true;
            this.myProcessDirection.Location = new System.Drawing.Point(154, 74);
            this.myProcessDirection.Name = "myProcessDirection";
            this.myProcessDirection.Size = new System.Drawing.Size(267, 24);
            this.myProcessDirection.TabIndex = 6;
            this.myProcessDirection.Style = StyleTheme.Violett;
            // 
            // myReplaceChk
            //             
            this.myReplaceChk.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.myReplaceChk.AutoSize = true;
            this.myReplaceChk.BackColor = Color.Transparent;
            this.myReplaceChk.BorderColor = Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myReplaceChk.CheckBackColor = Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myOptionsPanel.SetColumnSpan(this.myReplaceChk, 2);
            this.myReplaceChk.DisabledBackColor = Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myReplaceChk.Font = new System.Drawing.Font("Arial", 9F);
            this.myReplaceChk.ForeColor = Color.Black;
            this.myReplaceChk.HighlightColor = Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myReplaceChk.HoverColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myReplaceChk.Location = new System.Drawing.Point(3, 135);
            this.myReplaceChk.Description = Resources.REPLACE_DESC;
            this.myReplaceChk.Name = "myReplaceChk";
            this.myReplaceChk.Size = new System.Drawing.Size(222, 25);
            this.myReplaceChk.TabIndex = 8;
            this.myReplaceChk.Text = Resources.LABEL_REPLACE;
            this.myReplaceChk.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myReplaceChk.UseVisualStyleBackColor = false;
            this.myReplaceChk.Style = StyleTheme.Violett;
            // 
            // myIsSmooth
            // 
            this.myIsSmooth.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.myIsSmooth.AutoSize = true;
            this.myIsSmooth.BackColor = Color.Transparent;
            this.myIsSmooth.BorderColor = Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myIsSmooth.CheckBackColor = Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myOptionsPanel.SetColumnSpan(this.myIsSmooth, 2);
            this.myIsSmooth.DisabledBackColor = Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myIsSmooth.Font = new System.Drawing.Font("Arial", 9F);
            this.myIsSmooth.ForeColor = Color.Black;
            this.myIsSmooth.HighlightColor = Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myIsSmooth.HoverColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myIsSmooth.Location = new System.Drawing.Point(3, 104);
            this.myIsSmooth.Description = Resources.SMOOTH_DESC;
            this.myIsSmooth.Name = "myIsSmooth";
            this.myIsSmooth.Size = new System.Drawing.Size(138, 25);
            this.myIsSmooth.TabIndex = 7;
            this.myIsSmooth.Text = Resources.LABEL_SMOOTH;
            this.myIsSmooth.TextRenderingMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myIsSmooth.UseVisualStyleBackColor = false;
            this.myIsSmooth.Style = StyleTheme.Violett;
            // 
            // cProLineControl1
            // 
            this.cProLineControl1.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.cProLineControl1.BackColor = System.Drawing.SystemColors.Control;
            this.myOptionsPanel.SetColumnSpan(this.cProLineControl1, 3);
            this.cProLineControl1.ForeColor = Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.cProLineControl1.Location = new System.Drawing.Point(3, 3);
            this.cProLineControl1.Name = "cProLineControl1";
            this.cProLineControl1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.cProLineControl1.ShadowColor = Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(96)))), ((int)(((byte)(112)))));
            this.cProLineControl1.Size = new System.Drawing.Size(509, 6);
            this.cProLineControl1.TabIndex = 0;
            this.cProLineControl1.Text = "cProLineControl1";
            this.cProLineControl1.Style = StyleTheme.Violett;
            // 
            // myParamTable
            // 
            this.myParamTable.AllowUserToAddRows = false;
            this.myParamTable.AllowUserToDeleteRows = false;
            this.myParamTable.AllowUserToResizeRows = false;
            this.myParamTable.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.myParamTable.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle.ForeColor = Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(90)))), ((int)(((byte)(153)))));
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.myParamTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            this.myParamTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myParamTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.myEnabledColumn,
            this.mySizeColumn,
            this.myDistColumn,
            this.myAngleColumn,
            this.myMarginColumn,
            this.myToolColumn});
            this.tableLayoutPanel1.SetColumnSpan(this.myParamTable, 2);
            this.myParamTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myParamTable.Font = new System.Drawing.Font("Arial", 9F);
            this.myParamTable.GridColor = Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(90)))), ((int)(((byte)(153)))));
            this.myParamTable.Location = new System.Drawing.Point(3, 33);
            this.myParamTable.MinimumSize = new System.Drawing.Size(500, 100);
            this.myParamTable.Name = "myParamTable";
            this.myParamTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle;
            this.myParamTable.RowHeadersVisible = false;
            this.myParamTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myParamTable.Size = new System.Drawing.Size(515, 104);
            this.myParamTable.TabIndex = 2;
            this.myParamTable.MouseDoubleClick += this.onDoubleClick;
            this.myParamTable.SelectionChanged += this.onTableSelectionChanged;
            // 
            // myEnabledColumn
            // 
            this.myEnabledColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.myEnabledColumn.FillWeight = 5F;
            this.myEnabledColumn.HeaderText = Resources.LABEL_ACTIVE;
            this.myEnabledColumn.HeaderToolTip = Resources.LABEL_ACTIVE_TP;
            this.myEnabledColumn.MinimumWidth = 15;
            this.myEnabledColumn.Name = "myEnabledColumn";
            this.myEnabledColumn.Width = 60;
            // 
            // mySizeColumn
            // 
            this.mySizeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mySizeColumn.HeaderText = Resources.LABEL_SIZE;
            this.mySizeColumn.HeaderToolTip = Resources.LABEL_SIZE_TP;
            this.mySizeColumn.Name = "mySizeColumn";
            this.mySizeColumn.ReadOnly = true;
            this.mySizeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mySizeColumn.Width = 84;
            // 
            // myDistColumn
            // 
            this.myDistColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.myDistColumn.HeaderText = Resources.LABEL_DISTANCE;
            this.myDistColumn.HeaderToolTip = Resources.LABEL_DISTANCE_TP;
            this.myDistColumn.Name = "myDistColumn";
            this.myDistColumn.ReadOnly = true;
            this.myDistColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.myDistColumn.Width = 88;
            // 
            // myAngleColumn
            // 
            this.myAngleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.myAngleColumn.HeaderText = Resources.LABEL_ANGLE;
            this.myAngleColumn.HeaderToolTip = Resources.LABEL_ANGLE_TP;
            this.myAngleColumn.Name = "myAngleColumn";
            this.myAngleColumn.ReadOnly = true;
            this.myAngleColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.myAngleColumn.Width = 69;
            // 
            // myMarginColumn
            // 
            this.myMarginColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.myMarginColumn.HeaderText = Resources.LABEL_MARGIN;
            this.myMarginColumn.HeaderToolTip = Resources.LABEL_MARGIN_TP;
            this.myMarginColumn.Name = "myMarginColumn";
            this.myMarginColumn.ReadOnly = true;
            this.myMarginColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.myMarginColumn.Width = 80;
            // 
            // myToolColumn
            // 
            this.myToolColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.myToolColumn.FillWeight = 200F;
            this.myToolColumn.HeaderText = Resources.LABEL_TOOL;
            this.myToolColumn.HeaderToolTip = Resources.LABEL_TOOL_TP;
            this.myToolColumn.MinimumWidth = 100;
            this.myToolColumn.Name = "myToolColumn";
            this.myToolColumn.ReadOnly = true;
            this.myToolColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FormDispensing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 452);
            this.Description = Resources.DISPENSING_DESC;
            this.HelpKeyword = Resources.DISPENSING_HELP;
            this.Title = Resources.DISPENSING_TITLE;
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.myOptionsPanel.ResumeLayout(false);
            this.myOptionsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myParamTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
