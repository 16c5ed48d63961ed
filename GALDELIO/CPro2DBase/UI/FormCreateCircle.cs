/*
 * Derives a form from FormCreateGeomBase whose constructor only calls InitializeComponent and adds
 * no fields or methods of its own.
 */
namespace GALDELIO.CPro2DBase.UI
{
  using System.Windows.Forms;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.Utility;
  using GALDELIO.CPro2DBase.Machines;
  using GALDELIO.Core.ToolLibrary;
  using GALDELIO.Core.OCC.Common;

  public partial class FormCreateCircle : FormCreateGeomBase
  {
      public FormCreateCircle()
      {
        InitializeComponent();
      }

  }
}
