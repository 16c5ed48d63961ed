/*
 * Shows an adjuster-ramp settings object in a property grid and keeps it in step with the tool
 * controller's live values. Every refresh goes through showComponent. It copies the controller's
 * adjusted tool height, lay-down depth and last adjusting distance into the object, recomputes the
 * object's min/max limits, and only then hands it to the grid. The controller's height-changed
 * event and grid edits both start that refresh, and one shared delegate is detached from the
 * object while it is rewritten. Other buttons open teaching, test, calibration, setup and camera
 * windows tied to the same controller, and a flag stops a second teaching window from opening
 * while one is tracked as open.
 */
#region ++++ using directives ++++
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using Dialogs = GALDELIO.Pritalio.Machines.Dialogs;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
#endregion
namespace GALDELIO.Pritalio.Machines.UI
{
[System.Runtime.InteropServices.ComVisible(false)]
public class MillingDepthAdjustForm : FormBase
    {
    /// <summary>
    /// Setting the property refreshes the grid at once. Assigning null leaves the grid showing the
    /// previous object, because showComponent does nothing without a component.
    /// </summary>
    public PritalioSettings_AdjusterRamp Component
        {
        get
            {
            return m_Component;
            }

        set 
            {
            m_Component = value;
            showComponent();
            }
        }

    /// <summary>
    /// The setter only swaps the reference. The height-changed subscription made in the constructor
    /// stays on the controller passed there, while showComponent, the buttons and Dispose use
    /// whichever controller is current.
    /// </summary>
    public GALDELIO.Pritalio.Machines.ToolControlling.ToolController Controller
        {
        get
            {
            return m_Controller;
            }

        set
            {
            m_Controller = value;
            }
        }




	/// <summary>
	/// Removes the shared delegate from the controller and the component, so neither keeps calling
	/// into a disposed form.
	/// </summary>
	protected override void Dispose (bool disposing) 
		{ 
		if (disposing && (components != null)) 
		    {
			components.Dispose();
		    } 
		if (disposing && m_Controller != null)
		    {
			m_Controller.ActiveToolAdjustedHeightChanged -= m_EventHandler;
			if (m_Component != null) m_Component.PropertyChanged -= m_EventHandler;
		    }
		base.Dispose(disposing); 
		}

	/// <summary>
	/// Builds an 11-column, 10-row table. The grid spans eight columns of the first percent row,
	/// the picture spans five columns and six rows below it, and the buttons sit mostly in the
	/// 70-pixel columns. At 499×473 the fixed rows take 174 pixels, which leaves 299 to split
	/// 76.9/23.1, so the grid row gets about 230 pixels (224 plus margins). Adjust, New and Test
	/// File start hidden.
	/// </summary>
	private void InitializeComponent() 
		{
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdjust = new System.Windows.Forms.Button();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.buttonTeach = new System.Windows.Forms.Button();
            this.buttonNew = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxExplainingPicture = new System.Windows.Forms.PictureBox();
            this.buttonSwitchPicture = new System.Windows.Forms.Button();
            this.buttonStressTest = new System.Windows.Forms.Button();
            this.buttonCalibrationScenario = new System.Windows.Forms.Button();
            this.buttonBacklash = new System.Windows.Forms.Button();
            this.buttonSetUpMachine = new System.Windows.Forms.Button();
            this.buttonShowCamera = new System.Windows.Forms.Button();
            this.buttonTestFileWrite = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExplainingPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.Location = new System.Drawing.Point(271, 422);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(64, 37);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Location = new System.Drawing.Point(341, 422);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(64, 37);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdjust
            // 
            this.buttonAdjust.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAdjust.Location = new System.Drawing.Point(481, 422);
            this.buttonAdjust.Name = "buttonAdjust";
            this.buttonAdjust.Size = new System.Drawing.Size(15, 37);
            this.buttonAdjust.TabIndex = 5;
            this.buttonAdjust.Text = "Adjust";
            this.buttonAdjust.UseVisualStyleBackColor = true;
            this.buttonAdjust.Visible = false;
            this.buttonAdjust.Click += new System.EventHandler(this.buttonAdjust_Click);
            // 
            // propertyGrid1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.propertyGrid1, 8);
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(13, 13);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(392, 224);
            this.propertyGrid1.TabIndex = 0;
            // 
            // buttonTeach
            // 
            this.buttonTeach.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTeach.Location = new System.Drawing.Point(271, 369);
            this.buttonTeach.Name = "buttonTeach";
            this.buttonTeach.Size = new System.Drawing.Size(64, 37);
            this.buttonTeach.TabIndex = 6;
            this.buttonTeach.Text = "Teach";
            this.buttonTeach.UseVisualStyleBackColor = true;
            this.buttonTeach.Click += new System.EventHandler(this.buttonTeach_Click);
            // 
            // buttonNew
            // 
            this.buttonNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonNew.Location = new System.Drawing.Point(341, 316);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(64, 37);
            this.buttonNew.TabIndex = 4;
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Visible = false;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 11;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 8, 8);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 7, 8);
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxExplainingPicture, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.propertyGrid1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonSwitchPicture, 8, 6);
            this.tableLayoutPanel1.Controls.Add(this.buttonNew, 8, 4);
            this.tableLayoutPanel1.Controls.Add(this.buttonStressTest, 7, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonAdjust, 10, 8);
            this.tableLayoutPanel1.Controls.Add(this.buttonCalibrationScenario, 8, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonTeach, 7, 6);
            this.tableLayoutPanel1.Controls.Add(this.buttonBacklash, 9, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonSetUpMachine, 9, 6);
            this.tableLayoutPanel1.Controls.Add(this.buttonShowCamera, 9, 8);
            this.tableLayoutPanel1.Controls.Add(this.buttonTestFileWrite, 9, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 76.92308F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.07692F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(499, 473);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // pictureBoxExplainingPicture
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.pictureBoxExplainingPicture, 5);
            this.pictureBoxExplainingPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxExplainingPicture.Image = global::GALDELIO.Pritalio.Machines.Properties.Resources.schraege_b;
            this.pictureBoxExplainingPicture.Location = new System.Drawing.Point(13, 248);
            this.pictureBoxExplainingPicture.Name = "pictureBoxExplainingPicture";
            this.tableLayoutPanel1.SetRowSpan(this.pictureBoxExplainingPicture, 6);
            this.pictureBoxExplainingPicture.Size = new System.Drawing.Size(242, 211);
            this.pictureBoxExplainingPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxExplainingPicture.TabIndex = 7;
            this.pictureBoxExplainingPicture.TabStop = false;
            // 
            // buttonSwitchPicture
            // 
            this.buttonSwitchPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSwitchPicture.Location = new System.Drawing.Point(341, 369);
            this.buttonSwitchPicture.Name = "buttonSwitchPicture";
            this.buttonSwitchPicture.Size = new System.Drawing.Size(64, 37);
            this.buttonSwitchPicture.TabIndex = 8;
            this.buttonSwitchPicture.Text = "Image";
            this.buttonSwitchPicture.UseVisualStyleBackColor = true;
            this.buttonSwitchPicture.Click += new System.EventHandler(this.buttonSwitchPicture_Click);
            // 
            // buttonStressTest
            // 
            this.buttonStressTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStressTest.Location = new System.Drawing.Point(271, 248);
            this.buttonStressTest.Name = "buttonStressTest";
            this.buttonStressTest.Size = new System.Drawing.Size(64, 62);
            this.buttonStressTest.TabIndex = 9;
            this.buttonStressTest.Text = "Start Up";
            this.buttonStressTest.UseVisualStyleBackColor = true;
            this.buttonStressTest.Click += new System.EventHandler(this.buttonStartup_Click);
            // 
            // buttonCalibrationScenario
            // 
            this.buttonCalibrationScenario.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCalibrationScenario.Location = new System.Drawing.Point(341, 248);
            this.buttonCalibrationScenario.Name = "buttonCalibrationScenario";
            this.buttonCalibrationScenario.Size = new System.Drawing.Size(64, 62);
            this.buttonCalibrationScenario.TabIndex = 10;
            this.buttonCalibrationScenario.Text = "Calibration Scenario";
            this.buttonCalibrationScenario.UseVisualStyleBackColor = true;
            this.buttonCalibrationScenario.Click += new System.EventHandler(this.buttonCalibrationScenario_Click);
            // 
            // buttonBacklash
            // 
            this.buttonBacklash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBacklash.Location = new System.Drawing.Point(411, 248);
            this.buttonBacklash.Name = "buttonBacklash";
            this.buttonBacklash.Size = new System.Drawing.Size(64, 62);
            this.buttonBacklash.TabIndex = 11;
            this.buttonBacklash.Text = "Backlash Test";
            this.buttonBacklash.UseVisualStyleBackColor = true;
            this.buttonBacklash.Click += new System.EventHandler(this.buttonBacklash_Click);
            // 
            // buttonSetUpMachine
            // 
            this.buttonSetUpMachine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSetUpMachine.Location = new System.Drawing.Point(411, 369);
            this.buttonSetUpMachine.Name = "buttonSetUpMachine";
            this.buttonSetUpMachine.Size = new System.Drawing.Size(64, 37);
            this.buttonSetUpMachine.TabIndex = 13;
            this.buttonSetUpMachine.Text = "Setup Screen";
            this.buttonSetUpMachine.UseVisualStyleBackColor = true;
            this.buttonSetUpMachine.Click += new System.EventHandler(this.buttonSetUpMachine_Click);
            // 
            // buttonShowCamera
            // 
            this.buttonShowCamera.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonShowCamera.Location = new System.Drawing.Point(411, 422);
            this.buttonShowCamera.Name = "buttonShowCamera";
            this.buttonShowCamera.Size = new System.Drawing.Size(64, 37);
            this.buttonShowCamera.TabIndex = 14;
            this.buttonShowCamera.Text = "Camera";
            this.buttonShowCamera.UseVisualStyleBackColor = true;
            this.buttonShowCamera.Click += new System.EventHandler(this.buttonShowCamera_Click);
            // 
            // buttonTestFileWrite
            // 
            this.buttonTestFileWrite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonTestFileWrite.Location = new System.Drawing.Point(411, 316);
            this.buttonTestFileWrite.Name = "buttonTestFileWrite";
            this.buttonTestFileWrite.Size = new System.Drawing.Size(64, 37);
            this.buttonTestFileWrite.TabIndex = 12;
            this.buttonTestFileWrite.Text = "Test File";
            this.buttonTestFileWrite.UseVisualStyleBackColor = true;
            this.buttonTestFileWrite.Visible = false;
            this.buttonTestFileWrite.Click += new System.EventHandler(this.buttonTestFileWrite_Click);
            // 
            // MillingDepthAdjustForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 473);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "MillingDepthAdjustForm";
            this.Text = "Adjust Milling Depth";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExplainingPicture)).EndInit();
            this.ResumeLayout(false);

		}



    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PropertyGrid propertyGrid1;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonNew;
    private System.Windows.Forms.Button buttonAdjust;
    private System.Windows.Forms.Button buttonTeach;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.PictureBox pictureBoxExplainingPicture;
    private System.Windows.Forms.Button buttonSwitchPicture;
    private System.Windows.Forms.Button buttonStressTest;
    private System.Windows.Forms.Button buttonCalibrationScenario;
    private System.Windows.Forms.Button buttonBacklash;
    private System.Windows.Forms.Button buttonSetUpMachine;
    private System.Windows.Forms.Button buttonShowCamera;
    private System.Windows.Forms.Button buttonTestFileWrite;

    /// <summary>
    /// The object being edited. It may be null, and then every refresh is skipped. The grid, the
    /// teaching form and Adjust all work on this field.
    /// </summary>
    private GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp m_Component;
    private GALDELIO.Pritalio.Machines.ToolControlling.ToolController m_Controller;

    /// <summary>
    /// Which explanatory image is shown: 1 for the designer's default image, 2 for the other one.
    /// </summary>
    private int m_CurrentPicture;

    /// <summary>
    /// One delegate serves both the controller's height event and the component's PropertyChanged,
    /// so removing it by this reference undoes either subscription.
    /// </summary>
    private EventHandler m_EventHandler;

    /// <summary>
    /// True from opening a teaching form until its FormClosing runs; buttonTeach_Click checks it.
    /// </summary>
    private bool isCurrentlyShowingTeaching;

    /// <summary>
    /// The component starts as null. Nothing is shown until the Component setter is used, and that
    /// setter calls showComponent.
    /// </summary>
    public MillingDepthAdjustForm( GALDELIO.Pritalio.Machines.ToolControlling.ToolController theController )
        {
        // Must run first, because the grid subscription at the end of this constructor needs
        // propertyGrid1 to exist.
        InitializeComponent();
        m_Controller = theController;

        m_Component = null;
        isCurrentlyShowingTeaching = false;

        // The same delegate instance is kept in a field because it must be removed and re-added on
        // the component with exactly this reference.
        m_EventHandler = new EventHandler(Component_PropertyChanged);
        // From here the controller holds a reference to this form until Dispose removes the
        // handler.
        m_Controller.ActiveToolAdjustedHeightChanged += m_EventHandler;

        // The value 1 matches the designer's starting image, so the first Image click switches to
        // the other picture.
        m_CurrentPicture = 1;

        propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler( propertyGrid_PropertyValueChanged );
        }


    /// <summary>
    /// Runs after the operator edits a value in the grid. The shared handler is detached first so
    /// the property writes inside showComponent cannot call back into it and loop; it is attached
    /// again once the grid has been refreshed.
    /// </summary>
    private void propertyGrid_PropertyValueChanged ( object s, PropertyValueChangedEventArgs e )
        {
        // A grid edit writes straight into m_Component, because showComponent made it the grid's
        // SelectedObject. The refresh then re-reads the live values and recomputes the limits.
        if ( m_Component != null )
            {
            m_Component.PropertyChanged -= m_EventHandler;

            // update the propertygrid
            showComponent();

            m_Component.PropertyChanged += m_EventHandler;
            }
        }


    /// <summary>
    /// The component may be null here. In that case the grid stays empty, just as with the
    /// one-argument constructor.
    /// </summary>
    public MillingDepthAdjustForm( GALDELIO.Pritalio.Machines.ToolControlling.ToolController theController,
                                   GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp theComponent  )
        {
        InitializeComponent();
        m_Controller = theController;

        m_EventHandler = new EventHandler(Component_PropertyChanged);
        m_Controller.ActiveToolAdjustedHeightChanged += m_EventHandler;

        m_Component = theComponent;
        
        if ( m_Component != null )
            {
            // Runs with m_Controller already set, which showComponent needs in order to read the
            // live values. The two fields set after it do not affect the refresh.
            showComponent();
            }

        isCurrentlyShowingTeaching = false;
        m_CurrentPicture = 1;

        propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler( propertyGrid_PropertyValueChanged );
        }

    /// <summary>
    /// Raised both by the controller when the active tool's adjusted height changes and by the
    /// component itself. As above, the handler is detached during showComponent so the refresh
    /// cannot re-enter it.
    /// </summary>
    private void Component_PropertyChanged ( object s, EventArgs e )
        {
        if ( m_Component != null )
            {
            m_Component.PropertyChanged -= m_EventHandler;

            // update the propertygrid
            showComponent();

            m_Component.PropertyChanged += m_EventHandler;
            }
        }

    /// <summary>
    /// Copies the live machine values (adjusted tool height, lay-down depth, last adjusting
    /// distance) into the component before computeMinMaxValues. The min/max limits are derived from
    /// these values, so this order must be kept. Does nothing while no component is set.
    /// </summary>
    private void showComponent()
        {
        if ( m_Component != null )
            {
            // Any failure here is swallowed, and the grid then keeps whatever object it showed
            // before.
            try
                {
                m_Component.HeightAdjustmentForCurrentlyLoadedTool_mm = m_Controller.ActiveToolAdjustedHeight;

                GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange theToolExchanger =
                    m_Controller.ToolExchange;

                double changeHeightLayDown_mm;
                theToolExchanger.getCurrentChangeHeightLayDown_mm ( out changeHeightLayDown_mm );
                m_Component.LayDownDepthForCurrentlyLoadedTool_mm = changeHeightLayDown_mm;
                m_Component.LastUsedDistanceForAdjusting_mm = m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm;

                // compute the new MinAdjustHeight and MaxAdjustHeight properties which will
                // then be shown adjusted in the propertygrid
                m_Component.computeMinMaxValues();

                // propertyGrid1 is assigned only after the computed values are in place, so the
                // grid never shows stale limits.
                if ( propertyGrid1 != null )
                    {
                    // Assigning SelectedObject makes the grid show this object's current property
                    // values, including the limits just computed.
                    propertyGrid1.SelectedObject = m_Component;
                    }
                }
            catch ( Exception )
                {
                }
            }
        }

    /// <summary>
    /// The dialog result is set before Close so a caller of ShowDialog sees OK.
    /// </summary>
    private void buttonOK_Click ( object theSender, EventArgs theEventArgs )
        {
        this.DialogResult = DialogResult.OK;
        this.Close();
        // Dispose also runs the handler removal above, which detaches the form from the controller
        // and the component.
        Dispose();
        }



    /// <summary>
    /// Same sequence as OK, with Cancel as the result.
    /// </summary>
    private void buttonCancel_Click ( object theSender, EventArgs theEventArgs )
        {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
        Dispose();
        }

    /// <summary>
    /// Replaces the edited component with a fresh default instance. This object reaches the machine
    /// settings only through Adjust.
    /// </summary>
    private void buttonNew_Click ( object theSender, EventArgs theEventArgs )
        {
        // The new instance starts with default values, and showComponent fills in the live machine
        // values and limits before the grid shows it.
        m_Component = new PritalioSettings_AdjusterRamp();
        showComponent();
        }

    private void buttonAdjust_Click ( object theSender, EventArgs theEventArgs )
        {
        // Only when an adjuster ramp is present. In that case the edited component is first stored
        // as the machine's adjuster config, and only then is the depth adjusted to WantedHeight.
        if ( m_Controller.MillingDepthAdjuster.HasAdjusterRamp )
            {
            // Store the settings in the machine settings config file
            m_Controller.Pritalio.PritalioSettings.MillingWidthAdjusterConfig = m_Component;

            GALDELIO.Core.Client.IContracts.Enumerations.Result result =
                m_Controller.MillingDepthAdjuster.AdjustDepth( m_Component.WantedHeight );
            }
        }


    private void buttonTest_Click ( object theSender, EventArgs theEventArgs )
        {
        // Opens a separate, non-modal test window whose own controller is built on the same tool
        // controller.
        MillingDepthTestForm theForm = new MillingDepthTestForm();
        theForm.TestController = new MillingDepthTestController( m_Controller );
        theForm.Show();
        }

    /// <summary>
    /// Lets other code in the assembly read or clear the flag. Clearing it while a teaching form is
    /// open allows another one to be opened.
    /// </summary>
    internal bool IsCurrentlyShowingTeaching
        {
        get
            {
            return isCurrentlyShowingTeaching;
            }
        set
            {
            isCurrentlyShowingTeaching = value;
            }
        }



    /// <summary>
    /// OK and Cancel are disabled before the guard, so a second click while teaching is open leaves
    /// them disabled. Only TeachingForm_FormClosing enables them again.
    /// </summary>
    private void buttonTeach_Click ( object theSender, EventArgs theEventArgs )
        {
        // disable OK and Cancel because the user has to press "Finish" in the teaching dialog
        buttonOK.Enabled = false;
        buttonCancel.Enabled = false;

        // The flag allows only one teaching form at a time. It is cleared only when that form
        // closes.
        if ( isCurrentlyShowingTeaching )
            {
            return;
            }

        // The teaching form receives the controller and the edited component. Its changes appear
        // here through the refresh in TeachingForm_FormClosing.
        MillingDepthAdjusterTeachingForm theForm = new MillingDepthAdjusterTeachingForm( m_Controller , m_Component);
        theForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TeachingForm_FormClosing);

        isCurrentlyShowingTeaching = true;
        // The form is shown non-modally, so this form stays usable meanwhile. That is why OK and
        // Cancel are disabled above and why the flag guards a second click.
        theForm.Show();
        theForm.Activate();
        }

    /// <summary>
    /// Re-enables OK and Cancel, reports the closed dialog to the machine events, and refreshes the
    /// grid with any values the teaching changed.
    /// </summary>
    private void TeachingForm_FormClosing(object theSender, System.Windows.Forms.FormClosingEventArgs theEventArgs)
        {
        buttonOK.Enabled = true;
        buttonCancel.Enabled = true;

        // Runs each time the teaching form closes, so the machine events learn of the close
        // however it happened.
        m_Controller.Pritalio.EventsAndMessages.fireDialogClosed(Dialogs.MillingDepthAdjusterTeaching, true);

        // reset the flag in spite of we need here to close the dialog by using hit on "Finish"-Button in code.
        isCurrentlyShowingTeaching = false;

        showComponent();
        }

    private void buttonSwitchPicture_Click(object sender, EventArgs e)
        {
        // Toggles between two pictures. Any value other than 1 shows picture 1 and resets the
        // counter to 1.
        if ( m_CurrentPicture == 1 )
            {
            // Example: from the start value 1, one click shows Adjuster_Head_Top and stores 2. The
            // next click shows schraege_b and stores 1 again.
            pictureBoxExplainingPicture.Image = GALDELIO.Pritalio.Machines.Properties.Resources.Adjuster_Head_Top;
            m_CurrentPicture = 2;
            }
        else 
            {
            pictureBoxExplainingPicture.Image = GALDELIO.Pritalio.Machines.Properties.Resources.schraege_b;
            m_CurrentPicture = 1;
            }
        }

    private void buttonStartup_Click( object sender, EventArgs e )
        {
        // The controller opens the stress-test dialog; this form only starts it.
        m_Controller.ShowStressTestDialog();

        return;
        }

    private void buttonCalibrationScenario_Click( object sender, EventArgs e )
        {
        // Shown with this form as owner, so the scenario window stays above it.
        GALDELIO.Pritalio.Machines.Calibration.PointMeasurementScenarioController theScenarioController = new GALDELIO.Pritalio.Machines.Calibration.PointMeasurementScenarioController( m_Controller.Pritalio );
        theScenarioController.Show(this);

        return;
        }

    private void buttonBacklash_Click( object sender, EventArgs e )
        {
        GALDELIO.Pritalio.Machines.Calibration.BacklashTestController theScenarioController = new GALDELIO.Pritalio.Machines.Calibration.BacklashTestController( m_Controller.Pritalio );
        // Opened the same way as the calibration scenario, with this form as owner and the same
        // machine object.
        theScenarioController.Show( this );

        return;
        }

    /// <summary>
    /// Writes the current settings into the machine's flash memory.
    /// </summary>
    private void buttonTestFileWrite_Click( object sender, EventArgs e )
        {
        m_Controller.Pritalio.FlashMemory.WriteSettingsToMachineMemory();

        return;
        }


    private void buttonSetUpMachine_Click( object sender, EventArgs e )
        {
        // Opening the setup screen is marshalled onto this form's UI thread when the call comes
        // from another thread.
        if ( InvokeRequired )
            {
            GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate controlDelegate =  new GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate(showMachineSetUpController);
            // Invoke waits until showMachineSetUpController has run on the UI thread.
            Invoke( controlDelegate );
            }
        else
            {
            showMachineSetUpController();
            }

        return;
        }

    private void showMachineSetUpController()
        {
        m_Controller.Pritalio.MachineSetUpController.Show( this, this, true );

        return;
        }


    /// <summary>
    /// The cast needs the machine object to be a Machine2D. Any other type throws
    /// InvalidCastException out of this click handler.
    /// </summary>
    private void buttonShowCamera_Click( object sender, EventArgs e )
        {
        ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)m_Controller.Pritalio).Camera.ShowCameraDialog( this, true );

        return;
        }
    }
}
