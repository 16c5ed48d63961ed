#region Using directives

using System;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
#endregion

namespace GALDELIO.Pritalio.UI
{
  partial class FormNewAperture 
  {
    /// <summary>
    ///  Required by the Designer
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Methods

    /// <summary>
    /// Dispose all resources used by the form
    /// </summary>
    /// <param name="disposing">Bool value whether container shold be dispsed</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() 
    {
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myNameLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myListCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.label2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
      this.myNameEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();

      this.myMainPanel.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();

      this.SuspendLayout();

      //
      // myMainPanel
      //
      this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
      this.myMainPanel.Size = new System.Drawing.Size(310, 79);
      //
      // myUserBtnPanel
      //
      this.myUserBtnPanel.Location = new System.Drawing.Point(310, 78);

      //
      // myBaseMainPanel
      //
      this.myBaseMainPanel.Size = new System.Drawing.Size(494, 105);

      //
      // myNameLabel
      //
      myNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      myNameLabel.AutoSize = true;
      myNameLabel.BackColor = System.Drawing.Color.Transparent;
      myNameLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
      myNameLabel.ForeColor = System.Drawing.Color.Black;
      myNameLabel.IsLocalizable = true;
      myNameLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Name;
      myNameLabel.Location = new System.Drawing.Point(3, 7);
      myNameLabel.LocKey = "";
      myNameLabel.Name = "label1";
      myNameLabel.Size = new System.Drawing.Size(126, 15);
      myNameLabel.TabIndex = 1;
      myNameLabel.Text = "LBL_APERTURE_NAME";
      myNameLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      myNameLabel.UseScrollBar = false;
      myNameLabel.VisualTheme = StyleTheme.Office2010;

      //
      // tableLayoutPanel1
      //
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(myNameLabel, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.myNameEdt, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.myListCombo, 1, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(310, 79);
      this.tableLayoutPanel1.TabIndex = 0;

      //
      // label2
      //
      this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.label2.ForeColor = System.Drawing.Color.Black;
      this.label2.IsLocalizable = true;
      this.label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.Name;
      this.label2.Location = new System.Drawing.Point(3, 36);
      this.label2.LocKey = "";
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(114, 15);
      this.label2.TabIndex = 2;
      this.label2.Text = "LBL_APERTURE_LIST";
      this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.label2.UseScrollBar = false;
      this.label2.VisualTheme = StyleTheme.Office2010;

      //
      // myNameEdt
      //
      this.myNameEdt.BackColor = System.Drawing.Color.White;
      this.myNameEdt.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myNameEdt.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myNameEdt.ForeColor = System.Drawing.Color.Black;
      this.myNameEdt.Location = new System.Drawing.Point(135, 3);
      this.myNameEdt.LocKey = "";
      this.myNameEdt.Name = "myNameEdt";
      this.myNameEdt.Size = new System.Drawing.Size(172, 23);
      this.myNameEdt.TabIndex = 4;
      this.myNameEdt.Text = "D10";
      this.myNameEdt.VisualTheme = StyleTheme.Office2010;

      //
      //myListCombo
      //
      this.myListCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.myListCombo.BackColor = System.Drawing.Color.White;
      this.myListCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.myListCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.myListCombo.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myListCombo.ForeColor = System.Drawing.Color.Black;
      this.myListCombo.FormattingEnabled = true;
      this.myListCombo.Items.AddRange(new object[] {
            "[!]_IT_DEFAULT"});
      this.myListCombo.Location = new System.Drawing.Point(135, 32);
      this.myListCombo.Name = "myListCombo";
      this.myListCombo.Size = new System.Drawing.Size(172, 24);
      this.myListCombo.TabIndex = 3;
      this.myListCombo.VisualTheme = StyleTheme.Office2010;
      this.myListCombo.SelectedIndexChanged += new System.EventHandler(this.onApertureListChanged);

      //
      // this
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.myCloseBtn;
      this.ClientSize = new System.Drawing.Size(500, 115);
      this.MaximumSize = new System.Drawing.Size(580, 115);
      this.Name = "FormNewAperture";
      this.ShowDialogButtons = "Apply;Close;";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = "FRM_NEW_APERTURE";
      this.myMainPanel.ResumeLayout(false);
      this.myMainPanel.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label2;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myListCombo;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myNameEdt;
  }
}
