using System.Windows.Forms;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common {
  public class PopupController {
    public class MenuEventArgs : ObjectEventArgs {
      public ContextMenuStrip Menu {
        get {
          // The cast throws when the carried object is not a ContextMenuStrip.
          return (ContextMenuStrip)myObject;
        }
      }
    }
  }
}
