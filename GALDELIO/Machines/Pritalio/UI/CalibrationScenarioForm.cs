/*
 * A Windows Forms window for running a point-measurement calibration scenario, driven by a
 * controller that is assigned after construction. The configuration setters hand the scenario,
 * grid, fiducial-search and calibration-parameter objects to property grids. The button handlers
 * forward each user action to the controller: the start buttons run the scenario on a thread-pool
 * thread, or ask a running one to stop. The controller or background code then calls back into
 * SetRunningState, SetStateText, the read-only setters and SetActiveTab, which switch to the UI
 * thread where needed. The visibility properties add or remove tab pages, so which pages exist can
 * change at runtime.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Machines.Pritalio.UI
{
  /// <summary>
  /// CalibrationScenarioForm
  /// </summary>
  public class CalibrationScenarioForm : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
  {
    /// <summary>
    /// Stays null until Controller is assigned. Every handler that checks it does nothing before
    /// then. The create-calibration handlers and the scenario grid's change handler use it without
    /// a check, so it must be set before those pages are used.
    /// </summary>
    private PointMeasurementScenarioController m_Controller;
    
    /// <summary>
    /// Constructs the calibration scenario form.
    /// </summary>
    public CalibrationScenarioForm()
    {
      // Builds every control, so it must run before any property setter or handler touches the
      // grids, tabs or buttons.
      InitializeComponent();

      m_Controller = null;
    }

    /// <summary>
    /// Giving access to the controller that manages stuff.
    /// </summary>
    public PointMeasurementScenarioController Controller
    {
      get
      {
        return m_Controller;
      }
      // Swapping the controller takes effect on the next click; the form keeps no other link to
      // it.
      set
      {
        m_Controller = value;
      }
    }

    /// <summary>
    /// Configuration for fiducuial search. Can be used by control.
    /// </summary>
    public FiducialSearchConfiguration FiducialSearchConfig
    {
      set
      {
        // The form keeps no field for this object and it is only passed on to the grid, which is
        // why the property has no getter. The same holds for the three configuration setters
        // below.
        ThreadSafeAccess.SetPropertyGridObject( this, propertyGridFiducialSearchConfig, value );
      }
    }


    /// <summary>
    /// Matches RunScenario's signature so it can be started with BeginInvoke. The returned Result
    /// is not read here because EndInvoke is not called.
    /// </summary>
    private delegate Core.Client.IContracts.Enumerations.Result RunScenarioDelegate();
    
    /// <summary>
    /// Configuration for running a measurement scenario.
    /// </summary>
    public PointMeasurementScenario ScenarioConfiguration
    {
      set
      {
        ThreadSafeAccess.SetPropertyGridObject( this, propertyGridScenarioConfig, value );
      }
    }
    
    /// <summary>
    /// Configuration for grid. Grid is used to create a paths for the measurement scenario.
    /// </summary>
    public GridDefinition GridConfiguration
    {
      set
      {
        ThreadSafeAccess.SetPropertyGridObject( this, propertyGridGridDefinition, value );
      }
    }

    public CreateCalibrationDataParameters CreateCalibrationParameters
    {
      set
      {
        ThreadSafeAccess.SetPropertyGridObject(this, propertyGridCreateCalibrationParameters, value);
      }
    }

    /// <summary>
    /// Reaction on find fiducial.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">event arguments</param>
    private void buttonFindFiducial_Click( object sender, EventArgs e )
    {
      if (null != m_Controller)
      {
          m_Controller.FindFiducial();
      }
    }
    
    /// <summary>
    /// React on set fiducial values.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">event arguments</param>
    private void buttonSetFiducialValues_Click(object sender, EventArgs e)
    {
      if (null != m_Controller)
      {
        m_Controller.SetFiducialValues();
      }
    }
    
    /// <summary>
    /// Reaction on start.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">event arguments</param>
    private void buttonStart_Click( object sender, EventArgs e )
    {
      if (null != m_Controller)
      {
        // Both the tab's Start button and the button below the splitter are wired to this handler,
        // so one click either starts a stopped scenario or calls StopStep on a running one,
        // depending on IsScenarioRunning at that moment.
        if (!m_Controller.IsScenarioRunning)
        {
          // RunScenario runs off the UI thread so the window stays responsive. This is why
          // SetRunningState and the read-only setters marshal their work back to the UI thread.
          RunScenarioDelegate method = new RunScenarioDelegate(m_Controller.RunScenario);
          method.BeginInvoke(null, null);
        }
        else
        {
          m_Controller.StopStep();
        }

      }
    }
    
    /// <summary>
    /// Reaction on save data.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">event arguments</param>
    private void buttonSaveData_Click( object sender, EventArgs e )
    {
      if (null != m_Controller)
      {
        SaveFileDialog dialog = new SaveFileDialog();
        DialogResult result = dialog.ShowDialog(this);
        // Only OK passes the chosen path to the controller; cancelling the dialog leaves
        // everything unchanged.
        if (result == DialogResult.OK)
        {
          m_Controller.SaveData(dialog.FileName, false);
        }
      }
      
    }
        
    /// <summary>
    /// Reaction on opening a config file.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">event arguments</param>
    private void buttonLoadConfig_Click( object sender, EventArgs e )
    {
      if (null != m_Controller)
      {
        OpenFileDialog dialog = new OpenFileDialog();
        DialogResult result = dialog.ShowDialog(this);
        if (result == DialogResult.OK)
        {
          m_Controller.LoadConfiguration(dialog.FileName);
        }
      }
    }
     
    /// <summary>
    /// Reaction on storing a config file
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">event arguments</param>
    private void buttonSaveConfig_Click( object sender, EventArgs e )
    {
      if (null != m_Controller)
      {
        SaveFileDialog dialog = new SaveFileDialog();
        DialogResult result = dialog.ShowDialog(this);
        if (result == DialogResult.OK)
        {
          m_Controller.SaveConfiguration(dialog.FileName);
        }
      }
    }
    
    /// <summary>
    /// Reacts on "Create" Button to create a scenario from GridConfiguration and stores in ScenarioConfiguration
    /// </summary>
    ///<param name="sender">object</param>
    ///<param name="e">event arguments</param>
    private void buttonCreate_Click(object sender, EventArgs e)
    {
      if (null != m_Controller)
      {
        m_Controller.CreateScenarioFromGrid();
      }
    }

    /// <summary>
    /// Reaction on "Move to start position of test" button.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonMoveToStart_Click(object sender, EventArgs e)
    {
      if (null != m_Controller)
      {
        m_Controller.MoveToStartPosition();
      }
    }

    /// <summary>
    /// Reaction on "Set current position as new grid start point" button.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void button2_Click(object sender, EventArgs e)
    {
      // button2 is the "Set Current Position As Grid Start" button on the grid tab.
      if (null != m_Controller)
      {
        m_Controller.SetCurrentPositionAsGridStart();
      }
    }

    /// <summary>
    /// Gives access to split view.
    /// </summary>
    public SplitContainer SplitView { get { return splitContainerMain; } }
    
    /// <summary>
    /// Set text in explorer pane indicating the state of the scenario.
    /// </summary>
    /// <param name="theStateDescription">state informaion to be set</param>
    public void SetStateText(string theStateDescription)
    {
      // Callers may report state after the window has closed. In that case the text is dropped
      // silently instead of touching a disposed control.
      if ((textBoxScnarioRunStatus == null) || textBoxScnarioRunStatus.IsDisposed)
      {
        return;
      }
      textBoxScnarioRunStatus.SetControlText(theStateDescription);
    }
       
    private delegate void SetRunningStateCallback(bool isScenarioRunning);
    
    /// <summary>
    /// Indicates that the scenario is running by changing the text on ui resources.
    /// </summary>
    /// <param name="isScenarioRunning">true if scnario is running</param>
    public void SetRunningState(bool isScenarioRunning)
    {
      // When called from a worker thread, the method re-invokes itself synchronously on the UI
      // thread through Invoke. The return then stops the body from also running on the calling
      // thread.
      if (buttonStart.InvokeRequired)
      {
        SetRunningStateCallback setRunningState = new SetRunningStateCallback(SetRunningState);
        this.Invoke(setRunningState, new object[] { isScenarioRunning });
        return;
      }

      // Change controls.

      if (isScenarioRunning == true)
      {
        // Both start/stop buttons are relabelled so either one shows the action its next click
        // will take. Save and load are disabled while running so data and configuration files are
        // not handled mid-run.
        buttonStart.Text = "Stop";
        buttonStartStopScenarioBelowSplitter.Text = "Stop Scenario";
        // Disable store control for data and config.
        buttonSaveData.Enabled = false;
        buttonSaveConfig.Enabled = false;
        buttonLoadConfig.Enabled = false;

      }
      else
      {
        buttonStart.Text = "Start";
        buttonStartStopScenarioBelowSplitter.Text = "Start Scenario";
        // Enable store control for data and config.
        buttonSaveData.Enabled = true;
        buttonSaveConfig.Enabled = true;
        buttonLoadConfig.Enabled = true;
      }

    }

    /// <summary>
    /// FiducialSeacrhControl is only selectable if controller is created and the task object is for fiducial search.
    /// </summary>
    public bool FiducialSearchTabVisible
    {
      get
      {
        // This reports whether the page is in tabControl.TabPages, so it reflects the setter.
        return tabControl.TabPages.Contains(tabPageFiducialConfiguration);
      }

      set
      {
        if (value == true)
        {
          // The Contains checks make the setter idempotent: setting true twice adds the page only
          // once. The Find Fiducial button's visibility only changes when the page is actually
          // added or removed. A re-added page is appended at the end of the tab strip.
          if (tabControl.TabPages.Contains(tabPageFiducialConfiguration) == false)
          {
            tabControl.TabPages.Add(tabPageFiducialConfiguration);
            tabControl.Update();
            buttonFindFiducial.Visible = true;
          }
        }
        else
        {
          if (tabControl.TabPages.Contains(tabPageFiducialConfiguration) == true)
          {
            tabControl.TabPages.Remove(tabPageFiducialConfiguration);
            tabControl.Update();
            buttonFindFiducial.Visible = false;
          }
        }
      }

    }

    /// <summary>
    /// Indicates that the create calibration data control should be available and visible
    /// </summary>
    public bool CreateCalibrationDataVisible
    {
      get
      {
        return tabPageCreateCalibrationData.IsAccessible;
      }
      set
      {
        tabControl.SetTabPageAvailable(tabPageCreateCalibrationData, value);
      }
    }

    /// <summary>
    /// In the simple create view all tabs regarding scenarios are removed, only the create calibration data tab is available.
    /// </summary>
    public bool SimpleCreateView
    {
      set
      {
        // True hides the grid and stress-test pages and false makes them available again. The
        // fiducial and create-calibration pages are not affected by this property.
        tabControl.SetTabPageAvailable(tabPageGrid, !value);
        tabControl.SetTabPageAvailable(tabPageStressTest, !value);
      }
    }


    private void propertyGridScenarioConfig_PropertyValueChanged( object s, PropertyValueChangedEventArgs e )
    {
      // Update the object
      propertyGridScenarioConfig.Update();
      // Each edit in the scenario grid makes the controller refresh its view, so the controller
      // must already be assigned.
      m_Controller.UpdateView();
    }

    private void propertyGridGridDefinition_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // Update the object
      propertyGridGridDefinition.Update();
    }

    private void buttonCreateFile_Click(object sender, EventArgs e)
    {
      // The four create-calibration buttons all go through the controller's
      // CreateCalibrationController. Refresh also passes this form to it.
      m_Controller.CreateCalibrationController.Run();
    }

    private void buttonRefresh_Click(object sender, EventArgs e)
    {
      m_Controller.CreateCalibrationController.Refresh(this);
    }

    private void buttonShowInput_Click(object sender, EventArgs e)
    {
      m_Controller.CreateCalibrationController.ShowInput();
    }

    private void buttonShowOutput_Click(object sender, EventArgs e)
    {
      m_Controller.CreateCalibrationController.ShowOutput();
    }

    internal void SetScenarioReadOnlyState(bool theIsScenarioReadOnly)
    {
      if (propertyGridScenarioConfig.InvokeRequired)
      {
        UIHelper.Delegate_SetState setState = new UIHelper.Delegate_SetState(this.SetScenarioReadOnlyState);
        // The same self-re-invoke pattern as SetRunningState. Read-only is shown by disabling the
        // whole grid rather than individual properties.
        propertyGridScenarioConfig.Invoke(setState, theIsScenarioReadOnly);
        return;
      }
      if (theIsScenarioReadOnly)
      {
        propertyGridScenarioConfig.Enabled = false;
      }
      else
      {
        propertyGridScenarioConfig.Enabled = true;
      }
    }

    internal void SetCreateCalibrationReadOnlyState(bool theIsCalibrationReadOnly)
    {
      if (propertyGridCreateCalibrationParameters.InvokeRequired)
      {
        UIHelper.Delegate_SetState setState = new UIHelper.Delegate_SetState(this.SetCreateCalibrationReadOnlyState);
        propertyGridCreateCalibrationParameters.Invoke(setState, theIsCalibrationReadOnly);
        return;
      }
      if (theIsCalibrationReadOnly)
      {
        propertyGridCreateCalibrationParameters.Enabled = false;
      }
      else
      {
        propertyGridCreateCalibrationParameters.Enabled = true;
      }
    }

    internal void SetGridConfigurationReadOnly(bool theIsGridReadOnly)
    {
      // One flag drives the grid definition, the set-grid-start button and the Create button
      // together. A scenario cannot be rebuilt from the grid while the grid is locked.
      propertyGridGridDefinition.InvokeIfRequired(() =>
        {
          propertyGridGridDefinition.Enabled = theIsGridReadOnly == false;
          button2.Enabled = theIsGridReadOnly == false;
          buttonCreate.Enabled = theIsGridReadOnly == false;
        }
      );
    }

    internal bool ConfigVisible
    {
      set
      {
        // Hides or shows the whole tab control, not single pages; the left panel's buttons stay
        // visible.
        tabControl.InvokeIfRequired(delegate
        {
          tabControl.Visible = value;
        });
      }
    }

    private delegate void SetActiveTabDelegate(int theTabPage);

    internal void SetActiveTab(int theTabPage)
    {
      // Only values 1 to 4 are accepted; anything else, including 0, is ignored. Page 1 (stress
      // test) is always selected. Pages 2 to 4 are selected only if they are currently in
      // TabPages. For example, SetActiveTab(2) while the fiducial page is removed leaves the
      // selection unchanged.
      if ((0 < theTabPage) && (5 > theTabPage))
      {
        if (tabControl.InvokeRequired == true)
        {
          SetActiveTabDelegate method = new SetActiveTabDelegate(SetActiveTab);
          // Invoke is synchronous. The marshalled call passes the range check again and then takes
          // the switch branch on the UI thread.
          tabControl.Invoke(method, theTabPage);
        }
        else
        {
          switch (theTabPage)
          {
            case 1:
              tabControl.SelectedTab = tabPageStressTest;
              break;
            case 2:
              if (tabControl.TabPages.Contains(tabPageFiducialConfiguration))
              {
                tabControl.SelectedTab = tabPageFiducialConfiguration;
              }
              break;
            case 3:
              if (tabControl.TabPages.Contains(tabPageGrid))
              {
                tabControl.SelectedTab = tabPageGrid;
              }
              break;
            case 4:
              if (tabControl.TabPages.Contains(tabPageCreateCalibrationData))
              {
                tabControl.SelectedTab = tabPageCreateCalibrationData;
              }
              break;
          }
        }
      }
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Child controls are disposed by base.Dispose through the form's Controls collection.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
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
      this.pictureBox_CameraImage.Name = "pictureBox_CameraImage";
      this.tableLayoutPanelMain.SetRowSpan(this.pictureBox_CameraImage, 3);
      this.pictureBox_CameraImage.Size = new System.Drawing.Size(14, 608);
      this.pictureBox_CameraImage.TabIndex = 0;
      this.pictureBox_CameraImage.TabStop = false;
      // 
      // buttonFindFiducial
      // 
      this.buttonFindFiducial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonFindFiducial.Location = new System.Drawing.Point(3, 483);
      this.buttonFindFiducial.Name = "buttonFindFiducial";
      this.buttonFindFiducial.Size = new System.Drawing.Size(172, 56);
      this.buttonFindFiducial.TabIndex = 1;
      this.buttonFindFiducial.Text = "Find Fiducial";
      this.buttonFindFiducial.UseVisualStyleBackColor = true;
      this.buttonFindFiducial.Click += new System.EventHandler(this.buttonFindFiducial_Click);
      // 
      // propertyGridFiducialSearchConfig
      // 
      this.propertyGridFiducialSearchConfig.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGridFiducialSearchConfig.HelpVisible = false;
      this.propertyGridFiducialSearchConfig.Location = new System.Drawing.Point(78, 3);
      this.propertyGridFiducialSearchConfig.Name = "propertyGridFiducialSearchConfig";
      this.propertyGridFiducialSearchConfig.Size = new System.Drawing.Size(203, 576);
      this.propertyGridFiducialSearchConfig.TabIndex = 2;
      this.propertyGridFiducialSearchConfig.ToolbarVisible = false;
      // 
      // buttonSetFiducialValues
      // 
      this.buttonSetFiducialValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSetFiducialValues.Location = new System.Drawing.Point(3, 255);
      this.buttonSetFiducialValues.Name = "buttonSetFiducialValues";
      this.buttonSetFiducialValues.Size = new System.Drawing.Size(69, 71);
      this.buttonSetFiducialValues.TabIndex = 3;
      this.buttonSetFiducialValues.Text = "Set Fiducial Values";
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
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(558, 614);
      this.tabControl.TabIndex = 4;
      // 
      // tabPageStressTest
      // 
      this.tabPageStressTest.Controls.Add(this.tableLayoutPanelScenario);
      this.tabPageStressTest.Location = new System.Drawing.Point(4, 22);
      this.tabPageStressTest.Name = "tabPageStressTest";
      this.tabPageStressTest.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageStressTest.Size = new System.Drawing.Size(550, 588);
      this.tabPageStressTest.TabIndex = 1;
      this.tabPageStressTest.Text = "Stress Test";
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
      this.tableLayoutPanelScenario.Name = "tableLayoutPanelScenario";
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
      this.propertyGridScenarioConfig.Name = "propertyGridScenarioConfig";
      this.tableLayoutPanelScenario.SetRowSpan(this.propertyGridScenarioConfig, 3);
      this.propertyGridScenarioConfig.Size = new System.Drawing.Size(458, 429);
      this.propertyGridScenarioConfig.TabIndex = 0;
      this.propertyGridScenarioConfig.ToolbarVisible = false;
      this.propertyGridScenarioConfig.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridScenarioConfig_PropertyValueChanged);
      // 
      // buttonStart
      // 
      this.buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonStart.Location = new System.Drawing.Point(3, 61);
      this.buttonStart.Name = "buttonStart";
      this.buttonStart.Size = new System.Drawing.Size(74, 23);
      this.buttonStart.TabIndex = 1;
      this.buttonStart.Text = "Start";
      this.buttonStart.UseVisualStyleBackColor = true;
      this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
      // 
      // textBoxScnarioRunStatus
      // 
      this.textBoxScnarioRunStatus.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBoxScnarioRunStatus.Location = new System.Drawing.Point(83, 438);
      this.textBoxScnarioRunStatus.Multiline = true;
      this.textBoxScnarioRunStatus.Name = "textBoxScnarioRunStatus";
      this.textBoxScnarioRunStatus.ReadOnly = true;
      this.textBoxScnarioRunStatus.Size = new System.Drawing.Size(458, 141);
      this.textBoxScnarioRunStatus.TabIndex = 2;
      // 
      // buttonSaveData
      // 
      this.buttonSaveData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSaveData.Location = new System.Drawing.Point(3, 206);
      this.buttonSaveData.Name = "buttonSaveData";
      this.buttonSaveData.Size = new System.Drawing.Size(74, 23);
      this.buttonSaveData.TabIndex = 2;
      this.buttonSaveData.Text = "Save Data";
      this.buttonSaveData.UseVisualStyleBackColor = true;
      this.buttonSaveData.Click += new System.EventHandler(this.buttonSaveData_Click);
      // 
      // buttonLoadConfig
      // 
      this.buttonLoadConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonLoadConfig.Location = new System.Drawing.Point(3, 351);
      this.buttonLoadConfig.Name = "buttonLoadConfig";
      this.buttonLoadConfig.Size = new System.Drawing.Size(74, 23);
      this.buttonLoadConfig.TabIndex = 3;
      this.buttonLoadConfig.Text = "Load Config";
      this.buttonLoadConfig.UseVisualStyleBackColor = true;
      this.buttonLoadConfig.Click += new System.EventHandler(this.buttonLoadConfig_Click);
      // 
      // buttonSaveConfig
      // 
      this.buttonSaveConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSaveConfig.Location = new System.Drawing.Point(3, 497);
      this.buttonSaveConfig.Name = "buttonSaveConfig";
      this.buttonSaveConfig.Size = new System.Drawing.Size(74, 23);
      this.buttonSaveConfig.TabIndex = 4;
      this.buttonSaveConfig.Text = "Save Config";
      this.buttonSaveConfig.UseVisualStyleBackColor = true;
      this.buttonSaveConfig.Click += new System.EventHandler(this.buttonSaveConfig_Click);
      // 
      // tabPageFiducialConfiguration
      // 
      this.tabPageFiducialConfiguration.Controls.Add(this.tableLayoutPanelFiducialConfiguration);
      this.tabPageFiducialConfiguration.Location = new System.Drawing.Point(4, 22);
      this.tabPageFiducialConfiguration.Name = "tabPageFiducialConfiguration";
      this.tabPageFiducialConfiguration.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageFiducialConfiguration.Size = new System.Drawing.Size(290, 588);
      this.tabPageFiducialConfiguration.TabIndex = 0;
      this.tabPageFiducialConfiguration.Text = "Fiducial Cfg";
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
      this.tableLayoutPanelFiducialConfiguration.Name = "tableLayoutPanelFiducialConfiguration";
      this.tableLayoutPanelFiducialConfiguration.RowCount = 1;
      this.tableLayoutPanelFiducialConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelFiducialConfiguration.Size = new System.Drawing.Size(284, 582);
      this.tableLayoutPanelFiducialConfiguration.TabIndex = 4;
      // 
      // tabPageGrid
      // 
      this.tabPageGrid.Controls.Add(this.tableLayoutPanel2);
      this.tabPageGrid.Location = new System.Drawing.Point(4, 22);
      this.tabPageGrid.Name = "tabPageGrid";
      this.tabPageGrid.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageGrid.Size = new System.Drawing.Size(290, 588);
      this.tabPageGrid.TabIndex = 2;
      this.tabPageGrid.Text = "Grid";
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
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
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
      this.propertyGridGridDefinition.Name = "propertyGridGridDefinition";
      this.tableLayoutPanel2.SetRowSpan(this.propertyGridGridDefinition, 3);
      this.propertyGridGridDefinition.Size = new System.Drawing.Size(198, 576);
      this.propertyGridGridDefinition.TabIndex = 0;
      this.propertyGridGridDefinition.ToolbarVisible = false;
      this.propertyGridGridDefinition.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridGridDefinition_PropertyValueChanged);
      // 
      // buttonCreate
      // 
      this.buttonCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCreate.Location = new System.Drawing.Point(3, 85);
      this.buttonCreate.Name = "buttonCreate";
      this.buttonCreate.Size = new System.Drawing.Size(74, 23);
      this.buttonCreate.TabIndex = 1;
      this.buttonCreate.Text = "Create";
      this.buttonCreate.UseVisualStyleBackColor = true;
      this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
      // 
      // button2
      // 
      this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.button2.Location = new System.Drawing.Point(3, 259);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(74, 63);
      this.button2.TabIndex = 2;
      this.button2.Text = "Set Current Position As Grid Start";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += new System.EventHandler(this.button2_Click);
      // 
      // tabPageCreateCalibrationData
      // 
      this.tabPageCreateCalibrationData.Controls.Add(this.tableLayoutPanelCreateCalibrationFile);
      this.tabPageCreateCalibrationData.Location = new System.Drawing.Point(4, 22);
      this.tabPageCreateCalibrationData.Name = "tabPageCreateCalibrationData";
      this.tabPageCreateCalibrationData.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageCreateCalibrationData.Size = new System.Drawing.Size(290, 588);
      this.tabPageCreateCalibrationData.TabIndex = 3;
      this.tabPageCreateCalibrationData.Text = "Create Calibration File";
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
      this.tableLayoutPanelCreateCalibrationFile.Name = "tableLayoutPanelCreateCalibrationFile";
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
      this.buttonCreateFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCreateFile.Location = new System.Drawing.Point(3, 49);
      this.buttonCreateFile.Name = "buttonCreateFile";
      this.buttonCreateFile.Size = new System.Drawing.Size(94, 46);
      this.buttonCreateFile.TabIndex = 0;
      this.buttonCreateFile.Text = "Create Calibration File";
      this.buttonCreateFile.UseVisualStyleBackColor = true;
      this.buttonCreateFile.Click += new System.EventHandler(this.buttonCreateFile_Click);
      // 
      // buttonRefresh
      // 
      this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonRefresh.Location = new System.Drawing.Point(3, 194);
      this.buttonRefresh.Name = "buttonRefresh";
      this.buttonRefresh.Size = new System.Drawing.Size(94, 46);
      this.buttonRefresh.TabIndex = 1;
      this.buttonRefresh.Text = "Refresh";
      this.buttonRefresh.UseVisualStyleBackColor = true;
      this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
      // 
      // buttonShowInput
      // 
      this.buttonShowInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonShowInput.Location = new System.Drawing.Point(3, 339);
      this.buttonShowInput.Name = "buttonShowInput";
      this.buttonShowInput.Size = new System.Drawing.Size(94, 46);
      this.buttonShowInput.TabIndex = 2;
      this.buttonShowInput.Text = "Show Input";
      this.buttonShowInput.UseVisualStyleBackColor = true;
      this.buttonShowInput.Click += new System.EventHandler(this.buttonShowInput_Click);
      // 
      // buttonShowOutput
      // 
      this.buttonShowOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonShowOutput.Location = new System.Drawing.Point(3, 485);
      this.buttonShowOutput.Name = "buttonShowOutput";
      this.buttonShowOutput.Size = new System.Drawing.Size(94, 46);
      this.buttonShowOutput.TabIndex = 3;
      this.buttonShowOutput.Text = "Show Output";
      this.buttonShowOutput.UseVisualStyleBackColor = true;
      this.buttonShowOutput.Click += new System.EventHandler(this.buttonShowOutput_Click);
      // 
      // propertyGridCreateCalibrationParameters
      // 
      this.propertyGridCreateCalibrationParameters.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGridCreateCalibrationParameters.Location = new System.Drawing.Point(103, 3);
      this.propertyGridCreateCalibrationParameters.Name = "propertyGridCreateCalibrationParameters";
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
      this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
      this.tableLayoutPanelMain.RowCount = 3;
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanelMain.Size = new System.Drawing.Size(198, 614);
      this.tableLayoutPanelMain.TabIndex = 5;
      // 
      // buttonMoveToStart
      // 
      this.buttonMoveToStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonMoveToStart.Location = new System.Drawing.Point(3, 268);
      this.buttonMoveToStart.Name = "buttonMoveToStart";
      this.buttonMoveToStart.Size = new System.Drawing.Size(172, 75);
      this.buttonMoveToStart.TabIndex = 2;
      this.buttonMoveToStart.Text = "Move To Start Position Of Test";
      this.buttonMoveToStart.UseVisualStyleBackColor = true;
      this.buttonMoveToStart.Click += new System.EventHandler(this.buttonMoveToStart_Click);
      // 
      // buttonStartStopScenarioBelowSplitter
      // 
      this.buttonStartStopScenarioBelowSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonStartStopScenarioBelowSplitter.Location = new System.Drawing.Point(3, 76);
      this.buttonStartStopScenarioBelowSplitter.Name = "buttonStartStopScenarioBelowSplitter";
      this.buttonStartStopScenarioBelowSplitter.Size = new System.Drawing.Size(172, 51);
      this.buttonStartStopScenarioBelowSplitter.TabIndex = 3;
      this.buttonStartStopScenarioBelowSplitter.Text = "Start Scenario";
      this.buttonStartStopScenarioBelowSplitter.UseVisualStyleBackColor = true;
      this.buttonStartStopScenarioBelowSplitter.Click += new System.EventHandler(this.buttonStart_Click);
      // 
      // splitContainerMain
      // 
      this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
      this.splitContainerMain.Name = "splitContainerMain";
      this.splitContainerMain.Panel1.Controls.Add(this.tableLayoutPanelMain);
      this.splitContainerMain.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.splitContainerMain.Panel1MinSize = 100;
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
      this.Name = "CalibrationScenarioForm";
      this.Text = "CalibrationScenario";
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

    /// <summary>
    /// Sits in the main layout's 20-pixel right column and spans all three rows.
    /// </summary>
    private System.Windows.Forms.PictureBox pictureBox_CameraImage;
    private System.Windows.Forms.Button buttonFindFiducial;
    private System.Windows.Forms.PropertyGrid propertyGridFiducialSearchConfig;
    private System.Windows.Forms.Button buttonSetFiducialValues;
    /// <summary>
    /// Starts with four pages: stress test, fiducial configuration, grid and create calibration.
    /// Pages can be removed and re-added, so the code selects pages by reference, never by index.
    /// </summary>
    private System.Windows.Forms.TabControl tabControl;
    /// <summary>
    /// Added and removed at runtime by FiducialSearchTabVisible; SetActiveTab checks whether it is
    /// present before selecting it.
    /// </summary>
    private System.Windows.Forms.TabPage tabPageFiducialConfiguration;
    private System.Windows.Forms.TabPage tabPageStressTest;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelFiducialConfiguration;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelScenario;
    private System.Windows.Forms.PropertyGrid propertyGridScenarioConfig;
    /// <summary>
    /// Its label is switched between Start and Stop by SetRunningState. It shares its click handler
    /// with buttonStartStopScenarioBelowSplitter.
    /// </summary>
    private System.Windows.Forms.Button buttonStart;
    private System.Windows.Forms.Button buttonSaveData;
    private System.Windows.Forms.Button buttonLoadConfig;
    private System.Windows.Forms.Button buttonSaveConfig;
    private System.Windows.Forms.TabPage tabPageGrid;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    /// <summary>
    /// The left panel holds the command buttons and the camera picture, and the right panel holds
    /// the tab control. It is exposed through SplitView.
    /// </summary>
    private System.Windows.Forms.SplitContainer splitContainerMain;
    private System.Windows.Forms.PropertyGrid propertyGridGridDefinition;
    private System.Windows.Forms.Button buttonCreate;
    /// <summary>
    /// Enabled and disabled together with the grid definition by SetGridConfigurationReadOnly.
    /// </summary>
    private System.Windows.Forms.Button button2;
    /// <summary>
    /// A read-only multiline box whose text is written only through SetStateText.
    /// </summary>
    private System.Windows.Forms.TextBox textBoxScnarioRunStatus;
    private System.Windows.Forms.Button buttonMoveToStart;
    private System.Windows.Forms.TabPage tabPageCreateCalibrationData;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCreateCalibrationFile;
    private System.Windows.Forms.Button buttonCreateFile;
    private System.Windows.Forms.Button buttonRefresh;
    private System.Windows.Forms.Button buttonShowInput;
    private System.Windows.Forms.Button buttonShowOutput;
    private System.Windows.Forms.PropertyGrid propertyGridCreateCalibrationParameters;
    /// <summary>
    /// Wired to buttonStart_Click, so it toggles the scenario exactly like buttonStart.
    /// </summary>
    private System.Windows.Forms.Button buttonStartStopScenarioBelowSplitter;
  }
}
