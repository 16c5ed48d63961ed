using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.CPro2DBase.UI
{
    public class FormCreateDrillHole : FormCreateGeomBase
    {
        public FormCreateDrillHole()
        {
          InitializeComponent();
        }

        private System.ComponentModel.IContainer components;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myMarkDrillGroupBox;
        private System.Windows.Forms.TableLayoutPanel myMarkDrillLayoutPanel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myMarkDrillCheckBox;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myMarkDrillLableTool;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myMarkDrillLablePhase;
        private GALDELIO.Core.UI.Common.ControlObjectComboBox myMarkDrillComboBoxTool;
        private GALDELIO.Core.UI.Common.ControlObjectComboBox myMarkDrillComboBoxPhase;

        #region Windows Form Designer generated code

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            myMarkDrillGroupBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            myMarkDrillLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            myMarkDrillCheckBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            myMarkDrillLableTool = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            myMarkDrillLablePhase = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            myMarkDrillComboBoxTool = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
            myMarkDrillComboBoxPhase = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
            myMainPanel.SuspendLayout();
            SuspendLayout();
            //
            // myGeomControl
            //
            myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.PhaseSelector | GeomLayoutParametes.ToolSelector
                    | GeomLayoutParametes.UserPanel | GeomLayoutParametes.CoordinatSystem | GeomLayoutParametes.CenterInput;
            myGeomControl.Size = new System.Drawing.Size(400, 264);
            //
            // myBaseMainPanel
            //
            ((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)this).myBaseMainPanel.Size = new System.Drawing.Size(400, 211);
            //
            // myMainPanel
            //
            myMainPanel.Size = new System.Drawing.Size(400, 264);
            //
            // myMarkDrillGroupBox
            //
            myMarkDrillGroupBox.Dock = DockStyle.Fill;
            myMarkDrillGroupBox.BackColor = Color.Transparent;
            myMarkDrillGroupBox.AutoSize = true;
            myMarkDrillGroupBox.Name = "myMarkDrillGroupBox";
            myMarkDrillGroupBox.ForeColor = Color.Black;
            myMarkDrillGroupBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            myMarkDrillGroupBox.LocKey = "$TXT_DRILLHOLE_CAPTION";
            myMarkDrillGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            myMarkDrillGroupBox.VisualTheme = StyleTheme.Metro;
            myMarkDrillGroupBox.Text = "##Drill hole##";
            myMarkDrillGroupBox.BorderColor = Color.FromArgb(165, 165, 165);
            myMarkDrillGroupBox.DisableColor = Color.FromArgb(204, 204, 204);
            myMarkDrillGroupBox.Controls.Add(myMarkDrillLayoutPanel);
            myGeomControl.AddGroupBox(myMarkDrillGroupBox);
            //
            // myMarkDrillLayoutPanel
            //
            // (docked at the top: filling the self-sizing group box, Mono grew both without end and pushed the centre off the form)
            myMarkDrillLayoutPanel.Dock = DockStyle.Top;
            myMarkDrillLayoutPanel.AutoSize = true;
            myMarkDrillLayoutPanel.RowCount = 3;
            myMarkDrillLayoutPanel.RowStyles.Add(new RowStyle());
            myMarkDrillLayoutPanel.RowStyles.Add(new RowStyle());
            myMarkDrillLayoutPanel.RowStyles.Add(new RowStyle());
            myMarkDrillLayoutPanel.ColumnCount = 2;
            myMarkDrillLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            myMarkDrillLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            myMarkDrillLayoutPanel.Name = "myMarkDrillLayoutPanel";
            myMarkDrillLayoutPanel.Controls.Add(myMarkDrillCheckBox, 0, 0);
            myMarkDrillLayoutPanel.SetColumnSpan(myMarkDrillCheckBox, 2);
            myMarkDrillLayoutPanel.Controls.Add(myMarkDrillLableTool, 0, 1);
            myMarkDrillLayoutPanel.Controls.Add(myMarkDrillLablePhase, 0, 2);
            myMarkDrillLayoutPanel.Controls.Add(myMarkDrillComboBoxTool, 1, 1);
            myMarkDrillLayoutPanel.Controls.Add(myMarkDrillComboBoxPhase, 1, 2);
            //
            // myMarkDrillCheckBox
            //
            myMarkDrillCheckBox.Margin = new System.Windows.Forms.Padding(5, 2, 0, 4);
            myMarkDrillCheckBox.Size = new System.Drawing.Size(45, 15);
            myMarkDrillCheckBox.AutoSize = true;
            myMarkDrillCheckBox.Name = "myMarkDrillCheckBox";
            myMarkDrillCheckBox.ForeColor = Color.Black;
            myMarkDrillCheckBox.BackColor = Color.Transparent;
            myMarkDrillCheckBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            myMarkDrillCheckBox.LocKey = "$TXT_ACTIVE";
            myMarkDrillCheckBox.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
            myMarkDrillCheckBox.ButtonContourColor = Color.FromArgb(165, 165, 165);
            myMarkDrillCheckBox.GradientTop = Color.FromArgb(0, 157, 224);
            myMarkDrillCheckBox.GradientBottom = Color.FromArgb(22, 79, 142);
            myMarkDrillCheckBox.DisableForeColor = Color.FromArgb(204, 204, 204);
            myMarkDrillCheckBox.VisualTheme = StyleTheme.Metro;
            myMarkDrillCheckBox.UseVisualStyleBackColor = false;
            myMarkDrillCheckBox.Checked = true;
            myMarkDrillCheckBox.CheckState = CheckState.Checked;
            myMarkDrillCheckBox.CheckedChanged += new EventHandler(onMarkDrillCheckBoxChecked);
            //
            // myMarkDrillLableTool
            //
            myMarkDrillLableTool.UseScrollBar = false;
            myMarkDrillLableTool.Location = new System.Drawing.Point(3, 7);
            myMarkDrillLableTool.Size = new System.Drawing.Size(14, 15);
            myMarkDrillLableTool.Anchor = (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            myMarkDrillLableTool.AutoSize = true;
            myMarkDrillLableTool.IsLocalizable = true;
            myMarkDrillLableTool.Name = "myMarkDrillLableTool";
            myMarkDrillLableTool.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myMarkDrillLableTool.LabelType = LabelType.LabelStandard;
            myMarkDrillLableTool.BackColor = Color.Transparent;
            myMarkDrillLableTool.ForeColor = Color.Black;
            myMarkDrillLableTool.Font = new System.Drawing.Font("Segoe UI", 9F);
            myMarkDrillLableTool.LocKey = "$TXT_TOOL";
            myMarkDrillLableTool.VisualTheme = StyleTheme.Metro;
            //
            // myMarkDrillLablePhase
            //
            myMarkDrillLablePhase.UseScrollBar = false;
            myMarkDrillLablePhase.Location = new System.Drawing.Point(3, 7);
            myMarkDrillLablePhase.Size = new System.Drawing.Size(14, 15);
            myMarkDrillLablePhase.Anchor = (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            myMarkDrillLablePhase.AutoSize = true;
            myMarkDrillLablePhase.IsLocalizable = true;
            myMarkDrillLablePhase.Name = "myMarkDrillLablePhase";
            myMarkDrillLablePhase.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myMarkDrillLablePhase.LabelType = LabelType.LabelStandard;
            myMarkDrillLablePhase.BackColor = Color.Transparent;
            myMarkDrillLablePhase.ForeColor = Color.Black;
            myMarkDrillLablePhase.Font = new System.Drawing.Font("Segoe UI", 9F);
            myMarkDrillLablePhase.LocKey = "$TXT_PHASE";
            myMarkDrillLablePhase.VisualTheme = StyleTheme.Metro;
            //
            // myMarkDrillComboBoxPhase
            //
            myMarkDrillComboBoxPhase.Dock = DockStyle.Fill;
            myMarkDrillComboBoxPhase.DrawMode = DrawMode.OwnerDrawVariable;
            myMarkDrillComboBoxPhase.BackColor = Color.White;
            myMarkDrillComboBoxPhase.Margin = new System.Windows.Forms.Padding(0, 3, 3, 6);
            myMarkDrillComboBoxPhase.VisualTheme = StyleTheme.Metro;
            myMarkDrillComboBoxPhase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            myMarkDrillComboBoxPhase.Name = "myMarkDrillComboBoxPhase";
            myMarkDrillComboBoxPhase.FormattingEnabled = true;
            myMarkDrillComboBoxPhase.ForeColor = Color.Black;
            myMarkDrillComboBoxPhase.Font = new System.Drawing.Font("Segoe UI", 9F);
            //
            // myMarkDrillComboBoxTool
            //
            myMarkDrillComboBoxTool.Dock = DockStyle.Fill;
            myMarkDrillComboBoxTool.DrawMode = DrawMode.OwnerDrawVariable;
            myMarkDrillComboBoxTool.BackColor = Color.White;
            myMarkDrillComboBoxTool.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            myMarkDrillComboBoxTool.VisualTheme = StyleTheme.Metro;
            myMarkDrillComboBoxTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            myMarkDrillComboBoxTool.Name = "myMarkDrillComboBoxTool";
            myMarkDrillComboBoxTool.ForeColor = Color.Black;
            myMarkDrillComboBoxTool.Font = new System.Drawing.Font("Segoe UI", 9F);
            //
            // FormCreateDrillHole
            //
            myUserBtnPanel.Location = new System.Drawing.Point(0, 194);
            myUserBtnPanel.Size = new System.Drawing.Size(177, 41);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(500, 351);
            LocKey = "$CPRO_GEOM_DRILLHOLE";
            MaximumSize = new System.Drawing.Size(800, 351);
            Name = "FormCreateDrillHole";
            myMainPanel.ResumeLayout(false);
            myMainPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitDefault()
        {
            base.InitDefault();
        }

        public bool MarkDrillCheckBoxChecked
        { 
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myMarkDrillCheckBox.Checked; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { myMarkDrillCheckBox.Checked = value; }
        }

        public ToolClass MarkDrillTool
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myMarkDrillComboBoxTool.SelectedItem as ToolClass; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                if (ToolClass.IsValid(value))
                {
                    foreach (ToolClass T in myMarkDrillComboBoxTool.Items)
                    {
                        if (value.IsEqual(T))
                        {
                            myMarkDrillComboBoxTool.SelectedItem = T;
                            break;
                        }
                    }
                }
            }
        }

        public int MarkDrillPhaseID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myMarkDrillComboBoxPhase.SelectedID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { myMarkDrillComboBoxPhase.SelectedID = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitMarkDrillPhases(BaseDescriptorObject[] thePhaseList)
        {
            myMarkDrillComboBoxPhase.InitObjects(thePhaseList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitMarkDrillTools(ToolClass[] theTools)
        {
            myMarkDrillComboBoxTool.Items.Clear();
            if (theTools != null)
            {
                if (theTools.Length > 0)
                {
                    myMarkDrillComboBoxTool.Items.AddRange(theTools);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void onMarkDrillCheckBoxChecked(object sender, EventArgs theArgs)
        {
            if (myMarkDrillCheckBox.Checked)
            {
                myMarkDrillComboBoxTool.Enabled = true;
                myMarkDrillComboBoxPhase.Enabled = true;
            }
            else
            {
                myMarkDrillComboBoxTool.Enabled = false;
                myMarkDrillComboBoxPhase.Enabled = false;
            }
        }
    }
}
