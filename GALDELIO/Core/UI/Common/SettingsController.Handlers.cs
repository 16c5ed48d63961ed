using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common
{
  public partial class SettingsController
  {
    /// <summary>The customization is written when the application exits, so changes made during the run are kept.</summary>
    private void createAndAddEventHandler()
    {
      Application.ApplicationExit += (theSender, theArgs) => serializeCustomization();
    }
  }
}
