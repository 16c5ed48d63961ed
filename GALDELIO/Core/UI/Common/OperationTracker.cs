using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common
{
   /// <summary>
   /// Ties menu items, toolbar buttons and controls to operation ids: a click on a connected item
   /// asks for its operation to start (or cancel, or to start with the item's parameter), and the
   /// items follow the availability and check state that the program sets per operation. It also
   /// keeps the list of recently used files shown by the recent file items.
   /// </summary>
   public class OperationTracker
   {
      /// <summary>
      /// A mode of an operation and whether it is switched on.
      /// </summary>
      public class ModeState
      {
         public ModeState(int theMode, bool theChecked)
         {
            Mode = theMode;
            Checked = theChecked;
         }

         public int Mode { get; set; }

         public bool Checked { get; set; }
      }

      /// <summary>
      /// An operation id and a mode index share one id: the operation in the low digits, the mode
      /// plus one above them. A plain operation id decodes to mode -1.
      /// </summary>
      private const int ModeFactor = 100000;

      private enum Binding { Operation, Parameter, Mode, DropDown, RecentFile }

      private class Connection
      {
         public int OperationID;
         public Binding Binding;
         public bool IsCheckable;
         public int Mode;
      }

      private static bool ourIsDemoMode;
      private static readonly List<OperationTracker> ourTrackers = new List<OperationTracker>();

      private readonly Dictionary<object, Connection> myConnections = new Dictionary<object, Connection>();
      private readonly Dictionary<int, bool> myAvailability = new Dictionary<int, bool>();
      private readonly HashSet<int> myBlocked = new HashSet<int>();
      private readonly List<KeyValuePair<int, string>> myRecentFiles = new List<KeyValuePair<int, string>>();
      private readonly HashSet<ToolStripItem> myListedEntries = new HashSet<ToolStripItem>();
      private int myRecentFileCount = 5;
      private int myTrackedOperationID = -1;

      public event EventHandler<IdEventArgs> StartOperation;
      public event EventHandler<IdEventArgs> CancelOperation;
      public event EventHandler<IdEventArgs> ClearOperation;
      public event EventHandler<RecentFileEventArgs> OpenRecentFile;
      public event EventHandler<UserDataEventArgs> ListDropDownItems;
      public event EventHandler<UserDataEventArgs> StartParameterOperation;
      public event EventHandler<UserDataEventArgs> ChangeOperationMode;
      public event EventHandler<UserDataEventArgs> GetOperationModeState;

      public OperationTracker()
      {
         ourTrackers.Add(this);
      }

      #region operation ids with modes

      public static int GetOperationPlusModeID(int theOperationID, int theModeIndex)
      {
         return theOperationID + (theModeIndex + 1) * ModeFactor;
      }

      public static void GetOperationPlusModeID(int theOperationPlusModeID, out int theOperationID, out int theModeIndex)
      {
         theOperationID = theOperationPlusModeID % ModeFactor;
         theModeIndex = theOperationPlusModeID / ModeFactor - 1;
      }

      #endregion

      #region connecting

      public void ConnectObjectToOperationID(int theOperationID, ToolStripItem theItem, bool theIsCheckable)
      {
         connect(theItem, new Connection { OperationID = theOperationID, Binding = Binding.Operation, IsCheckable = theIsCheckable });
      }

      /// <summary>
      /// A click starts the operation with the item's Tag as its parameter.
      /// </summary>
      public void ConnectObjectToOperationIDParameterInTag(int theOperationID, ToolStripItem theItem, bool theIsCheckable)
      {
         connect(theItem, new Connection { OperationID = theOperationID, Binding = Binding.Parameter, IsCheckable = theIsCheckable });
      }

      /// <summary>
      /// A click switches the mode of the operation on or off.
      /// </summary>
      public void ConnectObjectToOperationMode(int theMode, int theOperationID, ToolStripItem theItem)
      {
         connect(theItem, new Connection { OperationID = theOperationID, Binding = Binding.Mode, IsCheckable = true, Mode = theMode });
      }

      /// <summary>
      /// Opening the item's drop-down asks the operation to list its entries in it.
      /// </summary>
      public void ConnectObjectAsDropDownItem(int theOperationID, ToolStripItem theItem)
      {
         connect(theItem, new Connection { OperationID = theOperationID, Binding = Binding.DropDown });
      }

      /// <summary>
      /// The item shows the recently used file at the (one-based) index and opens it on a click.
      /// </summary>
      public void ConnectObjectAsRecentFileItem(int theFileIndex, ToolStripItem theItem)
      {
         connect(theItem, new Connection { OperationID = -1, Binding = Binding.RecentFile, Mode = theFileIndex });
         updateRecentFileItems();
      }

      public void RegisterControl(int theOperationID, Control theControl, bool theIsCheckable)
      {
         connect(theControl, new Connection { OperationID = theOperationID, Binding = Binding.Operation, IsCheckable = theIsCheckable });
      }

      public void RemoveConnectionObjectToOperationID(object theItem)
      {
         if (theItem == null || !myConnections.ContainsKey(theItem))
            return;
         myConnections.Remove(theItem);
         if (theItem is ToolStripDropDownItem)
            ((ToolStripDropDownItem)theItem).DropDownOpening -= onDropDownOpening;
         if (theItem is ToolStripItem)
            ((ToolStripItem)theItem).Click -= onClick;
         else if (theItem is Control)
            ((Control)theItem).Click -= onClick;
      }

      public void RemoveConnectionObjectToOperationID(int theOperationID, object theItem)
      {
         Connection aConnection;
         if (theItem != null && myConnections.TryGetValue(theItem, out aConnection) && aConnection.OperationID == theOperationID)
            RemoveConnectionObjectToOperationID(theItem);
      }

      /// <summary>
      /// The operation id an item is connected to; a mode item gives the operation plus mode id, an
      /// item that is not connected -1.
      /// </summary>
      public int GetOperationIDForObject(object theItem)
      {
         Connection aConnection;
         if (theItem == null || !myConnections.TryGetValue(theItem, out aConnection))
            return -1;
         return aConnection.Binding == Binding.Mode ? GetOperationPlusModeID(aConnection.OperationID, aConnection.Mode) : aConnection.OperationID;
      }

      private void connect(object theItem, Connection theConnection)
      {
         RemoveConnectionObjectToOperationID(theItem);
         myConnections[theItem] = theConnection;
         if (theConnection.Binding == Binding.DropDown)
         {
            if (theItem is ToolStripDropDownItem)
            {
               ((ToolStripDropDownItem)theItem).DropDownOpening += onDropDownOpening;
               // an item opens its drop-down, where the operation lists its entries, only when it holds one
               if (((ToolStripDropDownItem)theItem).DropDownItems.Count == 0)
                  ((ToolStripDropDownItem)theItem).DropDownItems.Add(new ToolStripSeparator());
            }
         }
         else if (theItem is ToolStripItem)
            ((ToolStripItem)theItem).Click += onClick;
         else
            ((Control)theItem).Click += onClick;
         applyEnabled(theItem, theConnection);
      }

      #endregion

      #region clicks

      private void onClick(object theSender, System.EventArgs theArgs)
      {
         Connection aConnection;
         if (!myConnections.TryGetValue(theSender, out aConnection))
            return;

         if (myTrackedOperationID >= 0 && aConnection.OperationID >= 0)
         {
            // While tracking, the click names the operation to the tracked one instead of starting it.
            int aTracked = myTrackedOperationID;
            AbortTracking();
            StartParameterOperation?.Invoke(this, new UserDataEventArgs(aTracked, aConnection.OperationID));
            return;
         }

         switch (aConnection.Binding)
         {
            case Binding.Operation:
               // A checked toggle belongs to a running operation: the click cancels it.
               if (aConnection.IsCheckable && isChecked(theSender))
                  CancelOperation?.Invoke(this, new IdEventArgs(aConnection.OperationID));
               else
                  StartOperation?.Invoke(this, new IdEventArgs(aConnection.OperationID));
               break;
            case Binding.Parameter:
               if (aConnection.IsCheckable && isChecked(theSender))
                  CancelOperation?.Invoke(this, new IdEventArgs(aConnection.OperationID));
               else
                  StartParameterOperation?.Invoke(this, new UserDataEventArgs(aConnection.OperationID, ((ToolStripItem)theSender).Tag));
               break;
            case Binding.Mode:
               ChangeOperationMode?.Invoke(this, new UserDataEventArgs(aConnection.OperationID, new ModeState(aConnection.Mode, !isChecked(theSender))));
               break;
            case Binding.RecentFile:
               if (aConnection.Mode >= 1 && aConnection.Mode <= myRecentFiles.Count)
               {
                  KeyValuePair<int, string> aFile = myRecentFiles[aConnection.Mode - 1];
                  OpenRecentFile?.Invoke(this, new RecentFileEventArgs(aFile.Key, aFile.Value));
               }
               break;
         }
      }

      private void onDropDownOpening(object theSender, System.EventArgs theArgs)
      {
         Connection aConnection;
         if (myConnections.TryGetValue(theSender, out aConnection))
            listDropDownItems((ToolStripDropDownItem)theSender, aConnection.OperationID);
      }

      /// <summary>
      /// The operation lists its entries in the item's drop-down; a click on an entry that has no
      /// connection of its own starts the operation with the entry's Tag as its parameter.
      /// </summary>
      private void listDropDownItems(ToolStripDropDownItem theItem, int theOperationID)
      {
         foreach (ToolStripItem anEntry in theItem.DropDownItems)
         {
            if (myListedEntries.Remove(anEntry))
               RemoveConnectionObjectToOperationID(anEntry);
         }
         ListDropDownItems?.Invoke(this, new UserDataEventArgs(theOperationID, theItem));
         foreach (ToolStripItem anEntry in theItem.DropDownItems)
         {
            if (anEntry is ToolStripMenuItem && !myConnections.ContainsKey(anEntry))
            {
               ConnectObjectToOperationIDParameterInTag(theOperationID, anEntry, false);
               myListedEntries.Add(anEntry);
            }
         }
      }

      /// <summary>
      /// Until AbortTracking, the next click on a connected item starts the given operation with
      /// the clicked item's operation id as its parameter.
      /// </summary>
      public void StartTracking(bool theIsChecked, int theOperationID)
      {
         myTrackedOperationID = theOperationID;
         SetCheckStateOfOperation(theIsChecked, theOperationID);
      }

      public void AbortTracking()
      {
         if (myTrackedOperationID < 0)
            return;
         int anOperationID = myTrackedOperationID;
         myTrackedOperationID = -1;
         SetCheckStateOfOperation(false, anOperationID);
         ClearOperation?.Invoke(this, new IdEventArgs(anOperationID));
      }

      #endregion

      #region availability and check state

      public void SetAvailabilityOfOperation(bool theIsAvailable, int theOperationID)
      {
         myAvailability[theOperationID] = theIsAvailable;
         foreach (KeyValuePair<object, Connection> aPair in myConnections)
         {
            if (aPair.Value.Binding != Binding.Mode && aPair.Value.OperationID == theOperationID)
               applyEnabled(aPair.Key, aPair.Value);
         }
      }

      public void SetAvailabilityByID(bool theIsAvailable, int theOperationID) { SetAvailabilityOfOperation(theIsAvailable, theOperationID); }

      public void SetOperation(bool theIsAvailable, int theOperationID) { SetAvailabilityOfOperation(theIsAvailable, theOperationID); }

      public void Setup(bool theIsAvailable, int theOperationID) { SetAvailabilityOfOperation(theIsAvailable, theOperationID); }

      public void SetEnabledState(int theOperationID, bool theIsEnabled) { SetAvailabilityOfOperation(theIsEnabled, theOperationID); }

      /// <summary>
      /// In demo mode a blocked operation stays unavailable, whatever availability is set for it.
      /// </summary>
      public void SetBlockedState(bool theIsAllowed, int theOperationID)
      {
         if (theIsAllowed)
            myBlocked.Remove(theOperationID);
         else
            myBlocked.Add(theOperationID);
         SetAvailabilityOfOperation(isAvailable(theOperationID), theOperationID);
      }

      /// <summary>
      /// Leaving demo mode unblocks the operations blocked for it.
      /// </summary>
      public static void SetDemoMode(bool theIsDemoMode)
      {
         ourIsDemoMode = theIsDemoMode;
         foreach (OperationTracker aTracker in ourTrackers)
         {
            foreach (int anOperationID in new List<int>(aTracker.myBlocked))
               aTracker.SetAvailabilityOfOperation(aTracker.isAvailable(anOperationID), anOperationID);
         }
      }

      public bool IsOperationAvailable(int theOperationID)
      {
         return isAvailable(theOperationID) && !(ourIsDemoMode && myBlocked.Contains(theOperationID));
      }

      private bool isAvailable(int theOperationID)
      {
         bool anAvailable;
         return !myAvailability.TryGetValue(theOperationID, out anAvailable) || anAvailable;
      }

      /// <summary>
      /// Checks or unchecks the toggle items of the operation; with theIncludeModes false the mode
      /// items keep their state.
      /// </summary>
      public void SetCheckStateOfOperation(bool theIsChecked, int theOperationID, bool theIncludeModes = true)
      {
         foreach (KeyValuePair<object, Connection> aPair in myConnections)
         {
            if (aPair.Value.OperationID == theOperationID && aPair.Value.IsCheckable
                && (theIncludeModes || aPair.Value.Binding != Binding.Mode))
               setChecked(aPair.Key, theIsChecked);
         }
      }

      /// <summary>
      /// Checks the parameter item of the operation whose Tag is the given parameter and unchecks the others.
      /// </summary>
      public void SetCurrentOperationCheckedItem(int theOperationID, string theParameter)
      {
         foreach (KeyValuePair<object, Connection> aPair in myConnections)
         {
            if (aPair.Value.OperationID == theOperationID && aPair.Value.Binding == Binding.Parameter)
               setChecked(aPair.Key, string.Equals(Convert.ToString(((ToolStripItem)aPair.Key).Tag), theParameter));
         }
      }

      private void applyEnabled(object theItem, Connection theConnection)
      {
         if (theConnection.Binding == Binding.RecentFile || theConnection.Binding == Binding.Mode)
            return;
         bool anEnabled = IsOperationAvailable(theConnection.OperationID);
         if (theItem is ToolStripItem)
            ((ToolStripItem)theItem).Enabled = anEnabled;
         else
            ((Control)theItem).Enabled = anEnabled;
      }

      private static bool isChecked(object theItem)
      {
         if (theItem is ToolStripMenuItem)
            return ((ToolStripMenuItem)theItem).Checked;
         if (theItem is ToolStripButton)
            return ((ToolStripButton)theItem).Checked;
         if (theItem is CheckBox)
            return ((CheckBox)theItem).Checked;
         return false;
      }

      private static void setChecked(object theItem, bool theChecked)
      {
         if (theItem is ToolStripMenuItem)
            ((ToolStripMenuItem)theItem).Checked = theChecked;
         else if (theItem is ToolStripButton)
            ((ToolStripButton)theItem).Checked = theChecked;
         else if (theItem is CheckBox)
            ((CheckBox)theItem).Checked = theChecked;
      }

      #endregion

      #region modes

      public void SetAvailabilityOfOperationModes(bool theIsAvailable, int theOperationID)
      {
         foreach (KeyValuePair<object, Connection> aPair in myConnections)
         {
            if (aPair.Value.OperationID == theOperationID && aPair.Value.Binding == Binding.Mode && aPair.Key is ToolStripItem)
               ((ToolStripItem)aPair.Key).Enabled = theIsAvailable;
         }
      }

      /// <summary>
      /// Asks the operation for the state of each of its connected modes and shows it.
      /// </summary>
      public void UpdateOperationModes(int theOperationID)
      {
         foreach (KeyValuePair<object, Connection> aPair in new List<KeyValuePair<object, Connection>>(myConnections))
         {
            if (aPair.Value.OperationID != theOperationID || aPair.Value.Binding != Binding.Mode)
               continue;
            UserDataEventArgs anArgs = new UserDataEventArgs(theOperationID, new ModeState(aPair.Value.Mode, isChecked(aPair.Key)));
            GetOperationModeState?.Invoke(this, anArgs);
            setChecked(aPair.Key, ((ModeState)anArgs.UserData).Checked);
         }
      }

      public void RefreshOperationModes(int theOperationID) { UpdateOperationModes(theOperationID); }

      public void UpdateAllOperationModes()
      {
         HashSet<int> anOperations = new HashSet<int>();
         foreach (Connection aConnection in myConnections.Values)
         {
            if (aConnection.Binding == Binding.Mode)
               anOperations.Add(aConnection.OperationID);
         }
         foreach (int anOperationID in anOperations)
            UpdateOperationModes(anOperationID);
      }

      /// <summary>
      /// Shows the mode state that the operation took on.
      /// </summary>
      public void SetModeState(int theOperationID, ModeState theState)
      {
         foreach (KeyValuePair<object, Connection> aPair in myConnections)
         {
            if (aPair.Value.OperationID == theOperationID && aPair.Value.Binding == Binding.Mode && aPair.Value.Mode == theState.Mode)
               setChecked(aPair.Key, theState.Checked);
         }
      }

      #endregion

      #region recent files

      public void SetCommandParameterCount(int theCount)
      {
         myRecentFileCount = theCount;
         trimRecentFiles();
         updateRecentFileItems();
      }

      /// <summary>
      /// Appends a file (read from the preferences) to the recent files of the operation.
      /// </summary>
      public void SetCommandParameter(int theOperationID, string theFileName, PreferencesController thePreferences, bool theIsEnabled)
      {
         myRecentFiles.RemoveAll(f => f.Key == theOperationID && string.Equals(f.Value, theFileName, StringComparison.OrdinalIgnoreCase));
         myRecentFiles.Add(new KeyValuePair<int, string>(theOperationID, theFileName));
         trimRecentFiles();
         SetAvailabilityOfOperation(theIsEnabled, theOperationID);
         updateRecentFileItems();
      }

      /// <summary>
      /// Puts the file on top of the recent files and stores the operation's list in the preferences.
      /// </summary>
      public void AddRecentFile(int theOperationID, string theFileName, PreferencesController thePreferences, bool theIsTemporary)
      {
         myRecentFiles.RemoveAll(f => f.Key == theOperationID && string.Equals(f.Value, theFileName, StringComparison.OrdinalIgnoreCase));
         myRecentFiles.Insert(0, new KeyValuePair<int, string>(theOperationID, theFileName));
         trimRecentFiles();
         if (!theIsTemporary)
            storeRecentFiles(theOperationID, thePreferences);
         updateRecentFileItems();
      }

      public void RemoveRecentFile(int theOperationID, string theFileName, PreferencesController thePreferences)
      {
         myRecentFiles.RemoveAll(f => f.Key == theOperationID && string.Equals(f.Value, theFileName, StringComparison.OrdinalIgnoreCase));
         storeRecentFiles(theOperationID, thePreferences);
         updateRecentFileItems();
      }

      private void trimRecentFiles()
      {
         if (myRecentFiles.Count > myRecentFileCount)
            myRecentFiles.RemoveRange(myRecentFileCount, myRecentFiles.Count - myRecentFileCount);
      }

      /// <summary>
      /// The same place UILogicController reads the list from: parameters 301 and up of the
      /// operation's recent file group, which holds the operation's files only (the template dialog
      /// lists each entry of the group).
      /// </summary>
      private void storeRecentFiles(int theOperationID, PreferencesController thePreferences)
      {
         if (thePreferences == null)
            return;
         string aGroup = String.Format(PreferencesController.PCB_FILE_BASE_SPACE, PreferencesController.PCB_FILE_SECTION, theOperationID);
         List<KeyValuePair<int, string>> aFiles = myRecentFiles.FindAll(f => f.Key == theOperationID);
         thePreferences.RemoveSection(Enum.GetName(typeof(ParameterScope), ParameterScope.UserOnly), aGroup);
         for (int i = 0; i < aFiles.Count; i++)
            thePreferences.SetValue(aGroup, 301 + i, aFiles[i].Value);
      }

      private void updateRecentFileItems()
      {
         foreach (KeyValuePair<object, Connection> aPair in myConnections)
         {
            if (aPair.Value.Binding != Binding.RecentFile || !(aPair.Key is ToolStripItem))
               continue;
            int anIndex = aPair.Value.Mode;
            ToolStripItem anItem = (ToolStripItem)aPair.Key;
            // Available, not Visible: Visible reads false while the menu is closed.
            anItem.Available = anIndex >= 1 && anIndex <= myRecentFiles.Count;
            if (anItem.Available)
               anItem.Text = anIndex + " " + myRecentFiles[anIndex - 1].Value;
         }
      }

      #endregion

      /// <summary>
      /// The message view the tracked operations report to.
      /// </summary>
      public GALDELIO.Core.IContracts.IMessageController MessageViewController { get; set; }

      /// <summary>
      /// How many recent files are kept and shown.
      /// </summary>
      public int MaxNumberOfRecentFiles
      {
         get { return myRecentFileCount; }
         set { SetCommandParameterCount(value); }
      }

      /// <summary>
      /// Enables or disables the recent file item of an index (1 for the newest file).
      /// </summary>
      public void EnableRecentFile(int theIndex, bool theIsEnabled)
      {
         foreach (KeyValuePair<object, Connection> aPair in myConnections)
         {
            if (aPair.Value.Binding == Binding.RecentFile && aPair.Value.Mode == theIndex && aPair.Key is ToolStripItem)
               ((ToolStripItem)aPair.Key).Enabled = theIsEnabled;
         }
      }
   }
}
