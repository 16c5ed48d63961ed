/*
 * A Windows Forms calibration screen that sits in front of a PointMeasurementScenarioController.
 * Its buttons and property grids pass user actions to the controller. The controller or other
 * callers push configuration objects, status text and running state back in through public
 * setters, several of which can be called from non-UI threads because they route through
 * ThreadSafeAccess helpers or an explicit InvokeRequired/Invoke check. Starting a scenario runs
 * the controller's RunScenario on a thread-pool thread via BeginInvoke, and the same handler stops
 * it instead while IsScenarioRunning is true. Tab pages can be removed and re-added at runtime, so
 * code that selects a page first checks that it is still in tabControl.TabPages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Core;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.Pritalio.Machines.UI
{
  public class CalibrationScenarioForm : FormBase
  {
    #region Delegates

    /// <summary>
    /// Same signature as SetActiveTab, so that method can re-invoke itself on the tab control's
    /// thread.
    /// </summary>
    private delegate void SetActiveTabDelegate(int theTabPage);

    /// <summary>
    /// Same signature as SetRunningState, used to re-run it on the UI thread through Invoke.
    /// </summary>
    private delegate void SetRunningStateCallback(bool isScenarioRunning);
    /// <summary>
    /// Matches the controller's RunScenario so BeginInvoke can run it asynchronously, off the UI
    /// thread.
    /// </summary>
    private delegate Result RunScenarioDelegate();
    #endregion Delegates

    /// <summary>
    /// Stays null until Controller is set. Most button handlers do nothing while it is null. The
    /// property-grid change handler and the four create-calibration buttons use it directly, so it
    /// must be set before those controls are used.
    /// </summary>
    private PointMeasurementScenarioController m_Controller = null;

    #region Controls

    private IContainer components;
    private PictureBox pictureBox_CameraImage;
    private Button buttonFindFiducial;
    private PropertyGrid propertyGridFiducialSearchConfig;
    private Button buttonSetFiducialValues;
    private TabControl tabControl;
    private TabPage tabPageFiducialConfiguration;
    private TabPage tabPageStressTest;
    private TableLayoutPanel tableLayoutPanelMain;
    private TableLayoutPanel tableLayoutPanelFiducialConfiguration;
    private TableLayoutPanel tableLayoutPanelScenario;
    private PropertyGrid propertyGridScenarioConfig;
    private Button buttonStart;
    private Button buttonSaveData;
    private Button buttonLoadConfig;
    private Button buttonSaveConfig;
    private TabPage tabPageGrid;
    private TableLayoutPanel tableLayoutPanel2;
    private SplitContainer splitContainerMain;
    private PropertyGrid propertyGridGridDefinition;
    private Button buttonCreate;
    private Button button2;
    private TextBox textBoxScnarioRunStatus;
    private Button buttonMoveToStart;
    private TabPage tabPageCreateCalibrationData;
    private TableLayoutPanel tableLayoutPanelCreateCalibrationFile;
    private Button buttonCreateFile;
    private Button buttonRefresh;
    private Button buttonShowInput;
    private Button buttonShowOutput;
    private PropertyGrid propertyGridCreateCalibrationParameters;
    private Button buttonStartStopScenarioBelowSplitter;

    #endregion Controls

    #region Creator/Destructor
    public CalibrationScenarioForm()
    {
      InitializeComponent();
    }
    #endregion Creator/Destructor

    #region Properties

    public PointMeasurementScenarioController Controller
    {
      get { return m_Controller; }
      set { m_Controller = value; }
    }

    public GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchConfiguration FiducialSearchConfig
    {
      set
      {
        ThreadSafeAccess.SetPropertyGridObject ( this, propertyGridFiducialSearchConfig, value );
      }
    }

    public PointMeasurementScenario ScenarioConfiguration
    {
      set
      {
        ThreadSafeAccess.SetPropertyGridObject ( this, propertyGridScenarioConfig, value );
      }
    }

    public GridDefinition GridConfiguration
    {
      set
      {
        ThreadSafeAccess.SetPropertyGridObject ( this, propertyGridGridDefinition, value );
      }
    }

    public CreateCalibrationDataParameters CreateCalibrationParameters
    {
      set
      {
        // Skips the assignment when the grid is gone or disposed, so a late call after the form
        // closes does nothing.
        if ( propertyGridCreateCalibrationParameters != null && !propertyGridCreateCalibrationParameters.IsDisposed )
        {
          ThreadSafeAccess.SetPropertyGridObject ( this, propertyGridCreateCalibrationParameters, value );
        }
      }
    }
    #endregion Properties

    #region Event handlers

    private void buttonFindFiducial_Click(object sender, EventArgs e)
    {
      if ( m_Controller != null )
      {
        m_Controller.FindFiducial ();
      }
    }

    private void buttonSetFiducialValues_Click(object sender, EventArgs e)
    {
      if ( m_Controller != null )
      {
        m_Controller.SetFiducialValues ();
      }
    }

    /// <summary>
    /// Shared by buttonStart and buttonStartStopScenarioBelowSplitter. The click returns at once,
    /// because RunScenario runs on a pool thread. The button captions do not change here; they
    /// change only when SetRunningState is called.
    /// </summary>
    private void buttonStart_Click(object sender, EventArgs e)
    {
      if (m_Controller != null)
      {
        if (!m_Controller.IsScenarioRunning)
        {
          RunScenarioDelegate worker = new RunScenarioDelegate(m_Controller.RunScenario);
          worker.BeginInvoke(null,null);
        }
        else
        {
          // While a run is active, the same click asks the controller to stop instead of starting
          // a second run.
          m_Controller.StopStep();
        }
      }
    }

    private void buttonSaveData_Click(object sender, EventArgs e)
    {
      if(m_Controller != null)
      {
        // The dialog sets no filter or default name, so whatever path the user picks is passed
        // through as is.
        SaveFileDialog dialog = new SaveFileDialog();
        DialogResult result = dialog.ShowDialog(this);

        if(result == DialogResult.OK)
        {
          m_Controller.SaveData(dialog.FileName, false);
        }
      }
    }

    private void buttonLoadConfig_Click(object sender, EventArgs e)
    {
      if(m_Controller != null)
      {
        // Only an OK result reaches the controller. A cancelled dialog leaves the current
        // configuration untouched.
        OpenFileDialog dialog = new OpenFileDialog();
        DialogResult result = dialog.ShowDialog(this);

        if(result == DialogResult.OK)
        {
          m_Controller.LoadConfiguration(dialog.FileName);
        }
      }
    }

    private void buttonSaveConfig_Click(object sender, EventArgs e)
    {
      if(m_Controller != null)
      {
        SaveFileDialog dialog = new SaveFileDialog();
        DialogResult result = dialog.ShowDialog(this);

        if(result == DialogResult.OK)
        {
          m_Controller.SaveConfiguration(dialog.FileName);
        }
      }
    }

    private void buttonCreate_Click(object sender, EventArgs e)
    {
      if(m_Controller != null)
      {
        m_Controller.CreateScenarioFromGrid();
      }
    }

    private void buttonMoveToStart_Click(object sender, EventArgs e)
    {
      if (m_Controller != null)
      {
        m_Controller.MoveToStartPosition();
      }
    }

    /// <summary>
    /// Handler for button2, which takes the current position as the grid start.
    /// SetGridConfigurationReadOnly and SetGridReadOnlyState enable and disable it together with
    /// buttonCreate.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
      if (m_Controller != null)
      {
        m_Controller.SetCurrentPositionAsGridStart ();
      }
    }

    public SplitContainer SplitView
    {
      get { return splitContainerMain; }
    }

    /// <summary>
    /// Shows Refresh and Create only in Advanced mode. Every other mode value hides both buttons.
    /// </summary>
    public SetUpControllerMode Mode
    {
      set
      {
        ThreadSafeAccess.InvokeIfRequired(this, () =>
        {
          buttonRefresh.Visible = value == SetUpControllerMode.Advanced;
          buttonCreate.Visible = value == SetUpControllerMode.Advanced;          
        } );
      }

    }

    public void SetStateText(string theStateDescription)
    {
      // Status updates that arrive after the text box is disposed are dropped instead of being
      // written.
      if (textBoxScnarioRunStatus != null && !textBoxScnarioRunStatus.IsDisposed)
      {
        ThreadSafeAccess.SetControlText ( textBoxScnarioRunStatus, theStateDescription );
      }
    }
    /// <summary>
    /// When called off the UI thread, it re-calls itself through a synchronous Invoke, so the
    /// caller waits until the captions and enabled states are applied.
    /// </summary>
    public void SetRunningState(bool isScenarioRunning)
    {
      if (buttonStart.InvokeRequired)
      {
        SetRunningStateCallback d = new SetRunningStateCallback(SetRunningState);
        this.Invoke(d, new object[] { isScenarioRunning });
      }
      else
      {
        if (isScenarioRunning)
        {
          buttonStart.Text = GALDELIO.Pritalio.Machines.Properties.Resources.CTRL_STOP_SCENARIO;
          buttonStartStopScenarioBelowSplitter.Text = GALDELIO.Pritalio.Machines.Properties.Resources.CTRL_STOP_SCENARIO;
        }
        else
        {         
          buttonStart.Text = GALDELIO.Pritalio.Machines.Properties.Resources.CTRL_START_SCENARIO;
          buttonStartStopScenarioBelowSplitter.Text = GALDELIO.Pritalio.Machines.Properties.Resources.CTRL_START_SCENARIO;
        }
        // Save config, load config and save data are enabled only while no scenario runs. For
        // example, SetRunningState(true) disables all three, and SetRunningState(false) enables
        // them again.
        buttonSaveConfig.Enabled = isScenarioRunning == false;
        buttonLoadConfig.Enabled = isScenarioRunning == false;
        buttonSaveData.Enabled = isScenarioRunning == false;
      }
    }

    public bool FiducialSearchTabVisible
    {
      get
      {
        // This reports whether the page is in tabControl.TabPages, so it reflects the setter.
        return tabControl.TabPages.Contains(tabPageFiducialConfiguration);
      }

      // Unlike most setters here, this one touches tabControl without marshaling, so it has to be
      // called on the UI thread. TabPages.Add appends at the end, so a re-shown fiducial page
      // lands after the other pages. It does not return to its designer position second. The Find
      // Fiducial button is shown and hidden in step with the page.
      set
      {
        if (value)
        {
          if (!tabControl.TabPages.Contains(tabPageFiducialConfiguration))
          {
            tabControl.TabPages.Add(tabPageFiducialConfiguration);
            tabControl.Update ();
            buttonFindFiducial.Visible = true;
          }
        }
        else
        {
          if (tabControl.TabPages.Contains(tabPageFiducialConfiguration))
          {
            tabControl.TabPages.Remove(tabPageFiducialConfiguration);
            tabControl.Update ();
            buttonFindFiducial.Visible = false;
          }
        }
      }
    }

    public bool CreateCalibrationDataVisible
    {
      get
      {
        // This reports whether the page is in tabControl.TabPages, so it reflects the setter.
        return tabControl.TabPages.Contains(tabPageCreateCalibrationData);
      }
      set
      {
        // Adding or removing the page is left to ThreadSafeAccess.SetTabPageAvailable.
        ThreadSafeAccess.SetTabPageAvailable(tabControl, tabPageCreateCalibrationData, value);
      }
    }

    /// <summary>
    /// True removes the grid and stress-test pages, and false makes them available again. There is
    /// no getter, so callers cannot read the current mode back.
    /// </summary>
    public bool SimpleCreateView
    {
      set
      {
        ThreadSafeAccess.SetTabPageAvailable(tabControl, tabPageGrid, !value);
        ThreadSafeAccess.SetTabPageAvailable(tabControl, tabPageStressTest, !value);
      }
    }

    private void propertyGridScenarioConfig_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // The grid is refreshed before UpdateView, so it already shows the new value when the
      // controller reacts.
      propertyGridScenarioConfig.Update();
      m_Controller.UpdateView();
    }
    
    private void propertyGridGridDefinition_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      propertyGridGridDefinition.Update();
    }

    private void buttonCreateFile_Click(object sender, EventArgs e)
    {
      // This and the next three handlers reach CreateCalibrationController with no null check.
      // Refresh also hands over this form.
      m_Controller.CreateCalibrationController.Run ();
    }

    private void buttonRefresh_Click(object sender, EventArgs e)
    {
      m_Controller.CreateCalibrationController.Refresh (this);
    }

    private void buttonShowInput_Click(object sender, EventArgs e)
    {
      m_Controller.CreateCalibrationController.ShowInput ();
    }

    private void buttonShowOutput_Click(object sender, EventArgs e)
    {
      m_Controller.CreateCalibrationController.ShowOutput ();
    }

    #endregion Event handlers

    #region Helper Methods

    /// <summary>
    /// Read-only is done by disabling the whole grid, which also blocks scrolling and selecting.
    /// UIHelper.Delegate_SetState is used for the bool re-invoke.
    /// </summary>
    internal void SetScenarioReadOnlyState(bool theIsScenarioReadOnly)
    {
      if (propertyGridScenarioConfig.InvokeRequired)
      {
        UIHelper.Delegate_SetState d = new UIHelper.Delegate_SetState(SetScenarioReadOnlyState);
        propertyGridScenarioConfig.Invoke(d, new object[] { theIsScenarioReadOnly });
      }
      else
      {
        if (theIsScenarioReadOnly)
        {
          propertyGridScenarioConfig.Enabled = false;
        }
        else
        {
          propertyGridScenarioConfig.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Works the same way as SetScenarioReadOnlyState, but for the create-calibration parameter
    /// grid.
    /// </summary>
    internal void SetCreateCalibrationReadOnlyState(bool theIsCalibrationReadOnly)
    {
      if (propertyGridCreateCalibrationParameters.InvokeRequired)
      {
        UIHelper.Delegate_SetState d = new UIHelper.Delegate_SetState(SetCreateCalibrationReadOnlyState);
        propertyGridCreateCalibrationParameters.Invoke(d, new object[] { theIsCalibrationReadOnly });
      }
      else
      {
        if (theIsCalibrationReadOnly)
        {
          propertyGridCreateCalibrationParameters.Enabled = false;
        }
        else
        {
          propertyGridCreateCalibrationParameters.Enabled = true;
        }
      }
    }

    internal void SetGridConfigurationReadOnly(Boolean theIsGridReadOnly)
    {
      // Locks or unlocks the grid definition together with both buttons that act on it. The body
      // is the same as SetGridReadOnlyState.
      ThreadSafeAccess.InvokeIfRequired(propertyGridGridDefinition, () =>
      {
        buttonCreate.Enabled = !theIsGridReadOnly;
        button2.Enabled = !theIsGridReadOnly;
        propertyGridGridDefinition.Enabled = !theIsGridReadOnly;
      } );
    }

    internal void SetGridReadOnlyState(Boolean theIsGridReadOnly)
    {
      ThreadSafeAccess.InvokeIfRequired(propertyGridGridDefinition, () =>
      {        
        buttonCreate.Enabled = !theIsGridReadOnly;
        button2.Enabled = !theIsGridReadOnly;
        propertyGridGridDefinition.Enabled = !theIsGridReadOnly;
      } );
    }
    internal bool ConfigVisible
    {
      set
      {
        // Hides or shows the whole tab control at once, leaving the left-hand button panel
        // visible.
        ThreadSafeAccess.InvokeIfRequired(this.tabControl, () =>
        {
          this.tabControl.Visible = value;
        } );
      }
    }

    /// <summary>
    /// Page numbers: 1 selects the stress-test page without checking, 2 selects fiducial, 3 selects
    /// grid and 4 selects create-calibration. Pages 2 to 4 are selected only if present, and any
    /// other number does nothing. For example, after SimpleCreateView = true, SetActiveTab(3)
    /// leaves the current selection unchanged.
    /// </summary>
    internal void SetActiveTab(int theTabPage)
    {
      if (this.tabControl.InvokeRequired)
      {
        SetActiveTabDelegate d = new SetActiveTabDelegate(SetActiveTab);
        this.tabControl.Invoke(d, new object[] { theTabPage });
      }
      else
      {

        switch (theTabPage)
        {
          case 1 :
          {
            this.tabControl.SelectedTab = tabPageStressTest;
            break;
          }
          case 2 :
          {
            if (this.tabControl.TabPages.Contains(tabPageFiducialConfiguration))
            {
              this.tabControl.SelectedTab = tabPageFiducialConfiguration;
            }
            break;
          }
          case 3 :
          {
            if (this.tabControl.TabPages.Contains(tabPageGrid))
            {
              this.tabControl.SelectedTab = tabPageGrid;
            }
            break;
          }
          case 4: 
          {
            if (this.tabControl.TabPages.Contains(tabPageCreateCalibrationData))
            {
              this.tabControl.SelectedTab = tabPageCreateCalibrationData;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// components is disposed only when it was created. InitializeComponent never assigns it, so
    /// the child controls are released through base.Dispose and the Controls collection.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #endregion Helper Methods

    #region Component Designer generated code

    /// <summary>
    /// Builds the layout. The left split panel holds a three-row table with start/stop,
    /// move-to-start and find-fiducial, plus the camera picture box spanning all rows. The right
    /// panel holds the tab control with four pages, each pairing a button column with a property
    /// grid. Layout is suspended while children are added and resumed at the end, so sizes are
    /// computed once.
    /// </summary>
    private void InitializeComponent()
    {
      this.pictureBox_CameraImage = new System.Windows.Forms.PictureBox();
      this.buttonFindFiducial = new System.Windows.Forms.Button();
      this.propertyGridFiducialSearchConfig = new System.Windows.Forms.PropertyGrid();
      this.buttonSetFiducialValues = new System.Windows.Forms.Button();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabPageStressTest = new System.Windows.Forms.TabPage();
      this.tableLayoutPanelScenario = new System.Windows.Forms.TableLayoutPanel();
      this.propertyGridScenarioConfig = new System.Windows.Forms.PropertyGrid();
      this.buttonStart = new System.Windows.Forms.Button();
      this.textBoxScnarioRunStatus = new System.Windows.Forms.TextBox();
      this.buttonSaveData = new System.Windows.Forms.Button();
      this.buttonLoadConfig = new System.Windows.Forms.Button();
      this.buttonSaveConfig = new System.Windows.Forms.Button();
      this.tabPageFiducialConfiguration = new System.Windows.Forms.TabPage();
      this.tableLayoutPanelFiducialConfiguration = new System.Windows.Forms.TableLayoutPanel();
      this.tabPageGrid = new System.Windows.Forms.TabPage();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.propertyGridGridDefinition = new System.Windows.Forms.PropertyGrid();
      this.buttonCreate = new System.Windows.Forms.Button();
      this.button2 = new System.Windows.Forms.Button();
      this.tabPageCreateCalibrationData = new System.Windows.Forms.TabPage();
      this.tableLayoutPanelCreateCalibrationFile = new System.Windows.Forms.TableLayoutPanel();
      this.buttonCreateFile = new System.Windows.Forms.Button();
      this.buttonRefresh = new System.Windows.Forms.Button();
      this.buttonShowInput = new System.Windows.Forms.Button();
      this.buttonShowOutput = new System.Windows.Forms.Button();
      this.propertyGridCreateCalibrationParameters = new System.Windows.Forms.PropertyGrid();
      this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
      this.buttonMoveToStart = new System.Windows.Forms.Button();
      this.buttonStartStopScenarioBelowSplitter = new System.Windows.Forms.Button();
      this.splitContainerMain = new System.Windows.Forms.SplitContainer();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_CameraImage)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabPageStressTest.SuspendLayout();
      this.tableLayoutPanelScenario.SuspendLayout();
      this.tabPageFiducialConfiguration.SuspendLayout();
      this.tableLayoutPanelFiducialConfiguration.SuspendLayout();
      this.tabPageGrid.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.tabPageCreateCalibrationData.SuspendLayout();
      this.tableLayoutPanelCreateCalibrationFile.SuspendLayout();
      this.tableLayoutPanelMain.SuspendLayout();
      this.splitContainerMain.Panel1.SuspendLayout();
      this.splitContainerMain.Panel2.SuspendLayout();
      this.splitContainerMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // pictureBox_CameraImage
      // 
      this.pictureBox_CameraImage.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBox_CameraImage.Location = new System.Drawing.Point(181, 3);
      this.pictureBox_CameraImage.Name = "";
      this.tableLayoutPanelMain.SetRowSpan(this.pictureBox_CameraImage, 3);
      this.pictureBox_CameraImage.Size = new System.Drawing.Size(14, 608);
      this.pictureBox_CameraImage.TabIndex = 0;
      this.pictureBox_CameraImage.TabStop = false;
      // 
      // buttonFindFiducial
      // 
      this.buttonFindFiducial.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonFindFiducial.Location = new System.Drawing.Point(3, 483);
      this.buttonFindFiducial.Name = "";
      this.buttonFindFiducial.Size = new System.Drawing.Size(172, 56);
      this.buttonFindFiducial.TabIndex = 1;
      this.buttonFindFiducial.Text = "";
      this.buttonFindFiducial.UseVisualStyleBackColor = true;
      this.buttonFindFiducial.Click += new System.EventHandler(this.buttonFindFiducial_Click);
      // 
      // propertyGridFiducialSearchConfig
      // 
      this.propertyGridFiducialSearchConfig.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGridFiducialSearchConfig.HelpVisible = false;
      this.propertyGridFiducialSearchConfig.Location = new System.Drawing.Point(78, 3);
      this.propertyGridFiducialSearchConfig.Name = "";
      this.propertyGridFiducialSearchConfig.Size = new System.Drawing.Size(203, 576);
      this.propertyGridFiducialSearchConfig.TabIndex = 2;
      this.propertyGridFiducialSearchConfig.ToolbarVisible = false;
      // 
      // buttonSetFiducialValues
      // 
      this.buttonSetFiducialValues.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonSetFiducialValues.Location = new System.Drawing.Point(3, 255);
      this.buttonSetFiducialValues.Name = "";
      this.buttonSetFiducialValues.Size = new System.Drawing.Size(69, 71);
      this.buttonSetFiducialValues.TabIndex = 3;
      this.buttonSetFiducialValues.Text = "";
      this.buttonSetFiducialValues.UseVisualStyleBackColor = true;
      this.buttonSetFiducialValues.Click += new System.EventHandler(this.buttonSetFiducialValues_Click);
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.tabPageStressTest);
      this.tabControl.Controls.Add(this.tabPageFiducialConfiguration);
      this.tabControl.Controls.Add(this.tabPageGrid);
      this.tabControl.Controls.Add(this.tabPageCreateCalibrationData);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Name = "";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(558, 614);
      this.tabControl.TabIndex = 4;
      // 
      // tabPageStressTest
      // 
      this.tabPageStressTest.Controls.Add(this.tableLayoutPanelScenario);
      this.tabPageStressTest.Location = new System.Drawing.Point(4, 22);
      this.tabPageStressTest.Name = "";
      this.tabPageStressTest.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageStressTest.Size = new System.Drawing.Size(550, 588);
      this.tabPageStressTest.TabIndex = 1;
      this.tabPageStressTest.Text = "";
      this.tabPageStressTest.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanelScenario
      // 
      this.tableLayoutPanelScenario.ColumnCount = 2;
      this.tableLayoutPanelScenario.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
      this.tableLayoutPanelScenario.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelScenario.Controls.Add(this.propertyGridScenarioConfig, 1, 0);
      this.tableLayoutPanelScenario.Controls.Add(this.buttonStart, 0, 0);
      this.tableLayoutPanelScenario.Controls.Add(this.textBoxScnarioRunStatus, 1, 3);
      this.tableLayoutPanelScenario.Controls.Add(this.buttonSaveData, 0, 1);
      this.tableLayoutPanelScenario.Controls.Add(this.buttonLoadConfig, 0, 2);
      this.tableLayoutPanelScenario.Controls.Add(this.buttonSaveConfig, 0, 3);
      this.tableLayoutPanelScenario.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelScenario.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanelScenario.Name = "";
      this.tableLayoutPanelScenario.RowCount = 4;
      this.tableLayoutPanelScenario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanelScenario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanelScenario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanelScenario.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanelScenario.Size = new System.Drawing.Size(544, 582);
      this.tableLayoutPanelScenario.TabIndex = 0;
      // 
      // propertyGridScenarioConfig
      // 
      this.propertyGridScenarioConfig.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGridScenarioConfig.HelpVisible = false;
      this.propertyGridScenarioConfig.Location = new System.Drawing.Point(83, 3);
      this.propertyGridScenarioConfig.Name = "";
      this.tableLayoutPanelScenario.SetRowSpan(this.propertyGridScenarioConfig, 3);
      this.propertyGridScenarioConfig.Size = new System.Drawing.Size(458, 429);
      this.propertyGridScenarioConfig.TabIndex = 0;
      this.propertyGridScenarioConfig.ToolbarVisible = false;
      this.propertyGridScenarioConfig.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridScenarioConfig_PropertyValueChanged);
      // 
      // buttonStart
      // 
      this.buttonStart.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonStart.Location = new System.Drawing.Point(3, 61);
      this.buttonStart.Name = "";
      this.buttonStart.Size = new System.Drawing.Size(74, 23);
      this.buttonStart.TabIndex = 1;
      this.buttonStart.Text = "";
      this.buttonStart.UseVisualStyleBackColor = true;
      this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
      // 
      // textBoxScnarioRunStatus
      // 
      this.textBoxScnarioRunStatus.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBoxScnarioRunStatus.Location = new System.Drawing.Point(83, 438);
      this.textBoxScnarioRunStatus.Multiline = true;
      this.textBoxScnarioRunStatus.Name = "";
      this.textBoxScnarioRunStatus.ReadOnly = true;
      this.textBoxScnarioRunStatus.Size = new System.Drawing.Size(458, 141);
      this.textBoxScnarioRunStatus.TabIndex = 2;
      // 
      // buttonSaveData
      // 
      this.buttonSaveData.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonSaveData.Location = new System.Drawing.Point(3, 206);
      this.buttonSaveData.Name = "";
      this.buttonSaveData.Size = new System.Drawing.Size(74, 23);
      this.buttonSaveData.TabIndex = 2;
      this.buttonSaveData.Text = "";
      this.buttonSaveData.UseVisualStyleBackColor = true;
      this.buttonSaveData.Click += new System.EventHandler(this.buttonSaveData_Click);
      // 
      // buttonLoadConfig
      // 
      this.buttonLoadConfig.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonLoadConfig.Location = new System.Drawing.Point(3, 351);
      this.buttonLoadConfig.Name = "";
      this.buttonLoadConfig.Size = new System.Drawing.Size(74, 23);
      this.buttonLoadConfig.TabIndex = 3;
      this.buttonLoadConfig.Text = "";
      this.buttonLoadConfig.UseVisualStyleBackColor = true;
      this.buttonLoadConfig.Click += new System.EventHandler(this.buttonLoadConfig_Click);
      // 
      // buttonSaveConfig
      // 
      this.buttonSaveConfig.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonSaveConfig.Location = new System.Drawing.Point(3, 497);
      this.buttonSaveConfig.Name = "";
      this.buttonSaveConfig.Size = new System.Drawing.Size(74, 23);
      this.buttonSaveConfig.TabIndex = 4;
      this.buttonSaveConfig.Text = "";
      this.buttonSaveConfig.UseVisualStyleBackColor = true;
      this.buttonSaveConfig.Click += new System.EventHandler(this.buttonSaveConfig_Click);
      // 
      // tabPageFiducialConfiguration
      // 
      this.tabPageFiducialConfiguration.Controls.Add(this.tableLayoutPanelFiducialConfiguration);
      this.tabPageFiducialConfiguration.Location = new System.Drawing.Point(4, 22);
      this.tabPageFiducialConfiguration.Name = "";
      this.tabPageFiducialConfiguration.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageFiducialConfiguration.Size = new System.Drawing.Size(290, 588);
      this.tabPageFiducialConfiguration.TabIndex = 0;
      this.tabPageFiducialConfiguration.Text = "";
      this.tabPageFiducialConfiguration.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanelFiducialConfiguration
      // 
      this.tableLayoutPanelFiducialConfiguration.ColumnCount = 2;
      this.tableLayoutPanelFiducialConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
      this.tableLayoutPanelFiducialConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelFiducialConfiguration.Controls.Add(this.propertyGridFiducialSearchConfig, 1, 0);
      this.tableLayoutPanelFiducialConfiguration.Controls.Add(this.buttonSetFiducialValues, 0, 0);
      this.tableLayoutPanelFiducialConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelFiducialConfiguration.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanelFiducialConfiguration.Name = "";
      this.tableLayoutPanelFiducialConfiguration.RowCount = 1;
      this.tableLayoutPanelFiducialConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelFiducialConfiguration.Size = new System.Drawing.Size(284, 582);
      this.tableLayoutPanelFiducialConfiguration.TabIndex = 4;
      // 
      // tabPageGrid
      // 
      this.tabPageGrid.Controls.Add(this.tableLayoutPanel2);
      this.tabPageGrid.Location = new System.Drawing.Point(4, 22);
      this.tabPageGrid.Name = "";
      this.tabPageGrid.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageGrid.Size = new System.Drawing.Size(290, 588);
      this.tabPageGrid.TabIndex = 2;
      this.tabPageGrid.Text = "";
      this.tabPageGrid.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Controls.Add(this.propertyGridGridDefinition, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.buttonCreate, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.button2, 0, 1);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel2.Name = "";
      this.tableLayoutPanel2.RowCount = 3;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(284, 582);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // propertyGridGridDefinition
      // 
      this.propertyGridGridDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGridGridDefinition.HelpVisible = false;
      this.propertyGridGridDefinition.Location = new System.Drawing.Point(83, 3);
      this.propertyGridGridDefinition.Name = "";
      this.tableLayoutPanel2.SetRowSpan(this.propertyGridGridDefinition, 3);
      this.propertyGridGridDefinition.Size = new System.Drawing.Size(198, 576);
      this.propertyGridGridDefinition.TabIndex = 0;
      this.propertyGridGridDefinition.ToolbarVisible = false;
      this.propertyGridGridDefinition.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridGridDefinition_PropertyValueChanged);
      // 
      // buttonCreate
      // 
      this.buttonCreate.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonCreate.Location = new System.Drawing.Point(3, 85);
      this.buttonCreate.Name = "";
      this.buttonCreate.Size = new System.Drawing.Size(74, 23);
      this.buttonCreate.TabIndex = 1;
      this.buttonCreate.Text = "";
      this.buttonCreate.UseVisualStyleBackColor = true;
      this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
      // 
      // button2
      // 
      this.button2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.button2.Location = new System.Drawing.Point(3, 259);
      this.button2.Name = "";
      this.button2.Size = new System.Drawing.Size(74, 63);
      this.button2.TabIndex = 2;
      this.button2.Text = "";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += new System.EventHandler(this.button2_Click);
      // 
      // tabPageCreateCalibrationData
      // 
      this.tabPageCreateCalibrationData.Controls.Add(this.tableLayoutPanelCreateCalibrationFile);
      this.tabPageCreateCalibrationData.Location = new System.Drawing.Point(4, 22);
      this.tabPageCreateCalibrationData.Name = "";
      this.tabPageCreateCalibrationData.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageCreateCalibrationData.Size = new System.Drawing.Size(290, 588);
      this.tabPageCreateCalibrationData.TabIndex = 3;
      this.tabPageCreateCalibrationData.Text = "";
      this.tabPageCreateCalibrationData.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanelCreateCalibrationFile
      // 
      this.tableLayoutPanelCreateCalibrationFile.ColumnCount = 2;
      this.tableLayoutPanelCreateCalibrationFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.tableLayoutPanelCreateCalibrationFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelCreateCalibrationFile.Controls.Add(this.buttonCreateFile, 0, 0);
      this.tableLayoutPanelCreateCalibrationFile.Controls.Add(this.buttonRefresh, 0, 1);
      this.tableLayoutPanelCreateCalibrationFile.Controls.Add(this.buttonShowInput, 0, 2);
      this.tableLayoutPanelCreateCalibrationFile.Controls.Add(this.buttonShowOutput, 0, 3);
      this.tableLayoutPanelCreateCalibrationFile.Controls.Add(this.propertyGridCreateCalibrationParameters, 1, 0);
      this.tableLayoutPanelCreateCalibrationFile.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelCreateCalibrationFile.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanelCreateCalibrationFile.Name = "";
      this.tableLayoutPanelCreateCalibrationFile.RowCount = 4;
      this.tableLayoutPanelCreateCalibrationFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanelCreateCalibrationFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanelCreateCalibrationFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanelCreateCalibrationFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
      this.tableLayoutPanelCreateCalibrationFile.Size = new System.Drawing.Size(284, 582);
      this.tableLayoutPanelCreateCalibrationFile.TabIndex = 0;
      // 
      // buttonCreateFile
      // 
      this.buttonCreateFile.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonCreateFile.Location = new System.Drawing.Point(3, 49);
      this.buttonCreateFile.Name = "";
      this.buttonCreateFile.Size = new System.Drawing.Size(94, 46);
      this.buttonCreateFile.TabIndex = 0;
      this.buttonCreateFile.Text = "";
      this.buttonCreateFile.UseVisualStyleBackColor = true;
      this.buttonCreateFile.Click += new System.EventHandler(this.buttonCreateFile_Click);
      // 
      // buttonRefresh
      // 
      this.buttonRefresh.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonRefresh.Location = new System.Drawing.Point(3, 194);
      this.buttonRefresh.Name = "";
      this.buttonRefresh.Size = new System.Drawing.Size(94, 46);
      this.buttonRefresh.TabIndex = 1;
      this.buttonRefresh.Text = "";
      this.buttonRefresh.UseVisualStyleBackColor = true;
      this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
      // 
      // buttonShowInput
      // 
      this.buttonShowInput.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonShowInput.Location = new System.Drawing.Point(3, 339);
      this.buttonShowInput.Name = "";
      this.buttonShowInput.Size = new System.Drawing.Size(94, 46);
      this.buttonShowInput.TabIndex = 2;
      this.buttonShowInput.Text = "";
      this.buttonShowInput.UseVisualStyleBackColor = true;
      this.buttonShowInput.Click += new System.EventHandler(this.buttonShowInput_Click);
      // 
      // buttonShowOutput
      // 
      this.buttonShowOutput.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonShowOutput.Location = new System.Drawing.Point(3, 485);
      this.buttonShowOutput.Name = "";
      this.buttonShowOutput.Size = new System.Drawing.Size(94, 46);
      this.buttonShowOutput.TabIndex = 3;
      this.buttonShowOutput.Text = "";
      this.buttonShowOutput.UseVisualStyleBackColor = true;
      this.buttonShowOutput.Click += new System.EventHandler(this.buttonShowOutput_Click);
      // 
      // propertyGridCreateCalibrationParameters
      // 
      this.propertyGridCreateCalibrationParameters.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGridCreateCalibrationParameters.Location = new System.Drawing.Point(103, 3);
      this.propertyGridCreateCalibrationParameters.Name = "";
      this.tableLayoutPanelCreateCalibrationFile.SetRowSpan(this.propertyGridCreateCalibrationParameters, 4);
      this.propertyGridCreateCalibrationParameters.Size = new System.Drawing.Size(178, 576);
      this.propertyGridCreateCalibrationParameters.TabIndex = 4;
      // 
      // tableLayoutPanelMain
      // 
      this.tableLayoutPanelMain.ColumnCount = 2;
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelMain.Controls.Add(this.pictureBox_CameraImage, 1, 0);
      this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToStart, 0, 1);
      this.tableLayoutPanelMain.Controls.Add(this.buttonFindFiducial, 0, 2);
      this.tableLayoutPanelMain.Controls.Add(this.buttonStartStopScenarioBelowSplitter, 0, 0);
      this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelMain.Name = "";
      this.tableLayoutPanelMain.RowCount = 3;
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanelMain.Size = new System.Drawing.Size(198, 614);
      this.tableLayoutPanelMain.TabIndex = 5;
      // 
      // buttonMoveToStart
      // 
      this.buttonMoveToStart.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonMoveToStart.Location = new System.Drawing.Point(3, 268);
      this.buttonMoveToStart.Name = "";
      this.buttonMoveToStart.Size = new System.Drawing.Size(172, 75);
      this.buttonMoveToStart.TabIndex = 2;
      this.buttonMoveToStart.Text = "";
      this.buttonMoveToStart.UseVisualStyleBackColor = true;
      this.buttonMoveToStart.Click += new System.EventHandler(this.buttonMoveToStart_Click);
      // 
      // buttonStartStopScenarioBelowSplitter
      // 
      this.buttonStartStopScenarioBelowSplitter.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonStartStopScenarioBelowSplitter.Location = new System.Drawing.Point(3, 76);
      this.buttonStartStopScenarioBelowSplitter.Name = "";
      this.buttonStartStopScenarioBelowSplitter.Size = new System.Drawing.Size(172, 51);
      this.buttonStartStopScenarioBelowSplitter.TabIndex = 3;
      this.buttonStartStopScenarioBelowSplitter.Text = "";
      this.buttonStartStopScenarioBelowSplitter.UseVisualStyleBackColor = true;
      this.buttonStartStopScenarioBelowSplitter.Click += new System.EventHandler(this.buttonStart_Click);
      // 
      // splitContainerMain
      // 
      this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
      this.splitContainerMain.Name = "";
      // 
      // splitContainerMain.Panel1
      // 
      this.splitContainerMain.Panel1.Controls.Add(this.tableLayoutPanelMain);
      this.splitContainerMain.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.splitContainerMain.Panel1MinSize = 100;
      // 
      // splitContainerMain.Panel2
      // 
      this.splitContainerMain.Panel2.Controls.Add(this.tabControl);
      this.splitContainerMain.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.splitContainerMain.Panel2MinSize = 100;
      this.splitContainerMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.splitContainerMain.Size = new System.Drawing.Size(760, 614);
      this.splitContainerMain.SplitterDistance = 198;
      this.splitContainerMain.TabIndex = 6;
      // 
      // CalibrationScenarioForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(760, 614);
      this.Controls.Add(this.splitContainerMain);
      this.MinimumSize = new System.Drawing.Size(400, 400);
      this.Name = "";
      this.Text = "";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox_CameraImage)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabPageStressTest.ResumeLayout(false);
      this.tableLayoutPanelScenario.ResumeLayout(false);
      this.tableLayoutPanelScenario.PerformLayout();
      this.tabPageFiducialConfiguration.ResumeLayout(false);
      this.tableLayoutPanelFiducialConfiguration.ResumeLayout(false);
      this.tabPageGrid.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tabPageCreateCalibrationData.ResumeLayout(false);
      this.tableLayoutPanelCreateCalibrationFile.ResumeLayout(false);
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.splitContainerMain.Panel1.ResumeLayout(false);
      this.splitContainerMain.Panel2.ResumeLayout(false);
      this.splitContainerMain.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion Component Designer generated code
  }
}
