namespace GALDELIO.Pritalio.UI
{
    partial class FormCameraSelection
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myInfoLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myCameraTypes = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // myMainPanel
            //
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(358, 97);
            //
            // myUserBtnPanel
            //
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 97);
            //
            // myBaseMainPanel
            //
            this.myBaseMainPanel.Size = new System.Drawing.Size(358, 162);
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.myInfoLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myCameraTypes, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(358, 92);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // myInfoLabel
            //
            this.myInfoLabel.AutoSize = true;
            this.myInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.myInfoLabel.Font = new System.Drawing.Font("Arial", 9F);
            this.myInfoLabel.ForeColor = System.Drawing.Color.Black;
            this.myInfoLabel.IsLocalizable = true;
            this.myInfoLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myInfoLabel.Location = new System.Drawing.Point(6, 6);
            this.myInfoLabel.LocKey = "cameraSelectionText";
            this.myInfoLabel.Margin = new System.Windows.Forms.Padding(6);
            this.myInfoLabel.Name = "myInfoLabel";
            this.myInfoLabel.Padding = new System.Windows.Forms.Padding(3);
            this.myInfoLabel.Size = new System.Drawing.Size(71, 21);
            this.myInfoLabel.TabIndex = 0;
            this.myInfoLabel.Text = "cameraSelectionText";
            this.myInfoLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myInfoLabel.UseScrollBar = false;
            this.myInfoLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.SmartTechnology;
            //
            // myCameraTypes
            //
            this.myCameraTypes.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.myCameraTypes.BackColor = System.Drawing.Color.White;
            this.myCameraTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myCameraTypes.Font = new System.Drawing.Font("Arial", 9F);
            this.myCameraTypes.ForeColor = System.Drawing.Color.Black;
            this.myCameraTypes.FormattingEnabled = true;
            this.myCameraTypes.Location = new System.Drawing.Point(119, 49);
            this.myCameraTypes.Margin = new System.Windows.Forms.Padding(6);
            this.myCameraTypes.Name = "myCameraTypes";
            this.myCameraTypes.Size = new System.Drawing.Size(120, 24);
            this.myCameraTypes.TabIndex = 1;
            this.myCameraTypes.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.SmartTechnology;
            //
            // FormCameraSelection
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(364, 172);
            this.Name = "FormCameraSelection";
            this.LocKey = "captions.powermate.CameraSelection";
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myInfoLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myCameraTypes;
    }
}
