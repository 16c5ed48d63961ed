namespace GALDELIO.CPro2DBase.UI
{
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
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
            this.myUperRightButton = new ControlPush();
            this.myLowerLeftButton = new ControlPush();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myZPosition)).BeginInit();
            tableLayoutPanelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myYPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myXPosition)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            tableLayoutPanelMain.AutoSize = true;
            tableLayoutPanelMain.ColumnCount = 2;
            tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelMain.Controls.Add(this.myZPosition, 1, 4);
            tableLayoutPanelMain.Controls.Add(this.labelZ, 0, 4);
            tableLayoutPanelMain.Controls.Add(this.labelX, 0, 2);
            tableLayoutPanelMain.Controls.Add(tableLayoutPanelButtons, 0, 0);
            tableLayoutPanelMain.Controls.Add(this.labelPosition, 0, 1);
            tableLayoutPanelMain.Controls.Add(this.myYPosition, 1, 3);
            tableLayoutPanelMain.Controls.Add(this.myXPosition, 1, 2);
            tableLayoutPanelMain.Controls.Add(this.labelY, 0, 3);
            tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            tableLayoutPanelMain.RowCount = 6;
            tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelMain.Size = new System.Drawing.Size(218, 185);
            tableLayoutPanelMain.TabIndex = 7;
            // 
            // myZPosition
            // 
            this.myZPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myZPosition.BackColor = System.Drawing.Color.White;
            this.myZPosition.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myZPosition.ForeColor = System.Drawing.Color.Black;
            this.myZPosition.Increment = 0.1D;
            this.myZPosition.Location = new System.Drawing.Point(56, 141);
            this.myZPosition.Margin = new System.Windows.Forms.Padding(5);
            this.myZPosition.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myZPosition.Name = "myZPosition";
            this.myZPosition.Size = new System.Drawing.Size(157, 22);
            this.myZPosition.TabIndex = 10;
            this.myZPosition.UserValue = 0D;
            this.myZPosition.ValueType = GALDELIO.Core.Utility.ValueRangeType.Double;
            this.myZPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myZPosition.ValueChanged += new System.EventHandler(this.Position_Changed);
            // 
            // labelZ
            // 
            this.labelZ.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelZ.AutoSize = true;
            this.labelZ.BackColor = System.Drawing.Color.Transparent;
            this.labelZ.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelZ.ForeColor = System.Drawing.Color.Black;
            this.labelZ.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
            this.labelZ.Location = new System.Drawing.Point(6, 145);
            this.labelZ.Margin = new System.Windows.Forms.Padding(5);
            this.labelZ.Name = "labelZ";
            this.labelZ.Size = new System.Drawing.Size(40, 14);
            this.labelZ.TabIndex = 9;
            this.labelZ.LocKey = "CornerSetter_Label_Z";
            this.labelZ.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelZ.UseScrollBar = false;
            this.labelZ.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // labelX
            // 
            this.labelX.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelX.AutoSize = true;
            this.labelX.BackColor = System.Drawing.Color.Transparent;
            this.labelX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelX.ForeColor = System.Drawing.Color.Black;
            this.labelX.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
            this.labelX.Location = new System.Drawing.Point(6, 81);
            this.labelX.Margin = new System.Windows.Forms.Padding(5);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(40, 14);
            this.labelX.TabIndex = 4;
            this.labelX.LocKey = "CornerSetter_Label_X";
            this.labelX.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelX.UseScrollBar = false;
            this.labelX.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // tableLayoutPanelButtons
            // 
            tableLayoutPanelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            tableLayoutPanelButtons.ColumnCount = 2;
            tableLayoutPanelMain.SetColumnSpan(tableLayoutPanelButtons, 2);
            tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanelButtons.Controls.Add(this.myUperRightButton, 1, 0);
            tableLayoutPanelButtons.Controls.Add(this.myLowerLeftButton, 0, 0);
            tableLayoutPanelButtons.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanelButtons.MaximumSize = new System.Drawing.Size(1024, 42);
            tableLayoutPanelButtons.MinimumSize = new System.Drawing.Size(100, 42);
            tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            tableLayoutPanelButtons.RowCount = 1;
            tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            tableLayoutPanelButtons.Size = new System.Drawing.Size(212, 42);
            tableLayoutPanelButtons.TabIndex = 8;
            // 
            // labelPosition
            // 
            this.labelPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPosition.AutoSize = true;
            this.labelPosition.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanelMain.SetColumnSpan(this.labelPosition, 2);
            this.labelPosition.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelPosition.ForeColor = System.Drawing.Color.Black;
            this.labelPosition.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
            this.labelPosition.Location = new System.Drawing.Point(5, 53);
            this.labelPosition.Margin = new System.Windows.Forms.Padding(5);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(208, 14);
            this.labelPosition.TabIndex = 2;
            this.labelPosition.LocKey = "CornerSetter_Label_Position";
            this.labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPosition.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelPosition.UseScrollBar = false;
            this.labelPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myYPosition
            // 
            this.myYPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myYPosition.BackColor = System.Drawing.Color.White;
            this.myYPosition.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myYPosition.ForeColor = System.Drawing.Color.Black;
            this.myYPosition.Increment = 0.1D;
            this.myYPosition.Location = new System.Drawing.Point(56, 109);
            this.myYPosition.Margin = new System.Windows.Forms.Padding(5);
            this.myYPosition.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myYPosition.Name = "myYPosition";
            this.myYPosition.Size = new System.Drawing.Size(157, 22);
            this.myYPosition.TabIndex = 6;
            this.myYPosition.UserValue = 0D;
            this.myYPosition.ValueType = GALDELIO.Core.Utility.ValueRangeType.Double;
            this.myYPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myYPosition.ValueChanged += new System.EventHandler(this.Position_Changed);
            // 
            // myXPosition
            // 
            this.myXPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myXPosition.BackColor = System.Drawing.Color.White;
            this.myXPosition.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myXPosition.ForeColor = System.Drawing.Color.Black;
            this.myXPosition.Increment = 0.1D;
            this.myXPosition.Location = new System.Drawing.Point(56, 77);
            this.myXPosition.Margin = new System.Windows.Forms.Padding(5);
            this.myXPosition.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myXPosition.Name = "myXPosition";
            this.myXPosition.Size = new System.Drawing.Size(157, 22);
            this.myXPosition.TabIndex = 3;
            this.myXPosition.UserValue = 0D;
            this.myXPosition.ValueType = GALDELIO.Core.Utility.ValueRangeType.Double;
            this.myXPosition.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myXPosition.ValueChanged += new System.EventHandler(this.Position_Changed);
            // 
            // labelY
            // 
            this.labelY.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelY.AutoSize = true;
            this.labelY.BackColor = System.Drawing.Color.Transparent;
            this.labelY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelY.ForeColor = System.Drawing.Color.Black;
            this.labelY.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Default;
            this.labelY.Location = new System.Drawing.Point(5, 113);
            this.labelY.Margin = new System.Windows.Forms.Padding(5);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(41, 14);
            this.labelY.TabIndex = 5;
            this.labelY.LocKey = "CornerSetter_Label_Y";
            this.labelY.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.labelY.UseScrollBar = false;
            this.labelY.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myUperRightButton
            // 
            this.myUperRightButton.AutoSize = true;
            this.myUperRightButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myUperRightButton.BackColor = System.Drawing.Color.Transparent;
            this.myUperRightButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.myUperRightButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myUperRightButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myUperRightButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.myUperRightButton.FlatAppearance.BorderSize = 0;
            this.myUperRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myUperRightButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myUperRightButton.ForeColor = System.Drawing.Color.Black;
            this.myUperRightButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myUperRightButton.Image = ((System.Drawing.Image)(resources.GetObject("myUperRightButton.Image")));
            this.myUperRightButton.Location = new System.Drawing.Point(116, 0);
            this.myUperRightButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.myUperRightButton.Name = "myUperRightButton";
            this.myUperRightButton.Padding = new System.Windows.Forms.Padding(3);
            this.myUperRightButton.Size = new System.Drawing.Size(48, 38);
            this.myUperRightButton.TabIndex = 1;
            this.myUperRightButton.ThePushImage = ControlPush.PushImage.TeachHighCorner;
            this.myUperRightButton.TheRepeatTimer = 0;
            this.myUperRightButton.Toggleable = false;
            this.myUperRightButton.Toggled = false;
            this.myUperRightButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myUperRightButton.ToolTipText = "";
            this.myUperRightButton.UseVisualStyleBackColor = false;
            this.myUperRightButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myUperRightButton.Click += new System.EventHandler(this.UpperRight_Click);
            // 
            // myLowerLeftButton
            // 
            this.myLowerLeftButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myLowerLeftButton.AutoSize = true;
            this.myLowerLeftButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myLowerLeftButton.BackColor = System.Drawing.Color.Transparent;
            this.myLowerLeftButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.myLowerLeftButton.ContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myLowerLeftButton.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myLowerLeftButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.myLowerLeftButton.FlatAppearance.BorderSize = 0;
            this.myLowerLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myLowerLeftButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myLowerLeftButton.ForeColor = System.Drawing.Color.Black;
            this.myLowerLeftButton.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myLowerLeftButton.Image = ((System.Drawing.Image)(resources.GetObject("myLowerLeftButton.Image")));
            this.myLowerLeftButton.Location = new System.Drawing.Point(48, 0);
            this.myLowerLeftButton.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.myLowerLeftButton.Name = "myLowerLeftButton";
            this.myLowerLeftButton.Padding = new System.Windows.Forms.Padding(3);
            this.myLowerLeftButton.Size = new System.Drawing.Size(48, 38);
            this.myLowerLeftButton.TabIndex = 0;
            this.myLowerLeftButton.ThePushImage = ControlPush.PushImage.TeachLowCorner;
            this.myLowerLeftButton.TheRepeatTimer = 0;
            this.myLowerLeftButton.Toggleable = false;
            this.myLowerLeftButton.Toggled = false;
            this.myLowerLeftButton.ToggledColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myLowerLeftButton.ToolTipText = "";
            this.myLowerLeftButton.UseVisualStyleBackColor = false;
            this.myLowerLeftButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myLowerLeftButton.Click += new System.EventHandler(this.LowerLeft_Click);
            // 
            // ControlCornerSetter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(tableLayoutPanelMain);
            this.Name = "ControlCornerSetter";
            this.Size = new System.Drawing.Size(218, 185);
            tableLayoutPanelMain.ResumeLayout(false);
            tableLayoutPanelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myZPosition)).EndInit();
            tableLayoutPanelButtons.ResumeLayout(false);
            tableLayoutPanelButtons.PerformLayout();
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
