namespace GALDELIO.Pritalio.Machines.UI
{
	partial class CalibrationAdjustmentForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.buttonDrill = new System.Windows.Forms.Button();
			this.buttonMill = new System.Windows.Forms.Button();
			this.buttonMeasure = new System.Windows.Forms.Button();
			this.buttonDeactivateAdjustment = new System.Windows.Forms.Button();
			this.buttonActivate = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonDrill
			// 
			this.buttonDrill.Location = new System.Drawing.Point(75, 107);
			this.buttonDrill.Name = "buttonDrill";
			this.buttonDrill.Size = new System.Drawing.Size(194, 41);
			this.buttonDrill.TabIndex = 0;
			this.buttonDrill.Text = "DRILL";
			this.buttonDrill.UseVisualStyleBackColor = true;
			this.buttonDrill.Click += new System.EventHandler(this.buttonDrill_Click);
			// 
			// buttonMill
			// 
			this.buttonMill.Location = new System.Drawing.Point(75, 351);
			this.buttonMill.Name = "buttonMill";
			this.buttonMill.Size = new System.Drawing.Size(194, 43);
			this.buttonMill.TabIndex = 1;
			this.buttonMill.Text = "MILL";
			this.buttonMill.UseVisualStyleBackColor = true;
			this.buttonMill.Visible = false;
			this.buttonMill.Click += new System.EventHandler(this.buttonMill_Click);
			// 
			// buttonMeasure
			// 
			this.buttonMeasure.Location = new System.Drawing.Point(75, 186);
			this.buttonMeasure.Name = "buttonMeasure";
			this.buttonMeasure.Size = new System.Drawing.Size(194, 40);
			this.buttonMeasure.TabIndex = 2;
			this.buttonMeasure.Text = "MEASURE";
			this.buttonMeasure.UseVisualStyleBackColor = true;
			this.buttonMeasure.Click += new System.EventHandler(this.buttonMeasure_Click);
			// 
			// buttonDeactivateAdjustment
			// 
			this.buttonDeactivateAdjustment.Location = new System.Drawing.Point(75, 28);
			this.buttonDeactivateAdjustment.Name = "buttonDeactivateAdjustment";
			this.buttonDeactivateAdjustment.Size = new System.Drawing.Size(194, 41);
			this.buttonDeactivateAdjustment.TabIndex = 3;
			this.buttonDeactivateAdjustment.Text = "DEACTIVATE ADJUSTMENT";
			this.buttonDeactivateAdjustment.UseVisualStyleBackColor = true;
			this.buttonDeactivateAdjustment.Click += new System.EventHandler(this.buttonDeactivateAdjustment_Click);
			// 
			// buttonActivate
			// 
			this.buttonActivate.Location = new System.Drawing.Point(75, 269);
			this.buttonActivate.Name = "buttonActivate";
			this.buttonActivate.Size = new System.Drawing.Size(194, 38);
			this.buttonActivate.TabIndex = 4;
			this.buttonActivate.Text = "ACTIVATE ADJUSTMENT";
			this.buttonActivate.UseVisualStyleBackColor = true;
			this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(284, 363);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(96, 31);
			this.buttonClose.TabIndex = 5;
			this.buttonClose.Text = "CLOSE";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// CalibrationAdjustmentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(392, 419);
			this.ControlBox = false;
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonActivate);
			this.Controls.Add(this.buttonDeactivateAdjustment);
			this.Controls.Add(this.buttonMeasure);
			this.Controls.Add(this.buttonMill);
			this.Controls.Add(this.buttonDrill);
			this.Name = "CalibrationAdjustmentForm";
			this.Text = "Calibration Adjustment";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalibrationAdjustmentForm_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button buttonDrill;
		private System.Windows.Forms.Button buttonMill;
		private System.Windows.Forms.Button buttonMeasure;
		private System.Windows.Forms.Button buttonDeactivateAdjustment;
		private System.Windows.Forms.Button buttonActivate;
		private System.Windows.Forms.Button buttonClose;
	}
}
