/*
 * Implements a joystick-style control: four arrow buttons around a text box that holds a step
 * size. Clicking a button, or pressing Ctrl+arrow in the box, raises XPositionChanged or
 * YPositionChanged with plus or minus the step. Up and right send the positive step; down and left
 * send the negative one. The box accepts digits, separators and backspace, rescales the step on
 * '+' or '-', and drops every other key. KeyUp parses the text back into the step, and Leave and
 * the Steps setter redisplay it in the format set by FixedPoint.
 */
using System;
using System.Drawing;
using System.Windows;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.CPro2DBase.UI
{
	public class ControlJoystick : UserControl
	{
		private IContainer components = null;
		private ControlPush myUpButton;
		private ControlPush myRightButton;
		private ControlPush myDownButton;
		private ControlPush myLeftButton;
		private TextBox myStepsBox;
		private double mySteps;
		/// <summary>
		/// Format string for showing the step: empty for default formatting, otherwise "F0" to
		/// "F4".
		/// </summary>
		private string myFixedPoint;
		/// <summary>
		/// Backing delegates for the public events. The click handlers invoke them directly and do
		/// nothing while no handler is attached.
		/// </summary>
		private event EventHandler< DoubleEventArgs> myXPositionChanged;
		private event EventHandler< DoubleEventArgs> myYPositionChanged;

		
		protected override void Dispose( bool disposing )
		{
			if( disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		
		private void InitializeComponent()
		{
			myUpButton = new ControlPush();
			myRightButton = new ControlPush();
			myDownButton = new ControlPush();
			myLeftButton = new ControlPush();
			myStepsBox = new TextBox();
			SuspendLayout();
			// 
			// myUpButton
			// 
			myUpButton.BackgroundImageLayout = ImageLayout.Zoom;
			myUpButton.FlatAppearance.BorderColor = Color.White;
			myUpButton.FlatAppearance.BorderSize = 0;
			myUpButton.FlatStyle = FlatStyle.Flat;
			myUpButton.Location = new Point(54, 10);
			myUpButton.Name = "myUpButton";
			myUpButton.Size = new Size(25, 25);
			myUpButton.TabIndex = 0;
			myUpButton.ThePushImage = ControlPush.PushImage.Up;
			myUpButton.TheRepeatTimer = 0;
			myUpButton.ToolTipText = "";
			myUpButton.UseVisualStyleBackColor = true;
			myUpButton.Click += myUpButton_Click;
			// 
			// myRightButton
			// 
			myRightButton.BackgroundImageLayout = ImageLayout.Zoom;
			myRightButton.FlatAppearance.BorderColor = Color.White;
			myRightButton.FlatAppearance.BorderSize = 0;
			myRightButton.FlatStyle = FlatStyle.Flat;
			myRightButton.Location = new Point(102, 54);
			myRightButton.Name = "myRightButton";
			myRightButton.Size = new Size(25, 25);
			myRightButton.TabIndex = 1;
			myRightButton.ThePushImage = ControlPush.PushImage.Right;
			myRightButton.TheRepeatTimer = 0;
			myRightButton.ToolTipText = "";
			myRightButton.UseVisualStyleBackColor = true;
			myRightButton.Click += myRightButton_Click;
			// 
			// myDownButton
			// 
			myDownButton.BackgroundImageLayout = ImageLayout.Zoom;
			myDownButton.FlatAppearance.BorderColor = Color.White;
			myDownButton.FlatAppearance.BorderSize = 0;
			myDownButton.FlatStyle = FlatStyle.Flat;
			myDownButton.Location = new Point(54, 97);
			myDownButton.Name = "myDownButton";
			myDownButton.Size = new Size(25, 25);
			myDownButton.TabIndex = 2;
			myDownButton.ThePushImage = ControlPush.PushImage.Down;
			myDownButton.TheRepeatTimer = 0;
			myDownButton.ToolTipText = "";
			myDownButton.UseVisualStyleBackColor = true;
			myDownButton.Click += myDownButton_Click;
			// 
			// myLeftButton
			// 
			myLeftButton.BackgroundImageLayout = ImageLayout.Zoom;
			myLeftButton.FlatAppearance.BorderColor = Color.White;
			myLeftButton.FlatAppearance.BorderSize = 0;
			myLeftButton.FlatStyle = FlatStyle.Flat;
			myLeftButton.Location = new Point(5, 54);
			myLeftButton.Name = "myLeftButton";
			myLeftButton.Size = new Size(25, 25);
			myLeftButton.TabIndex = 3;
			myLeftButton.ThePushImage = ControlPush.PushImage.Left;
			myLeftButton.TheRepeatTimer = 0;
			myLeftButton.ToolTipText = "";
			myLeftButton.UseVisualStyleBackColor = true;
			myLeftButton.Click += myLeftButton_Click;
			// 
			// myStepsBox
			// 
			myStepsBox.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			myStepsBox.KeyDown += myStepsBox_KeyDown;
			myStepsBox.KeyPress += myStepsBox_KeyPress;
			myStepsBox.KeyUp += myStepsBox_KeyUp;
			myStepsBox.Leave += myStepsBox_Leave;
			myStepsBox.Location = new Point(38, 54);
			myStepsBox.Name = "myStepsBox";
			myStepsBox.Size = new Size(55, 22);
			myStepsBox.TabIndex = 4;
			// 
			// ControlJoystick
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(myStepsBox);
			Controls.Add(myLeftButton);
			Controls.Add(myDownButton);
			Controls.Add(myRightButton);
			Controls.Add(myUpButton);
			Name = "ControlJoystick";
			Size = new Size(130, 130);
			ResumeLayout(false);
			PerformLayout();
		}

		
		public ControlJoystick()
		{
			InitializeComponent();
			// The empty format set next gives the same text as the plain ToString used here.
			mySteps = 10.0;
			myFixedPoint = "";
			myStepsBox.Text = mySteps.ToString();
		}
		
		
		[
		Category( "User Interface"),
		Description( "Sets the size of one step.")
		]
		public double Steps
		{
			get
			{
				return mySteps;
			}
			set
			{
				mySteps = value;
				// Changing Steps only updates the box and raises no position event.
				myStepsBox.Text = mySteps.ToString( myFixedPoint);
			}
		}
		
		[
		Category( "User Interface"),
		Description( "Sets the fix point value. The default is -1 for floating point.")
		]
		public int FixedPoint
		{
			get
			{
				if( myFixedPoint.Length == 0)
				{
					return -1;
				}
				// Reads the digit at index 1 of the "Fn" string built by the setter, so the
				// value is 0 to 4, or -1 when the string is empty.
				return myFixedPoint[1] - '0';
			}
			set
			{
				if( value >= 0)
				{
					// Builds a format such as "F2". The digit count is limited to 0..4, so
					// FixedPoint = 7 reads back as 4.
					myFixedPoint = "F" + MathEx.LimitedValue( value, 0, 4);
				}
				else
				{
					// Any negative value switches back to default formatting, which the getter
					// reports as -1.
					myFixedPoint = "";
				}
			}
		}
		
		
		private void myUpButton_Click(object sender, EventArgs e)
		{
			if (myYPositionChanged != null)
			{
				myYPositionChanged( sender, new DoubleEventArgs( mySteps));
			}
		}
		
		
		private void myDownButton_Click(object sender, EventArgs e)
		{
			if (myYPositionChanged != null)
			{
				myYPositionChanged( sender, new DoubleEventArgs( -mySteps));
			}
		}
		
		
		private void myLeftButton_Click(object sender, EventArgs e)
		{
			if (myXPositionChanged != null)
			{
				myXPositionChanged( sender, new DoubleEventArgs( -mySteps));
			}
		}
		
		
		private void myRightButton_Click(object sender, EventArgs e)
		{
			if (myXPositionChanged != null)
			{
				myXPositionChanged( sender, new DoubleEventArgs( mySteps));
			}			
		}
		
		
		public event EventHandler< DoubleEventArgs> XPositionChanged
		{
		    add
		    {
		        myXPositionChanged += value;
		    }
		    remove
		    {
		        myXPositionChanged -= value;
		    }
		}
		
		
		public event EventHandler< DoubleEventArgs> YPositionChanged
		{
		    add
		    {
		        myYPositionChanged += value;
		    }
		    remove
		    {
		        myYPositionChanged -= value;
		    }
		} 


		private void myStepsBox_KeyDown(object theSender, KeyEventArgs theArgs)
		{
			if ((theArgs.KeyCode == Keys.Right) && theArgs.Control)
			{
				// Reuses the button handlers with the text box as sender. Setting Handled stops
				// the arrow key from moving the caret.
				myRightButton_Click( theSender, theArgs);
				theArgs.Handled = true;
			}
			else if ((theArgs.KeyCode == Keys.Left) && theArgs.Control)
			{
				myLeftButton_Click( theSender, theArgs);
				theArgs.Handled = true;
			}
			else if ((theArgs.KeyCode == Keys.Up) && theArgs.Control)
			{
				myUpButton_Click( theSender, theArgs);
				theArgs.Handled = true;
			}
			else if ((theArgs.KeyCode == Keys.Down) && theArgs.Control)
			{
				myDownButton_Click( theSender, theArgs);
				theArgs.Handled = true;
			}
		}
		
		
		private void myStepsBox_Leave(object sender, EventArgs e)
		{
			// Only the display is rounded: 2.567 under "F2" shows "2.57" while mySteps keeps
			// 2.567.
			myStepsBox.Text = mySteps.ToString( myFixedPoint);
		} 
		// end myStepsBox_Leave()
		 
		
		private void myStepsBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			switch( e.KeyChar)
			{
				case '0' :
				case '1' :
				case '2' :
				case '3' :
				case '4' :
				case '5' :
				case '6' :
				case '7' :
				case '8' :
				case '9' :
				{
					break;
				}
				case ',' :
				case '.' :
				{
					break;
				}
				case '+' :
				case '-' :
				{
					// Rescales the step from the '+' or '-' character and then clamps it to
					// 0.0001..10000. Handled keeps the sign out of the text.
					mySteps = MathEx.PowerOf5Or10( mySteps, e.KeyChar);
					mySteps = MathEx.LimitedValue( mySteps, 0.0001f, 10000.0);
					myStepsBox.Text = mySteps.ToString( myFixedPoint);
					e.Handled = true;
					break;
				}
				case '\b' :
				{
					break;
				}
				default :
				{
					// Blocks letters and any other character from being typed into the box.
					e.Handled = true;
					break;
				}
			}
		}
		
		
		private void myStepsBox_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				mySteps = Convert.ToDouble( myStepsBox.Text);
			}
			catch // in case the user has deleted the edit field accidentaly
			{
				// Any text that fails to parse, such as an empty box or "1.2.3", sets the step to
				// 0 and clears the box.
				mySteps = 0.0;
				myStepsBox.Text = string.Empty;
			}
		} 
		// end myStepsBox_KeyUp()
	}
}
