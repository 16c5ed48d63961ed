/*
 * A geometry-creation form whose geometry control offers layer, phase, tool and coordinate-system
 * selectors plus center input, and which reruns its center-point handling when the mode changes.
 */
using GALDELIO.Core.UI.Common;
using System;
using GALDELIO.Core.Utility;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
  public class FormCreateDrillHole : FormCreateGeomBase
  {
    public FormCreateDrillHole()
    {
      InitializeComponent();
    }

    public override void InitDefault()
    {
      base.InitDefault();
    }

    protected override void onModeValueChanged(object sender, EventArgs theArgs)
    {
      // The center-point handler is replayed only when myCenterPoint.IsValid() holds, so changing
      // mode before a center is entered does nothing.
      if (myCenterPoint.IsValid())
        onCenterPointModified(sender, theArgs);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      myMainPanel.SuspendLayout();
      SuspendLayout();
      myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.PhaseSelector | GeomLayoutParametes.ToolSelector |
                                       GeomLayoutParametes.CoordinatSystem | GeomLayoutParametes.CenterInput;
      myGeomControl.Size = new System.Drawing.Size(440, 144);
      myMainPanel.Size = new System.Drawing.Size(440, 144);
      myUserBtnPanel.Location = new System.Drawing.Point(440, 78);
      myBaseMainPanel.Size = new System.Drawing.Size(624, 170);
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(630, 180);
      Name = "FormCreateDrillHole";
      Text = "FRM_CREATE_DRILL_HOLE";
      myMainPanel.ResumeLayout(false);
      myMainPanel.PerformLayout();
      ResumeLayout(false);

    }

    #endregion

    private IContainer components;
  }
}
