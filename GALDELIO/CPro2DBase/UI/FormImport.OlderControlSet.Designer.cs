using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    partial class FormImport
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Designer support - do not modify the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormImport));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            m_ImportParameters = new ImportParametersPanel();
            m_tableLayoutPanel = new TableLayoutPanel();
            m_splitContainer = new SplitContainer();
            m_dataGridView = new DataGridView();
            dataGridViewTextIDColumn = new CProDataGridViewTextBoxColumn();
            dataGridViewTextNameColumn = new CProDataGridViewTextBoxColumn();
            dataGridViewTextDescriptionColumn = new CProDataGridViewTextBoxColumn();
            dataGridViewCheckBoxColumn = new CProDataGridViewCheckBoxColumn();
            dataGridViewImportButtonColumn = new DataGridViewButtonColumn();
            dataGridViewColumnLayerAssignment = new CProDataGridViewComboBoxColumn();
            dataGridViewColumnReferencePoint = new CProDataGridViewComboBoxColumn();
            dataGridViewTextAdditionColumn = new DataGridViewTextBoxColumn();
            dataGridViewImageColumn = new CProDataGridViewImageColumn();
            m_pageControl = new FormTabControl();
            m_effectPage = new CProTabPage();
            m_messageTextBox = new CProRichTextBox();
            m_optionsPanel = new ImportOptionsPanel();
            m_statusStrip = new CProStatusStrip();
            m_toolStripLabelFormatName = new ToolStripStatusLabel();
            m_toolStripViaImportButton = new ToolStripButton();
            m_toolStripEditButton = new ToolStripButton();
            m_toolStripDeleteButton = new ToolStripButton();
            m_toolStripAllImportButton = new ToolStripButton();
            m_tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)m_splitContainer).BeginInit();
            m_splitContainer.Panel1.SuspendLayout();
            m_splitContainer.Panel2.SuspendLayout();
            m_splitContainer.SuspendLayout();
            ((ISupportInitialize)m_dataGridView).BeginInit();
            m_pageControl.SuspendLayout();
            m_effectPage.SuspendLayout();
            m_statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // m_ImportParameters
            // 
            this.m_ImportParameters.Format = null;
            // 
            // m_tableLayoutPanel
            // 
            m_tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            m_tableLayoutPanel.ColumnCount = 1;
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tableLayoutPanel.Controls.Add(m_splitContainer, 0, 0);
            m_tableLayoutPanel.Controls.Add(m_statusStrip, 0, 1);
            m_tableLayoutPanel.Dock = DockStyle.Fill;
            m_tableLayoutPanel.Margin = new Padding(0);
            m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            m_tableLayoutPanel.RowCount = 2;
            m_tableLayoutPanel.RowStyles.Add(new RowStyle());
            m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            m_tableLayoutPanel.Size = new System.Drawing.Size(568, 744);
            m_tableLayoutPanel.TabIndex = 5;
            // 
            // m_splitContainer
            // 
            m_splitContainer.Dock = DockStyle.Fill;
            m_splitContainer.FixedPanel = FixedPanel.Panel2;
            m_splitContainer.Orientation = Orientation.Horizontal;
            m_splitContainer.Padding = new Padding(10);
            m_splitContainer.SplitterDistance = 620;
            m_splitContainer.TabIndex = 7;
            // 
            // m_splitContainer.Panel1
            // 
            m_splitContainer.Panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_splitContainer.Panel1.Controls.Add(m_dataGridView);
            // 
            // m_splitContainer.Panel2
            // 
            m_splitContainer.Panel2.Controls.Add(m_pageControl);
            // 
            // m_dataGridView
            // 
            m_dataGridView.AllowUserToAddRows = false;
            m_dataGridView.AllowUserToDeleteRows = false;
            m_dataGridView.AllowUserToOrderColumns = true;
            m_dataGridView.AllowUserToResizeRows = false;
            m_dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            m_dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            m_dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = Color.FromArgb(64, 64, 64);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            m_dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            m_dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dataGridView.Columns.AddRange(new DataGridViewColumn[] { dataGridViewTextIDColumn, dataGridViewTextNameColumn, dataGridViewTextDescriptionColumn, dataGridViewCheckBoxColumn, dataGridViewImportButtonColumn, dataGridViewColumnLayerAssignment, dataGridViewColumnReferencePoint, dataGridViewTextAdditionColumn, dataGridViewImageColumn });
            m_dataGridView.Dock = DockStyle.Fill;
            m_dataGridView.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_dataGridView.GridColor = System.Drawing.SystemColors.AppWorkspace;
            m_dataGridView.MultiSelect = false;
            m_dataGridView.Name = "m_dataGridView";
            m_dataGridView.ReadOnly = true;
            m_dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            m_dataGridView.RowHeadersVisible = false;
            m_dataGridView.RowHeadersWidth = 27;
            m_dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_dataGridView.Size = new System.Drawing.Size(568, 620);
            m_dataGridView.TabIndex = 0;
            // 
            // dataGridViewTextIDColumn
            // 
            dataGridViewTextIDColumn.LocKey = "KID_FORM_IMPORT_COLUMN_NR";
            dataGridViewTextIDColumn.Name = "dataGridViewTextIDColumn";
            dataGridViewTextIDColumn.ReadOnly = true;
            dataGridViewTextIDColumn.Visible = false;
            dataGridViewTextIDColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewTextIDColumn.FillWeight = 90F;
            dataGridViewTextIDColumn.Resizable = DataGridViewTriState.True;
            dataGridViewTextIDColumn.Width = 50;
            // 
            // dataGridViewTextNameColumn
            // 
            dataGridViewTextNameColumn.LocKey = "KID_FORM_IMPORT_COLUMN_NAME";
            dataGridViewTextNameColumn.Name = "dataGridViewTextNameColumn";
            dataGridViewTextNameColumn.ReadOnly = true;
            // 
            // dataGridViewTextDescriptionColumn
            // 
            dataGridViewTextDescriptionColumn.LocKey = "KID_FORM_IMPORT_COLUMN_DESCRIPTION";
            dataGridViewTextDescriptionColumn.Name = "dataGridViewTextDescriptionColumn";
            dataGridViewTextDescriptionColumn.ReadOnly = true;
            dataGridViewTextDescriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewTextDescriptionColumn.FillWeight = 120F;
            dataGridViewTextDescriptionColumn.Resizable = DataGridViewTriState.True;
            dataGridViewTextDescriptionColumn.Width = 150;
            // 
            // dataGridViewCheckBoxColumn
            // 
            dataGridViewCheckBoxColumn.LocKey = "KID_FORM_IMPORT_COLUMN_IMPORT";
            dataGridViewCheckBoxColumn.Name = "dataGridViewCheckBoxColumn";
            dataGridViewCheckBoxColumn.ReadOnly = true;
            dataGridViewCheckBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCheckBoxColumn.FillWeight = 40F;
            dataGridViewCheckBoxColumn.Resizable = DataGridViewTriState.False;
            dataGridViewCheckBoxColumn.Width = 40;
            // 
            // dataGridViewImportButtonColumn
            // 
            dataGridViewImportButtonColumn.Name = "dataGridViewImportButtonColumn";
            dataGridViewImportButtonColumn.Visible = false;
            // 
            // dataGridViewColumnLayerAssignment
            // 
            dataGridViewColumnLayerAssignment.DropDownWidth = 140;
            dataGridViewColumnLayerAssignment.LocKey = "KID_FORM_IMPORT_COLUMN_LAYER_ASSIGNMENT";
            dataGridViewColumnLayerAssignment.Name = "dataGridViewColumnLayerAssignment";
            dataGridViewColumnLayerAssignment.ReadOnly = true;
            dataGridViewColumnLayerAssignment.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewColumnLayerAssignment.FillWeight = 120F;
            dataGridViewColumnLayerAssignment.Resizable = DataGridViewTriState.True;
            dataGridViewColumnLayerAssignment.Width = 150;
            // 
            // dataGridViewColumnReferencePoint
            // 
            dataGridViewColumnReferencePoint.DropDownWidth = 500;
            dataGridViewColumnReferencePoint.LocKey = "KID_FORM_IMPORT_COLUMN_REFERENCE_POINT";
            dataGridViewColumnReferencePoint.Name = "dataGridViewColumnReferencePoint";
            dataGridViewColumnReferencePoint.ReadOnly = true;
            // 
            // dataGridViewTextAdditionColumn
            // 
            dataGridViewTextAdditionColumn.HeaderText = "";
            dataGridViewTextAdditionColumn.Name = "dataGridViewTextAdditionColumn";
            dataGridViewTextAdditionColumn.ReadOnly = true;
            dataGridViewTextAdditionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewTextAdditionColumn.Width = 117;
            // 
            // dataGridViewImageColumn
            // 
            dataGridViewImageColumn.Image = null;
            dataGridViewImageColumn.LocKey = "KID_FORM_IMPORT_COLUMN_LOCK";
            dataGridViewImageColumn.Name = "dataGridViewImageColumn";
            dataGridViewImageColumn.ReadOnly = true;
            dataGridViewImageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewImageColumn.FillWeight = 30F;
            dataGridViewImageColumn.Resizable = DataGridViewTriState.False;
            dataGridViewImageColumn.Width = 30;
            // 
            // m_pageControl
            // 
            m_pageControl.Controls.Add(m_effectPage);
            m_pageControl.Dock = DockStyle.Fill;
            m_pageControl.GradientBottom = Color.FromArgb(204, 217, 230);
            m_pageControl.GradientTop = Color.WhiteSmoke;
            m_pageControl.Padding = new Point(10, 5);
            m_pageControl.SelectedIndex = 0;
            m_pageControl.Margin = new Padding(3);
            m_pageControl.Name = "m_pageControl";
            m_pageControl.Selectable = true;
            m_pageControl.Size = new System.Drawing.Size(548, 94);
            m_pageControl.TabControlBackColor = Color.LightSteelBlue;
            m_pageControl.TabIndex = 0;
            // 
            // m_effectPage
            // 
            m_effectPage.AutoScroll = true;
            m_effectPage.Controls.Add(m_messageTextBox);
            m_effectPage.Controls.Add(m_optionsPanel);
            m_effectPage.BackColor = System.Drawing.Color.Transparent;
            m_effectPage.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_effectPage.ForeColor = System.Drawing.Color.Black;
            m_effectPage.LocKey = "KID_FORM_IMPORT_USERINFO_PAGE";
            m_effectPage.Location = new System.Drawing.Point(4, 29);
            m_effectPage.IsLocalizable = true;
            m_effectPage.Name = "m_effectPage";
            m_effectPage.Size = new System.Drawing.Size(540, 61);
            m_effectPage.TabIndex = 0;
            m_effectPage.UseVisualStyleBackColor = false;
            m_effectPage.SizeChanged += m_effectPage_SizeChanged;
            // 
            // m_messageTextBox
            // 
            m_messageTextBox.LocKey = "KUNOWN_IMPORT_FORMAT";
            m_messageTextBox.ReadOnly = true;
            m_messageTextBox.BackColor = System.Drawing.SystemColors.Window;
            m_messageTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            m_messageTextBox.Text = resources.GetString("m_messageTextBox.Text");
            m_messageTextBox.VisualTheme = StyleTheme.Default;
            m_messageTextBox.WordWrap = false;
            m_messageTextBox.Dock = DockStyle.Fill;
            m_messageTextBox.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_messageTextBox.Location = new System.Drawing.Point(0, 0);
            m_messageTextBox.Name = "m_messageTextBox";
            m_messageTextBox.Size = new System.Drawing.Size(540, 61);
            m_messageTextBox.TabIndex = 1;
            // 
            // m_optionsPanel
            // 
            this.m_optionsPanel.ApplyAllGerber = false;
            this.m_optionsPanel.Parameters = null;
            // 
            // m_statusStrip
            // 
            m_statusStrip.ImageScalingSize = new Size(20, 20);
            m_statusStrip.Items.AddRange(new ToolStripItem[] { m_toolStripLabelFormatName, m_toolStripViaImportButton, m_toolStripEditButton, m_toolStripDeleteButton, m_toolStripAllImportButton });
            m_statusStrip.LocKey = "KID_TOOLTIP_NOT_SUPPORTED_IMPORT_RS274_D";
            m_statusStrip.Name = "m_statusStrip";
            m_statusStrip.SizingGrip = false;
            m_statusStrip.Size = new System.Drawing.Size(568, 24);
            m_statusStrip.TabIndex = 8;
            m_statusStrip.Text = "cPro3ToolStrip1";
            // 
            // m_toolStripLabelFormatName
            // 
            m_toolStripLabelFormatName.ImageAlign = ContentAlignment.MiddleLeft;
            m_toolStripLabelFormatName.Name = "m_toolStripLabelFormatName";
            m_toolStripLabelFormatName.Margin = new Padding(0);
            m_toolStripLabelFormatName.Size = new System.Drawing.Size(51, 21);
            m_toolStripLabelFormatName.Text = "KID_FORM_IMPORT_RADIOBUTTON_UNDEFINED";
            m_toolStripLabelFormatName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_toolStripEditButton
            // 
            m_toolStripEditButton.Margin = new Padding(0);
            m_toolStripEditButton.Name = "m_toolStripEditButton";
            m_toolStripEditButton.Size = new System.Drawing.Size(23, 24);
            m_toolStripEditButton.Click += m_toolStripEditButton_Click;
            // 
            // m_toolStripDeleteButton
            // 
            m_toolStripDeleteButton.Margin = new Padding(0);
            m_toolStripDeleteButton.Name = "m_toolStripDeleteButton";
            m_toolStripDeleteButton.Size = new System.Drawing.Size(23, 24);
            m_toolStripDeleteButton.Click += m_toolStripDeleteButton_Click;
            // 
            // FormImport
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(568, 744);
            Controls.Add(m_tableLayoutPanel);
            Name = "FormImport";
            Text = "KID_TITLE_LOCATION_IMPORT";
            m_tableLayoutPanel.ResumeLayout(false);
            m_tableLayoutPanel.PerformLayout();
            m_splitContainer.Panel1.ResumeLayout(false);
            m_splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)m_splitContainer).EndInit();
            m_splitContainer.ResumeLayout(false);
            ((ISupportInitialize)m_dataGridView).EndInit();
            m_pageControl.ResumeLayout(false);
            m_effectPage.ResumeLayout(false);
            m_statusStrip.ResumeLayout(false);
            m_statusStrip.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        public FormTabControl m_pageControl;
        public CProTabPage m_effectPage;
        public CProRichTextBox m_messageTextBox;
        public ImportOptionsPanel m_optionsPanel;
        public ImportParametersPanel m_ImportParameters;
        private TableLayoutPanel m_tableLayoutPanel;
        private SplitContainer m_splitContainer;
        public DataGridView m_dataGridView;
        private CProStatusStrip m_statusStrip;
        public ToolStripButton m_toolStripViaImportButton;
        public ToolStripButton m_toolStripEditButton;
        public ToolStripButton m_toolStripDeleteButton;
        public ToolStripButton m_toolStripAllImportButton;
        public ToolStripStatusLabel m_toolStripLabelFormatName;
        public CProDataGridViewTextBoxColumn dataGridViewTextIDColumn;
        public CProDataGridViewTextBoxColumn dataGridViewTextNameColumn;
        public CProDataGridViewTextBoxColumn dataGridViewTextDescriptionColumn;
        public CProDataGridViewCheckBoxColumn dataGridViewCheckBoxColumn;
        public DataGridViewButtonColumn dataGridViewImportButtonColumn;
        public CProDataGridViewComboBoxColumn dataGridViewColumnLayerAssignment;
        public CProDataGridViewComboBoxColumn dataGridViewColumnReferencePoint;
        public DataGridViewTextBoxColumn dataGridViewTextAdditionColumn;
        public CProDataGridViewImageColumn dataGridViewImageColumn;
    }
}
