/*
 * Event data that carries a context menu strip; the ObjectEventArgs base stores it, and Menu reads
 * it back as the strip type.
 */
using System.Windows.Forms;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common {
  public partial class PopupController {
    public class MenuEventArgs : ObjectEventArgs {
      public MenuEventArgs(ContextMenuStrip theMenu) : base(theMenu) { }

      public ContextMenuStrip Menu {
        get {
          return (ContextMenuStrip)myObject;
        }
      }
    }
  }
}
