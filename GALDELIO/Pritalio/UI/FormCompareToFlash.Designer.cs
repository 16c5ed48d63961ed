using GALDELIO.Core.UI;
namespace GALDELIO.Pritalio.UI
{
    partial class FormCompareToFlash
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label3;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label2;
        private System.Windows.Forms.NumericUpDown myTollerance;
        private System.Windows.Forms.NumericUpDown myAngle;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myTollerance = new System.Windows.Forms.NumericUpDown();
            this.label3 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myAngle = new System.Windows.Forms.NumericUpDown();
            this.myMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTollerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myAngle)).BeginInit();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(277, 79);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(277, 78);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(461, 105);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myTollerance, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.myAngle, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(277, 79);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.High;
            this.label2.Location = new System.Drawing.Point(8, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(140, 17);
            this.label2.TabIndex = 1;
            this.label2.Text = "LBL_TOLLERANCE";
            this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Theme1;
            // 
            // myTollerance
            // 
            this.myTollerance.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myTollerance.DecimalPlaces = 4;
            this.myTollerance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.myTollerance.Location = new System.Drawing.Point(154, 8);
            this.myTollerance.Name = "myTollerance";
            this.myTollerance.Size = new System.Drawing.Size(115, 20);
            this.myTollerance.TabIndex = 6;
            this.myTollerance.Value = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.High;
            this.label3.Location = new System.Drawing.Point(8, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(140, 17);
            this.label3.TabIndex = 2;
            this.label3.Text = "LBL_ANGLE";
            this.label3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label3.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Theme1;
            // 
            // myAngle
            // 
            this.myAngle.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myAngle.Location = new System.Drawing.Point(154, 34);
            this.myAngle.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.myAngle.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.myAngle.Name = "myAngle";
            this.myAngle.Size = new System.Drawing.Size(115, 20);
            this.myAngle.TabIndex = 7;
            this.myAngle.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // FormCompareToFlash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 115);
            this.Name = "FormCompareToFlash";
            this.ShowDialogButtons = "Apply;Close;";
            this.Text = "FRM_COMPARE_TO_FLASH";
            this.myMainPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTollerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myAngle)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
