/*
 * Defines the dialog for creating a flash geometry. It reuses the base geometry-creation form and
 * only sets the layout: the layer selector, aperture selector and center input are enabled, and
 * the panel and window sizes are fixed.
 */
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.UI.View3D;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// FormCreateFlash class (opens when the Flash geometry operation is called).
  /// </summary>
  public class FormCreateFlash : FormCreateGeomBase
  {
    private IContainer components;

    /// <summary>
    /// Constructor of this class.
    /// </summary>
    public FormCreateFlash()
    {
      InitializeComponent();
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    public override void InitDefault()
    {
      base.InitDefault();
    }

    /// <summary>
    /// Internal function
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // Components are released only on explicit disposal, not from a finalizer, and only when a
      // container exists. The base disposal runs in every case.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Internal function
    /// </summary>
    private void InitializeComponent()
    {
      myMainPanel.SuspendLayout();
      SuspendLayout();
      // 
      // myGeomControl
      // 
      myGeomControl.LayoutParameters = CPro2DBase.UI.GeomLayoutParametes.LayerSelector | CPro2DBase.UI.GeomLayoutParametes.ApertureSelector | CPro2DBase.UI.GeomLayoutParametes.CenterInput;
      myGeomControl.Size = new System.Drawing.Size(481, 94);
      // 
      // myMainPanel
      // 
      myMainPanel.Size = new System.Drawing.Size(481, 94);
      // 
      // myUserBtnPanel
      // 
      myUserBtnPanel.Location = new System.Drawing.Point(481, 78);
      myUserBtnPanel.Size = new System.Drawing.Size(184, 16);
      // 
      // myCancelBtn
      // 
      myCancelBtn.Location = new System.Drawing.Point(3, 3);
      // 
      // myBaseMainPanel
      // 
      myBaseMainPanel.Size = new System.Drawing.Size(665, 120);
      // 
      // FormCreateFlash
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(671, 130);
      MaximumSize = new System.Drawing.Size(800, 130);
      Name = "FormCreateFlash";
      Text = "FRM_CREATE_FLASH";
      myMainPanel.ResumeLayout(false);
      myMainPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
