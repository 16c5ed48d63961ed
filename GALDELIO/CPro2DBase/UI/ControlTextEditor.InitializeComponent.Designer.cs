namespace GALDELIO.CPro2DBase.UI
{
    partial class ControlTextEditor
    {
        private void InitializeComponent()
        {
            this.myMainTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.myFontCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.mySizeSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myEncodingCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myBoldChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myItalicChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myUnderlineChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myStrikeoutChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myTextArea = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRichTextBox();
            this.myInfoLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMainTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeSpn)).BeginInit();
            this.SuspendLayout();
            // 
            // myMainTableLayout
            // 
            this.myMainTableLayout.AutoSize = true;
            this.myMainTableLayout.ColumnCount = 7;
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37F));
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myMainTableLayout.Controls.Add(this.myFontCombo, 0, 0);
            this.myMainTableLayout.Controls.Add(this.mySizeSpn, 1, 0);
            this.myMainTableLayout.Controls.Add(this.myEncodingCombo, 2, 0);
            this.myMainTableLayout.Controls.Add(this.myBoldChk, 3, 0);
            this.myMainTableLayout.Controls.Add(this.myItalicChk, 4, 0);
            this.myMainTableLayout.Controls.Add(this.myUnderlineChk, 5, 0);
            this.myMainTableLayout.Controls.Add(this.myStrikeoutChk, 6, 0);
            this.myMainTableLayout.Controls.Add(this.myTextArea, 0, 1);
            this.myMainTableLayout.Controls.Add(this.myInfoLabel, 0, 2);
            this.myMainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.myMainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.myMainTableLayout.Name = "myMainTableLayout";
            this.myMainTableLayout.RowCount = 3;
            this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myMainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myMainTableLayout.Size = new System.Drawing.Size(505, 285);
            this.myMainTableLayout.TabIndex = 35;
            // 
            // myFontCombo
            // 
            this.myFontCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myFontCombo.BackColor = System.Drawing.Color.White;
            this.myFontCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myFontCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myFontCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myFontCombo.ForeColor = System.Drawing.Color.Black;
            this.myFontCombo.FormattingEnabled = true;
            this.myFontCombo.Location = new System.Drawing.Point(3, 3);
            this.myFontCombo.Name = "myFontCombo";
            this.myFontCombo.Size = new System.Drawing.Size(136, 24);
            this.myFontCombo.TabIndex = 0;
            this.myFontCombo.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // mySizeSpn
            // 
            this.mySizeSpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mySizeSpn.BackColor = System.Drawing.Color.White;
            this.mySizeSpn.Font = new System.Drawing.Font("Segoe UI", 10.25F);
            this.mySizeSpn.ForeColor = System.Drawing.Color.Black;
            this.mySizeSpn.Increment = 0.001D;
            this.mySizeSpn.Location = new System.Drawing.Point(145, 3);
            this.mySizeSpn.Maximum = 100D;
            this.mySizeSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Milli;
            this.mySizeSpn.Minimum = 0.001D;
            this.mySizeSpn.Name = "mySizeSpn";
            this.mySizeSpn.Size = new System.Drawing.Size(82, 24);
            this.mySizeSpn.TabIndex = 1;
            this.mySizeSpn.Value = 10D;
            this.mySizeSpn.UsedRange = GALDELIO.Core.Utility.ValueRangeType.Full;
            this.mySizeSpn.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myEncodingCombo
            // 
            this.myEncodingCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myEncodingCombo.BackColor = System.Drawing.Color.White;
            this.myEncodingCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myEncodingCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myEncodingCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myEncodingCombo.ForeColor = System.Drawing.Color.Black;
            this.myEncodingCombo.FormattingEnabled = true;
            this.myEncodingCombo.Location = new System.Drawing.Point(233, 3);
            this.myEncodingCombo.Name = "myEncodingCombo";
            this.myEncodingCombo.Size = new System.Drawing.Size(148, 24);
            this.myEncodingCombo.TabIndex = 2;
            this.myEncodingCombo.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myBoldChk
            // 
            this.myBoldChk.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myBoldChk.Appearance = System.Windows.Forms.Appearance.Button;
            this.myBoldChk.BackColor = System.Drawing.Color.Transparent;
            this.myBoldChk.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myBoldChk.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myBoldChk.FocusColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myBoldChk.Font = new System.Drawing.Font("Webdings", 9F);
            this.myBoldChk.ForeColor = System.Drawing.Color.Black;
            this.myBoldChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myBoldChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myBoldChk.Location = new System.Drawing.Point(387, 3);
            this.myBoldChk.ToolTipText = "";
            this.myBoldChk.Name = "myBoldChk";
            this.myBoldChk.Size = new System.Drawing.Size(24, 24);
            this.myBoldChk.TabIndex = 3;
            this.myBoldChk.Text = "f";
            this.myBoldChk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myBoldChk.ThemeColoring = false;
            this.myBoldChk.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myItalicChk
            // 
            this.myItalicChk.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myItalicChk.Appearance = System.Windows.Forms.Appearance.Button;
            this.myItalicChk.BackColor = System.Drawing.Color.Transparent;
            this.myItalicChk.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myItalicChk.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myItalicChk.FocusColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myItalicChk.Font = new System.Drawing.Font("Webdings", 9F);
            this.myItalicChk.ForeColor = System.Drawing.Color.Black;
            this.myItalicChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myItalicChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myItalicChk.Location = new System.Drawing.Point(417, 3);
            this.myItalicChk.ToolTipText = "";
            this.myItalicChk.Name = "myItalicChk";
            this.myItalicChk.Size = new System.Drawing.Size(24, 24);
            this.myItalicChk.TabIndex = 4;
            this.myItalicChk.Text = "j";
            this.myItalicChk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myItalicChk.ThemeColoring = false;
            this.myItalicChk.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myUnderlineChk
            // 
            this.myUnderlineChk.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myUnderlineChk.Appearance = System.Windows.Forms.Appearance.Button;
            this.myUnderlineChk.BackColor = System.Drawing.Color.Transparent;
            this.myUnderlineChk.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myUnderlineChk.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myUnderlineChk.FocusColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myUnderlineChk.Font = new System.Drawing.Font("Webdings", 9F);
            this.myUnderlineChk.ForeColor = System.Drawing.Color.Black;
            this.myUnderlineChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myUnderlineChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myUnderlineChk.Location = new System.Drawing.Point(447, 3);
            this.myUnderlineChk.ToolTipText = "";
            this.myUnderlineChk.Name = "myUnderlineChk";
            this.myUnderlineChk.Size = new System.Drawing.Size(24, 24);
            this.myUnderlineChk.TabIndex = 5;
            this.myUnderlineChk.Text = "u";
            this.myUnderlineChk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myUnderlineChk.ThemeColoring = false;
            this.myUnderlineChk.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myStrikeoutChk
            // 
            this.myStrikeoutChk.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myStrikeoutChk.Appearance = System.Windows.Forms.Appearance.Button;
            this.myStrikeoutChk.BackColor = System.Drawing.Color.Transparent;
            this.myStrikeoutChk.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myStrikeoutChk.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myStrikeoutChk.FocusColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myStrikeoutChk.Font = new System.Drawing.Font("Webdings", 9F);
            this.myStrikeoutChk.ForeColor = System.Drawing.Color.Black;
            this.myStrikeoutChk.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myStrikeoutChk.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myStrikeoutChk.Location = new System.Drawing.Point(477, 3);
            this.myStrikeoutChk.ToolTipText = "";
            this.myStrikeoutChk.Name = "myStrikeoutChk";
            this.myStrikeoutChk.Size = new System.Drawing.Size(24, 24);
            this.myStrikeoutChk.TabIndex = 6;
            this.myStrikeoutChk.Text = "Y";
            this.myStrikeoutChk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myStrikeoutChk.ThemeColoring = false;
            this.myStrikeoutChk.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // myTextArea
            // 
            this.myTextArea.BackColor = System.Drawing.Color.White;
            this.myMainTableLayout.SetColumnSpan(this.myTextArea, 7);
            this.myTextArea.DetectUrls = false;
            this.myTextArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTextArea.Font = new System.Drawing.Font("Verdana", 9F);
            this.myTextArea.ForeColor = System.Drawing.Color.Black;
            this.myTextArea.HideSelection = false;
            this.myTextArea.Location = new System.Drawing.Point(3, 33);
            this.myTextArea.ToolTipText = "";
            this.myTextArea.MaxLength = 1000;
            this.myTextArea.Name = "myTextArea";
            this.myTextArea.Size = new System.Drawing.Size(499, 234);
            this.myTextArea.TabIndex = 7;
            this.myTextArea.Text = "";
            this.myTextArea.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            this.myTextArea.ThemeColoring = false;
            // 
            // myInfoLabel
            // 
            this.myInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.myInfoLabel.AutoSize = true;
            this.myInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.myMainTableLayout.SetColumnSpan(this.myInfoLabel, 7);
            this.myInfoLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myInfoLabel.ForeColor = System.Drawing.Color.Black;
            this.myInfoLabel.DoubleBuffered = false;
            this.myInfoLabel.Type = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Normal;
            this.myInfoLabel.Location = new System.Drawing.Point(3, 270);
            this.myInfoLabel.ToolTipText = "";
            this.myInfoLabel.Name = "myInfoLabel";
            this.myInfoLabel.Size = new System.Drawing.Size(499, 15);
            this.myInfoLabel.TabIndex = 8;
            this.myInfoLabel.Text = "Reload with specified Encoding";
            this.myInfoLabel.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.myInfoLabel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myInfoLabel.ThemeColoring = false;
            this.myInfoLabel.StyleTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Default;
            // 
            // ControlTextEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.myMainTableLayout);
            this.Name = "ControlTextEditor";
            this.Size = new System.Drawing.Size(505, 285);
            this.myMainTableLayout.ResumeLayout(false);
            this.myMainTableLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mySizeSpn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
