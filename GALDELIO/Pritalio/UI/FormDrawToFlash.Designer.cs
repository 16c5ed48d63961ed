namespace GALDELIO.Pritalio.UI
{
    partial class FormDrawToFlash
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cProLabel1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myApertureList = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(246, 71);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(246, 76);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(384, 97);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.cProLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myApertureList, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(246, 71);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cProLabel1
            // 
            this.cProLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cProLabel1.AutoSize = true;
            this.cProLabel1.BackColor = System.Drawing.Color.Transparent;
            this.cProLabel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cProLabel1.ForeColor = System.Drawing.Color.Black;
            this.cProLabel1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.cProLabel1.Location = new System.Drawing.Point(3, 27);
            this.cProLabel1.Name = "cProLabel1";
            this.cProLabel1.Size = new System.Drawing.Size(140, 17);
            this.cProLabel1.TabIndex = 0;
            this.cProLabel1.Text = "LBL_APERTURE_LIST";
            this.cProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.cProLabel1.UseScrollBar = false;
            this.cProLabel1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myApertureList
            // 
            this.myApertureList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myApertureList.BackColor = System.Drawing.Color.White;
            this.myApertureList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myApertureList.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myApertureList.FormattingEnabled = true;
            this.myApertureList.Location = new System.Drawing.Point(149, 25);
            this.myApertureList.Name = "myApertureList";
            this.myApertureList.Size = new System.Drawing.Size(94, 25);
            this.myApertureList.TabIndex = 1;
            this.myApertureList.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myApertureList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // FormDrawToFlash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 107);
            this.Name = "FormDrawToFlash";
            this.ShowDialogButtons = "OK;Close;";
            this.AcceptButton = this.myOkBtn;
            this.Text = "FRM_DRAW_TO_FLASH";
            this.myMainPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myApertureList;
    }
}
