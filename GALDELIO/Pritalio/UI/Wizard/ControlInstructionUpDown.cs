/*
 * Builds a wizard page that shows an image, an instruction text and a stepping up-down control in
 * one table. The constructor runs the designer setup first, then converts the label font and fills
 * in the image and text. The properties can later replace the image or text, and they hand the
 * up-down to the host for configuration.
 */
using GALDELIO.CPro2DBase.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.UI.Wizard
{
    /// <summary>
    /// Layout: picture spans columns 0-1 and rows 0-1; text sits in column 2 row 0, the up-down
    /// below it in column 2.
    /// </summary>
    public class ControlInstructionUpDown : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox myPictureBox;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myInfoText;
        private System.Windows.Forms.TableLayoutPanel myLayoutPanel;
        private GALDELIO.CPro2DBase.UI.ControlUpDown myUpDown;

        protected override void Dispose(bool disposing)
        {
  	          // components stays null here, so only the base dispose releases child controls.
  	          if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ControlInstructionUpDown(Image theImage, String theText)
        {
            InitializeComponent();

            // The designer font is replaced after InitializeComponent; doing it before would be
            // overwritten by the designer assignment.
            myInfoText.Font = GALDELIO.Core.UI.Common.CoreResources.CProFont.ConvertFont(myInfoText.Font);
            myInfoText.Text = theText;
            myPictureBox.Image = theImage;

        }

        /// <summary>
        /// The picture's cell block is 150+185=335 pixels wide and 195+92=287 pixels tall, so its
        /// 334x286 size fits inside it. Layout stays suspended until the end, so the table arranges
        /// its cells only once.
        /// </summary>
        private void InitializeComponent()
        {
            this.myLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myPictureBox = new System.Windows.Forms.PictureBox();
            this.myInfoText = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myUpDown = new GALDELIO.CPro2DBase.UI.ControlUpDown();
            this.myLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // myLayoutPanel
            // 
            this.myLayoutPanel.ColumnCount = 3;
            this.myLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.myLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 185F));
            this.myLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myLayoutPanel.Controls.Add(this.myPictureBox, 0, 0);
            this.myLayoutPanel.Controls.Add(this.myInfoText, 2, 0);
            this.myLayoutPanel.Controls.Add(this.myUpDown, 2, 1);
            this.myLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.myLayoutPanel.Name = "myLayoutPanel";
            this.myLayoutPanel.RowCount = 3;
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 195F));
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.Size = new System.Drawing.Size(520, 318);
            this.myLayoutPanel.TabIndex = 0;
            // 
            // myPictureBox
            // 
            this.myLayoutPanel.SetColumnSpan(this.myPictureBox, 2);
            this.myPictureBox.Location = new System.Drawing.Point(0, 0);
            this.myPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.myPictureBox.Name = "myPictureBox";
            this.myLayoutPanel.SetRowSpan(this.myPictureBox, 2);
            this.myPictureBox.Size = new System.Drawing.Size(334, 286);
            this.myPictureBox.TabIndex = 0;
            this.myPictureBox.TabStop = false;
            // 
            // myInfoText
            // 
            this.myInfoText.BackColor = System.Drawing.Color.Transparent;
            this.myInfoText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myInfoText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            this.myInfoText.ForeColor = System.Drawing.Color.Black;
            this.myInfoText.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.STANDARD;
            this.myInfoText.Location = new System.Drawing.Point(339, 1);
            this.myInfoText.Margin = new System.Windows.Forms.Padding(4, 1, 4, 0);
            this.myInfoText.Name = "myInfoText";
            this.myInfoText.Size = new System.Drawing.Size(177, 194);
            this.myInfoText.TabIndex = 1;
            this.myInfoText.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myInfoText.UseScrollBar = true;
            this.myInfoText.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ECUST_LIGHT;
            // 
            // myUpDown
            // 
            this.myUpDown.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.myUpDown.BackColor = System.Drawing.Color.White;
            this.myUpDown.FixedPoint = -1;
            this.myUpDown.Location = new System.Drawing.Point(401, 195);
            this.myUpDown.Margin = new System.Windows.Forms.Padding(0);
            this.myUpDown.Name = "myUpDown";
            this.myLayoutPanel.SetRowSpan(this.myUpDown, 2);
            this.myUpDown.Size = new System.Drawing.Size(52, 123);
            this.myUpDown.StepEnable = true;
            this.myUpDown.Steps = 1D;
            this.myUpDown.TabIndex = 2;
            // 
            // ControlInstructionUpDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.myLayoutPanel);
            this.Name = "ControlInstructionUpDown";
            this.Size = new System.Drawing.Size(520, 318);
            this.myLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #region Properties

        /// <summary>
        /// Exposed so the hosting wizard can read and configure the step input directly.
        /// </summary>
        public GALDELIO.CPro2DBase.UI.ControlUpDown UpDownControl
        {
            // Returns the same instance placed in the table, so settings made through it change
            // the visible control.
            get { return myUpDown; }
        }

        public Image InfoImage
        {
            get { return myPictureBox.Image; }
            set { myPictureBox.Image = value; }
        }

        public String InfoText
        {
            get { return myInfoText.Text; }
            // Replaces the text the constructor assigned, on the same label.
            set { myInfoText.Text = value; }
        }

        #endregion

    }
}
