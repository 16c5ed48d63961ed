#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;

#endregion

namespace GALDELIO.Pritalio.UI 
{
  partial class ControlUpDown : UserControl 
  {
    /// <summary>
    ///  Required by the Designer
    /// </summary>
    private System.ComponentModel.IContainer components;
    
    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
  {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    
    #region Component Designer generated code
    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (ControlUpDown));
      this.myStepsBox = new System.Windows.Forms.TextBox();
      this.myDownButton = new ControlPush();
      this.myUpButton = new ControlPush();
      this.SuspendLayout();

      // 
      // myStepsBox
      // 
      this.myStepsBox.Font = new Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
      this.myStepsBox.Location  = new System.Drawing.Point(3, 47);
      this.myStepsBox.Margin = new System.Windows.Forms.Padding(0);
      this.myStepsBox.Name = "myStepsBox";
      this.myStepsBox.Size = new System.Drawing.Size(44, 22);
      this.myStepsBox.TabIndex = 0;
      this.myStepsBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.myStepsBox_KeyDown);
      this.myStepsBox.Leave += new System.EventHandler(this.myStepsBox_Leave);
      this.myStepsBox.KeyUp += new KeyEventHandler(this.myStepsBox_KeyUp);
      this.myStepsBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mySteps_KeyPress);
      // 
      // myDownButton
      // 
      this.myDownButton.AutoSize = true;
      this.myDownButton.BackColor = System.Drawing.Color.Transparent;
      this.myDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.myDownButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myDownButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myDownButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.myDownButton.FlatAppearance.BorderSize = 0;
      this.myDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.myDownButton.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myDownButton.ForeColor = System.Drawing.Color.Black;
      this.myDownButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myDownButton.Image = ((System.Drawing.Image)(resources.GetObject("myDownButton.Image")));
      this.myDownButton.Location = new System.Drawing.Point(3, 72);
      this.myDownButton.Name = "myDownButton";
      this.myDownButton.Padding = new System.Windows.Forms.Padding(3);
      this.myDownButton.Size = new System.Drawing.Size(44, 44);
      this.myDownButton.TabIndex = 2;
      this.myDownButton.ThePushImage = ControlPush.PushImage.Low;
      this.myDownButton.TheRepeatTimer = 0;
      this.myDownButton.Toggleable = false;
      this.myDownButton.Toggled = false;
      this.myDownButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.myDownButton.ToolTipText = "";
      this.myDownButton.UseVisualStyleBackColor = false;
      this.myDownButton.VisualTheme = StyleTheme.Office2010;
      this.myDownButton.Click += new System.EventHandler( this.myDownButton_Click );
      // 
      // myUpButton
      // 
      this.myUpButton.AutoSize = true;
      this.myUpButton.BackColor = System.Drawing.Color.Transparent;
      this.myUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.myUpButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myUpButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myUpButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.myUpButton.FlatAppearance.BorderSize = 0;
      this.myUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.myUpButton.Font = new System.Drawing.Font("Tahoma", 9F);
      this.myUpButton.ForeColor = System.Drawing.Color.Black;
      this.myUpButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myUpButton.Image = ((System.Drawing.Image)(resources.GetObject("myUpButton.Image")));
      this.myUpButton.Location = new System.Drawing.Point(3, 0);
      this.myUpButton.Name = "myUpButton";
      this.myUpButton.Padding = new System.Windows.Forms.Padding(3);
      this.myUpButton.Size = new System.Drawing.Size(44, 44);
      this.myUpButton.TabIndex = 1;
      this.myUpButton.ThePushImage = ControlPush.PushImage.High;
      this.myUpButton.TheRepeatTimer = 0;
      this.myUpButton.Toggleable = false;
      this.myUpButton.Toggled = false;
      this.myUpButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.myUpButton.ToolTipText = "";
      this.myUpButton.UseVisualStyleBackColor = false;
      this.myUpButton.VisualTheme = StyleTheme.Office2010;
      this.myUpButton.Click += new System.EventHandler(this.myUpButton_Click);
      // 
      // ControlUpDown
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add( this.myDownButton );
      this.Controls.Add( this.myUpButton );
      this.Controls.Add( this.myStepsBox );
      this.Name = "ControlUpDown";
      this.Size = new System.Drawing.Size(51, 117);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.TextBox myStepsBox;
    private ControlPush myUpButton;
    private ControlPush myDownButton;
  }
}
