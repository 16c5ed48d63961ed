using GALDELIO.CPro2DBase.UI;
#region Using directives

using System.Windows.Forms;

#endregion

namespace GALDELIO.Pritalio.UI {

  public partial class FormCreateMillingCurve : GALDELIO.CPro2DBase.UI.FormCreatePolyline {


    /// <summary>
    /// Dialog for drawing a milling curve on top of the polyline dialog, without an aperture
    /// setting.
    /// </summary>
    public FormCreateMillingCurve()
      : base() {
      InitializeComponent();
      myGeomControl.IsPathWithAperture = false;
      // Sync up with tool changes
      myGeomControl.ToolChanged += new System.EventHandler( onWidthValueChanged );
    }

    public override void InitDefault() {
      // Set before base.InitDefault so the defaults it applies already see the curve aperture
      // disabled.
      myGeomControl.IsPathWithAperture = false;
      base.InitDefault();
    }

    /// <summary>
    /// The curve is as wide as the selected tool.
    /// </summary>
    private void onWidthValueChanged(object sender, System.EventArgs e) {
      if (myGeomControl.Tool != null)
        myGeomControl.PathWidth = myGeomControl.Tool.Diameter;
    }
  }
}
