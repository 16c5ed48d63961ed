using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.Machines.UI
{
	/// <summary>
	/// The user interface for the laser correction grid adjustment.
	/// </summary>
	public class FormTeachLaserOffsetGrid : Form
	{
		#region public memebers
		/// <summary>
		///  Operation what will be called by Form.
		/// </summary>
		public enum Operations
		{
			/// <summary>
			/// The operation what will be called by Form to deactivate laser correction grid.
			/// </summary>
			DeactivateAdjustment,
			
			/// <summary>
			/// The operation what will be called by Form to drill the points for laser grid.
			/// </summary>
			Drill,
			
			/// <summary>
			/// The operation what will be called by Form to draw the circles for laser grid.
			/// </summary>
			Circles,
					
			/// <summary>
			/// The operation what will be called by Form to generate the laser corr file.
			/// </summary>
			CreateAdjustmentFile,
			
			/// <summary>
			/// The operation what will be called by Form to activate laser grid.
			/// </summary>
			ActivateAdjustment,
			
			/// <summary>
			/// The operation what will be called by Form to close laser grid.
			/// </summary>
			Close
		}

		#region public member functions
		
		/// <summary>
		/// Get the flag whether form is closing.
		/// </summary>
		public bool IsClosing
		{
			// Becomes true once FormClosing has run; the constructor starts it at false.
			get { return m_IsClosing; }
			set { m_IsClosing = value; }
		}

		#endregion
	
		#endregion
		
		#region public event
		/// <summary>
		/// The operation what will be called by Form.
		/// </summary>
		public event EventHandler<IdEventArgs> CallOperationClicked;
		#endregion

		#region private memebers
		
		/// <summary>
		/// Called when a event of Operation occures.
		/// </summary>
		/// <param name="theOperation">The requested operation.</param>
		void fireCallOperationClicked(Operations theOperation)
		{
			// The null check skips raising the event when no handler is attached, so a click does
			// nothing until the owner subscribes; the operation is sent as its enum integer, so
			// reordering the Operations members changes the ids the owner receives.
			if (null != CallOperationClicked)
				CallOperationClicked(this, new IdEventArgs((int)theOperation));
		}

		#endregion
		
		#region private events handler
		/// <summary>
		/// My draw holes button click.
		/// </summary>
		/// <param name="sender">The UI component sender.</param>
		/// <param name="e">Event Arguments for EventHandler.</param>
		void myDrillHolesButton_Click(object sender, EventArgs e)
		{
				fireCallOperationClicked(Operations.Drill);
		} 

		/// <summary>
		/// My create laser circles button_ click.
		/// </summary>
		/// <param name="sender">The UI component sender.</param>
		/// <param name="e">Event Arguments for EventHandler.</param>
		void myCreateLaserCirclesButton_Click(object sender, EventArgs e)
		{
			  fireCallOperationClicked (Operations.Circles);
		}

		/// <summary>
		/// My generate adjustment file button_ click.
		/// </summary>
		/// <param name="sender">The UI component sender.</param>
		/// <param name="e">Event Arguments for EventHandler.</param>
		void myGenerateCorrectionFileButton_Click(object sender, EventArgs e) 
		{
		  	// The Drill, Circles, file generation and activation steps are offered as separate
		  	// buttons; the form itself enforces no order between them.
		  	fireCallOperationClicked(Operations.CreateAdjustmentFile);
		}

		#endregion
		
		#region internal memeber functions
		
		internal void UpdateView( bool theIsAdjustmentActive )
		{
			// The owner may call this from a worker thread, so the button states are changed on
			// the UI thread through InvokeIfRequired.
			this.InvokeIfRequired(() =>
			           	{
			           		// Exactly one of the two toggle buttons is enabled at a time:
			           		// deactivate only while the adjustment is active, activate only while
			           		// it is inactive.
			           		this.myDeactivateCorrectionButton.Enabled = theIsAdjustmentActive;
			           		this.myActivateGridButton.Enabled = !theIsAdjustmentActive;
			           	});
		}
		#endregion
	
		#region private events handler
		/// <summary>
		/// My deactivate correction button_ click.
		/// </summary>
		/// <param name="sender">The UI component sender.</param>
		/// <param name="e">Event Arguments for EventHandler.</param>
		void myDeactivateCorrectionButton_Click(object sender, EventArgs e)
		{
		   	fireCallOperationClicked (Operations.DeactivateAdjustment);
		}
		
		/// <summary>
		/// My activate grid button_ click.
		/// </summary>
		/// <param name="sender">The UI component sender.</param>
		/// <param name="e">Event Arguments for EventHandler.</param>
		void myActivateGridButton_Click(object sender, EventArgs e)
		{
		   	fireCallOperationClicked (Operations.ActivateAdjustment);
		}
		
		/// <summary>
		/// My close laser grid button_ click.
		/// </summary>
		/// <param name="sender">The UI component sender.</param>
		/// <param name="e">Event Arguments for EventHandler.</param>
		void myCloseLaserGridButton_Click(object sender, EventArgs e)
		{
			  // Close is only reported to the owner; this handler does not close the form itself,
			  // so the owner decides when the dialog goes away.
			  fireCallOperationClicked (Operations.Close);
		}
		
		/// <summary>
		/// Handles FormClosing event.
		/// </summary>
		/// <param name="sender">The UI component sender.</param>
		/// <param name="e">Event Arguments for FormClosingEventArgs.</param>
		void CalibrationAdjustmentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Set for every close request, including the window's own close box, so the owner can
			// tell through IsClosing that the form is on its way out.
			m_IsClosing = true;
		}		
		#endregion

		#region overrides
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"><see langword="true"/> if managed resources should be disposed; 
		/// otherwise, <see langword="false"/>.</param>
		protected override void Dispose(bool disposing)
		{
			// The components container is only disposed when called from Dispose() and not from
			// the finalizer, and only if the designer created it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
   
	    #region private member functions
		
		/// <summary>
		/// Initializes all components of this instance.
		/// </summary>
		void InitializeComponent()
		{
			this.myDrillHolesButton = new System.Windows.Forms.Button();
			this.myCreateLaserCirclesButton = new System.Windows.Forms.Button();
			this.myGenerateCorrectionFileButton = new System.Windows.Forms.Button();
			this.myActivateGridButton = new System.Windows.Forms.Button();
			this.myDeactivateCorrectionButton = new System.Windows.Forms.Button();
			this.myCloseLaserGridButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// myDeactivateCorrectionButton
			// 
			this.myDeactivateCorrectionButton.Location = new System.Drawing.Point(12, 31);
			this.myDeactivateCorrectionButton.Name = "myDeactivateCorrectionButton";
			this.myDeactivateCorrectionButton.Size = new System.Drawing.Size(225, 40);
			this.myDeactivateCorrectionButton.TabIndex = 4;
			this.myDeactivateCorrectionButton.Text = "Deactivate Adjustment";
			this.myDeactivateCorrectionButton.UseVisualStyleBackColor = true;
			this.myDeactivateCorrectionButton.Click += new System.EventHandler(this.myDeactivateCorrectionButton_Click);
			// 
			// myCloseLaserGridButton
			// 
			this.myCloseLaserGridButton.Location = new System.Drawing.Point(170, 300);
			this.myCloseLaserGridButton.Name = "myCloseLaserGridButton";
			this.myCloseLaserGridButton.Size = new System.Drawing.Size(66, 27);
			this.myCloseLaserGridButton.TabIndex = 5;
			this.myCloseLaserGridButton.Text = "Close";
			this.myCloseLaserGridButton.UseVisualStyleBackColor = true;
			this.myCloseLaserGridButton.Click += new System.EventHandler(this.myCloseLaserGridButton_Click);
			// 
			// myDrillHolesButton
			// 
			this.myDrillHolesButton.Location = new System.Drawing.Point(12, 77);
			this.myDrillHolesButton.Name = "myDrillHolesButton";
			this.myDrillHolesButton.Size = new System.Drawing.Size(225, 40);
			this.myDrillHolesButton.TabIndex = 1;
			this.myDrillHolesButton.Text = "Drill Holes";
			this.myDrillHolesButton.UseVisualStyleBackColor = true;
			this.myDrillHolesButton.Click += new System.EventHandler(this.myDrillHolesButton_Click);
			// 
			// myCreateLaserCirclesButton
			// 
			this.myCreateLaserCirclesButton.Location = new System.Drawing.Point(12, 123);
			this.myCreateLaserCirclesButton.Name = "myCreateLaserCirclesButton";
			this.myCreateLaserCirclesButton.Size = new System.Drawing.Size(225, 40);
			this.myCreateLaserCirclesButton.TabIndex = 2;
			this.myCreateLaserCirclesButton.Text = "Create Laser Circles";
			this.myCreateLaserCirclesButton.UseVisualStyleBackColor = true;
			this.myCreateLaserCirclesButton.Click += new System.EventHandler(this.myCreateLaserCirclesButton_Click);
			// 
			// myGenerateCorrectionFileButton
			// 
			this.myGenerateCorrectionFileButton.Location = new System.Drawing.Point(12, 169);
			this.myGenerateCorrectionFileButton.Name = "myGenerateCorrectionFileButton";
			this.myGenerateCorrectionFileButton.Size = new System.Drawing.Size(225, 40);
			this.myGenerateCorrectionFileButton.TabIndex = 3;
			this.myGenerateCorrectionFileButton.Text = "Generate Laser Adjustment File";
			this.myGenerateCorrectionFileButton.UseVisualStyleBackColor = true;
			this.myGenerateCorrectionFileButton.Click += new System.EventHandler(this.myGenerateCorrectionFileButton_Click);
			// 
			// myActivateGridButton
			// 
			this.myActivateGridButton.Location = new System.Drawing.Point(12, 215);
			this.myActivateGridButton.Name = "myActivateGridButton";
			this.myActivateGridButton.Size = new System.Drawing.Size(225, 40);
			this.myActivateGridButton.TabIndex = 0;
			this.myActivateGridButton.Text = "Activate Adjustment";
			this.myActivateGridButton.UseVisualStyleBackColor = true;
			this.myActivateGridButton.Click += new System.EventHandler(this.myActivateGridButton_Click);
			// 
			// FormTeachLaserOffsetGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(252, 339);
			this.Controls.Add(this.myCloseLaserGridButton);
			this.Controls.Add(this.myDeactivateCorrectionButton);
			this.Controls.Add (this.myGenerateCorrectionFileButton);
			this.Controls.Add(this.myCreateLaserCirclesButton);
			this.Controls.Add(this.myDrillHolesButton);
			this.Controls.Add (this.myActivateGridButton);
			this.Name = "FormTeachLaserOffsetGrid";
			this.Text = "Laser Correction";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalibrationAdjustmentForm_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FormTeachLaserOffsetGrid"/> class.
		/// </summary>
		public FormTeachLaserOffsetGrid()
		{
			// The buttons are created and wired before m_IsClosing is set; no click can arrive
			// before construction finishes.
			InitializeComponent();
			m_IsClosing = false;
		}

		#endregion

		#region Fields

		private bool m_IsClosing;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button myActivateGridButton;
		private System.Windows.Forms.Button myDrillHolesButton;
		private System.Windows.Forms.Button myCreateLaserCirclesButton;
		private System.Windows.Forms.Button myGenerateCorrectionFileButton;
		private System.Windows.Forms.Button myDeactivateCorrectionButton;
		private System.Windows.Forms.Button myCloseLaserGridButton;

		#endregion
	}
}
