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
      IsApertureDefined = false;
      // Sync up with tool changes
      myGeomControl.myTools.SelectedIndexChanged += new System.EventHandler( onWidthValueChanged );
    }

    public override void InitDefault() {
      // Set before base.InitDefault so the defaults it applies already see the curve aperture
      // disabled.
      EnableCurveAperture = false;
      base.InitDefault();
    }
  }
}
