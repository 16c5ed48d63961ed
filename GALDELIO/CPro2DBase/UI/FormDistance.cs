/*
 * Presents a form where two objects are picked from the same list, one per combo box, and shows
 * read-only center and minimum distances as micrometer text. Two radio buttons choose which combo
 * box is active, and the other box is disabled and greyed. Callers fill both lists through
 * InitObjectCollections, push computed values through CenterDistance and MinDistance, and listen
 * to ObjectsChanged. The myInit flag links InitObjectCollections to the selection handler so that
 * rebuilding the lists raises no events.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    public class FormDistance : OperationView
    {
        #region Felder
        private System.ComponentModel.IContainer components;
        private CProComboBox myFirstComboBox;
        private CProComboBox mySecondComboBox;
        private CProRadioButton myFirstRadioBtn;
        private CProRadioButton mySecondRadioBtn;
        private CProTextBox myCenterDistance;
        private CProTextBox myMinDistance;
        /// <summary>
        /// True only while InitObjectCollections runs; ComboBox_SelectedIndexChanged checks it to
        /// suppress ObjectsChanged during programmatic selection.
        /// </summary>
        private bool myInit;
        #endregion Felder

        #region Methodes
        #region Konstruktor
        public FormDistance()
        {
            InitializeComponent();

            myInit = false;
        }
        #endregion Konstruktor

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region InitializeComponent
        private void InitializeComponent()
        {
            myFirstRadioBtn = new CProRadioButton();
            mySecondRadioBtn = new CProRadioButton();
            myFirstComboBox = new CProComboBox();
            myCenterDistance = new CProTextBox();
            myMinDistance = new CProTextBox();
            mySecondComboBox = new CProComboBox();
            CProLabel firstObjectLabel = new CProLabel();
            CProLabel secondObjectLabel = new CProLabel();
            TableLayoutPanel mainTableLayout = new TableLayoutPanel();
            CProGroupBox distanceGroupBox = new CProGroupBox();
            TableLayoutPanel distanceTableLayout = new TableLayoutPanel();
            CProLabel centerDistanceLabel = new CProLabel();
            CProLabel minDistanceLabel = new CProLabel();
            CProGroupBox extraGroupBox = new CProGroupBox();
            TableLayoutPanel extraTableLayout = new TableLayoutPanel();
            CProLabel extraLabel1 = new CProLabel();
            CProLabel extraLabel2 = new CProLabel();
            myMainPanel.SuspendLayout();
            mainTableLayout.SuspendLayout();
            distanceGroupBox.SuspendLayout();
            distanceTableLayout.SuspendLayout();
            extraTableLayout.SuspendLayout();
            SuspendLayout();
            //
            // myMainPanel
            //
            myMainPanel.Controls.Add(mainTableLayout);
            myMainPanel.Size = new Size(340, 145);
            //
            // myUserBtnPanel
            //
            myUserBtnPanel.Dock = DockStyle.None;
            myUserBtnPanel.Location = new Point(0, 145);
            myUserBtnPanel.Size = new Size(0, 0);
            //
            // myBaseMainPanel
            //
            ((CProBaseForm)this).myBaseMainPanel.Size = new Size(340, 210);
            //
            // firstObjectLabel
            //
            firstObjectLabel.Anchor = AnchorStyles.Left;
            firstObjectLabel.AutoSize = true;
            firstObjectLabel.BackColor = Color.Transparent;
            firstObjectLabel.Font = new Font("", 9f);
            firstObjectLabel.ForeColor = Color.Black;
            firstObjectLabel.IsLocalizable = true;
            firstObjectLabel.LabelType = LabelType.Normal;
            firstObjectLabel.Location = new Point(3, 7);
            firstObjectLabel.LocKey = "";
            firstObjectLabel.Name = "";
            firstObjectLabel.Size = new Size(47, 15);
            firstObjectLabel.TabIndex = 0;
            firstObjectLabel.Text = "";
            firstObjectLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            firstObjectLabel.UseScrollBar = false;
            firstObjectLabel.VisualTheme = StyleTheme.Standard;
            //
            // secondObjectLabel
            //
            secondObjectLabel.Anchor = AnchorStyles.Left;
            secondObjectLabel.AutoSize = true;
            secondObjectLabel.BackColor = Color.Transparent;
            secondObjectLabel.Font = new Font("", 9f);
            secondObjectLabel.ForeColor = Color.Black;
            secondObjectLabel.IsLocalizable = true;
            secondObjectLabel.LabelType = LabelType.Normal;
            secondObjectLabel.Location = new Point(3, 36);
            secondObjectLabel.LocKey = "";
            secondObjectLabel.Name = "";
            secondObjectLabel.Size = new Size(47, 15);
            secondObjectLabel.TabIndex = 1;
            secondObjectLabel.Text = "";
            secondObjectLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            secondObjectLabel.UseScrollBar = false;
            secondObjectLabel.VisualTheme = StyleTheme.Standard;
            //
            // mainTableLayout
            //
            mainTableLayout.AutoSize = true;
            mainTableLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mainTableLayout.ColumnCount = 3;
            mainTableLayout.ColumnStyles.Add(new ColumnStyle());
            mainTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            mainTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25f));
            mainTableLayout.Controls.Add(secondObjectLabel, 0, 1);
            mainTableLayout.Controls.Add(firstObjectLabel, 0, 0);
            mainTableLayout.Controls.Add(myFirstRadioBtn, 2, 0);
            mainTableLayout.Controls.Add(mySecondRadioBtn, 2, 1);
            mainTableLayout.Controls.Add(myFirstComboBox, 1, 0);
            mainTableLayout.Controls.Add(distanceGroupBox, 0, 2);
            mainTableLayout.Controls.Add(mySecondComboBox, 1, 1);
            mainTableLayout.Dock = DockStyle.Fill;
            mainTableLayout.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
            mainTableLayout.Location = new Point(0, 0);
            mainTableLayout.Name = "";
            mainTableLayout.RowCount = 3;
            mainTableLayout.RowStyles.Add(new RowStyle());
            mainTableLayout.RowStyles.Add(new RowStyle());
            mainTableLayout.RowStyles.Add(new RowStyle());
            mainTableLayout.Size = new Size(340, 145);
            mainTableLayout.TabIndex = 0;
            //
            // myFirstRadioBtn
            //
            myFirstRadioBtn.AutoSize = true;
            myFirstRadioBtn.BackColor = Color.Transparent;
            myFirstRadioBtn.Checked = true;
            myFirstRadioBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
            myFirstRadioBtn.Dock = DockStyle.Fill;
            myFirstRadioBtn.Font = new Font("", 9f);
            myFirstRadioBtn.ForeColor = Color.Black;
            myFirstRadioBtn.GradientBottom = Color.FromArgb(22, 79, 142);
            myFirstRadioBtn.GradientTop = Color.FromArgb(0, 157, 224);
            myFirstRadioBtn.IsLocalizable = true;
            myFirstRadioBtn.Location = new Point(318, 3);
            myFirstRadioBtn.LocKey = "";
            myFirstRadioBtn.Name = "";
            myFirstRadioBtn.Size = new Size(19, 23);
            myFirstRadioBtn.TabIndex = 4;
            myFirstRadioBtn.TabStop = true;
            myFirstRadioBtn.TextRendering = TextRenderingHint.ClearTypeGridFit;
            myFirstRadioBtn.UseVisualStyleBackColor = false;
            myFirstRadioBtn.VisualTheme = StyleTheme.Standard;
            myFirstRadioBtn.CheckedChanged += new EventHandler(RadioBtn_CheckedChanged);
            //
            // mySecondRadioBtn
            //
            mySecondRadioBtn.BackColor = Color.Transparent;
            mySecondRadioBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
            mySecondRadioBtn.Dock = DockStyle.Fill;
            mySecondRadioBtn.Font = new Font("", 9f);
            mySecondRadioBtn.ForeColor = Color.Black;
            mySecondRadioBtn.GradientBottom = Color.FromArgb(22, 79, 142);
            mySecondRadioBtn.GradientTop = Color.FromArgb(0, 157, 224);
            mySecondRadioBtn.IsLocalizable = true;
            mySecondRadioBtn.Location = new Point(318, 32);
            mySecondRadioBtn.LocKey = "";
            mySecondRadioBtn.Name = "";
            mySecondRadioBtn.Size = new Size(19, 24);
            mySecondRadioBtn.TabIndex = 5;
            mySecondRadioBtn.TextRendering = TextRenderingHint.ClearTypeGridFit;
            mySecondRadioBtn.UseVisualStyleBackColor = false;
            mySecondRadioBtn.VisualTheme = StyleTheme.Standard;
            mySecondRadioBtn.CheckedChanged += new EventHandler(RadioBtn_CheckedChanged);
            //
            // myFirstComboBox
            //
            myFirstComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            myFirstComboBox.BackColor = Color.White;
            myFirstComboBox.DrawMode = DrawMode.OwnerDrawVariable;
            myFirstComboBox.Font = new Font("", 9f);
            myFirstComboBox.ForeColor = Color.Black;
            myFirstComboBox.FormattingEnabled = true;
            myFirstComboBox.Location = new Point(56, 3);
            myFirstComboBox.Name = "";
            myFirstComboBox.Size = new Size(256, 23);
            myFirstComboBox.TabIndex = 2;
            myFirstComboBox.VisualTheme = StyleTheme.Standard;
            myFirstComboBox.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            //
            // distanceGroupBox
            //
            distanceGroupBox.AutoSize = true;
            distanceGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            distanceGroupBox.BackColor = Color.Transparent;
            distanceGroupBox.BorderColor = Color.FromArgb(165, 165, 165);
            mainTableLayout.SetColumnSpan(distanceGroupBox, 2);
            distanceGroupBox.Controls.Add(distanceTableLayout);
            distanceGroupBox.DisableColor = Color.FromArgb(204, 204, 204);
            distanceGroupBox.Dock = DockStyle.Fill;
            distanceGroupBox.Font = new Font("", 9f);
            distanceGroupBox.ForeColor = Color.Black;
            distanceGroupBox.FrameColor = Color.FromArgb(127, 157, 185);
            distanceGroupBox.IsLocalizable = true;
            distanceGroupBox.Location = new Point(3, 62);
            distanceGroupBox.LocKey = "";
            distanceGroupBox.Margin = new Padding(3, 3, 3, 7);
            distanceGroupBox.Name = "";
            distanceGroupBox.Size = new Size(309, 77);
            distanceGroupBox.TabIndex = 8;
            distanceGroupBox.TabStop = false;
            distanceGroupBox.VisualTheme = StyleTheme.Standard;
            //
            // distanceTableLayout
            //
            distanceTableLayout.AutoSize = true;
            distanceTableLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            distanceTableLayout.ColumnCount = 2;
            distanceTableLayout.ColumnStyles.Add(new ColumnStyle());
            distanceTableLayout.ColumnStyles.Add(new ColumnStyle());
            distanceTableLayout.Controls.Add(centerDistanceLabel, 0, 0);
            distanceTableLayout.Controls.Add(minDistanceLabel, 0, 1);
            distanceTableLayout.Controls.Add(myCenterDistance, 1, 0);
            distanceTableLayout.Controls.Add(myMinDistance, 1, 1);
            distanceTableLayout.Dock = DockStyle.Fill;
            distanceTableLayout.Location = new Point(3, 18);
            distanceTableLayout.Name = "";
            distanceTableLayout.RowCount = 2;
            distanceTableLayout.RowStyles.Add(new RowStyle());
            distanceTableLayout.RowStyles.Add(new RowStyle());
            distanceTableLayout.Size = new Size(303, 56);
            distanceTableLayout.TabIndex = 0;
            //
            // centerDistanceLabel
            //
            centerDistanceLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            centerDistanceLabel.AutoSize = true;
            centerDistanceLabel.BackColor = Color.Transparent;
            centerDistanceLabel.Font = new Font("", 9f);
            centerDistanceLabel.ForeColor = Color.Black;
            centerDistanceLabel.IsLocalizable = true;
            centerDistanceLabel.LabelType = LabelType.Normal;
            centerDistanceLabel.Location = new Point(3, 6);
            centerDistanceLabel.LocKey = "";
            centerDistanceLabel.Name = "";
            centerDistanceLabel.Size = new Size(74, 15);
            centerDistanceLabel.TabIndex = 0;
            centerDistanceLabel.Text = "";
            centerDistanceLabel.TextAlign = ContentAlignment.MiddleLeft;
            centerDistanceLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            centerDistanceLabel.UseScrollBar = false;
            centerDistanceLabel.VisualTheme = StyleTheme.Standard;
            //
            // minDistanceLabel
            //
            minDistanceLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            minDistanceLabel.AutoSize = true;
            minDistanceLabel.BackColor = Color.Transparent;
            minDistanceLabel.Font = new Font("", 9f);
            minDistanceLabel.ForeColor = Color.Black;
            minDistanceLabel.ImageAlign = ContentAlignment.MiddleLeft;
            minDistanceLabel.IsLocalizable = true;
            minDistanceLabel.LabelType = LabelType.Normal;
            minDistanceLabel.Location = new Point(3, 34);
            minDistanceLabel.LocKey = "";
            minDistanceLabel.Name = "";
            minDistanceLabel.Size = new Size(74, 15);
            minDistanceLabel.TabIndex = 1;
            minDistanceLabel.Text = "";
            minDistanceLabel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            minDistanceLabel.UseScrollBar = false;
            minDistanceLabel.VisualTheme = StyleTheme.Standard;
            //
            // myCenterDistance
            //
            myCenterDistance.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            myCenterDistance.BackColor = Color.White;
            myCenterDistance.Font = new Font("", 9f);
            myCenterDistance.ForeColor = Color.Black;
            myCenterDistance.Location = new Point(83, 3);
            myCenterDistance.LocKey = "";
            myCenterDistance.Name = "";
            myCenterDistance.ReadOnly = true;
            myCenterDistance.Size = new Size(217, 22);
            myCenterDistance.TabIndex = 2;
            myCenterDistance.Text = "";
            //
            // myMinDistance
            //
            myMinDistance.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            myMinDistance.BackColor = Color.White;
            myMinDistance.Font = new Font("", 9f);
            myMinDistance.ForeColor = Color.Black;
            myMinDistance.Location = new Point(83, 31);
            myMinDistance.LocKey = "";
            myMinDistance.Name = "";
            myMinDistance.ReadOnly = true;
            myMinDistance.Size = new Size(217, 22);
            myMinDistance.TabIndex = 3;
            myMinDistance.Text = "";
            //
            // mySecondComboBox
            //
            mySecondComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            mySecondComboBox.BackColor = Color.White;
            mySecondComboBox.DrawMode = DrawMode.OwnerDrawVariable;
            mySecondComboBox.Font = new Font("", 9f);
            mySecondComboBox.ForeColor = Color.Black;
            mySecondComboBox.FormattingEnabled = true;
            mySecondComboBox.Location = new Point(56, 32);
            mySecondComboBox.Name = "";
            mySecondComboBox.Size = new Size(256, 23);
            mySecondComboBox.TabIndex = 3;
            mySecondComboBox.VisualTheme = StyleTheme.Standard;
            mySecondComboBox.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            //
            // extraGroupBox
            //
            extraGroupBox.AutoSize = true;
            extraGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            extraGroupBox.BackColor = Color.Transparent;
            extraGroupBox.BorderColor = Color.FromArgb(165, 165, 165);
            extraGroupBox.DisableColor = Color.FromArgb(204, 204, 204);
            extraGroupBox.Font = new Font("", 9f);
            extraGroupBox.ForeColor = Color.Black;
            extraGroupBox.FrameColor = Color.FromArgb(165, 165, 165);
            extraGroupBox.IsLocalizable = true;
            extraGroupBox.Location = new Point(8, 8);
            extraGroupBox.LocKey = "";
            extraGroupBox.Name = "";
            extraGroupBox.Size = new Size(416, 80);
            extraGroupBox.TabIndex = 0;
            extraGroupBox.TabStop = false;
            extraGroupBox.VisualTheme = StyleTheme.Standard;
            //
            // extraTableLayout
            //
            extraTableLayout.AutoSize = true;
            extraTableLayout.ColumnCount = 2;
            extraTableLayout.ColumnStyles.Add(new ColumnStyle());
            extraTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            extraTableLayout.Controls.Add(extraLabel1, 0, 0);
            extraTableLayout.Location = new Point(0, 0);
            extraTableLayout.Name = "";
            extraTableLayout.RowCount = 1;
            extraTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            extraTableLayout.Size = new Size(200, 100);
            extraTableLayout.TabIndex = 0;
            //
            // extraLabel1
            //
            extraLabel1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            extraLabel1.AutoSize = true;
            extraLabel1.BackColor = Color.Transparent;
            extraLabel1.Font = new Font("", 9f);
            extraLabel1.ForeColor = Color.Black;
            extraLabel1.IsLocalizable = true;
            extraLabel1.LabelType = LabelType.Normal;
            extraLabel1.Location = new Point(3, 42);
            extraLabel1.LocKey = "";
            extraLabel1.Name = "";
            extraLabel1.Size = new Size(6, 15);
            extraLabel1.TabIndex = 0;
            extraLabel1.TextAlign = ContentAlignment.MiddleLeft;
            extraLabel1.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            extraLabel1.UseScrollBar = false;
            extraLabel1.VisualTheme = StyleTheme.Standard;
            //
            // extraLabel2
            //
            extraLabel2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            extraLabel2.AutoSize = true;
            extraLabel2.BackColor = Color.Transparent;
            extraLabel2.Font = new Font("", 9f);
            extraLabel2.ForeColor = Color.Black;
            extraLabel2.ImageAlign = ContentAlignment.MiddleLeft;
            extraLabel2.IsLocalizable = true;
            extraLabel2.LabelType = LabelType.Normal;
            extraLabel2.Location = new Point(3, 46);
            extraLabel2.LocKey = "";
            extraLabel2.Name = "";
            extraLabel2.Size = new Size(6, 15);
            extraLabel2.TabIndex = 1;
            extraLabel2.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            extraLabel2.UseScrollBar = false;
            extraLabel2.VisualTheme = StyleTheme.Standard;
            //
            // FormDistance
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = myCloseBtn;
            ClientSize = new Size(346, 220);
            LocKey = "";
            MaximumSize = new Size(700, 220);
            Name = "";
            Resizable = false;
            ShowDialogButtons = "";
            SizeGripStyle = SizeGripStyle.Hide;
            VisualTheme = StyleTheme.Standard;
            myMainPanel.ResumeLayout(false);
            myMainPanel.PerformLayout();
            mainTableLayout.ResumeLayout(false);
            mainTableLayout.PerformLayout();
            distanceGroupBox.ResumeLayout(false);
            distanceGroupBox.PerformLayout();
            distanceTableLayout.ResumeLayout(false);
            distanceTableLayout.PerformLayout();
            extraTableLayout.ResumeLayout(false);
            extraTableLayout.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion InitializeComponent
        #endregion Methodes

        #region Eigenschaften
        public double CenterDistance
        {
            // Write-only: the value is turned into text by NumberProvider as a micrometer measure,
            // and no getter exists to read it back.
            set { myCenterDistance.Text = NumberProvider.DoubleToString(value, MeasureType.PlainMicrometer); }
        }

        public double MinDistance
        {
            set { myMinDistance.Text = NumberProvider.DoubleToString(value, MeasureType.PlainMicrometer); }
        }

        public bool IsFirstObjectSelected
        {
            get { return myFirstRadioBtn.Checked; }
            set
            {
                myFirstRadioBtn.Checked = value;
                // The handler is called directly because assigning Checked its current value
                // raises no CheckedChanged, so the combo box states would otherwise not be
                // re-synced.
                RadioBtn_CheckedChanged(this, new EventArgs());
            }
        }

        public bool IsSecondObjectSelected
        {
            get { return mySecondRadioBtn.Checked; }
            set
            {
                mySecondRadioBtn.Checked = value;
                // Setting false unchecks only this button, and the handler then decides solely
                // from myFirstRadioBtn.
                RadioBtn_CheckedChanged(this, new EventArgs());
            }
        }

        public void InitObjectCollections(Object[] theObjects)
        {
            // Set before clearing, since Clear and the SelectedIndex assignments below fire
            // SelectedIndexChanged.
            myInit = true;

            myFirstComboBox.Items.Clear();
            mySecondComboBox.Items.Clear();

            if (theObjects != null)
            {
                if (theObjects.Length > 0)
                {
                    myFirstComboBox.Items.AddRange(theObjects);
                    mySecondComboBox.Items.AddRange(theObjects);
                    // Example: with three objects, the first box shows index 0 and the second
                    // index 1; with one object, both show index 0.
                    myFirstComboBox.SelectedIndex = 0;
                    mySecondComboBox.SelectedIndex = 0;

                    if (theObjects.Length > 1)
                    {
                        mySecondComboBox.SelectedIndex = 1;
                    }
                }
            }

            myInit = false;
        }

        public Object FirstObject
        {
            get { return myFirstComboBox.SelectedItem; }
            set { myFirstComboBox.SelectedItem = value; }
        }

        public Object SecondObject
        {
            get { return mySecondComboBox.SelectedItem; }
            set { mySecondComboBox.SelectedItem = value; }
        }
        #endregion Eigenschaften

        #region RadioButtons/Events
        /// <summary>
        /// Keeps exactly one combo box enabled, keyed only on myFirstRadioBtn: the active box gets
        /// the Window background and the inactive one the ScrollBar grey.
        /// </summary>
        private void RadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (myFirstRadioBtn.Checked)
            {
                myFirstComboBox.Enabled = true;
                myFirstComboBox.BackColor = System.Drawing.SystemColors.Window;
                mySecondRadioBtn.Checked = false;
                mySecondComboBox.Enabled = false;
                mySecondComboBox.BackColor = System.Drawing.SystemColors.ScrollBar;
            }
            else
            {
                myFirstComboBox.Enabled = false;
                myFirstComboBox.BackColor = System.Drawing.SystemColors.ScrollBar;
                myFirstRadioBtn.Checked = false;
                mySecondComboBox.Enabled = true;
                mySecondComboBox.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!myInit)
            {
                // Fires for either combo box, with the form as sender, so handlers must read
                // FirstObject and SecondObject themselves.
                if (ObjectsChanged != null) ObjectsChanged(this, new EventArgs());
            }
        }
        #endregion RadioButtons/Events

        #region Eigenschaften
        /// <summary>
        /// Also raised when the FirstObject or SecondObject setters change the selection, since
        /// they go through SelectedIndexChanged.
        /// </summary>
        public event EventHandler ObjectsChanged;
        #endregion Eigenschaften
    }
}
