/*
 * Shows one wizard step as an image beside an instruction text, arranged in a three-column,
 * three-row table that fills the control. The constructor builds the child controls first, then
 * converts the label font and assigns the given image and text. InfoImage and InfoText later read
 * and write those same child controls directly.
 */
namespace GALDELIO.Core.UI.Common.CoreResources.Wizard
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using GALDELIO.Core.UI.Common.CoreResources;
	using GALDELIO.Core.UI.Common.CoreResources.Controls;



	/// <summary>
	/// Instructions wizard control.
	/// </summary>
	public class ControlBaseInstruction : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox myPictureBox;
		private CProLabel myInfoText;
		/// <summary>
		/// The picture spans columns 0–1 and rows 0–1 (334×286), and the text sits in column 2, row
		/// 0.
		/// </summary>
		protected TableLayoutPanel myLayoutPanel;

		/// <summary>
		/// Disposes all resources of this control
		/// </summary>
		/// <param name="disposing">True to dispose</param>
		protected override void Dispose(bool disposing)
		{
			// The null check covers the case where no component container was created.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Component initialization.
		/// </summary>
		private void InitializeComponent()
		{
			myLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			myPictureBox = new System.Windows.Forms.PictureBox();
			myInfoText = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			myLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)myPictureBox).BeginInit();
			this.SuspendLayout();
			// 
			// myLayoutPanel
			// 
			myLayoutPanel.ColumnCount = 3;
			myLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
			myLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 185F));
			myLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			myLayoutPanel.Controls.Add(myPictureBox, 0, 0);
			myLayoutPanel.Controls.Add(myInfoText, 2, 0);
			myLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			myLayoutPanel.Location = new System.Drawing.Point(0, 0);
			myLayoutPanel.Name = "myLayoutPanel";
			myLayoutPanel.RowCount = 3;
			myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 190F));
			myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 97F));
			myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			myLayoutPanel.Size = new System.Drawing.Size(520, 318);
			myLayoutPanel.TabIndex = 0;
			// 
			// myPictureBox
			// 
			myLayoutPanel.SetColumnSpan(myPictureBox, 2);
			myPictureBox.Location = new System.Drawing.Point(0, 0);
			myPictureBox.Margin = new System.Windows.Forms.Padding(0);
			myPictureBox.Name = "myPictureBox";
			myLayoutPanel.SetRowSpan(myPictureBox, 2);
			myPictureBox.Size = new System.Drawing.Size(334, 286);
			myPictureBox.TabIndex = 0;
			myPictureBox.TabStop = false;
			// 
			// myInfoText
			// 
			myInfoText.BackColor = System.Drawing.Color.Transparent;
			myInfoText.Dock = System.Windows.Forms.DockStyle.Fill;
			myInfoText.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			myInfoText.ForeColor = System.Drawing.Color.Black;
			myInfoText.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
			myInfoText.Location = new System.Drawing.Point(339, 1);
			myInfoText.Margin = new System.Windows.Forms.Padding(4, 1, 4, 0);
			myInfoText.Name = "myInfoText";
			myInfoText.Size = new System.Drawing.Size(177, 189);
			myInfoText.TabIndex = 1;
			myInfoText.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			myInfoText.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
			// 
			// ControlBaseInstruction
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(myLayoutPanel);
			this.Name = "ControlBaseInstruction";
			this.Size = new System.Drawing.Size(520, 318);
			myLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)myPictureBox).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="theImage">
		/// Image representing the step.
		/// </param>
		/// <param name="theInfo">
		/// Information about the step.
		/// </param>
		public ControlBaseInstruction(Image theImage, String theInfo)
		{
			InitializeComponent();
			// This must follow InitializeComponent, because it converts the 14-pixel Tahoma font
			// set there, and before that call myInfoText is still null.
			myInfoText.Font = CProFont.ConvertFont(myInfoText.Font);
			myPictureBox.Image = theImage;
			myInfoText.Text = theInfo;
		}

		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		public Image InfoImage
		{
			get { return myPictureBox.Image; }
			set { myPictureBox.Image = value; }
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		public String InfoText
		{
			get { return myInfoText.Text; }
			set { myInfoText.Text = value; }
		}
	}
}
