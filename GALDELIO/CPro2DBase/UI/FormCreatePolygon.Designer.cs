namespace GALDELIO.CPro2DBase.UI {
  public class FormCreatePolygon : FormCreatePolyline {
      public FormCreatePolygon()
      {
        InitializeComponent();
      }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Disposing
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; 
    /// otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.SuspendLayout();
      // 
      // myGeomControl
      // 
      this.myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.CoordinatSystem |
        GeomLayoutParametes.StartPointInput | GeomLayoutParametes.EndPointInput | GeomLayoutParametes.ArcInput;
      this.myGeomControl.Size = new System.Drawing.Size(741, 184);
      // 
      // myMainPanel
      // 
      this.myMainPanel.Size = new System.Drawing.Size(747, 190);
      // 
      // myBaseMainPanel
      // 
      this.myUserBtnPanel.Location = new global::System.Drawing.Point(0, 190);
      this.myBaseMainPanel.Size = new System.Drawing.Size(747, 255);
      // 
      // FormCreatePolygon
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(753, 265);
      this.MaximumSize = new System.Drawing.Size(900, 265);
      this.Name = "FormCreatePolygon";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

#endregion

    #region Initialization
    /// <summary>
    /// Initializes the form with its default values
    /// </summary>
    public override void InitDefault() {
      base.InitDefault();
    }
    #endregion
  }
}
