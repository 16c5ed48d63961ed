/*
 * A distance view that lets the user pick two objects from one shared list and shows two read-only
 * distances between them in the user's length unit. InitObjectCollections fills both combo boxes,
 * and the caller writes CenterDistance and MinDistance once it has computed the values. The two
 * radio buttons decide which combo box is enabled. Any selection change in either box raises
 * ObjectsChanged, except while myInit is true during filling, so subscribers can read FirstObject
 * and SecondObject and recompute.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.UI {
    /// <summary>
    /// Klasse f?r die Distanzansicht innerhalb eines <see cref="OperationControl" />
    /// </summary>
    public class FormDistance : OperationView
    {
        #region Private Felder

        /// <summary>
        /// Handler des ObjectsChanged-Events
        /// </summary>
        private EventHandler myObjectsChanged;

        /// <summary>
        /// Wird benoetigt um den event-Invoke h?ndeln zu koennen
        /// </summary>
        private bool myInit;

        /// <summary>
        /// notwendige Designervariablen
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Dropdown mit den possible First Objects
        /// </summary>
        private CProComboBox myFirstComboBox;

        /// <summary>
        /// Combobox mit den Second Objects
        /// </summary>
        private CProComboBox mySecondComboBox;

        /// <summary>
        /// RadioButton f?r First
        /// </summary>
        private CProRadioButton myFirstRadioBtn;

        /// <summary>
        /// RadioBox f?r Second
        /// </summary>
        private CProRadioButton mySecondRadioBtn;

        /// <summary>
        /// Center Distance
        /// </summary>
        private CProTextBox myCenterDistance;

        /// <summary>
        /// Min Distance
        /// </summary>
        private CProTextBox myMinDistance;

        #endregion

        #region FormDistance

        /// <summary>
        /// Konstruktor
        /// </summary>
        public FormDistance() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The designer checks myFirstRadioBtn before CheckedChanged is hooked, so this call
            // applies the starting state: first box enabled, second box disabled and grey.
            RadioBtn_CheckedChanged(this, new EventArgs());

            // Keeps ComboBox_SelectedIndexChanged forwarding selection changes once construction
            // is done.
            myInit = false;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Bereinigen aller verwendeten Ressourcen. 
        /// </summary>
        /// <param name="disposing">True wenn verwaltete Ressourcen gel?scht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            // Managed children are released only on an explicit Dispose, not from the finalizer
            // path.
            if( disposing && (components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Erforderliche Methode f?r die Designerunterst?tzung. Der Inhalt der Methode sollte nicht mit dem Code-Editor ge?ndert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.myFirstComboBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.mySecondComboBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myFirstRadioBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
            this.mySecondRadioBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
            this.myCenterDistance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.myMinDistance = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label4 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.myMainPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(385, 154);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(385, 39);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(569, 180);
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Font = new System.Drawing.Font("Segoe UI", 9F);
            label1.ForeColor = System.Drawing.Color.Black;
            label1.IsLocalizable = true;
            label1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.LtPlain;
            label1.Location = new System.Drawing.Point(3, 7);
            label1.LocKey = "";
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(106, 15);
            label1.TabIndex = 0;
            label1.Text = "LBL_FIRST_OBJECT";
            label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label1.UseScrollBar = false;
            label1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // label3
            // 
            label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label3.AutoSize = true;
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.Font = new System.Drawing.Font("Segoe UI", 9F);
            label3.ForeColor = System.Drawing.Color.Black;
            label3.IsLocalizable = true;
            label3.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.LtPlain;
            label3.Location = new System.Drawing.Point(3, 7);
            label3.LocKey = "";
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(203, 15);
            label3.TabIndex = 0;
            label3.Text = "LBL_BETWEEN_CENTER_OF_OBJECTS";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label3.UseScrollBar = false;
            label3.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // label4
            // 
            label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Font = new System.Drawing.Font("Segoe UI", 9F);
            label4.ForeColor = System.Drawing.Color.Black;
            label4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label4.IsLocalizable = true;
            label4.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.LtPlain;
            label4.Location = new System.Drawing.Point(3, 40);
            label4.LocKey = "";
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(87, 15);
            label4.TabIndex = 1;
            label4.Text = "LBL_MINIMUM";
            label4.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label4.UseScrollBar = false;
            label4.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Font = new System.Drawing.Font("Segoe UI", 9F);
            label2.ForeColor = System.Drawing.Color.Black;
            label2.IsLocalizable = true;
            label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.LtPlain;
            label2.Location = new System.Drawing.Point(3, 37);
            label2.LocKey = "";
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(123, 15);
            label2.TabIndex = 1;
            label2.Text = "LBL_SECOND_OBJECT";
            label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            label2.UseScrollBar = false;
            label2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel1.Controls.Add(label2, 0, 1);
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(this.myFirstComboBox, 1, 0);
            tableLayoutPanel1.Controls.Add(this.mySecondComboBox, 1, 1);
            tableLayoutPanel1.Controls.Add(this.myFirstRadioBtn, 2, 0);
            tableLayoutPanel1.Controls.Add(this.mySecondRadioBtn, 2, 1);
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 2);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(385, 154);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // myFirstComboBox
            // 
            this.myFirstComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myFirstComboBox.BackColor = System.Drawing.Color.White;
            this.myFirstComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myFirstComboBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myFirstComboBox.ForeColor = System.Drawing.Color.Black;
            this.myFirstComboBox.FormattingEnabled = true;
            this.myFirstComboBox.Location = new System.Drawing.Point(132, 3);
            this.myFirstComboBox.Name = "myFirstComboBox";
            this.myFirstComboBox.Size = new System.Drawing.Size(225, 24);
            this.myFirstComboBox.TabIndex = 2;
            this.myFirstComboBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myFirstComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // mySecondComboBox
            // 
            this.mySecondComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mySecondComboBox.BackColor = System.Drawing.Color.White;
            this.mySecondComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mySecondComboBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySecondComboBox.ForeColor = System.Drawing.Color.Black;
            this.mySecondComboBox.FormattingEnabled = true;
            this.mySecondComboBox.Location = new System.Drawing.Point(132, 33);
            this.mySecondComboBox.Name = "mySecondComboBox";
            this.mySecondComboBox.Size = new System.Drawing.Size(225, 24);
            this.mySecondComboBox.TabIndex = 3;
            this.mySecondComboBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.mySecondComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // myFirstRadioBtn
            // 
            this.myFirstRadioBtn.AutoSize = true;
            this.myFirstRadioBtn.BackColor = System.Drawing.Color.Transparent;
            this.myFirstRadioBtn.Checked = true;
            this.myFirstRadioBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myFirstRadioBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myFirstRadioBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myFirstRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.myFirstRadioBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myFirstRadioBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myFirstRadioBtn.IsLocalizable = true;
            this.myFirstRadioBtn.Location = new System.Drawing.Point(363, 3);
            this.myFirstRadioBtn.LocKey = "";
            this.myFirstRadioBtn.Name = "myFirstRadioBtn";
            this.myFirstRadioBtn.Size = new System.Drawing.Size(20, 18);
            this.myFirstRadioBtn.TabIndex = 4;
            this.myFirstRadioBtn.TabStop = true;
            this.myFirstRadioBtn.UseVisualStyleBackColor = false;
            this.myFirstRadioBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myFirstRadioBtn.CheckedChanged += new System.EventHandler(this.RadioBtn_CheckedChanged);
            // 
            // mySecondRadioBtn
            // 
            this.mySecondRadioBtn.BackColor = System.Drawing.Color.Transparent;
            this.mySecondRadioBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.mySecondRadioBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySecondRadioBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mySecondRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.mySecondRadioBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.mySecondRadioBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.mySecondRadioBtn.IsLocalizable = true;
            this.mySecondRadioBtn.Location = new System.Drawing.Point(363, 33);
            this.mySecondRadioBtn.LocKey = "";
            this.mySecondRadioBtn.Name = "mySecondRadioBtn";
            this.mySecondRadioBtn.Size = new System.Drawing.Size(19, 24);
            this.mySecondRadioBtn.TabIndex = 5;
            this.mySecondRadioBtn.UseVisualStyleBackColor = false;
            this.mySecondRadioBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.mySecondRadioBtn.CheckedChanged += new System.EventHandler(this.RadioBtn_CheckedChanged);
            // 
            // groupBox1
            // 
            groupBox1.BackColor = System.Drawing.Color.Transparent;
            groupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            tableLayoutPanel1.SetColumnSpan(groupBox1, 2);
            groupBox1.Controls.Add(tableLayoutPanel2);
            groupBox1.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox1.Font = new System.Drawing.Font("Segoe UI", 9F);
            groupBox1.ForeColor = System.Drawing.Color.Black;
            groupBox1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            groupBox1.IsLocalizable = true;
            groupBox1.Location = new System.Drawing.Point(3, 63);
            groupBox1.LocKey = "";
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(354, 88);
            groupBox1.TabIndex = 7;
            groupBox1.TabStop = false;
            groupBox1.Text = "GR_DISTANCE";
            groupBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(label3, 0, 0);
            tableLayoutPanel2.Controls.Add(label4, 0, 1);
            tableLayoutPanel2.Controls.Add(this.myCenterDistance, 1, 0);
            tableLayoutPanel2.Controls.Add(this.myMinDistance, 1, 1);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 19);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel2.Size = new System.Drawing.Size(348, 66);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // myCenterDistance
            // 
            this.myCenterDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myCenterDistance.BackColor = System.Drawing.Color.White;
            this.myCenterDistance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myCenterDistance.ForeColor = System.Drawing.Color.Black;
            this.myCenterDistance.Location = new System.Drawing.Point(212, 3);
            this.myCenterDistance.LocKey = "";
            this.myCenterDistance.Name = "myCenterDistance";
            this.myCenterDistance.ReadOnly = true;
            this.myCenterDistance.Size = new System.Drawing.Size(133, 23);
            this.myCenterDistance.TabIndex = 2;
            this.myCenterDistance.Text = "0";
            this.myCenterDistance.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myMinDistance
            // 
            this.myMinDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myMinDistance.BackColor = System.Drawing.Color.White;
            this.myMinDistance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myMinDistance.ForeColor = System.Drawing.Color.Black;
            this.myMinDistance.Location = new System.Drawing.Point(212, 36);
            this.myMinDistance.LocKey = "";
            this.myMinDistance.Name = "myMinDistance";
            this.myMinDistance.ReadOnly = true;
            this.myMinDistance.Size = new System.Drawing.Size(133, 23);
            this.myMinDistance.TabIndex = 3;
            this.myMinDistance.Text = "0";
            this.myMinDistance.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // FormDistance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myCloseBtn;
            this.ClientSize = new System.Drawing.Size(575, 190);
            this.MaximumSize = new System.Drawing.Size(800, 190);
            this.Name = "FormDistance";
            this.ShowDialogButtons = "Close;";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "FRM_DISTANCE";
            this.myMainPanel.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            groupBox1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        /// <summary>
        /// ruft den ObjectsChanged Event auf
        /// </summary>
        public event EventHandler ObjectsChanged
        {
            // The handlers are kept in a private field so ComboBox_SelectedIndexChanged can test
            // it for null and invoke it directly.
            add
            {
                myObjectsChanged += value;
            }
            remove
            {
                myObjectsChanged -= value;
            }
        }
        /// <summary>
        /// beschreibt die Centerdistance
        /// </summary>
        public double CenterDistance
        {
            set
            {
                // The stored value is converted into the user's length unit and formatted with the
                // argument 6, then the unit notation is appended. There is no getter, so the text
                // box is display-only and the number cannot be read back.
                myCenterDistance.Text = value.ConvertToUserValue(MeasureType.tLength).DoubleToString(
                    6) + " " + UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);            
            }
        }

        /// <summary>
        /// beschreibt die MinDistance
        /// </summary>
        public double MinDistance
        {
            set
            {
                // Formatted the same way as CenterDistance, so both boxes always show the same
                // unit.
                myMinDistance.Text = value.ConvertToUserValue(MeasureType.tLength).DoubleToString(
                    6) + " " + UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
            }
        }

        /// <summary>
        /// beschreibt ob das erste Item selektiert ist
        /// </summary>
        public Boolean IsFirstObjectSelected
        {
            get
            {
                return myFirstRadioBtn.Checked;
            }
            set
            {               
                myFirstRadioBtn.Checked = value;
                // The handler is also called directly, so the combo box states are reapplied even
                // when the assignment does not change Checked and so fires no CheckedChanged.
                RadioBtn_CheckedChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// beschreibt ob das zweite Item selektiert ist
        /// </summary>
        public Boolean IsSecondObjectSelected
        {
            get
            {
                return mySecondRadioBtn.Checked;
            }
            set
            {
                mySecondRadioBtn.Checked=value;
                // The handler decides only from myFirstRadioBtn, so the result depends on whether
                // the first button is unchecked after this assignment.
                RadioBtn_CheckedChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Initialisiert beide Comboboxen mit den Objekten, wobei das erste als startwert in der Box selektiert wird
        /// </summary>
        public void InitObjectCollections(object[] theObjects)
        {
            // Clearing the lists and setting SelectedIndex fire SelectedIndexChanged, and this
            // flag keeps those changes from raising ObjectsChanged.
            myInit = true;
            myFirstComboBox.Items.Clear();
            mySecondComboBox.Items.Clear();
            // For null or an empty array both boxes stay empty with no selection, and FirstObject
            // and SecondObject return null.
            if (theObjects != null && theObjects.Length > 0)
            {
                myFirstComboBox.Items.AddRange(theObjects);
                mySecondComboBox.Items.AddRange(theObjects);
                myFirstComboBox.SelectedIndex = 0;
                mySecondComboBox.SelectedIndex = 0;
                // The second box starts on a different object when possible. With 3 objects the
                // first box shows item 0 and the second shows item 1; with one object both show
                // item 0.
                if (theObjects.Length > 1)
                {
                    mySecondComboBox.SelectedIndex = 1;
                }
            }
            // After this, every selection change raises ObjectsChanged again.
            myInit = false;
        }

        /// <summary>
        /// beschreibt das erste Objekt
        /// </summary>
        public object FirstObject
        {       
            get
            {
                // This is null while nothing is selected, for example before InitObjectCollections
                // or after it gets an empty list.
                return myFirstComboBox.SelectedItem;                
            }
            set
            {
                // If the selected index changes, SelectedIndexChanged fires and raises
                // ObjectsChanged, because myInit is false outside InitObjectCollections.
                myFirstComboBox.SelectedItem = value;
            }            
        }
        /// <summary>
        /// beschreibt das zweite Objekt
        /// </summary>
        public object SecondObject
        {
            get
            {
                return mySecondComboBox.SelectedItem;                
            }
            set
            {
                mySecondComboBox.SelectedItem = value;
            }            
        }
        #endregion

        #region Funktionen
        /// <summary>
        /// behandelt das event wenn das bool f?r eine der objecte checked wird
        /// </summary>
        private void RadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so it runs on every check change of either
            // one as well as on direct calls.
            if (myFirstRadioBtn.Checked)
            {
                myFirstComboBox.Enabled = true;
                myFirstComboBox.BackColor = System.Drawing.SystemColors.Window;
                // If the second button was checked, this fires CheckedChanged and re-enters the
                // handler. The first button is still checked, so the same branch runs again and
                // the recursion stops.
                mySecondRadioBtn.Checked = false;
                mySecondComboBox.Enabled = false;
                // The ScrollBar system color greys out the inactive box so it reads as disabled.
                mySecondComboBox.BackColor = System.Drawing.SystemColors.ScrollBar;
            }
            else
            {
                // Reached whenever the first button is unchecked, whatever the state of the second
                // button.
                mySecondComboBox.Enabled = true;
                mySecondComboBox.BackColor = System.Drawing.SystemColors.Window;
                myFirstRadioBtn.Checked = false;
                myFirstComboBox.Enabled = false;
                myFirstComboBox.BackColor = System.Drawing.SystemColors.ScrollBar;
            }
        }
        /// <summary>
        /// Behandelt das Event wenn ein indexwert ver?ndert wird
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both combo boxes share this handler. The sender passed on is the form, not the combo
            // box that changed, so subscribers must read FirstObject and SecondObject themselves.
            if (!myInit && myObjectsChanged != null)
            {
                myObjectsChanged(this, new EventArgs());
            }      
        }
        
        #endregion
    }

}
