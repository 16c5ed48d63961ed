namespace GALDELIO.Pritalio.UI
{
    partial class FormImport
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.myTableView = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridView();
            this.myOrderColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.mySelectColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewCheckBoxColumn();
            this.myFilePathColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myFileNameColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myFormatColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn();
            this.myAperturesListColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn();
            this.myLayerColumn = new DataGridViewComboBoxColumnEditable();
            this.myFileLayerColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewCheckBoxColumn();
            this.mySizeColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myEncodingColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.myPreviewTabs = new GALDELIO.Core.UI.Common.CoreResources.Forms.FormTabControl();
            this.myViewPage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
            this.myListPage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
            this.myApertureTable = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridView();
            this.myApertureTypeColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewImageColumn();
            this.myApertureNameColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myApertureModeColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewImageColumn();
            this.myApertureRotateColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myApertureDataColumn1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myApertureDataColumn2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myApertureDataColumn3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myApertureDataColumn4 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
            this.myTextPage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
            this.myTextBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRichTextBox();
            this.myMessagePage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
            this.myMessageView = new GALDELIO.Core.UI.Common.ControlMessageView();
            this.myParameterTabs = new GALDELIO.Core.UI.Common.CoreResources.Forms.FormTabControl();
            this.myParametersPage = new ImportParametersPanel();
            this.myOptionsPage = new ImportOptionsPanel();
            this.myAperturePage = new ApertureDefinitionPanel();
            this.myStatusStrip = new System.Windows.Forms.StatusStrip();
            this.myStatusIcon = new System.Windows.Forms.ToolStripStatusLabel();
            this.myStatusLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.myAddBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myRemoveBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myMainPanel.SuspendLayout();
            this.myUserBtnPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTableView)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.myPreviewTabs.SuspendLayout();
            this.myListPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myApertureTable)).BeginInit();
            this.myTextPage.SuspendLayout();
            this.myMessagePage.SuspendLayout();
            this.myParameterTabs.SuspendLayout();
            this.myStatusStrip.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(670, 636);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Controls.Add(this.tableLayoutPanel2);
            this.myUserBtnPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myUserBtnPanel.Location = new System.Drawing.Point(670, 78);
            this.myUserBtnPanel.Size = new System.Drawing.Size(184, 558);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(854, 662);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 95F));
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myStatusStrip, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 95F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(670, 636);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(6, 6);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.myTableView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(658, 602);
            this.splitContainer1.SplitterDistance = 197;
            this.splitContainer1.TabIndex = 0;
            // 
            // myTableView
            // 
            this.myTableView.AllowUserToAddRows = false;
            this.myTableView.AllowUserToDeleteRows = false;
            this.myTableView.AllowUserToOrderColumns = true;
            this.myTableView.AllowUserToResizeRows = false;
            this.myTableView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.myTableView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.myTableView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myTableView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(19, 90, 153);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.myTableView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.myTableView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myTableView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.myOrderColumn,
            this.mySelectColumn,
            this.myFilePathColumn,
            this.myFileNameColumn,
            this.myFormatColumn,
            this.myAperturesListColumn,
            this.myLayerColumn,
            this.myFileLayerColumn,
            this.mySizeColumn,
            this.myEncodingColumn});
            this.myTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTableView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myTableView.GridColor = System.Drawing.Color.FromArgb(19, 90, 153);
            this.myTableView.Location = new System.Drawing.Point(0, 0);
            this.myTableView.MultiSelect = false;
            this.myTableView.Name = "myTableView";
            this.myTableView.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.myTableView.RowHeadersVisible = false;
            this.myTableView.RowHeadersWidth = 4;
            this.myTableView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myTableView.Size = new System.Drawing.Size(658, 197);
            this.myTableView.TabIndex = 3;
            // 
            // myOrderColumn
            // 
            this.myOrderColumn.HeaderText = "CL_ORDER";
            this.myOrderColumn.Name = "myOrderColumn";
            this.myOrderColumn.ReadOnly = true;
            this.myOrderColumn.Visible = false;
            // 
            // mySelectColumn
            // 
            this.mySelectColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.mySelectColumn.FillWeight = 5F;
            this.mySelectColumn.HeaderText = "CL_IMPORT";
            this.mySelectColumn.Name = "mySelectColumn";
            this.mySelectColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.mySelectColumn.Width = 60;
            // 
            // myFilePathColumn
            // 
            this.myFilePathColumn.HeaderText = "CL_FILE_PATH";
            this.myFilePathColumn.Name = "myFilePathColumn";
            this.myFilePathColumn.ReadOnly = true;
            this.myFilePathColumn.Visible = false;
            // 
            // myFileNameColumn
            // 
            this.myFileNameColumn.HeaderText = "CL_FILE_NAME";
            this.myFileNameColumn.Name = "myFileNameColumn";
            this.myFileNameColumn.ReadOnly = true;
            // 
            // myFormatColumn
            // 
            this.myFormatColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.myFormatColumn.HeaderText = "CL_FORMAT";
            this.myFormatColumn.Name = "myFormatColumn";
            this.myFormatColumn.Width = 87;
            // 
            // myAperturesListColumn
            // 
            this.myAperturesListColumn.DropDownWidth = 250;
            this.myAperturesListColumn.HeaderText = "CL_APERTURE_TOOL_LIST";
            this.myAperturesListColumn.Name = "myAperturesListColumn";
            // 
            // myLayerColumn
            // 
            this.myLayerColumn.DropDownWidth = 150;
            this.myLayerColumn.HeaderText = "CL_LAYER_TEMPLATE";
            this.myLayerColumn.Name = "myLayerColumn";
            // 
            // myFileLayerColumn
            // 
            this.myFileLayerColumn.HeaderText = "CL_LAYER_FFOM_FILE";
            this.myFileLayerColumn.Name = "myFileLayerColumn";
            this.myFileLayerColumn.ReadOnly = true;
            this.myFileLayerColumn.Visible = false;
            // 
            // mySizeColumn
            // 
            this.mySizeColumn.HeaderText = "CL_SIZE_FORMAT";
            this.mySizeColumn.Name = "mySizeColumn";
            this.mySizeColumn.ReadOnly = true;
            // 
            // myEncodingColumn
            // 
            this.myEncodingColumn.HeaderText = "CL_CODE_PAGE";
            this.myEncodingColumn.Name = "myEncodingColumn";
            this.myEncodingColumn.ReadOnly = true;
            this.myEncodingColumn.Visible = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.myPreviewTabs);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.myParameterTabs);
            this.splitContainer2.Size = new System.Drawing.Size(658, 401);
            this.splitContainer2.SplitterDistance = 346;
            this.splitContainer2.TabIndex = 0;
            // 
            // myPreviewTabs
            // 
            this.myPreviewTabs.BackColor = System.Drawing.SystemColors.Window;
            this.myPreviewTabs.Controls.Add(this.myViewPage);
            this.myPreviewTabs.Controls.Add(this.myListPage);
            this.myPreviewTabs.Controls.Add(this.myTextPage);
            this.myPreviewTabs.Controls.Add(this.myMessagePage);
            this.myPreviewTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPreviewTabs.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myPreviewTabs.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myPreviewTabs.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myPreviewTabs.Location = new System.Drawing.Point(0, 0);
            this.myPreviewTabs.Name = "myPreviewTabs";
            this.myPreviewTabs.SelectedIndex = 0;
            this.myPreviewTabs.Size = new System.Drawing.Size(346, 401);
            this.myPreviewTabs.TabControlBackColor = System.Drawing.SystemColors.Window;
            this.myPreviewTabs.TabIndex = 0;
            this.myPreviewTabs.SizeChanged += new System.EventHandler(this.onPreviewTabsSizeChanged);
            // 
            // myViewPage
            // 
            this.myViewPage.Location = new System.Drawing.Point(4, 25);
            this.myViewPage.Name = "myViewPage";
            this.myViewPage.Padding = new System.Windows.Forms.Padding(3);
            this.myViewPage.Size = new System.Drawing.Size(338, 372);
            this.myViewPage.TabIndex = 0;
            this.myViewPage.Text = "PG_2D_VIEW";
            this.myViewPage.UseVisualStyleBackColor = true;
            // 
            // myListPage
            // 
            this.myListPage.Controls.Add(this.myApertureTable);
            this.myListPage.Location = new System.Drawing.Point(4, 25);
            this.myListPage.Name = "myListPage";
            this.myListPage.Padding = new System.Windows.Forms.Padding(3);
            this.myListPage.Size = new System.Drawing.Size(321, 254);
            this.myListPage.TabIndex = 1;
            this.myListPage.Text = "PG_APERTURES_TOOLS";
            this.myListPage.UseVisualStyleBackColor = true;
            // 
            // myApertureTable
            // 
            this.myApertureTable.AllowUserToAddRows = false;
            this.myApertureTable.AllowUserToDeleteRows = false;
            this.myApertureTable.AllowUserToOrderColumns = true;
            this.myApertureTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.myApertureTable.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(19, 90, 153);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.myApertureTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.myApertureTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myApertureTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.myApertureTypeColumn,
            this.myApertureNameColumn,
            this.myApertureModeColumn,
            this.myApertureRotateColumn,
            this.myApertureDataColumn1,
            this.myApertureDataColumn2,
            this.myApertureDataColumn3,
            this.myApertureDataColumn4});
            this.myApertureTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myApertureTable.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myApertureTable.GridColor = System.Drawing.Color.FromArgb(19, 90, 153);
            this.myApertureTable.Location = new System.Drawing.Point(3, 3);
            this.myApertureTable.MultiSelect = false;
            this.myApertureTable.Name = "myApertureTable";
            this.myApertureTable.ReadOnly = true;
            this.myApertureTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.myApertureTable.RowHeadersVisible = false;
            this.myApertureTable.RowHeadersWidth = 4;
            this.myApertureTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myApertureTable.Size = new System.Drawing.Size(315, 248);
            this.myApertureTable.TabIndex = 1;
            // 
            // myApertureTypeColumn
            // 
            this.myApertureTypeColumn.HeaderText = "CL_IMAGE";
            this.myApertureTypeColumn.Name = "myApertureTypeColumn";
            this.myApertureTypeColumn.ReadOnly = true;
            // 
            // myApertureNameColumn
            // 
            this.myApertureNameColumn.HeaderText = "CL_NAME";
            this.myApertureNameColumn.Name = "myApertureNameColumn";
            this.myApertureNameColumn.ReadOnly = true;
            // 
            // myApertureModeColumn
            // 
            this.myApertureModeColumn.HeaderText = "CL_MODE";
            this.myApertureModeColumn.Name = "myApertureModeColumn";
            this.myApertureModeColumn.ReadOnly = true;
            // 
            // myApertureRotateColumn
            // 
            this.myApertureRotateColumn.HeaderText = "CL_ROTATION";
            this.myApertureRotateColumn.Name = "myApertureRotateColumn";
            this.myApertureRotateColumn.ReadOnly = true;
            // 
            // myApertureDataColumn1
            // 
            this.myApertureDataColumn1.HeaderText = "CL_A";
            this.myApertureDataColumn1.Name = "myApertureDataColumn1";
            this.myApertureDataColumn1.ReadOnly = true;
            // 
            // myApertureDataColumn2
            // 
            this.myApertureDataColumn2.HeaderText = "CL_B";
            this.myApertureDataColumn2.Name = "myApertureDataColumn2";
            this.myApertureDataColumn2.ReadOnly = true;
            // 
            // myApertureDataColumn3
            // 
            this.myApertureDataColumn3.HeaderText = "CL_C";
            this.myApertureDataColumn3.Name = "myApertureDataColumn3";
            this.myApertureDataColumn3.ReadOnly = true;
            // 
            // myApertureDataColumn4
            // 
            this.myApertureDataColumn4.HeaderText = "CL_D";
            this.myApertureDataColumn4.Name = "myApertureDataColumn4";
            this.myApertureDataColumn4.ReadOnly = true;
            // 
            // myTextPage
            // 
            this.myTextPage.Controls.Add(this.myTextBox);
            this.myTextPage.Location = new System.Drawing.Point(4, 25);
            this.myTextPage.Name = "myTextPage";
            this.myTextPage.Padding = new System.Windows.Forms.Padding(3);
            this.myTextPage.Size = new System.Drawing.Size(321, 254);
            this.myTextPage.TabIndex = 2;
            this.myTextPage.Text = "PG_TEXT_VIEW";
            this.myTextPage.UseVisualStyleBackColor = true;
            // 
            // myTextBox
            // 
            this.myTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.myTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.myTextBox.ForeColor = System.Drawing.Color.Black;
            this.myTextBox.Location = new System.Drawing.Point(3, 3);
            this.myTextBox.Name = "myTextBox";
            this.myTextBox.ReadOnly = true;
            this.myTextBox.Size = new System.Drawing.Size(315, 248);
            this.myTextBox.TabIndex = 2;
            this.myTextBox.Text = "";
            this.myTextBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myTextBox.WordWrap = false;
            // 
            // myMessagePage
            // 
            this.myMessagePage.Controls.Add(this.myMessageView);
            this.myMessagePage.Location = new System.Drawing.Point(4, 25);
            this.myMessagePage.Name = "myMessagePage";
            this.myMessagePage.Padding = new System.Windows.Forms.Padding(3);
            this.myMessagePage.Size = new System.Drawing.Size(321, 254);
            this.myMessagePage.TabIndex = 4;
            this.myMessagePage.Text = "PG_MESSAGE_VIEW";
            this.myMessagePage.UseVisualStyleBackColor = true;
            // 
            // myMessageView
            // 
            this.myMessageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMessageView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.myMessageView.Location = new System.Drawing.Point(3, 3);
            this.myMessageView.Name = "myMessageView";
            this.myMessageView.ShowGroups = false;
            this.myMessageView.Size = new System.Drawing.Size(315, 248);
            this.myMessageView.TabIndex = 4;
            this.myMessageView.UseCompatibleStateImageBehavior = false;
            this.myMessageView.View = System.Windows.Forms.View.Details;
            this.myMessageView.VirtualMode = true;
            // 
            // myParameterTabs
            // 
            this.myParameterTabs.BackColor = System.Drawing.SystemColors.Window;
            this.myParameterTabs.Controls.Add(this.myParametersPage);
            this.myParameterTabs.Controls.Add(this.myOptionsPage);
            this.myParameterTabs.Controls.Add(this.myAperturePage);
            this.myParameterTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myParameterTabs.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myParameterTabs.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myParameterTabs.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myParameterTabs.Location = new System.Drawing.Point(0, 0);
            this.myParameterTabs.Name = "myParameterTabs";
            this.myParameterTabs.SelectedIndex = 0;
            this.myParameterTabs.Size = new System.Drawing.Size(308, 401);
            this.myParameterTabs.TabControlBackColor = System.Drawing.SystemColors.Window;
            this.myParameterTabs.TabIndex = 0;
            // 
            // myParametersPage
            // 
            this.myParametersPage.Format = null;
            this.myParametersPage.Location = new System.Drawing.Point(4, 25);
            this.myParametersPage.Name = "myParametersPage";
            this.myParametersPage.Padding = new System.Windows.Forms.Padding(3);
            this.myParametersPage.Size = new System.Drawing.Size(300, 372);
            this.myParametersPage.TabIndex = 5;
            this.myParametersPage.Text = "PG_GENERAL";
            this.myParametersPage.UseVisualStyleBackColor = true;
            // 
            // myOptionsPage
            // 
            this.myOptionsPage.ApplyAllGerber = false;
            this.myOptionsPage.Location = new System.Drawing.Point(4, 25);
            this.myOptionsPage.Name = "myOptionsPage";
            this.myOptionsPage.Padding = new System.Windows.Forms.Padding(3);
            this.myOptionsPage.Parameters = new string[] {
        "resolution.useLayerName:false",
        "resolution.useLayerPolarity:false",
        "resolution.rotateSquare:false",
        "resolution.stepAndRepeatToFlash:false",
        "resolution.rotateAMOctagon:false",
        "resolution.defaultInterpolation:false"};
            this.myOptionsPage.Size = new System.Drawing.Size(198, 254);
            this.myOptionsPage.TabIndex = 6;
            this.myOptionsPage.Text = "PG_OPTIONS";
            this.myOptionsPage.UseVisualStyleBackColor = true;
            // 
            // myAperturePage
            // 
            this.myAperturePage.Location = new System.Drawing.Point(4, 25);
            this.myAperturePage.Name = "myAperturePage";
            this.myAperturePage.Padding = new System.Windows.Forms.Padding(3);
            this.myAperturePage.Size = new System.Drawing.Size(198, 254);
            this.myAperturePage.TabIndex = 7;
            this.myAperturePage.Text = "PG_ATTRIBUTES";
            this.myAperturePage.UseVisualStyleBackColor = true;
            // 
            // myStatusStrip
            // 
            this.myStatusStrip.BackColor = System.Drawing.Color.White;
            this.myStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myStatusIcon,
            this.myStatusLbl,
            this.myProgressBar});
            this.myStatusStrip.Location = new System.Drawing.Point(3, 611);
            this.myStatusStrip.Name = "myStatusStrip";
            this.myStatusStrip.Size = new System.Drawing.Size(664, 22);
            this.myStatusStrip.TabIndex = 4;
            this.myStatusStrip.Text = "statusStrip1";
            // 
            // myStatusIcon
            // 
            this.myStatusIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myStatusIcon.Margin = new System.Windows.Forms.Padding(2, 0, 3, 0);
            this.myStatusIcon.Name = "myStatusIcon";
            this.myStatusIcon.Size = new System.Drawing.Size(0, 0);
            // 
            // myStatusLbl
            // 
            this.myStatusLbl.Name = "myStatusLbl";
            this.myStatusLbl.Size = new System.Drawing.Size(62, 17);
            this.myStatusLbl.Spring = true;
            this.myStatusLbl.Text = "LBL_READY";
            this.myStatusLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myProgressBar
            // 
            this.myProgressBar.Name = "myProgressBar";
            this.myProgressBar.Size = new System.Drawing.Size(300, 16);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.myAddBtn, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.myRemoveBtn, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(184, 558);
            this.tableLayoutPanel2.TabIndex = 10;
            // 
            // myAddBtn
            // 
            this.myAddBtn.BackColor = System.Drawing.Color.Transparent;
            this.myAddBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myAddBtn.FillColor = System.Drawing.Color.White;
            this.myAddBtn.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myAddBtn.ForeColor = System.Drawing.Color.Black;
            this.myAddBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myAddBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myAddBtn.Location = new System.Drawing.Point(12, 5);
            this.myAddBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myAddBtn.Name = "myAddBtn";
            this.myAddBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myAddBtn.PrimaryButton = false;
            this.myAddBtn.Size = new System.Drawing.Size(160, 29);
            this.myAddBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Standard;
            this.myAddBtn.TabIndex = 2;
            this.myAddBtn.Text = "BTN_ADD_FILE";
            this.myAddBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myAddBtn.UseVisualStyleBackColor = false;
            this.myAddBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myAddBtn.Click += new System.EventHandler(this.onAddFileClicked);
            // 
            // myRemoveBtn
            // 
            this.myRemoveBtn.BackColor = System.Drawing.Color.Transparent;
            this.myRemoveBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myRemoveBtn.FillColor = System.Drawing.Color.White;
            this.myRemoveBtn.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myRemoveBtn.ForeColor = System.Drawing.Color.Black;
            this.myRemoveBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myRemoveBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myRemoveBtn.Location = new System.Drawing.Point(12, 44);
            this.myRemoveBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myRemoveBtn.Name = "myRemoveBtn";
            this.myRemoveBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myRemoveBtn.PrimaryButton = false;
            this.myRemoveBtn.Size = new System.Drawing.Size(160, 29);
            this.myRemoveBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Standard;
            this.myRemoveBtn.TabIndex = 2;
            this.myRemoveBtn.Text = "BTN_REMOVE_FILE";
            this.myRemoveBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myRemoveBtn.UseVisualStyleBackColor = false;
            this.myRemoveBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myRemoveBtn.Click += new System.EventHandler(this.onRemoveFileClicked);
            // 
            // FormImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 672);
            this.Name = "FormImport";
            this.ShowDialogButtons = "OK;Cancel;";
            this.Text = "FRM_FORM_IMPORT";
            this.myMainPanel.ResumeLayout(false);
            this.myUserBtnPanel.ResumeLayout(false);
            this.myUserBtnPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myTableView)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.myPreviewTabs.ResumeLayout(false);
            this.myListPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myApertureTable)).EndInit();
            this.myTextPage.ResumeLayout(false);
            this.myMessagePage.ResumeLayout(false);
            this.myParameterTabs.ResumeLayout(false);
            this.myStatusStrip.ResumeLayout(false);
            this.myStatusStrip.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myAddBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myRemoveBtn;
        private System.Windows.Forms.StatusStrip myStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel myStatusLbl;
        private System.Windows.Forms.ToolStripProgressBar myProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel myStatusIcon;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridView myTableView;
        private GALDELIO.Core.UI.Common.ControlMessageView myMessageView;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private GALDELIO.Core.UI.Common.CoreResources.Forms.FormTabControl myParameterTabs;
        private GALDELIO.Core.UI.Common.CoreResources.Forms.FormTabControl myPreviewTabs;
        private System.Windows.Forms.TabPage myViewPage;
        private System.Windows.Forms.TabPage myTextPage;
        private System.Windows.Forms.TabPage myListPage;
        private System.Windows.Forms.TabPage myMessagePage;
        private System.Windows.Forms.DataGridViewTextBoxColumn myOrderColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mySelectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn myFilePathColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn myFileNameColumn;
        private DataGridViewComboBoxColumnEditable myLayerColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn myFileLayerColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mySizeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn myEncodingColumn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridView myApertureTable;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRichTextBox myTextBox;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn myFormatColumn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn myAperturesListColumn;
        private System.Windows.Forms.DataGridViewImageColumn myApertureTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn myApertureNameColumn;
        private System.Windows.Forms.DataGridViewImageColumn myApertureModeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn myApertureRotateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn myApertureDataColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn myApertureDataColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn myApertureDataColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn myApertureDataColumn4;
        private ImportParametersPanel myParametersPage;
        private ImportOptionsPanel myOptionsPage;
        private ApertureDefinitionPanel myAperturePage;
    }
}
