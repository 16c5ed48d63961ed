using System;
using System.Windows.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.View3D;
using EventArgs = System.EventArgs;

namespace GALDELIO.Core.UI
{
   /// <summary>
   /// this class holds the initialization code for all concrete UILogicControllers
   /// </summary>
   public abstract partial class UILogicController
   {
      protected virtual void initUICustomazation()
      {
         // The layout section is set before any controller is created, so layout changes are
         // reported under this section.
         myMainFrame.SetLayoutSection(PreferencesController.CustomLayoutsPrefix);

         myLayoutController = new LayoutController();

         // Changes from the main frame, the menu strip and the tool strips all go to the one
         // layout controller created here.
         myMainFrame.LayoutModifiedEventHandler = myLayoutController.OnLayoutModified;

         myLayoutController.LayoutReplaced += onLayoutReplaced;

         myUiCustomizer = new UICustomizationController(myPrefController, myOperationTracker,
                                                        myMainFrame);
         myUiMenuCustomizer = new MenuStripController(myUiCustomizer, myPrefController,
                                                      myOperationTracker, myMainFrame);
         myUiMenuCustomizer.LayoutModifiedEventHandler = myLayoutController.OnLayoutModified;

         myUiToolStripCustomizer = new ToolStripController(myUiCustomizer, myPrefController,
                                                           myOperationTracker, myMainFrame);
         myUiToolStripCustomizer.LayoutModifiedEventHandler = myLayoutController.OnLayoutModified;

         bool isItemCheckRegistered =
            myUiCustomizer.RegisterItemCheck(new UICustomizationController.IsItemOk(IsItemOk));
         // The message type link is made only when the item check could not be registered.
         if (!isItemCheckRegistered)
         {
            // link the customization commands with the message view panel
            myMessageViewController.AddMessage(MSG_TYPE.INFO, myUiCustomizer.ErrorMessage);
         }

         // Nothing names the layout that takes the user's changes: it is the application's default
         // layout of the loaded customization.
         if (UICustomazationBase.CurrentLayoutName == null)
         {
            UICustomazationBase.CurrentLayoutName = myUiCustomizer.GetDefaultApplicationLayoutName();
         }

         // The customizer answers popup requests, so myPopupController must exist before this
         // method runs.
         myPopupController.UICustomizer = myUiCustomizer;

         myUiHotKeyController = new HotKeyController(myPrefController, myOperationTracker, myMainFrame);
         // The hot key controller is created last and added to the main frame, after the menu and
         // tool strip customizers.
         myMainFrame.AddHotKeyController(myUiHotKeyController);
      }

      protected virtual void onLayoutReplaced(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Accepts every item by default; derived classes can override this to hide items from
      /// customization.
      /// </summary>
      protected virtual bool IsItemOk(string theItemName)
      {
         return true;
      }

      /// <summary>
      /// this method sets the number of recent files in configuration and registers 
      /// a parameter for each recent file
      /// </summary>
      /// <param name="theMaxNumber">
      /// the number of recent files to show
      /// </param>
      protected void registerRecentFiles(int theMaxNumber)
      {
         // set the number of recent files, if given, or initialize it, if not available
         if (theMaxNumber > 0 || !myPrefController.IsValueFound(null, (int)Parameter.MAX_RECENT_FILES))
         {
            // A positive theMaxNumber always overwrites the stored count; zero or a negative value
            // keeps the stored count and writes 5 only when none is stored yet.
            myPrefController.SetValue(null, (int)Parameter.MAX_RECENT_FILES, theMaxNumber > 0 ? theMaxNumber : 5);
         }
         int aMaxFiles = myPrefController.GetIntegerValue(null, (int)Parameter.MAX_RECENT_FILES);
         // Parameter ids start one above 300 and are numbered in the same order in
         // addRecentFilesItems; both loops must keep this base and the pre-increment, or the menu
         // reads parameters that were never registered.
         int aParameterId = 300;
         int aPcbFileIndex = 0;

         while (aPcbFileIndex < aMaxFiles)
         {
            aParameterId++;
            // The menu index is one-based, so with a count of 3 the names carry 1, 2 and 3 while
            // the ids run 301, 302 and 303.
            string aParameterName = String.Format(PreferencesController.PCB_FILE_BASE_SPACE,
                                                  PreferencesController.RecentFileItemPrefix, aPcbFileIndex + 1);
            // each recent file needs its own parameter
            myPrefController.RegisterParameter(aParameterId, String.Empty, aParameterName, ParameterScope.UserOnly);
            aPcbFileIndex++;
         }
      }

      /// <summary>
      /// adds the menu items for the recently used files, as stored in configuration
      /// to the menu given by the ui
      /// </summary>
      /// <param name="theOpID">
      /// the opid, which shall be associated with the recent files menu commands
      /// </param>
      protected void addRecentFilesItems(int theOpID)
      {
         // The command is disabled here; nothing below enables it again.
         myOperationTracker.SetEnabledState(theOpID, false);

         int aMaxFiles = myPrefController.GetIntegerValue(null, (int)Parameter.MAX_RECENT_FILES);
         // The parameter count follows the configured maximum, even when fewer files are stored.
         myOperationTracker.SetCommandParameterCount(aMaxFiles);

         string aSetting = String.Format(PreferencesController.PCB_FILE_BASE_SPACE,
                                         PreferencesController.PCB_FILE_SECTION, theOpID);
         int aParameterId = 300;

         // With a maximum of zero no parameter is read and no menu entry is added.
         for (int i = 0; i < aMaxFiles; i++)
         {
            aParameterId++;
            string aPcbFile = myPrefController.GetStringValue(aSetting, aParameterId);

            if (String.IsNullOrEmpty(aPcbFile))
            {
               // Stops at the first empty or missing entry, so entries stored after a gap are
               // never shown.
               return;
            }
            myOperationTracker.SetCommandParameter(theOpID, aPcbFile, myPrefController, true);
         }
      }

      /// <summary>
      /// creates the appropriate command availability controller for the UI logic
      /// </summary>
      /// <returns>always an instance of type CommandAvailabilityController</returns>
      protected virtual CommandAvailabilityController createCommandAvailabilityController()
      {
         // Derived classes may return a specialized controller; this default uses only the
         // operation tracker.
         return new CommandAvailabilityController(myOperationTracker);
      }

      protected PropertyViewController createPropertyViewController(PropertyGrid theView,
                                                                    IPropertyFactory theFactory)
      {
         PropertyViewController aResult = new PropertyViewController(theView);
         aResult.SetPropertyFactory(theFactory);
         // A null factory is still passed to the view, but no modification event is subscribed.
         if (theFactory != null)
         {
            // connect these two interfaces, so we might alert a new selection, if a new element has been added
            if (theFactory as IObjectsModifier != null)
            {
               ((IObjectsModifier)theFactory).ObjectsModified += OnObjectsModified;
            }
         }
         // The property view takes part in selection only; it is not registered with the display
         // controller.
         mySelectionController.InstallSelectionView(aResult);
         return aResult;
      }

      protected DataViewController createDataViewController(ViewType theViewType,
                                                            ViewFrameData theView)
      {
         DataViewController aResult = null;
         // A null view gives a null result, and nothing is registered or subscribed.
         if (theView != null)
         {
            aResult = new DataViewController(theView.GetContainedDataTreeView(), theViewType);
            myDisplayController.InstallDisplayView(aResult);
            mySelectionController.InstallSelectionView(aResult);
            aResult.PopupRequested += myPopupHandlerMethod;
         }

         return aResult;
      }

      protected virtual ViewController createGraphicViewControllerInternal(TabWindow theView,
                                                                           ViewType theViewType,
                                                                           bool isNIS,
                                                                           bool isPritalio)
      {
         ViewController aResult = new ViewController(theView.View.GetViewPort(), theViewType);
         aResult.IsPritalio = isPritalio;

         // The Pritalio flag is set above, before the contexts are created.
         aResult.CreateContexts(isNIS, isPritalio);

         // apply user preferences for performance quality
         aResult.SetPerformanceQuality(
            (PerformanceQualitySettings)myPrefController.GetIntegerValue(null, (int)Parameter.PERFORMANCE_QUALITY), null);

         return aResult;
      }

      protected ViewController createGraphicViewController(TabWindow theView, ViewType theViewType,
                                                          bool isNIS, bool isSupportPolygonalSelection,
                                                          bool isPritalio)
      {
         ViewController aResult = createGraphicViewControllerInternal(theView,
                                                                      theViewType, isNIS, isPritalio);

         aResult.SupportPolygonSelection(theView.View, isSupportPolygonalSelection);
         aResult.SetRectangleColor(
            myPrefController.GetColorValue(null, (int)Parameter.SELECTIONRECTANGLE_COLOR));

         // Only views with polygonal selection report changes of the selection mode.
         if (isSupportPolygonalSelection)
         {
            aResult.ViewSelectionModeChanged += new EventHandler(onViewSelectionModeChanged);
         }

         // Registration comes after the whole setup, so the display and selection controllers only
         // ever see a fully configured view.
         myDisplayController.InstallDisplayView(aResult);
         mySelectionController.InstallSelectionView(aResult);

         aResult.PopupRequested += myPopupHandlerMethod;

         return aResult;
      }

      protected virtual MessageViewController createMessageViewController()
      {
         return new MessageViewController();
      }

      /// <summary>
      /// theTracker is not used in this default.
      /// </summary>
      protected virtual PopupController createPopupController(OperationTracker theTracker)
      {
         return new PopupController();
      }

      protected virtual OperationStack createOperationStack()
      {
         return new OperationStack();
      }
   }
}
