/*
 * Provides a dialog view for placing and editing fiducial points: the user picks a phase, a tool,
 * insert or edit mode and X/Y coordinates, and the form passes set, remove, mode and tool changes
 * to its owner as events. Updates made from code are wrapped in the UserChange counter, so only
 * user actions raise ModeChanged and ToolChanged. The expected order is InitPhaseObjects and
 * InitToolObjects to fill the combos, then IsWeldingScenario if needed, then InitDefaults, because
 * InitDefaults reads the welding flag and the dummy tool ID that only the IsWeldingScenario setter
 * assigns. The form counts as modified while its apply button is enabled, and the enabled state of
 * the coordinate and button controls follows InsertMode and the validity of the shown point.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Builds on OperationView, whose apply and close buttons and panels the constructor, IsModified
  /// and InitializeComponent use directly.
  /// </summary>
  public class FormFiducials : OperationView
  {
    #region Fields
    /// <summary>
    /// ClassID that InitDefaults looks for in the welding scenario; it stays empty until
    /// IsWeldingScenario is first switched on.
    /// </summary>
    private string m_DummyFiducialTool = string.Empty;
    private bool m_IsWeldingScenario;
    /// <summary>
    /// Nesting depth of programmatic updates, read through UserChange; it starts at 0, so events
    /// pass through until a suppressed block begins.
    /// </summary>
    int myCounter;
    /// <summary>
    /// Disposed in Dispose when set; InitializeComponent does not assign it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myRemoveBtn;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myCoordX;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myCoordY;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myPhaseCombo;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myToolCombo;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton mySetBtn;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myInsertBtn;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myEditBtn;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel1;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel2;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel3;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel4;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel5;
    #endregion Fields
    /// <summary>
    /// Event generated if a fiducial point is set manually.
    /// </summary>
    public event EventHandler SetPoint;
    /// <summary>
    /// Event generated if a fiducial point is deleted manually.
    /// </summary>
    public event EventHandler RemovePoint;
    /// <summary>
    /// Event generated if there is a change between insert and edit mode.
    /// </summary>
    public event EventHandler ModeChanged;
    /// <summary>
    /// Event generated if the tool changes.
    /// </summary>
    public event EventHandler ToolChanged;

    #region C'tor
    public FormFiducials()
    {
      // Must run first, because InsertMode and IsModified below act on controls created here.
      InitializeComponent();
      // The constructor's InsertMode assignment also resets the coordinates and enables the
      // controls for insert mode.
      InsertMode = true;
      // Disables the apply button, so a new form starts as unmodified.
      IsModified = false;
    }
    #endregion C'tor

    #region Properties

    /// <summary>
    /// Gets and sets whether the fiducial setting has been modified and the
    /// user has click the apply button.
    /// </summary>
    public bool IsModified
    {
      // The modified state lives in the apply button's Enabled flag, so enabling that button marks
      // the form as modified.
      get { return myApplyBtn.Enabled; }
      set { myApplyBtn.Enabled = value; }
    }

    /// <summary>
    /// Initialises the phase combobox.
    /// </summary>
    /// <param name="theObjects"></param>
    public void InitPhaseObjects(object[] theObjects)
    {
      // Clearing first makes repeated calls replace the list, and it also removes the designer's
      // placeholder "Phase" item.
      myPhaseCombo.Items.Clear();
      if (theObjects != null && theObjects.Length > 0)
      {
        myPhaseCombo.Items.AddRange(theObjects);
        // The first phase is preselected; an empty or null array leaves the combo empty.
        myPhaseCombo.SelectedIndex = 0;
      }
    }
    /// <summary>
    /// Initialises the tool combobox.
    /// </summary>
    /// <param name="theObjects">list of ompatible Tools!</param>
    public void InitToolObjects(List<ToolClass> theObjects)
    {
      // Filling the list changes the selected index, which would otherwise raise ToolChanged.
      UserChange = false;

      // Also removes the designer's placeholder "Tool" item.
      myToolCombo.Items.Clear();

      if (theObjects != null && theObjects.Count > 0)
      {
        myToolCombo.Items.AddRange(theObjects.ToArray());
        myToolCombo.SelectedIndex = 0;
      }

      // Balances the false above and brings the counter back to its previous depth.
      UserChange = true;
    }
    /// <summary>
    /// Initialises the default values of the form.
    /// </summary>
    public void InitDefaults()
    {
      UserChange = false;

      // The fiducial diameter preference defaults to 0.5 when it is not stored; in that case the
      // first tool whose CheckDiameter(0.5) returns true is selected below.
      var prefController = UILogicController.PreferencesController;
      double lPlotDiamTarget =
        prefController.IsValueFound(GALDELIO.CPro2DBase.UI.CPCommon.SETTINGS_FIDUCIAL_DIAMETER, GALDELIO.CPro2DBase.UI.SettingsDiverse.SETTINGS_ID)
          ? prefController.GetDoubleValue(GALDELIO.CPro2DBase.UI.CPCommon.SETTINGS_FIDUCIAL_DIAMETER, GALDELIO.CPro2DBase.UI.SettingsDiverse.SETTINGS_ID) : 0.5d;

      // The phase combo has no change handler wired, so resetting it needs no suppression.
      if (myPhaseCombo.Items.Count > 0)
      {
        myPhaseCombo.SelectedIndex = 0;
      }

      if (myToolCombo.Items.Count > 0)
      {
        foreach (ToolClass aTool in myToolCombo.Items)
        {
          // In the welding scenario only the tool whose ClassID equals the dummy tool is selected;
          // the loop does not stop there and does not apply the diameter check.
          if (IsWeldingScenario)
          {
            // the welding scenario uses the dummy fiducial tool.
            if (aTool.ClassID == m_DummyFiducialTool)
            {
              myToolCombo.SelectedItem = aTool;
            }
            continue;
          }
          if (aTool == null)
          {
            continue;
          }
          // Otherwise the first tool that passes the diameter check for the plot target is
          // selected; if none passes, the earlier selection stays.
          if (!aTool.CheckDiameter(lPlotDiamTarget))
          {
            continue;
          }
          myToolCombo.SelectedItem = aTool;
          break;
        }
      }
      // Balances the counter before InsertMode runs, because that setter opens and closes its own
      // suppressed block.
      UserChange = true;

      // Clears the coordinates to 0/0 and resets the enabled states; IsModified is set last so
      // that applying defaults leaves the apply button disabled.
      InsertMode = true;
      IsModified = false;
    }
    /// <summary>
    /// Changes default values of the form for welding scenario.
    /// </summary>
    public bool IsWeldingScenario
    {
      get
      {
        return m_IsWeldingScenario;
      }
      set
      {
        // tool and phase selection are hidden in the welding scenario.
        myToolCombo.Visible = !value;
        cProLabel3.Visible = !value;
        myPhaseCombo.Visible = !value;
        cProLabel4.Visible = !value;
        // The setter only hides controls and sets the ID; InitDefaults must run afterwards to
        // select the welding tool.
        m_IsWeldingScenario = value;
        // The dummy tool ID is assigned only when switching on; switching off keeps the previous
        // ID.
        if (value)
        {
          // set default values suited for Welding.
          m_DummyFiducialTool = "WELD_TOOL";
        }
      }
    }
    /// <summary>
    /// Sets the current active tool.
    /// </summary>
    /// <param name="theClassID">tool class ID</param>
    public void SetCurrentTool(string theClassID)
    {
      // The loop has no early return, so the counter is always restored at the end unless an
      // exception occurs.
      UserChange = false;

      // If no tool matches the ClassID, the current selection stays unchanged.
      foreach (ToolClass aTool in myToolCombo.Items)
      {
        if (aTool == null)
        {
          continue;
        }
        // This is an exact string comparison, so a ClassID that differs only in case does not
        // match.
        if (aTool.ClassID == theClassID)
        {
          myToolCombo.SelectedItem = aTool;
          break;
        }
      }

      UserChange = true;
    }
    /// <summary>
    /// Sets and gets the active phase.
    /// </summary>
    public object Phase
    {
      // The phase combo has no change handler wired, so setting Phase raises no event.
      get { return myPhaseCombo.SelectedItem; }
      set { myPhaseCombo.SelectedItem = value; }
    }
    /// <summary>
    /// Sets and gets the active tool
    /// </summary>
    public ToolClass Tool
    {
      get
      {
        // Returns null when nothing is selected or when the selected item is not a ToolClass.
        return myToolCombo.SelectedItem as ToolClass;
      }
      set
      {
        UserChange = false;
        // Suppressed so that setting the tool from code does not raise ToolChanged.
        myToolCombo.SelectedItem = value;
        UserChange = true;
      }
    }
    /// <summary>
    /// Sets and gets the insert mode.
    /// </summary>
    public bool InsertMode
    {
      get
      {
        return myInsertBtn.Checked;
      }
      set
      {
        // Suppression covers the radio button switch, so setting the mode from code never raises
        // ModeChanged.
        UserChange = false;
        // Only the requested button is checked; since both radio buttons share tableLayoutPanel1,
        // the other one is unchecked automatically, and both CheckedChanged events fall inside the
        // suppression.
        if (value)
        {
          myInsertBtn.Checked = true;
        }
        else
        {
          myEditBtn.Checked = true;
        }
        // The reset below has to follow the radio switch, so that the FiducialPoint setter reads
        // the new InsertMode when it sets the enabled states.
        UserChange = true;
        // reset the fiducial coords.
        FiducialPoint = new Point2D();
      }
    }
    /// <summary>
    /// Sets and gets the active fiducial coordinates.
    /// </summary>
    public Point2D FiducialPoint
    {
      get
      {
        // Always returns a new point built from the spin boxes, so callers get a value even when
        // nothing was set.
        return new Point2D((double)myCoordX.Value, (double)myCoordY.Value);
      }
      set
      {
        UserChange = false;
        // A null or invalid point is shown as 0/0 rather than left at the previous values.
        bool lIsValid = value != null ? value.IsValid() : false;

        // Example in edit mode: a valid point (3, 4) is shown and X, Y, set and remove are
        // enabled; a null point shows 0/0 with all four disabled.
        if (lIsValid)
        {
          myCoordX.Value = value.X;
          myCoordY.Value = value.Y;
        }
        else
        {
          myCoordX.Value = 0.0;
          myCoordY.Value = 0.0;
        }

        // In insert mode the coordinates and the set button are always enabled; in edit mode they
        // are enabled only when a valid point is shown.
        myCoordX.Enabled = InsertMode ? true : lIsValid;
        myCoordY.Enabled = InsertMode ? true : lIsValid;
        mySetBtn.Enabled = InsertMode ? true : lIsValid;
        // Remove is never available in insert mode; in edit mode it needs a valid point.
        myRemoveBtn.Enabled = InsertMode ? false : lIsValid;
        UserChange = true;
      }
    }
    #endregion Properties

    #region Private Methods

    /// <summary>
    /// UserChange is a nesting counter: setting false increments and setting true decrements, so
    /// every false must be paired with a true, otherwise events stay suppressed or the count goes
    /// negative.
    /// </summary>
    bool UserChange
    {
      // Events are forwarded only while no programmatic update is in progress, that is, when the
      // counter is back at zero.
      get { return myCounter == 0; }
      // Example: a setter called inside another suppressed block raises the counter from 1 to 2
      // and lowers it back to 1 when done, so the outer block stays suppressed until its own true
      // brings the counter to 0.
      set
      {
        if (value)
        {
          myCounter--;
        }
        else
        {
          myCounter++;
        }
      }
    }

    /// <summary>
    /// Event pass through, if the mode changes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void onModeChanged(object sender, EventArgs e)
    {
      // Both radio buttons are wired to this handler, so one user switch can raise ModeChanged
      // twice, once for each button.
      if (UserChange && ModeChanged != null)
      {
        // The sender is the radio button whose Checked state changed; InsertMode gives the
        // resulting mode.
        ModeChanged(sender, e);
      }
    }
    /// <summary>
    /// Event pass through, if the set coordinate button gets pressed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void onSetCoords(object sender, EventArgs e)
    {
      // Set and remove are not filtered by UserChange, because only button clicks raise them.
      if (SetPoint != null)
      {
        // The event carries no coordinates; FiducialPoint, Phase and Tool expose the values
        // currently in the form.
        SetPoint(sender, e);
      }
    }
    /// <summary>
    /// Event pass through, if the remove button gets pressed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void onRemove(object sender, EventArgs e)
    {
      // The remove button is enabled only in edit mode while a valid point is shown, so a click
      // can only reach this handler in that state.
      if (RemovePoint != null)
      {
        RemovePoint(sender, e);
      }
    }
    /// <summary>
    /// Event pass through, if the tool changes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void onToolChanged(object sender, EventArgs e)
    {
      // Every code path in this class that changes the tool combo's selection is wrapped in
      // UserChange, so only a selection made by the user gets through.
      if (UserChange && ToolChanged != null)
      {
        ToolChanged(sender, e);
      }
    }
    /// <summary>
    /// Releases the resources used by the form.
    /// </summary>
    /// <param name="disposing">true, if the dialogs gets disposed.</param>
    protected override void Dispose(bool disposing)
    {
      // When disposing is false, the owned components are not touched; only the base class cleanup
      // runs.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      // Called on both paths so that OperationView can release its own resources.
      base.Dispose(disposing);
    }
    #endregion Private Methods

    #region Windows Form Designer generated code
    /// <summary>
    /// This method is used to initialise all the GUI components.
    /// </summary>
    private void InitializeComponent()
    {
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox cProGroupBox1;
      System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
      this.myCoordX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.myCoordY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
      this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
      this.myRemoveBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.mySetBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.myPhaseCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myToolCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myInsertBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      this.myEditBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton();
      cProGroupBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
      tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.cProLabel1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.cProLabel2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.cProLabel3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.cProLabel4 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.cProLabel5 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myMainPanel.SuspendLayout();
      cProGroupBox1.SuspendLayout();
      tableLayoutPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myCoordX)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCoordY)).BeginInit();
      this.tableLayoutPanel4.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // myMainPanel
      // 
      this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
      this.myMainPanel.Size = new System.Drawing.Size(526, 201);
      // 
      // myUserBtnPanel
      // 
      this.myUserBtnPanel.Location = new System.Drawing.Point(0, 201);
      this.myUserBtnPanel.Size = new System.Drawing.Size(79, 39);
      // 
      // myBaseMainPanel
      // 
      this.myBaseMainPanel.Size = new System.Drawing.Size(526, 266);
      // 
      // cProGroupBox1
      // 
      cProGroupBox1.AutoSize = true;
      cProGroupBox1.BackColor = System.Drawing.Color.Transparent;
      cProGroupBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.tableLayoutPanel1.SetColumnSpan(cProGroupBox1, 3);
      cProGroupBox1.Controls.Add(tableLayoutPanel2);
      cProGroupBox1.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      cProGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      cProGroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      cProGroupBox1.ForeColor = System.Drawing.Color.Black;
      cProGroupBox1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      cProGroupBox1.IsLocalizable = true;
      cProGroupBox1.Location = new System.Drawing.Point(3, 113);
      cProGroupBox1.LocKey = null;
      cProGroupBox1.Name = "cProGroupBox1";
      cProGroupBox1.Size = new System.Drawing.Size(520, 85);
      cProGroupBox1.TabIndex = 0;
      cProGroupBox1.TabStop = false;
      cProGroupBox1.Text = "cProGroupBox1";
      cProGroupBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // tableLayoutPanel2
      // 
      tableLayoutPanel2.AutoSize = true;
      tableLayoutPanel2.ColumnCount = 5;
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      tableLayoutPanel2.Controls.Add(this.cProLabel1, 0, 0);
      tableLayoutPanel2.Controls.Add(this.cProLabel2, 3, 0);
      tableLayoutPanel2.Controls.Add(this.myCoordX, 1, 0);
      tableLayoutPanel2.Controls.Add(this.myCoordY, 4, 0);
      tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 1);
      tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      tableLayoutPanel2.Location = new System.Drawing.Point(3, 18);
      tableLayoutPanel2.Name = "tableLayoutPanel2";
      tableLayoutPanel2.RowCount = 2;
      tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      tableLayoutPanel2.Size = new System.Drawing.Size(514, 64);
      tableLayoutPanel2.TabIndex = 0;
      // 
      // cProLabel1
      // 
      this.cProLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.cProLabel1.AutoSize = true;
      this.cProLabel1.BackColor = System.Drawing.Color.Transparent;
      this.cProLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.cProLabel1.ForeColor = System.Drawing.Color.Black;
      this.cProLabel1.IsLocalizable = true;
      this.cProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
      this.cProLabel1.Location = new System.Drawing.Point(3, 6);
      this.cProLabel1.LocKey = "X";
      this.cProLabel1.Name = "cProLabel1";
      this.cProLabel1.Size = new System.Drawing.Size(46, 15);
      this.cProLabel1.TabIndex = 0;
      this.cProLabel1.Text = "cProLabel1";
      this.cProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.cProLabel1.UseScrollBar = false;
      this.cProLabel1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // cProLabel2
      // 
      this.cProLabel2.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.cProLabel2.AutoSize = true;
      this.cProLabel2.BackColor = System.Drawing.Color.Transparent;
      this.cProLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.cProLabel2.ForeColor = System.Drawing.Color.Black;
      this.cProLabel2.IsLocalizable = true;
      this.cProLabel2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
      this.cProLabel2.Location = new System.Drawing.Point(265, 6);
      this.cProLabel2.LocKey = "Y";
      this.cProLabel2.Name = "cProLabel2";
      this.cProLabel2.Size = new System.Drawing.Size(46, 15);
      this.cProLabel2.TabIndex = 1;
      this.cProLabel2.Text = "cProLabel2";
      this.cProLabel2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.cProLabel2.UseScrollBar = false;
      this.cProLabel2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // myCoordX
      // 
      this.myCoordX.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.myCoordX.BackColor = System.Drawing.Color.White;
      this.myCoordX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.myCoordX.ForeColor = System.Drawing.Color.Black;
      this.myCoordX.Increment = 0D;
      this.myCoordX.Location = new System.Drawing.Point(55, 3);
      this.myCoordX.Maximum = 1000000D;
      this.myCoordX.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myCoordX.Minimum = -1000000D;
      this.myCoordX.Name = "myCoordX";
      this.myCoordX.Size = new System.Drawing.Size(194, 22);
      this.myCoordX.TabIndex = 2;
      this.myCoordX.UserValue = 0D;
      this.myCoordX.ValueType = GALDELIO.Core.Utility.ValueRangeType.UserDefined;
      this.myCoordX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // myCoordY
      // 
      this.myCoordY.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.myCoordY.BackColor = System.Drawing.Color.White;
      this.myCoordY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.myCoordY.ForeColor = System.Drawing.Color.Black;
      this.myCoordY.Increment = 9D;
      this.myCoordY.Location = new System.Drawing.Point(317, 3);
      this.myCoordY.Maximum = 1000000D;
      this.myCoordY.MeasureType = GALDELIO.Core.Utility.MeasureType.Metric;
      this.myCoordY.Minimum = -1000000D;
      this.myCoordY.Name = "myCoordY";
      this.myCoordY.Size = new System.Drawing.Size(194, 22);
      this.myCoordY.TabIndex = 3;
      this.myCoordY.UserValue = 0D;
      this.myCoordY.ValueType = GALDELIO.Core.Utility.ValueRangeType.UserDefined;
      this.myCoordY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // tableLayoutPanel4
      // 
      this.tableLayoutPanel4.AutoSize = true;
      this.tableLayoutPanel4.ColumnCount = 3;
      tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel4, 5);
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel4.Controls.Add(this.myRemoveBtn, 2, 0);
      this.tableLayoutPanel4.Controls.Add(this.mySetBtn, 1, 0);
      this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 28);
      this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel4.Name = "tableLayoutPanel4";
      this.tableLayoutPanel4.RowCount = 1;
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel4.Size = new System.Drawing.Size(514, 36);
      this.tableLayoutPanel4.TabIndex = 5;
      // 
      // myRemoveBtn
      // 
      this.myRemoveBtn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.myRemoveBtn.BackColor = System.Drawing.Color.Transparent;
      this.myRemoveBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myRemoveBtn.FillColor = System.Drawing.Color.White;
      this.myRemoveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.myRemoveBtn.ForeColor = System.Drawing.Color.Black;
      this.myRemoveBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myRemoveBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.myRemoveBtn.IsLocalizable = true;
      this.myRemoveBtn.Location = new System.Drawing.Point(351, 3);
      this.myRemoveBtn.LocKey = "ID__FORMFIDUCIALS_DEL_BOX_BUTTON";
      this.myRemoveBtn.Name = "myRemoveBtn";
      this.myRemoveBtn.PrimaryButton = false;
      this.myRemoveBtn.Size = new System.Drawing.Size(160, 29);
      this.myRemoveBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160px;
      this.myRemoveBtn.TabIndex = 1;
      this.myRemoveBtn.Text = "myRemoveBtn";
      this.myRemoveBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myRemoveBtn.UseVisualStyleBackColor = false;
      this.myRemoveBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      this.myRemoveBtn.Click += new System.EventHandler(this.onRemove);
      // 
      // mySetBtn
      // 
      this.mySetBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.mySetBtn.BackColor = System.Drawing.Color.Transparent;
      this.mySetBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.mySetBtn.FillColor = System.Drawing.Color.White;
      this.mySetBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.mySetBtn.ForeColor = System.Drawing.Color.Black;
      this.mySetBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.mySetBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.mySetBtn.IsLocalizable = true;
      this.mySetBtn.Location = new System.Drawing.Point(185, 4);
      this.mySetBtn.LocKey = "ID__FORMFIDUCIALS_ADD_BOX_BUTTON";
      this.mySetBtn.Name = "mySetBtn";
      this.mySetBtn.PrimaryButton = false;
      this.mySetBtn.Size = new System.Drawing.Size(160, 27);
      this.mySetBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160px;
      this.mySetBtn.TabIndex = 4;
      this.mySetBtn.Text = "mySetBtn";
      this.mySetBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.mySetBtn.UseVisualStyleBackColor = false;
      this.mySetBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      this.mySetBtn.Click += new System.EventHandler(this.onSetCoords);
      // 
      // cProLabel3
      // 
      this.cProLabel3.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.cProLabel3.AutoSize = true;
      this.cProLabel3.BackColor = System.Drawing.Color.Transparent;
      this.cProLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.cProLabel3.ForeColor = System.Drawing.Color.Black;
      this.cProLabel3.IsLocalizable = true;
      this.cProLabel3.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
      this.cProLabel3.Location = new System.Drawing.Point(3, 7);
      this.cProLabel3.LocKey = "Phase";
      this.cProLabel3.Name = "cProLabel3";
      this.cProLabel3.Size = new System.Drawing.Size(75, 15);
      this.cProLabel3.TabIndex = 1;
      this.cProLabel3.Text = "cProLabel3";
      this.cProLabel3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.cProLabel3.UseScrollBar = false;
      this.cProLabel3.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // cProLabel4
      // 
      this.cProLabel4.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.cProLabel4.AutoSize = true;
      this.cProLabel4.BackColor = System.Drawing.Color.Transparent;
      this.cProLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.cProLabel4.ForeColor = System.Drawing.Color.Black;
      this.cProLabel4.IsLocalizable = true;
      this.cProLabel4.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
      this.cProLabel4.Location = new System.Drawing.Point(3, 36);
      this.cProLabel4.LocKey = "Tool";
      this.cProLabel4.Name = "cProLabel4";
      this.cProLabel4.Size = new System.Drawing.Size(70, 15);
      this.cProLabel4.TabIndex = 2;
      this.cProLabel4.Text = "cProLabel4";
      this.cProLabel4.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.cProLabel4.UseScrollBar = false;
      this.cProLabel4.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // cProLabel5
      // 
      this.cProLabel5.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.cProLabel5.AutoSize = true;
      this.cProLabel5.BackColor = System.Drawing.Color.Transparent;
      this.cProLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.cProLabel5.ForeColor = System.Drawing.Color.Black;
      this.cProLabel5.IsLocalizable = true;
      this.cProLabel5.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
      this.cProLabel5.Location = new System.Drawing.Point(3, 63);
      this.cProLabel5.LocKey = "Action";
      this.cProLabel5.Name = "cProLabel5";
      this.cProLabel5.Size = new System.Drawing.Size(72, 15);
      this.cProLabel5.TabIndex = 5;
      this.cProLabel5.Text = "cProLabel5";
      this.cProLabel5.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.cProLabel5.UseScrollBar = false;
      this.cProLabel5.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(cProGroupBox1, 0, 4);
      this.tableLayoutPanel1.Controls.Add(this.cProLabel3, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.cProLabel4, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.myPhaseCombo, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.myToolCombo, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.cProLabel5, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.myInsertBtn, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.myEditBtn, 1, 3);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 5;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(526, 201);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // myPhaseCombo
      // 
      this.myPhaseCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.myPhaseCombo.BackColor = System.Drawing.Color.White;
      this.tableLayoutPanel1.SetColumnSpan(this.myPhaseCombo, 2);
      this.myPhaseCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myPhaseCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.myPhaseCombo.ForeColor = System.Drawing.Color.Black;
      this.myPhaseCombo.FormattingEnabled = true;
      this.myPhaseCombo.Items.AddRange(new object[] {
            "Phase"});
      this.myPhaseCombo.Location = new System.Drawing.Point(84, 3);
      this.myPhaseCombo.Name = "myPhaseCombo";
      this.myPhaseCombo.Size = new System.Drawing.Size(439, 23);
      this.myPhaseCombo.TabIndex = 3;
      this.myPhaseCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      // 
      // myToolCombo
      // 
      this.myToolCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.myToolCombo.BackColor = System.Drawing.Color.White;
      this.tableLayoutPanel1.SetColumnSpan(this.myToolCombo, 2);
      this.myToolCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myToolCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.myToolCombo.ForeColor = System.Drawing.Color.Black;
      this.myToolCombo.FormattingEnabled = true;
      this.myToolCombo.Items.AddRange(new object[] {
            "Tool"});
      this.myToolCombo.Location = new System.Drawing.Point(84, 32);
      this.myToolCombo.Name = "myToolCombo";
      this.myToolCombo.Size = new System.Drawing.Size(439, 23);
      this.myToolCombo.TabIndex = 4;
      this.myToolCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      this.myToolCombo.SelectedIndexChanged += new System.EventHandler(this.onToolChanged);
      // 
      // myInsertBtn
      // 
      this.myInsertBtn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.myInsertBtn.AutoSize = true;
      this.myInsertBtn.BackColor = System.Drawing.Color.Transparent;
      this.myInsertBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myInsertBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.myInsertBtn.ForeColor = System.Drawing.Color.Black;
      this.myInsertBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myInsertBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myInsertBtn.IsLocalizable = true;
      this.myInsertBtn.Location = new System.Drawing.Point(84, 61);
      this.myInsertBtn.LocKey = "ID_FORMFIDUCIALS_INSERT_BUTTON";
      this.myInsertBtn.Name = "myInsertBtn";
      this.myInsertBtn.Size = new System.Drawing.Size(89, 20);
      this.myInsertBtn.TabIndex = 6;
      this.myInsertBtn.TabStop = true;
      this.myInsertBtn.Text = "myInsertBtn";
      this.myInsertBtn.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myInsertBtn.UseVisualStyleBackColor = false;
      this.myInsertBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      this.myInsertBtn.CheckedChanged += new System.EventHandler(this.onModeChanged);
      // 
      // myEditBtn
      // 
      this.myEditBtn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.myEditBtn.AutoSize = true;
      this.myEditBtn.BackColor = System.Drawing.Color.Transparent;
      this.myEditBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myEditBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.myEditBtn.ForeColor = System.Drawing.Color.Black;
      this.myEditBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myEditBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myEditBtn.IsLocalizable = true;
      this.myEditBtn.Location = new System.Drawing.Point(84, 87);
      this.myEditBtn.LocKey = "ID_FORMFIDUCIALS_EDIT_BUTTON";
      this.myEditBtn.Name = "myEditBtn";
      this.myEditBtn.Size = new System.Drawing.Size(89, 20);
      this.myEditBtn.TabIndex = 7;
      this.myEditBtn.TabStop = true;
      this.myEditBtn.Text = "myEditBtn";
      this.myEditBtn.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myEditBtn.UseVisualStyleBackColor = false;
      this.myEditBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      this.myEditBtn.CheckedChanged += new System.EventHandler(this.onModeChanged);
      // 
      // FormFiducials
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.myCloseBtn;
      this.ClientSize = new System.Drawing.Size(532, 276);
      this.LocKey = "ID_FORMFIDUCIALS_TITLE";
      this.Name = "FormFiducials";
      this.Resizable = false;
      this.ShowDialogButtons = "CancelApplyOK";
      this.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.L2Round;
      this.myMainPanel.ResumeLayout(false);
      this.myMainPanel.PerformLayout();
      cProGroupBox1.ResumeLayout(false);
      cProGroupBox1.PerformLayout();
      tableLayoutPanel2.ResumeLayout(false);
      tableLayoutPanel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.myCoordX)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.myCoordY)).EndInit();
      this.tableLayoutPanel4.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
