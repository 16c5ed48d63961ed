/*
 * A dialog for choosing a camera parameter set type with radio buttons and entering a name suffix,
 * while it shows a full name supplied from outside. It does not build the name itself. Each radio
 * change it handles raises InputChanged with the current type and suffix, so a listener can work
 * out the name and write it back through CurrentFullName. OK raises SaveCalled with the same data
 * and closes with DialogResult.OK; Cancel closes without an event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;


namespace GALDELIO.Machines.Pritalio.UI
{
    public class SetCameraParameterSetNameDialog : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanelMain;
        private GroupBox groupBoxSelection;
        private RadioButton radioButtonFiducial;
        private RadioButton radioButtonActive;
        private RadioButton radioButtonToolHolderRecognition;
        private RadioButton radioButtonLineFinder;
        private Label labelEnterSuffix;
        private TextBox textBoxSuffix;
        private TextBox textBoxCurrentName;
        private Button buttonOK;
        private Button buttonCancel;
        private RadioButton radioButtonStandard;

        /// <summary>
        /// CheckedChanged fires both for the button losing its check and for the one gaining it, so
        /// one switch of type can raise this twice.
        /// </summary>
        public event EventHandler<CameraParameterSetNameSpecification> InputChanged;
        private void fireInputChanged()
        {
            if (InputChanged != null)
            {
                InputChanged(this, new CameraParameterSetNameSpecification(CurrentType, textBoxSuffix.Text));
            }
        }

        public event EventHandler<CameraParameterSetNameSpecification> SaveCalled;
        private void fireSaveCalled()
        {
            if (SaveCalled != null)
            {
                SaveCalled(this, new CameraParameterSetNameSpecification(CurrentType, textBoxSuffix.Text));
            }
        }

        /// <summary>
        /// Setting CurrentType after InitializeComponent already raises CheckedChanged and so
        /// InputChanged; that happens before any caller can subscribe, which the null check in
        /// fireInputChanged allows for.
        /// </summary>
        public SetCameraParameterSetNameDialog(CameraParameterSetTypes theType, string theSuffix, string theCurrentName)
        {
            InitializeComponent();

            CurrentType = theType;
            textBoxSuffix.Text = theSuffix;
            CurrentFullName = theCurrentName;
        }

        /// <summary>
        /// Write-only; the value is shown with a "Full Name : " prefix and set through
        /// ThreadSafeAccess.
        /// </summary>
        public string CurrentFullName
        {
            set
            {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetControlText(textBoxCurrentName, "Full Name : " + value);
            }
        }

        public CameraParameterSetTypes CurrentType
        {
            get
            {
                // Active is the result when no button is checked; the buttons share one group box,
                // so at most one is checked and the order of these checks has no effect.
                CameraParameterSetTypes aType = CameraParameterSetTypes.Active;
                if (radioButtonFiducial.Checked) aType = CameraParameterSetTypes.FiducialSearch;
                if (radioButtonLineFinder.Checked) aType = CameraParameterSetTypes.LineFinder;

                if (radioButtonToolHolderRecognition.Checked) aType = CameraParameterSetTypes.ToolHolderRecognition;

                if (radioButtonStandard.Checked) aType = CameraParameterSetTypes.Standard;

                if (radioButtonActive.Checked) aType = CameraParameterSetTypes.Active;

                return aType;
            }
            set
            {
                // A value not in the switch leaves the current selection unchanged, and any
                // exception while checking a button is swallowed.
                try
                {
                    switch (value)
                    {
                        case CameraParameterSetTypes.Active:
                            radioButtonActive.Checked = true;
                            break;
                        case CameraParameterSetTypes.FiducialSearch:
                            radioButtonFiducial.Checked = true;
                            break;
                        case CameraParameterSetTypes.LineFinder:
                            radioButtonLineFinder.Checked = true;
                            break;
                        case CameraParameterSetTypes.ToolHolderRecognition:
                            radioButtonToolHolderRecognition.Checked = true;
                            break;
                        case CameraParameterSetTypes.Standard:
                            radioButtonStandard.Checked = true;
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void radioButtonActive_CheckedChanged(object theSender, EventArgs theEventArgs)
        {
            fireInputChanged();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Raised before the dialog closes, so handlers can still read its values.
            fireSaveCalled();

            DialogResult = DialogResult.OK;
            Close();

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a table of 4 columns and 6 rows with 5-pixel margin rows and columns, the type
        /// group box spanning the two middle columns, then rows for suffix, full name and buttons;
        /// radio CheckedChanged and button Click handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanelMain = new TableLayoutPanel();
            groupBoxSelection = new GroupBox();
            radioButtonToolHolderRecognition = new RadioButton();
            radioButtonLineFinder = new RadioButton();
            radioButtonFiducial = new RadioButton();
            radioButtonActive = new RadioButton();
            labelEnterSuffix = new Label();
            textBoxSuffix = new TextBox();
            textBoxCurrentName = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            radioButtonStandard = new RadioButton();
            tableLayoutPanelMain.SuspendLayout();
            groupBoxSelection.SuspendLayout();
            base.SuspendLayout();
            tableLayoutPanelMain.ColumnCount = 4;
            tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5f));
            tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5f));
            tableLayoutPanelMain.Controls.Add(groupBoxSelection, 1, 1);
            tableLayoutPanelMain.Controls.Add(labelEnterSuffix, 1, 2);
            tableLayoutPanelMain.Controls.Add(textBoxSuffix, 2, 2);
            tableLayoutPanelMain.Controls.Add(textBoxCurrentName, 1, 3);
            tableLayoutPanelMain.Controls.Add(buttonOK, 1, 4);
            tableLayoutPanelMain.Controls.Add(buttonCancel, 2, 4);
            tableLayoutPanelMain.Dock = DockStyle.Fill;
            tableLayoutPanelMain.Location = new Point(0, 0);
            tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            tableLayoutPanelMain.RowCount = 6;
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
            tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
            tableLayoutPanelMain.Size = new Size(312, 304);
            tableLayoutPanelMain.TabIndex = 0;
            groupBoxSelection.AutoSize = true;
            tableLayoutPanelMain.SetColumnSpan(groupBoxSelection, 2);
            groupBoxSelection.Controls.Add(radioButtonStandard);
            groupBoxSelection.Controls.Add(radioButtonToolHolderRecognition);
            groupBoxSelection.Controls.Add(radioButtonLineFinder);
            groupBoxSelection.Controls.Add(radioButtonFiducial);
            groupBoxSelection.Controls.Add(radioButtonActive);
            groupBoxSelection.Dock = DockStyle.Fill;
            groupBoxSelection.Location = new Point(8, 8);
            groupBoxSelection.Name = "groupBoxSelection";
            groupBoxSelection.Size = new Size(296, 168);
            groupBoxSelection.TabIndex = 0;
            groupBoxSelection.TabStop = false;
            groupBoxSelection.Text = "Select type of parameter set";
            radioButtonToolHolderRecognition.AutoSize = true;
            radioButtonToolHolderRecognition.Location = new Point(25, 94);
            radioButtonToolHolderRecognition.Name = "radioButtonToolHolderRecognition";
            radioButtonToolHolderRecognition.Size = new Size(140, 17);
            radioButtonToolHolderRecognition.TabIndex = 3;
            radioButtonToolHolderRecognition.TabStop = true;
            radioButtonToolHolderRecognition.Text = "Tool Holder Recognition";
            radioButtonToolHolderRecognition.UseVisualStyleBackColor = true;
            radioButtonToolHolderRecognition.CheckedChanged += new EventHandler(radioButtonActive_CheckedChanged);
            radioButtonLineFinder.AutoSize = true;
            radioButtonLineFinder.Location = new Point(25, 71);
            radioButtonLineFinder.Name = "radioButtonLineFinder";
            radioButtonLineFinder.Size = new Size(108, 17);
            radioButtonLineFinder.TabIndex = 2;
            radioButtonLineFinder.TabStop = true;
            radioButtonLineFinder.Text = "Line Width Finder";
            radioButtonLineFinder.UseVisualStyleBackColor = true;
            radioButtonLineFinder.CheckedChanged += new EventHandler(radioButtonActive_CheckedChanged);
            radioButtonFiducial.AutoSize = true;
            radioButtonFiducial.Location = new Point(25, 48);
            radioButtonFiducial.Name = "radioButtonFiducial";
            radioButtonFiducial.Size = new Size(98, 17);
            radioButtonFiducial.TabIndex = 1;
            radioButtonFiducial.TabStop = true;
            radioButtonFiducial.Text = "Fiducial Search";
            radioButtonFiducial.UseVisualStyleBackColor = true;
            radioButtonFiducial.CheckedChanged += new EventHandler(radioButtonActive_CheckedChanged);
            radioButtonActive.AutoSize = true;
            radioButtonActive.Location = new Point(25, 25);
            radioButtonActive.Name = "radioButtonActive";
            radioButtonActive.Size = new Size(55, 17);
            radioButtonActive.TabIndex = 0;
            radioButtonActive.TabStop = true;
            radioButtonActive.Text = "Active";
            radioButtonActive.UseVisualStyleBackColor = true;
            radioButtonActive.CheckedChanged += new EventHandler(radioButtonActive_CheckedChanged);
            labelEnterSuffix.Anchor = AnchorStyles.Right;
            labelEnterSuffix.AutoSize = true;
            labelEnterSuffix.Location = new Point(91, 192);
            labelEnterSuffix.Name = "labelEnterSuffix";
            labelEnterSuffix.Size = new Size(62, 13);
            labelEnterSuffix.TabIndex = 1;
            labelEnterSuffix.Text = "Suffix used:";
            textBoxSuffix.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            textBoxSuffix.Location = new Point(159, 189);
            textBoxSuffix.Name = "textBoxSuffix";
            textBoxSuffix.Size = new Size(145, 20);
            textBoxSuffix.TabIndex = 2;
            textBoxCurrentName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanelMain.SetColumnSpan(textBoxCurrentName, 2);
            textBoxCurrentName.Location = new Point(8, 229);
            textBoxCurrentName.Name = "textBoxCurrentName";
            textBoxCurrentName.ReadOnly = true;
            textBoxCurrentName.Size = new Size(296, 20);
            textBoxCurrentName.TabIndex = 3;
            buttonOK.Anchor = AnchorStyles.Right;
            buttonOK.Location = new Point(60, 264);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(93, 30);
            buttonOK.TabIndex = 4;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Anchor = AnchorStyles.Right;
            buttonCancel.Location = new Point(211, 264);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(93, 30);
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            radioButtonStandard.AutoSize = true;
            radioButtonStandard.Location = new Point(25, 117);
            radioButtonStandard.Name = "radioButtonStandard";
            radioButtonStandard.Size = new Size(68, 17);
            radioButtonStandard.TabIndex = 4;
            radioButtonStandard.TabStop = true;
            radioButtonStandard.Text = "Standard";
            radioButtonStandard.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(312, 304);
            base.Controls.Add(tableLayoutPanelMain);
            base.Name = "SetCameraParameterSetNameDialog";
            Text = "FRM_SET_CAMERA_PARAM_NAME";
            tableLayoutPanelMain.ResumeLayout(false);
            tableLayoutPanelMain.PerformLayout();
            groupBoxSelection.ResumeLayout(false);
            groupBoxSelection.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
