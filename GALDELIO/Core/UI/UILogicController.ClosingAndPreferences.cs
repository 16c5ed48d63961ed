using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI {
   /// <summary>
   /// Common base class for UILogicControllers
   /// </summary>
   public abstract partial class UILogicController {

      #region methods

      /// <summary>
      /// Set while the main frame's closing runs the exit operation.
      /// </summary>
      private bool myIsMainFrameClosing;

      /// <summary>
      /// Once the exit operation has let the program quit (and the machine has been disconnected on its way),
      /// it closes the main frame, unless the frame's own closing started it.
      /// </summary>
      private void onExiting(object theSender, System.EventArgs theArgs) {
         if (!myIsMainFrameClosing) myMainFrame.Close();
      }

      /// <summary>
      /// Starts the exit operation when the main frame is about to close.
      /// </summary>
      /// <param name="theSender">sender of the given event</param>
      /// <param name="theArgs">cancel argument</param>
      protected void mainFrameClosing(object theSender, FormClosingEventArgs theArgs) {
         // The exit operation (id 1). If it is the current operation and
         // active, closing is already in progress, so returning here avoids running it again and
         // asking the user twice.
         IOperationController top = myOperationStack.GetOperation((int)OperationID.ApplicationExit, false);
         if (top == myOperationStack.CurrentOperation && top.IsRunning()) {
            // the exit operation is already running
            return;
         }

         // The version is recorded before the exit operation runs, so it is saved even if the user
         // cancels closing.
         myPrefController.SetValue(null, (int)Parameter.LastUsedVersion, GALDELIO.Core.Utility.ApplicationInfo.Version.ToString());

         // Cancel is only touched when Execute reports success. Otherwise the form closes without
         // asking for confirmation.
         myIsMainFrameClosing = true;
         if (myOperationStack.StartOperation((int)OperationID.ApplicationExit)) {
            // the user may cancel closing the application
            theArgs.Cancel = !(top as OperationExit).CanQuit;
         }
         myIsMainFrameClosing = false;
         if (!theArgs.Cancel) {
            storeWindowPlacement();
         }
      }

      /// <summary>
      /// Keeps where the main window is, its docking, its status bar and the forms' geometries, for
      /// restoreWindowPlacement and setupMainFrame at the next start.
      /// </summary>
      private void storeWindowPlacement() {
         myPrefController.SetValue(null, (int)GALDELIO.Core.UI.Common.Parameter.LocSize, myMainFrame.GetLocationSize());
         myPrefController.SetValue(null, (int)GALDELIO.Core.UI.Common.Parameter.Layout, myMainFrame.GetLayout());
         myPrefController.SetValue(null, (int)GALDELIO.Core.UI.Common.Parameter.StatusBarVisible, myMainFrame.StatusBarVisible);
         myPrefController.SetValue(null, (int)GALDELIO.Core.UI.Common.Parameter.FormsGeometry, GALDELIO.Core.UI.Common.CoreResources.CProStyleManager.SerializeFormGeometries());
      }

      /// <summary>
      /// Resets object ids to -1
      /// </summary>
      private void clearCurrentObjects() {
         // Every enum value gets an entry, so afterwards GetCurrentObject finds a key for every
         // type.
         foreach (ObjectType t in Enum.GetValues(typeof(ObjectType))) {
            myCurrentObjects[t] = -1;
         }
      }

      /// <summary>
      /// Updates current objects
      /// </summary>
      /// <param name="theSender">who sent?</param> 
      /// <param name="theArgs">we don't need that</param>
      protected virtual void updateCurrentObjects(object theSender, System.EventArgs theArgs) {
         IDictionary<ObjectType, IList<int>> selObjByType = mySelectionController.SelectedByTypes();

         if (selObjByType != null && selObjByType.Count > 0) {
            using (IEnumerator<KeyValuePair<ObjectType, IList<int>>> selObjByTypeIterator = selObjByType.GetEnumerator()) {
               KeyValuePair<ObjectType, IList<int>> current;

               // Only the first selected id of each type becomes current. Types that are missing
               // from the selection, or whose list is null or empty, keep their previous current
               // id.
               while (selObjByTypeIterator.MoveNext()) {
                  current = selObjByTypeIterator.Current;
                  if (current.Value == null) {
                     continue;
                  }
                  if (current.Value.Count > 0) {
                     myCurrentObjects[current.Key] = current.Value[0];
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns the current object id of the given type
      /// </summary>
      /// <param name="aType">type of the object</param>
      /// <returns>object id or -1</returns>
      public int GetCurrentObject(ObjectType aType) {
         // The indexer throws KeyNotFoundException for a type that was never stored, so
         // clearCurrentObjects must run before this is called.
         return myCurrentObjects[aType];
      }

      /// <summary>
      /// Notification that objects have been deleted. 
      /// </summary>
      /// <param name="theSender">WHO is the sender?</param>
      /// <param name="theArgs">THIS is the information</param>
      public virtual void OnObjectsDeleted(object theSender, ObjectDeletedEventArgs theArgs) {
         if (null != theArgs && null != theArgs.ObjectIDs) {
            Dictionary<int, ObjectType> deletedTypes = new Dictionary<int, ObjectType>(myCurrentObjects.Count);

            // This builds a reverse map from id to type. If several types hold the same id, only
            // the last one enumerated stays in the map, so only that type is reset below.
            foreach (KeyValuePair<ObjectType, int> de in myCurrentObjects) {
               deletedTypes[de.Value] = de.Key;
            }

            IList<int> ids = theArgs.ObjectIDs;

            using (IEnumerator<int> idIterator = ids.GetEnumerator()) {
               while (idIterator.MoveNext()) {
                  int id = idIterator.Current;

                  // Deleted ids that are not current for any type leave myCurrentObjects
                  // unchanged.
                  if (!deletedTypes.ContainsKey(id)) {
                     continue;
                  }

                  myCurrentObjects[deletedTypes[id]] = -1;
               }
            }
         }
      }

      /// <summary>
      /// Notification that the preferences have been changed.
      /// </summary>
      /// <param name="theSender">sender of the given event</param>
      /// <param name="theArgs">not used</param>
      public void OnPreferencesChanged(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs) {
         // Passing false is handed to reloadToolLibraryFile as "document not changed".
         onPreferencesChanged(false); // don't reload anything
      }

      /// <summary>
      /// Applies the current preferences.
      /// </summary>
      /// <param name="theDocChanged">whether the document has been changed</param>
      protected virtual void onPreferencesChanged(bool theDocChanged) {
         // debug message reporting
         bool showDebugMessages = (bool)GetDefaultParameterValue((int)GALDELIO.Core.UI.Common.Parameter.IsVerbose);
         if (myPrefController.IsValueFound(null, (int)Parameter.ShowDebugMessages)) {
            showDebugMessages = myPrefController.GetBoolValue(null, (int)Parameter.ShowDebugMessages);
         }
         myMessageViewController.SetMessageTypeActive(MSG_TYPE.DEBUG, showDebugMessages);

         if (myDocument != null) {
            // check undo/redo level
            int undoRedoLevel = (int)GetDefaultParameterValue((int)GALDELIO.Core.UI.Common.Parameter.UndoRedoLevel);
            if (myPrefController.IsValueFound(null, (int)Parameter.UndoRedoLevel)) {
               undoRedoLevel = myPrefController.GetIntegerValue(null, (int)Parameter.UndoRedoLevel);
            }

            // Out-of-range values are clamped, written back and reported. For example, with a
            // MaxUndoRedoLevel of 100, a stored 150 becomes 100 and -3 becomes 0.
            if (0 > undoRedoLevel || MaxUndoRedoLevel < undoRedoLevel) {
               // a manually edited undoRedoLevel is limited to the valid range
               if (undoRedoLevel < 0) {
                  undoRedoLevel = 0;
               }
               if (undoRedoLevel > MaxUndoRedoLevel) {
                  undoRedoLevel = MaxUndoRedoLevel;
               }
               // write back corrected value
               myPrefController.SetValue(null, (int)Parameter.UndoRedoLevel, undoRedoLevel);
               string msg = GALDELIO.Core.Utility.TranslationController.format("INVALID_UNDO_REDO_USED", this, MaxUndoRedoLevel, undoRedoLevel);
               // re-use normal message reporting
               myMessageViewController.AddMessage(MSG_TYPE.ERROR, msg);
            }

            // now set new undo/redo level
            myDocument.SetNumPermanentOperations(undoRedoLevel);
         }

         // the stored units (or the system's) become the user units
         updateUserUnits();

         // View preferences are applied before the tool libraries are reloaded, and availability
         // is updated after them.
         updateViewPreferences();

         // needed by views -- and the tooling view will invalidate any part information
         reloadToolLibraryFile(theDocChanged);
         reloadToolInstanceLibraryFile();

         // tell about undo/redo availablity
         updateAvailablityOfViewsAndOperations();

         // print error messages
         if (myPrefController.IsValueFound(null, (int)Parameter.ErrorReport)) {
            // The stored integer is cast directly to MSG_TYPE. Without an entry, the current
            // reporting setting stays unchanged.
            myMessageViewController.SetMessageReporting((MSG_TYPE)myPrefController.GetIntegerValue(null, (int)Parameter.ErrorReport));
         }
         if (myPrefController.IsValueFound(null, (int)Parameter.UserMessageReport)) {
            myMessageViewController.SetUserMessageReporting((MSG_TYPE)myPrefController.GetIntegerValue(null, (int)Parameter.UserMessageReport));
         }

         updateAutoSaveMode();
      }


      /// <summary>
      /// Applies the view preferences (performance quality, colour of the selection rectangle) to the graphic views.
      /// </summary>
      protected virtual void updateViewPreferences() {
         foreach (ViewType aViewType in new ViewType[] { ViewType.View2D, ViewType.View3D }) {
            foreach (IDisplayView aView in myDisplayController.DisplayViews(aViewType)) {
               GALDELIO.Core.UI.View3D.ViewController aViewController = aView as GALDELIO.Core.UI.View3D.ViewController;
               if (aViewController == null) {
                  continue;
               }
               aViewController.SetTolerances((GALDELIO.Core.UI.View3D.PerformanceQualitySettings)myPrefController.GetIntegerValue(null, (int)Parameter.PERFORMANCE_QUALITY), myProgressable);
               aViewController.SetRectangleColor(myPrefController.GetColorValue(null, (int)Parameter.SELECTIONRECTANGLE_COLOR));
            }
         }
      }

      /// <summary>
      /// Use preferences library path OR the default library path.
      /// </summary>
      private void reloadToolInstanceLibraryFile() {
         // The default path is computed up front so it can replace a missing or unset preference.
         string defaultPath = Path.Combine(SettingsConfiguration.GetUserProfilePath(), "ToolInstances.xml");
         string myToolLibPathName = string.Empty;

         if (myPrefController.IsValueFound(null, (int)Parameter.ToolInstanceLibraryPath)) {
            myToolLibPathName = myPrefController.GetStringValue(null, (int)Parameter.ToolInstanceLibraryPath);

            // A configured file that no longer exists is treated like an unset path, so the
            // default is used below.
            if (!File.Exists(myToolLibPathName)) {
               myMessageViewController.AddMessage(MSG_TYPE.WARNING, GALDELIO.Core.Utility.TranslationController.format("DOCTOOLINSTANCELIB_NOT_FOUND", this, myToolLibPathName));
               myToolLibPathName = string.Empty;
            }
         }

         if (string.IsNullOrEmpty(myToolLibPathName)) {
            myMessageViewController.AddMessage(MSG_TYPE.WARNING, GALDELIO.Core.Utility.TranslationController.format("TOOLINSTANCELIB_NOT_FOUND", this, myToolLibPathName));
            //Revert to the default library path
            myToolLibPathName = defaultPath;
            // Writing the default back means later reloads find a valid preference entry.
            myPrefController.SetValue(null, (int)Parameter.ToolInstanceLibraryPath, myToolLibPathName);
         }

         // The library file is copied from the install template, overwriting any existing file.
         // File.Copy throws if the template file does not exist.
         if (!File.Exists(myToolLibPathName)) {
            // create the library from the installed template
            string templatePath = Path.Combine(SettingsConfiguration.GetApplicationDir(), "ToolInstances.xml");
            File.Copy(templatePath, myToolLibPathName, true);
            myMessageViewController.AddMessage(MSG_TYPE.WARNING, GALDELIO.Core.Utility.TranslationController.format("TOOLINSTANCELIB_NOT_FOUND", this, myToolLibPathName));
         }

         // The pictured tool library is handed over only after the path has been settled and the
         // file exists.
         OperationTools op = myOperationStack.GetOperation((int)OperationID.ToolLibrary, false) as OperationTools;
         op.UpdateToolInstances(myToolLibPathName);
      }
      #endregion
   }
}
