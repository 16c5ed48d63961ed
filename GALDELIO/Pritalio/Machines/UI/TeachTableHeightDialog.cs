/*
 * A Windows Forms dialog for teaching a machine's table height. The operator enters a Z height and
 * a vacuum table thickness, then presses buttons that only raise events: the dialog moves nothing
 * and computes nothing itself. Owners subscribe to those events and read the entered numbers back
 * through properties that convert between double and the controls' decimal values. Owners also set
 * the Z range, the enabled state of the vacuum controls, the explanation text and the mode from
 * outside.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.Machines.UI
{
	/// <summary>
	/// Summary description for TeachTableHeightDialog.
	/// </summary>
	public class TeachTableHeightDialog : FormBase
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonSetValue;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private System.Windows.Forms.Button buttonSetCurrentZPosition;
		private System.Windows.Forms.NumericUpDown numericUpDownZValue;
		private System.Windows.Forms.TextBox textBoxExplanation;
		private System.Windows.Forms.Button buttonMoveToHeight;
		private System.Windows.Forms.Label labelVacuum;
		private System.Windows.Forms.NumericUpDown numericUpDownVacuum;
		private System.Windows.Forms.Button buttonSetVacuumTableHeight;
		private System.Windows.Forms.Label label1;

		public TeachTableHeightDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose call, not when a
			// finalizer runs.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds a three-column table whose rows are: 0 for the explanation (the 100% row, so it
		/// takes all spare height), 1 for the Z input and move button, 2 for the two set buttons, 4
		/// for a note spanning all columns, and 5 for the vacuum controls. Rows 3 and 6 are empty
		/// 45 and 5 pixel spacers. In the decimal bit arrays, {1,0,0,65536} has scale 1, giving a
		/// step of 0.1. In {2,0,0,-2147483648} the sign bit is set, so the vacuum minimum is -2.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeachTableHeightDialog));
			this.buttonSetValue = new System.Windows.Forms.Button();
			this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.buttonSetCurrentZPosition = new System.Windows.Forms.Button();
			this.numericUpDownZValue = new System.Windows.Forms.NumericUpDown();
			this.textBoxExplanation = new System.Windows.Forms.TextBox();
			this.buttonMoveToHeight = new System.Windows.Forms.Button();
			this.labelVacuum = new System.Windows.Forms.Label();
			this.numericUpDownVacuum = new System.Windows.Forms.NumericUpDown();
			this.buttonSetVacuumTableHeight = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownZValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownVacuum)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonSetValue
			// 
			this.buttonSetValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonSetValue.Location = new System.Drawing.Point(3, 200);
			this.buttonSetValue.Name = "buttonSetValue";
			this.buttonSetValue.Size = new System.Drawing.Size(196, 54);
			this.buttonSetValue.TabIndex = 0;
			this.buttonSetValue.Text = "Set table height from value";
			this.buttonSetValue.UseVisualStyleBackColor = true;
			this.buttonSetValue.Click += new System.EventHandler(this.buttonSetValue_Click);
			// 
			// tableLayoutPanelMain
			// 
			this.tableLayoutPanelMain.ColumnCount = 3;
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
			this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
			this.tableLayoutPanelMain.Controls.Add(this.buttonSetValue, 0, 2);
			this.tableLayoutPanelMain.Controls.Add(this.buttonSetCurrentZPosition, 2, 2);
			this.tableLayoutPanelMain.Controls.Add(this.numericUpDownZValue, 1, 1);
			this.tableLayoutPanelMain.Controls.Add(this.textBoxExplanation, 0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToHeight, 2, 1);
			this.tableLayoutPanelMain.Controls.Add(this.labelVacuum, 0, 5);
			this.tableLayoutPanelMain.Controls.Add(this.numericUpDownVacuum, 1, 5);
			this.tableLayoutPanelMain.Controls.Add(this.buttonSetVacuumTableHeight, 2, 5);
			this.tableLayoutPanelMain.Controls.Add(this.label1, 0, 4);
			this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 7;
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(608, 387);
			this.tableLayoutPanelMain.TabIndex = 1;
			// 
			// buttonSetCurrentZPosition
			// 
			this.buttonSetCurrentZPosition.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonSetCurrentZPosition.Location = new System.Drawing.Point(407, 200);
			this.buttonSetCurrentZPosition.Name = "buttonSetCurrentZPosition";
			this.buttonSetCurrentZPosition.Size = new System.Drawing.Size(198, 54);
			this.buttonSetCurrentZPosition.TabIndex = 1;
			this.buttonSetCurrentZPosition.Text = "Set current Z position as table height";
			this.buttonSetCurrentZPosition.UseVisualStyleBackColor = true;
			this.buttonSetCurrentZPosition.Click += new System.EventHandler(this.buttonSetCurrentZPosition_Click);
			// 
			// numericUpDownZValue
			// 
			this.numericUpDownZValue.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.numericUpDownZValue.DecimalPlaces = 3;
			this.numericUpDownZValue.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownZValue.Location = new System.Drawing.Point(205, 157);
			this.numericUpDownZValue.Name = "numericUpDownZValue";
			this.numericUpDownZValue.Size = new System.Drawing.Size(196, 20);
			this.numericUpDownZValue.TabIndex = 2;
			// 
			// textBoxExplanation
			// 
			this.tableLayoutPanelMain.SetColumnSpan(this.textBoxExplanation, 3);
			this.textBoxExplanation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxExplanation.Location = new System.Drawing.Point(3, 3);
			this.textBoxExplanation.Multiline = true;
			this.textBoxExplanation.Name = "textBoxExplanation";
			this.textBoxExplanation.ReadOnly = true;
			this.textBoxExplanation.Size = new System.Drawing.Size(602, 131);
			this.textBoxExplanation.TabIndex = 3;
			// 
			// buttonMoveToHeight
			// 
			this.buttonMoveToHeight.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.buttonMoveToHeight.Location = new System.Drawing.Point(407, 144);
			this.buttonMoveToHeight.Name = "buttonMoveToHeight";
			this.buttonMoveToHeight.Size = new System.Drawing.Size(198, 45);
			this.buttonMoveToHeight.TabIndex = 4;
			this.buttonMoveToHeight.Text = "Move to height";
			this.buttonMoveToHeight.UseVisualStyleBackColor = true;
			this.buttonMoveToHeight.Click += new System.EventHandler(this.buttonMoveToHeight_Click);
			// 
			// labelVacuum
			// 
			this.labelVacuum.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelVacuum.AutoSize = true;
			this.labelVacuum.Location = new System.Drawing.Point(19, 355);
			this.labelVacuum.Name = "labelVacuum";
			this.labelVacuum.Size = new System.Drawing.Size(180, 13);
			this.labelVacuum.TabIndex = 5;
			this.labelVacuum.Text = "Vacuum table thickness [mm]:";
			// 
			// numericUpDownVacuum
			// 
			this.numericUpDownVacuum.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.numericUpDownVacuum.DecimalPlaces = 3;
			this.numericUpDownVacuum.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownVacuum.Location = new System.Drawing.Point(205, 352);
			this.numericUpDownVacuum.Minimum = new decimal(new int[] {
			2,
			0,
			0,
			-2147483648});
			this.numericUpDownVacuum.Name = "numericUpDownVacuum";
			this.numericUpDownVacuum.Size = new System.Drawing.Size(196, 20);
			this.numericUpDownVacuum.TabIndex = 6;
			// 
			// buttonSetVacuumTableHeight
			// 
			this.buttonSetVacuumTableHeight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonSetVacuumTableHeight.Location = new System.Drawing.Point(407, 345);
			this.buttonSetVacuumTableHeight.Name = "buttonSetVacuumTableHeight";
			this.buttonSetVacuumTableHeight.Size = new System.Drawing.Size(198, 34);
			this.buttonSetVacuumTableHeight.TabIndex = 7;
			this.buttonSetVacuumTableHeight.Text = "Set vacuum table height";
			this.buttonSetVacuumTableHeight.UseVisualStyleBackColor = true;
			this.buttonSetVacuumTableHeight.Click += new System.EventHandler(this.buttonSetVacuumTableHeight_Click);
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.label1.AutoSize = true;
			this.tableLayoutPanelMain.SetColumnSpan(this.label1, 3);
			this.label1.Location = new System.Drawing.Point(10, 316);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(587, 26);
			this.label1.TabIndex = 8;
			this.label1.Text = resources.GetString("label1.Text");
			// 
			// TeachTableHeightDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(608, 387);
			this.Controls.Add(this.tableLayoutPanelMain);
			this.Name = "TeachTableHeightDialog";
			this.Text = "Teach Table Height";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TeachTableHeightDialog_FormClosing);
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownZValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownVacuum)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Converts between the control's decimal and double; values are passed through
		/// SetNumericValue rather than assigned directly.
		/// </summary>
		public double VacuumTableThickness_mm
		{
			// Setting the thickness throws OverflowException for NaN, infinity or a double outside
			// decimal range, because of the (decimal) cast.
			get { return (double)this.numericUpDownVacuum.Value; }
			set { this.numericUpDownVacuum.SetNumericValue((decimal)value); }
		}
		/// <summary>
		/// Write-only: false disables the vacuum label, field and button rather than hiding them.
		/// </summary>
		public bool ShowVacuumTableThickness_mm
		{
			set
			{
				this.buttonSetVacuumTableHeight.SetControlEnabled(value);
				this.labelVacuum.SetControlEnabled(value);
				this.numericUpDownVacuum.SetControlEnabled(value);
			}
		}

		/// <summary>
		/// The height the operator typed; handlers of the set-value and move events read it from
		/// here, since the events carry empty EventArgs.
		/// </summary>
		public double TableHeightInput_mm
		{
			get { return (double)this.numericUpDownZValue.Value; }
			set { this.numericUpDownZValue.SetNumericValue((decimal)value); }
		}

		/// <summary>
		/// Only the lower bound changes; the current maximum is passed back unchanged, so setting
		/// min above the present max hands an inverted pair to SetNumericMinMax.
		/// </summary>
		public double TableHeightRangeMin_mm
		{
			set
			{
				this.numericUpDownZValue.SetNumericMinMax((decimal)value, this.numericUpDownZValue.Maximum);
			}
		}
		/// <summary>
		/// Only the upper bound changes, keeping the current minimum.
		/// </summary>
		public double TableHeightRangeMax_mm
		{
			set
			{
				this.numericUpDownZValue.SetNumericMinMax(this.numericUpDownZValue.Minimum, (decimal)value);
			}
		}

		/// <summary>
		/// Raised by the set-from-value button; handlers read TableHeightInput_mm.
		/// </summary>
		public event EventHandler SetTableHeightFromCurrentValueCalled;

		private void fireSetTableHeightFromCurrentValueCalled()
		{
			// With no subscribers the delegate is null, and invoking it would throw, so a click
			// with nothing attached does nothing.
			if (SetTableHeightFromCurrentValueCalled != null)
				SetTableHeightFromCurrentValueCalled(this, new EventArgs());
		}
		/// <summary>
		/// Raised by the set-current-Z button with empty EventArgs. The dialog holds no Z position,
		/// so the handler must obtain it elsewhere.
		/// </summary>
		public event EventHandler SetCurrentZPosAsTableHeightCalled;

		private void fireSetCurrentZPosAsTableHeightCalled()
		{
			if (SetCurrentZPosAsTableHeightCalled != null)
				SetCurrentZPosAsTableHeightCalled(this, new EventArgs());
		}

		/// <summary>
		/// Raised by the move button; the target height is TableHeightInput_mm.
		/// </summary>
		public event EventHandler<EventArgs> MoveToSpecifiedHeight;

		private void fireMoveToSpecifiedHeight()
		{
			if (MoveToSpecifiedHeight != null)
				MoveToSpecifiedHeight(this, new EventArgs());
		}

		/// <summary>
		/// The explanation box is read-only, so this is the only way its text changes.
		/// </summary>
		public void SetText(string theText)
		{
			this.textBoxExplanation.SetControlText(theText);
		}

		private void buttonSetValue_Click(object sender, EventArgs e)
		{
			fireSetTableHeightFromCurrentValueCalled();
		}

		private void buttonSetCurrentZPosition_Click(object sender, EventArgs e)
		{
			fireSetCurrentZPosAsTableHeightCalled();
		}

		/// <summary>
		/// A user close is cancelled and the form only hidden, so one instance can be shown again
		/// and keeps its entered values; owners must dispose it explicitly, since a user close
		/// never does.
		/// </summary>
		private void TeachTableHeightDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closes for other reasons, such as the owner closing or the application exiting, go
			// through, so the form can still be torn down.
			if (e.CloseReason != CloseReason.UserClosing)
				return;
			e.Cancel = true;
			this.Hide();
		}

		private void buttonMoveToHeight_Click(object sender, EventArgs e)
		{
			this.fireMoveToSpecifiedHeight();
		}

		/// <summary>
		/// The set-from-value button is shown only in Advanced mode; every other mode hides it.
		/// </summary>
		public void SetMode(SetUpControllerMode theMode)
		{
			buttonSetValue.SetVisible(theMode == SetUpControllerMode.Advanced);
		}

		private void buttonSetVacuumTableHeight_Click(object sender, EventArgs e)
		{
			fireSetVacuumTableCalled();
		}

		/// <summary>
		/// Raised by the vacuum button. The thickness travels only through VacuumTableThickness_mm,
		/// since the args are empty.
		/// </summary>
		public event EventHandler<EventArgs> SetVacuumTableCalled;

		private void fireSetVacuumTableCalled()
		{
			if (this.SetVacuumTableCalled != null)
				SetVacuumTableCalled(this, new EventArgs());
		}
	}
}
