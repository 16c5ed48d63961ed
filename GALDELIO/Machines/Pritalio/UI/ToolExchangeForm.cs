/*
 * Shows the spots of a tool holder magazine in a list view and lets an operator exchange, remove
 * and adjust tools through a ToolController. updateListView rebuilds the rows from the
 * controller's magazine. It runs on load, on the controller's ToolHolderMagazineUpdated event and
 * after a property grid edit. The selected row's text is the 1-based spot number: it picks what
 * the property grid shows and which spot the exchange calls use. Button handlers parse the depth,
 * width and angle boxes, call the controller or its MillingDepthAdjuster, report problems through
 * UIHelper.ShowServiceInfo, then usually refresh the active tool box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Machines.Pritalio.ToolControlling;

namespace GALDELIO.Machines.Pritalio.UI
{
    [ComVisible(false)]
    public class ToolExchangeForm : FormBase
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private ListView listViewTools;
        /// <summary>
        /// Source of all magazine data and target of every action; the constructor accepts null but
        /// subscribes to its update event only when it is not null.
        /// </summary>
        private ToolController m_Controller;
        private ColumnHeader Pos;
        private ColumnHeader cH1;
        private ColumnHeader cH2;
        private ColumnHeader columnHeader1;
        private ColumnHeader isActiveHeader;
        private TextBox textBox1;
        private TextBox textBoxDepth;
        private Label label2;
        private Label label1;
        private Button buttonSetTool;
        private Button buttonRemoveTool;
        private Button buttonChangeAndAdjust;
        private Button buttonAdjust;
        private PropertyGrid propertyGridCurrentTool;
        private Label labelAngle;
        private Label labelWidth;
        private TextBox textBoxToolAngle;
        private TextBox textBoxWidth;
        private Button buttonWidthAdjust;
        private Button buttonWidthChangeAndAdjust;
        private ColumnHeader columnHeaderPres;
        private ColumnHeader columnHeaderOptZ;
        private ColumnHeader columnUniqueId;
        private ComboBox comboBoxToolType;
        private Button buttonSave;

        /// <summary>
        /// The setter only replaces the field; the event subscription is made solely in the
        /// constructor and removed in Dispose from whatever m_Controller holds at that time.
        /// </summary>
        public ToolController Controller
        {
            get
            {
                return m_Controller;
            }

            set
            {
                m_Controller = value;
            }
        }

        #region Konstruktoren
        /// <summary>
        /// InitializeComponent runs before the subscription so every control exists before an
        /// update event can rebuild the list.
        /// </summary>
        public ToolExchangeForm(ToolController theController)
        {
            InitializeComponent();

            m_Controller = theController;
            if (m_Controller != null)
            {
                m_Controller.ToolHolderMagazineUpdated += Magazine_MagazineUpdated;
            }
        }
        #endregion Konstruktoren

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Controller != null)
            {
                // Unsubscribing keeps the controller from calling updateListView on a disposed
                // form and from holding a reference to it.
                m_Controller.ToolHolderMagazineUpdated -= Magazine_MagazineUpdated;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The ten empty rows are only design-time placeholders; the first updateListView clears
        /// them. The 9x9 layout uses 5-pixel outer rows and columns as margins, the list fills the
        /// stretching second row, and the property grid spans six rows on the right.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewItem listViewItem1 = new ListViewItem("");
            ListViewItem listViewItem2 = new ListViewItem("");
            ListViewItem listViewItem3 = new ListViewItem("");
            ListViewItem listViewItem4 = new ListViewItem("");
            ListViewItem listViewItem5 = new ListViewItem("");
            ListViewItem listViewItem6 = new ListViewItem("");
            ListViewItem listViewItem7 = new ListViewItem("");
            ListViewItem listViewItem8 = new ListViewItem("");
            ListViewItem listViewItem9 = new ListViewItem("");
            ListViewItem listViewItem10 = new ListViewItem("");
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.comboBoxToolType = new ComboBox();
            this.listViewTools = new ListView();
            this.Pos = new ColumnHeader();
            this.cH1 = new ColumnHeader();
            this.cH2 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.isActiveHeader = new ColumnHeader();
            this.columnHeaderPres = new ColumnHeader();
            this.columnHeaderOptZ = new ColumnHeader();
            this.columnUniqueId = new ColumnHeader();
            this.textBoxDepth = new TextBox();
            this.label2 = new Label();
            this.buttonSetTool = new Button();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.buttonRemoveTool = new Button();
            this.propertyGridCurrentTool = new PropertyGrid();
            this.buttonChangeAndAdjust = new Button();
            this.buttonAdjust = new Button();
            this.labelAngle = new Label();
            this.labelWidth = new Label();
            this.textBoxToolAngle = new TextBox();
            this.textBoxWidth = new TextBox();
            this.buttonWidthAdjust = new Button();
            this.buttonWidthChangeAndAdjust = new Button();
            this.buttonSave = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 9;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Controls.Add(this.comboBoxToolType, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.listViewTools, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxDepth, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.buttonSetTool, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.textBox1, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonRemoveTool, 6, 6);
            this.tableLayoutPanel1.Controls.Add(this.propertyGridCurrentTool, 7, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonChangeAndAdjust, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.buttonAdjust, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelAngle, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.labelWidth, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.textBoxToolAngle, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.textBoxWidth, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.buttonWidthAdjust, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.buttonWidthChangeAndAdjust, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.buttonSave, 6, 7);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Size = new Size(1010, 520);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // comboBoxToolType
            // 
            this.comboBoxToolType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxToolType.FormattingEnabled = true;
            this.comboBoxToolType.Location = new Point(238, 309);
            this.comboBoxToolType.Name = "comboBoxToolType";
            this.comboBoxToolType.Size = new Size(84, 21);
            this.comboBoxToolType.TabIndex = 3;
            // 
            // listViewTools
            // 
            this.listViewTools.Columns.AddRange(new ColumnHeader[] {
                this.Pos,
                this.cH1,
                this.cH2,
                this.columnHeader1,
                this.isActiveHeader,
                this.columnHeaderPres,
                this.columnHeaderOptZ,
                this.columnUniqueId});
            this.tableLayoutPanel1.SetColumnSpan(this.listViewTools, 7);
            this.listViewTools.Dock = DockStyle.Fill;
            this.listViewTools.FullRowSelect = true;
            this.listViewTools.GridLines = true;
            this.listViewTools.Items.AddRange(new ListViewItem[] {
                listViewItem1,
                listViewItem2,
                listViewItem3,
                listViewItem4,
                listViewItem5,
                listViewItem6,
                listViewItem7,
                listViewItem8,
                listViewItem9,
                listViewItem10});
            this.listViewTools.Location = new Point(8, 8);
            this.listViewTools.MultiSelect = false;
            this.listViewTools.Name = "listViewTools";
            this.listViewTools.Size = new Size(994, 284);
            this.listViewTools.TabIndex = 2;
            this.listViewTools.UseCompatibleStateImageBehavior = false;
            this.listViewTools.View = View.Details;
            this.listViewTools.SelectedIndexChanged += new EventHandler(this.listViewTools_SelectedIndexChanged);
            // 
            // Pos
            // 
            this.Pos.Text = "Pos.";
            this.Pos.Width = 38;
            // 
            // cH1
            // 
            this.cH1.Text = "X Position[mm]";
            this.cH1.Width = 93;
            // 
            // cH2
            // 
            this.cH2.Text = "Y Position [mm]";
            this.cH2.Width = 93;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Tool ";
            this.columnHeader1.Width = 167;
            // 
            // isActiveHeader
            // 
            this.isActiveHeader.Text = "IsActive";
            this.isActiveHeader.Width = 77;
            // 
            // columnHeaderPres
            // 
            this.columnHeaderPres.Text = "PresentCycle";
            this.columnHeaderPres.Width = 80;
            // 
            // columnHeaderOptZ
            // 
            this.columnHeaderOptZ.Text = "Opt Z Position";
            this.columnHeaderOptZ.Width = 83;
            // 
            // columnUniqueId
            // 
            this.columnUniqueId.Text = "Unique ID";
            this.columnUniqueId.Width = 66;
            // 
            // textBoxDepth
            // 
            this.textBoxDepth.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxDepth.Location = new Point(58, 370);
            this.textBoxDepth.Name = "textBoxDepth";
            this.textBoxDepth.Size = new Size(84, 20);
            this.textBoxDepth.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 373);
            this.label2.Name = "label2";
            this.label2.Size = new Size(44, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Depth";
            // 
            // buttonSetTool
            // 
            this.buttonSetTool.Dock = DockStyle.Fill;
            this.buttonSetTool.Location = new Point(148, 298);
            this.buttonSetTool.Name = "buttonSetTool";
            this.buttonSetTool.Size = new Size(84, 44);
            this.buttonSetTool.TabIndex = 0;
            this.buttonSetTool.Text = "SetTool";
            this.buttonSetTool.UseVisualStyleBackColor = true;
            this.buttonSetTool.Click += new EventHandler(this.buttonSetTool_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.Location = new Point(58, 310);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(84, 20);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "0";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 307);
            this.label1.Name = "label1";
            this.label1.Size = new Size(44, 26);
            this.label1.TabIndex = 1;
            this.label1.Text = "Act. Pos:";
            // 
            // buttonRemoveTool
            // 
            this.buttonRemoveTool.Dock = DockStyle.Fill;
            this.buttonRemoveTool.Location = new Point(333, 418);
            this.buttonRemoveTool.Name = "buttonRemoveTool";
            this.buttonRemoveTool.Size = new Size(84, 44);
            this.buttonRemoveTool.TabIndex = 4;
            this.buttonRemoveTool.Text = "Remove Tool";
            this.buttonRemoveTool.UseVisualStyleBackColor = true;
            this.buttonRemoveTool.Click += new EventHandler(this.buttonRemoveTool_Click);
            // 
            // propertyGridCurrentTool
            // 
            this.propertyGridCurrentTool.Dock = DockStyle.Fill;
            this.propertyGridCurrentTool.HelpVisible = false;
            this.propertyGridCurrentTool.Location = new Point(423, 298);
            this.propertyGridCurrentTool.Name = "propertyGridCurrentTool";
            this.tableLayoutPanel1.SetRowSpan(this.propertyGridCurrentTool, 6);
            this.propertyGridCurrentTool.Size = new Size(579, 214);
            this.propertyGridCurrentTool.TabIndex = 7;
            this.propertyGridCurrentTool.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGridCurrentTool_PropertyValueChanged);
            // 
            // buttonChangeAndAdjust
            // 
            this.buttonChangeAndAdjust.Dock = DockStyle.Fill;
            this.buttonChangeAndAdjust.Location = new Point(148, 358);
            this.buttonChangeAndAdjust.Name = "buttonChangeAndAdjust";
            this.buttonChangeAndAdjust.Size = new Size(84, 44);
            this.buttonChangeAndAdjust.TabIndex = 2;
            this.buttonChangeAndAdjust.Text = "Change And Adjust";
            this.buttonChangeAndAdjust.UseVisualStyleBackColor = true;
            this.buttonChangeAndAdjust.Click += new EventHandler(this.buttonChangeAndAdjust_Click);
            // 
            // buttonAdjust
            // 
            this.buttonAdjust.Dock = DockStyle.Fill;
            this.buttonAdjust.Location = new Point(238, 358);
            this.buttonAdjust.Name = "buttonAdjust";
            this.buttonAdjust.Size = new Size(84, 44);
            this.buttonAdjust.TabIndex = 3;
            this.buttonAdjust.Text = "Adjust";
            this.buttonAdjust.UseVisualStyleBackColor = true;
            this.buttonAdjust.Click += new EventHandler(this.buttonAdjust_Click);
            // 
            // labelAngle
            // 
            this.labelAngle.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelAngle.AutoSize = true;
            this.labelAngle.Location = new Point(8, 470);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new Size(44, 39);
            this.labelAngle.TabIndex = 5;
            this.labelAngle.Text = "Tool Angle (deg)";
            // 
            // labelWidth
            // 
            this.labelWidth.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new Point(8, 433);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new Size(44, 13);
            this.labelWidth.TabIndex = 0;
            this.labelWidth.Text = "Width";
            // 
            // textBoxToolAngle
            // 
            this.textBoxToolAngle.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxToolAngle.Location = new Point(58, 480);
            this.textBoxToolAngle.Name = "textBoxToolAngle";
            this.textBoxToolAngle.Size = new Size(84, 20);
            this.textBoxToolAngle.TabIndex = 6;
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxWidth.Location = new Point(58, 430);
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new Size(84, 20);
            this.textBoxWidth.TabIndex = 1;
            // 
            // buttonWidthAdjust
            // 
            this.buttonWidthAdjust.Dock = DockStyle.Fill;
            this.buttonWidthAdjust.Location = new Point(148, 468);
            this.buttonWidthAdjust.Name = "buttonWidthAdjust";
            this.buttonWidthAdjust.Size = new Size(84, 44);
            this.buttonWidthAdjust.TabIndex = 4;
            this.buttonWidthAdjust.Text = "Adjust";
            this.buttonWidthAdjust.UseVisualStyleBackColor = true;
            this.buttonWidthAdjust.Click += new EventHandler(this.buttonWidthAdjust_Click);
            // 
            // buttonWidthChangeAndAdjust
            // 
            this.buttonWidthChangeAndAdjust.Dock = DockStyle.Fill;
            this.buttonWidthChangeAndAdjust.Location = new Point(148, 418);
            this.buttonWidthChangeAndAdjust.Name = "buttonWidthChangeAndAdjust";
            this.buttonWidthChangeAndAdjust.Size = new Size(84, 44);
            this.buttonWidthChangeAndAdjust.TabIndex = 3;
            this.buttonWidthChangeAndAdjust.Text = "Change And Adjust";
            this.buttonWidthChangeAndAdjust.UseVisualStyleBackColor = true;
            this.buttonWidthChangeAndAdjust.Click += new EventHandler(this.buttonWidthChangeAndAdjust_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Dock = DockStyle.Fill;
            this.buttonSave.Location = new Point(333, 468);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(84, 44);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "Save Data To File";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // ToolExchangeForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1010, 520);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ToolExchangeForm";
            this.Text = "Tool Holder Magazine";
            this.Load += new EventHandler(this.ToolExchange_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region private Methods
        /// <summary>
        /// Any change the controller reports triggers a full rebuild of the list rather than an
        /// update of single rows.
        /// </summary>
        private void Magazine_MagazineUpdated(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theEventArgs)
        {
            updateListView();
        }

        /// <summary>
        /// Remembers the selected row, rebuilds one row per magazine spot, then reselects the row
        /// with the same spot number. For example, if row "3" was selected and the magazine still
        /// has at least three spots, the new row "3" is selected again.
        /// </summary>
        private void updateListView()
        {
            ListViewItem oldItem = null;
            if (listViewTools.SelectedItems.Count > 0)
            {
                oldItem = listViewTools.SelectedItems[0];
            }

            // Clearing also drops the selection, which is why the old item is captured first.
            listViewTools.Items.Clear();
            if (m_Controller.ToolHolderMagazine != null)
            {

                // The magazine indexer is used with 1-based keys: with Count 4 the loop reads
                // spots 1, 2, 3 and 4, and each row's text holds that number for later parsing.
                for (int spotCounter = 1; spotCounter <= m_Controller.ToolHolderMagazine.Count; spotCounter++)
                {
                    ToolHolderMagazineSpot toolHolderMagazineSpot = m_Controller.ToolHolderMagazine[spotCounter];
                    ListViewItem newItem = new ListViewItem();
                    newItem.Text = spotCounter.ToString();
                    newItem.SubItems.Add(toolHolderMagazineSpot.Position.X.ToString());
                    newItem.SubItems.Add(toolHolderMagazineSpot.Position.Y.ToString());
                    newItem.SubItems.Add(toolHolderMagazineSpot.Tool);
                    // Only the row whose number equals ActiveToolId shows True; an ActiveToolId of
                    // 0 matches no row because rows start at 1.
                    newItem.SubItems.Add((m_Controller.ActiveToolId == spotCounter).ToString());
                    newItem.SubItems.Add(toolHolderMagazineSpot.PresentCycle.ToString());
                    newItem.SubItems.Add(toolHolderMagazineSpot.Opt_ZPosition.ToString());
                    newItem.SubItems.Add(toolHolderMagazineSpot.ToolType_ClassId);

                    if (oldItem != null && newItem.Text == oldItem.Text)
                    {
                        newItem.Selected = true;
                    }

                    listViewTools.Items.Add(newItem);
                }
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();
            // The combo box is refilled on every rebuild, so a type chosen earlier is lost and
            // buttonSetTool falls back to UNKNOWN until a type is chosen again.
            comboBoxToolType.Items.Clear();
            foreach (PritalioToolType toolType in Enum.GetValues(typeof(PritalioToolType)))
            {
                comboBoxToolType.Items.Add(toolType);
            }
        }
        #endregion private Methods

        #region Event Methods
        private void ToolExchange_Load(object theSender, EventArgs theEventArgs)
        {
            updateListView();
        }

        /// <summary>
        /// Exchanges to the selected spot with the chosen tool type, or with UNKNOWN if none is
        /// chosen. Without a selection, manual exchange mode uses spot 1, and other modes only show
        /// a message.
        /// </summary>
        private void buttonSetTool_Click(object theSender, EventArgs theEventArgs)
        {
            PritalioToolType toolClass = PritalioToolType.UNKNOWN;
            if (comboBoxToolType.SelectedItem != null && comboBoxToolType.SelectedItem is PritalioToolType)
            {
                toolClass = (PritalioToolType)comboBoxToolType.SelectedItem;
            }
            if (listViewTools.SelectedIndices.Count > 0)
            {
                m_Controller.ExchangeTool(Convert.ToInt32(listViewTools.SelectedItems[0].Text), toolClass);
            }
            else
            {
                if (m_Controller.Pritalio.TypeOfToolExchange == ToolExchangeType.Manual)
                {
                    m_Controller.ExchangeTool(1, toolClass);
                }
                else
                {
                    UIHelper.ShowServiceInfo(this, "Select a Tool first.");
                }
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        private void buttonRemoveTool_Click(object theSender, EventArgs theEventArgs)
        {
            m_Controller.RemoveTool();
            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        /// <summary>
        /// With a selected row, exchange and depth adjustment go through one ExchangeAndAdjust
        /// call, but only when the depth parses. In manual mode with no selection, spot 1 is
        /// exchanged first and the depth is parsed afterwards, so the exchange happens even when
        /// the depth text is invalid.
        /// </summary>
        private void buttonChangeAndAdjust_Click(object theSender, EventArgs theEventArgs)
        {
            if (listViewTools.SelectedItems.Count > 0)
            {
                double newDepth;
                if (double.TryParse(textBoxDepth.Text, out newDepth))
                {
                    m_Controller.ExchangeAndAdjust(Convert.ToInt32(listViewTools.SelectedItems[0].Text), newDepth);
                }
                else
                {
                    UIHelper.ShowServiceInfo(this, "Enter a numerical value first.");
                }
            }
            else if (m_Controller.Pritalio.TypeOfToolExchange == ToolExchangeType.Manual)
            {
                m_Controller.ExchangeTool(1, PritalioToolType.UNKNOWN);
                double newDepth;
                if (double.TryParse(textBoxDepth.Text, out newDepth))
                {
                    m_Controller.MillingDepthAdjuster.AdjustDepth(newDepth);
                }
                else
                {
                    UIHelper.ShowServiceInfo(this, "Enter a numerical value first.");
                }
            }
            else
            {
                UIHelper.ShowServiceInfo(this, "Select a Tool first.");
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        /// <summary>
        /// Adjusts depth only, with whatever tool is currently active; no exchange is made.
        /// </summary>
        private void buttonAdjust_Click(object theSender, EventArgs theEventArgs)
        {
            double newDepth;
            if (double.TryParse(textBoxDepth.Text, out newDepth))
            {
                m_Controller.MillingDepthAdjuster.AdjustDepth(newDepth);
            }
            else
            {
                UIHelper.ShowServiceInfo(this, "Enter a numerical value first.");
            }
        }

        /// <summary>
        /// The conditions short-circuit left to right, so SelectedItems[0] is read only after a
        /// selection is confirmed. The width adjustment runs only if the exchange returns
        /// Result.Ok. Unlike the depth path, there is no manual-mode fallback to spot 1.
        /// </summary>
        private void buttonWidthChangeAndAdjust_Click(object theSender, EventArgs theEventArgs)
        {
            double width;
            double toolAngle;
            int toolid;
            if (double.TryParse(textBoxWidth.Text, out width) && double.TryParse(textBoxToolAngle.Text, out toolAngle) &&
                listViewTools.SelectedIndices.Count > 0 && int.TryParse(listViewTools.SelectedItems[0].Text, out toolid))
            {
                Result toolChangeResult = m_Controller.ExchangeTool(toolid, PritalioToolType.UNKNOWN);
                if (toolChangeResult == Result.Ok)
                {
                    Result adjustResult = m_Controller.MillingDepthAdjuster.AdjustWidth(width, toolAngle);
                    if (adjustResult != Result.Ok)
                    {
                        UIHelper.ShowServiceInfo(this, "Adjusting failed.");
                    }
                }
                else
                {
                    UIHelper.ShowServiceInfo(this, "Exchanging tool failed.");
                }
            }
            else
            {
                UIHelper.ShowServiceInfo(this, "Enter valid values for tool, width and angle first!");
            }
            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        /// <summary>
        /// Unlike the change-and-adjust handler, unparsable width or angle text shows no message
        /// and simply does nothing.
        /// </summary>
        private void buttonWidthAdjust_Click(object theSender, EventArgs theEventArgs)
        {
            double width;
            double toolAngle;
            if (double.TryParse(textBoxWidth.Text, out width) && double.TryParse(textBoxToolAngle.Text, out toolAngle))
            {
                Result adjustResult = m_Controller.MillingDepthAdjuster.AdjustWidth(width, toolAngle);
                if (adjustResult != Result.Ok)
                {
                    UIHelper.ShowServiceInfo(this, "Adjusting failed.");
                }
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Writing to storage is left entirely to the controller; the form does not refresh or
            // report a result.
            m_Controller.SaveToolHolderMagazineSettings();
        }
        #endregion Event Methods

        /// <summary>
        /// Shows the selected spot's object in the property grid. An empty selection or a number
        /// outside 1..Count clears the grid, and any exception while reading the magazine also
        /// clears it.
        /// </summary>
        private void listViewTools_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewTools.SelectedItems.Count <= 0)
            {
                propertyGridCurrentTool.SelectedObject = null;
                return;
            }

            ListViewItem firstSelectedItem = listViewTools.SelectedItems[0];
            try
            {
                int spotReference;
                bool success = int.TryParse(firstSelectedItem.Text, out spotReference);

                // Row text that is not an integer leaves the grid unchanged, because no branch
                // assigns it in that case.
                if (success)
                {
                    if (m_Controller.ToolHolderMagazine.Count >= spotReference && spotReference > 0)
                    {
                        propertyGridCurrentTool.SelectedObject = m_Controller.ToolHolderMagazine[spotReference];
                    }
                    else
                    {
                        propertyGridCurrentTool.SelectedObject = null;
                    }
                }
            }
            catch
            {
                propertyGridCurrentTool.SelectedObject = null;
            }
        }

        /// <summary>
        /// Rebuilds the list so values edited in the grid appear in the rows; the selection
        /// survives through the reselect logic in updateListView.
        /// </summary>
        private void propertyGridCurrentTool_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            updateListView();
        }
    }
}
