namespace GALDELIO.Pritalio.UI
{
  using Properties;

  partial class FormConnection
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
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.myHelpText = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMachinesBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myMainPanel.SuspendLayout();
            tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(tableLayoutPanel);
            this.myMainPanel.Size = new System.Drawing.Size(480, 115);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 115);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(480, 180);
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.AutoSize = true;
            tableLayoutPanel.ColumnCount = 3;
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.99998F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.00002F));
            tableLayoutPanel.Controls.Add(this.myHelpText, 0, 0);
            tableLayoutPanel.Controls.Add(this.myMachinesBox, 0, 1);
            tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel.Size = new System.Drawing.Size(480, 115);
            tableLayoutPanel.TabIndex = 0;
            // 
            // myHelpText
            // 
            this.myHelpText.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myHelpText.AutoSize = true;
            this.myHelpText.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel.SetColumnSpan(this.myHelpText, 3);
            this.myHelpText.Font = new System.Drawing.Font("Arial", 9F);
            this.myHelpText.ForeColor = System.Drawing.Color.Black;
            this.myHelpText.IsLocalizable = true;
            this.myHelpText.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Label;
            this.myHelpText.Location = new System.Drawing.Point(3, 21);
            this.myHelpText.LocKey = "FormConnection.NoControl.myHelpText.text";
            this.myHelpText.Name = "myHelpText";
            this.myHelpText.Size = new System.Drawing.Size(474, 15);
            this.myHelpText.TabIndex = 0;
            this.myHelpText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myHelpText.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myHelpText.UseScrollBar = false;
            this.myHelpText.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Auto;
            // 
            // myMachinesBox
            // 
            this.myMachinesBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.myMachinesBox.BackColor = System.Drawing.Color.White;
            tableLayoutPanel.SetColumnSpan(this.myMachinesBox, 3);
            this.myMachinesBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myMachinesBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myMachinesBox.Font = new System.Drawing.Font("Arial", 9F);
            this.myMachinesBox.ForeColor = System.Drawing.Color.Black;
            this.myMachinesBox.FormattingEnabled = true;
            this.myMachinesBox.Location = new System.Drawing.Point(131, 60);
            this.myMachinesBox.Name = "myMachinesBox";
            this.myMachinesBox.Size = new System.Drawing.Size(217, 23);
            this.myMachinesBox.TabIndex = 1;
            this.myMachinesBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Auto;
            // 
            // FormConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.myCancelBtn;
            this.ClientSize = new System.Drawing.Size(486, 190);
            this.LocKey = "GALDELIO.Pritalio.UI.FormConnection.FormConnection.text";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnection";
            this.Resizable = false;
            this.ShowDialogButtons = "OkCancelApply";
            this.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Auto;
            this.ApplyPressed += new System.EventHandler(this.onDisconnectButtonClicked);
            this.OkPressed += new System.EventHandler(this.onConnectButtonClicked);
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private Core.UI.Common.CoreResources.Controls.CProLabel myHelpText;
    private Core.UI.Common.CoreResources.Controls.CProComboBox myMachinesBox;
  }
}
