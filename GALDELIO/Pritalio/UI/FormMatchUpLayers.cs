/*
 * A dialog with two rows of read-only fields: a layer to align and a reference layer, each showing
 * a layer name, X and Y, plus a radio button. The radio state tells which row is being picked. A
 * caller reads IsDefineLayerToAlign and passes that value to SetAnchorPoint, which fills only the
 * matching row.
 */
namespace GALDELIO.Pritalio.UI
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Properties;
    using System.Drawing;
    using System.Drawing.Text;

    public class FormMatchUpLayers : OperationView
    {
        private IContainer components;
        private CProTextBox myLayerName1Edt;
        private CProTextBox myX1Edt;
        private CProTextBox myY1Edt;
        private CProTextBox myY2Edt;
        private CProTextBox myX2Edt;
        private CProTextBox myLayerName2Edt;
        private CProRadioButton myLayer1Btn;
        private CProRadioButton myLayer2Btn;
        private TableLayoutPanel tableLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has five columns (label, name at 50%, X and Y at 25% each, radio). Row 0 is the
        /// layer to align and row 1 is the reference layer. Only myLayer1Btn starts checked, so
        /// IsDefineLayerToAlign is true when the dialog opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.myLayerName1Edt = new CProTextBox();
            this.myX1Edt = new CProTextBox();
            this.myY1Edt = new CProTextBox();
            this.myY2Edt = new CProTextBox();
            this.myX2Edt = new CProTextBox();
            this.myLayerName2Edt = new CProTextBox();
            this.myLayer1Btn = new CProRadioButton();
            this.myLayer2Btn = new CProRadioButton();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            CProLabel label1 = new CProLabel();
            CProLabel label2 = new CProLabel();
            this.myMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new Size(0x19a, 0x4e);
            this.myUserBtnPanel.Location = new Point(0x19a, 0x4e);
            this.myBaseMainPanel.Size = new Size(0x252, 0x68);
            label1.Anchor = AnchorStyles.Right;
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Tahoma", 9f);
            label1.ForeColor = Color.Black;
            label1.IsLocalizable = true;
            label1.LabelType = LabelType.Normal;
            label1.Location = new Point(9, 6);
            label1.LocKey = "";
            label1.Name = "label1";
            label1.Size = new Size(0x89, 15);
            label1.TabIndex = 0;
            label1.Text = "LBL_LAYER_TO_ALIGN";
            label1.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            label1.UseScrollBar = false;
            label1.VisualTheme = StyleTheme.GALDELIODefault;
            label2.Anchor = AnchorStyles.Right;
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("Tahoma", 9f);
            label2.ForeColor = Color.Black;
            label2.IsLocalizable = true;
            label2.LabelType = LabelType.Normal;
            label2.Location = new Point(3, 0x2d);
            label2.LocKey = "";
            label2.Name = "label2";
            label2.Size = new Size(0x8f, 15);
            label2.TabIndex = 5;
            label2.Text = "LBL_REFERENCE_LAYER";
            label2.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            label2.UseScrollBar = false;
            label2.VisualTheme = StyleTheme.GALDELIODefault;
            this.myLayerName1Edt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myLayerName1Edt.BackColor = Color.White;
            this.myLayerName1Edt.Font = new Font("Tahoma", 9f);
            this.myLayerName1Edt.ForeColor = Color.Black;
            this.myLayerName1Edt.Location = new Point(0x98, 3);
            this.myLayerName1Edt.LocKey = "";
            this.myLayerName1Edt.Name = "myLayerName1Edt";
            this.myLayerName1Edt.ReadOnly = true;
            this.myLayerName1Edt.Size = new Size(0x72, 0x16);
            this.myLayerName1Edt.TabIndex = 1;
            this.myLayerName1Edt.VisualTheme = StyleTheme.GALDELIODefault;
            this.myX1Edt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myX1Edt.BackColor = Color.White;
            this.myX1Edt.Font = new Font("Tahoma", 9f);
            this.myX1Edt.ForeColor = Color.Black;
            this.myX1Edt.Location = new Point(0x110, 3);
            this.myX1Edt.LocKey = "";
            this.myX1Edt.Name = "myX1Edt";
            this.myX1Edt.ReadOnly = true;
            this.myX1Edt.Size = new Size(0x36, 0x16);
            this.myX1Edt.TabIndex = 2;
            this.myX1Edt.VisualTheme = StyleTheme.GALDELIODefault;
            this.myY1Edt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myY1Edt.BackColor = Color.White;
            this.myY1Edt.Font = new Font("Tahoma", 9f);
            this.myY1Edt.ForeColor = Color.Black;
            this.myY1Edt.Location = new Point(0x14c, 3);
            this.myY1Edt.LocKey = "";
            this.myY1Edt.Name = "myY1Edt";
            this.myY1Edt.ReadOnly = true;
            this.myY1Edt.Size = new Size(0x36, 0x16);
            this.myY1Edt.TabIndex = 3;
            this.myY1Edt.VisualTheme = StyleTheme.GALDELIODefault;
            this.myY2Edt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myY2Edt.BackColor = Color.White;
            this.myY2Edt.Font = new Font("Tahoma", 9f);
            this.myY2Edt.ForeColor = Color.Black;
            this.myY2Edt.Location = new Point(0x14c, 0x2a);
            this.myY2Edt.LocKey = "";
            this.myY2Edt.Name = "myY2Edt";
            this.myY2Edt.ReadOnly = true;
            this.myY2Edt.Size = new Size(0x36, 0x16);
            this.myY2Edt.TabIndex = 8;
            this.myY2Edt.VisualTheme = StyleTheme.GALDELIODefault;
            this.myX2Edt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myX2Edt.BackColor = Color.White;
            this.myX2Edt.Font = new Font("Tahoma", 9f);
            this.myX2Edt.ForeColor = Color.Black;
            this.myX2Edt.Location = new Point(0x110, 0x2a);
            this.myX2Edt.LocKey = "";
            this.myX2Edt.Name = "myX2Edt";
            this.myX2Edt.ReadOnly = true;
            this.myX2Edt.Size = new Size(0x36, 0x16);
            this.myX2Edt.TabIndex = 7;
            this.myX2Edt.VisualTheme = StyleTheme.GALDELIODefault;
            this.myLayerName2Edt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myLayerName2Edt.BackColor = Color.White;
            this.myLayerName2Edt.Font = new Font("Tahoma", 9f);
            this.myLayerName2Edt.ForeColor = Color.Black;
            this.myLayerName2Edt.Location = new Point(0x98, 0x2a);
            this.myLayerName2Edt.LocKey = "";
            this.myLayerName2Edt.Name = "myLayerName2Edt";
            this.myLayerName2Edt.ReadOnly = true;
            this.myLayerName2Edt.Size = new Size(0x72, 0x16);
            this.myLayerName2Edt.TabIndex = 6;
            this.myLayerName2Edt.VisualTheme = StyleTheme.GALDELIODefault;
            this.myLayer1Btn.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myLayer1Btn.AutoSize = true;
            this.myLayer1Btn.BackColor = Color.Transparent;
            this.myLayer1Btn.Checked = true;
            this.myLayer1Btn.DisableForeColor = Color.FromArgb(0xcc, 0xcc, 0xcc);
            this.myLayer1Btn.Font = new Font("Tahoma", 9f);
            this.myLayer1Btn.ForeColor = Color.Black;
            this.myLayer1Btn.GradientBottom = Color.FromArgb(0x16, 0x4f, 0x8e);
            this.myLayer1Btn.GradientTop = Color.FromArgb(0, 0x9d, 0xe0);
            this.myLayer1Btn.IsLocalizable = true;
            this.myLayer1Btn.Location = new Point(0x188, 7);
            this.myLayer1Btn.LocKey = "";
            this.myLayer1Btn.Name = "myLayer1Btn";
            this.myLayer1Btn.Size = new Size(20, 0x12);
            this.myLayer1Btn.TabIndex = 12;
            this.myLayer1Btn.TabStop = true;
            this.myLayer1Btn.UseVisualStyleBackColor = false;
            this.myLayer1Btn.VisualTheme = StyleTheme.GALDELIODefault;
            this.myLayer2Btn.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myLayer2Btn.AutoSize = true;
            this.myLayer2Btn.BackColor = Color.Transparent;
            this.myLayer2Btn.DisableForeColor = Color.FromArgb(0xcc, 0xcc, 0xcc);
            this.myLayer2Btn.Font = new Font("Tahoma", 9f);
            this.myLayer2Btn.ForeColor = Color.Black;
            this.myLayer2Btn.GradientBottom = Color.FromArgb(0x16, 0x4f, 0x8e);
            this.myLayer2Btn.GradientTop = Color.FromArgb(0, 0x9d, 0xe0);
            this.myLayer2Btn.IsLocalizable = true;
            this.myLayer2Btn.Location = new Point(0x188, 0x2e);
            this.myLayer2Btn.LocKey = "";
            this.myLayer2Btn.Name = "myLayer2Btn";
            this.myLayer2Btn.Size = new Size(20, 0x12);
            this.myLayer2Btn.TabIndex = 13;
            this.myLayer2Btn.UseVisualStyleBackColor = false;
            this.myLayer2Btn.VisualTheme = StyleTheme.GALDELIODefault;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myLayer2Btn, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.myY2Edt, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.myLayer1Btn, 4, 0);
            this.tableLayoutPanel1.Controls.Add(label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.myY1Edt, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.myX2Edt, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.myLayerName1Edt, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.myLayerName2Edt, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.myX1Edt, 2, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(410, 78);
            this.tableLayoutPanel1.TabIndex = 14;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(600, 0x72);
            base.Name = "FormMatchUpLayers";
            this.ShowDialogButtons = "Apply;Close;";
            this.Text = "FRM_MATCH_UP_LAYERS";
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public FormMatchUpLayers()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// True while the first row's radio button is checked, meaning the next anchor point
        /// belongs to the layer to align.
        /// </summary>
        public bool IsDefineLayerToAlign
        {
            get
            {
                return this.myLayer1Btn.Checked;
            }
        }

        /// <summary>
        /// Writes to one row only and leaves the other row as it was. theX and theY are converted
        /// to the user's length unit, formatted with precision argument 6, and followed by a space
        /// and the unit notation.
        /// </summary>
        public void SetAnchorPoint(string theLayerName, double theX, double theY, bool theIsDefineLayerToAlign)
        {
            if (theIsDefineLayerToAlign)
            {
                this.myLayerName1Edt.Text = theLayerName;
                this.myX1Edt.Text = DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(theX, MeasureType.Length), 6) + " " + UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
                this.myY1Edt.Text = DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(theY, MeasureType.Length), 6) + " " + UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
            }
            else
            {
                this.myLayerName2Edt.Text = theLayerName;
                this.myX2Edt.Text = DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(theX, MeasureType.Length), 6) + " " + UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
                this.myY2Edt.Text = DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(theY, MeasureType.Length), 6) + " " + UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
            }
        }
    }
}
