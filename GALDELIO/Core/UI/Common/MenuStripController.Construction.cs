using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;

namespace GALDELIO.Core.UI.Common
{
  public partial class MenuStripController
  {
    /// <summary>
    /// Builds the main menu of the customized form from the customization: the form's main menu strip,
    /// or a new one docked at its top; the drag-and-drop handlers of the menu customization are made here.
    /// </summary>
    public MenuStripController( UICustomizationController theUICustCtrl, PreferencesController thePrefController,
                                OperationTracker theTracker, Control theForm )
      : base( thePrefController, theTracker, theForm )
    {
      myUICustCtrl = theUICustCtrl;
      myMenuItems = new Dictionary<string, List<ToolStripMenuItem>>();
      Form aForm = theForm as Form;
      myMenuStrip = aForm != null ? aForm.MainMenuStrip : null;
      if( myMenuStrip == null )
      {
        myMenuStrip = new CProMenuStrip { Dock = DockStyle.Top };
        if( theForm != null )
          theForm.Controls.Add( myMenuStrip );
        if( aForm != null )
          aForm.MainMenuStrip = myMenuStrip;
      }

      myStripHandlerDragDrop = OnMenuStripDragDrop;
      myStripHandlerDragOver = OnMenuStripDragOver;
      myItemHandlerMouseDown = OnMenuStripItemMouseDown;
      myItemHandlerDragDrop = OnMenuStripItemDragDrop;
      myItemHandlerDragOver = OnMenuStripItemDragOver;
      myItemHandlerDragEnter = OnMenuStripItemDragEnter;
      myFormHandlerDragDrop = OnFormDragDrop;
      myFormHandlerDragOver = OnFormDragOver;
    }
  }
}
