namespace GALDELIO.Pritalio.UI
{
    partial class FormReadTopography
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                if (components != null)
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
            this.myStartButton = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myResultLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myTestPointBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myResultGroup = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myTestPointLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myRepeatCounter = new System.Windows.Forms.NumericUpDown();
            this.myRepeatLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myManualGroup = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myManualLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.myMainPanel.SuspendLayout();
            this.myUserBtnPanel.SuspendLayout();
            this.myResultGroup.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myRepeatCounter)).BeginInit();
            this.myManualGroup.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(310, 249);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(494, 275);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Controls.Add(this.myStartButton);
            this.myUserBtnPanel.Location = new System.Drawing.Point(310, 78);
            this.myUserBtnPanel.Size = new System.Drawing.Size(184, 55);
            // 
            // myStartButton
            // 
            this.myStartButton.BackColor = System.Drawing.Color.Transparent;
            this.myStartButton.Location = new System.Drawing.Point(12, 14);
            this.myStartButton.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
            this.myStartButton.Name = "myStartButton";
            this.myStartButton.Size = new System.Drawing.Size(160, 29);
			this.myStartButton.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myStartButton.ForeColor = System.Drawing.Color.Black;
            this.myStartButton.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myStartButton.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myStartButton.FillColor = System.Drawing.Color.White;
            this.myStartButton.TabIndex = 1;
            this.myStartButton.PrimaryButton = false;
            this.myStartButton.LocKey = "TR_START";
            this.myStartButton.Font = new System.Drawing.Font("Open Sans Regular", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myStartButton.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.SingleStdSize;
            this.myStartButton.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myStartButton.UseVisualStyleBackColor = false;
            this.myStartButton.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            this.myStartButton.Click += new System.EventHandler(this.startButtonClick);
            //
            // myResultLabel
            // 
            this.myResultLabel.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.myResultLabel, 2);
            this.myResultLabel.Location = new System.Drawing.Point(3, 73);
            this.myResultLabel.Name = "myResultLabel";
            this.myResultLabel.Size = new System.Drawing.Size(202, 17);
            this.myResultLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
            this.myResultLabel.LocKey = "TR_MEASURING_RESULT";
            this.myResultLabel.TabIndex = 3;
            this.myResultLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myResultLabel.BackColor = System.Drawing.Color.Transparent;
            this.myResultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myResultLabel.Font = new System.Drawing.Font("Open Sans Regular", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myResultLabel.ForeColor = System.Drawing.Color.Black;
            this.myResultLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myResultLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            // 
            // myTestPointBox
            // 
            this.myTestPointBox.Location = new System.Drawing.Point(165, 3);
            this.myTestPointBox.Name = "myTestPointBox";
            this.myTestPointBox.Size = new System.Drawing.Size(130, 26);
            this.myTestPointBox.BackColor = System.Drawing.Color.White;
            this.myTestPointBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myTestPointBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList; 
            this.myTestPointBox.TabIndex = 4;
            this.myTestPointBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myTestPointBox.Font = new System.Drawing.Font("Open Sans Regular", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myTestPointBox.ForeColor = System.Drawing.Color.Black;
            this.myTestPointBox.Items.AddRange(new object[] {
                                                "TR_ALL"});
            this.myTestPointBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            this.myTestPointBox.SelectedIndexChanged += new System.EventHandler(this.selectedTestPointIndexChanged);
            // 
            // myResultGroup
            // 
            this.myResultGroup.Controls.Add(this.tableLayoutPanel2);
            this.myResultGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myResultGroup.Location = new System.Drawing.Point(3, 121);
            this.myResultGroup.Name = "myResultGroup";
            this.myResultGroup.Size = new System.Drawing.Size(304, 125);
            this.myResultGroup.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.myResultGroup.TabIndex = 7;
            this.myResultGroup.LocKey = "TR_RESULT";
            this.myResultGroup.BackColor = System.Drawing.Color.Transparent;
            this.myResultGroup.Font = new System.Drawing.Font("Open Sans Regular", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myResultGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.myResultGroup.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            this.myResultGroup.TabStop = false;
            // 
            // myTestPointLabel
            // 
            this.myTestPointLabel.AutoSize = true;
            this.myTestPointLabel.Location = new System.Drawing.Point(3, 7);
            this.myTestPointLabel.Name = "myTestPointLabel";
            this.myTestPointLabel.Size = new System.Drawing.Size(156, 17);
            this.myTestPointLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
            this.myTestPointLabel.LocKey = "TR_TEST_POINT";
            this.myTestPointLabel.TabIndex = 7;
            this.myTestPointLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myTestPointLabel.BackColor = System.Drawing.Color.Transparent;
            this.myTestPointLabel.Font = new System.Drawing.Font("Open Sans Regular", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myTestPointLabel.ForeColor = System.Drawing.Color.Black;
            this.myTestPointLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myTestPointLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            // 
            // myRepeatCounter
            // 
            this.myRepeatCounter.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myRepeatCounter.Location = new System.Drawing.Point(165, 35);
            this.myRepeatCounter.Minimum = new decimal(new int[] {
                                                                  1,
                                                                  0,
                                                                  0,
                                                                  0});
            this.myRepeatCounter.Name = "myRepeatCounter";
            this.myRepeatCounter.Size = new System.Drawing.Size(73, 25);
            this.myRepeatCounter.TabIndex = 8;
            this.myRepeatCounter.Value = new decimal(new int[] {
                                                              1,
                                                              0,
                                                              0,
                                                              0});
            // 
            // myRepeatLabel
            // 
            this.myRepeatLabel.AutoSize = true;
            this.myRepeatLabel.Location = new System.Drawing.Point(3, 39);
            this.myRepeatLabel.Name = "myRepeatLabel";
            this.myRepeatLabel.Size = new System.Drawing.Size(125, 17);
            this.myRepeatLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
            this.myRepeatLabel.LocKey = "TR_REPEAT";
            this.myRepeatLabel.TabIndex = 6;
            this.myRepeatLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myRepeatLabel.BackColor = System.Drawing.Color.Transparent;
            this.myRepeatLabel.Font = new System.Drawing.Font("Open Sans Regular", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myRepeatLabel.ForeColor = System.Drawing.Color.Black;
            this.myRepeatLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myRepeatLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            // 
            // myManualGroup
            // 
            this.myManualGroup.Controls.Add(this.myManualLabel);
            this.myManualGroup.Location = new System.Drawing.Point(3, 3);
            this.myManualGroup.Name = "myManualGroup";
            this.myManualGroup.Size = new System.Drawing.Size(304, 112);
            this.myManualGroup.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.myManualGroup.TabIndex = 6;
            this.myManualGroup.LocKey = "TR_MANUAL";
            this.myManualGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myManualGroup.BackColor = System.Drawing.Color.Transparent;
            this.myManualGroup.Font = new System.Drawing.Font("Open Sans Regular", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myManualGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.myManualGroup.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            this.myManualGroup.TabStop = false;
            // 
            // myManualLabel
            // 
            this.myManualLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myManualLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myManualLabel.Location = new System.Drawing.Point(3, 21);
            this.myManualLabel.Name = "myManualLabel";
            this.myManualLabel.Size = new System.Drawing.Size(298, 88);
            this.myManualLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.NormalLabel;
            this.myManualLabel.LocKey = "TR_VALUE_TO_REFERENCE_POINT";
            this.myManualLabel.TabIndex = 5;
            this.myManualLabel.BackColor = System.Drawing.Color.Transparent;
            this.myManualLabel.Font = new System.Drawing.Font("Open Sans Regular", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myManualLabel.ForeColor = System.Drawing.Color.Black;
            this.myManualLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myManualLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(310, 249);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Controls.Add(this.myManualGroup, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myResultGroup, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 21);
            this.tableLayoutPanel2.Size = new System.Drawing.Size(298, 101);
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.myTestPointLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.myResultLabel, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.myRepeatCounter, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.myTestPointBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.myRepeatLabel, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.TabIndex = 9;
            // 
            // FormReadTopography
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 285);
            this.MaximumSize = new System.Drawing.Size(700, 285);
            this.Name = "FormReadTopography";
            this.ShowDialogButtons = "NONE";
            this.LocKey = "TR_MEASURING_AREA_DIALOGCAPTION";
            this.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProSI;
            this.myMainPanel.ResumeLayout(false);
            this.myUserBtnPanel.ResumeLayout(false);
            this.myResultGroup.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myRepeatCounter)).EndInit();
            this.myManualGroup.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myStartButton;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myResultLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myTestPointBox;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myResultGroup;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myTestPointLabel;
        private System.Windows.Forms.NumericUpDown myRepeatCounter;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myRepeatLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myManualGroup;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myManualLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
