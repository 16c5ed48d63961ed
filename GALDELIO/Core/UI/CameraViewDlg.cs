/*
 * Abstract WinForms dialog that shows a camera image in a picture box and turns each control
 * change into a public event carrying the new value, while subclasses supply CurrentMeasureMode
 * and IsLightChangePossible. Init asks subscribers for operator names, fills the operator combo
 * box, selects and announces the second entry, then checks the measure-mode radio button that
 * matches CurrentMeasureMode. The write-only properties set controls rather than fields, so a
 * changed value also runs the control's change handler and raises the matching event. Show can be
 * called from any thread and raises EvFormShown afterwards, and closing only hides the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using EventArgs = System.EventArgs;

namespace GALDELIO.Core.UI
{
  /// <summary>
  /// Camera view windows, shows the camera image
  /// </summary>
  public abstract class CameraViewDlg : CProBaseForm, ICameraViewDlg, ICameraView
  {
    /// <summary>
    /// Filled by the EvRequestOperatorNames handler during Init; the capacity of 10 is only a
    /// starting size. Init clears neither this list nor the combo box before filling them.
    /// </summary>
    private List<string> m_strOpNames;

    private IContainer components = null;
    private TableLayoutPanel tableLayoutPanel1;
    private CProPictureBox pictureBoxCamera;
    private TableLayoutPanel tableLayoutPanel2;
    private CProCheckBox checkBoxDisplay;
    private CProCheckBox checkBoxLive;
    private CProButton buttonCamSettings;
    private CProButton button2;
    private CProComboBox comboBoxOperator;
    private CProButton buttonOperatorSettings;
    private CProButton button5;
    private CProButton button6;
    private CProCheckBox checkBoxCrosshair;
    private CProButton buttonClose;
    private TableLayoutPanel tableLayoutPanel3;
    private CProRadioButton radioButtonFitToSize;
    private CProRadioButton radioButtonPanAndZoom;
    private CProButton buttonExecute;
    /// <summary>
    /// Protected so subclasses can reach the measure-mode buttons directly.
    /// </summary>
    protected RadioButton radioButtonOff;
    protected RadioButton radioButtonPttoPt;
    protected RadioButton radioButtonPttoLine;
    protected RadioButton radioButtonCircle;
    private NumericUpDown numericUpDownZoom;
    private GroupBox groupBox2;
    private GroupBox groupBox1;

    /// <summary>
    /// Constructor
    /// </summary>
    public CameraViewDlg()
    {
      // Must run first, because the following lines and every property setter touch controls
      // created here.
      InitializeComponent();
      m_strOpNames = new List<string>(10);
      CurrentCameraParameterSet = string.Empty;
    }

    /// <summary>
    /// init camera view
    /// </summary>
    public virtual void Init()
    {
      // The handler is expected to add names to the passed list; its bool result is not used.
      if (EvRequestOperatorNames != null)
      {
        EvRequestOperatorNames(m_strOpNames);
      }
      foreach (string strOp in m_strOpNames)
      {
        comboBoxOperator.Items.Add(strOp);
      }
      // Selects the second entry, not the first: for names {"A","B","C"} item "B" is selected and
      // announced. With zero or one name nothing is selected and no operator event is raised.
      if (comboBoxOperator.Items.Count > 1)
      {
        comboBoxOperator.SelectedIndex = 1;
        // SelectionChangeCommitted fires only on user input, so the programmatic selection above
        // is announced by calling the handler directly.
        comboBoxOperator_SelectionChangeCommitted(null, null);
      }
      // Each assignment can raise that button's CheckedChanged handler, which writes
      // CurrentMeasureMode, so the later lines compare against the value as left by the earlier
      // ones.
      radioButtonOff.Checked = CurrentMeasureMode == CameraMeasureMode.Off;
      radioButtonPttoPt.Checked = CurrentMeasureMode == CameraMeasureMode.PttoPt;
      radioButtonPttoLine.Checked = CurrentMeasureMode == CameraMeasureMode.PttoLine;
      radioButtonCircle.Checked = CurrentMeasureMode == CameraMeasureMode.Circle;
    }

    /// <summary>
    /// zomm factor
    /// </summary>
    public virtual double Zoom
    {
      set
      {
        // The control accepts 0.1 to 16 (set in InitializeComponent) and throws for values outside
        // that range; a changed value raises EvOnZoom_Changed.
        this.numericUpDownZoom.Value = (decimal)value;
      }
    }

    /// <summary>
    /// view mode: 1 pan and zoom, otherwise fit to size
    /// </summary>
    public virtual int ViewMode
    {
      set
      {
        // 1 selects pan and zoom and every other value selects fit to size, so a value such as 5
        // is later reported through EvOnViewMode_Changed as 0.
        if (value == 1)
        {
          this.radioButtonPanAndZoom.Checked = true;
        }
        else
        {
          this.radioButtonFitToSize.Checked = true;
        }
      }
    }

    /// <summary>
    /// crosshair on/off
    /// </summary>
    public virtual bool CrosshairOn
    {
      set
      {
        // The crosshair check box is hidden, but setting it still raises EvOnCrosshair_Checked
        // when the value changes.
        this.checkBoxCrosshair.Checked = value;
      }
    }

    /// <summary>
    /// live on /off
    /// </summary>
    public virtual bool LiveOn
    {
      set
      {
        // Raises EvOnLive_Checked only if the state actually changes.
        this.checkBoxLive.Checked = value;
      }
    }

    /// <summary>
    /// display on/off
    /// </summary>
    public virtual bool DisplayOn
    {
      set
      {
        // Raises EvOnDisplay_Checked only if the state actually changes.
        this.checkBoxDisplay.Checked = value;
      }
    }

    /// <summary>
    /// selected operator
    /// </summary>
    public string SelectedOperatorName
    {
      set
      {
        // Names not in the list are ignored; a programmatic SelectedItem change does not raise the
        // operator event.
        if (comboBoxOperator.Items.Contains(value))
        {
          comboBoxOperator.SelectedItem = value;
        }
      }
    }

    /// <summary>
    /// set light changepossible
    /// </summary>
    public abstract bool IsLightChangePossible { set; }

    /// <summary>
    /// currently used measure mode
    /// </summary>
    public abstract CameraMeasureMode CurrentMeasureMode { get; set; }

    /// <summary>
    /// mouse position changed
    /// </summary>
    /// <param name="fX"></param>
    /// <param name="fY"></param>
    public void OnMousePosChanged(double fX, double fY)
    {
    }

    /// <summary>
    /// current parameter set
    /// </summary>
    public string CurrentCameraParameterSet { set { return; } }

    /// <summary>
    /// statusMEssage
    /// </summary>
    public string StatusMessage { set { return; } }

    /// <summary>
    /// destroy camera
    /// </summary>
    public void Destroy()
    {
    }

    /// <summary>
    /// camera control, which has to be displayed
    /// </summary>
    public Control ImageControl { get { return this.pictureBoxCamera; } }

    /// <summary>
    /// size of camera view changed
    /// </summary>
    public virtual event EventHandler EvSizeChanged;

    /// <summary>
    /// request available operator names
    /// </summary>
    public virtual event Func<List<string>, bool> EvRequestOperatorNames;

    /// <summary>
    /// Forwards the picture box as sender, not the dialog.
    /// </summary>
    private void pictureBoxCamera_SizeChanged(object sender, EventArgs e)
    {
      if (EvSizeChanged != null)
      {
        EvSizeChanged(sender, e);
      }
    }

    /// <summary>
    /// camera panel shown
    /// </summary>
    public virtual event EventHandler EvFormShown;

    /// <summary>
    /// overload show
    /// </summary>
    /// <param name="theWindowOwner"></param>
    public void Show(IWin32Window theWindowOwner)
    {
      // When called off the UI thread, re-runs this method on the UI thread through a blocking
      // Invoke and returns, so the form is shown and EvFormShown raised once.
      if (this.InvokeRequired)
      {
        Action d = delegate() { Show(theWindowOwner); };
        this.Invoke(d);
        return;
      }
      Show();
      if (EvFormShown != null)
      {
        // Passes null event arguments, so handlers must not use e.
        EvFormShown(this, null);
      }
    }

    #region handler

    /// <summary>
    /// open camera settings
    /// </summary>
    public virtual event EventHandler<GenericEventArgs<bool>> EvOnCamSettings_Click;

    /// <summary>
    /// Always reports true; the argument does not reflect any control state.
    /// </summary>
    private void buttonCamSettings_Click(object sender, EventArgs e)
    {
      if (EvOnCamSettings_Click != null)
      {
        EvOnCamSettings_Click(this, new GenericEventArgs<bool>(true));
      }
    }

    /// <summary>
    /// open operator settiongs
    /// </summary>
    public virtual event EventHandler EvOnOpSettings_Click;

    /// <summary>
    /// Passes the button as sender, unlike the value events, which pass the dialog.
    /// </summary>
    private void buttonOperatorSettings_Click(object sender, EventArgs e)
    {
      if (EvOnOpSettings_Click != null)
      {
        EvOnOpSettings_Click(sender, e);
      }
    }

    /// <summary>
    /// display live img
    /// </summary>
    public virtual event EventHandler<GenericEventArgs<bool>> EvOnLive_Checked;

    private void checkBoxLive_CheckedChanged(object sender, EventArgs e)
    {
      if (EvOnLive_Checked != null)
      {
        EvOnLive_Checked(this, new GenericEventArgs<bool>(checkBoxLive.Checked));
      }
    }

    /// <summary>
    /// display captured img
    /// </summary>
    public virtual event EventHandler<GenericEventArgs<bool>> EvOnDisplay_Checked;

    private void checkBoxDisplay_CheckedChanged(object sender, EventArgs e)
    {
      if (EvOnDisplay_Checked != null)
      {
        EvOnDisplay_Checked(this, new GenericEventArgs<bool>(checkBoxDisplay.Checked));
      }
    }

    /// <summary>
    /// switch on crosshair
    /// </summary>
    public virtual event EventHandler<GenericEventArgs<bool>> EvOnCrosshair_Checked;

    private void checkBoxCrosshair_CheckedChanged(object sender, EventArgs e)
    {
      if (EvOnCrosshair_Checked != null)
      {
        EvOnCrosshair_Checked(this, new GenericEventArgs<bool>(checkBoxCrosshair.Checked));
      }
    }

    /// <summary>
    /// zoom level changed
    /// </summary>
    public virtual event EventHandler<GenericEventArgs<double>> EvOnZoom_Changed;

    private void numericUpDownZoom_ValueChanged(object sender, EventArgs e)
    {
      if (EvOnZoom_Changed != null)
      {
        // Value has two decimal places within 0.1 to 16 and is converted to double.
        EvOnZoom_Changed(this, new GenericEventArgs<double>((double)numericUpDownZoom.Value));
      }
    }

    /// <summary>
    /// execute operator
    /// </summary>
    public virtual event EventHandler EvOnExecOp_Click;

    private void buttonExecute_Click(object sender, EventArgs e)
    {
      if (EvOnExecOp_Click != null)
      {
        EvOnExecOp_Click(sender, e);
      }
    }

    /// <summary>
    /// operator selection changed
    /// </summary>
    public virtual event EventHandler<GenericEventArgs<string>> EvOnOperator_SelectionChangeCommitted;

    /// <summary>
    /// Reads SelectedItem, so an item must already be selected; Init calls this only after setting
    /// SelectedIndex to 1.
    /// </summary>
    private void comboBoxOperator_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (EvOnOperator_SelectionChangeCommitted != null)
      {
        string strOpname = comboBoxOperator.SelectedItem.ToString();
        EvOnOperator_SelectionChangeCommitted(this, new GenericEventArgs<string>(strOpname));
      }
    }

    /// <summary>
    /// measure mode changed
    /// </summary>
    public virtual event EventHandler<GenericEventArgs<CameraMeasureMode>> EvOnMeasureMode_Changed;

    /// <summary>
    /// The mode is written whether this button was checked or unchecked, so the final
    /// CurrentMeasureMode depends on which of the two CheckedChanged calls runs last; only the
    /// checked button raises the event.
    /// </summary>
    private void radioButtonOff_CheckedChanged(object sender, EventArgs e)
    {
      CurrentMeasureMode = CameraMeasureMode.Off;
      if (EvOnMeasureMode_Changed != null)
      {
        if (this.radioButtonOff.Checked)
        {
          EvOnMeasureMode_Changed(this, new GenericEventArgs<CameraMeasureMode>(CameraMeasureMode.Off));
        }
      }
    }

    private void radioButtonPttoPt_CheckedChanged(object sender, EventArgs e)
    {
      CurrentMeasureMode = CameraMeasureMode.PttoPt;
      if (EvOnMeasureMode_Changed != null)
      {
        if (this.radioButtonPttoPt.Checked)
        {
          EvOnMeasureMode_Changed(this, new GenericEventArgs<CameraMeasureMode>(CameraMeasureMode.PttoPt));
        }
      }
    }

    private void radioButtonPttoLine_CheckedChanged(object sender, EventArgs e)
    {
      CurrentMeasureMode = CameraMeasureMode.PttoLine;
      if (EvOnMeasureMode_Changed != null)
      {
        if (this.radioButtonPttoLine.Checked)
        {
          EvOnMeasureMode_Changed(this, new GenericEventArgs<CameraMeasureMode>(CameraMeasureMode.PttoLine));
        }
      }
    }

    private void radioButtonCircle_CheckedChanged(object sender, EventArgs e)
    {
      CurrentMeasureMode = CameraMeasureMode.Circle;
      if (EvOnMeasureMode_Changed != null)
      {
        if (this.radioButtonCircle.Checked)
        {
          EvOnMeasureMode_Changed(this, new GenericEventArgs<CameraMeasureMode>(CameraMeasureMode.Circle));
        }
      }
    }

    /// <summary>
    /// close dlg
    /// </summary>
    private void CameraViewDlg_CloserPressed(object sender, EventArgs e)
    {
      // Hiding keeps the form and its controls alive so it can be shown again; this handler serves
      // both the close button and the base form's CloserPressed event.
      this.Hide();
    }

    /// <summary>
    /// view mode changed
    /// </summary>
    public virtual event EventHandler<GenericEventArgs<int>> EvOnViewMode_Changed;

    /// <summary>
    /// Fit to size reports 0 and pan and zoom 1, the same encoding the ViewMode setter accepts;
    /// only the newly checked button raises the event, so one switch gives one event.
    /// </summary>
    private void radioButtonFitToSize_CheckedChanged(object sender, EventArgs e)
    {
      if (EvOnViewMode_Changed != null)
      {
        if (this.radioButtonFitToSize.Checked)
        {
          EvOnViewMode_Changed(this, new GenericEventArgs<int>(0));
        }
      }
    }

    private void radioButtonPanAndZoom_CheckedChanged(object sender, EventArgs e)
    {
      if (EvOnViewMode_Changed != null)
      {
        if (this.radioButtonPanAndZoom.Checked)
        {
          EvOnViewMode_Changed(this, new GenericEventArgs<int>(1));
        }
      }
    }

    /// <summary>
    /// Light + Clicked
    /// </summary>
    public event EventHandler EvOnLigntPlus_Clicked;

    /// <summary>
    /// Lioght - Clicked
    /// </summary>
    public event EventHandler EvOnLigntMinus_Clicked;

    /// <summary>
    /// snap shot
    /// </summary>
    public event EventHandler EvOnSnapShot_Clicked;

    /// <summary>
    /// start roi
    /// </summary>
    public event EventHandler EvStartSetROI;

    /// <summary>
    /// query panning enabled
    /// </summary>
    public event Func<bool> EvRequestPanningEnabled;

    /// <summary>
    /// request switch PU
    /// </summary>
    public event EventHandler EvRequestSwitchPU;

    #endregion

    /// <summary>
    /// cleanup
    /// </summary>
    /// <param name="disposing"></param>
    protected override void  Dispose(bool disposing)
    {
      // components is disposed only when disposing is true; base.Dispose then releases the form
      // and its child controls.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a 2x2 outer table: the picture box top left at about 76 percent width, a nine-row
    /// control column top right, the close button bottom right and a row of three hidden buttons
    /// bottom left. Layout is suspended for all containers during setup and resumed at the end.
    /// Zoom limits use decimal bit arrays whose scale factor 1 gives 0.1 for minimum, step and
    /// start value, and 16 for maximum.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.pictureBoxCamera = new CProPictureBox();
      this.tableLayoutPanel2 = new TableLayoutPanel();
      this.groupBox1 = new GroupBox();
      this.radioButtonPanAndZoom = new CProRadioButton();
      this.radioButtonFitToSize = new CProRadioButton();
      this.numericUpDownZoom = new NumericUpDown();
      this.groupBox2 = new GroupBox();
      this.radioButtonCircle = new RadioButton();
      this.radioButtonPttoLine = new RadioButton();
      this.radioButtonPttoPt = new RadioButton();
      this.radioButtonOff = new RadioButton();
      this.checkBoxLive = new CProCheckBox();
      this.checkBoxDisplay = new CProCheckBox();
      this.buttonCamSettings = new CProButton();
      this.comboBoxOperator = new CProComboBox();
      this.buttonOperatorSettings = new CProButton();
      this.buttonExecute = new CProButton();
      this.checkBoxCrosshair = new CProCheckBox();
      this.buttonClose = new CProButton();
      this.tableLayoutPanel3 = new TableLayoutPanel();
      this.button6 = new CProButton();
      this.button5 = new CProButton();
      this.button2 = new CProButton();
      this.myBaseMainPanel.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      ((ISupportInitialize)(this.pictureBoxCamera)).BeginInit();
      this.tableLayoutPanel2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((ISupportInitialize)(this.numericUpDownZoom)).BeginInit();
      this.groupBox2.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.SuspendLayout();

      this.myBaseMainPanel.Controls.Add(this.tableLayoutPanel1);
      this.myBaseMainPanel.Size = new Size(865, 570);

      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 76.40187F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23.59813F));
      this.tableLayoutPanel1.Controls.Add(this.pictureBoxCamera, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.buttonClose, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
      this.tableLayoutPanel1.Location = new Point(10, 38);
      this.tableLayoutPanel1.Name = "";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 92.92764F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 7.072369F));
      this.tableLayoutPanel1.Size = new Size(848, 527);
      this.tableLayoutPanel1.TabIndex = 0;

      this.pictureBoxCamera.Location = new Point(3, 3);
      this.pictureBoxCamera.Name = "";
      this.pictureBoxCamera.Size = new Size(640, 480);
      this.pictureBoxCamera.TabIndex = 0;
      this.pictureBoxCamera.TabStop = false;
      this.pictureBoxCamera.SizeChanged += new EventHandler(this.pictureBoxCamera_SizeChanged);

      this.tableLayoutPanel2.ColumnCount = 1;
      this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
      this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 7);
      this.tableLayoutPanel2.Controls.Add(this.groupBox2, 0, 6);
      this.tableLayoutPanel2.Controls.Add(this.checkBoxLive, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.checkBoxDisplay, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.buttonCamSettings, 0, 2);
      this.tableLayoutPanel2.Controls.Add(this.comboBoxOperator, 0, 3);
      this.tableLayoutPanel2.Controls.Add(this.buttonOperatorSettings, 0, 4);
      this.tableLayoutPanel2.Controls.Add(this.buttonExecute, 0, 5);
      this.tableLayoutPanel2.Controls.Add(this.checkBoxCrosshair, 0, 8);
      this.tableLayoutPanel2.Location = new Point(650, 3);
      this.tableLayoutPanel2.Name = "";
      this.tableLayoutPanel2.RowCount = 9;
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 6.589661F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 6.362431F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.90703F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 6.816891F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 9.543647F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 9.543647F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 24.74013F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 21.20582F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 3.862905F));
      this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      this.tableLayoutPanel2.Size = new Size(188, 481);
      this.tableLayoutPanel2.TabIndex = 1;

      this.groupBox1.Controls.Add(this.radioButtonPanAndZoom);
      this.groupBox1.Controls.Add(this.radioButtonFitToSize);
      this.groupBox1.Controls.Add(this.numericUpDownZoom);
      this.groupBox1.Location = new Point(3, 359);
      this.groupBox1.Name = "";
      this.groupBox1.Size = new Size(142, 96);
      this.groupBox1.TabIndex = 7;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "";

      this.radioButtonPanAndZoom.AutoSize = true;
      this.radioButtonPanAndZoom.BackColor = Color.Transparent;
      this.radioButtonPanAndZoom.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.radioButtonPanAndZoom.Font = new Font("", 9F);
      this.radioButtonPanAndZoom.ForeColor = Color.Black;
      this.radioButtonPanAndZoom.GradientBottom = Color.FromArgb(22, 79, 142);
      this.radioButtonPanAndZoom.GradientTop = Color.FromArgb(0, 157, 224);
      this.radioButtonPanAndZoom.Location = new Point(16, 40);
      this.radioButtonPanAndZoom.Name = "";
      this.radioButtonPanAndZoom.Size = new Size(94, 20);
      this.radioButtonPanAndZoom.TabIndex = 1;
      this.radioButtonPanAndZoom.TabStop = true;
      this.radioButtonPanAndZoom.Text = "";
      this.radioButtonPanAndZoom.UseVisualStyleBackColor = false;
      this.radioButtonPanAndZoom.VisualTheme = StyleTheme.Blue;
      this.radioButtonPanAndZoom.CheckedChanged += new EventHandler(this.radioButtonPanAndZoom_CheckedChanged);

      this.radioButtonFitToSize.AutoSize = true;
      this.radioButtonFitToSize.BackColor = Color.Transparent;
      this.radioButtonFitToSize.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.radioButtonFitToSize.Font = new Font("", 9F);
      this.radioButtonFitToSize.ForeColor = Color.Black;
      this.radioButtonFitToSize.GradientBottom = Color.FromArgb(22, 79, 142);
      this.radioButtonFitToSize.GradientTop = Color.FromArgb(0, 157, 224);
      this.radioButtonFitToSize.Location = new Point(16, 17);
      this.radioButtonFitToSize.Name = "";
      this.radioButtonFitToSize.Size = new Size(79, 20);
      this.radioButtonFitToSize.TabIndex = 0;
      this.radioButtonFitToSize.TabStop = true;
      this.radioButtonFitToSize.Text = "";
      this.radioButtonFitToSize.UseVisualStyleBackColor = false;
      this.radioButtonFitToSize.VisualTheme = StyleTheme.Blue;
      this.radioButtonFitToSize.CheckedChanged += new EventHandler(this.radioButtonFitToSize_CheckedChanged);

      this.numericUpDownZoom.DecimalPlaces = 2;
      this.numericUpDownZoom.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
      this.numericUpDownZoom.Location = new Point(16, 65);
      this.numericUpDownZoom.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
      this.numericUpDownZoom.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
      this.numericUpDownZoom.Name = "";
      this.numericUpDownZoom.Size = new Size(95, 20);
      this.numericUpDownZoom.TabIndex = 6;
      this.numericUpDownZoom.Value = new decimal(new int[] { 1, 0, 0, 65536 });
      this.numericUpDownZoom.ValueChanged += new EventHandler(this.numericUpDownZoom_ValueChanged);

      this.groupBox2.Controls.Add(this.radioButtonCircle);
      this.groupBox2.Controls.Add(this.radioButtonPttoLine);
      this.groupBox2.Controls.Add(this.radioButtonPttoPt);
      this.groupBox2.Controls.Add(this.radioButtonOff);
      this.groupBox2.Location = new Point(3, 240);
      this.groupBox2.Name = "";
      this.groupBox2.Size = new Size(144, 108);
      this.groupBox2.TabIndex = 8;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "";

      this.radioButtonCircle.AutoSize = true;
      this.radioButtonCircle.Location = new Point(21, 86);
      this.radioButtonCircle.Name = "";
      this.radioButtonCircle.Size = new Size(51, 17);
      this.radioButtonCircle.TabIndex = 5;
      this.radioButtonCircle.TabStop = true;
      this.radioButtonCircle.Text = "";
      this.radioButtonCircle.UseVisualStyleBackColor = true;
      this.radioButtonCircle.CheckedChanged += new EventHandler(this.radioButtonCircle_CheckedChanged);

      this.radioButtonPttoLine.AutoSize = true;
      this.radioButtonPttoLine.Location = new Point(21, 63);
      this.radioButtonPttoLine.Name = "";
      this.radioButtonPttoLine.Size = new Size(80, 17);
      this.radioButtonPttoLine.TabIndex = 4;
      this.radioButtonPttoLine.TabStop = true;
      this.radioButtonPttoLine.Text = "";
      this.radioButtonPttoLine.UseVisualStyleBackColor = true;
      this.radioButtonPttoLine.CheckedChanged += new EventHandler(this.radioButtonPttoLine_CheckedChanged);

      this.radioButtonPttoPt.AutoSize = true;
      this.radioButtonPttoPt.Location = new Point(21, 40);
      this.radioButtonPttoPt.Name = "";
      this.radioButtonPttoPt.Size = new Size(87, 17);
      this.radioButtonPttoPt.TabIndex = 3;
      this.radioButtonPttoPt.TabStop = true;
      this.radioButtonPttoPt.Text = "";
      this.radioButtonPttoPt.UseVisualStyleBackColor = true;
      this.radioButtonPttoPt.CheckedChanged += new EventHandler(this.radioButtonPttoPt_CheckedChanged);

      this.radioButtonOff.AutoSize = true;
      this.radioButtonOff.Location = new Point(21, 19);
      this.radioButtonOff.Name = "";
      this.radioButtonOff.Size = new Size(39, 17);
      this.radioButtonOff.TabIndex = 2;
      this.radioButtonOff.TabStop = true;
      this.radioButtonOff.Text = "";
      this.radioButtonOff.UseVisualStyleBackColor = true;
      this.radioButtonOff.CheckedChanged += new EventHandler(this.radioButtonOff_CheckedChanged);

      this.checkBoxLive.AutoSize = true;
      this.checkBoxLive.BackColor = Color.Transparent;
      this.checkBoxLive.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
      this.checkBoxLive.ButtonContourColor = Color.FromArgb(165, 165, 165);
      this.checkBoxLive.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.checkBoxLive.Font = new Font("", 9F);
      this.checkBoxLive.ForeColor = Color.Black;
      this.checkBoxLive.GradientBottom = Color.FromArgb(22, 79, 142);
      this.checkBoxLive.GradientTop = Color.FromArgb(0, 157, 224);
      this.checkBoxLive.Location = new Point(3, 34);
      this.checkBoxLive.Name = "";
      this.checkBoxLive.Size = new Size(50, 21);
      this.checkBoxLive.TabIndex = 0;
      this.checkBoxLive.Text = "";
      this.checkBoxLive.UseVisualStyleBackColor = false;
      this.checkBoxLive.VisualTheme = StyleTheme.Blue;
      this.checkBoxLive.CheckedChanged += new EventHandler(this.checkBoxLive_CheckedChanged);

      this.checkBoxDisplay.AutoSize = true;
      this.checkBoxDisplay.BackColor = Color.Transparent;
      this.checkBoxDisplay.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
      this.checkBoxDisplay.ButtonContourColor = Color.FromArgb(165, 165, 165);
      this.checkBoxDisplay.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.checkBoxDisplay.Font = new Font("", 9F);
      this.checkBoxDisplay.ForeColor = Color.Black;
      this.checkBoxDisplay.GradientBottom = Color.FromArgb(22, 79, 142);
      this.checkBoxDisplay.GradientTop = Color.FromArgb(0, 157, 224);
      this.checkBoxDisplay.Location = new Point(3, 3);
      this.checkBoxDisplay.Name = "";
      this.checkBoxDisplay.Size = new Size(65, 21);
      this.checkBoxDisplay.TabIndex = 1;
      this.checkBoxDisplay.Text = "";
      this.checkBoxDisplay.UseVisualStyleBackColor = false;
      this.checkBoxDisplay.VisualTheme = StyleTheme.Blue;
      this.checkBoxDisplay.CheckedChanged += new EventHandler(this.checkBoxDisplay_CheckedChanged);

      this.buttonCamSettings.BackColor = Color.Transparent;
      this.buttonCamSettings.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.buttonCamSettings.FillColor = Color.White;
      this.buttonCamSettings.Font = new Font("", 9F);
      this.buttonCamSettings.ForeColor = Color.Black;
      this.buttonCamSettings.GradientBottom = Color.FromArgb(165, 165, 165);
      this.buttonCamSettings.GradientTop = Color.FromArgb(222, 222, 222);
      this.buttonCamSettings.Location = new Point(3, 64);
      this.buttonCamSettings.Name = "";
      this.buttonCamSettings.PrimaryButton = false;
      this.buttonCamSettings.Size = new Size(160, 34);
      this.buttonCamSettings.SizePolicy = CProButtonStdWidth.Width160;
      this.buttonCamSettings.TabIndex = 2;
      this.buttonCamSettings.Text = "";
      this.buttonCamSettings.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.buttonCamSettings.UseVisualStyleBackColor = false;
      this.buttonCamSettings.VisualTheme = StyleTheme.Blue;
      this.buttonCamSettings.Click += new EventHandler(this.buttonCamSettings_Click);

      this.comboBoxOperator.BackColor = Color.White;
      this.comboBoxOperator.DrawMode = DrawMode.OwnerDrawVariable;
      this.comboBoxOperator.Font = new Font("", 9F);
      this.comboBoxOperator.ForeColor = Color.Black;
      this.comboBoxOperator.FormattingEnabled = true;
      this.comboBoxOperator.Location = new Point(3, 116);
      this.comboBoxOperator.Name = "";
      this.comboBoxOperator.Size = new Size(171, 23);
      this.comboBoxOperator.TabIndex = 4;
      this.comboBoxOperator.VisualTheme = StyleTheme.Blue;
      this.comboBoxOperator.SelectionChangeCommitted += new EventHandler(this.comboBoxOperator_SelectionChangeCommitted);

      this.buttonOperatorSettings.BackColor = Color.Transparent;
      this.buttonOperatorSettings.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.buttonOperatorSettings.FillColor = Color.White;
      this.buttonOperatorSettings.Font = new Font("", 9F);
      this.buttonOperatorSettings.ForeColor = Color.Black;
      this.buttonOperatorSettings.GradientBottom = Color.FromArgb(165, 165, 165);
      this.buttonOperatorSettings.GradientTop = Color.FromArgb(222, 222, 222);
      this.buttonOperatorSettings.Location = new Point(3, 148);
      this.buttonOperatorSettings.Name = "";
      this.buttonOperatorSettings.PrimaryButton = false;
      this.buttonOperatorSettings.Size = new Size(160, 34);
      this.buttonOperatorSettings.SizePolicy = CProButtonStdWidth.Width160;
      this.buttonOperatorSettings.TabIndex = 5;
      this.buttonOperatorSettings.Text = "";
      this.buttonOperatorSettings.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.buttonOperatorSettings.UseVisualStyleBackColor = false;
      this.buttonOperatorSettings.VisualTheme = StyleTheme.Blue;
      this.buttonOperatorSettings.Click += new EventHandler(this.buttonOperatorSettings_Click);

      this.buttonExecute.BackColor = Color.Transparent;
      this.buttonExecute.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.buttonExecute.FillColor = Color.White;
      this.buttonExecute.Font = new Font("", 9F);
      this.buttonExecute.ForeColor = Color.Black;
      this.buttonExecute.GradientBottom = Color.FromArgb(165, 165, 165);
      this.buttonExecute.GradientTop = Color.FromArgb(222, 222, 222);
      this.buttonExecute.Location = new Point(3, 194);
      this.buttonExecute.Name = "";
      this.buttonExecute.PrimaryButton = false;
      this.buttonExecute.Size = new Size(160, 34);
      this.buttonExecute.SizePolicy = CProButtonStdWidth.Width160;
      this.buttonExecute.TabIndex = 6;
      this.buttonExecute.Text = "";
      this.buttonExecute.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.buttonExecute.UseVisualStyleBackColor = false;
      this.buttonExecute.VisualTheme = StyleTheme.Blue;
      this.buttonExecute.Click += new EventHandler(this.buttonExecute_Click);

      this.checkBoxCrosshair.AutoSize = true;
      this.checkBoxCrosshair.BackColor = Color.Transparent;
      this.checkBoxCrosshair.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
      this.checkBoxCrosshair.ButtonContourColor = Color.FromArgb(165, 165, 165);
      this.checkBoxCrosshair.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.checkBoxCrosshair.Font = new Font("", 9F);
      this.checkBoxCrosshair.ForeColor = Color.Black;
      this.checkBoxCrosshair.GradientBottom = Color.FromArgb(22, 79, 142);
      this.checkBoxCrosshair.GradientTop = Color.FromArgb(0, 157, 224);
      this.checkBoxCrosshair.Location = new Point(3, 461);
      this.checkBoxCrosshair.Name = "";
      this.checkBoxCrosshair.Size = new Size(94, 21);
      this.checkBoxCrosshair.TabIndex = 9;
      this.checkBoxCrosshair.Text = "";
      this.checkBoxCrosshair.UseVisualStyleBackColor = false;
      this.checkBoxCrosshair.Visible = false;
      this.checkBoxCrosshair.VisualTheme = StyleTheme.Blue;
      this.checkBoxCrosshair.CheckedChanged += new EventHandler(this.checkBoxCrosshair_CheckedChanged);

      this.buttonClose.BackColor = Color.Transparent;
      this.buttonClose.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.buttonClose.FillColor = Color.White;
      this.buttonClose.Font = new Font("", 9F);
      this.buttonClose.ForeColor = Color.Black;
      this.buttonClose.GradientBottom = Color.FromArgb(165, 165, 165);
      this.buttonClose.GradientTop = Color.FromArgb(222, 222, 222);
      this.buttonClose.Location = new Point(650, 492);
      this.buttonClose.Name = "";
      this.buttonClose.PrimaryButton = false;
      this.buttonClose.Size = new Size(160, 32);
      this.buttonClose.SizePolicy = CProButtonStdWidth.Width160;
      this.buttonClose.TabIndex = 2;
      this.buttonClose.Text = "";
      this.buttonClose.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.buttonClose.UseVisualStyleBackColor = false;
      this.buttonClose.VisualTheme = StyleTheme.Blue;
      this.buttonClose.Click += new EventHandler(this.CameraViewDlg_CloserPressed);

      this.tableLayoutPanel3.ColumnCount = 4;
      this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
      this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 28.1198F));
      this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 21.63062F));
      this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
      this.tableLayoutPanel3.Controls.Add(this.button6, 3, 0);
      this.tableLayoutPanel3.Controls.Add(this.button5, 2, 0);
      this.tableLayoutPanel3.Controls.Add(this.button2, 0, 0);
      this.tableLayoutPanel3.Location = new Point(3, 492);
      this.tableLayoutPanel3.Name = "";
      this.tableLayoutPanel3.RowCount = 1;
      this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
      this.tableLayoutPanel3.Size = new Size(601, 32);
      this.tableLayoutPanel3.TabIndex = 3;

      this.button6.BackColor = Color.Transparent;
      this.button6.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.button6.FillColor = Color.White;
      this.button6.Font = new Font("", 9F);
      this.button6.ForeColor = Color.Black;
      this.button6.GradientBottom = Color.FromArgb(165, 165, 165);
      this.button6.GradientTop = Color.FromArgb(222, 222, 222);
      this.button6.Location = new Point(452, 3);
      this.button6.Name = "";
      this.button6.PrimaryButton = false;
      this.button6.Size = new Size(146, 23);
      this.button6.SizePolicy = CProButtonStdWidth.Width160;
      this.button6.TabIndex = 8;
      this.button6.Text = "";
      this.button6.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.button6.UseVisualStyleBackColor = false;
      this.button6.Visible = false;
      this.button6.VisualTheme = StyleTheme.Blue;

      this.button5.BackColor = Color.Transparent;
      this.button5.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.button5.FillColor = Color.White;
      this.button5.Font = new Font("", 9F);
      this.button5.ForeColor = Color.Black;
      this.button5.GradientBottom = Color.FromArgb(165, 165, 165);
      this.button5.GradientTop = Color.FromArgb(222, 222, 222);
      this.button5.Location = new Point(322, 3);
      this.button5.Name = "";
      this.button5.PrimaryButton = false;
      this.button5.Size = new Size(124, 23);
      this.button5.SizePolicy = CProButtonStdWidth.Width160;
      this.button5.TabIndex = 7;
      this.button5.Text = "";
      this.button5.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.button5.UseVisualStyleBackColor = false;
      this.button5.Visible = false;
      this.button5.VisualTheme = StyleTheme.Blue;

      this.button2.BackColor = Color.Transparent;
      this.button2.DisableForeColor = Color.FromArgb(204, 204, 204);
      this.button2.FillColor = Color.White;
      this.button2.Font = new Font("", 9F);
      this.button2.ForeColor = Color.Black;
      this.button2.GradientBottom = Color.FromArgb(165, 165, 165);
      this.button2.GradientTop = Color.FromArgb(222, 222, 222);
      this.button2.Location = new Point(3, 3);
      this.button2.Name = "";
      this.button2.PrimaryButton = false;
      this.button2.Size = new Size(144, 23);
      this.button2.SizePolicy = CProButtonStdWidth.Width160;
      this.button2.TabIndex = 3;
      this.button2.Text = "";
      this.button2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.button2.UseVisualStyleBackColor = false;
      this.button2.Visible = false;
      this.button2.VisualTheme = StyleTheme.Blue;

      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(871, 580);
      this.Name = "";
      this.Text = "";
      base.CloserPressed += new EventHandler<EventArgs>(this.CameraViewDlg_CloserPressed);
      this.myBaseMainPanel.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      ((ISupportInitialize)(this.pictureBoxCamera)).EndInit();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((ISupportInitialize)(this.numericUpDownZoom)).EndInit();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.tableLayoutPanel3.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #region IF ICameraView

    /// <summary>
    /// Routes the interface call to the form's own Invoke so holders of ICameraView can marshal
    /// work onto the UI thread.
    /// </summary>
    object ICameraView.Invoke(Delegate method)
    {
      return base.Invoke(method);
    }

    /// <summary>
    /// Same hide-without-dispose behaviour as the close button.
    /// </summary>
    void ICameraView.Hide()
    {
      this.Hide();
    }

    bool ICameraView.IsDisposed
    {
      get { return base.IsDisposed; }
    }

    bool ICameraView.Visible
    {
      get { return base.Visible; }
    }

    /// <summary>
    /// Subscriptions made through the interface are attached directly to the form's FormClosing
    /// event.
    /// </summary>
    event FormClosingEventHandler ICameraView.FormClosing
    {
      add { base.FormClosing += value; }
      remove { base.FormClosing -= value; }
    }

    #endregion
  }
}
