namespace GALDELIO.Pritalio.UI
{
	partial class FormMaterialProperties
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
			GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myInfoLabel;
			GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myWidthLabel;
			GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myHeightLabel;
			GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myDepthLabel;
			System.Windows.Forms.FlowLayoutPanel myButtonPanel;
			this.myCancelBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myOKBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.myDepthUpDown = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			this.myMaterialsCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
			this.cProLabel5 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			this.myDefaultCheckBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
			this.myWidthUpDown = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			this.myHeightUpDown = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
			myInfoLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			myWidthLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			myHeightLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			myDepthLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
			myButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.myBaseMainPanel.SuspendLayout();
			myButtonPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myWidthUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myDepthUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myHeightUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Controls.Add(this.tableLayoutPanel1);
			this.myBaseMainPanel.Size = new System.Drawing.Size(344, 270);
			// 
			// myInfoLabel
			// 
			myInfoLabel.AutoSize = true;
			myInfoLabel.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.SetColumnSpan(myInfoLabel, 2);
			myInfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			myInfoLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
			myInfoLabel.ForeColor = System.Drawing.Color.Black;
			myInfoLabel.IsLocalizable = true;
			myInfoLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.bold;
			myInfoLabel.Location = new System.Drawing.Point(15, 12);
			myInfoLabel.LocKey = "";
			myInfoLabel.Name = "myInfoLabel";
			myInfoLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
			myInfoLabel.Size = new System.Drawing.Size(314, 46);
			myInfoLabel.LocKey = "LOCKEY_MATERIAL_INFO";
			myInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			myInfoLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			myInfoLabel.UseScrollBar = false;
			myInfoLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			// 
			// myWidthLabel
			// 
			myWidthLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			myWidthLabel.AutoSize = true;
			myWidthLabel.BackColor = System.Drawing.Color.Transparent;
			myWidthLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
			myWidthLabel.ForeColor = System.Drawing.Color.Black;
			myWidthLabel.IsLocalizable = true;
			myWidthLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.bold;
			myWidthLabel.Location = new System.Drawing.Point(15, 124);
			myWidthLabel.LocKey = "";
			myWidthLabel.Name = "myWidthLabel";
			myWidthLabel.Size = new System.Drawing.Size(78, 15);
			myWidthLabel.LocKey = "LOCKEY_MATERIAL_WIDTH";
			myWidthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			myWidthLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			myWidthLabel.UseScrollBar = false;
			myWidthLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			// 
			// myHeightLabel
			// 
			myHeightLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			myHeightLabel.AutoSize = true;
			myHeightLabel.BackColor = System.Drawing.Color.Transparent;
			myHeightLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
			myHeightLabel.ForeColor = System.Drawing.Color.Black;
			myHeightLabel.IsLocalizable = true;
			myHeightLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.bold;
			myHeightLabel.Location = new System.Drawing.Point(15, 96);
			myHeightLabel.LocKey = "";
			myHeightLabel.Name = "myHeightLabel";
			myHeightLabel.Size = new System.Drawing.Size(82, 15);
			myHeightLabel.LocKey = "LOCKEY_MATERIAL_HEIGHT";
			myHeightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			myHeightLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			myHeightLabel.UseScrollBar = false;
			myHeightLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			// 
			// myDepthLabel
			// 
			myDepthLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			myDepthLabel.AutoSize = true;
			myDepthLabel.BackColor = System.Drawing.Color.Transparent;
			myDepthLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
			myDepthLabel.ForeColor = System.Drawing.Color.Black;
			myDepthLabel.IsLocalizable = true;
			myDepthLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.bold;
			myDepthLabel.Location = new System.Drawing.Point(15, 152);
			myDepthLabel.LocKey = "";
			myDepthLabel.Name = "myDepthLabel";
			myDepthLabel.Size = new System.Drawing.Size(76, 15);
			myDepthLabel.LocKey = "LOCKEY_MATERIAL_DEPTH";
			myDepthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			myDepthLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			myDepthLabel.UseScrollBar = false;
			myDepthLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			// 
			// myButtonPanel
			// 
			myButtonPanel.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(myButtonPanel, 2);
			myButtonPanel.Controls.Add(this.myCancelBtn);
			myButtonPanel.Controls.Add(this.myOKBtn);
			myButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			myButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			myButtonPanel.Location = new System.Drawing.Point(12, 201);
			myButtonPanel.Margin = new System.Windows.Forms.Padding(0);
			myButtonPanel.Name = "myButtonPanel";
			myButtonPanel.Size = new System.Drawing.Size(320, 43);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.myDepthUpDown, 1, 4);
			this.tableLayoutPanel1.Controls.Add(myInfoLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(myDepthLabel, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.myMaterialsCombo, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.cProLabel5, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.myDefaultCheckBox, 0, 5);
			this.tableLayoutPanel1.Controls.Add(myButtonPanel, 0, 6);
			this.tableLayoutPanel1.Controls.Add(myHeightLabel, 0, 2);
			this.tableLayoutPanel1.Controls.Add(myWidthLabel, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.myWidthUpDown, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.myHeightUpDown, 1, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 26);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(12, 12, 12, 0);
			this.tableLayoutPanel1.RowCount = 7;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(344, 244);
			// 
			// myWidthUpDown
			// 
			this.myWidthUpDown.BackColor = System.Drawing.Color.White;
			this.myWidthUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myWidthUpDown.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.myWidthUpDown.ForeColor = System.Drawing.Color.Black;
			this.myWidthUpDown.Increment = 1D;
			this.myWidthUpDown.Location = new System.Drawing.Point(103, 121);
			this.myWidthUpDown.Maximum = 1000D;
			this.myWidthUpDown.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
			this.myWidthUpDown.Minimum = 0D;
			this.myWidthUpDown.Name = "myWidthUpDown";
			this.myWidthUpDown.Size = new System.Drawing.Size(226, 22);
			this.myWidthUpDown.TabIndex = 2;
			this.myWidthUpDown.UserValue = 100D;
			this.myWidthUpDown.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			this.myWidthUpDown.ValueChanged += new System.EventHandler(this.onValuesChanged);
			// 
			// myDepthUpDown
			// 
			this.myDepthUpDown.BackColor = System.Drawing.Color.White;
			this.myDepthUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myDepthUpDown.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.myDepthUpDown.ForeColor = System.Drawing.Color.Black;
			this.myDepthUpDown.Increment = 1D;
			this.myDepthUpDown.Location = new System.Drawing.Point(103, 149);
			this.myDepthUpDown.Maximum = 1000D;
			this.myDepthUpDown.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
			this.myDepthUpDown.Minimum = 0D;
			this.myDepthUpDown.Name = "myDepthUpDown";
			this.myDepthUpDown.Size = new System.Drawing.Size(226, 22);
			this.myDepthUpDown.TabIndex = 3;
			this.myDepthUpDown.UserValue = 10D;
			this.myDepthUpDown.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			this.myDepthUpDown.ValueChanged += new System.EventHandler(this.onValuesChanged);
			// 
			// myHeightUpDown
			// 
			this.myHeightUpDown.BackColor = System.Drawing.Color.White;
			this.myHeightUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myHeightUpDown.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.myHeightUpDown.ForeColor = System.Drawing.Color.Black;
			this.myHeightUpDown.Increment = 1D;
			this.myHeightUpDown.Location = new System.Drawing.Point(103, 93);
			this.myHeightUpDown.Maximum = 1000D;
			this.myHeightUpDown.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
			this.myHeightUpDown.Minimum = 0D;
			this.myHeightUpDown.Name = "myHeightUpDown";
			this.myHeightUpDown.Size = new System.Drawing.Size(226, 22);
			this.myHeightUpDown.TabIndex = 1;
			this.myHeightUpDown.UserValue = 100D;
			this.myHeightUpDown.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			this.myHeightUpDown.ValueChanged += new System.EventHandler(this.onValuesChanged);
			// 
			// myMaterialsCombo
			// 
			this.myMaterialsCombo.BackColor = System.Drawing.Color.White;
			this.myMaterialsCombo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myMaterialsCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.myMaterialsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.myMaterialsCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.myMaterialsCombo.ForeColor = System.Drawing.Color.Black;
			this.myMaterialsCombo.FormattingEnabled = true;
			this.myMaterialsCombo.Location = new System.Drawing.Point(103, 61);
			this.myMaterialsCombo.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
			this.myMaterialsCombo.Name = "myMaterialsCombo";
			this.myMaterialsCombo.Size = new System.Drawing.Size(226, 23);
			this.myMaterialsCombo.TabIndex = 0;
			this.myMaterialsCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			this.myMaterialsCombo.SelectedIndexChanged += new System.EventHandler(this.onValuesChanged);
			// 
			// cProLabel5
			// 
			this.cProLabel5.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cProLabel5.AutoSize = true;
			this.cProLabel5.BackColor = System.Drawing.Color.Transparent;
			this.cProLabel5.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.cProLabel5.ForeColor = System.Drawing.Color.Black;
			this.cProLabel5.IsLocalizable = true;
			this.cProLabel5.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.bold;
			this.cProLabel5.Location = new System.Drawing.Point(15, 66);
			this.cProLabel5.LocKey = "";
			this.cProLabel5.Name = "cProLabel5";
			this.cProLabel5.Size = new System.Drawing.Size(67, 15);
			this.cProLabel5.LocKey = "C4401002655";
			this.cProLabel5.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.cProLabel5.UseScrollBar = false;
			this.cProLabel5.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			// 
			// myCancelBtn
			// 
			this.myCancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myCancelBtn.AutoSize = true;
			this.myCancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.myCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.myCancelBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.myCancelBtn.FillColor = System.Drawing.Color.White;
			this.myCancelBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.myCancelBtn.ForeColor = System.Drawing.Color.Black;
			this.myCancelBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.myCancelBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.myCancelBtn.IsLocalizable = true;
			this.myCancelBtn.Location = new System.Drawing.Point(197, 7);
			this.myCancelBtn.LocKey = "";
			this.myCancelBtn.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
			this.myCancelBtn.Name = "myCancelBtn";
			this.myCancelBtn.PrimaryButton = false;
			this.myCancelBtn.Size = new System.Drawing.Size(120, 29);
			this.myCancelBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
			this.myCancelBtn.TabIndex = 6;
			this.myCancelBtn.LocKey = "C039069013";
			this.myCancelBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myCancelBtn.UseVisualStyleBackColor = false;
			this.myCancelBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			// 
			// myOKBtn
			// 
			this.myOKBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.myOKBtn.AutoSize = true;
			this.myOKBtn.BackColor = System.Drawing.Color.Transparent;
			this.myOKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.myOKBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.myOKBtn.FillColor = System.Drawing.Color.White;
			this.myOKBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.myOKBtn.ForeColor = System.Drawing.Color.White;
			this.myOKBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.myOKBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.myOKBtn.IsLocalizable = true;
			this.myOKBtn.Location = new System.Drawing.Point(71, 7);
			this.myOKBtn.LocKey = "";
			this.myOKBtn.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
			this.myOKBtn.Name = "myOKBtn";
			this.myOKBtn.PrimaryButton = true;
			this.myOKBtn.Size = new System.Drawing.Size(120, 29);
			this.myOKBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
			this.myOKBtn.TabIndex = 5;
			this.myOKBtn.LocKey = "C07352520249";
			this.myOKBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myOKBtn.UseVisualStyleBackColor = false;
			this.myOKBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			// 
			// myDefaultCheckBox
			// 
			this.myDefaultCheckBox.AutoSize = true;
			this.myDefaultCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.myDefaultCheckBox.ButtonCheckedColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.myDefaultCheckBox.ButtonContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
			this.tableLayoutPanel1.SetColumnSpan(this.myDefaultCheckBox, 2);
			this.myDefaultCheckBox.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
			this.myDefaultCheckBox.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.myDefaultCheckBox.ForeColor = System.Drawing.Color.Black;
			this.myDefaultCheckBox.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
			this.myDefaultCheckBox.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
			this.myDefaultCheckBox.Location = new System.Drawing.Point(17, 177);
			this.myDefaultCheckBox.LocKey = "";
			this.myDefaultCheckBox.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
			this.myDefaultCheckBox.Name = "myDefaultCheckBox";
			this.myDefaultCheckBox.Size = new System.Drawing.Size(126, 21);
			this.myDefaultCheckBox.TabIndex = 4;
			this.myDefaultCheckBox.LocKey = "C0165603799";
			this.myDefaultCheckBox.UseVisualStyleBackColor = false;
			this.myDefaultCheckBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
			// 
			// FormMaterialProperties
			// 
			this.AcceptButton = this.myOKBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(350, 280);
			this.Name = "FormMaterialProperties";
			this.Resizable = false;
			this.ShowIcon = false;
			this.LocKey = "C13549838897";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onFormClosing);
			this.myBaseMainPanel.ResumeLayout(false);
			myButtonPanel.ResumeLayout(false);
			myButtonPanel.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.myWidthUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myDepthUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myHeightUpDown)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myWidthUpDown;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myDepthUpDown;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myHeightUpDown;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myMaterialsCombo;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel cProLabel5;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCancelBtn;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myOKBtn;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myDefaultCheckBox;
 	}
}
