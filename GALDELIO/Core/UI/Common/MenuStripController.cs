/*
 * Builds a WinForms main menu from layout definitions held by a UI customization controller, keeps
 * it in sync with those definitions, and lets the user rearrange it by drag and drop. Load clears
 * the strip and rebuilds the items recursively from a layout's structures. Each menu item it
 * builds is registered by name in a dictionary, and the lookup, shortcut, tooltip and language
 * methods read that dictionary. Save turns the current strip back into structures for a layout.
 * ConnectEvents only wires items that already exist, so it belongs after Load. Dropping onto an
 * item moves the dragged item, dropping onto the form removes it, and both raise
 * LayoutModifiedEventHandler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common
{
  /// <summary>
  /// Class for handling a dynamic menu items.
  /// </summary>
  public partial class MenuStripController : UICustomazationBase
  {
    #region private fields

    /// <summary>
    /// A Text value containing this marker is already a translation key and is translated as is,
    /// without building a prefixed key.
    /// </summary>
    private const string TextKeyMarker = "TEXT_KEY_MARKER";
    /// <summary>
    /// A Tooltip value containing this marker is translated directly, like TextKeyMarker for text.
    /// </summary>
    private const string TooltipKeyMarker = "TOOLTIP_KEY_MARKER";
    /// <summary>
    /// Prepended to the upper-cased, underscored tooltip when building a tooltip resource key.
    /// </summary>
    private const string TooltipKeyPrefix = "TOOLTIP_KEY_PREFIX";
    /// <summary>
    /// Name given to the Customize entry that CreateViewToolbarsItems appends below the toolbar
    /// entries.
    /// </summary>
    private const string CustomizeItemName = "CUSTOMIZE_ITEM_NAME";
    // The View menu's layouts entry: the layout controller unchecks the layouts' entries there.
    private const string LayoutsItemName = "ToolStripMenuItemViewDesignsLayout";

    /// <summary>
    /// The strip every method works on: Load fills it, Save reads it, and the drag handlers
    /// rearrange its items.
    /// </summary>
    private MenuStrip myMenuStrip;

    /// <summary>
    /// Public delegate field raised with null sender and args after a drag moves an item or a drop
    /// on the form removes one.
    /// </summary>
    public EventHandler LayoutModifiedEventHandler;
    /// <summary>
    /// The handler delegates are kept in fields so that DisconnectEvents can remove the same
    /// instances that ConnectEvents added.
    /// </summary>
    private DragEventHandler myStripHandlerDragDrop;
    private DragEventHandler myStripHandlerDragOver;
    private MouseEventHandler myItemHandlerMouseDown;
    private DragEventHandler myItemHandlerDragDrop;
    private DragEventHandler myItemHandlerDragOver;
    private DragEventHandler myItemHandlerDragEnter;
    private DragEventHandler myFormHandlerDragDrop;
    private DragEventHandler myFormHandlerDragOver;

    /// <summary>
    /// Source of the layouts (keyed by name) and of the stored item definitions (MenuItems) looked
    /// up by item name.
    /// </summary>
    private UICustomizationController myUICustCtrl;
    /// <summary>
    /// Maps an item name to every live ToolStripMenuItem built under that name, since one name can
    /// occur several times in a layout; separators and generated View entries are not registered.
    /// </summary>
    private Dictionary<string, List<ToolStripMenuItem>> myMenuItems;

    #endregion

    #region methods
    /// <summary>
    /// Changes the size of the symbols in the main menu and the main toolbar.
    /// </summary>
    /// <param string="theScalingIndex">The index of the symbol size in the array, which is offered by the 'SymbolSizeCommand'.</param>
    /// <returns>bool, true wenn erfolgreich</returns>
    public bool ChangeSymbolSize(int theScalingIndex)
    {
      // The index is passed by ref, so the value saved in the global settings below is whatever
      // getSymbolSize leaves in it.
      Size aNewSize = getSymbolSize(ref theScalingIndex);
      myMenuStrip.SuspendLayout();

      myMenuStrip.ImageScalingSize = aNewSize;

      // Only the strip's top-level items are touched. Each one goes through None and back to
      // SizeToFit, which makes it pick up the new ImageScalingSize even though its final setting
      // is unchanged.
      foreach (ToolStripItem anItem in myMenuStrip.Items)
      {
        anItem.ImageScaling = ToolStripItemImageScaling.None;
        anItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
      }

      myMenuStrip.ResumeLayout();

      return changeGlobaSettings(GlobalSettingIndex.MainMenuSymbolSizeIndex, theScalingIndex.ToString());
    }

    /// <summary>
    /// Gets the current state of the 'Show Shortcut keys on screen tips' checkbox in the View menu
    /// </summary>
    public bool GetShowShortCutKeysOnScreenTipsState()
    {
      int showValue = getGlobalSetting(GlobalSettingIndex.ShowShortCutKeysOnscreenTipIndex);
      // Both 0 and -1 mean "off"; any other value, for example 1, means "on".
      return showValue != 0 && showValue != -1;
    }

    /// <summary>
    ///  Updates the tooltips for all the menuitems according to the option of showing shortcut keys on screen tips
    /// </summary>
    public void UpdateTooltips()
    {
      bool showShortCutKeysOnScreenTips = GetShowShortCutKeysOnScreenTipsState();
      KeysConverter keysConverter = new KeysConverter();
      myMenuStrip.SuspendLayout();

      // Walks the registered items by name and rebuilds each tooltip from the stored definition,
      // so any tooltip set earlier is replaced.
      foreach( var savedItems in myMenuItems )
      {
        // The stored definition is fetched by the same name the items were registered under.
        var menuItemStructure = myUICustCtrl.MenuItems[ savedItems.Key ];

        foreach( var aToolStripMenuItem in savedItems.Value )
        {
          aToolStripMenuItem.ToolTipText = TranslationController.tr( menuItemStructure.Tooltip );

          if( showShortCutKeysOnScreenTips )
          {
            object objShortcutKey = null;
            if( !string.IsNullOrEmpty( menuItemStructure.ShortCut ) )
            {
              try
              {
                objShortcutKey = keysConverter.ConvertFromString( menuItemStructure.ShortCut );
              }
              catch( Exception ) // FormatException on .NET, ArgumentException on Mono
              {
                objShortcutKey = null;
              }
            }

            if( objShortcutKey != null )
            {
              // For example, a stored shortcut "Ctrl+S" turns a tooltip "Save" into "Save
              // (Ctrl+S)". A missing or unparsable shortcut leaves the translated tooltip without
              // a suffix.
              aToolStripMenuItem.ToolTipText += " (" + keysConverter.ConvertToString( (Keys)objShortcutKey ) + ")";
            }
          }
        }
      }

      myMenuStrip.ResumeLayout();
    }

    /// <summary>
    ///  Stores whether shortcut keys are shown in the screen tips and updates the tooltips.
    /// </summary>
    public void ShowShortCutKeysOnScreenTips( bool theCheckState )
    {
      // The setting is stored as "1" or "0", which GetShowShortCutKeysOnScreenTipsState reads back
      // as true or false.
      changeGlobaSettings( GlobalSettingIndex.ShowShortCutKeysOnscreenTipIndex, theCheckState ? "1" : "0" );
      UpdateTooltips();
    }

    /// <summary>
    /// Loads the menu by the given taskpaneName.
    /// </summary>
    /// <param name="theLayoutName"></param>
    /// <returns></returns>
    public bool Load( string theLayoutName )
    {
      // Tracker connections of the old top-level items are dropped before the strip and the name
      // registry are emptied.
      foreach (ToolStripItem anItem in myMenuStrip.Items)
      {
        DisconnectFromTracker( anItem );
      }

      myMenuStrip.Items.Clear();
      myMenuItems.Clear();

      // The clearing above happens first, so an unknown layout name leaves an empty menu and
      // returns false with ErrorMessage set.
      if( !myUICustCtrl.Layouts.ContainsKey( theLayoutName ) )
      {
        ErrorMessage = TranslationController.tr( myUICustCtrl.ErrorMessageInvalidLayoutName, this );
        return false;
      }

      // createNewItem recurses into child structures and registers each menu item it builds in
      // myMenuItems.
      foreach( var aMenuItemStructure in myUICustCtrl.Layouts[theLayoutName].Menu )
      {
        myMenuStrip.Items.Add( createNewItem( aMenuItemStructure ) );
      }

      // Runs after the build so the tooltips carry the shortcut suffix when the global setting
      // asks for it.
      UpdateTooltips();

      return true;
    }

    /// <summary>
    /// Returns a toolstripmenuitem containing the given Name whether the UI Layout had been changed or not.
    /// </summary>
    /// <param name="theName"></param>
    /// <returns></returns>
    public ToolStripMenuItem GetMenuItem( string theName )
    {
      // An item name can map to several live items; only the first one is returned. Null is
      // returned when the name is unknown or its list is empty.
      if( myMenuItems.ContainsKey( theName ) && myMenuItems[theName].Count > 0 )
      {
        return myMenuItems[theName][0];
      }
      return null;
    }

    /// <summary>
    /// Returns toolstripmenuitems containing the given Name whether the UI Layout had been changed or not.
    /// </summary>
    /// <param name="theName"></param>
    /// <returns></returns>
    public IList<ToolStripMenuItem> GetMenuItems( string theName )
    {
      if( myMenuItems.ContainsKey( theName ) )
      {
        // Returns the registry's own list rather than a copy, so changes the caller makes to it
        // change the registry.
        return myMenuItems[theName];
      }
      return new List<ToolStripMenuItem>();
    }

    public IList<ToolStripMenuItem> GetMenuItems( Predicate<string> theNameAnalyzer )
    {
      List<ToolStripMenuItem> aMenuItems_list = new List<ToolStripMenuItem>();
      // Collects the items of every name the predicate accepts, in dictionary enumeration order.
      foreach( string aMenuName in myMenuItems.Keys )
      {
        if( theNameAnalyzer( aMenuName ) )
        {
          aMenuItems_list.AddRange( myMenuItems[aMenuName] );
        }
      }
      return aMenuItems_list;
    }

    public ToolStripMenuItem GetMenuItem( int theOperationID )
    {
      // Names without a stored definition are skipped. The first name whose definition is bound to
      // the operation and has at least one live item gives the result.
      foreach( var aMenuItems in myMenuItems )
      {
        if( !myUICustCtrl.MenuItems.ContainsKey( aMenuItems.Key ) )
        {
          continue;
        }

        if( isConnectedToOperation( myUICustCtrl.MenuItems[aMenuItems.Key], theOperationID ) )
        {
          if( aMenuItems.Value == null )
          {
            continue;
          }

          if( aMenuItems.Value.Count <= 0 )
          {
            continue;
          }

          return aMenuItems.Value[0];
        }
      }
      return null;
    }

    public IList<ToolStripMenuItem> GetMenuItems( int theOperationID )
    {
      List<ToolStripMenuItem> aMenuItems_list = new List<ToolStripMenuItem>();
      foreach( var aMenuKeyAndItems in myMenuItems )
      {
        string aName = aMenuKeyAndItems.Key;
        if( !myUICustCtrl.MenuItems.ContainsKey( aName ) )
        {
          continue;
        }

        // Unlike the single-item overload, every item of every matching name is collected.
        if( isConnectedToOperation( myUICustCtrl.MenuItems[aName], theOperationID ) )
        {
          aMenuItems_list.AddRange( aMenuKeyAndItems.Value );
        }
      }

      return aMenuItems_list;
    }

    private void cleanChildItems( ToolStripItem theItem )
    {
      if( theItem == null )
      {
        return;
      }

      if( !(theItem is ToolStripDropDownItem) )
      {
        return;
      }

      // Example for the first loop: [Sep, A, Sep, Sep, B, Sep] loses the leading Sep, then the
      // second of the doubled pair, then the trailing one, leaving [A, Sep, B]. Each removal
      // restarts the scan from the beginning. With fewer than two entries the loop body never
      // runs.
      ToolStripItemCollection aItems = ((ToolStripDropDownItem)theItem).DropDownItems;
      int aItemCount = aItems.Count;
      int idx = 0;

      // remove leading, trailing and doubled separators
      while( ++idx < aItemCount )
      {
        bool aPrevIsSeparator = aItems[idx - 1] is ToolStripSeparator;
        bool aCurrIsSeparator = aItems[idx] is ToolStripSeparator;

        bool aRemove = (aPrevIsSeparator && aCurrIsSeparator)
                       || (aPrevIsSeparator && idx == 1)
                       || (aCurrIsSeparator && idx == aItemCount - 1);

        if( !aRemove )
        {
          continue;
        }

        // A leading separator is removed at idx - 1. In all other cases the current entry is
        // removed, which for a doubled pair is the second separator.
        if( aPrevIsSeparator && idx == 1 )
        {
          aItems.RemoveAt( idx - 1 );
        }
        else
        {
          aItems.RemoveAt( idx );
        }

        idx = 0;
        --aItemCount;
      }

      // hide separators whose preceding shown item is a separator as well
      aItemCount = aItems.Count;
      idx = 0;

      // The second pass hides rather than removes separators. It catches pairs that become
      // adjacent only because the items between them are not available.
      while( ++idx < aItemCount )
      {
        if( aItems[idx - 1] is ToolStripSeparator
          && isDoubleSeparator( aItems, idx - 1 ) )
        {
          aItems[idx - 1].Visible = false;
        }
      }

      // Recurses so that every nested drop-down level is tidied the same way.
      foreach( ToolStripItem anItem in aItems )
      {
        cleanChildItems( anItem );
      }
    }

    /// <summary>
    /// Returns true when the last item before theItemIndex that is either available or a separator
    /// is a separator. Available non-separators reset the flag, separators set it, and other items
    /// leave it as it is. With index 0 the loop does not run and the result is false.
    /// </summary>
    private bool isDoubleSeparator( ToolStripItemCollection theItems, int theItemIndex )
    {
      bool aIsDouble = false;
      for( int aCounter = 0; aCounter < theItemIndex; aCounter++ )
      {
        if( theItems[aCounter].Available )
        {
          aIsDouble = false;
        }

        if( theItems[aCounter] is ToolStripSeparator )
        {
          aIsDouble = true;
        }
      }
      return aIsDouble;
    }

    public void UpdateMenuLayout()
    {
      // Called after a drop onto the form removes an item, so that separators left leading,
      // trailing or doubled are tidied.
      foreach( ToolStripItem anItem in myMenuStrip.Items )
      {
        cleanChildItems( anItem );
      }
    }

    public void SetShortCut( string theItemName, Keys theShortCut )
    {
      // The live items and the stored definition are updated separately, because a name may exist
      // in only one of them.
      if( myMenuItems.ContainsKey( theItemName ) )
      {
        foreach( ToolStripMenuItem currentItem in myMenuItems[theItemName] )
        {
          currentItem.ShortcutKeys = theShortCut;
        }
      }

      if( !myUICustCtrl.MenuItems.ContainsKey( theItemName ) )
      {
        return;
      }

      myUICustCtrl.MenuItems[theItemName].ShortCutValue = theShortCut;
    }

    public void CreateCustomLayoutItems( int theSetLayoutOperationID, string theCurrentLayout )
    {
      // The entry of OperationIds.View holds the toolbars' entries (CreateViewToolbarsItems refills it);
      // the layouts' entries go to the layouts entry.
      var aViewMenu = GetMenuItem( LayoutsItemName );
      if( aViewMenu == null )
      {
        return;
      }

      // Only the layouts' entries made here before are removed; the menu's own entries there stay.
      for( int anIndex = aViewMenu.DropDownItems.Count - 1; anIndex >= 0; anIndex-- )
      {
        if( aViewMenu.DropDownItems[anIndex] is ToolStripMenuItem && !myMenuItems.ContainsKey( aViewMenu.DropDownItems[anIndex].Name ) )
        {
          aViewMenu.DropDownItems.RemoveAt( anIndex );
        }
      }

      foreach( string l in myUICustCtrl.Layouts.Keys )
      {
        // skip current layout
        if( l == CurrentLayoutName )
        {
          continue;
        }

        // Built with the layout name as text, tooltip and item name. It is not registered in
        // myMenuItems, so the next call recognises it as removable.
        var anUILayoutMenuItem = createNewItem( l, l, string.Empty, Keys.None, false, l );
        anUILayoutMenuItem.Checked = theCurrentLayout.Equals( l );

        // Every layout entry is bound to the same operation, with the layout name as the parameter
        // that tells which layout to set.
        connectItemToOperation( anUILayoutMenuItem, CommandBinding.ParameterTyped, theSetLayoutOperationID, l );
        aViewMenu.DropDownItems.Add( anUILayoutMenuItem );

        anUILayoutMenuItem.ImageScaling = ToolStripItemImageScaling.None;
      }
    }

    private void OnMenuStripDragDrop( object theSender, DragEventArgs theArgs )
    {

    }

    /// <summary>
    /// Lets anything be dragged over the strip itself; the actual placement is handled by the item
    /// handlers.
    /// </summary>
    private void OnMenuStripDragOver( object theSender, DragEventArgs theArgs )
    {
      theArgs.Effect = DragDropEffects.Move;
    }

    private void OnMenuStripItemDragDrop( object theSender, DragEventArgs theArgs )
    {
      string aDataFormat = null;
      object aObj = null;
      ToolStripItem aMovedItem = null;
      ToolStrip aParent = null;
      int aOldIndex = 0;
      ToolStripItem aNewParent = null;
      ToolStrip aNewParentItem = null;
      int aNewIndex = 0;

      foreach( string aFormat in theArgs.Data.GetFormats() )
      {
        aDataFormat = aFormat;
        aObj = theArgs.Data.GetData( aFormat );

        // MenuItemStructure payloads pass the drag-over check but are not inserted here; only
        // ToolStripItem payloads are moved.
        if( aObj is MenuItemStructure )
        {
          continue;
        }

        if( aObj is ToolStripItem == false )
        {
          continue;
        }

        aMovedItem = aObj as ToolStripItem;
        aParent = aMovedItem.GetCurrentParent();
        aOldIndex = aParent.Items.IndexOf( aMovedItem );

        // The drop target is the item under the cursor; the moved item is inserted at that item's
        // position in the target's parent.
        aNewParent = (ToolStripItem)theSender;
        aNewParentItem = aNewParent.GetCurrentParent();
        aNewIndex = aNewParentItem.Items.IndexOf( aNewParent );

        // Dropping an item onto its own position is skipped, so no layout change is reported.
        if( aParent == aNewParentItem
          && aOldIndex == aNewIndex )
        {
          continue;
        }

        aNewParentItem.Items.Insert( aNewIndex, aMovedItem );

        if( LayoutModifiedEventHandler != null )
        {
          LayoutModifiedEventHandler( null, null );
        }
      }
    }

    private void OnMenuStripItemDragEnter( object theSender, DragEventArgs theArgs )
    {
      theArgs.Effect = DragDropEffects.Move;
      // Opening the drop-down while dragging exposes its children as drop targets.
      if( theSender is ToolStripMenuItem && ((ToolStripMenuItem)theSender).HasDropDownItems )
      {
        ((ToolStripMenuItem)theSender).DropDown.Show();
      }
    }

    private void OnMenuStripItemDragOver( object theSender, DragEventArgs theArgs )
    {
      string aDataFormat = null;
      object aObj = null;

      // Starts at None and is raised to Move only for a ToolStripItem or for a MenuItemStructure
      // that has child items. A later data format can override an earlier one.
      theArgs.Effect = DragDropEffects.None;

      if( theArgs.Data == null )
      {
        return;
      }

      foreach( string aFormat in theArgs.Data.GetFormats() )
      {
        aDataFormat = aFormat;
        aObj = theArgs.Data.GetData( aFormat );

        if( aObj is MenuItemStructure )
        {
          var aNewItem = (MenuItemStructure)aObj;
          if( aNewItem.ChildItems != null
            && aNewItem.ChildItems.Count > 0 )
          {
            theArgs.Effect = DragDropEffects.Move;
          }
        }
        else if( aObj is ToolStripItem )
        {
          theArgs.Effect = DragDropEffects.Move;
        }
      }
    }

    private void OnMenuStripItemMouseDown( object theSender, MouseEventArgs theArgs )
    {
      if( !(theSender is ToolStripItem) )
      {
        return;
      }

      var aMovedItem = theSender as ToolStripItem;
      if( aMovedItem == null )
      {
        return;
      }

      var aParent = aMovedItem.GetCurrentParent();
      if( aParent == null )
      {
        return;
      }

      // The item itself becomes the drag data, which the item and form drop handlers find again
      // through GetFormats and GetData.
      aParent.DoDragDrop( theSender, DragDropEffects.All );
    }

    private void OnFormDragDrop( object theSender, DragEventArgs theArgs )
    {
      string aDataFormat = null;
      object aObj = null;
      ToolStripItem aMovedItem = null;
      ToolStrip aNewParentItem = null;

      foreach( string aFormat in theArgs.Data.GetFormats() )
      {
        aDataFormat = aFormat;
        aObj = theArgs.Data.GetData( aFormat );

        // Dropping an item onto the form outside the menu removes it from its parent strip, which
        // deletes it from the menu.
        if( aObj is System.Windows.Forms.ToolStripItem == false )
        {
          continue;
        }

        aMovedItem = (ToolStripItem)aObj;
        aNewParentItem = aMovedItem.GetCurrentParent();

        if( aNewParentItem == null )
        {
          continue;
        }

        aNewParentItem.Items.Remove( aMovedItem );

        if( LayoutModifiedEventHandler != null )
        {
          LayoutModifiedEventHandler( null, null );
        }
      }

      // Tidies separators that the removal may have left leading, trailing or adjacent.
      UpdateMenuLayout();
    }

    private void OnFormDragOver( object theSender, DragEventArgs theArgs )
    {
      theArgs.Effect = DragDropEffects.Move;
    }

    protected void ConnectEvents( ToolStripItem theToolStripItem )
    {
      theToolStripItem.MouseDown += myItemHandlerMouseDown;
      theToolStripItem.DragDrop += myItemHandlerDragDrop;
      theToolStripItem.DragOver += myItemHandlerDragOver;
      theToolStripItem.DragEnter += myItemHandlerDragEnter;
      // AllowDrop is needed for the item to raise DragDrop and DragEnter at all.
      theToolStripItem.AllowDrop = true;

      if( !(theToolStripItem is ToolStripMenuItem) )
      {
        return;
      }

      var aToolStripMenuItem = (ToolStripMenuItem)theToolStripItem;
      // Recurses only when drop-downs already exist; items added later are not wired until
      // ConnectEvents runs again.
      if( aToolStripMenuItem.HasDropDownItems )
      {
        aToolStripMenuItem.DropDown.AllowDrop = true;

        foreach( ToolStripItem dropDownItem in aToolStripMenuItem.DropDownItems )
        {
          ConnectEvents( dropDownItem );
        }
      }
    }

    public void ConnectEvents()
    {
      myMenuStrip.DragDrop += myStripHandlerDragDrop;
      myMenuStrip.DragOver += myStripHandlerDragOver;

      foreach( ToolStripItem i in myMenuStrip.Items )
      {
        ConnectEvents( i );
      }

      // Wiring the form is what makes drops outside the menu remove items.
      CustomizedForm.DragDrop += myFormHandlerDragDrop;
      CustomizedForm.DragOver += myFormHandlerDragOver;
      CustomizedForm.AllowDrop = true;
    }

    /// <summary>
    /// Mirrors ConnectEvents for one item and its drop-downs; removing a handler that was never
    /// attached has no effect.
    /// </summary>
    protected void DisconnectEvents( ToolStripItem theToolStripItem )
    {
      theToolStripItem.MouseDown -= myItemHandlerMouseDown;
      theToolStripItem.DragDrop -= myItemHandlerDragDrop;
      theToolStripItem.DragOver -= myItemHandlerDragOver;
      theToolStripItem.DragEnter -= myItemHandlerDragEnter;

      if( theToolStripItem is ToolStripMenuItem
        && ((ToolStripMenuItem)theToolStripItem).HasDropDownItems )
      {
        foreach( ToolStripItem dropDownItem in ((ToolStripMenuItem)theToolStripItem).DropDownItems )
        {
          DisconnectEvents( dropDownItem );
        }
      }
    }

    public void DisconnectEvents()
    {
      myMenuStrip.DragDrop -= myStripHandlerDragDrop;
      myMenuStrip.DragOver -= myStripHandlerDragOver;

      foreach( ToolStripItem i in myMenuStrip.Items )
      {
        DisconnectEvents( i );
      }

      CustomizedForm.DragDrop -= myFormHandlerDragDrop;
      CustomizedForm.DragOver -= myFormHandlerDragOver;
    }

    private ToolStripItem createNewItem( MenuItemStructure theStructure )
    {
      // Separators are recognised by name, get no command and are not registered in myMenuItems.
      if( theStructure.Name == Separator )
      {
        var aSeparator = new ToolStripSeparator();
        aSeparator.Name = theStructure.Name;
        aSeparator.AllowDrop = true;
        return aSeparator;
      }

      MenuItemGaldelio aMenuItemGaldelio = theStructure.Item;

      bool aIsCheckable;
      // TryParse leaves false on null or unparsable text; for example "True" gives true and "yes"
      // gives false.
      bool.TryParse( aMenuItemGaldelio.Checkable, out aIsCheckable );

      bool aChecked;
      bool.TryParse( aMenuItemGaldelio.Checked, out aChecked );

      var aItem = createNewItem( aMenuItemGaldelio.Text, aMenuItemGaldelio.Tooltip, aMenuItemGaldelio.ImageKey,
                                 aMenuItemGaldelio.ShortCutValue, aIsCheckable, theStructure.Name );

      // Appends rather than replaces, so a name used more than once in a layout keeps all its live
      // items.
      if( !myMenuItems.ContainsKey( theStructure.Name ) )
      {
        myMenuItems[theStructure.Name] = new List<ToolStripMenuItem>();
      }

      myMenuItems[theStructure.Name].Add( aItem );

      var aCommand = aMenuItemGaldelio.CommandValue;

      if( aCommand != null )
      {
        // Binds the item to its operation through the stored command, passing along whether the
        // item is checkable.
        connectItemToOperation( aItem, aCommand.CommandBindingValue, aCommand.OperationIDValue, aCommand.Parameter,
                                aIsCheckable );
      }

      if( aIsCheckable )
      {
        aItem.Checked = aChecked;
      }

      // Children are built with the same method, so the drop-down tree mirrors the structure tree
      // and all its menu items are registered.
      if( theStructure.ChildItems != null )
      {
        foreach( var childItem in theStructure.ChildItems )
        {
          aItem.DropDownItems.Add( createNewItem( childItem ) );
        }
      }

      return aItem;
    }

    private ToolStripMenuItem createNewItem( string theText, string theToolTip, string theImageKey, Keys theShortCut,
                                             bool theIsCheckable, string theName )
    {
      var aToolStripMenuItem = new ToolStripMenuItem();
      aToolStripMenuItem.CheckOnClick = theIsCheckable;
      aToolStripMenuItem.AllowDrop = true;
      aToolStripMenuItem.Name = theName;

      if( string.IsNullOrEmpty( theText ) == false )
      {
        // Without the marker, a key is built from the prefix plus the text upper-cased with spaces
        // as underscores; for example "Save As" becomes the prefix plus "SAVE_AS". The raw text is
        // used when no translation exists.
        if( theText.IndexOf( TextKeyMarker ) >= 0 )
        {
          aToolStripMenuItem.Text = TranslationController.tr( theText );
        }
        else
        {
          string aResourceKey = ResourceKeyStrings.PrefixMenuItem + theText.ToUpper().Replace( " ", "_" );
          string aTranslationResult = TranslationController.tr( aResourceKey );

          if( TranslationController.IsTranslated( aResourceKey, aTranslationResult ) )
          {
            aToolStripMenuItem.Text = aTranslationResult;
          }
          else
          {
            aToolStripMenuItem.Text = theText;
          }
        }
      }

      if( string.IsNullOrEmpty( theToolTip ) == false )
      {
        // The prefixed key lookup runs only when the new item already reports a non-empty tooltip
        // text; otherwise the tooltip stays unset here.
        if( theToolTip.IndexOf( TooltipKeyMarker ) >= 0 )
        {
          aToolStripMenuItem.ToolTipText = TranslationController.tr( theToolTip );
        }
        else if( string.IsNullOrEmpty( aToolStripMenuItem.ToolTipText ) == false )
        {
          string aResourceKey = TooltipKeyPrefix + theToolTip.ToUpper().Replace( " ", "_" ) + ResourceKeyStrings.KeyFragmentTooltip;
          string aTranslationResult = TranslationController.tr( aResourceKey );

          if( TranslationController.IsTranslated( aResourceKey, aTranslationResult ) )
          {
            aToolStripMenuItem.ToolTipText = aTranslationResult;
          }
          else
          {
            aToolStripMenuItem.ToolTipText = theToolTip;
          }
        }
      }

      if( string.IsNullOrEmpty( theImageKey ) == false )
      {
        // Only Icon resources are used; a missing key or a resource of another type leaves the
        // item without an image.
        var anObj = CoreResources.Icons.ResourceManager.GetObject( theImageKey );
        if( anObj is Icon )
        {
          aToolStripMenuItem.Image = ((Icon)anObj).ToBitmap();
        }
      }

      if( theShortCut != Keys.None )
      {
        aToolStripMenuItem.ShortcutKeys = theShortCut;
      }

      return aToolStripMenuItem;
    }

    public void CreateViewToolbarsItems( int theShowToolbarOperationID, string theCurrentLayout )
    {
      ToolStripMenuItem aViewMenu = GetMenuItem( OperationIds.View );
      if( aViewMenu == null )
      {
        return;
      }

      if( !myUICustCtrl.Layouts.ContainsKey( theCurrentLayout ) )
      {
        return;
      }

      // All existing drop-down entries of the View item are replaced, including any Customize
      // entry from an earlier call.
      aViewMenu.DropDownItems.Clear();

      ToolStripMenuItem aCustomizeToolStripMenuItem = null;

      foreach( var aKey in myUICustCtrl.Layouts[theCurrentLayout].Toolbars )
      {
        // Each toolbar entry uses the toolbar's key as text, tooltip and name, and is checked
        // according to that toolbar's visibility. These entries are not registered in myMenuItems,
        // so the tooltip and language updates skip them.
        aCustomizeToolStripMenuItem = createNewItem( aKey.Key, aKey.Key, string.Empty, Keys.None, false, aKey.Key );
        aCustomizeToolStripMenuItem.Checked = aKey.Value.Visible;
        connectItemToOperation( aCustomizeToolStripMenuItem, CommandBinding.ParameterTyped, theShowToolbarOperationID, aKey.Key );
        aViewMenu.DropDownItems.Add( aCustomizeToolStripMenuItem );
        aCustomizeToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
      }

      aViewMenu.DropDownItems.Add( new ToolStripSeparator() );

      string aCustomizeString = TranslationController.tr( Common.TextCustomize, this );

      aCustomizeToolStripMenuItem = createNewItem( aCustomizeString, aCustomizeString, string.Empty, Keys.None,
                                                   false,
                                                   CustomizeItemName );
      aCustomizeToolStripMenuItem.Checked = true;
      // The Customize entry uses the same operation as the toolbar entries, with
      // Common.TextCustomize as its parameter.
      connectItemToOperation( aCustomizeToolStripMenuItem, CommandBinding.ParameterTyped,
                              theShowToolbarOperationID,
                              Common.TextCustomize );
      aViewMenu.DropDownItems.Add( aCustomizeToolStripMenuItem );
      aCustomizeToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
    }

    public void ToggleToolstripChecked( string theName, bool theVisible )
    {
      ToolStripMenuItem aToolStripMenuItem = GetMenuItem( OperationIds.View );
      if( aToolStripMenuItem == null )
      {
        return;
      }

      // Matches an entry either by its displayed text, ignoring case, or by its exact Name. Every
      // matching entry is set, not just the first.
      foreach( ToolStripItem anItem in aToolStripMenuItem.DropDownItems )
      {
        if( string.Equals( anItem.ToString(), theName, StringComparison.OrdinalIgnoreCase ) )
        {
          aToolStripMenuItem = anItem as ToolStripMenuItem;
          aToolStripMenuItem.Checked = theVisible;
        }
        else if( anItem.Name == theName )
        {
          aToolStripMenuItem = anItem as ToolStripMenuItem;
          aToolStripMenuItem.Checked = theVisible;
        }
      }
    }

    public void UpdateMenuLanguage()
    {
      ToolStripMenuItem anItem;
      foreach( var aOperationEntry in myMenuItems )
      {
        // Looks up each registered name's stored definition and translates its text and tooltip
        // directly.
        MenuItemGaldelio aMenuItem_galdelio = myUICustCtrl.MenuItems[aOperationEntry.Key];
        foreach( var anItemEntry in aOperationEntry.Value )
        {
          anItem = anItemEntry;
          anItem.Text = TranslationController.tr( aMenuItem_galdelio.Text );
          anItem.ToolTipText = TranslationController.tr( aMenuItem_galdelio.Tooltip );
        }
      }
      // Rebuilds the tooltips again, so the shortcut suffix follows the setting after the language
      // change.
      UpdateTooltips();
    }

    public void Save( string theLayout )
    {
      var mainMenu = new List<MenuItemStructure>();
      foreach( ToolStripItem i in myMenuStrip.Items )
      {
        // Structures that come back null are left out of the saved menu.
        MenuItemStructure aNewStruct = myUICustCtrl.createMenuStructure( i );
        if( aNewStruct != null )
        {
          mainMenu.Add( aNewStruct );
        }
      }

      // An unknown layout name discards the built structures without any error.
      if( myUICustCtrl.Layouts.ContainsKey( theLayout ) )
      {
        myUICustCtrl.Layouts[theLayout].Menu = mainMenu;
      }
    }
    #endregion
  }
}
