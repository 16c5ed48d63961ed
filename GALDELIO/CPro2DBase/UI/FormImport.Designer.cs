using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.CPro2DBase.UI
{
	public partial class FormImport
		: OperationView
	{
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle fileGridStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle apertureGridStyle = new System.Windows.Forms.DataGridViewCellStyle();

			this.myApertureTable = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridView();
			this.myApertureTypeColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewImageColumn();
			this.myApertureNameColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myApertureModeColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewImageColumn();
			this.myApertureRotateColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myApertureDataColumn1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myApertureDataColumn2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myApertureDataColumn3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myApertureDataColumn4 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.myStatusStrip = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProStatusStrip();
			this.myStatusIcon = new System.Windows.Forms.ToolStripStatusLabel();
			this.myStatusLbl = new System.Windows.Forms.ToolStripStatusLabel();
			this.myProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.myTableView = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridView();
			this.mySelectColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewCheckBoxColumn();
			this.myOrderColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myFilePathColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myFileNameColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myFormatColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn();
			this.myAperturesListColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn();
			this.myLayerColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewComboBoxColumn();
			this.myFileLayerColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewCheckBoxColumn();
			this.mySizeColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myEncodingColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myPreprocessedColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.myImportedColumn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProDataGridViewTextBoxColumn();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.myPreviewTabs = new GALDELIO.Core.UI.Common.CoreResources.Forms.FormTabControl();
			this.myListPage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
			this.myAperturePage = new ApertureDefinitionPanel();
			this.myTextPage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
			this.myTextBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRichTextBox();
			this.myMessagePage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
			this.myMessageView = new GALDELIO.Core.UI.Common.ControlMessageView();
			this.myViewPage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
			this.myParameterTabs = new GALDELIO.Core.UI.Common.CoreResources.Forms.FormTabControl();
			this.myParametersPage = new ImportParametersPanel();
			this.myOptionsPage = new ImportOptionsPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.myAddBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myRemoveBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myRunATEBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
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
			// gridApertures
			// 
			this.myApertureTable.AllowUserToAddRows = false;
			this.myApertureTable.AllowUserToDeleteRows = false;
			this.myApertureTable.AllowUserToOrderColumns = true;
			this.myApertureTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.myApertureTable.BackgroundColor = System.Drawing.Color.White;
			apertureGridStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			apertureGridStyle.BackColor = System.Drawing.SystemColors.Control;
			apertureGridStyle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			apertureGridStyle.ForeColor = System.Drawing.Color.FromArgb(19, 90, 153);
			apertureGridStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			apertureGridStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			apertureGridStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.myApertureTable.ColumnHeadersDefaultCellStyle = apertureGridStyle;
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
			this.myApertureTable.ForeColor = System.Drawing.Color.FromArgb(19, 90, 153);
			this.myApertureTable.Location = new System.Drawing.Point(3, 3);
			this.myApertureTable.MultiSelect = false;
			this.myApertureTable.Name = "gridApertures";
			this.myApertureTable.ReadOnly = true;
			this.myApertureTable.RowHeadersDefaultCellStyle = apertureGridStyle;
			this.myApertureTable.RowHeadersVisible = false;
			this.myApertureTable.RowHeadersWidth = 4;
			this.myApertureTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.myApertureTable.Size = new System.Drawing.Size(811, 122);
			this.myApertureTable.TabIndex = 1;
			// 
			// myApertureTypeColumn
			// 
			this.myApertureTypeColumn.HeaderText = @"Icon";
			this.myApertureTypeColumn.Name = "myApertureTypeColumn";
			this.myApertureTypeColumn.ReadOnly = true;
			// 
			// myApertureNameColumn
			// 
			this.myApertureNameColumn.HeaderText = @"Name";
			this.myApertureNameColumn.Name = "myApertureNameColumn";
			this.myApertureNameColumn.ReadOnly = true;
			// 
			// myApertureModeColumn
			// 
			this.myApertureModeColumn.HeaderText = @"Pen";
			this.myApertureModeColumn.Name = "myApertureModeColumn";
			this.myApertureModeColumn.ReadOnly = true;
			// 
			// myApertureRotateColumn
			// 
			this.myApertureRotateColumn.HeaderText = @"Rotation";
			this.myApertureRotateColumn.Name = "myApertureRotateColumn";
			this.myApertureRotateColumn.ReadOnly = true;
			// 
			// myApertureDataColumn1
			// 
			this.myApertureDataColumn1.HeaderText = @"Parameter 1";
			this.myApertureDataColumn1.Name = "myApertureDataColumn1";
			this.myApertureDataColumn1.ReadOnly = true;
			// 
			// myApertureDataColumn2
			// 
			this.myApertureDataColumn2.HeaderText = @"Parameter 2";
			this.myApertureDataColumn2.Name = "myApertureDataColumn2";
			this.myApertureDataColumn2.ReadOnly = true;
			// 
			// myApertureDataColumn3
			// 
			this.myApertureDataColumn3.HeaderText = @"Parameter 3";
			this.myApertureDataColumn3.Name = "myApertureDataColumn3";
			this.myApertureDataColumn3.ReadOnly = true;
			// 
			// myApertureDataColumn4
			// 
			this.myApertureDataColumn4.HeaderText = @"Parameter 4";
			this.myApertureDataColumn4.Name = "myApertureDataColumn4";
			this.myApertureDataColumn4.ReadOnly = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.myStatusStrip, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(760, 617);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// myStatusStrip
			// 
			this.myStatusStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.myStatusStrip.BackColor = System.Drawing.SystemColors.Control;
			this.myStatusStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.myStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.myStatusIcon,
			this.myStatusLbl,
			this.myProgressBar});
			this.myStatusStrip.Location = new System.Drawing.Point(3, 592);
			this.myStatusStrip.Name = "myStatusStrip";
			this.myStatusStrip.Size = new System.Drawing.Size(754, 22);
			this.myStatusStrip.SizingGrip = false;
			this.myStatusStrip.TabIndex = 4;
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
			this.myStatusLbl.Size = new System.Drawing.Size(80, 17);
			this.myStatusLbl.AutoToolTip = true;
			this.myStatusLbl.Text = "";
			this.myStatusLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// myProgressBar
			// 
			this.myProgressBar.Name = "myProgressBar";
			this.myProgressBar.Size = new System.Drawing.Size(300, 16);
			// 
			// gridFiles
			// 
			this.myTableView.AllowUserToAddRows = false;
			this.myTableView.AllowUserToDeleteRows = false;
			this.myTableView.AllowUserToOrderColumns = true;
			this.myTableView.AllowUserToResizeRows = false;
			this.myTableView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.myTableView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
			this.myTableView.BackgroundColor = System.Drawing.Color.White;
			this.myTableView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			fileGridStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			fileGridStyle.BackColor = System.Drawing.SystemColors.Control;
			fileGridStyle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			fileGridStyle.ForeColor = System.Drawing.Color.FromArgb(19, 90, 153);
			fileGridStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			fileGridStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			fileGridStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.myTableView.ColumnHeadersDefaultCellStyle = fileGridStyle;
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
			this.myEncodingColumn,
			this.myPreprocessedColumn,
			this.myImportedColumn});
			this.myTableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myTableView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myTableView.ForeColor = System.Drawing.Color.FromArgb(19, 90, 153);
			this.myTableView.Location = new System.Drawing.Point(0, 0);
			this.myTableView.MultiSelect = false;
			this.myTableView.Name = "gridFiles";
			this.myTableView.RowHeadersDefaultCellStyle = fileGridStyle;
			this.myTableView.RowHeadersVisible = false;
			this.myTableView.RowHeadersWidth = 4;
			this.myTableView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.myTableView.Size = new System.Drawing.Size(748, 185);
			this.myTableView.TabIndex = 3;
			// 
			// selectColumn
			// 
			this.mySelectColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.mySelectColumn.FillWeight = 5F;
			this.mySelectColumn.HeaderText = @"";
			this.mySelectColumn.Name = "mySelectColumn";
			this.mySelectColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.mySelectColumn.Width = 60;
			// 
			// orderColumn
			// 
			this.myOrderColumn.HeaderText = @"Order";
			this.myOrderColumn.Name = "myOrderColumn";
			this.myOrderColumn.ReadOnly = true;
			this.myOrderColumn.Visible = false;
			// 
			// filePathColumn
			// 
			this.myFilePathColumn.HeaderText = @"Path";
			this.myFilePathColumn.Name = "myFilePathColumn";
			this.myFilePathColumn.ReadOnly = true;
			this.myFilePathColumn.Visible = false;
			// 
			// fileNameColumn
			// 
			this.myFileNameColumn.HeaderText = @"Name";
			this.myFileNameColumn.Name = "myFileNameColumn";
			this.myFileNameColumn.ReadOnly = true;
			// 
			// formatColumn
			// 
			this.myFormatColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.myFormatColumn.HeaderText = @"Format";
			this.myFormatColumn.Name = "myFormatColumn";
			this.myFormatColumn.Width = 107;
			// 
			// columnApertures
			// 
			this.myAperturesListColumn.DropDownWidth = 250;
			this.myAperturesListColumn.HeaderText = @"Apertures";
			this.myAperturesListColumn.Name = "myAperturesListColumn";
			// 
			// columnLayer
			// 
			this.myLayerColumn.DropDownWidth = 150;
			this.myLayerColumn.HeaderText = @"Layer";
			this.myLayerColumn.Name = "myLayerColumn";
			// 
			// columnLayerFile
			// 
			this.myFileLayerColumn.HeaderText = @"Layer on File";
			this.myFileLayerColumn.Name = "myFileLayerColumn";
			this.myFileLayerColumn.ReadOnly = true;
			this.myFileLayerColumn.Visible = false;
			// 
			// sizeColumn
			// 
			this.mySizeColumn.HeaderText = @"Size";
			this.mySizeColumn.Name = "mySizeColumn";
			this.mySizeColumn.ReadOnly = true;
			// 
			// encodingColumn
			// 
			this.myEncodingColumn.HeaderText = @"Encoding";
			this.myEncodingColumn.Name = "myEncodingColumn";
			this.myEncodingColumn.ReadOnly = true;
			this.myEncodingColumn.Visible = false;
			// 
			// preprocessedColumn
			// 
			this.myPreprocessedColumn.HeaderText = @"Preprocessed";
			this.myPreprocessedColumn.Name = "myPreprocessedColumn";
			this.myPreprocessedColumn.ReadOnly = true;
			this.myPreprocessedColumn.Visible = false;
			// 
			// importedColumn
			// 
			this.myImportedColumn.HeaderText = @"Imported";
			this.myImportedColumn.Name = "myImportedColumn";
			this.myImportedColumn.ReadOnly = true;
			this.myImportedColumn.Visible = false;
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
			this.splitContainer1.Size = new System.Drawing.Size(748, 583);
			this.splitContainer1.SplitterDistance = 185;
			this.splitContainer1.TabIndex = 0;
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
			this.splitContainer2.Size = new System.Drawing.Size(748, 394);
			this.splitContainer2.SplitterDistance = 481;
			this.splitContainer2.TabIndex = 0;
			// 
			// myPreviewTabs
			// 
			this.myPreviewTabs.BackColor = System.Drawing.Color.White;
			this.myPreviewTabs.Controls.Add(this.myViewPage);
			this.myPreviewTabs.Controls.Add(this.myListPage);
			this.myPreviewTabs.Controls.Add(this.myTextPage);
			this.myPreviewTabs.Controls.Add(this.myMessagePage);
			this.myPreviewTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myPreviewTabs.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myPreviewTabs.Location = new System.Drawing.Point(0, 0);
			this.myPreviewTabs.Name = "myPreviewTabs";
			this.myPreviewTabs.SelectedIndex = 0;
			this.myPreviewTabs.Size = new System.Drawing.Size(481, 394);
			this.myPreviewTabs.TabIndex = 0;
			this.myPreviewTabs.SizeChanged += new System.EventHandler(this.onPreviewTabsSizeChanged);
			// 
			// myPageView
			// 
			this.myViewPage.Location = new System.Drawing.Point(4, 25);
			this.myViewPage.Name = "myPageView";
			this.myViewPage.Padding = new System.Windows.Forms.Padding(3);
			this.myViewPage.Size = new System.Drawing.Size(473, 365);
			this.myViewPage.TabIndex = 0;
			this.myViewPage.Text = @"View";
			this.myViewPage.UseVisualStyleBackColor = true;
			// 
			// myPageList
			// 
			this.myListPage.Controls.Add(this.myApertureTable);
			this.myListPage.Location = new System.Drawing.Point(4, 25);
			this.myListPage.Name = "myPageList";
			this.myListPage.Padding = new System.Windows.Forms.Padding(3);
			this.myListPage.Size = new System.Drawing.Size(817, 128);
			this.myListPage.TabIndex = 1;
			this.myListPage.Text = @"Apertures";
			this.myListPage.UseVisualStyleBackColor = true;
			// 
			// myPageText
			// 
			this.myTextPage.Controls.Add(this.myTextBox);
			this.myTextPage.Location = new System.Drawing.Point(4, 25);
			this.myTextPage.Name = "myPageText";
			this.myTextPage.Padding = new System.Windows.Forms.Padding(3);
			this.myTextPage.Size = new System.Drawing.Size(817, 128);
			this.myTextPage.TabIndex = 2;
			this.myTextPage.Text = @"Text";
			this.myTextPage.UseVisualStyleBackColor = true;
			// 
			// myTbxText
			// 
			this.myTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.myTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myTextBox.Font = new System.Drawing.Font("Tahoma", 9F);
			this.myTextBox.ForeColor = System.Drawing.Color.Black;
			this.myTextBox.Location = new System.Drawing.Point(3, 3);
			this.myTextBox.Name = "myTbxText";
			this.myTextBox.ReadOnly = true;
			this.myTextBox.Size = new System.Drawing.Size(811, 122);
			this.myTextBox.TabIndex = 2;
			this.myTextBox.Text = "";
			this.myTextBox.TheStyle = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.CurrentTheme;
			this.myTextBox.WordWrap = false;
			// 
			// myPageMessages
			//
			this.myMessagePage.Controls.Add( this.myMessageView );
			this.myMessagePage.Location = new System.Drawing.Point(4, 25);
			this.myMessagePage.Name = "myPageMessages";
			this.myMessagePage.Padding = new System.Windows.Forms.Padding(3);
			this.myMessagePage.Size = new System.Drawing.Size(817, 128);
			this.myMessagePage.TabIndex = 4;
			this.myMessagePage.Text = @"Messages";
			this.myMessagePage.UseVisualStyleBackColor = true;
			// 
			// myListMessages
			// 
			this.myMessageView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myMessageView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.myMessageView.Location = new System.Drawing.Point(3, 3);
			this.myMessageView.Name = "myListMessages";
			this.myMessageView.Size = new System.Drawing.Size(811, 122);
			this.myMessageView.TabIndex = 4;
			this.myMessageView.UseCompatibleStateImageBehavior = false;
			this.myMessageView.View = System.Windows.Forms.View.Details;
			// 
			// myParameterTabs
			// 
			this.myParameterTabs.BackColor = System.Drawing.Color.White;
			this.myParameterTabs.Controls.Add(this.myParametersPage);
			this.myParameterTabs.Controls.Add(this.myOptionsPage);
			this.myParameterTabs.Controls.Add(this.myAperturePage);
			this.myParameterTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myParameterTabs.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.myParameterTabs.Location = new System.Drawing.Point(0, 0);
			this.myParameterTabs.MinimumSize = new System.Drawing.Size(150, 350);
			this.myParameterTabs.Name = "myParameterTabs";
			this.myParameterTabs.SelectedIndex = 0;
			this.myParameterTabs.Size = new System.Drawing.Size(263, 394);
			this.myParameterTabs.TabIndex = 0;
			// 
			// myPageAccess
			// 
			this.myParametersPage.Location = new System.Drawing.Point(4, 25);
			this.myParametersPage.Name = "myPageAccess";
			this.myParametersPage.Padding = new System.Windows.Forms.Padding(3);
			this.myParametersPage.Size = new System.Drawing.Size(255, 365);
			this.myParametersPage.TabIndex = 5;
			this.myParametersPage.Text = @"Parameters";
			this.myParametersPage.UseVisualStyleBackColor = true;
			// 
			// myPageOptions
			// 
			this.myOptionsPage.Location = new System.Drawing.Point(4, 25);
			this.myOptionsPage.Name = "myPageOptions";
			this.myOptionsPage.Padding = new System.Windows.Forms.Padding(3);
			this.myOptionsPage.DataSources = new string[] {
			    @"Unknown Apertures",
			    @"Unsupported Apertures",
			    @"Unsupported Aperture Types",
			    @"Duplicate Apertures",
			    @"Mouse Bites",
			    @"Union of Traces"};
			this.myOptionsPage.Size = new System.Drawing.Size(255, 321);
			this.myOptionsPage.TabIndex = 6;
			this.myOptionsPage.Text = @"Options";
			this.myOptionsPage.UseVisualStyleBackColor = true;
			// 
			// myPageAperture
			// 
			this.myAperturePage.Location = new System.Drawing.Point(4, 25);
			this.myAperturePage.Name = "myPageAperture";
			this.myAperturePage.Padding = new System.Windows.Forms.Padding(3);
			this.myAperturePage.Size = new System.Drawing.Size(255, 321);
			this.myAperturePage.TabIndex = 7;
			this.myAperturePage.Text = @"Apertures";
			this.myAperturePage.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.myAddBtn, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.myRemoveBtn, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.myRunATEBtn, 2, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(368, 39);
			this.tableLayoutPanel2.TabIndex = 10;
			// 
			// myAddBtn
			// 
			this.myAddBtn.DesignStyleWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.ControlExtended;
			this.myAddBtn.Font = new System.Drawing.Font("Tahoma", 9F);
			this.myAddBtn.ForeColor = System.Drawing.Color.Black;
			this.myAddBtn.Location = new System.Drawing.Point(12, 5);
			this.myAddBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
			this.myAddBtn.Name = "myAddBtn";
			this.myAddBtn.Padding = new System.Windows.Forms.Padding(1);
			this.myAddBtn.RestoreEnabledState = true;
			this.myAddBtn.Size = new System.Drawing.Size(160, 29);
			this.myAddBtn.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.CurrentTheme;
			this.myAddBtn.TabIndex = 2;
			this.myAddBtn.Text = @"-> Add File...";
			this.myAddBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myAddBtn.Click += new System.EventHandler(this.onAddFileClicked);
			// 
			// removeBtn
			// 
			this.myRemoveBtn.DesignStyleWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.ControlExtended;
			this.myRemoveBtn.Font = new System.Drawing.Font("Tahoma", 9F);
			this.myRemoveBtn.ForeColor = System.Drawing.Color.Black;
			this.myRemoveBtn.Location = new System.Drawing.Point(196, 5);
			this.myRemoveBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
			this.myRemoveBtn.Name = "removeBtn";
			this.myRemoveBtn.Padding = new System.Windows.Forms.Padding(1);
			this.myRemoveBtn.RestoreEnabledState = true;
			this.myRemoveBtn.Size = new System.Drawing.Size(160, 29);
			this.myRemoveBtn.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.CurrentTheme;
			this.myRemoveBtn.TabIndex = 2;
			this.myRemoveBtn.Text = @"<- Remove File";
			this.myRemoveBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myRemoveBtn.Click += new System.EventHandler(this.onRemoveFileClicked);
			// 
			// runVxATEBtn
			// 
			this.myRunATEBtn.DesignStyleWidth = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.ControlExtended;
			this.myRunATEBtn.Font = new System.Drawing.Font("Tahoma", 9F);
			this.myRunATEBtn.ForeColor = System.Drawing.Color.Black;
			this.myRunATEBtn.Location = new System.Drawing.Point(12, 5);
			this.myRunATEBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
			this.myRunATEBtn.Name = "myRunVxATEBtn";
			this.myRunATEBtn.Padding = new System.Windows.Forms.Padding(1);
			this.myRunATEBtn.RestoreEnabledState = true;
			this.myRunATEBtn.Size = new System.Drawing.Size(160, 29);
			this.myRunATEBtn.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.CurrentTheme;
			this.myRunATEBtn.TabIndex = 2;
			this.myRunATEBtn.Text = @"V1 ATE...";
			this.myRunATEBtn.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myRunATEBtn.Click += new System.EventHandler(onRunATEClicked);
			// 
			// FormImport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(771, 692);
			this.Name = "FormImport";
			this.ShowDialogButtons = "OK;Cancel;";
			this.myBaseSettingsName = @"GALDELIO.CProApp.Import";
			this.myBaseMainPanel.Size = new System.Drawing.Size(765, 682);
			// 
			// myMainPanel
			// 
			this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
			this.myMainPanel.Size = new System.Drawing.Size(760, 617);
			// 
			// myUserBtnPanel
			// 
			this.myUserBtnPanel.Controls.Add(this.tableLayoutPanel2);
			this.myUserBtnPanel.Location = new System.Drawing.Point(0, 617);
			this.myUserBtnPanel.Size = new System.Drawing.Size(368, 39);
			this.myMainPanel.ResumeLayout(false);
			this.myMainPanel.PerformLayout();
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
			this.PerformLayout();

		}

	}
}
