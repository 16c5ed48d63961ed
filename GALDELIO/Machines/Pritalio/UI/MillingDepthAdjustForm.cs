/*
 * Shows a MillingDepthComponent in a property grid and keeps it in step with the ToolController's
 * values for the tool that is currently loaded. The buttons open calibration, test, setup and
 * camera dialogs. showComponent does the refresh: it copies the adjusted height, the last used
 * adjusting distance and the lay-down depth from the controller into the component, recomputes its
 * limits and binds it to the grid. A refresh runs when a component is assigned, when the grid
 * edits a value, when the controller raises ActiveToolAdjustedHeightChanged, and when the teaching
 * form closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Properties;
using GALDELIO.Machines.Pritalio.ToolControlling;

namespace GALDELIO.Machines.Pritalio.UI
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MillingDepthAdjustForm : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
	{
		#region Variables
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonLoad;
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
		/// The object shown in the grid; it may be null until assigned or created with New.
		/// </summary>
		private MillingDepthComponent m_Component;
		private ToolController m_Controller;
		
		/// <summary>
		/// Picture state for buttonSwitchPicture_Click: 1 shows schraege_b, the image set by the
		/// designer, and 2 shows Adjuster_Head_Top.
		/// </summary>
		private int m_CurrentPicture;
		/// <summary>
		/// Kept as a field so the same delegate instance can be removed again with -= on both the
		/// controller and the component.
		/// </summary>
		private EventHandler m_EventHandler;
		#endregion Variables

		#region Methoden

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonAdjust = new System.Windows.Forms.Button();
			this.buttonTeach = new System.Windows.Forms.Button();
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
			// propertyGrid1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.propertyGrid1, 8);
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.Location = new System.Drawing.Point(13, 13);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(392, 224);
			this.propertyGrid1.TabIndex = 0;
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
			this.buttonOK.Click += new EventHandler( this.buttonOK_Click );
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
			this.buttonCancel.Click += new EventHandler( this.buttonCancel_Click );
			// 
			// buttonLoad
			// 
			this.buttonLoad.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonLoad.Location = new System.Drawing.Point(271, 316);
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.Size = new System.Drawing.Size(64, 37);
			this.buttonLoad.TabIndex = 3;
			this.buttonLoad.Text = "Load";
			this.buttonLoad.UseVisualStyleBackColor = true;
			this.buttonLoad.Visible = false;
			this.buttonLoad.Click += new EventHandler( this.buttonLoad_Click );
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
			this.buttonNew.Click += new EventHandler( this.buttonNew_Click );
			// 
			// buttonAdjust
			// 
			this.buttonAdjust.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonAdjust.Location = new System.Drawing.Point(481, 422);
			this.buttonAdjust.Name = "buttonAdjust";
			this.buttonAdjust.Size = new System.Drawing.Size(15, 37);
			this.buttonAdjust.TabIndex = 5;
			this.buttonAdjust.Text = "Adjust Now!";
			this.buttonAdjust.UseVisualStyleBackColor = true;
			this.buttonAdjust.Visible = false;
			this.buttonAdjust.Click += new EventHandler( this.buttonAdjust_Click );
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
			this.buttonTeach.Click += new EventHandler( this.buttonTeach_Click );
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
			this.tableLayoutPanel1.Controls.Add(this.buttonLoad, 7, 4);
			this.tableLayoutPanel1.Controls.Add(this.propertyGrid1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 8, 8);
			this.tableLayoutPanel1.Controls.Add(this.buttonAdjust, 10, 8);
			this.tableLayoutPanel1.Controls.Add(this.buttonOK, 7, 8);
			this.tableLayoutPanel1.Controls.Add(this.buttonTeach, 7, 6);
			this.tableLayoutPanel1.Controls.Add(this.buttonNew, 8, 4);
			this.tableLayoutPanel1.Controls.Add(this.pictureBoxExplainingPicture, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.buttonSwitchPicture, 8, 6);
			this.tableLayoutPanel1.Controls.Add(this.buttonStressTest, 7, 3);
			this.tableLayoutPanel1.Controls.Add(this.buttonCalibrationScenario, 8, 3);
			this.tableLayoutPanel1.Controls.Add(this.buttonBacklash, 9, 3);
			this.tableLayoutPanel1.Controls.Add(this.buttonTestFileWrite, 9, 4);
			this.tableLayoutPanel1.Controls.Add(this.buttonSetUpMachine, 9, 6);
			this.tableLayoutPanel1.Controls.Add(this.buttonShowCamera, 9, 8);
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
			this.pictureBoxExplainingPicture.Image = global::GALDELIO.Machines.Pritalio.Properties.Resources.schraege_b;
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
			this.buttonSwitchPicture.Text = "Switch Picture";
			this.buttonSwitchPicture.UseVisualStyleBackColor = true;
			this.buttonSwitchPicture.Click += new EventHandler( this.buttonSwitchPicture_Click );
			// 
			// buttonStressTest
			// 
			this.buttonStressTest.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonStressTest.Location = new System.Drawing.Point(271, 248);
			this.buttonStressTest.Name = "buttonStressTest";
			this.buttonStressTest.Size = new System.Drawing.Size(64, 62);
			this.buttonStressTest.TabIndex = 9;
			this.buttonStressTest.Text = "Stress Test";
			this.buttonStressTest.UseVisualStyleBackColor = true;
			this.buttonStressTest.Click += new EventHandler( this.buttonStartup_Click );
			// 
			// buttonCalibrationScenario
			// 
			this.buttonCalibrationScenario.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonCalibrationScenario.Location = new System.Drawing.Point(341, 248);
			this.buttonCalibrationScenario.Name = "buttonCalibrationScenario";
			this.buttonCalibrationScenario.Size = new System.Drawing.Size(64, 62);
			this.buttonCalibrationScenario.TabIndex = 10;
			this.buttonCalibrationScenario.Text = "Calib Scenario";
			this.buttonCalibrationScenario.UseVisualStyleBackColor = true;
			this.buttonCalibrationScenario.Click += new EventHandler( this.buttonCalibrationScenario_Click );
			// 
			// buttonBacklash
			// 
			this.buttonBacklash.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonBacklash.Location = new System.Drawing.Point(411, 248);
			this.buttonBacklash.Name = "buttonBacklash";
			this.buttonBacklash.Size = new System.Drawing.Size(64, 62);
			this.buttonBacklash.TabIndex = 11;
			this.buttonBacklash.Text = "Backlash";
			this.buttonBacklash.UseVisualStyleBackColor = true;
			this.buttonBacklash.Click += new EventHandler( this.buttonBacklash_Click );
			// 
			// buttonSetUpMachine
			// 
			this.buttonSetUpMachine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonSetUpMachine.Location = new System.Drawing.Point(411, 369);
			this.buttonSetUpMachine.Name = "buttonSetUpMachine";
			this.buttonSetUpMachine.Size = new System.Drawing.Size(64, 37);
			this.buttonSetUpMachine.TabIndex = 13;
			this.buttonSetUpMachine.Text = "Set Up Machine";
			this.buttonSetUpMachine.UseVisualStyleBackColor = true;
			this.buttonSetUpMachine.Click += new EventHandler( this.buttonSetUpMachine_Click );
			// 
			// buttonShowCamera
			// 
			this.buttonShowCamera.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonShowCamera.Location = new System.Drawing.Point(411, 422);
			this.buttonShowCamera.Name = "buttonShowCamera";
			this.buttonShowCamera.Size = new System.Drawing.Size(64, 37);
			this.buttonShowCamera.TabIndex = 14;
			this.buttonShowCamera.Text = "Show Camera Image";
			this.buttonShowCamera.UseVisualStyleBackColor = true;
			this.buttonShowCamera.Click += new EventHandler( this.buttonShowCamera_Click );
			// 
			// buttonTestFileWrite
			// 
			this.buttonTestFileWrite.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonTestFileWrite.Location = new System.Drawing.Point(411, 316);
			this.buttonTestFileWrite.Name = "buttonTestFileWrite";
			this.buttonTestFileWrite.Size = new System.Drawing.Size(64, 37);
			this.buttonTestFileWrite.TabIndex = 12;
			this.buttonTestFileWrite.Text = "Test File Write";
			this.buttonTestFileWrite.UseVisualStyleBackColor = true;
			this.buttonTestFileWrite.Visible = false;
			this.buttonTestFileWrite.Click += new EventHandler(this.buttonTestFileWrite_Click);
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
			this.Text = "Milling Width Adjust Parameters";
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxExplainingPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Methoden

		#region Parameter
		public MillingDepthComponent Component
		{
			get { return this.m_Component; }
			// Assigning null only clears the field; the grid keeps showing the previously selected
			// object.
			set { this.m_Component = value;
			if ( value != null )
				{
					this.showComponent();
				}
			}
		}
	
		public ToolController Controller
		{
			get { return this.m_Controller; }
			set { this.m_Controller = value; }
		}
		#endregion Parameter

		#region Parameterlose Konstruktoren
		/// <summary>
		/// theController must not be null, because its ActiveToolAdjustedHeightChanged event is
		/// subscribed right away.
		/// </summary>
		public MillingDepthAdjustForm( ToolController theController )
		{
			this.InitializeComponent();
			this.m_Controller = theController;
			this.m_Component = null;
			this.isCurrentlyShowingTeaching = false;
		
			this.m_EventHandler = new EventHandler ( this.Component_PropertyChanged );
			m_Controller.ActiveToolAdjustedHeightChanged += m_EventHandler;
			this.m_CurrentPicture = 1;

			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler( this.propertyGrid_PropertyValueChanged );
		}
		#endregion Parameterlose Konstruktoren

		private void propertyGrid_PropertyValueChanged( object s, System.Windows.Forms.PropertyValueChangedEventArgs e )
		{
			if ( m_Component != null )
			{
				// The handler is detached while showComponent writes to the component, so any
				// PropertyChanged raised by those assignments does not re-enter it. Removing and
				// then re-adding also means at most one subscription stays on the component,
				// however often this runs.
				m_Component.PropertyChanged -= m_EventHandler;
				showComponent();
				m_Component.PropertyChanged += m_EventHandler;
			}
		}
		#region Parametrisierte Konstruktoren
		public MillingDepthAdjustForm( ToolController theController, MillingDepthComponent theComponent )
		{
			this.InitializeComponent();
			this.m_Controller = theController;
			this.m_EventHandler = new EventHandler ( this.Component_PropertyChanged );
			// The controller subscription is made before the component is assigned, so height
			// changes are tracked even when theComponent is null.
			m_Controller.ActiveToolAdjustedHeightChanged += m_EventHandler;
			this.m_Component = theComponent;
			if ( m_Component != null )
			{
				this.showComponent();
			}
			this.isCurrentlyShowingTeaching = false;
			this.m_CurrentPicture = 1;

			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler( this.propertyGrid_PropertyValueChanged );
		}
		#endregion Parametrisierte Konstruktoren

		private void Component_PropertyChanged ( Object sender, EventArgs e)
		{
			if ( m_Component != null)
			{
				// This is the same detach, refresh and reattach step as in
				// propertyGrid_PropertyValueChanged, reached from either the controller event or
				// the component event.
				m_Component.PropertyChanged -= m_EventHandler;
				this.showComponent();
				m_Component.PropertyChanged += m_EventHandler;
			}
		}

		private void showComponent()
		{
			if ( m_Component != null)
			{
				// Any exception from the controller reads is swallowed. If one occurs, the
				// component may be left partly updated and the grid keeps its previous selection.
				try
				{
					// show the last used value, not the last calculated value from the last adjustment
					m_Component.HeightAdjustmentForCurrentlyLoadedTool_mm = m_Controller.ActiveToolAdjustedHeight;
					// here we only wanted to display it, not to modify any settings
					m_Component.LastUsedDistanceForAdjusting_mm = m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm;

					double currentChangeHeight_mm;
					// Only the out value is used; the call's return value is ignored.
					m_Controller.ToolExchange.getCurrentChangeHeightLayDown_mm( out currentChangeHeight_mm );
					m_Component.LayDownDepthForCurrentlyLoadedTool_mm = currentChangeHeight_mm;
					// Runs after the three assignments above, so it works from the values just
					// copied.
					m_Component.computeMinMaxValues();

					if ( propertyGrid1 != null )
					{
						// Setting SelectedObject makes the grid re-read every property, which
						// shows the refreshed values.
						propertyGrid1.SelectedObject = m_Component;
					}
				}
				catch ( Exception )
				{

				}
			}
		}


		private void buttonOK_Click( Object theSender, EventArgs theEventArgs )
		{
			// ControlBox is false, so OK and Cancel are the only close buttons on the form itself;
			// both set DialogResult before closing and disposing.
			DialogResult = DialogResult.OK;
			this.Close();
			this.Dispose();
		}

		private void buttonCancel_Click( Object theSender, EventArgs theEventArgs )
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
			this.Dispose();
		}

		private void buttonNew_Click( Object theSender, EventArgs theEventArgs )
		{
			// The new component is filled from the controller by showComponent; it is not attached
			// to PropertyChanged until the next refresh through a handler.
			this.m_Component = new MillingDepthComponent();
			this.showComponent();

		}

		private void buttonAdjust_Click( Object theSender, EventArgs theEventArgs )
		{
			// Only an S63 adjuster is supported; with any other adjuster the click does nothing.
			// The component is handed over before AdjustDepth so the adjuster works with these
			// settings.
			if (this.m_Controller.MillingDepthAdjuster is MillingDepthAdjusterS63)
			{
				(m_Controller.MillingDepthAdjuster as MillingDepthAdjusterS63).MillingDepthComponent = m_Component;
				m_Controller.MillingDepthAdjuster.AdjustDepth( m_Component.WantedHeight );
			}
		}

		private void buttonLoad_Click( Object theSender, EventArgs theEventArgs )
		{
			if (this.m_Controller.MillingDepthAdjuster is MillingDepthAdjusterS63)
			{
				// On SUCCESS the grid is refreshed from the controller; any other result shows a
				// service message, and nothing happens for a non-S63 adjuster.
				GALDELIO.Core.Client.IContracts.Enumerations.Result result = (m_Controller.MillingDepthAdjuster as MillingDepthAdjusterS63).LoadMillingDepthSettings( true );
				if ( result == GALDELIO.Core.Client.IContracts.Enumerations.Result.SUCCESS )
				{
					this.showComponent();
				}
				else
				{
					UIHelper.ShowServiceInfo( this, "Load failed." );
				}
			}
		}

		private void buttonTest_Click( Object theSender, EventArgs theEventArgs )
		{
			// Opens a modeless test form whose controller wraps the same ToolController.
			MillingDepthTestForm theForm = new MillingDepthTestForm();
			theForm.TestController = new MillingDepthTestController( m_Controller );
			theForm.Show();
		}


		/// <summary>
		/// True from the moment a teaching form is shown until its FormClosing runs, so that only
		/// one teaching form is open at a time.
		/// </summary>
		bool isCurrentlyShowingTeaching;
		internal bool IsCurrentlyShowingTeaching
		{
			get { return this.isCurrentlyShowingTeaching; }
			set { this.isCurrentlyShowingTeaching = value; }
		}

		private void buttonTeach_Click( Object theSender, EventArgs theEventArgs )
		{
			// OK and Cancel stay disabled until TeachingForm_FormClosing enables them again, so
			// this form cannot close while teaching is open.
			this.buttonOK.Enabled = false;
			this.buttonCancel.Enabled = false;
			if ( !isCurrentlyShowingTeaching )
			{
				MillingDepthAdjusterTeachingForm theTeachingForm = new MillingDepthAdjusterTeachingForm( m_Controller, m_Component );
				theTeachingForm.FormClosing += new FormClosingEventHandler( TeachingForm_FormClosing );
				this.isCurrentlyShowingTeaching = true;
				theTeachingForm.Show();
				theTeachingForm.Activate();
			}
		}

		private void TeachingForm_FormClosing( Object theSender, FormClosingEventArgs theEventArgs )
		{
			// The flag is reset and the buttons are re-enabled before the refresh and the
			// dialog-closed event, so this form is usable again when listeners react.
			isCurrentlyShowingTeaching = false;
			this.buttonOK.Enabled = true;
			this.buttonCancel.Enabled = true;
			showComponent();
			m_Controller.Pritalio.EventsAndMessages.fireDialogClosed( GALDELIO.Core.IContracts.Events.Dialogs.MillingDepthAdjusterTeaching, true );
		}



		private void buttonSwitchPicture_Click( object sender, EventArgs e )
		{
			// The switch toggles between the two pictures; any value other than 1 falls back to
			// schraege_b and resets the state to 1.
			switch ( m_CurrentPicture )
			{
				case 1:
					{
						pictureBoxExplainingPicture.Image = GALDELIO.Machines.Pritalio.Properties.Resources.Adjuster_Head_Top;
						m_CurrentPicture = 2;
						break;
					}
				default:
					{
						pictureBoxExplainingPicture.Image = GALDELIO.Machines.Pritalio.Properties.Resources.schraege_b;
						m_CurrentPicture = 1;
						break;
					}

			}
		}

		private void buttonStartup_Click( object sender, EventArgs e )
		{
			// The "Stress Test" button is wired to this handler.
			m_Controller.ShowStressTestDialog();
		}

		private void buttonCalibrationScenario_Click( object sender, EventArgs e )
		{
			// Shown with this form passed to Show and without waiting, so this form stays usable
			// while the dialog is open.
			PointMeasurementScenarioController theDialog = new PointMeasurementScenarioController ( m_Controller.Pritalio );
			theDialog.Show( this );

		}

		private void buttonBacklash_Click( object sender, EventArgs e )
		{
			BacklashTestController theDialog = new BacklashTestController( m_Controller.Pritalio );
			theDialog.Show( this );
		}

		private void buttonTestFileWrite_Click( object sender, EventArgs e )
		{
			m_Controller.Pritalio.FlashMemory.WriteSettingsToMachineMemory();
		}

		private void buttonSetUpMachine_Click( object sender, EventArgs e )
		{				
			// If the call comes from a thread other than the form's own, Invoke runs
			// showMachineSetUpController on the UI thread and waits for it to finish.
			if ( this.InvokeRequired )
			{
				ThreadSafeAccess.ParameterlessVoidFunctionDelegate theDelegate = this.showMachineSetUpController;
				this.Invoke( theDelegate );
			}
			else
			{
				this.showMachineSetUpController();
			}
		}

		private void showMachineSetUpController()
		{
			this.m_Controller.Pritalio.MachineSetUpController.Show( this, this, true );
		}

		private void buttonShowCamera_Click( object sender, EventArgs e )
		{
			this.m_Controller.Pritalio.Camera.ShowCameraDialog( this, true );
		}
	}
}
