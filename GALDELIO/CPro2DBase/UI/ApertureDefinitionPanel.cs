/*
 * Edits one aperture (a type name, a rotation and up to four numeric parameters) on a tab page,
 * and reports each user edit through the ValueChanged event. Assigning Value copies the struct in
 * and calls updateValues, which rebuilds the translated type list and fills the controls while
 * myBusy is set, so no handler writes back or raises the event during that refresh. Picking a type
 * runs onTypeChanged, which decides which parameter boxes are editable and which preview image is
 * shown, then hands over to onValueChanged, which reads the controls back into myValue. onKeyDown
 * and onKeyPress work as a pair to limit the parameter boxes to digits, editing keys and the
 * current decimal separator.
 */
#region

using System;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.CPro2DBase.UI.Properties;

#endregion

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// 
    /// </summary>
    public class ApertureDefinitionPanel : CProTabPage
    {
        /// <summary>
        /// 
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 
        /// </summary>
        private CProLabel label1;

        /// <summary>
        /// 
        /// </summary>
        private CProLabel label2;

        /// <summary>
        /// 
        /// </summary>
        private CProLabel label3;

        /// <summary>
        /// 
        /// </summary>
        private CProLabel label4;

        /// <summary>
        /// 
        /// </summary>
        private CProLabel label5;

        /// <summary>
        /// 
        /// </summary>
        private CProLabel label6;

        /// <summary>
        /// 
        /// </summary>
        private ControlComboBoxResizable myTypeCombo;

        /// <summary>
        /// 
        /// </summary>
        private CProNumericUpDown myRotateSpn;

        /// <summary>
        /// 
        /// </summary>
        private CProTextBox myParamEdt1;

        /// <summary>
        /// 
        /// </summary>
        private CProTextBox myParamEdt2;

        /// <summary>
        /// 
        /// </summary>
        private CProTextBox myParamEdt3;

        /// <summary>
        /// 
        /// </summary>
        private CProTextBox myParamEdt4;

        /// <summary>
        /// 
        /// </summary>
        private PictureBox myPreviewImage;

        /// <summary>
        /// Current aperture; Type holds the translated display text of a combo item, not the
        /// untranslated key, because onValueChanged copies SelectedItem into it.
        /// </summary>
        private Aperture myValue;

        /// <summary>
        /// 
        /// </summary>
        private bool myBusy;

        /// <summary>
        /// Decimal separator of the current culture as a single char; onKeyPress refreshes it
        /// before each comparison.
        /// </summary>
        private char myDelimiter;

        /// <summary>
        /// Set by onKeyDown and read by the following onKeyPress of the same keystroke, which works
        /// because KeyDown is raised before KeyPress.
        /// </summary>
        private bool myValidKey;

        /// <summary>
        /// Translation keys for the selectable types, in combo order; only their translated texts
        /// are put into the combo.
        /// </summary>
        private readonly string[] myDefaultTypes;

        /// <summary>
        /// 
        /// </summary>
        public struct Aperture
        {
            /// <summary>
            /// 
            /// </summary>
            public string Type;

            /// <summary>
            /// 
            /// </summary>
            public double Rotate;

            /// <summary>
            /// 
            /// </summary>
            public double A;

            /// <summary>
            /// 
            /// </summary>
            public double B;

            /// <summary>
            /// 
            /// </summary>
            public double C;

            /// <summary>
            /// 
            /// </summary>
            public double D;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new CProLabel();
            this.label2 = new CProLabel();
            this.label3 = new CProLabel();
            this.label4 = new CProLabel();
            this.label5 = new CProLabel();
            this.label6 = new CProLabel();
            this.myTypeCombo = new ControlComboBoxResizable();
            this.myRotateSpn = new CProNumericUpDown();
            this.myParamEdt1 = new CProTextBox();
            this.myParamEdt2 = new CProTextBox();
            this.myParamEdt3 = new CProTextBox();
            this.myParamEdt4 = new CProTextBox();
            this.myPreviewImage = new PictureBox();
            var layoutPanel = new TableLayoutPanel();
            layoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myRotateSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myPreviewImage)).BeginInit();
            this.SuspendLayout();
            layoutPanel.ColumnCount = 2;
            layoutPanel.ColumnStyles.Add(new ColumnStyle());
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanel.Controls.Add(this.label1, 0, 0);
            layoutPanel.Controls.Add(this.label2, 0, 1);
            layoutPanel.Controls.Add(this.label3, 0, 2);
            layoutPanel.Controls.Add(this.label4, 0, 3);
            layoutPanel.Controls.Add(this.label5, 0, 4);
            layoutPanel.Controls.Add(this.label6, 0, 5);
            layoutPanel.Controls.Add(this.myTypeCombo, 1, 0);
            layoutPanel.Controls.Add(this.myRotateSpn, 1, 1);
            layoutPanel.Controls.Add(this.myParamEdt1, 1, 2);
            layoutPanel.Controls.Add(this.myParamEdt2, 1, 3);
            layoutPanel.Controls.Add(this.myParamEdt3, 1, 4);
            layoutPanel.Controls.Add(this.myParamEdt4, 1, 5);
            layoutPanel.Controls.Add(this.myPreviewImage, 0, 6);
            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.Location = new System.Drawing.Point(3, 3);
            layoutPanel.Name = "tableLayoutPanel";
            layoutPanel.RowCount = 1;
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle());
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutPanel.Size = new System.Drawing.Size(192, 300);
            layoutPanel.TabIndex = 1;
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "LBL_TYPE";
            this.label2.Anchor = AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "LBL_ROTATION";
            this.label3.Anchor = AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "CL_A_COLON";
            this.label4.Anchor = AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "CL_B_COLON";
            this.label5.Anchor = AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 111);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "CL_C_COLON";
            this.label6.Anchor = AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 137);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(18, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "CL_D_COLON";
            this.myTypeCombo.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
            this.myTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myTypeCombo.Enabled = false;
            this.myTypeCombo.FormattingEnabled = true;
            this.myTypeCombo.Location = new System.Drawing.Point(56, 3);
            this.myTypeCombo.Name = "myTypeCombo";
            this.myTypeCombo.Size = new System.Drawing.Size(133, 21);
            this.myTypeCombo.TabIndex = 0;
            this.myTypeCombo.SelectedIndexChanged += new EventHandler(this.onTypeChanged);
            this.myRotateSpn.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
            this.myRotateSpn.DecimalPlaces = 5;
            this.myRotateSpn.Enabled = false;
            this.myRotateSpn.Increment = 0.001;
            this.myRotateSpn.Location = new System.Drawing.Point(56, 30);
            this.myRotateSpn.Maximum = 360;
            this.myRotateSpn.Name = "myRotateSpn";
            this.myRotateSpn.Size = new System.Drawing.Size(133, 20);
            this.myRotateSpn.TabIndex = 1;
            this.myRotateSpn.ValueChanged += new EventHandler(this.onValueChanged);
            this.myParamEdt1.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
            this.myParamEdt1.Location = new System.Drawing.Point(56, 56);
            this.myParamEdt1.Name = "myParamEdt1";
            this.myParamEdt1.Size = new System.Drawing.Size(133, 20);
            this.myParamEdt1.TabIndex = 2;
            this.myParamEdt1.TextChanged += new EventHandler(this.onValueChanged);
            this.myParamEdt1.KeyDown += new KeyEventHandler(this.onKeyDown);
            this.myParamEdt1.KeyPress += new KeyPressEventHandler(this.onKeyPress);
            this.myParamEdt2.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
            this.myParamEdt2.Location = new System.Drawing.Point(56, 82);
            this.myParamEdt2.Name = "myParamEdt2";
            this.myParamEdt2.Size = new System.Drawing.Size(133, 20);
            this.myParamEdt2.TabIndex = 3;
            this.myParamEdt2.TextChanged += new EventHandler(this.onValueChanged);
            this.myParamEdt2.KeyDown += new KeyEventHandler(this.onKeyDown);
            this.myParamEdt2.KeyPress += new KeyPressEventHandler(this.onKeyPress);
            this.myParamEdt3.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
            this.myParamEdt3.Location = new System.Drawing.Point(56, 108);
            this.myParamEdt3.Name = "myParamEdt3";
            this.myParamEdt3.Size = new System.Drawing.Size(133, 20);
            this.myParamEdt3.TabIndex = 4;
            this.myParamEdt3.TextChanged += new EventHandler(this.onValueChanged);
            this.myParamEdt3.KeyDown += new KeyEventHandler(this.onKeyDown);
            this.myParamEdt3.KeyPress += new KeyPressEventHandler(this.onKeyPress);
            this.myParamEdt4.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
            this.myParamEdt4.Location = new System.Drawing.Point(56, 134);
            this.myParamEdt4.Name = "myParamEdt4";
            this.myParamEdt4.Size = new System.Drawing.Size(133, 20);
            this.myParamEdt4.TabIndex = 5;
            this.myParamEdt4.TextChanged += new EventHandler(this.onValueChanged);
            this.myParamEdt4.KeyDown += new KeyEventHandler(this.onKeyDown);
            this.myParamEdt4.KeyPress += new KeyPressEventHandler(this.onKeyPress);
            layoutPanel.SetColumnSpan(this.myPreviewImage, 2);
            this.myPreviewImage.Dock = DockStyle.Fill;
            this.myPreviewImage.Location = new System.Drawing.Point(3, 185);
            this.myPreviewImage.Name = "myPreviewImage";
            this.myPreviewImage.Size = new System.Drawing.Size(186, 112);
            this.myPreviewImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.myPreviewImage.TabIndex = 6;
            this.myPreviewImage.TabStop = false;
            this.Controls.Add(layoutPanel);
            this.Name = "ApertureDefinitionPanel";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(198, 306);
            layoutPanel.ResumeLayout(false);
            layoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myRotateSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myPreviewImage)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 
        /// </summary>
        public Aperture Value
        {
            // Returns a copy because Aperture is a struct; changing its fields does not affect the
            // panel until the copy is assigned back.
            get { return this.myValue; }
            set
            {
                this.myValue = value;
                // Refreshes the controls from the new value; since updateValues sets myBusy, this
                // assignment does not raise ValueChanged.
                this.updateValues();
            }
        }

        /// <summary>
        /// Raised after onValueChanged has copied user edits into myValue; not raised while the
        /// panel refreshes itself.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// 
        /// </summary>
        public ApertureDefinitionPanel()
        {
            this.myDefaultTypes = new string[]
            {"IT_UNKNOWN", "IT_CIRCLE", "IT_SQUARE", "IT_RECTANGLE", "IT_OVAL", "IT_REGULAR_POLYGON",
                "IT_OCTAGON", "IT_ROUND_RECTANGLE", "IT_BEVEL_RECTANGLE", "IT_SEGMENT"};
            #region
            this.InitializeComponent();

            this.Text = TranslationController.tr("LBL_ATTRIBUTES", this);
            
            this.UseVisualStyleBackColor = true;

            this.myBusy = false;

            // Only the first character of the separator string is kept.
            this.myDelimiter = DecimalSeparator.CurrentDecimalSeparator().ToCharArray()[0];
            #endregion
        }

        /// <summary>
        /// 
        /// </summary>
        private void updateValues()
        {
            // Makes onValueChanged return early and skips the text resets in onTypeChanged while
            // the controls are filled from myValue.
            this.myBusy = true;

            this.Text = TranslationController.tr("LBL_ATTRIBUTES", this);

            this.label1.Text = TranslationController.tr("LBL_TYPE", this);

            this.label2.Text = TranslationController.tr("LBL_ROTATION", this);

            this.myTypeCombo.Items.Clear();
            // The combo is rebuilt from the keys on each refresh so it shows texts in the current
            // language.
            foreach (string type in this.myDefaultTypes) {
                this.myTypeCombo.Items.Add(TranslationController.tr(type, this));
            }

            // A type text matching none of the translated entries is appended as an extra item,
            // and the combo is locked so the user cannot switch it to a listed type.
            if (!this.myTypeCombo.Items.Contains(this.myValue.Type)) {
                // A null Type is added as an empty entry so IndexOf below can find it.
                this.myTypeCombo.Items.Add(this.myValue.Type ?? "");
                this.myTypeCombo.Enabled = false;
            }
            else {
                this.myTypeCombo.Enabled = true;
            }

            // Changing the index raises SelectedIndexChanged, so onTypeChanged sets the read-only
            // flags for this type before the boxes below are filled from them.
            this.myTypeCombo.SelectedIndex = this.myTypeCombo.Items.IndexOf(this.myValue.Type ?? "");

            this.myRotateSpn.Value = this.myValue.Rotate;

            // Read-only boxes get an empty text; editable ones show the stored value formatted by
            // NumberProvider.DoubleToString with an argument of 6.
            this.myParamEdt1.Text = this.myParamEdt1.ReadOnly
                                        ? ""
                                        : NumberProvider.DoubleToString(this.myValue.A, 6);
            this.myParamEdt2.Text = this.myParamEdt2.ReadOnly
                                        ? ""
                                        : NumberProvider.DoubleToString(this.myValue.B, 6);
            this.myParamEdt3.Text = this.myParamEdt3.ReadOnly
                                        ? ""
                                        : NumberProvider.DoubleToString(this.myValue.C, 6);
            this.myParamEdt4.Text = this.myParamEdt4.ReadOnly
                                        ? ""
                                        : NumberProvider.DoubleToString(this.myValue.D, 6);

            this.myBusy = false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onTypeChanged(object sender, EventArgs e)
        {
            // Starts from a blank state: no image, rotation enabled and all four boxes read-only;
            // the branches below then open only what the chosen type uses.
            this.myPreviewImage.Image = null;

            this.myRotateSpn.Enabled = true;

            this.myParamEdt1.ReadOnly = true;
            this.myParamEdt2.ReadOnly = true;
            this.myParamEdt3.ReadOnly = true;
            this.myParamEdt4.ReadOnly = true;

            // On a user change the old texts are cleared with myBusy set, so these TextChanged
            // events do not reach onValueChanged; during updateValues this is skipped and the
            // texts are filled there instead.
            if (!this.myBusy) {
                this.myBusy = true;

                this.myParamEdt1.Text = "";
                this.myParamEdt2.Text = "";
                this.myParamEdt3.Text = "";
                this.myParamEdt4.Text = "";

                this.myBusy = false;
            }

            // Compared against translated names below, since those are what the combo holds.
            var type = this.myTypeCombo.SelectedItem as string;
            // Editable boxes per type: circle, square and octagon use A; rectangle, oval and
            // regular polygon use A and B; round and bevel rectangle use A, B and C; segment shows
            // a picture with no parameter. No branch opens the fourth box, so D ends up 0 in
            // onValueChanged once a type is chosen.
            if (type.Equals(TranslationController.tr("IT_CIRCLE", this))) {
                this.myPreviewImage.Image = Resources.circle;

                this.myParamEdt1.ReadOnly = false;
            }
            else if (type.Equals(TranslationController.tr("IT_SQUARE", this))) {
                this.myPreviewImage.Image = Resources.square;

                this.myParamEdt1.ReadOnly = false;
            }
            else if (type.Equals(TranslationController.tr("IT_RECTANGLE", this))) {
                this.myPreviewImage.Image = Resources.rectangle;

                this.myParamEdt1.ReadOnly = false;
                this.myParamEdt2.ReadOnly = false;
            }
            else if (type.Equals(TranslationController.tr("IT_OVAL", this))) {
                this.myPreviewImage.Image = Resources.oval;

                this.myParamEdt1.ReadOnly = false;
                this.myParamEdt2.ReadOnly = false;
            }
            else if (type.Equals(TranslationController.tr("IT_REGULAR_POLYGON", this))) {
                this.myPreviewImage.Image = Resources.regular_polygon;

                this.myParamEdt1.ReadOnly = false;
                this.myParamEdt2.ReadOnly = false;
            }
            else if (type.Equals(TranslationController.tr("IT_OCTAGON", this))) {
                this.myPreviewImage.Image = Resources.octagon;

                this.myParamEdt1.ReadOnly = false;
            }
            else if (type.Equals(TranslationController.tr("IT_ROUND_RECTANGLE", this))) {
                this.myPreviewImage.Image = Resources.round_rectangle;

                this.myParamEdt1.ReadOnly = false;
                this.myParamEdt2.ReadOnly = false;
                this.myParamEdt3.ReadOnly = false;
            }
            else if (type.Equals(TranslationController.tr("IT_BEVEL_RECTANGLE", this))) {
                this.myPreviewImage.Image = Resources.beveled_rectangle;

                this.myParamEdt1.ReadOnly = false;
                this.myParamEdt2.ReadOnly = false;
                this.myParamEdt3.ReadOnly = false;
            }
            else if (type.Equals(TranslationController.tr("IT_SEGMENT", this))) {
                this.myPreviewImage.Image = Resources.segment;
            }
            else {
                // Any other text, such as the unknown type or an appended unlisted one, disables
                // rotation and leaves every box read-only.
                this.myRotateSpn.Enabled = false;
            }

            // Refills the opened boxes from myValue, which still holds the previous numbers; for
            // example switching from a circle with A = 2 to a rectangle keeps 2 in A and shows the
            // stored B.
            if (!this.myBusy) {
                this.myBusy = true;

                this.myParamEdt1.Text = this.myParamEdt1.ReadOnly
                                            ? ""
                                            : NumberProvider.DoubleToString(this.myValue.A, 6);
                this.myParamEdt2.Text = this.myParamEdt2.ReadOnly
                                            ? ""
                                            : NumberProvider.DoubleToString(this.myValue.B, 6);
                this.myParamEdt3.Text = this.myParamEdt3.ReadOnly
                                            ? ""
                                            : NumberProvider.DoubleToString(this.myValue.C, 6);
                this.myParamEdt4.Text = this.myParamEdt4.ReadOnly
                                            ? ""
                                            : NumberProvider.DoubleToString(this.myValue.D, 6);

                this.myBusy = false;
            }

            // Stores the new type and refilled numbers and raises ValueChanged; when reached from
            // updateValues, myBusy makes it return at once.
            this.onValueChanged(sender, e);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onValueChanged(object sender, EventArgs e)
        {
            // Ignores change events caused by the panel filling its own controls.
            if (this.myBusy) {
                return;
            }

            this.myValue.Type = this.myTypeCombo.SelectedItem as string;

            this.myValue.Rotate = this.myRotateSpn.Value;

            // Resets all four so read-only boxes contribute 0; for a rectangle only A and B are
            // parsed, leaving C and D at 0.
            this.myValue.A = 0;
            this.myValue.B = 0;
            this.myValue.C = 0;
            this.myValue.D = 0;

            if (!this.myParamEdt1.ReadOnly) {
                // The parsed text is written straight into the field of myValue through the out
                // argument.
                NumberProvider.StringToDouble(this.myParamEdt1.Text, out this.myValue.A);
            }

            if (!this.myParamEdt2.ReadOnly) {
                NumberProvider.StringToDouble(this.myParamEdt2.Text, out this.myValue.B);
            }

            if (!this.myParamEdt3.ReadOnly) {
                NumberProvider.StringToDouble(this.myParamEdt3.Text, out this.myValue.C);
            }

            if (!this.myParamEdt4.ReadOnly) {
                NumberProvider.StringToDouble(this.myParamEdt4.Text, out this.myValue.D);
            }

            if (this.ValueChanged != null) {
                this.ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onKeyDown(object sender, KeyEventArgs e)
        {
            // Assumes the key is allowed, then clears the flag for anything other than top-row
            // digits (48 to 57, Keys.D0 to D9), keypad digits (96 to 105, NumPad0 to NumPad9) and
            // the editing keys below.
            this.myValidKey = true;
            if ((int)e.KeyCode < 48 || (int)e.KeyCode > 57) {
                if ((int)e.KeyCode < 96 || (int)e.KeyCode > 105) {
                    // Back, Return, Tab, Delete and Escape stay allowed so the user can correct
                    // the text and leave the box.
                    if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Return && e.KeyCode != Keys.Tab &&
                        e.KeyCode != Keys.Delete && e.KeyCode != Keys.Escape) {
                        this.myValidKey = false;
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onKeyPress(object sender, KeyPressEventArgs e)
        {
            // Read again on each keystroke so a changed regional setting takes effect at once.
            this.myDelimiter = DecimalSeparator.CurrentDecimalSeparator().ToCharArray()[0];
            // Drops the character when KeyDown rejected the key unless it equals the decimal
            // separator; for example 'a' (key code 65) is dropped, while ',' passes where the
            // separator is a comma even though its key code lies outside both digit ranges.
            if (!this.myValidKey && e.KeyChar != this.myDelimiter) {
                e.Handled = true;
            }
        }
    }
}
