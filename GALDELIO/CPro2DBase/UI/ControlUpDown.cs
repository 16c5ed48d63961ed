/*
 * A Windows Forms control that holds a step size and reports it as a signed increment: the up
 * button raises ZPositionChanged with +step, and the down button raises it with -step. Ctrl+Up and
 * Ctrl+Down in the text box raise the same events. The step lives in mySteps, and the text box
 * edits it. KeyPress filters the typed characters and lets '+' and '-' rescale the step, KeyUp
 * re-parses the text, and Leave reformats it with the FixedPoint format string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Maths;

using Region = System.Drawing.Region;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Stacks the up button, the step box and the down button vertically in a 51x117 area.
	/// </summary>
	public class ControlUpDown : UserControl
	{
		//--------------------------------------------------------------------------
		#region Private Variable

		private double mySteps = 1;
		/// <summary>
		/// A numeric format string for double.ToString. Empty means default formatting, which
		/// FixedPoint reports as -1.
		/// </summary>
		private string myFixedPoint;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox myStepsBox;
		private ControlPush myUpButton;
		private ControlPush myDownButton;

		#endregion

		//--------------------------------------------------------------------------
		#region Construction
		public ControlUpDown()
		{
			// 
			// Required for Windows Form Designer support
			// 
			myFixedPoint = "";
			// InitializeComponent creates myStepsBox, so it has to run before the text is set
			// below.
			InitializeComponent();

			myStepsBox.Text = mySteps.ToString();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Sets the size of one step. 
		/// </summary>
		[System.ComponentModel.Description("Sets the size of one step."),
		 System.ComponentModel.Category("User Interface")]
		public double Steps
		{
			get { return mySteps; }
			set
			{
				mySteps = value;
				// No range check is made here, and the text uses default formatting until the box
				// loses focus.
				myStepsBox.Text = mySteps.ToString();
			}
		}

		/// <summary>
		/// Enables/disables step input field
		/// </summary>
		[System.ComponentModel.Description("Enables/disables step input field"),
		 System.ComponentModel.Category("User Interface")]
		public bool StepEnable
		{
			get { return myStepsBox.Enabled; }
			set { myStepsBox.Enabled = value; }
		}

		/// <summary>
		/// Sets the fix point value. The default is -1 for floating point.
		/// </summary>
		[System.ComponentModel.Description("Sets the fix point value. The default is -1 for floating point."),
		 System.ComponentModel.Category("User Interface")]
		public int FixedPoint
		{
			get
			{
				if (myFixedPoint.Length == 0)
				{
					return -1;
				}
				// Counts the zeros after "###0." as the decimal count, so FixedPoint = 2 stores
				// "###0.00" and returns 2. This works only because the stored string is
				// always empty or exactly that prefix plus zero to four '0' digits.
				return myFixedPoint.Length - "###0.".Length;
			}
			set
			{
				if (value >= 0)
				{
					// The digit count is clamped to 0..4 and appended to the format text as that
					// many '0' placeholders, so a value of 7 is stored as "###0.0000".
					myFixedPoint = "###0." + new string('0', MathEx.LimitedValue(value, 0, 4));
				}
				else
				{
					myFixedPoint = "";
				}
			}
		}
		#endregion

		//--------------------------------------------------------------------------
		#region UI-Handler

		private void myUpButton_Click(object sender, EventArgs e)
		{
			if (ZPositionChanged != null)
			{
				// The sender passed on is the button, or the text box when reached from KeyDown.
				ZPositionChanged(sender, new DoubleEventArgs(mySteps));
			}
		}
		private void myDownButton_Click(object sender, EventArgs e)
		{
			if (ZPositionChanged != null)
			{
				ZPositionChanged(sender, new DoubleEventArgs(-mySteps));
			}
		}
		#endregion

		//--------------------------------------------------------------------------
		#region Control Events
		public event EventHandler<DoubleEventArgs> ZPositionChanged;
		#endregion

		//--------------------------------------------------------------------------
		#region Helper UI-Handling
		private void myStepsBox_KeyDown(object theSender, KeyEventArgs theArgs)
		{
			// increase/decrease count value by ctrl + key-arrow-up/down
			if (theArgs.KeyCode == Keys.Up && theArgs.Control)
			{
				myUpButton_Click(theSender, theArgs);
				// Marking the key handled keeps the text box from also moving the caret for the
				// arrow key.
				theArgs.Handled = true;
			}
			else if (theArgs.KeyCode == Keys.Down && theArgs.Control)
			{
				myDownButton_Click(theSender, theArgs);
				theArgs.Handled = true;
			}
		}
		private void myStepsBox_Leave(object sender, EventArgs e)
		{
			// For example, with FixedPoint 2 a step of 1.5 is shown as "1.50".
			myStepsBox.Text = mySteps.ToString(myFixedPoint);
		}
		private void mySteps_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Every character starts out rejected; only digits, a decimal separator and backspace
			// are let through.
			e.Handled = true;
			if ((e.KeyChar >= '0') && (e.KeyChar <= '9'))
			{
				e.Handled = false;
			}
			else if ((e.KeyChar == '.') || (e.KeyChar == ','))
			{
				e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
				e.Handled = false;
			}
			else if (e.KeyChar == (char)8)
			{
				e.Handled = false;
			}
			else if ((e.KeyChar == '+') || (e.KeyChar == '-'))
			{
				// The '+' or '-' stays handled, so it is never inserted into the box; the step is
				// changed directly instead.
				mySteps = MathEx.PowerOf5Or10(mySteps, e.KeyChar);
				mySteps = MathEx.LimitedValue(mySteps, 0.0001f, 10000.0d);
				// KeyUp runs afterwards and re-parses this formatted text, so the step ends up
				// equal to the displayed value.
				myStepsBox.Text = mySteps.ToString(myFixedPoint);
			}
		}
		private void myStepsBox_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// Every key release re-parses the whole text as a double under the current culture.
				// Text that will not parse, including an empty box, sets the step to 0 and clears
				// the box, so the buttons then report 0.
				mySteps = Convert.ToDouble(myStepsBox.Text);
			}
			catch
			{
				mySteps = 0;
				myStepsBox.Text = String.Empty;
			}
		}
		#endregion

		#region Clean Up

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The base Dispose releases the child controls; only the designer container is
			// released here.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlUpDown));
			myStepsBox = new System.Windows.Forms.TextBox();
			myUpButton = new ControlPush();
			myDownButton = new ControlPush();
			SuspendLayout();
			// 
			// myStepsBox
			// 
			myStepsBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			myStepsBox.Location = new System.Drawing.Point(3, 47);
			myStepsBox.Margin = new System.Windows.Forms.Padding(0);
			myStepsBox.Name = "myStepsBox";
			myStepsBox.Size = new System.Drawing.Size(44, 22);
			myStepsBox.TabIndex = 0;
			myStepsBox.KeyDown += new KeyEventHandler(myStepsBox_KeyDown);
			myStepsBox.Leave += new System.EventHandler(myStepsBox_Leave);
			myStepsBox.KeyUp += new System.Windows.Forms.KeyEventHandler(myStepsBox_KeyUp);
			myStepsBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(mySteps_KeyPress);
			// 
			// myUpButton
			// 
			myUpButton.AutoSize = true;
			myUpButton.BackColor = System.Drawing.Color.Transparent;
			myUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			myUpButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			myUpButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			myUpButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			myUpButton.FlatAppearance.BorderSize = 0;
			myUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			myUpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			myUpButton.ForeColor = System.Drawing.Color.Black;
			myUpButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			myUpButton.Image = ((System.Drawing.Image)(resources.GetObject("myUpButton.Image")));
			myUpButton.Location = new System.Drawing.Point(3, 0);
			myUpButton.Name = "myUpButton";
			myUpButton.Padding = new System.Windows.Forms.Padding(3);
			myUpButton.Size = new System.Drawing.Size(44, 44);
			myUpButton.TabIndex = 1;
			myUpButton.TheRepeatTimer = 0;
			myUpButton.ThePushImage = ControlPush.PushImage.High;
			myUpButton.Toggleable = false;
			myUpButton.Toggled = false;
			myUpButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			myUpButton.ToolTipText = "";
			myUpButton.UseVisualStyleBackColor = false;
			myUpButton.VisualTheme = StyleTheme.Light;
			myUpButton.Click += new System.EventHandler(myUpButton_Click);
			// 
			// myDownButton
			// 
			myDownButton.AutoSize = true;
			myDownButton.BackColor = System.Drawing.Color.Transparent;
			myDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			myDownButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			myDownButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			myDownButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			myDownButton.FlatAppearance.BorderSize = 0;
			myDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			myDownButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			myDownButton.ForeColor = System.Drawing.Color.Black;
			myDownButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			myDownButton.Image = ((System.Drawing.Image)(resources.GetObject("myDownButton.Image")));
			myDownButton.Location = new System.Drawing.Point(3, 72);
			myDownButton.Name = "myDownButton";
			myDownButton.Padding = new System.Windows.Forms.Padding(3);
			myDownButton.Size = new System.Drawing.Size(44, 44);
			myDownButton.TabIndex = 2;
			myDownButton.TheRepeatTimer = 0;
			myDownButton.ThePushImage = ControlPush.PushImage.Low;
			myDownButton.Toggleable = false;
			myDownButton.Toggled = false;
			myDownButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			myDownButton.ToolTipText = "";
			myDownButton.UseVisualStyleBackColor = false;
			myDownButton.VisualTheme = StyleTheme.Light;
			myDownButton.Click += new System.EventHandler(myDownButton_Click);
			// 
			// ControlUpDown
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			Controls.Add(myDownButton);
			Controls.Add(myUpButton);
			Controls.Add(myStepsBox);
			Name = "ControlUpDown";
			Size = new System.Drawing.Size(51, 117);
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion
	}
}
