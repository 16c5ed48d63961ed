/*
 * Shows a dialog where the user picks a camera parameter set type with radio buttons, types a
 * suffix and sees the resulting full name in a read-only box. Type changes raise InputChanged with
 * the selected type and suffix, so a listener can work out a new name and push it back through
 * CurrentFullName. Clicking OK raises SaveCalled with the same pair before closing with
 * DialogResult OK. Cancel closes with DialogResult Cancel and raises nothing. CurrentType maps
 * between the enum and the checked radio button in both directions.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.Machines.UI {
  using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
  using GALDELIO.CPro2DBase.Machines.Enumerations;

  /// <summary>
  /// Dialog providing a GUI for changing a camera parameterset's name.
  /// </summary>
  public class SetCameraParameterSetNameDialog : FormBase {
    /// <summary>
    /// OnInputChanged event handler: invokes OnInputChanged event.
    /// </summary>
    /// <param name="theSender">Event sender instance.</param>
    /// <param name="theEventArgs">Event arguments.</param> 
    private void radioButtonActive_CheckedChanged(object theSender, EventArgs theEventArgs) {
      // A radio button raises CheckedChanged both when it loses and when it gains the check, so
      // one change of selection can reach this handler twice and raise InputChanged twice.
      fireInputChanged();
    }

    /// <summary>
    /// OK button handler: invoke SaveCalled event & close form.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    private void buttonOK_Click(object sender, EventArgs e) {
      // Subscribers run while the dialog is still open, so they read the type and suffix as shown
      // at the moment of the click.
      fireSaveCalled();

      // Setting DialogResult before Close makes ShowDialog return OK to the caller.
      DialogResult = System.Windows.Forms.DialogResult.OK;

      Close();
    }

    /// <summary>
    /// Cancel button handler: close form.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    private void buttonCancel_Click(object sender, EventArgs e) {
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Dispose method override.
    /// </summary>
    /// <param name="disposing">True if disposing.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        // The container is disposed only when called with disposing true, not from a finalizer,
        // and only if it was created.
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region - UI code -
    /// <summary>
    /// UI initializer method.
    /// </summary>
    private void InitializeComponent() {
      this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
      this.groupBoxSelection = new System.Windows.Forms.GroupBox();
      this.radioButtonStandard = new System.Windows.Forms.RadioButton();
      this.radioButtonToolHolderRecognition = new System.Windows.Forms.RadioButton();
      this.radioButtonLineFinder = new System.Windows.Forms.RadioButton();
      this.radioButtonFiducial = new System.Windows.Forms.RadioButton();
      this.radioButtonActive = new System.Windows.Forms.RadioButton();
      this.labelEnterSuffix = new System.Windows.Forms.Label();
      this.textBoxSuffix = new System.Windows.Forms.TextBox();
      this.textBoxCurrentName = new System.Windows.Forms.TextBox();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.tableLayoutPanelMain.SuspendLayout();
      this.groupBoxSelection.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanelMain
      // 
      this.tableLayoutPanelMain.ColumnCount = 4;
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
      this.tableLayoutPanelMain.RowCount = 6;
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.Size = new System.Drawing.Size(312, 304);
      this.tableLayoutPanelMain.TabIndex = 0;
      // 
      // groupBoxSelection
      // 
      this.groupBoxSelection.AutoSize = true;
      this.groupBoxSelection.Controls.Add(this.radioButtonStandard);
      this.groupBoxSelection.Controls.Add(this.radioButtonToolHolderRecognition);
      this.groupBoxSelection.Controls.Add(this.radioButtonLineFinder);
      this.groupBoxSelection.Controls.Add(this.radioButtonFiducial);
      this.groupBoxSelection.Controls.Add(this.radioButtonActive);
      this.groupBoxSelection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBoxSelection.Location = new System.Drawing.Point(8, 8);
      this.groupBoxSelection.Name = "groupBoxSelection";
      this.groupBoxSelection.Size = new System.Drawing.Size(296, 168);
      this.groupBoxSelection.TabIndex = 0;
      this.groupBoxSelection.TabStop = false;
      this.groupBoxSelection.Text = "Parameter set type";
      this.tableLayoutPanelMain.SetColumnSpan(this.groupBoxSelection, 2);
      // 
      // radioButtonStandard
      // 
      this.radioButtonStandard.AutoSize = true;
      this.radioButtonStandard.Location = new System.Drawing.Point(25, 117);
      this.radioButtonStandard.Name = "radioButtonStandard";
      this.radioButtonStandard.Size = new System.Drawing.Size(68, 17);
      this.radioButtonStandard.TabIndex = 4;
      this.radioButtonStandard.UseVisualStyleBackColor = true;
      this.radioButtonStandard.Text = Properties.Resources.UI_StandardCameraParameterSet;
      this.radioButtonStandard.TabStop = true;
      // 
      // radioButtonToolHolderRecognition
      // 
      this.radioButtonToolHolderRecognition.AutoSize = true;
      this.radioButtonToolHolderRecognition.Location = new System.Drawing.Point(25, 94);
      this.radioButtonToolHolderRecognition.Name = "radioButtonToolHolderRecognition";
      this.radioButtonToolHolderRecognition.Size = new System.Drawing.Size(140, 17);
      this.radioButtonToolHolderRecognition.TabIndex = 3;
      this.radioButtonToolHolderRecognition.UseVisualStyleBackColor = true;
      this.radioButtonToolHolderRecognition.Text = Properties.Resources.UI_ToolHolderParameterSet;
      this.radioButtonToolHolderRecognition.CheckedChanged += new System.EventHandler(this.radioButtonActive_CheckedChanged);
      this.radioButtonToolHolderRecognition.TabStop = true;
      // 
      // radioButtonLineFinder
      // 
      this.radioButtonLineFinder.AutoSize = true;
      this.radioButtonLineFinder.Location = new System.Drawing.Point(25, 71);
      this.radioButtonLineFinder.Name = "radioButtonLineFinder";
      this.radioButtonLineFinder.Size = new System.Drawing.Size(108, 17);
      this.radioButtonLineFinder.TabIndex = 2;
      this.radioButtonLineFinder.UseVisualStyleBackColor = true;
      this.radioButtonLineFinder.Text = Properties.Resources.UI_FibreLightLineFinderParameterSet;
      this.radioButtonLineFinder.CheckedChanged += new System.EventHandler(this.radioButtonActive_CheckedChanged);
      this.radioButtonLineFinder.TabStop = true;
      // 
      // radioButtonFiducial
      // 
      this.radioButtonFiducial.AutoSize = true;
      this.radioButtonFiducial.Location = new System.Drawing.Point(25, 48);
      this.radioButtonFiducial.Name = "radioButtonFiducial";
      this.radioButtonFiducial.Size = new System.Drawing.Size(98, 17);
      this.radioButtonFiducial.TabIndex = 1;
      this.radioButtonFiducial.UseVisualStyleBackColor = true;
      this.radioButtonFiducial.Text = Properties.Resources.UI_FiducialParameterSet;
      this.radioButtonFiducial.CheckedChanged += new System.EventHandler(this.radioButtonActive_CheckedChanged);
      this.radioButtonFiducial.TabStop = true;
      // 
      // radioButtonActive
      // 
      this.radioButtonActive.AutoSize = true;
      this.radioButtonActive.Location = new System.Drawing.Point(25, 25);
      this.radioButtonActive.Name = "radioButtonActive";
      this.radioButtonActive.Size = new System.Drawing.Size(55, 17);
      this.radioButtonActive.TabIndex = 0;
      this.radioButtonActive.UseVisualStyleBackColor = true;
      this.radioButtonActive.Text = Properties.Resources.UI_DefaultCameraSettings;
      this.radioButtonActive.CheckedChanged += new System.EventHandler(this.radioButtonActive_CheckedChanged);
      this.radioButtonActive.TabStop = true;
      // 
      // labelEnterSuffix
      // 
      this.labelEnterSuffix.AutoSize = true;
      this.labelEnterSuffix.Location = new System.Drawing.Point(91, 192);
      this.labelEnterSuffix.Name = "labelEnterSuffix";
      this.labelEnterSuffix.Size = new System.Drawing.Size(62, 13);
      this.labelEnterSuffix.TabIndex = 1;
      this.labelEnterSuffix.Anchor = AnchorStyles.Right;
      this.labelEnterSuffix.Text = Properties.Resources.UI_EnterSuffix;
      // 
      // textBoxSuffix
      // 
      this.textBoxSuffix.Location = new System.Drawing.Point(159, 189);
      this.textBoxSuffix.Name = "textBoxSuffix";
      this.textBoxSuffix.Size = new System.Drawing.Size(145, 20);
      this.textBoxSuffix.TabIndex = 2;
      this.textBoxSuffix.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      // 
      // textBoxCurrentName
      // 
      this.tableLayoutPanelMain.SetColumnSpan(this.textBoxCurrentName, 2);
      this.textBoxCurrentName.Location = new System.Drawing.Point(8, 229);
      this.textBoxCurrentName.Name = "textBoxCurrentName";
      this.textBoxCurrentName.Size = new System.Drawing.Size(296, 20);
      this.textBoxCurrentName.TabIndex = 3;
      this.textBoxCurrentName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      this.textBoxCurrentName.ReadOnly = true;
      // 
      // buttonOK
      // 
      this.buttonOK.Location = new System.Drawing.Point(60, 264);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(93, 30);
      this.buttonOK.TabIndex = 4;
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Anchor = AnchorStyles.Right;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      
      this.buttonOK.Text = Properties.Resources.UI_Save;
      // 
      // buttonCancel
      // 
      this.buttonCancel.Location = new System.Drawing.Point(211, 264);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(93, 30);
      this.buttonCancel.TabIndex = 5;
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Anchor = AnchorStyles.Right;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      
      this.buttonCancel.Text = Properties.Resources.UI_Cancel;
      // 
      // SetCameraParameterSetNameDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(312, 304);
      this.Controls.Add(this.tableLayoutPanelMain);
      this.Name = "SetCameraParameterSetNameDialog";
      this.Text = Properties.Resources.UI_SaveCameraParameterSet;

      this.tableLayoutPanelMain.Controls.Add(this.groupBoxSelection, 1, 1);
      this.tableLayoutPanelMain.Controls.Add(this.labelEnterSuffix, 1, 2);
      this.tableLayoutPanelMain.Controls.Add(this.textBoxSuffix, 2, 2);
      this.tableLayoutPanelMain.Controls.Add(this.textBoxCurrentName, 1, 3);
      this.tableLayoutPanelMain.Controls.Add(this.buttonOK, 1, 4);
      this.tableLayoutPanelMain.Controls.Add(this.buttonCancel, 2, 4);
      this.tableLayoutPanelMain.Dock = DockStyle.Fill;

      this.tableLayoutPanelMain.ResumeLayout(false);
      this.tableLayoutPanelMain.PerformLayout();
      this.groupBoxSelection.ResumeLayout(false);
      this.groupBoxSelection.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    #region - Fields & Properties -
    /// <summary>
    /// Filled in by InitializeComponent. The table has 5-pixel margin rows and columns, two 50%
    /// columns and three 40-pixel rows. At 312 by 304 the group box row gets 304 - 5 - 3*40 - 5 =
    /// 174 pixels, and each content column gets (312 - 10) / 2 = 151.
    /// </summary>
    private TableLayoutPanel tableLayoutPanelMain;
    private GroupBox groupBoxSelection;
    private RadioButton radioButtonFiducial;
    private RadioButton radioButtonActive;
    private Label labelEnterSuffix;
    private TextBox textBoxSuffix;
    private Button buttonOK;
    private Button buttonCancel;
    private IContainer components;
    private TextBox textBoxCurrentName;
    private RadioButton radioButtonToolHolderRecognition;
    private RadioButton radioButtonLineFinder;
    private RadioButton radioButtonStandard;

    /// <summary>
    /// Standard constructor.
    /// </summary>
    /// <param name="theType">New parameterset's type.</param>
    /// <param name="theSuffix">Suffix to add to current type.</param>
    /// <param name="theCurrentName">Current full name.</param>
    public SetCameraParameterSetNameDialog(CameraParameterSetTypes theType, string theSuffix, string theCurrentName) {
      // Must run first, because the setters below write to the controls it creates.
      InitializeComponent();

      // No one can subscribe to InputChanged during construction, so checking the initial radio
      // button reaches no listener.
      CurrentType  = theType;
      textBoxSuffix.Text = theSuffix;
      CurrentFullName = theCurrentName;
    }
    
    /// <summary>
    /// CurrentFullName property (set-only).
    /// </summary>
    public string CurrentFullName {
      set {
        // The box shows the CommonResources prefix followed by the given name. There is no getter,
        // so this property cannot read the text back.
        ThreadSafeAccess.SetControlText(textBoxCurrentName, CommonResources.Complete_CameraParameterSet + value);
      }
    }

    /// <summary>
    /// InputChanged event: fired when a different type was chosen (see a CameraParameterSet object to get detailed type 
    /// information).
    /// </summary>
    public event EventHandler<CameraParameterSetNameSpecification> InputChanged;

    /// <summary>
    /// Fire InputChanged event.
    /// </summary>
    private void fireInputChanged() {
      // Raised only when there are subscribers. The args carry the type derived from the radio
      // buttons and the suffix text as typed, which may be empty.
      if (InputChanged != null) {
        InputChanged(this, new CameraParameterSetNameSpecification(CurrentType, textBoxSuffix.Text));
      }
    }

    /// <summary>
    /// SaveCalled event: fired when used clicked OK button.
    /// </summary>
    public event EventHandler<CameraParameterSetNameSpecification> SaveCalled;

    /// <summary>
    /// Fire SaveCalled event.
    /// </summary>
    private void fireSaveCalled() {
      if (SaveCalled != null) {
        SaveCalled(this, new CameraParameterSetNameSpecification(CurrentType, textBoxSuffix.Text));
      }
    }

    /// <summary>
    /// CurrentType property (read-write).
    /// </summary>
    public CameraParameterSetTypes CurrentType {
      // The radio buttons share one group box, so at most one is checked; when none of the first
      // four is, the result is ActiveSettings.
      get {
        if (radioButtonToolHolderRecognition.Checked) {
          return CameraParameterSetTypes.ToolHolderRecognition;
        } else if (radioButtonFiducial.Checked) {
          return CameraParameterSetTypes.Fiducial;
        } else if (radioButtonLineFinder.Checked) {
          return CameraParameterSetTypes.FibreLightLineFinder;
        } else if (radioButtonStandard.Checked) {
          return CameraParameterSetTypes.Standard;
        } else {
          return CameraParameterSetTypes.ActiveSettings;
        }
      }
      set {
        try {
          // A value outside the five listed cases leaves the current check unchanged. Any
          // exception while checking is discarded, so this setter does not throw.
          switch (value) {
            case CameraParameterSetTypes.ToolHolderRecognition:
              // Checking one button unchecks the others in the same group box, and through the
              // CheckedChanged handler this can raise InputChanged.
              radioButtonToolHolderRecognition.Checked = true;
              break;
            case CameraParameterSetTypes.Fiducial:
              radioButtonFiducial.Checked = true;
              break;
            case CameraParameterSetTypes.ActiveSettings:
              radioButtonActive.Checked = true;
              break;
            case CameraParameterSetTypes.FibreLightLineFinder:
              radioButtonLineFinder.Checked = true;
              break;
            case CameraParameterSetTypes.Standard:
              radioButtonStandard.Checked = true;
              break;
          }
        } catch (Exception) {
        }
      }
    }
    #endregion
  }
}
