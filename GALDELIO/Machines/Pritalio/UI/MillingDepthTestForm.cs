/*
 * A form for milling depth tests with two property grids. One grid edits the TestConfig of an
 * assigned MillingDepthTestController, and the other edits a RegularPatternParameters instance
 * that the form owns. Create builds a regular pattern into that TestConfig from the current
 * parameters. Execute, Load, Save and Stop forward to the controller. These handlers use
 * m_TestController directly, so TestController must be set before any of those buttons is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.ToolControlling;
namespace GALDELIO.Machines.Pritalio.UI
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MillingDepthTestForm : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Button buttonExecute;
		private System.Windows.Forms.Button buttonCreate;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.PropertyGrid propertyGridPattern;
		private System.Windows.Forms.Button buttonLoad;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonStop;
		private System.Windows.Forms.GroupBox groupBoxCreation;
		private System.Windows.Forms.Label labelConfiguration;
		/// <summary>
		/// Set only through TestController; it supplies the configuration shown in propertyGrid1.
		/// </summary>
		private MillingDepthTestController m_TestController = null;
		/// <summary>
		/// Created once in the constructor and kept for the form's lifetime, so edits persist
		/// between Create clicks.
		/// </summary>
		private RegularPatternParameters m_PatternParameters = null;
	
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.buttonExecute = new System.Windows.Forms.Button();
			this.buttonCreate = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.propertyGridPattern = new System.Windows.Forms.PropertyGrid();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonStop = new System.Windows.Forms.Button();
			this.groupBoxCreation = new System.Windows.Forms.GroupBox();
			this.labelConfiguration = new System.Windows.Forms.Label();
			this.groupBoxCreation.SuspendLayout();
			this.SuspendLayout();
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Location = new System.Drawing.Point(22, 24);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(178, 326);
			this.propertyGrid1.TabIndex = 0;
			// 
			// buttonExecute
			// 
			this.buttonExecute.Location = new System.Drawing.Point(22, 356);
			this.buttonExecute.Name = "buttonExecute";
			this.buttonExecute.Size = new System.Drawing.Size(178, 37);
			this.buttonExecute.TabIndex = 2;
			this.buttonExecute.Text = "Execute";
			this.buttonExecute.UseVisualStyleBackColor = true;
			this.buttonExecute.Click += new System.EventHandler(this.buttonExecute_Click);
			// 
			// buttonCreate
			// 
			this.buttonCreate.Location = new System.Drawing.Point(110, 263);
			this.buttonCreate.Name = "buttonCreate";
			this.buttonCreate.Size = new System.Drawing.Size(102, 38);
			this.buttonCreate.TabIndex = 4;
			this.buttonCreate.Text = "Create";
			this.buttonCreate.UseVisualStyleBackColor = true;
			this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(543, 420);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(103, 30);
			this.buttonClose.TabIndex = 5;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// propertyGridPattern
			// 
			this.propertyGridPattern.HelpVisible = false;
			this.propertyGridPattern.Location = new System.Drawing.Point(21, 43);
			this.propertyGridPattern.Name = "propertyGridPattern";
			this.propertyGridPattern.Size = new System.Drawing.Size(280, 199);
			this.propertyGridPattern.TabIndex = 6;
			this.propertyGridPattern.ToolbarVisible = false;
			this.propertyGridPattern.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridPattern_PropertyValueChanged);
			// 
			// buttonLoad
			// 
			this.buttonLoad.Location = new System.Drawing.Point(210, 169);
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.Size = new System.Drawing.Size(99, 28);
			this.buttonLoad.TabIndex = 7;
			this.buttonLoad.Text = "Load";
			this.buttonLoad.UseVisualStyleBackColor = true;
			this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(210, 215);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(99, 28);
			this.buttonSave.TabIndex = 8;
			this.buttonSave.Text = "Save";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonStop
			// 
			this.buttonStop.Location = new System.Drawing.Point(22, 411);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(178, 29);
			this.buttonStop.TabIndex = 9;
			this.buttonStop.Text = "Stop";
			this.buttonStop.UseVisualStyleBackColor = true;
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// 
			// groupBoxCreation
			// 
			this.groupBoxCreation.Controls.Add(this.propertyGridPattern);
			this.groupBoxCreation.Controls.Add(this.buttonCreate);
			this.groupBoxCreation.Location = new System.Drawing.Point(333, 24);
			this.groupBoxCreation.Name = "groupBoxCreation";
			this.groupBoxCreation.Size = new System.Drawing.Size(324, 338);
			this.groupBoxCreation.TabIndex = 10;
			this.groupBoxCreation.TabStop = false;
			this.groupBoxCreation.Text = "Test Pattern Creation";
			// 
			// labelConfiguration
			// 
			this.labelConfiguration.AutoSize = true;
			this.labelConfiguration.Location = new System.Drawing.Point(22, 8);
			this.labelConfiguration.Name = "labelConfiguration";
			this.labelConfiguration.Size = new System.Drawing.Size(130, 13);
			this.labelConfiguration.TabIndex = 11;
			this.labelConfiguration.Text = "Test Pattern Configuration";
			// 
			// MillingDepthTestForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(665, 468);
			this.Controls.Add(this.labelConfiguration);
			this.Controls.Add(this.groupBoxCreation);
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonLoad);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonExecute);
			this.Controls.Add(this.propertyGrid1);
			this.Name = "MillingDepthTestForm";
			this.Text = "MillingDepthTestForm";
			this.groupBoxCreation.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		public MillingDepthTestController TestController
		{
			get 
			{
				return m_TestController;
			}
			set 
			{ 
				m_TestController = value;
				// Assigning null clears the configuration grid rather than leaving a stale object
				// from a previous controller.
				if(value != null)
				{
					this.propertyGrid1.SelectedObject = this.m_TestController.TestConfig;				
				}
				else
				{
					this.propertyGrid1.SelectedObject = null;
				}
				
			}
		}
		
		public MillingDepthTestForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			if(this.m_TestController != null)
			{
				this.propertyGrid1.SelectedObject = this.m_TestController.TestConfig;				
			}
			
			// A fresh parameter object lets Create work with default values before the user edits
			// anything.
			this.m_PatternParameters = new RegularPatternParameters();
			this.propertyGridPattern.SelectedObject = m_PatternParameters;
					
		}

		private void buttonClose_Click(object theSender, System.EventArgs theEventArgs)
		{
			this.Close();
		}

		private void buttonCreate_Click(object theSender, System.EventArgs theEventArgs)
		{
			this.m_TestController.TestConfig.CreateRegularPattern(m_PatternParameters);
		}



		private void propertyGridPattern_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs theEventArgs)
		{
			// Reassigning the same object makes the grid re-read every property. This way, values
			// that change as a side effect of the edited one are shown.
			this.propertyGridPattern.SelectedObject = this.propertyGridPattern.SelectedObject;
		}

		private void buttonExecute_Click(object theSender, System.EventArgs theEventArgs)
		{			
			this.m_TestController.ExecuteTests();
		}

		private void buttonLoad_Click(object theSender, System.EventArgs theEventArgs)
		{
			this.m_TestController.LoadConfig();
			// Rebinding makes the grid show whatever TestConfig the controller holds after
			// loading.
			if(m_TestController != null)
			{
				this.propertyGrid1.SelectedObject = this.m_TestController.TestConfig;				
			}		
		}

		private void buttonSave_Click(object theSender, System.EventArgs theEventArgs)
		{
			this.m_TestController.SaveConfig();
		}

		private void buttonStop_Click(object theSender, System.EventArgs theEventArgs)
		{
			// Stop only sets the TestAborted flag and returns at once. The controller is the one
			// that must notice the flag and end the running tests.
			this.m_TestController.TestAborted = true;
		}
	}
}
