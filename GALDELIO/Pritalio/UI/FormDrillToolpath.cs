/*
 * Provides a Windows Forms panel that collects the settings for a drilling toolpath and an
 * optional marking pass. A host first fills the lists with InitSourceObjects, InitToolsObjects or
 * UpdateToolsObjects, SetAvailableTools and SetAvailableMarkTools, and InitPhaseObjects. It then
 * reads or writes the choices through the properties. The marking check box is the shared switch:
 * its CheckedChanged handler enables or disables the marking tool and phase combos, and
 * DoMarkDrills sets the box and calls that handler. EnableMarkingDrills shows or hides the whole
 * marking column and resizes the left-hand inputs to fit, and SetIsRunning sets the enabled state
 * of all inputs together.
 */
using GALDELIO.CPro2DBase.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

using GALDELIO.CPro2DBase;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Settings panel for drill toolpaths: drill source, drilling tool and phase, path tolerance,
    /// optional marking tool and phase, and whether existing toolpaths are replaced. Through
    /// ISetIsRunning the inputs are locked while a job runs.
    /// </summary>
    public class FormDrillToolpath : UserControl, ISetIsRunning
    {
        #region Fields

        private IContainer components;
        private TableLayoutPanel myLayoutPanel;
        /// <summary>
        /// The source and phase combos are read and written by numeric ID through SelectedID. The
        /// two tool combos are read by the selected item object itself.
        /// </summary>
        private ControlObjectComboBox mySourceCombo;
        private CProComboBox myToolCombo;
        private ControlObjectComboBox myPhaseCombo;
        private CProNumericUpDown myTolSpn;
        /// <summary>
        /// The checked state of this box is what DoMarkDrills reports, and its CheckedChanged
        /// handler keeps the marking tool and phase combos enabled only while it is checked.
        /// </summary>
        private CProCheckBox myMarkingChk;
        private CProCheckBox myReplaceExistingToolpathChk;
        private ControlObjectComboBox myMarkPhaseCombo;
        private CProComboBox myMarkToolCombo;
        private CProLabel myMarkToolLabel;
        private CProLabel myMarkPhaseLabel;

        #endregion
        #region Constructors

        /// <summary>
        /// InitializeComponent sets the marking box to checked before it wires CheckedChanged, so
        /// the handler does not run during construction.
        /// </summary>
        public FormDrillToolpath()
        {
            InitializeComponent();
        }

        #endregion
        #region Component Designer generated code

        /// <summary>
        /// The child controls are released by base.Dispose as members of Controls. The extra step
        /// here covers only the components container, and only when it is non-null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has five columns: drilling labels, drilling inputs at 50 percent, an 8-pixel
        /// spacer, marking labels and marking inputs at 50 percent. Rows 0 to 3 hold source, tool,
        /// phase and tolerance, row 4 holds the replace check box across all five columns, and row
        /// 5 takes the remaining height. EnableMarkingDrills replaces the style of column 4 by
        /// index, so the column order matters.
        /// </summary>
        private void InitializeComponent()
        {
            CProLabel sourceLabel;
            CProLabel toolLabel;
            CProLabel phaseLabel;
            CProLabel toleranceLabel;
            this.myMarkToolLabel = new CProLabel();
            this.myMarkPhaseLabel = new CProLabel();
            this.myLayoutPanel = new TableLayoutPanel();
            this.myMarkToolCombo = new CProComboBox();
            this.myMarkPhaseCombo = new ControlObjectComboBox();
            this.myMarkingChk = new CProCheckBox();
            this.myReplaceExistingToolpathChk = new CProCheckBox();
            this.myTolSpn = new CProNumericUpDown();
            this.myPhaseCombo = new ControlObjectComboBox();
            this.myToolCombo = new CProComboBox();
            this.mySourceCombo = new ControlObjectComboBox();
            sourceLabel = new CProLabel();
            toolLabel = new CProLabel();
            phaseLabel = new CProLabel();
            toleranceLabel = new CProLabel();
            this.myLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.myTolSpn)).BeginInit();
            this.SuspendLayout();
            // 
            // sourceLabel
            // 
            sourceLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            sourceLabel.AutoSize = true;
            sourceLabel.BackColor = Color.Transparent;
            sourceLabel.Font = new Font("", 9F);
            sourceLabel.ForeColor = Color.Black;
            sourceLabel.IsLocalizable = true;
            sourceLabel.LabelType = LabelType.Normal;
            sourceLabel.Location = new Point(3, 8);
            sourceLabel.LocKey = "";
            sourceLabel.Name = "";
            sourceLabel.Size = new Size(133, 15);
            sourceLabel.TabIndex = 0;
            sourceLabel.Text = "";
            sourceLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            sourceLabel.UseScrollBar = false;
            sourceLabel.VisualTheme = StyleTheme.Light;
            // 
            // toolLabel
            // 
            toolLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            toolLabel.AutoSize = true;
            toolLabel.BackColor = Color.Transparent;
            toolLabel.Font = new Font("", 9F);
            toolLabel.ForeColor = Color.Black;
            toolLabel.IsLocalizable = true;
            toolLabel.LabelType = LabelType.Normal;
            toolLabel.Location = new Point(3, 38);
            toolLabel.LocKey = "";
            toolLabel.Name = "";
            toolLabel.Size = new Size(133, 15);
            toolLabel.TabIndex = 2;
            toolLabel.Text = "";
            toolLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            toolLabel.UseScrollBar = false;
            toolLabel.VisualTheme = StyleTheme.Light;
            // 
            // phaseLabel
            // 
            phaseLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            phaseLabel.AutoSize = true;
            phaseLabel.BackColor = Color.Transparent;
            phaseLabel.Font = new Font("", 9F);
            phaseLabel.ForeColor = Color.Black;
            phaseLabel.IsLocalizable = true;
            phaseLabel.LabelType = LabelType.Normal;
            phaseLabel.Location = new Point(3, 68);
            phaseLabel.LocKey = "";
            phaseLabel.Name = "";
            phaseLabel.Size = new Size(133, 15);
            phaseLabel.TabIndex = 4;
            phaseLabel.Text = "";
            phaseLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            phaseLabel.UseScrollBar = false;
            phaseLabel.VisualTheme = StyleTheme.Light;
            // 
            // toleranceLabel
            // 
            toleranceLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            toleranceLabel.AutoSize = true;
            toleranceLabel.BackColor = Color.Transparent;
            toleranceLabel.Font = new Font("", 9F);
            toleranceLabel.ForeColor = Color.Black;
            toleranceLabel.IsLocalizable = true;
            toleranceLabel.LabelType = LabelType.Normal;
            toleranceLabel.Location = new Point(3, 98);
            toleranceLabel.LocKey = "";
            toleranceLabel.Name = "";
            toleranceLabel.Size = new Size(133, 15);
            toleranceLabel.TabIndex = 6;
            toleranceLabel.Text = "";
            toleranceLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            toleranceLabel.UseScrollBar = false;
            toleranceLabel.VisualTheme = StyleTheme.Light;
            // 
            // myMarkToolLabel
            // 
            this.myMarkToolLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myMarkToolLabel.AutoSize = true;
            this.myMarkToolLabel.BackColor = Color.Transparent;
            this.myMarkToolLabel.Font = new Font("", 9F);
            this.myMarkToolLabel.ForeColor = Color.Black;
            this.myMarkToolLabel.IsLocalizable = true;
            this.myMarkToolLabel.LabelType = LabelType.Normal;
            this.myMarkToolLabel.Location = new Point(285, 38);
            this.myMarkToolLabel.LocKey = "";
            this.myMarkToolLabel.Margin = new Padding(18, 0, 3, 0);
            this.myMarkToolLabel.Name = "";
            this.myMarkToolLabel.Size = new Size(133, 15);
            this.myMarkToolLabel.TabIndex = 10;
            this.myMarkToolLabel.Text = "";
            this.myMarkToolLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMarkToolLabel.UseScrollBar = false;
            this.myMarkToolLabel.VisualTheme = StyleTheme.Light;
            // 
            // myMarkPhaseLabel
            // 
            this.myMarkPhaseLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myMarkPhaseLabel.AutoSize = true;
            this.myMarkPhaseLabel.BackColor = Color.Transparent;
            this.myMarkPhaseLabel.Font = new Font("", 9F);
            this.myMarkPhaseLabel.ForeColor = Color.Black;
            this.myMarkPhaseLabel.IsLocalizable = true;
            this.myMarkPhaseLabel.LabelType = LabelType.Normal;
            this.myMarkPhaseLabel.Location = new Point(285, 68);
            this.myMarkPhaseLabel.LocKey = "";
            this.myMarkPhaseLabel.Margin = new Padding(18, 0, 3, 0);
            this.myMarkPhaseLabel.Name = "";
            this.myMarkPhaseLabel.Size = new Size(133, 15);
            this.myMarkPhaseLabel.TabIndex = 12;
            this.myMarkPhaseLabel.Text = "";
            this.myMarkPhaseLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMarkPhaseLabel.UseScrollBar = false;
            this.myMarkPhaseLabel.VisualTheme = StyleTheme.Light;
            // 
            // myLayoutPanel
            // 
            this.myLayoutPanel.AutoSize = true;
            this.myLayoutPanel.ColumnCount = 5;
            this.myLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.myLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.myLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            this.myLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.myLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.myLayoutPanel.Controls.Add(this.myMarkToolCombo, 4, 1);
            this.myLayoutPanel.Controls.Add(this.myMarkPhaseCombo, 4, 2);
            this.myLayoutPanel.Controls.Add(this.myMarkPhaseLabel, 3, 2);
            this.myLayoutPanel.Controls.Add(this.myMarkToolLabel, 3, 1);
            this.myLayoutPanel.Controls.Add(this.myMarkingChk, 3, 0);
            this.myLayoutPanel.Controls.Add(this.myReplaceExistingToolpathChk, 0, 4);
            this.myLayoutPanel.Controls.Add(this.myTolSpn, 1, 3);
            this.myLayoutPanel.Controls.Add(toleranceLabel, 0, 3);
            this.myLayoutPanel.Controls.Add(this.myPhaseCombo, 1, 2);
            this.myLayoutPanel.Controls.Add(this.myToolCombo, 1, 1);
            this.myLayoutPanel.Controls.Add(this.mySourceCombo, 1, 0);
            this.myLayoutPanel.Controls.Add(phaseLabel, 0, 2);
            this.myLayoutPanel.Controls.Add(toolLabel, 0, 1);
            this.myLayoutPanel.Controls.Add(sourceLabel, 0, 0);
            this.myLayoutPanel.Dock = DockStyle.Fill;
            this.myLayoutPanel.Location = new Point(0, 0);
            this.myLayoutPanel.Name = "";
            this.myLayoutPanel.RowCount = 6;
            this.myLayoutPanel.RowStyles.Add(new RowStyle());
            this.myLayoutPanel.RowStyles.Add(new RowStyle());
            this.myLayoutPanel.RowStyles.Add(new RowStyle());
            this.myLayoutPanel.RowStyles.Add(new RowStyle());
            this.myLayoutPanel.RowStyles.Add(new RowStyle());
            this.myLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.myLayoutPanel.Size = new Size(541, 155);
            this.myLayoutPanel.TabIndex = 0;
            // 
            // myMarkToolCombo
            // 
            this.myMarkToolCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myMarkToolCombo.BackColor = Color.White;
            this.myMarkToolCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.myMarkToolCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myMarkToolCombo.Font = new Font("", 9F);
            this.myMarkToolCombo.ForeColor = Color.Black;
            this.myMarkToolCombo.FormattingEnabled = true;
            this.myMarkToolCombo.Items.AddRange(new object[] { "" });
            this.myMarkToolCombo.Location = new Point(424, 34);
            this.myMarkToolCombo.Name = "";
            this.myMarkToolCombo.Size = new Size(114, 24);
            this.myMarkToolCombo.TabIndex = 11;
            this.myMarkToolCombo.VisualTheme = StyleTheme.Light;
            // 
            // myMarkPhaseCombo
            // 
            this.myMarkPhaseCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myMarkPhaseCombo.BackColor = Color.White;
            this.myMarkPhaseCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.myMarkPhaseCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myMarkPhaseCombo.Font = new Font("", 9F);
            this.myMarkPhaseCombo.ForeColor = Color.Black;
            this.myMarkPhaseCombo.FormattingEnabled = true;
            this.myMarkPhaseCombo.Items.AddRange(new object[] { "" });
            this.myMarkPhaseCombo.Location = new Point(424, 64);
            this.myMarkPhaseCombo.Name = "";
            this.myMarkPhaseCombo.SelectedID = -1;
            this.myMarkPhaseCombo.Size = new Size(114, 24);
            this.myMarkPhaseCombo.TabIndex = 13;
            this.myMarkPhaseCombo.VisualTheme = StyleTheme.Light;
            // 
            // myMarkingChk
            // 
            this.myMarkingChk.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myMarkingChk.AutoSize = true;
            this.myMarkingChk.BackColor = Color.Transparent;
            this.myMarkingChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
            this.myMarkingChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
            this.myMarkingChk.Checked = true;
            this.myMarkingChk.CheckState = CheckState.Checked;
            this.myLayoutPanel.SetColumnSpan(this.myMarkingChk, 2);
            this.myMarkingChk.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myMarkingChk.Font = new Font("", 9F);
            this.myMarkingChk.ForeColor = Color.Black;
            this.myMarkingChk.GradientBottom = Color.FromArgb(22, 79, 142);
            this.myMarkingChk.GradientTop = Color.FromArgb(0, 157, 224);
            this.myMarkingChk.Location = new Point(270, 3);
            this.myMarkingChk.LocKey = "";
            this.myMarkingChk.Name = "";
            this.myMarkingChk.Size = new Size(145, 25);
            this.myMarkingChk.TabIndex = 9;
            this.myMarkingChk.Text = "";
            this.myMarkingChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMarkingChk.UseVisualStyleBackColor = false;
            this.myMarkingChk.VisualTheme = StyleTheme.Light;
            this.myMarkingChk.CheckedChanged += new EventHandler(this.onMarkingDrills);
            // 
            // myReplaceExistingToolpathChk
            // 
            this.myReplaceExistingToolpathChk.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myReplaceExistingToolpathChk.AutoSize = true;
            this.myReplaceExistingToolpathChk.BackColor = Color.Transparent;
            this.myReplaceExistingToolpathChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
            this.myReplaceExistingToolpathChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
            this.myReplaceExistingToolpathChk.Checked = true;
            this.myReplaceExistingToolpathChk.CheckState = CheckState.Checked;
            this.myLayoutPanel.SetColumnSpan(this.myReplaceExistingToolpathChk, 5);
            this.myReplaceExistingToolpathChk.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myReplaceExistingToolpathChk.Font = new Font("", 9F);
            this.myReplaceExistingToolpathChk.ForeColor = Color.Black;
            this.myReplaceExistingToolpathChk.GradientBottom = Color.FromArgb(22, 79, 142);
            this.myReplaceExistingToolpathChk.GradientTop = Color.FromArgb(0, 157, 224);
            this.myReplaceExistingToolpathChk.Location = new Point(3, 123);
            this.myReplaceExistingToolpathChk.LocKey = "";
            this.myReplaceExistingToolpathChk.Name = "";
            this.myReplaceExistingToolpathChk.Size = new Size(220, 25);
            this.myReplaceExistingToolpathChk.TabIndex = 8;
            this.myReplaceExistingToolpathChk.Text = "";
            this.myReplaceExistingToolpathChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myReplaceExistingToolpathChk.UseVisualStyleBackColor = false;
            this.myReplaceExistingToolpathChk.VisualTheme = StyleTheme.Light;
            // 
            // myTolSpn
            // 
            this.myTolSpn.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myTolSpn.BackColor = Color.White;
            this.myTolSpn.Font = new Font("", 9F);
            this.myTolSpn.ForeColor = Color.Black;
            this.myTolSpn.Increment = 0D;
            this.myTolSpn.Location = new Point(142, 94);
            this.myTolSpn.Maximum = 0.1D;
            this.myTolSpn.MeasureType = MeasureType.Length;
            this.myTolSpn.Minimum = 0.001D;
            this.myTolSpn.Name = "";
            this.myTolSpn.Size = new Size(114, 23);
            this.myTolSpn.TabIndex = 7;
            this.myTolSpn.UserValue = 0.001D;
            this.myTolSpn.ValueType = ValueRangeType.Positive;
            // 
            // myPhaseCombo
            // 
            this.myPhaseCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myPhaseCombo.BackColor = Color.White;
            this.myPhaseCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.myPhaseCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myPhaseCombo.Font = new Font("", 9F);
            this.myPhaseCombo.ForeColor = Color.Black;
            this.myPhaseCombo.FormattingEnabled = true;
            this.myPhaseCombo.Items.AddRange(new object[] { "" });
            this.myPhaseCombo.Location = new Point(142, 64);
            this.myPhaseCombo.Name = "";
            this.myPhaseCombo.SelectedID = -1;
            this.myPhaseCombo.Size = new Size(114, 24);
            this.myPhaseCombo.TabIndex = 5;
            this.myPhaseCombo.VisualTheme = StyleTheme.Light;
            // 
            // myToolCombo
            // 
            this.myToolCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myToolCombo.BackColor = Color.White;
            this.myToolCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.myToolCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myToolCombo.Font = new Font("", 9F);
            this.myToolCombo.ForeColor = Color.Black;
            this.myToolCombo.FormattingEnabled = true;
            this.myToolCombo.Items.AddRange(new object[] { "" });
            this.myToolCombo.Location = new Point(142, 34);
            this.myToolCombo.Name = "";
            this.myToolCombo.Size = new Size(114, 24);
            this.myToolCombo.TabIndex = 3;
            this.myToolCombo.VisualTheme = StyleTheme.Light;
            // 
            // mySourceCombo
            // 
            this.mySourceCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.mySourceCombo.BackColor = Color.White;
            this.mySourceCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.mySourceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mySourceCombo.Font = new Font("", 9F);
            this.mySourceCombo.ForeColor = Color.Black;
            this.mySourceCombo.FormattingEnabled = true;
            this.mySourceCombo.Items.AddRange(new object[] { "", "" });
            this.mySourceCombo.Location = new Point(142, 3);
            this.mySourceCombo.Name = "";
            this.mySourceCombo.SelectedID = -1;
            this.mySourceCombo.Size = new Size(114, 24);
            this.mySourceCombo.TabIndex = 1;
            this.mySourceCombo.VisualTheme = StyleTheme.Light;
            // 
            // FormDrillToolpath
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.myLayoutPanel);
            this.Name = "";
            this.Size = new Size(541, 155);
            this.myLayoutPanel.ResumeLayout(false);
            this.myLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this.myTolSpn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #region Methods

        /// <summary>Initialize the drills component with the given collection</summary>
        /// <param name="theObjects">The collection of drills</param>
        public void InitSourceObjects(BaseDescriptorObject[] theObjects)
        {
            // InitObjects replaces the items with the given descriptors, and the chosen source is
            // then read and written as an ID through SourceObjectID.
            mySourceCombo.InitObjects(theObjects);
            // The drop-down width is recomputed after every refill so the longest entry fits.
            mySourceCombo.DropDownWidth = FormTechDialog.DynamicDropDownWidth(mySourceCombo);
        }

        /// <summary>Update the drilling and marking tools</summary>
        /// <param name="theDrillTools">The available drilling tools</param>
        /// <param name="theMarkTools">The available marking tools</param>
        public void UpdateToolsObjects(object[] theDrillTools, object[] theMarkTools)
        {
            // Both selections are read before the lists are cleared, because Clear drops the
            // current selection. After the refill, each previous item is selected again if it is
            // still present, otherwise the first item.
            object aLastMarkTool = myMarkToolCombo.SelectedItem;
            object aLastTool = Tool;
            myToolCombo.Items.Clear();
            // A null or empty list leaves the combo empty with no selection, so Tool returns null
            // afterwards. The marking list below is handled the same way.
            if ((theDrillTools != null) && theDrillTools.Length > 0)
            {
                myToolCombo.Items.AddRange(theDrillTools);
                if (aLastTool != null)
                {
                    // Contains and the SelectedItem assignment compare with Equals, so the
                    // selection survives a refill when the new array holds an equal object, not
                    // only the same instance.
                    if (myToolCombo.Items.Contains(aLastTool))
                    {
                        myToolCombo.SelectedItem = aLastTool;
                    }
                    else
                    {
                        myToolCombo.SelectedIndex = 0;
                    }
                }
                else
                {
                    myToolCombo.SelectedIndex = 0;
                }
            }
            myToolCombo.DropDownWidth = FormTechDialog.DynamicDropDownWidth(myToolCombo);

            myMarkToolCombo.Items.Clear();
            if ((theMarkTools != null) && theMarkTools.Length > 0)
            {
                myMarkToolCombo.Items.AddRange(theMarkTools);
                if (aLastMarkTool != null)
                {
                    // The same item is looked up by equality, so the marking tool is restored only
                    // if the new list holds an equal object.
                    myMarkToolCombo.SelectedIndex = myMarkToolCombo.Items.Contains(aLastMarkTool)
                                                        ? myMarkToolCombo.Items.IndexOf(aLastMarkTool)
                                                        : 0;
                }
                else
                {
                    myMarkToolCombo.SelectedIndex = 0;
                }
            }
            myMarkToolCombo.DropDownWidth = FormTechDialog.DynamicDropDownWidth(myMarkToolCombo);
        }

        /// <summary>
        /// Each key is found by its position in Items, and its flag decides whether that entry can
        /// be picked: true enables it, false disables it. Example: Items [T1, C1, C2], flags {C1:
        /// true, C2: false} and a previous index of 1 leave C2 disabled and C1 selected.
        /// </summary>
        public void SetAvailableTools(Dictionary<ToolClass, bool> theObjects)
        {
            // The previous index is kept because disabling items can change what is shown. Any
            // index of 0 or less, including -1 for no selection, falls back to the first item.
            int aselected = myToolCombo.SelectedIndex;
            foreach (KeyValuePair<ToolClass, bool> pair in theObjects)
            {
                // The flag is negated because DisableItem takes true to disable the entry.
                myToolCombo.DisableItem(myToolCombo.Items.IndexOf(pair.Key), !pair.Value);
            }
            if (myToolCombo.Items.Count > 0)
            {
                if (aselected > 0)
                {
                    myToolCombo.SelectedIndex = aselected;
                }
                else
                {
                    myToolCombo.SelectedIndex = 0;
                }
            }
            // The repaint makes the new enabled states visible at once in the drawn list.
            myToolCombo.Refresh();
        }

        /// <summary>
        /// Example: with no selection and flags {M1: false, M2: true, M3: true} in that order, M1
        /// is disabled, M2 is selected and M3 is only enabled. If every flag is false, nothing is
        /// selected and MarkTool stays null.
        /// </summary>
        public void SetAvailableMarkTools(Dictionary<ToolClass, bool> theObjects)
        {
            // Only auto-select when nothing is selected yet. The first enabled tool in dictionary
            // order becomes the selection, and a user's existing choice is left alone even if it
            // is now disabled.
            bool changeSelection = myMarkToolCombo.SelectedIndex < 0;
            foreach (KeyValuePair<ToolClass, bool> pair in theObjects)
            {
                myMarkToolCombo.DisableItem(myMarkToolCombo.Items.IndexOf(pair.Key), !pair.Value);
                if (pair.Value)
                {
                    if (changeSelection)
                    {
                        myMarkToolCombo.SelectedIndex = myMarkToolCombo.Items.IndexOf(pair.Key);
                        changeSelection = false;
                    }
                }
            }
            myMarkToolCombo.Refresh();
        }

        /// <summary>
        /// The plain tool objects come first in the list and the tool classes after them.
        /// SetAvailableTools must run after both are added because it finds each class by its index
        /// in Items.
        /// </summary>
        public void InitToolsObjects(Dictionary<ToolClass, bool> theObjects,
                                     Dictionary<ToolClass, bool> theMarkObjects,
                                     object[] theToolObjects)
        {
            // Example: tool objects [T1, T2] and classes {C1: true, C2: false} give Items [T1, T2,
            // C1, C2]. C2 is then disabled and T1 is selected, because the index after Clear is
            // -1. If theObjects is null or empty, theToolObjects are not added either and the
            // combo stays empty.
            myToolCombo.Items.Clear();
            List<ToolClass> tempList = new List<ToolClass>();
            if (theObjects != null && theObjects.Count > 0)
            {
                tempList.AddRange(theObjects.Keys);
                myToolCombo.Items.AddRange(theToolObjects);
                myToolCombo.Items.AddRange(tempList.ToArray());
                SetAvailableTools(theObjects);
            }
            myToolCombo.DropDownWidth = FormTechDialog.DynamicDropDownWidth(myToolCombo);

            // Clearing the marking list resets its selection to -1, so SetAvailableMarkTools then
            // picks the first enabled marking class.
            myMarkToolCombo.Items.Clear();
            if (theMarkObjects != null && theMarkObjects.Count > 0)
            {
                // tempList is reused for the marking keys, so it is cleared first to avoid
                // carrying over the drilling classes.
                tempList.Clear();
                tempList.AddRange(theMarkObjects.Keys);
                myMarkToolCombo.Items.AddRange(tempList.ToArray());
                SetAvailableMarkTools(theMarkObjects);
            }
            myMarkToolCombo.DropDownWidth = FormTechDialog.DynamicDropDownWidth(myMarkToolCombo);
        }

        /// <summary>Fill both the Drilling and Marking phase combo box with the given objects</summary>
        /// <param name="theObjects">The objects to fill the phase combo boxes</param>
        public void InitPhaseObjects(BaseDescriptorObject[] theObjects)
        {
            // The same descriptor array fills both combos, so drilling and marking offer the same
            // phases, and each combo gets its own drop-down width.
            myPhaseCombo.InitObjects(theObjects);
            myPhaseCombo.DropDownWidth = FormTechDialog.DynamicDropDownWidth(myPhaseCombo);

            myMarkPhaseCombo.InitObjects(theObjects);
            myMarkPhaseCombo.DropDownWidth = FormTechDialog.DynamicDropDownWidth(myMarkPhaseCombo);
        }

        /// <summary>
        /// Only the four inputs in column 1 are resized, and each keeps its height. The marking
        /// combos keep their designer width.
        /// </summary>
        private void adjustComboboxWidth(int theWidth)
        {
            myPhaseCombo.Size = new Size(theWidth, myPhaseCombo.Size.Height);
            myToolCombo.Size = new Size(theWidth, myToolCombo.Size.Height);
            myTolSpn.Size = new Size(theWidth, myTolSpn.Size.Height);

            mySourceCombo.Size = new Size(theWidth, mySourceCombo.Size.Height);
        }

        /// <summary>
        /// The marking tool and phase can be edited only while marking is checked.
        /// </summary>
        private void onMarkingDrills(object sender, EventArgs e)
        {
            // Only the enabled state changes here. The marking phase keeps its selected ID, so
            // MarkPhaseID still returns it while marking is off.
            myMarkToolCombo.Enabled = myMarkingChk.Checked;
            myMarkPhaseCombo.Enabled = myMarkingChk.Checked;
        }

        #endregion
        #region Properties

        /// <summary>Get/set the visibility for the drilling marking</summary>
        public bool EnableMarkingDrills
        {
            set
            {
                // All marking controls follow the same value, while the grid keeps columns 3 and 4
                // in place when they are hidden.
                myMarkToolLabel.Visible = value;
                myMarkPhaseLabel.Visible = value;
                myMarkingChk.Visible = value;
                myMarkToolCombo.Visible = value;
                // Hiding the marking controls also switches marking off, and showing them switches
                // it on.
                DoMarkDrills = value;
                if (value)
                {
                    // The narrower width of 114 leaves room for the marking column. With marking
                    // hidden, column 4 shrinks to auto size and the left combos widen to 190.
                    adjustComboboxWidth(114);
                    // Column 4 holds the marking tool and phase combos, and column 3 holds their
                    // labels.
                    myLayoutPanel.ColumnStyles[4] = new ColumnStyle(SizeType.Percent, 50);
                }
                else
                {
                    adjustComboboxWidth(190);
                    myLayoutPanel.ColumnStyles[4] = new ColumnStyle();
                }
                myMarkPhaseCombo.Visible = value;
            }
            // This reports whether the marking controls are shown, not whether marking is checked.
            // Use DoMarkDrills for that.
            get { return myMarkingChk.Visible; }
        }

        /// <summary>The numeric ID of the drill object.</summary>
        public int SourceObjectID
        {
            // This is the combo's numeric ID, not a list index. The designer sets it to -1 before
            // InitObjects runs.
            get { return mySourceCombo.SelectedID; }
            set { mySourceCombo.SelectedID = value; }
        }

        /// <summary>The selected tool object.</summary>
        public object Tool
        {
            // After InitToolsObjects the selected item may be either one of the plain tool objects
            // or a ToolClass key, so callers get whichever object is selected.
            get { return myToolCombo.SelectedItem; }
            set { myToolCombo.SelectedItem = value; }
        }

        /// <summary>The technology (phase) to use for the drilling operation.</summary>
        public int PhaseID
        {
            // PhaseID and MarkPhaseID read separate combos, so the two phases can differ even
            // though both lists hold the same objects.
            get { return myPhaseCombo.SelectedID; }
            set { myPhaseCombo.SelectedID = value; }
        }

        /// <summary>Get/Set whether to mark drills after (or instead) of drilling.</summary>
        public bool DoMarkDrills
        {
            get { return myMarkingChk.Checked; }
            set
            {
                myMarkingChk.Checked = value;
                // The handler is called directly because CheckedChanged fires only on a real
                // change. This keeps the enabled state of the marking combos in step even when the
                // value is set to what it already was.
                onMarkingDrills(this, EventArgs.Empty);
            }
        }

        /// <summary>The selected tool object.</summary>
        public object MarkTool
        {
            get
            {
                // A selected marking tool that has been disabled is reported as null, so callers
                // must handle a null MarkTool even when the combo shows an item.
                if ((myMarkToolCombo.SelectedItem != null)
                    && myMarkToolCombo.GetItemEnabled(myMarkToolCombo.Items.IndexOf(myMarkToolCombo.SelectedItem)))
                {
                    return myMarkToolCombo.SelectedItem;
                }
                else
                {
                    return null;
                }
            }
            // The setter does not check the enabled state, so after assigning a disabled tool the
            // getter still returns null.
            set { myMarkToolCombo.SelectedItem = value; }
        }

        /// <summary>The technology (phase) to use for the marking operation.</summary>
        public int MarkPhaseID
        {
            get { return myMarkPhaseCombo.SelectedID; }
            set { myMarkPhaseCombo.SelectedID = value; }
        }

        /// <summary>The tolerance of the path.</summary>
        public double Tolerance
        {
            // The designer limits the value to a length from 0.001 to 0.1.
            get { return myTolSpn.Value; }
            set { myTolSpn.Value = value; }
        }

        /// <summary>Get/Set whether old toolpath defined for drills is removed.</summary>
        public bool IsRemoveExisting
        {
            // The designer starts this box checked, so existing toolpaths are replaced unless a
            // caller clears it.
            get { return myReplaceExistingToolpathChk.Checked; }
            set { myReplaceExistingToolpathChk.Checked = value; }
        }

        #endregion

        /// <summary>
        /// This applies the same enabled state to every input, including the marking combos.
        /// </summary>
        public void SetIsRunning(bool isRunning)
        {
            mySourceCombo.Enabled = !isRunning;
            myToolCombo.Enabled = !isRunning;
            myPhaseCombo.Enabled = !isRunning;
            myTolSpn.Enabled = !isRunning;
            myReplaceExistingToolpathChk.Enabled = !isRunning;
            myMarkingChk.Enabled = !isRunning;
            myMarkToolCombo.Enabled = !isRunning;
            myMarkPhaseCombo.Enabled = !isRunning;
        }

        #region Embedding in the technology dialog
        /// <summary>
        /// Shows or hides the panel's own options that the technology dialog sets itself (replacing
        /// existing toolpaths).
        /// </summary>
        public void SetVisibilityFlags(bool theVisible)
        {
            // Only visibility changes here. The check box keeps its Checked value, so
            // IsRemoveExisting still returns it while the box is hidden.
            myReplaceExistingToolpathChk.Visible = theVisible;
        }
        #endregion
    }
}
