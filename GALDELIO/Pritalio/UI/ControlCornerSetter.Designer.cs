namespace GALDELIO.Pritalio.UI
{
    using System.Drawing;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;

    /// <summary>
    /// Control to teach the lower left and upper right corner positions.
    /// </summary>
    partial class ControlCornerSetter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlCornerSetter));
            this.myZPosition = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.labelZ = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelX = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.labelPosition = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myYPosition = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myXPosition = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.labelY = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myUperRightButton = new GALDELIO.Pritalio.UI.ControlPush();
            this.myLowerLeftButton = new GALDELIO.Pritalio.UI.ControlPush();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myZPosition)).BeginInit();
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myYPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myXPosition)).BeginInit();
            this.SuspendLayout();
            // 
            // myZPosition
            // 
            this.myZPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myZPosition.BackColor = System.Drawing.Color.White;
            this.myZPosition.DecimalPlaces = 2;
            this.myZPosition.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myZPosition.ForeColor = System.Drawing.Color.Black;
            this.myZPosition.Increment = 0.1;
            this.myZPosition.Location = new System.Drawing.Point(56, 141);
            this.myZPosition.Margin = new Padding(5);
            this.myZPosition.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myZPosition.Name = "myZPosition";
            this.myZPosition.Size = new System.Drawing.Size(157, 22);
            this.myZPosition.TabIndex = 10;
            this.myZPosition.UserUnit = null;
            this.myZPosition.UserValue = 0D;
            this.myZPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myZPosition.ValueChanged += new System.EventHandler(this.Position_Changed);
            // 
            // labelZ
            // 
            this.labelZ.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelZ.AutoSize = true;
            this.labelZ.BackColor = System.Drawing.Color.Transparent;
            this.labelZ.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelZ.ForeColor = System.Drawing.Color.Black;
            this.labelZ.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelZ.Location = new System.Drawing.Point(6, 145);
            this.labelZ.Margin = new Padding(5);
            this.labelZ.Name = "labelZ";
            this.labelZ.Size = new Size(40, 14);
            this.labelZ.TabIndex = 9;
            this.labelZ.Text = "LBL_Z";
            this.labelZ.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelZ.UseScrollBar = false;
            this.labelZ.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // labelX
            // 
            this.labelX.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelX.AutoSize = true;
            this.labelX.BackColor = System.Drawing.Color.Transparent;
            this.labelX.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelX.ForeColor = System.Drawing.Color.Black;
            this.labelX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelX.Location = new System.Drawing.Point(6, 81);
            this.labelX.Margin = new Padding(5);
            this.labelX.Name = "labelX";
            this.labelX.Size = new Size(40, 14);
            this.labelX.TabIndex = 4;
            this.labelX.Text = "LBL_X";
            this.labelX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelX.UseScrollBar = false;
            this.labelX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(this.myZPosition, 1, 4);
            tableLayoutPanel1.Controls.Add(this.labelZ, 0, 4);
            tableLayoutPanel1.Controls.Add(this.labelX, 0, 2);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Controls.Add(this.labelPosition, 0, 1);
            tableLayoutPanel1.Controls.Add(this.myYPosition, 1, 3);
            tableLayoutPanel1.Controls.Add(this.myXPosition, 1, 2);
            tableLayoutPanel1.Controls.Add(this.labelY, 0, 3);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(218, 185);
            tableLayoutPanel1.TabIndex = 7;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel1.SetColumnSpan(tableLayoutPanel2, 2);
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.Controls.Add(this.myUperRightButton, 1, 0);
            tableLayoutPanel2.Controls.Add(this.myLowerLeftButton, 0, 0);
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel2.MaximumSize = new System.Drawing.Size(1024, 42);
            tableLayoutPanel2.MinimumSize = new System.Drawing.Size(100, 42);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 42F));
            tableLayoutPanel2.Size = new System.Drawing.Size(212, 42);
            tableLayoutPanel2.TabIndex = 8;
            tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // labelPosition
            // 
            this.labelPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPosition.AutoSize = true;
            this.labelPosition.BackColor = System.Drawing.Color.Transparent;
            this.labelPosition.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelPosition.ForeColor = System.Drawing.Color.Black;
            this.labelPosition.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelPosition.Location = new System.Drawing.Point(5, 53);
            this.labelPosition.Margin = new Padding(5);
            this.labelPosition.Name = "labelPosition";
            tableLayoutPanel1.SetColumnSpan(this.labelPosition, 2);
            this.labelPosition.Size = new Size(208, 14);
            this.labelPosition.TabIndex = 2;
            this.labelPosition.Text = "LBL_ACTUAL_POSITION";
            this.labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPosition.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelPosition.UseScrollBar = false;
            this.labelPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myYPosition
            // 
            this.myYPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myYPosition.BackColor = System.Drawing.Color.White;
            this.myYPosition.DecimalPlaces = 2;
            this.myYPosition.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myYPosition.ForeColor = System.Drawing.Color.Black;
            this.myYPosition.Increment = 0.1;
            this.myYPosition.Location = new System.Drawing.Point(56, 109);
            this.myYPosition.Margin = new Padding(5);
            this.myYPosition.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myYPosition.Name = "myYPosition";
            this.myYPosition.Size = new System.Drawing.Size(157, 22);
            this.myYPosition.TabIndex = 6;
            this.myYPosition.UserUnit = null;
            this.myYPosition.UserValue = 0D;
            this.myYPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myYPosition.ValueChanged += new System.EventHandler(this.Position_Changed);
            // 
            // myXPosition
            // 
            this.myXPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myXPosition.BackColor = System.Drawing.Color.White;
            this.myXPosition.DecimalPlaces = 2;
            this.myXPosition.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myXPosition.ForeColor = System.Drawing.Color.Black;
            this.myXPosition.Increment = 0.1;
            this.myXPosition.Location = new System.Drawing.Point(56, 77);
            this.myXPosition.Margin = new Padding(5);
            this.myXPosition.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myXPosition.Name = "myXPosition";
            this.myXPosition.Size = new System.Drawing.Size(157, 22);
            this.myXPosition.TabIndex = 3;
            this.myXPosition.UserUnit = null;
            this.myXPosition.UserValue = 0D;
            this.myXPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myXPosition.ValueChanged += new System.EventHandler(this.Position_Changed);
            // 
            // labelY
            // 
            this.labelY.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelY.AutoSize = true;
            this.labelY.BackColor = System.Drawing.Color.Transparent;
            this.labelY.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelY.ForeColor = System.Drawing.Color.Black;
            this.labelY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.labelY.Location = new System.Drawing.Point(5, 113);
            this.labelY.Margin = new Padding(5);
            this.labelY.Name = "labelY";
            this.labelY.Size = new Size(41, 14);
            this.labelY.TabIndex = 5;
            this.labelY.Text = "LBL_Y";
            this.labelY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelY.UseScrollBar = false;
            this.labelY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myUperRightButton
            // 
            this.myUperRightButton.AutoSize = true;
            this.myUperRightButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.myUperRightButton.BackColor = System.Drawing.Color.Transparent;
            this.myUperRightButton.BackgroundImageLayout = ImageLayout.Zoom;
            this.myUperRightButton.ContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myUperRightButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myUperRightButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.myUperRightButton.FlatAppearance.BorderSize = 0;
            this.myUperRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myUperRightButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myUperRightButton.ForeColor = System.Drawing.Color.Black;
            this.myUperRightButton.HighlightColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myUperRightButton.Image = ((System.Drawing.Image)(resources.GetObject("myUperRightButton.Image")));
            this.myUperRightButton.Location = new System.Drawing.Point(116, 0);
            this.myUperRightButton.Margin = new Padding(10, 0, 0, 0);
            this.myUperRightButton.Name = "myUperRightButton";
            this.myUperRightButton.TabIndex = 1;
            this.myUperRightButton.ThePushImage = GALDELIO.Pritalio.UI.ControlPush.PushImage.TeachHighCorner;
            this.myUperRightButton.TheRepeatTimer = 0;
            this.myUperRightButton.Toggleable = false;
            this.myUperRightButton.Toggled = false;
            this.myUperRightButton.ToggledColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myUperRightButton.ToolTipText = string.Empty;
            this.myUperRightButton.UseVisualStyleBackColor = false;
            this.myUperRightButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myUperRightButton.Padding = new Padding(3);
            this.myUperRightButton.Size = new Size(48, 38);
            this.myUperRightButton.Click += new System.EventHandler(this.UpperRight_Click);
            // 
            // myLowerLeftButton
            // 
            this.myLowerLeftButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLowerLeftButton.AutoSize = true;
            this.myLowerLeftButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.myLowerLeftButton.BackColor = System.Drawing.Color.Transparent;
            this.myLowerLeftButton.BackgroundImageLayout = ImageLayout.Zoom;
            this.myLowerLeftButton.ContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myLowerLeftButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myLowerLeftButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.myLowerLeftButton.FlatAppearance.BorderSize = 0;
            this.myLowerLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myLowerLeftButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.myLowerLeftButton.ForeColor = System.Drawing.Color.Black;
            this.myLowerLeftButton.HighlightColor = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myLowerLeftButton.Image = ((System.Drawing.Image)(resources.GetObject("myLowerLeftButton.Image")));
            this.myLowerLeftButton.Location = new System.Drawing.Point(48, 0);
            this.myLowerLeftButton.Margin = new Padding(0, 0, 10, 0);
            this.myLowerLeftButton.Name = "myLowerLeftButton";
            this.myLowerLeftButton.TabIndex = 0;
            this.myLowerLeftButton.ThePushImage = GALDELIO.Pritalio.UI.ControlPush.PushImage.TeachLowCorner;
            this.myLowerLeftButton.TheRepeatTimer = 0;
            this.myLowerLeftButton.Toggleable = false;
            this.myLowerLeftButton.Toggled = false;
            this.myLowerLeftButton.ToggledColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myLowerLeftButton.ToolTipText = string.Empty;
            this.myLowerLeftButton.UseVisualStyleBackColor = false;
            this.myLowerLeftButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myLowerLeftButton.Padding = new Padding(3);
            this.myLowerLeftButton.Size = new Size(48, 38);
            this.myLowerLeftButton.Click += new System.EventHandler(this.LowerLeft_Click);
            // 
            // ControlCornerSetter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(tableLayoutPanel1);
            this.Name = "ControlCornerSetter";
            this.Size = new System.Drawing.Size(218, 185);
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myZPosition)).EndInit();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myYPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myXPosition)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ControlPush myLowerLeftButton;
        private ControlPush myUperRightButton;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelPosition;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myXPosition;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelX;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelY;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myYPosition;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myZPosition;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelZ;
    }
}
