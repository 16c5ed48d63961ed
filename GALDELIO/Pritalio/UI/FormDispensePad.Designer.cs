using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Pritalio.UI
{
    public class FormDispensePad : CProBaseForm
    {
        private IContainer components = null;

        public UnitSystemInfo Units
        {
            set
            {
                myMinSizeEdt.UserUnits = value;
                myDistanceEdt.UserUnits = value;
                myAngleEdt.UserUnits = value;
                myMarginEdt.UserUnits = value;
            }
        }

        public Double PadSize
        {
            get { return myMinSizeEdt.UserValue; }
            set { myMinSizeEdt.UserValue = value; }
        }

        public Double DotDistance
        {
            get { return myDistanceEdt.UserValue; }
            set { myDistanceEdt.UserValue = value; }
        }

        public Double GridAngle
        {
            get { return myAngleEdt.UserValue; }
            set { myAngleEdt.UserValue = value; }
        }

        public Double AlgoMargin
        {
            get { return myMarginEdt.UserValue; }
            set { myMarginEdt.UserValue = value; }
        }

        public object Tool
        {
            get { return myToolCombo.SelectedItem; }
            set { myToolCombo.SelectedItem = value; }
        }

        public FormDispensePad()
        {
            InitializeComponent();
        }

        public void InitDefaultValues()
        {
            myMinSizeEdt.UserValue = 0;
            myDistanceEdt.UserValue = 10;
            myAngleEdt.UserValue = 0;
            myMarginEdt.UserValue = 0;
            if (myToolCombo.Items.Count > 0)
                myToolCombo.SelectedIndex = 0;
        }

        public void InitToolObjects(object[] theObjects)
        {
            myToolCombo.Items.Clear();

            if (theObjects != null && theObjects.Length > 0)
            {
                myToolCombo.Items.AddRange(theObjects);
                myToolCombo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The tool class ids whose saved pad parameters are not restored; none are left out.
        /// </summary>
        public static System.Collections.Generic.IList<String> GetIgnoredToolGuids()
        {
            return new String[0];
        }

        public object FindTool(String theClassID)
        {
            object aInstalledTool = null;

            if (myToolCombo.Items.Count > 0 && !string.IsNullOrEmpty(theClassID))
            {
                foreach (ToolClass aItem in myToolCombo.Items)
                {
                    if (aItem != null)
                    {
                        if (aItem.ClassID == theClassID)
                        {
                            aInstalledTool = aItem;
                            break;
                        }
                    }
                }
            }

            return aInstalledTool;
        }

        #region UI event handler

        private void updateMinSize(Object sender, EventArgs e)
        {
            myMinSizeEdt.Minimum = myDistanceEdt.Value + (2 * myMarginEdt.Value);
        }

        #endregion

        #region Dispose region

        protected override void Dispose(Boolean disposing)
        {
            if (disposing == true && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1122:UseStringEmptyForEmptyStrings", Justification = "Designer generated code")]
        private void InitializeComponent()
        {
            CProLabel myMinSizeLbl;
            CProLabel myDistanceLbl;
            CProLabel myGridAngleLbl;
            TableLayoutPanel myBaseTable;
            CProLabel myToolLbl;
            CProLabel myMarginLbl;
            this.myMinSizeEdt = new CProNumericUpDown();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.myOKBtn = new CProButton();
            this.myCancelBtn = new CProButton();
            this.myMarginEdt = new CProNumericUpDown();
            this.myAngleEdt = new CProNumericUpDown();
            this.myDistanceEdt = new CProNumericUpDown();
            this.myToolCombo = new CProComboBox();
            myMinSizeLbl = new CProLabel();
            myDistanceLbl = new CProLabel();
            myGridAngleLbl = new CProLabel();
            myBaseTable = new TableLayoutPanel();
            myToolLbl = new CProLabel();
            myMarginLbl = new CProLabel();
            this.myBaseMainPanel.SuspendLayout();
            myBaseTable.SuspendLayout();
            ((ISupportInitialize)(this.myMinSizeEdt)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.myMarginEdt)).BeginInit();
            ((ISupportInitialize)(this.myAngleEdt)).BeginInit();
            ((ISupportInitialize)(this.myDistanceEdt)).BeginInit();
            this.SuspendLayout();

            //
            // myBaseMainPanel
            //
            this.myBaseMainPanel.Controls.Add(myBaseTable);
            this.myBaseMainPanel.Size = new System.Drawing.Size(459, 174);

            //
            // myMinSizeLbl
            //  
            myMinSizeLbl.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
            myMinSizeLbl.AutoSize = true;
            myMinSizeLbl.BackColor = System.Drawing.Color.Transparent;
            myMinSizeLbl.Font = new System.Drawing.Font("tahoma", 9F);
            myMinSizeLbl.ForeColor = System.Drawing.Color.Black;
            myMinSizeLbl.IsLocalizable = true;
            myMinSizeLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            myMinSizeLbl.Location = new System.Drawing.Point(37, 7);
            myMinSizeLbl.LocKey = "STR_FORM_DISPENSE_COMMON_0005";
            myMinSizeLbl.Name = "myMinSizeLbl";
            myMinSizeLbl.Size = new System.Drawing.Size(81, 15);
            myMinSizeLbl.TabIndex = 0;
            myMinSizeLbl.Text = "Min size:";
            myMinSizeLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myMinSizeLbl.UseScrollBar = false;
            myMinSizeLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // myDistanceLbl
            //
            myDistanceLbl.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
            myDistanceLbl.AutoSize = true;
            myDistanceLbl.BackColor = System.Drawing.Color.Transparent;
            myDistanceLbl.Font = new System.Drawing.Font("tahoma", 9F);
            myDistanceLbl.ForeColor = System.Drawing.Color.Black;
            myDistanceLbl.IsLocalizable = true;
            myDistanceLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            myDistanceLbl.Location = new System.Drawing.Point(3, 66);
            myDistanceLbl.LocKey = "STR_FORM_DISPENSE_COMMON_0006";
            myDistanceLbl.Name = "myDistanceLbl";
            myDistanceLbl.Size = new System.Drawing.Size(115, 15);
            myDistanceLbl.TabIndex = 4;
            myDistanceLbl.Text = "Dot distance:";
            myDistanceLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myDistanceLbl.UseScrollBar = false;
            myDistanceLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // myGridAngleLbl
            //
            myGridAngleLbl.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
            myGridAngleLbl.AutoSize = true;
            myGridAngleLbl.BackColor = System.Drawing.Color.Transparent;
            myGridAngleLbl.Font = new System.Drawing.Font("tahoma", 9F);
            myGridAngleLbl.ForeColor = System.Drawing.Color.Black;
            myGridAngleLbl.IsLocalizable = true;
            myGridAngleLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            myGridAngleLbl.Location = new System.Drawing.Point(19, 95);
            myGridAngleLbl.LocKey = "STR_FORM_DISPENSE_COMMON_0007";
            myGridAngleLbl.Name = "myGridAngleLbl";
            myGridAngleLbl.Size = new System.Drawing.Size(99, 15);
            myGridAngleLbl.TabIndex = 6;
            myGridAngleLbl.Text = "Grid angle:";
            myGridAngleLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myGridAngleLbl.UseScrollBar = false;
            myGridAngleLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // myBaseTable
            //
            myBaseTable.AutoSize = true;
            myBaseTable.ColumnCount = 3;
            myBaseTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            myBaseTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            myBaseTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            myBaseTable.Controls.Add(myToolLbl, 0, 1);
            myBaseTable.Controls.Add(myMinSizeLbl, 0, 0);
            myBaseTable.Controls.Add(this.myMinSizeEdt, 1, 0);
            myBaseTable.Controls.Add(this.flowLayoutPanel1, 2, 0);
            myBaseTable.Controls.Add(myMarginLbl, 0, 4);
            myBaseTable.Controls.Add(myGridAngleLbl, 0, 3);
            myBaseTable.Controls.Add(myDistanceLbl, 0, 2);
            myBaseTable.Controls.Add(this.myMarginEdt, 1, 4);
            myBaseTable.Controls.Add(this.myAngleEdt, 1, 3);
            myBaseTable.Controls.Add(this.myDistanceEdt, 1, 2);
            myBaseTable.Controls.Add(this.myToolCombo, 1, 1);
            myBaseTable.Dock = System.Windows.Forms.DockStyle.Fill;
            myBaseTable.Location = new System.Drawing.Point(0, 26);
            myBaseTable.Name = "myBaseTable";
            myBaseTable.RowCount = 6;
            myBaseTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            myBaseTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            myBaseTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            myBaseTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            myBaseTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            myBaseTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            myBaseTable.Size = new System.Drawing.Size(459, 148);
            myBaseTable.TabIndex = 0;

            //
            // myToolLbl
            //
            myToolLbl.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
            myToolLbl.AutoSize = true;
            myToolLbl.BackColor = System.Drawing.Color.Transparent;
            myToolLbl.Font = new System.Drawing.Font("tahoma", 9F);
            myToolLbl.ForeColor = System.Drawing.Color.Black;
            myToolLbl.IsLocalizable = true;
            myToolLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            myToolLbl.Location = new System.Drawing.Point(56, 36);
            myToolLbl.LocKey = "STR_FORM_DISPENSE_COMMON_0001";
            myToolLbl.Name = "myToolLbl";
            myToolLbl.Size = new System.Drawing.Size(62, 15);
            myToolLbl.TabIndex = 2;
            myToolLbl.Text = "Tool:";
            myToolLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myToolLbl.UseScrollBar = false;
            myToolLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // myMinSizeEdt
            //
            this.myMinSizeEdt.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.myMinSizeEdt.BackColor = System.Drawing.Color.White;
            this.myMinSizeEdt.FixedUnitSystem = true;
            this.myMinSizeEdt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMinSizeEdt.ForeColor = System.Drawing.Color.Black;
            this.myMinSizeEdt.Increment = 0;
            this.myMinSizeEdt.Location = new System.Drawing.Point(124, 3);
            this.myMinSizeEdt.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.myMinSizeEdt.Maximum = 1000000;
            this.myMinSizeEdt.MeasureType = MeasureType.Position;
            this.myMinSizeEdt.Minimum = 0;
            this.myMinSizeEdt.Name = "myMinSizeEdt";
            this.myMinSizeEdt.Size = new System.Drawing.Size(175, 23);
            this.myMinSizeEdt.TabIndex = 1;
            this.myMinSizeEdt.UserUnits = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myMinSizeEdt.UserValue = 0;
            this.myMinSizeEdt.ValueType = ValueRangeType.Positive;
            this.myMinSizeEdt.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.myOKBtn);
            this.flowLayoutPanel1.Controls.Add(this.myCancelBtn);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(312, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            myBaseTable.SetRowSpan(this.flowLayoutPanel1, 5);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(144, 140);
            this.flowLayoutPanel1.TabIndex = 16;

            //
            // myOKBtn
            //
            this.myOKBtn.Anchor = ((AnchorStyles)((AnchorStyles.Left)));
            this.myOKBtn.BackColor = System.Drawing.Color.Transparent;
            this.myOKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.myOKBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myOKBtn.FillColor = System.Drawing.Color.White;
            this.myOKBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myOKBtn.ForeColor = System.Drawing.Color.White;
            this.myOKBtn.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myOKBtn.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myOKBtn.IsLocalizable = true;
            this.myOKBtn.Location = new System.Drawing.Point(12, 5);
            this.myOKBtn.LocKey = "STR_FORM_DISPENSE_COMMON_0003";
            this.myOKBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myOKBtn.Name = "myOKBtn";
            this.myOKBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myOKBtn.PrimaryButton = true;
            this.myOKBtn.Size = new System.Drawing.Size(120, 29);
            this.myOKBtn.SizePolicy = CProButtonStdWidth.Program;
            this.myOKBtn.TabIndex = 0;
            this.myOKBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myOKBtn.UseVisualStyleBackColor = false;
            this.myOKBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // myCancelBtn
            //
            this.myCancelBtn.Anchor = ((AnchorStyles)((AnchorStyles.Left)));
            this.myCancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.myCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.myCancelBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myCancelBtn.FillColor = System.Drawing.Color.White;
            this.myCancelBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myCancelBtn.ForeColor = System.Drawing.Color.Black;
            this.myCancelBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myCancelBtn.GradientTop = System.Drawing.Color.FromArgb(222,222,222);
            this.myCancelBtn.IsLocalizable = true;
            this.myCancelBtn.Location = new System.Drawing.Point(12, 44);
            this.myCancelBtn.LocKey = "STR_FORM_DISPENSE_COMMON_0002";
            this.myCancelBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myCancelBtn.Name = "myCancelBtn";
            this.myCancelBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myCancelBtn.PrimaryButton = false;
            this.myCancelBtn.Size = new System.Drawing.Size(120, 29);
            this.myCancelBtn.SizePolicy = CProButtonStdWidth.Program;
            this.myCancelBtn.TabIndex = 1;
            this.myCancelBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCancelBtn.UseVisualStyleBackColor = false;
            this.myCancelBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // myMarginLbl
            //
            myMarginLbl.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
            myMarginLbl.AutoSize = true;
            myMarginLbl.BackColor = System.Drawing.Color.Transparent;
            myMarginLbl.Font = new System.Drawing.Font("tahoma", 9F);
            myMarginLbl.ForeColor = System.Drawing.Color.Black;
            myMarginLbl.IsLocalizable = true;
            myMarginLbl.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Standard;
            myMarginLbl.Location = new System.Drawing.Point(41, 124);
            myMarginLbl.LocKey = "STR_COMMON_9004";
            myMarginLbl.Name = "myMarginLbl";
            myMarginLbl.Size = new System.Drawing.Size(77, 15);
            myMarginLbl.TabIndex = 8;
            myMarginLbl.Text = "Margin:";
            myMarginLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myMarginLbl.UseScrollBar = false;
            myMarginLbl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // myMarginEdt
            //
            this.myMarginEdt.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.myMarginEdt.BackColor = System.Drawing.Color.White;
            this.myMarginEdt.FixedUnitSystem = true;
            this.myMarginEdt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMarginEdt.ForeColor = System.Drawing.Color.Black;
            this.myMarginEdt.Increment = 0;
            this.myMarginEdt.Location = new System.Drawing.Point(124, 120);
            this.myMarginEdt.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.myMarginEdt.Maximum = 1000000;
            this.myMarginEdt.MeasureType = MeasureType.Position;
            this.myMarginEdt.Minimum = 0;
            this.myMarginEdt.Name = "myMarginEdt";
            this.myMarginEdt.Size = new System.Drawing.Size(175, 23);
            this.myMarginEdt.TabIndex = 9;
            this.myMarginEdt.UserUnits = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myMarginEdt.UserValue = 0;
            this.myMarginEdt.ValueType = ValueRangeType.Positive;
            this.myMarginEdt.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;
            this.myMarginEdt.ValueChanged += new System.EventHandler(this.updateMinSize);

            //
            // myAngleEdt
            //
            this.myAngleEdt.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.myAngleEdt.BackColor = System.Drawing.Color.White;
            this.myAngleEdt.FixedUnitSystem = true;
            this.myAngleEdt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myAngleEdt.ForeColor = System.Drawing.Color.Black;
            this.myAngleEdt.Increment = 0;
            this.myAngleEdt.Location = new System.Drawing.Point(124, 91);
            this.myAngleEdt.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.myAngleEdt.Maximum = 3.6;
            this.myAngleEdt.MeasureType = MeasureType.Angle;
            this.myAngleEdt.Minimum = -3.6;
            this.myAngleEdt.Name = "myAngleEdt";
            this.myAngleEdt.Size = new System.Drawing.Size(175, 23);
            this.myAngleEdt.TabIndex = 7;
            this.myAngleEdt.UserUnits = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myAngleEdt.UserValue = 0;
            this.myAngleEdt.ValueType = ValueRangeType.Positive;
            this.myAngleEdt.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // myDistanceEdt
            //
            this.myDistanceEdt.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.myDistanceEdt.BackColor = System.Drawing.Color.White;
            this.myDistanceEdt.FixedUnitSystem = true;
            this.myDistanceEdt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myDistanceEdt.ForeColor = System.Drawing.Color.Black;
            this.myDistanceEdt.Increment = 0;
            this.myDistanceEdt.Location = new System.Drawing.Point(124, 62);
            this.myDistanceEdt.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.myDistanceEdt.Maximum = 1000000;
            this.myDistanceEdt.MeasureType = MeasureType.Position;
            this.myDistanceEdt.Minimum = 0;
            this.myDistanceEdt.Name = "myDistanceEdt";
            this.myDistanceEdt.Size = new System.Drawing.Size(175, 23);
            this.myDistanceEdt.TabIndex = 5;
            this.myDistanceEdt.UserUnits = new UnitSystemInfo(LengthUnits.Millimeter, AngleUnits.Degrees, TimeUnits.Seconds);
            this.myDistanceEdt.UserValue = 10;
            this.myDistanceEdt.ValueType = ValueRangeType.Positive;
            this.myDistanceEdt.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;
            this.myDistanceEdt.ValueChanged += new EventHandler(this.updateMinSize);

            //
            // myToolCombo
            //
            this.myToolCombo.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.myToolCombo.BackColor = System.Drawing.Color.White;
            this.myToolCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myToolCombo.Font = new System.Drawing.Font("Arial", 9F);
            this.myToolCombo.ForeColor = System.Drawing.Color.Black;
            this.myToolCombo.FormattingEnabled = true;
            this.myToolCombo.Location = new System.Drawing.Point(124, 32);
            this.myToolCombo.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.myToolCombo.Name = "myToolCombo";
            this.myToolCombo.Size = new System.Drawing.Size(175, 24);
            this.myToolCombo.TabIndex = 3;
            this.myToolCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Pritalio;

            //
            // FormDispensePad
            //
            this.AcceptButton = this.myOKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.myCancelBtn;
            this.ClientSize = new System.Drawing.Size(465, 184);
            this.LocKey = "STR_FORM_DISPENSE_PAD_0001";
            this.Name = "FormDispensePad";
            this.myBaseMainPanel.ResumeLayout(false);
            this.myBaseMainPanel.PerformLayout();
            myBaseTable.ResumeLayout(false);
            myBaseTable.PerformLayout();
            ((ISupportInitialize)(this.myMinSizeEdt)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.myMarginEdt)).EndInit();
            ((ISupportInitialize)(this.myAngleEdt)).EndInit();
            ((ISupportInitialize)(this.myDistanceEdt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private CProButton myOKBtn;
        private CProButton myCancelBtn;
        private CProNumericUpDown myMinSizeEdt;
        private CProNumericUpDown myMarginEdt;
        private CProComboBox myToolCombo;
        private CProNumericUpDown myDistanceEdt;
        private CProNumericUpDown myAngleEdt;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        #endregion
    }
}
