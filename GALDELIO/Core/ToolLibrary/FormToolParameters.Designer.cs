namespace GALDELIO.Core.ToolLibrary
{
  partial class FormToolParameters
  {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing 
                && (components != null))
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
			this.m_lstToolsParameters = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView();
			this.m_propGridToolParameters = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProPropertyGrid();
			this.m_bOK = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.m_btnCancel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.m_btnCopy = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.m_btnPaste = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.btnNewMaterial = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_allToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_validToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_invalidToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
			// 
			// m_lstToolsParameters
			// 
			this.m_lstToolsParameters.BackColor = System.Drawing.SystemColors.Window;
			this.m_lstToolsParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.m_lstToolsParameters.ForeColor = System.Drawing.Color.Black;
			this.m_lstToolsParameters.FullRowSelect = true;
			this.m_lstToolsParameters.GridLines = true;
			this.m_lstToolsParameters.Location = new System.Drawing.Point(11, 68);
			this.m_lstToolsParameters.Name = "m_lstToolsParameters";
			this.m_lstToolsParameters.OwnerDraw = true;
			this.m_lstToolsParameters.Size = new System.Drawing.Size(376, 439);
			this.m_lstToolsParameters.TabIndex = 3;
			this.m_lstToolsParameters.UseCompatibleStateImageBehavior = false;
			this.m_lstToolsParameters.View = System.Windows.Forms.View.Details;
			this.m_lstToolsParameters.SelectedIndexChanged += new System.EventHandler(this.m_lstToolsParameters_SelectedIndexChanged);
			this.m_lstToolsParameters.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_lstToolsParameters_ItemChecked);
			this.m_lstToolsParameters.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lstToolsParameters_ColumnClick);
			this.m_lstToolsParameters.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.m_lstToolsParameters_GiveFeedback);
			// 
			// m_propGridToolParameters
			// 
			this.m_propGridToolParameters.Location = new System.Drawing.Point(394, 68);
			this.m_propGridToolParameters.Name = "m_propGridToolParameters";
			this.m_propGridToolParameters.Size = new System.Drawing.Size(299, 439);
			this.m_propGridToolParameters.TabIndex = 4;
			// 
			// m_bOK
			// 
			this.m_bOK.BackColor = System.Drawing.Color.Transparent;
			this.m_bOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.m_bOK.ForeColor = System.Drawing.Color.White;
			this.m_bOK.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.m_bOK.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.m_bOK.Location = new System.Drawing.Point(537, 513);
			this.m_bOK.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
			this.m_bOK.Name = "m_bOK";
			this.m_bOK.Size = new System.Drawing.Size(75, 23);
			this.m_bOK.TabIndex = 8;
			this.m_bOK.Text = "OK";
			this.m_bOK.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_bOK.UseVisualStyleBackColor = true;
			this.m_bOK.Click += new System.EventHandler(this.m_bOK_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.m_btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.m_btnCancel.ForeColor = System.Drawing.Color.White;
			this.m_btnCancel.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.m_btnCancel.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.m_btnCancel.Location = new System.Drawing.Point(618, 513);
			this.m_btnCancel.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 9;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// m_btnCopy
			// 
			this.m_btnCopy.BackColor = System.Drawing.Color.Transparent;
			this.m_btnCopy.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.m_btnCopy.ForeColor = System.Drawing.Color.White;
			this.m_btnCopy.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.m_btnCopy.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.m_btnCopy.Location = new System.Drawing.Point(12, 513);
			this.m_btnCopy.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
			this.m_btnCopy.Name = "m_btnCopy";
			this.m_btnCopy.Size = new System.Drawing.Size(111, 23);
			this.m_btnCopy.TabIndex = 10;
			this.m_btnCopy.Text = "Copy";
			this.m_btnCopy.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_btnCopy.UseVisualStyleBackColor = true;
			this.m_btnCopy.Click += new System.EventHandler(this.m_btnCopy_Click);
			// 
			// m_btnPaste
			// 
			this.m_btnPaste.BackColor = System.Drawing.Color.Transparent;
			this.m_btnPaste.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.m_btnPaste.ForeColor = System.Drawing.Color.White;
			this.m_btnPaste.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.m_btnPaste.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.m_btnPaste.Location = new System.Drawing.Point(148, 513);
			this.m_btnPaste.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
			this.m_btnPaste.Name = "m_btnPaste";
			this.m_btnPaste.Size = new System.Drawing.Size(111, 23);
			this.m_btnPaste.TabIndex = 11;
			this.m_btnPaste.Text = "Paste";
			this.m_btnPaste.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.m_btnPaste.UseVisualStyleBackColor = true;
			this.m_btnPaste.Click += new System.EventHandler(this.m_btnPaste_Click);
			// 
			// btnNewMaterial
			// 
			this.btnNewMaterial.BackColor = System.Drawing.Color.Transparent;
			this.btnNewMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.btnNewMaterial.ForeColor = System.Drawing.Color.White;
			this.btnNewMaterial.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.btnNewMaterial.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.btnNewMaterial.Location = new System.Drawing.Point(276, 513);
			this.btnNewMaterial.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
			this.btnNewMaterial.Name = "btnNewMaterial";
			this.btnNewMaterial.Size = new System.Drawing.Size(111, 23);
			this.btnNewMaterial.TabIndex = 12;
			this.btnNewMaterial.Text = "New Material";
			this.btnNewMaterial.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.btnNewMaterial.UseVisualStyleBackColor = true;
			this.btnNewMaterial.Click += new System.EventHandler(this.btnNewMaterial_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(3, 27);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(49, 24);
            this.menuStrip1.TabIndex = 13;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_allToolToolStripMenuItem,
            this.m_validToolsToolStripMenuItem,
            this.m_invalidToolsToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // m_allToolToolStripMenuItem
            // 
            this.m_allToolToolStripMenuItem.Checked = true;
            this.m_allToolToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_allToolToolStripMenuItem.Name = "m_allToolToolStripMenuItem";
            this.m_allToolToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.m_allToolToolStripMenuItem.Text = "All Tools";
            this.m_allToolToolStripMenuItem.Click += new System.EventHandler(this.allToolToolStripMenuItem_Click);
            // 
            // m_validToolsToolStripMenuItem
            // 
            this.m_validToolsToolStripMenuItem.Name = "m_validToolsToolStripMenuItem";
            this.m_validToolsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.m_validToolsToolStripMenuItem.Text = "Valid Tools";
            this.m_validToolsToolStripMenuItem.Click += new System.EventHandler(this.validToolsToolStripMenuItem_Click);
            // 
            // m_invalidToolsToolStripMenuItem
            // 
            this.m_invalidToolsToolStripMenuItem.Name = "m_invalidToolsToolStripMenuItem";
            this.m_invalidToolsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.m_invalidToolsToolStripMenuItem.Text = "Invalid Tools";
            this.m_invalidToolsToolStripMenuItem.Click += new System.EventHandler(this.invalidToolsToolStripMenuItem_Click);
            // 
            // FormToolParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 553);
			this.Controls.Add(this.btnNewMaterial);
            this.Controls.Add(this.m_btnPaste);
            this.Controls.Add(this.m_btnCopy);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_bOK);
            this.Controls.Add(this.m_propGridToolParameters);
            this.Controls.Add(this.m_lstToolsParameters);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(8000, 8000);
            this.MinimizeBox = false;
            this.Name = "FormToolParameters";
            this.Text = "Z-Speed_Calculator";
            this.Load += new System.EventHandler(this.FormToolParameters_Load);
            this.Controls.SetChildIndex(this.menuStrip1, 0);
            this.Controls.SetChildIndex(this.m_lstToolsParameters, 0);
            this.Controls.SetChildIndex(this.m_propGridToolParameters, 0);
            this.Controls.SetChildIndex(this.m_bOK, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.m_btnCopy, 0);
            this.Controls.SetChildIndex(this.m_btnPaste, 0);
            this.Controls.SetChildIndex(this.btnNewMaterial, 0);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView m_lstToolsParameters;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProPropertyGrid m_propGridToolParameters;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_bOK;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_btnCancel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_btnCopy;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_btnPaste;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton btnNewMaterial;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_allToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_validToolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_invalidToolsToolStripMenuItem;

        public void ShowTestGui()
        {
            this.ShowDialog();
        }

	}
}
