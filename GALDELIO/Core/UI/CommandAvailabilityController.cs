using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using static GALDELIO.Core.UI.Common.PopupController;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI
{
   /// <summary>
   /// Central controller which checks whether the commands of the context menus <BR />
   /// should be enabled or disabled, in dependence of the current selection<BR />
   /// This controller is necessary to reduce the coupling between the selection controller and the accessController
   /// </summary>
   public class CommandAvailabilityController
   {
      #region protected fields

      /// <summary>Dictionary with the availability of all operations</summary>
      protected Dictionary<int, bool> myOperationAvailability;
      /// <summary>Reference to the OperationTracker</summary>
      protected OperationTracker myOperationTracker;

      #endregion

      /// <summary>
      /// The currently active document
      /// </summary>
      public virtual IDocument Document { get; set; }

      #region public constructor

      /// <summary>
      /// Constructor
      /// </summary>
      public CommandAvailabilityController(OperationTracker theOperationTracker)
      {
         myOperationTracker = theOperationTracker;
         myOperationAvailability = new Dictionary<int, bool>();
      }

      #endregion

      #region public methods

      /// <summary>
      /// Updated the commands according to the selection
      /// </summary>
      public void OnSelectionChanged(object theSender, System.EventArgs theArgs)
      {
         UpdateCommandAvailability();
      }

      /// <summary>
      /// Returns whether the operation is activated
      /// </summary>
      /// <param name="theOperationID">ID of the operation</param>
      /// <returns>availability of the operation</returns>
      public bool IsAvailable(int theOperationID)
      {
         // An ID never set through setIsAvailable counts as available, so only IDs this controller
         // explicitly updates can be switched off here.
         return !myOperationAvailability.ContainsKey(theOperationID) || myOperationAvailability[theOperationID];
      }

      /// <summary>
      /// Overload: Returns whether the operation with the specified mode is activated
      /// </summary>
      /// <param name="theOperationID">ID of the operation</param>
      /// <param name="theOperationModeIndex">Index of the operation mode (corresponds to the array index of operation modes)</param>
      /// <returns>availability of the operation</returns>
      public bool IsAvailable(int theOperationID, int theOperationModeIndex)
      {
         return IsAvailable(OperationTracker.GetOperationPlusModeID(theOperationID, theOperationModeIndex));
      }

      /// <summary>Updates the command availability</summary>
      public void UpdateCommandAvailability()
      {
         updateCommandAvailability();
      }

      /// <summary>Updates the availability of the command based on the the current selection</summary>
      protected virtual void updateCommandAvailability()
      {
         //Get the selected objects of the current document
         IDictionary<ObjectType, IList<int>> selectedObjectByTypes =
            UILogicController.SelectionController.SelectedByTypes();

         //are any objects selected
         bool anyObjectsSelected = selectedObjectByTypes.ContainsKey(ObjectType.BRepObject)
            || selectedObjectByTypes.ContainsKey(ObjectType.ToolpathObject)
            || selectedObjectByTypes.ContainsKey(ObjectType.LayerObject)
            || selectedObjectByTypes.ContainsKey(ObjectType.GeomObject)
            || selectedObjectByTypes.ContainsKey(ObjectType.TextObject);

         // Enabled when any solid, toolpath, layer, geometry or text is selected; other types
         // alone do not count.
         setIsAvailable((int)OperationID.Transform, anyObjectsSelected);

         // Only toolpaths or solids count for this operation.
         bool anyLayersSelected = selectedObjectByTypes.ContainsKey(ObjectType.ToolpathObject)
            || selectedObjectByTypes.ContainsKey(ObjectType.BRepObject);

         setIsAvailable((int)OperationID.VisualProps, anyLayersSelected);

         // Requires at least one selected object of any type, and none of them a fiducial or the
         // workplane; an empty selection disables this operation.
         bool noBoardOrMarkSelected = selectedObjectByTypes.Count > 0
            && !selectedObjectByTypes.ContainsKey(ObjectType.FiducialObject)
            && !selectedObjectByTypes.ContainsKey(ObjectType.Workplane);

         setIsAvailable((int)OperationID.Delete, noBoardOrMarkSelected);

         // Undo/redo availability is refreshed after the selection-dependent operations, on every
         // selection change.
         OperationUndoRedo.UpdateAvailableStatus();
      }

      /// <summary>Sets whether an operation is enabled or disabled based on the selcet parameter</summary>
      /// <param name="theOperationID">The numeric identifier of the operation.</param>
      /// <param name="theIsAvailable">If <c>true</c> the operation will be enabled; otherwise it will be disablede</param>
      protected virtual void setIsAvailable(int theOperationID, bool theIsAvailable)
      {
         myOperationAvailability[theOperationID] = theIsAvailable;
         // The stored flag keeps only the selection result; the tracker receives it combined with
         // the access check, so a selection change cannot enable an operation the access
         // controller rejects.
         myOperationTracker.SetAvailabilityOfOperation(theIsAvailable && UILogicController.AccessController.IsOperationValid(theOperationID), theOperationID);
      }

      /// <summary>Sets whether an operation is enabled or disabled based on the selcet parameter</summary>
      /// <param name="theOperationID">The numeric identifier of the operation.</param>
      /// <param name="theModeIndex">Index of the mode.</param>
      /// <param name="theIsAvailable">If <c>true</c> the operation will be enabled; otherwise it will be disablede</param>
      protected virtual void setIsAvailable(int theOperationID, int theModeIndex, bool theIsAvailable)
      {
         int operationID = OperationTracker.GetOperationPlusModeID(theOperationID, theModeIndex);
         myOperationAvailability[operationID] = theIsAvailable;

         // The access check uses the plain operation ID while the tracker and dictionary use the
         // combined ID, so one access rule covers every mode of the operation.
         myOperationTracker.SetAvailabilityOfOperation(theIsAvailable && UILogicController.AccessController.IsOperationValid(theOperationID), operationID);
      }

      /// <summary>Callback function for the document set event</summary>
      public void OnDocumentSet(object theSender, DocumentEventArgs theArgs)
      {
         Document = theArgs.Document;
      }

      public void OnPopupBeforeShow(object theSender, MenuEventArgs theArgs)
      {
         // Popups without a menu or item list are ignored rather than treated as errors.
         if(theArgs == null || theArgs.Menu == null || theArgs.Menu.Items == null)
            return;

         foreach(ToolStripItem item in theArgs.Menu.Items)
            updateItemAvailability(item);
      }

      public void UpdateItemAvailabilityForMenu(string theMenuName)
      {
         ToolStripMenuItem menu = UILogicController.MenuCustomizer.GetMenuItem(theMenuName);

         if(menu == null)
            return;

         foreach(ToolStripItem item in menu.DropDownItems)
         {
            if(item is ToolStripSeparator)
               continue;

            // Every non-separator entry is cast to ToolStripMenuItem; any other item type in this
            // drop-down would throw here.
            UILogicController.CommandAvailabilityController.updateItemAvailability((ToolStripMenuItem)item);
         }
      }

      #endregion

      #region private methods

      /// <summary>Updates the availability of a menu item</summary>
      /// <param name="theItem">The menu item which availability shall be updated</param>
      private void updateItemAvailability(ToolStripItem theItem)
      {
         int operationId = myOperationTracker.GetOperationIDForObject(theItem);

         if(operationId != -1)
         {
            // Items bound to an operation take the tracker's combined state and are not descended
            // into, even if they have child entries.
            theItem.Enabled = myOperationTracker.IsOperationAvailable(operationId);
            return;
         }

         ToolStripDropDownItem dropDownItem = theItem as ToolStripDropDownItem;

         if(dropDownItem == null)
            return;

         // An empty submenu starts as all-disabled and stays disabled; a submenu with entries is
         // enabled as soon as one child ends up enabled.
         bool allItemsDisabled = dropDownItem.DropDownItems.Count > 0;

         foreach(ToolStripItem childItem in dropDownItem.DropDownItems)
         {
            if(childItem is ToolStripSeparator)
               continue;

            // Children are updated first so their Enabled state is current before it decides the
            // parent's state; nested submenus are resolved recursively the same way.
            updateItemAvailability(childItem);

            if(childItem.Enabled)
               allItemsDisabled = false;
         }

         theItem.Enabled = !allItemsDisabled;
      }

      #endregion
   } // class end
}//namespace end
