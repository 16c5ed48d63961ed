/*
 * Builds a polyline-creation dialog on top of FormCreateGeomBase. It adds a row with set-point and
 * remove-point buttons to the inherited user button panel, and switches on start point, end point,
 * arc and width inputs in the inherited geometry control. The form forwards clicks on those
 * buttons as SetPointClicked and RemovePointClicked, so subscribers decide what each click does.
 */
using GALDELIO.Core.UI.Common.CoreResources;
using System;

namespace GALDELIO.CPro2DBase.UI
{
  #region FormCretePolyline
  /// <summary>
  /// This form creates polyline element
  /// </summary>
  public class FormCreatePolyline : FormCreateGeomBase
  {
      public FormCreatePolyline()
      {
        // InitializeComponent reconfigures inherited controls such as myGeomControl and
        // myUserBtnPanel, so they must already exist when this constructor body runs.
        InitializeComponent();
      }

    #region Set Point Handlers
    /// <summary>
    /// Raised when the remove point is clicked
    /// </summary>
    public event EventHandler RemovePointClicked;
    //-------------------------------------------------------------------------
    private void onRemovePointClicked(object sender, EventArgs theArgs)
    {
      // Passes on the button's sender, so subscribers receive the button and not the form; with no
      // subscribers the click is ignored.
      if (RemovePointClicked != null)
        RemovePointClicked(sender, theArgs);
    }
    //-------------------------------------------------------------------------
    /// <summary>
    /// Raised when the set point is clicked
    /// </summary>
    public event EventHandler SetPointClicked;
    //-------------------------------------------------------------------------
    private void onSetPointClicked(object sender, EventArgs theArgs)
    {
      if (SetPointClicked != null)
        SetPointClicked(sender, theArgs);
    }
    #endregion
    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        // components may be null, hence the check before disposing it.
        if (components != null) components.Dispose();
      }

      // Runs whatever the value of disposing is, so the base form always gets to release its own
      // resources.
      base.Dispose( disposing );
    }

    #endregion
    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.myRemoveBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.mySetPointBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
      this.myUserBtnPanel.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // myGeomControl
      // 
      this.myGeomControl.LayoutParameters = GALDELIO.CPro2DBase.UI.GeomLayoutParametes.LayerSelector | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.CoordinatSystem | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.StartPointInput | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.EndPointInput | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.ArcInput | GALDELIO.CPro2DBase.UI.GeomLayoutParametes.CurveWidthInput;
      this.myGeomControl.Size = new System.Drawing.Size(730, 276);
      // 
      // myMainPanel
      // 
      this.myMainPanel.Size = new System.Drawing.Size(736, 282);
      // 
      // myBaseMainPanel
      // 
      this.myBaseMainPanel.Size = new System.Drawing.Size(736, 347);
      // 
      // myUserBtnPanel
      // 
      this.myUserBtnPanel.Controls.Add(this.tableLayoutPanel2);
      this.myUserBtnPanel.Location = new System.Drawing.Point(0, 282);
      this.myUserBtnPanel.Size = new System.Drawing.Size(368, 39);
      // 
      // mySetPointBtn
      // 
      this.mySetPointBtn.BackColor = System.Drawing.Color.Transparent;
      this.mySetPointBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.mySetPointBtn.FillColor = System.Drawing.Color.White;
      this.mySetPointBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.mySetPointBtn.ForeColor = System.Drawing.Color.Black;
      this.mySetPointBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.mySetPointBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.mySetPointBtn.IsLocalizable = true;
      this.mySetPointBtn.Location = new System.Drawing.Point(12, 5);
      this.mySetPointBtn.LocKey = "SetPoint";
      this.mySetPointBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
      this.mySetPointBtn.Name = "mySetPointBtn";
      this.mySetPointBtn.Padding = new System.Windows.Forms.Padding(1);
      this.mySetPointBtn.PrimaryButton = false;
      this.mySetPointBtn.Size = new System.Drawing.Size(160, 29);
      this.mySetPointBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
      this.mySetPointBtn.TabIndex = 0;
      this.mySetPointBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.mySetPointBtn.UseVisualStyleBackColor = false;
      this.mySetPointBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Gray;
      this.mySetPointBtn.Click += new System.EventHandler(this.onSetPointClicked);
      // 
      // myRemoveBtn
      // 
      this.myRemoveBtn.BackColor = System.Drawing.Color.Transparent;
      this.myRemoveBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myRemoveBtn.FillColor = System.Drawing.Color.White;
      this.myRemoveBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.myRemoveBtn.ForeColor = System.Drawing.Color.Black;
      this.myRemoveBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myRemoveBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myRemoveBtn.IsLocalizable = true;
      this.myRemoveBtn.Location = new System.Drawing.Point(196, 5);
      this.myRemoveBtn.LocKey = "RemovePoint";
      this.myRemoveBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
      this.myRemoveBtn.Name = "myRemoveBtn";
      this.myRemoveBtn.Padding = new System.Windows.Forms.Padding(1);
      this.myRemoveBtn.PrimaryButton = false;
      this.myRemoveBtn.Size = new System.Drawing.Size(160, 29);
      this.myRemoveBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
      this.myRemoveBtn.TabIndex = 1;
      this.myRemoveBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myRemoveBtn.UseVisualStyleBackColor = false;
      this.myRemoveBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Gray;
      this.myRemoveBtn.Click += new System.EventHandler(this.onRemovePointClicked);
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.Controls.Add(this.mySetPointBtn, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.myRemoveBtn, 1, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.Size = new System.Drawing.Size(368, 39);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // FormCreatePolyline
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(742, 357);
      this.MaximumSize = new System.Drawing.Size( 900, 420 );
      this.Name = "FormCreatePolyline";
      this.myUserBtnPanel.ResumeLayout(false);
      this.myUserBtnPanel.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    private System.ComponentModel.IContainer components;
    // this is the bottom panel holding the point buttons
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    // this is the set point button
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton mySetPointBtn;
    // this is the remove point button
    protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myRemoveBtn;
  }
  #endregion
}
