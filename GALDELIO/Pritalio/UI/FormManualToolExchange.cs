/*
 * Lets an operator choose which tool is now in a tool holder and confirm or reset that choice. The
 * caller fills the combo box through ToolsAvailable, shows the current tool through
 * ActualToolInstance, and reads the result back through SelectedToolInstance or
 * IsNoneToolSelected. The combo index is the only link between the combo entries and the instance
 * list. Confirmation goes through the ToolExchangeConfirmed event, whose handlers can veto closing
 * the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    public class FormManualToolExchange : CProBaseForm
    {
        /// <summary>
        /// Kept in the same order as the combo entries, so combo index i maps to element i. It is
        /// null until ToolsAvailable is set.
        /// </summary>
        private IList<ToolInstance> myToolInstances;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private CProButton myContinueBtn;
        private CProButton myCancelBtn;
        private CProGroupBox myCurrentGroup;
        private TableLayoutPanel tableLayoutPanel2;
        private CProComboBox myToolsComboBox;
        private CProLabel myToolInfo;
        private ControlPush myResetButton;
        private CProLabel myComboInfoLabel;
        private CProLabel myToolInfoCaptionLabel;

        public FormManualToolExchange()
        {
            InitializeComponent();
            Icon = Icons.Operate_Toolbox;
            myResetButton.LocKeyToolTip = "Client.ParentTools.Controls.resetButton.toolTip.base";
        }

        /// <summary>
        /// Adds the tool names first, then the unknown-tool entry and the empty-holder entry. With
        /// 3 tools, indices 0 to 2 are tools, 3 is unknown and 4 is empty.
        /// </summary>
        public IList<ToolInstance> ToolsAvailable
        {
            set
            {
                myToolsComboBox.Items.Clear();
                foreach (var theToolInstance in value)
                    myToolsComboBox.Items.Add(theToolInstance.ToolClass.Name);
                myToolsComboBox.Items.Add(ToolController.UnknownToolInToolHolder);
                myToolsComboBox.Items.Add(ToolController.EmptyToolHolder);
                myToolInstances = value;
            }
        }

        public ToolInstance ActualToolInstance
        {
            set
            {
                if (value == null)
                {
                    // A null instance is shown as an empty holder, not as an unknown tool.
                    myToolInfo.Text = TranslationController.format("Client.ParentTools.Controls.ToolInformation.unknownTool", this, new object[] { ToolController.EmptyToolHolder });
                    myToolsComboBox.SelectedItem = ToolController.EmptyToolHolder;
                    return;
                }
                var theLifeCycle = value.LifeCycle;
                var theMaxLifeCycle = value.CurrentToolTask.MaxLifeCycle;
                myToolInfo.Text = TranslationController.format("Client.ParentTools.Controls.ToolInformation.specifiedTool", this,
                                                               new object[] { value.ToolClass.Name, theLifeCycle * 100, theMaxLifeCycle });
                // Selecting by name picks the first matching entry, so tools whose class names are
                // the same cannot be told apart here. The selection change also runs
                // onSelectedToolChanged, which updates the buttons.
                myToolsComboBox.SelectedItem = value.ToolClass.Name;
            }
        }

        public ToolInstance SelectedToolInstance
        {
            get
            {
                var theSelectedToolClassIndex = (myToolsComboBox.SelectedIndex);
                // Indices at or past Count belong to the unknown and empty entries, and -1 means
                // nothing is selected. All of these give null. This needs ToolsAvailable to have
                // been set first.
                if (theSelectedToolClassIndex < 0 || theSelectedToolClassIndex >= myToolInstances.Count) return null;
                return myToolInstances[theSelectedToolClassIndex];
            }
        }

        public bool IsNoneToolSelected
        {
            // Count + 1 is the empty-holder entry, the last one that ToolsAvailable adds.
            get { return (myToolsComboBox.SelectedIndex == myToolInstances.Count + 1); }
        }

        public event EventHandler<EventArgs> ResetActualTool;

        public event EventHandler<System.ComponentModel.CancelEventArgs> ToolExchangeConfirmed;

        private void onDoneClick(object theSender, EventArgs theArgs)
        {
            var theCancel = new System.ComponentModel.CancelEventArgs();
            // The sender is the form. Any handler can set Cancel to reject the selection.
            if (ToolExchangeConfirmed != null) ToolExchangeConfirmed((this), theCancel);
            if (theCancel.Cancel)
            {
                CProMessageBox.ShowError(TranslationController.tr(CPROLOCKEY.INVALIDPARAMETER, this), TranslationController.tr(CPROLOCKEY.INVALID, typeof(ToolInstance)));
                // The button's DialogResult.OK would close the form. Resetting it to None keeps
                // the dialog open after the error.
                DialogResult = DialogResult.None;
            }
        }


        private void onAbortClick(object theSender, EventArgs theArgs)
        {
        }


        private void onResetButtonClick(object theSender, EventArgs theArgs)
        {
            // The sender passed on is the reset button, not the form.
            if (ResetActualTool != null)
                ResetActualTool((theSender), theArgs);
        }


        private void onSelectedToolChanged(object sender, EventArgs e)
        {
            // Reset is off for both placeholder entries. Continue is off only for an unknown tool,
            // so "empty holder" can still be confirmed.
            myResetButton.Enabled = (myToolsComboBox.Text != ToolController.UnknownToolInToolHolder &&
                                     myToolsComboBox.Text != ToolController.EmptyToolHolder);
            myContinueBtn.Enabled = (myToolsComboBox.Text != ToolController.UnknownToolInToolHolder);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var theResources = new ComponentResourceManager(typeof(FormManualToolExchange));
            tableLayoutPanel1 = new TableLayoutPanel();
            myContinueBtn = new CProButton();
            myCancelBtn = new CProButton();
            myCurrentGroup = new CProGroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            myToolsComboBox = new CProComboBox();
            myToolInfo = new CProLabel();
            myResetButton = new ControlPush();
            myComboInfoLabel = new CProLabel();
            myToolInfoCaptionLabel = new CProLabel();
            myBaseMainPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            myCurrentGroup.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            myBaseMainPanel.Controls.Add(tableLayoutPanel1);
            myBaseMainPanel.Size = new Size(469, 210);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(myContinueBtn, 0, 1);
            tableLayoutPanel1.Controls.Add(myCancelBtn, 1, 1);
            tableLayoutPanel1.Controls.Add(myCurrentGroup, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 26);
            tableLayoutPanel1.Name = "";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(464, 184);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // myContinueBtn
            // 
            myContinueBtn.Anchor = AnchorStyles.Right;
            myContinueBtn.AutoSize = true;
            myContinueBtn.BackColor = Color.Transparent;
            myContinueBtn.DialogResult = DialogResult.OK;
            myContinueBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
            myContinueBtn.FillColor = Color.White;
            myContinueBtn.Font = new Font("", 9f);
            myContinueBtn.ForeColor = Color.White;
            myContinueBtn.GradientBottom = Color.FromArgb(22, 79, 142);
            myContinueBtn.GradientTop = Color.FromArgb(0, 157, 224);
            myContinueBtn.IsLocalizable = true;
            myContinueBtn.Location = new Point(215, 152);
            myContinueBtn.LocKey = "";
            myContinueBtn.Name = "";
            myContinueBtn.Padding = new Padding(1);
            myContinueBtn.PrimaryButton = true;
            myContinueBtn.Size = new Size(120, 29);
            myContinueBtn.SizePolicy = CProButtonStdWidth.Width120;
            myContinueBtn.TabIndex = 0;
            myContinueBtn.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myContinueBtn.UseVisualStyleBackColor = false;
            myContinueBtn.VisualTheme = StyleTheme.Light;
            myContinueBtn.Click += new EventHandler(onDoneClick);
            // 
            // myCancelBtn
            // 
            myCancelBtn.Anchor = AnchorStyles.Left;
            myCancelBtn.AutoSize = true;
            myCancelBtn.BackColor = Color.Transparent;
            myCancelBtn.DialogResult = DialogResult.Cancel;
            myCancelBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
            myCancelBtn.FillColor = Color.White;
            myCancelBtn.Font = new Font("", 9f);
            myCancelBtn.ForeColor = Color.Black;
            myCancelBtn.GradientBottom = Color.FromArgb(165, 165, 165);
            myCancelBtn.GradientTop = Color.FromArgb(222, 222, 222);
            myCancelBtn.IsLocalizable = true;
            myCancelBtn.Location = new Point(341, 152);
            myCancelBtn.LocKey = "";
            myCancelBtn.Name = "";
            myCancelBtn.Padding = new Padding(1);
            myCancelBtn.PrimaryButton = false;
            myCancelBtn.Size = new Size(120, 29);
            myCancelBtn.SizePolicy = CProButtonStdWidth.Width120;
            myCancelBtn.TabIndex = 1;
            myCancelBtn.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myCancelBtn.UseVisualStyleBackColor = false;
            myCancelBtn.VisualTheme = StyleTheme.Light;
            myCancelBtn.Click += new EventHandler(onAbortClick);
            // 
            // myCurrentGroup
            // 
            myCurrentGroup.BackColor = Color.Transparent;
            myCurrentGroup.BorderColor = Color.FromArgb(165, 165, 165);
            tableLayoutPanel1.SetColumnSpan(myCurrentGroup, 2);
            myCurrentGroup.Controls.Add(tableLayoutPanel2);
            myCurrentGroup.DisableColor = Color.FromArgb(204, 204, 204);
            myCurrentGroup.Dock = DockStyle.Fill;
            myCurrentGroup.Font = new Font("", 9f);
            myCurrentGroup.ForeColor = Color.Black;
            myCurrentGroup.FrameColor = Color.FromArgb(127, 157, 185);
            myCurrentGroup.IsLocalizable = true;
            myCurrentGroup.Location = new Point(3, 3);
            myCurrentGroup.LocKey = "";
            myCurrentGroup.Name = "";
            myCurrentGroup.Size = new Size(458, 143);
            myCurrentGroup.TabIndex = 2;
            myCurrentGroup.TabStop = false;
            myCurrentGroup.VisualTheme = StyleTheme.Light;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 3;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 51.43f));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48.57f));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 48f));
            tableLayoutPanel2.Controls.Add(myToolsComboBox, 0, 1);
            tableLayoutPanel2.Controls.Add(myToolInfo, 1, 1);
            tableLayoutPanel2.Controls.Add(myResetButton, 2, 1);
            tableLayoutPanel2.Controls.Add(myComboInfoLabel, 0, 0);
            tableLayoutPanel2.Controls.Add(myToolInfoCaptionLabel, 1, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 18);
            tableLayoutPanel2.Name = "";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.Size = new Size(452, 122);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // myToolsComboBox
            // 
            myToolsComboBox.BackColor = Color.White;
            myToolsComboBox.Dock = DockStyle.Top;
            myToolsComboBox.DrawMode = DrawMode.OwnerDrawVariable;
            myToolsComboBox.Font = new Font("", 9f);
            myToolsComboBox.ForeColor = Color.Black;
            myToolsComboBox.FormattingEnabled = true;
            myToolsComboBox.Location = new Point(5, 28);
            myToolsComboBox.Margin = new Padding(5, 3, 5, 3);
            myToolsComboBox.Name = "";
            myToolsComboBox.Size = new Size(197, 23);
            myToolsComboBox.TabIndex = 0;
            myToolsComboBox.VisualTheme = StyleTheme.Light;
            myToolsComboBox.SelectedIndexChanged += new EventHandler(onSelectedToolChanged);
            // 
            // myToolInfo
            // 
            myToolInfo.AutoSize = true;
            myToolInfo.BackColor = Color.Transparent;
            myToolInfo.Dock = DockStyle.Top;
            myToolInfo.Font = new Font("", 9f);
            myToolInfo.ForeColor = Color.Black;
            myToolInfo.IsLocalizable = false;
            myToolInfo.LabelType = LabelType.Standard;
            myToolInfo.Location = new Point(215, 25);
            myToolInfo.LocKey = "";
            myToolInfo.Margin = new Padding(8, 0, 3, 0);
            myToolInfo.Name = "";
            myToolInfo.Size = new Size(185, 15);
            myToolInfo.TabIndex = 1;
            myToolInfo.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myToolInfo.UseScrollBar = false;
            myToolInfo.VisualTheme = StyleTheme.Light;
            // 
            // myResetButton
            // 
            myResetButton.BackColor = Color.Transparent;
            myResetButton.BackgroundImageLayout = ImageLayout.Zoom;
            myResetButton.ContourColor = Color.FromArgb(165, 165, 165);
            myResetButton.DisableForeColor = Color.FromArgb(204, 204, 204);
            myResetButton.FlatAppearance.BorderColor = Color.White;
            myResetButton.FlatAppearance.BorderSize = 0;
            myResetButton.FlatStyle = FlatStyle.Flat;
            myResetButton.Font = new Font("", 9f);
            myResetButton.ForeColor = Color.Black;
            myResetButton.HighlightColor = Color.FromArgb(0, 157, 224);
            myResetButton.Image = (Image)theResources.GetObject("");
            myResetButton.Location = new Point(406, 28);
            myResetButton.LocKey = "";
            myResetButton.LocKeyToolTip = "";
            myResetButton.Name = "";
            myResetButton.Size = new Size(24, 24);
            myResetButton.TabIndex = 2;
            myResetButton.ThePushImage = ControlPush.PushImage.Reset;
            myResetButton.TheRepeatTimer = 0;
            myResetButton.Toggleable = false;
            myResetButton.Toggled = false;
            myResetButton.ToggledColor = Color.FromArgb(222, 222, 222);
            myResetButton.ToolTipText = "";
            myResetButton.UseVisualStyleBackColor = true;
            myResetButton.VisualTheme = StyleTheme.Light;
            myResetButton.Click += new EventHandler(onResetButtonClick);
            // 
            // myComboInfoLabel
            // 
            myComboInfoLabel.AutoSize = true;
            myComboInfoLabel.BackColor = Color.Transparent;
            myComboInfoLabel.Font = new Font("", 9f);
            myComboInfoLabel.ForeColor = Color.Black;
            myComboInfoLabel.IsLocalizable = true;
            myComboInfoLabel.LabelType = LabelType.Standard;
            myComboInfoLabel.Location = new Point(5, 0);
            myComboInfoLabel.LocKey = "";
            myComboInfoLabel.Margin = new Padding(5, 0, 3, 0);
            myComboInfoLabel.Name = "";
            myComboInfoLabel.Size = new Size(8, 15);
            myComboInfoLabel.TabIndex = 3;
            myComboInfoLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myComboInfoLabel.UseScrollBar = false;
            myComboInfoLabel.VisualTheme = StyleTheme.Light;
            // 
            // myToolInfoCaptionLabel
            // 
            myToolInfoCaptionLabel.AutoSize = true;
            myToolInfoCaptionLabel.BackColor = Color.Transparent;
            myToolInfoCaptionLabel.Font = new Font("", 9f);
            myToolInfoCaptionLabel.ForeColor = Color.Black;
            myToolInfoCaptionLabel.IsLocalizable = true;
            myToolInfoCaptionLabel.LabelType = LabelType.Standard;
            myToolInfoCaptionLabel.Location = new Point(215, 0);
            myToolInfoCaptionLabel.LocKey = "";
            myToolInfoCaptionLabel.Margin = new Padding(8, 0, 3, 0);
            myToolInfoCaptionLabel.Name = "";
            myToolInfoCaptionLabel.Size = new Size(11, 15);
            myToolInfoCaptionLabel.TabIndex = 4;
            myToolInfoCaptionLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myToolInfoCaptionLabel.UseScrollBar = false;
            myToolInfoCaptionLabel.VisualTheme = StyleTheme.Light;
            // 
            // FormManualToolExchange
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = myCancelBtn;
            ClientSize = new Size(475, 220);
            LocKey = "";
            Name = "";
            CloserPressed += new EventHandler<EventArgs>(onAbortClick);
            myBaseMainPanel.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            myCurrentGroup.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
