using System.Windows.Forms;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
	partial class ControlJoystick
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if (disposing && ( components != null ))
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			this.myUpButton = new ControlPush( );
			this.myRightButton = new ControlPush( );
			this.myDownButton = new ControlPush( );
			this.myLeftButton = new ControlPush( );
			this.myStepsBox = new TextBox( );
			this.SuspendLayout( );
			// 
			// upButton
			// 
			this.myUpButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.myUpButton.FlatAppearance.BorderSize = 0;
			this.myUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.myUpButton.Location = new System.Drawing.Point( 54, 10 );
			this.myUpButton.Name = "myUpButton";
			this.myUpButton.Size = new System.Drawing.Size( 25, 25 );
			this.myUpButton.BackgroundImageLayout = ImageLayout.Zoom;
			this.myUpButton.TabIndex = 0;
			this.myUpButton.ThePushImage = ControlPush.PushImage.UpArrow;
			this.myUpButton.TheRepeatTimer = 0;
			this.myUpButton.UseVisualStyleBackColor = true;
			this.myUpButton.Click += this.myUpButton_Click;
			// 
			// rightButton
			// 
			this.myRightButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.myRightButton.FlatAppearance.BorderSize = 0;
			this.myRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.myRightButton.Location = new System.Drawing.Point( 102, 54 );
			this.myRightButton.Name = "myRightButton";
			this.myRightButton.Size = new System.Drawing.Size( 25, 25 );
			this.myRightButton.BackgroundImageLayout = ImageLayout.Zoom;
			this.myRightButton.TabIndex = 1;
			this.myRightButton.ThePushImage = ControlPush.PushImage.RightArrow;
			this.myRightButton.TheRepeatTimer = 0;
			this.myRightButton.UseVisualStyleBackColor = true;
			this.myRightButton.Click += this.myRightButton_Click;
			// 
			// downButton
			// 
			this.myDownButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.myDownButton.FlatAppearance.BorderSize = 0;
			this.myDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.myDownButton.Location = new System.Drawing.Point( 54, 97 );
			this.myDownButton.Name = "myDownButton";
			this.myDownButton.Size = new System.Drawing.Size( 25, 25 );
			this.myDownButton.BackgroundImageLayout = ImageLayout.Zoom;
			this.myDownButton.TabIndex = 2;
			this.myDownButton.ThePushImage = ControlPush.PushImage.DownArrow;
			this.myDownButton.TheRepeatTimer = 0;
			this.myDownButton.UseVisualStyleBackColor = true;
			this.myDownButton.Click += this.myDownButton_Click;
			// 
			// leftButton
			// 
			this.myLeftButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.myLeftButton.FlatAppearance.BorderSize = 0;
			this.myLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.myLeftButton.Location = new System.Drawing.Point( 5, 54 );
			this.myLeftButton.Name = "myLeftButton";
			this.myLeftButton.Size = new System.Drawing.Size( 25, 25 );
			this.myLeftButton.BackgroundImageLayout = ImageLayout.Zoom;
			this.myLeftButton.TabIndex = 3;
			this.myLeftButton.ThePushImage = ControlPush.PushImage.LeftArrow;
			this.myLeftButton.TheRepeatTimer = 0;
			this.myLeftButton.UseVisualStyleBackColor = true;
			this.myLeftButton.Click += this.myLeftButton_Click;
			// 
			// stepsBox
			// 
			this.myStepsBox.Font = new System.Drawing.Font( "Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( (byte)( 0 ) ) );
			this.myStepsBox.Location = new System.Drawing.Point( 38, 54 );
			this.myStepsBox.Name = "myStepsBox";
			this.myStepsBox.Size = new System.Drawing.Size( 55, 22 );
			this.myStepsBox.TabIndex = 4;
			this.myStepsBox.KeyDown += this.myStepsBox_KeyDown;
			this.myStepsBox.Leave += this.myStepsBox_Leave;
			this.myStepsBox.KeyUp += this.myStepsBox_KeyUp;
			this.myStepsBox.KeyPress += this.myStepsBox_KeyPress;

			// 
			// Joystick
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.myStepsBox );
			this.Controls.Add( this.myLeftButton );
			this.Controls.Add( this.myDownButton );
			this.Controls.Add( this.myRightButton );
			this.Controls.Add( this.myUpButton );
			this.Size = new System.Drawing.Size( 130, 130 );
			this.Name = "Joystick";
			this.ResumeLayout( false );
			this.PerformLayout( );

		}

		#endregion

		private ControlPush myUpButton;
		private ControlPush myRightButton;
		private ControlPush myDownButton;
		private ControlPush myLeftButton;
		private TextBox myStepsBox;
	}
}
