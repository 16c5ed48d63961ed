using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using PopupEventArgs = GALDELIO.Core.IContracts.EventArgs.PopupEventArgs;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common
{
  /// <summary>
  /// Baseclass for all popup controllers according to ViewTypes (GEL layouts)
  /// 
  /// HINT: When using this class, please insert object keys to your LP_Common.pot and your application specific
  ///       pot file! This is, because .NET Reflection does not extract the CreateMenuItem texts as string literal!
  /// </summary>
  public partial class PopupController
  {
    protected Dictionary<int /*OpID*/, ToolStripMenuItem /*Menu item for OpID*/> myMenuItems;

    //required to translate the texts in menu items to the correct language
    protected Dictionary<int/*menu item id*/, string /*text*/> myMenuItemsStrKeys;

    protected List<ToolStripSeparator> mySeparators;

    public UICustomizationController UICustomizer { get; set; }

    public event EventHandler<MenuEventArgs> BeforePopupShow;

    public PopupController()
    {
      myMenuItems = new Dictionary<int, ToolStripMenuItem>();
      myMenuItemsStrKeys = new Dictionary<int, string>();
      // These are created in advance so fillPopupMenu can reuse separators by index 0 to 15
      // instead of creating new ones for each popup.
      int separatorCount = 16; //we need some separators; 16 might be a good guess
      mySeparators = new List<ToolStripSeparator>(separatorCount);
      while (separatorCount-- > 0)
        mySeparators.Add(new ToolStripSeparator());
    }

    protected void createMenuItem(int theOpID, string theText, System.Drawing.Bitmap theImage, OperationTracker theTracker, bool theIsCheckable)
    {
      // The untranslated key is kept per OpID so TranslateMenuItem can translate again after a
      // language change. A repeated OpID replaces both the key and the item.
      myMenuItemsStrKeys[theOpID] = theText;
      theText = TranslationController.tr(theText, this);
      var item = new ToolStripMenuItem(theText, theImage);
      if (theIsCheckable)
        item.CheckOnClick = true;
      myMenuItems[theOpID] = item;

      if (theTracker != null)
        theTracker.ConnectObjectToOperationID(theOpID, item, theIsCheckable);
    }


    //this method iterates the menu items to define the language of the item texts
    public void TranslateMenuItem()
    {
      // Texts are looked up again from the stored original keys, never from the already translated
      // text.
      foreach(var key in myMenuItems)
      {
        if(myMenuItemsStrKeys.ContainsKey(key.Key))
        {
          var item = key.Value;
          item.Text = TranslationController.tr(myMenuItemsStrKeys[key.Key], this);
        }
      }
    }

    public void OnPopupRequested(object theSender, PopupEventArgs theArgs)
    {
      if (theArgs == null || theArgs.ViewFrame == null) {
        return;
      }

      checkCommandsEnabled();

      var menu = new ContextMenuStrip();

      fillPopupMenu(menu, theArgs.ViewType, ((ObjectCollectionEventArgs)(theArgs)).ObjectIDs);

      // This runs before BeforePopupShow, so items that handlers add later are not passed through
      // it.
      MenuUtilities.FixSeparators(menu);

      //signal that here is a menu to prepare
      if (BeforePopupShow != null)
        BeforePopupShow(this, new MenuEventArgs(menu));

      // This is checked after the handlers run, so a handler can still fill an empty menu. A menu
      // with no items is never shown.
      if (menu.Items.Count <= 0)
        return;

      // X and Y are relative to ViewFrame.
      menu.Show(theArgs.ViewFrame, theArgs.X, theArgs.Y);
    }

    private void checkCommandsEnabled()
    {
      if (UICustomizer == null)
        return;
    }

    protected virtual void fillPopupMenu(ContextMenuStrip thePopupMenu, ViewType theViewType, IList<int> theObjectIds)
    {

    }

    /// <summary>
    /// gets the operation id for a menu item
    /// </summary>
    /// <param name="theObject"></param>
    /// <returns></returns>
    protected int getIDForMenuItem(object theObject)
    {
      foreach (var entry in myMenuItems)
      {
        // Items are matched by reference. An object not created through createMenuItem gives -1.
        if (entry.Value == theObject)
        {
          return entry.Key;
        }
      }

      //unknown
      return -1;
    }

    /// <summary>
    /// Returns the separator at the given index. If theIndex is smaller than 0, or
    /// bigger or same as the length of the separator list, the new separator is added and returned.
    /// </summary>
    /// <param name="theIndex"></param>
    /// <returns></returns>
    protected ToolStripSeparator getSeparator(int theIndex)
    {
      ToolStripSeparator separator;
      // A negative or too-large index appends a new separator, and it lands at the end of the list
      // rather than at theIndex. With 16 preset, getSeparator(20) adds entry 16.
      if (theIndex >= mySeparators.Count || theIndex < 0)
      {
        separator = new ToolStripSeparator();
        mySeparators.Add(separator);
        return separator;
      }
      return mySeparators[theIndex];
    }
  }
}
