/*
 * Builds the UI controller's collaborators in one fixed order and wires them together through
 * events. Settings and preferences come first, then translation, an optional merge of settings
 * from another version that the user picks in a dialog, and a notice about recovered files. After
 * that come the main frame's views, the selection, display, operation, popup and message
 * controllers, access control, the tool library, the docking layout, keys, auto-save and the
 * number format. Each step reads fields that earlier steps assigned (myPrefController,
 * myOperationStack, myMessageViewController), so a step can only move to a point where those
 * fields already exist. The merge leaves its target in myUpdateFromPath, which
 * ApplicationUpdateNecessary and ApplicationUpdatePath expose and ApplicationUpdateReset clears.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Client;
using GALDELIO.Core.FaultMonitor;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;

using EventArgs = GALDELIO.Core.IContracts.EventArgs.EventArgs;
using PopupEventArgs = GALDELIO.Core.IContracts.EventArgs.PopupEventArgs;

#endregion

//
// Namespace for UI related modules
//
namespace GALDELIO.Core.UI
{
    public abstract partial class UILogicController
    {
        /// <summary>
        /// Runs once and assigns nearly every field the rest of the controller uses;
        /// theOperationTracker must not be null, since it is handed to the popup controller and
        /// then given the message view and subscribed to.
        /// </summary>
        protected void internalInit(FormMainFrame theMainFrame, GALDELIO.Core.UI.Common.OperationTracker theOperationTracker)
        {
            myMainFrame = theMainFrame;

            // The settings controller comes first because the preferences controller wraps it and
            // because its VersionSettingsMap and RecoverFiles are read below; the virtual factory
            // lets a derived controller supply its own.
            mySettingsController = getNewSettingsController(GetApplicationType());

            myPrefController = new PreferencesController(mySettingsController);

            // The parameters are registered before the first of them is read: the language the start applies.
            myPrefController.SetDefaultDocumentParameter(0, 0);
            myPrefController.SetDefaultDocumentParameter(63, 1);

            registerParameters();

            this.initTranslation();

            // Empties myUpdateFromPath, so ApplicationUpdateNecessary stays false unless the merge
            // below picks a preset.
            ApplicationUpdateReset();

            // The merge dialog appears only when a non-null, non-empty map of other versions'
            // settings exists.
            if (mySettingsController.VersionSettingsMap != null)
            {
                if (mySettingsController.VersionSettingsMap.Count > 0)
                {
                    FormDefineSettingsForMerge theFormMerger = new FormDefineSettingsForMerge(mySettingsController.VersionSettingsMap);
                    theFormMerger.MakeInformationObject(theMainFrame);

                    // An empty Decision means nothing was chosen and nothing is merged; otherwise
                    // Decision is taken as the folder of the chosen preset.
                    if (string.Empty != theFormMerger.Decision)
                    {
                        SettingsMerger theSettingsMerger = getNewSettingsMerger();
                        theSettingsMerger.SetApplicationType(GetApplicationType());

                        string thePresetId = theFormMerger.Decision;

                        // Example: SettingsFilePath C:\R\Cfg\Cur\Settings.xml and Decision
                        // D:\Old\V1 give the grandparent C:\R\Cfg plus the name V1, so
                        // myUpdateFromPath becomes C:\R\Cfg\V1 and ApplicationUpdateNecessary
                        // turns true.
                        myUpdateFromPath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(CoreApplication.SettingsFilePath)), Path.GetFileName(thePresetId));

                        // User-only values are read from the file with the preferences file's name
                        // inside the chosen folder and merged into the current preferences file.
                        string theMergeSource = Path.Combine(theFormMerger.Decision, Path.GetFileName(CoreApplication.PreferencesFilePath));
                        theSettingsMerger.AssignMergeList(theMergeSource, Enum.GetName(typeof(ParameterScope), ParameterScope.UserOnly), CoreApplication.PreferencesFilePath, false);

                        // The global and machine scopes both come from the .xml file next to the
                        // update path, so R\Cfg\V1.xml in the example above.
                        theMergeSource = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(CoreApplication.SettingsFilePath)), Path.GetFileName(thePresetId)) + ".xml";
                        theSettingsMerger.AssignMergeList(theMergeSource, Enum.GetName(typeof(ParameterScope), ParameterScope.Global), CoreApplication.SettingsFilePath, false);
                        theSettingsMerger.AssignMergeList(theMergeSource, Enum.GetName(typeof(ParameterScope), ParameterScope.Machine), CoreApplication.SettingsFilePath, false);

                        // Merge all settings
                        theSettingsMerger.MergeSettings(thePresetId);

                        // Brings the preferences controller and the stored files in line with each
                        // other once the merged values are on disk.
                        myPrefController.SynchronizeToPersistentValues();
                    }
                }
            }

            // The message is only built here; the message view that shows it is created further
            // down.
            string theRecoverMessage = string.Empty;
            if (mySettingsController.RecoverFiles != null)
            {
                if (mySettingsController.RecoverFiles.Count > 0)
                {
                    string theRecoverFiles = string.Empty;
                    foreach (string theFile in mySettingsController.RecoverFiles)
                    {
                        theRecoverFiles = theRecoverFiles + theFile + ", ";
                    }
                    // Example: files a.gal and b.gal give "a.gal, b.gal, ", and trimming the
                    // trailing comma and space characters leaves "a.gal, b.gal".
                    theRecoverFiles = theRecoverFiles.TrimEnd(", ".ToCharArray());
                    theRecoverMessage = TranslationController.format("RecoverFilesFound", this, new object[] { theRecoverFiles });
                }
            }

            // The frame's components and views must exist before Progressable is read and before
            // the selection controller is given the frame.
            myMainFrame.InitializeComponents();
            myMainFrame.InitializeViews();

            myProgressable = myMainFrame.Progressable;

            // Capacity is the number of ObjectType values; clearCurrentObjects fills the entries.
            myCurrentObjects = new Dictionary<ObjectType, int>(Enum.GetValues(typeof(ObjectType)).Length);

            clearCurrentObjects();

            myDisplayController = new DisplayController();

            mySelectionController = new SelectionController(myMainFrame);
            mySelectionController.SelectionChanged += new EventHandler(this.updateCurrentObjects);

            // Multicast delegates run in the order they were added, so on each document event the
            // display controller's handler runs before the selection controller's.
            DocumentSetting += new EventHandler<DocumentEventArgs>(myDisplayController.OnBeforeSetNewDocument);
            DocumentSetting += new EventHandler<DocumentEventArgs>(mySelectionController.OnBeforeSetNewDocument);
            DocumentSet += new EventHandler<DocumentEventArgs>(myDisplayController.OnAfterSetNewDocument);
            DocumentSet += new EventHandler<DocumentEventArgs>(mySelectionController.OnAfterSetNewDocument);

            myOperationStack = this.createOperationStack();
            // Added after updateCurrentObjects, so the current objects are already refreshed when
            // the operation stack sees a selection change.
            mySelectionController.SelectionChanged += new EventHandler(myOperationStack.OnSelectionChanged);

            myPopupController = this.createPopupController(theOperationTracker);

            // CAUTION: BE CAREFUL WITH THE SERVICE INIT ORDER! DEPENDENCIES BETWEEN SERVICES!
            myPopupHandlerMethod = new EventHandler<PopupEventArgs>(OnPopupRequested);
            myMessageViewController = this.createMessageViewController();
            ((SelectionView)myMessageViewController).PopupRequested += myPopupHandlerMethod;

            // The recovery notice collected earlier is posted now that a view exists to show it.
            if (false == String.IsNullOrEmpty(theRecoverMessage))
            {
                myMessageViewController.AddMessage(MSG_TYPE.INFO, theRecoverMessage);
            }

            mySelectionController.InstallSelectionView(myMessageViewController);

            // From here on, the tracker reports into the same message view.
            theOperationTracker.MessageViewController = myMessageViewController;

            myAccessController = new GALDELIO.Core.UI.Common.AccessController(myPrefController);

            myVirtualAccessController = null;

            // Needs both myAccessController and myOperationStack, since every operation ID is read
            // from the stack.
            initAccessControl();

            // The tool library exists before the preferences are first written: a language change
            // they make updates the tool library's user level.
            myToolLibrary = new GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary();

            OperationSettings theOperationSettings;
            // Fill language source here, because of an init order problem
            theOperationSettings = myOperationStack.GetOperation((int)OperationID.Options) as OperationSettings;
            theOperationSettings.InitUserPreferences(myPrefController);

            // Runs after the options page has filled the user preferences, so the values written
            // include them.
            myPrefController.SynchronizeToPersistentValues();

            myOperationTracker = theOperationTracker;

            // Commands raised by the tracker (start, cancel, clear, recent file, drop-down and
            // mode requests) are routed to this controller's handlers.
            myOperationTracker.StartOperation    += new EventHandler<IdEventArgs>(onStartActionHandler);
            myOperationTracker.CancelOperation   += new EventHandler<IdEventArgs>(onCancelActionHandler);
            myOperationTracker.ClearOperation    += new EventHandler<IdEventArgs>(onClearActionHandler);
            myOperationTracker.OpenRecentFile    += new EventHandler<RecentFileEventArgs>(onRecentFileActionHandler);

            myOperationTracker.ListDropDownItems += new EventHandler<UserDataEventArgs>(onListDropDownActionHandler);
            myOperationTracker.StartParameterOperation += new EventHandler<UserDataEventArgs>(onStartDropDownActionHandler);

            myOperationTracker.ChangeOperationMode  += new EventHandler<UserDataEventArgs>(SetOperationMode);
            myOperationTracker.GetOperationModeState += new EventHandler<UserDataEventArgs>(GetOperationMode);

            myMainFrame.FormClosing += new FormClosingEventHandler(mainFrameClosing);
            ((OperationExit)myOperationStack.GetOperation((int)OperationID.ApplicationExit)).AfterExit += onExiting;
            myMainFrame.MainFrameNameUpdating += onMainFrameNameUpdating;

            bool theToolsLoaded = false;
            // A thrown exception posts an error that carries the exception and also leaves
            // theToolsLoaded false, so the warning below follows as well; a plain false result
            // gives only the warning, ending in "False".
            try
            {
                theToolsLoaded = myToolLibrary.Init(SystemConfigurationToolLibrary, GALDELIO.Core.Client.IContracts.Enumerations.Type.PersistenceType.Xml);
            }
            catch ( Exception e )
            {
                theToolsLoaded = false;
                myMessageViewController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("ToolLibraryLoadError", this), e);
            }
            if ( false == theToolsLoaded ) {
                myMessageViewController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("ToolLibraryLoadResult", this) + theToolsLoaded.ToString());
            }

            // Runs after the tool library's Init call; the next start sees any copy made here.
            CreateStandardBoardToolLibrary();

            myCommandAvailabilityController = this.createCommandAvailabilityController();

            // Subscribed last, so command availability is recomputed after the other selection and
            // document handlers have run.
            mySelectionController.SelectionChanged += new EventHandler(myCommandAvailabilityController.OnSelectionChanged);
            DocumentSet += new EventHandler<DocumentEventArgs>(myCommandAvailabilityController.OnDocumentSet);

            // Availability is refreshed just before a popup menu shows.
            myPopupController.BeforePopupShow += myCommandAvailabilityController.OnPopupBeforeShow;

            // The recent files' parameters are registered before the layout builds their menu items.
            registerRecentFiles(0);

            // Calls the derived controller's init, then the UI customization, then the main frame
            // setup.
            initDockingLayout();

            // The design templates are written to the preferences before the first document is
            // made (from the command line's file, an auto-save copy or a new one), which the start
            // does once it is done (CallCreateDefaultDocument).
            checkTemplates();

            registerGlobalParent(myMainFrame);

            initKeyHandling();

            myDeleteHotKeyHandler = new EventHandler(DeleteOperationHandler);
            // Delete goes through the KeyManager singleton's special-key table instead of an
            // ordinary hot key.
            KeyManager.Instance.registerSpecialKey(Keys.Delete, myDeleteHotKeyHandler);

            // The tick handler is attached before initAutoSave starts the timer, so no tick is
            // lost.
            myAutoSaveTimer.Tick += new EventHandler(autoSave);

            myOperationStack.GetOperation((int)OperationID.AutoSave);

            initAutoSave();

            // Applies the separator settings now that the preferences hold their final start
            // values.
            UpdateNumberFormat(myPrefController);

            UpdateNativeMessages();

            myOperationStack.StartBackgroundOperation((int)OperationID.SetManualCreate);

            // A last recompute after everything is wired, so the first display of menus and tool
            // strips matches the start state.
            myCommandAvailabilityController.UpdateCommandAvailability();
        }

        /// <summary>
        /// The user's tool instance library: at the first start a copy of the installed one.
        /// </summary>
        protected virtual void CreateStandardBoardToolLibrary()
        {
            // The user's copy lives in the profile folder; the installed one lives in the
            // application folder.
            string aLibraryPath = Path.Combine(SettingsConfiguration.GetUserProfilePath(), "ToolInstances.xml");
            string anInstalledPath = Path.Combine(SettingsConfiguration.GetApplicationDir(), "ToolInstances.xml");
            // Copies only when the user has no copy and the installed file exists, so an existing
            // user library is never overwritten.
            if (!File.Exists(aLibraryPath) && File.Exists(anInstalledPath))
            {
                File.Copy(anInstalledPath, aLibraryPath);
            }
        }

        /// <summary>
        /// Makes sure a user level is in force (the default one at first start) and that a level
        /// without stored rights may use every view and operation, as the user-levels page stores it:
        /// at the start and for a level chosen later in Options.
        /// </summary>
        internal void initAccessControl()
        {
            // The global user level (a null scope) gets the default level only when no value is
            // stored, so a stored choice survives restarts.
            if (!myPrefController.IsValueFound(null, (int)GALDELIO.Core.UI.Common.Parameter.UserLevel))
            {
                myPrefController.SetValue(null, (int)GALDELIO.Core.UI.Common.Parameter.UserLevel, getDefaultUserLevel());
            }
            string aUserLevel = myPrefController.GetStringValue(null, (int)GALDELIO.Core.UI.Common.Parameter.UserLevel);
            // Rights are looked up under the current level's name; a level with no stored view
            // list gets every ViewType allowed.
            if (!myPrefController.IsValueFound(aUserLevel, (int)GALDELIO.Core.UI.Common.Parameter.UserLevelViews))
            {
                foreach (ViewType aViewType in Enum.GetValues(typeof(ViewType)))
                {
                    myAccessController.SetViewValid(aViewType, true, aUserLevel);
                }
            }
            // Likewise, every operation the stack knows is allowed when the level has no stored
            // operation list.
            if (!myPrefController.IsValueFound(aUserLevel, (int)GALDELIO.Core.UI.Common.Parameter.UserLevelOperations))
            {
                foreach (int anOperationID in myOperationStack.GetAllOperationIDs())
                {
                    myAccessController.SetOperationValid(anOperationID, true, aUserLevel);
                }
            }
        }

        /// <summary>
        /// The views and machine controllers of the derived controller (init), then the menus, tool
        /// strips and hot keys that show their state, then the window placement and the layout.
        /// </summary>
        private void initDockingLayout()
        {
            // init must run first, since the customization and the frame setup show the state of
            // the views it creates.
            init();
            initUICustomazation();
            setupMainFrame();
        }

        /// <summary>
        /// Derived controllers create their views and the controllers of their views here.
        /// </summary>
        protected virtual void init()
        {
            createViewControllers();
        }

        /// <summary>
        /// The hot keys the user set up act in the main frame before its own keys.
        /// </summary>
        private void initKeyHandling()
        {
            myMainFrame.AddHotKeyController(myUiHotKeyController);
        }

        /// <summary>
        /// Starts the auto-save timer as the preferences set it.
        /// </summary>
        private void initAutoSave()
        {
            updateAutoSaveMode();
        }

        /// <summary>
        /// Lets the operation of a drop-down item (an IDropDown) fill the list when it opens.
        /// </summary>
        private void onListDropDownActionHandler(object theSender, UserDataEventArgs theArgs)
        {
            // Null arguments are ignored.
            if (theArgs == null)
            {
                return;
            }
            IDropDown aDropDown = myOperationStack.GetOperation(theArgs.ID) as IDropDown;
            ToolStripDropDownItem anItem = theArgs.UserData as ToolStripDropDownItem;
            // Nothing happens unless the ID names an IDropDown operation and the user data is a
            // ToolStripDropDownItem; the item is emptied first so that repeated openings do not
            // pile up entries.
            if (aDropDown != null && anItem != null)
            {
                anItem.DropDownItems.Clear();
                aDropDown.FillDropDown(anItem);
            }
        }

        /// <summary>
        /// Virtual factory so a derived controller can supply its own settings controller type.
        /// </summary>
        protected virtual GALDELIO.Core.UI.Common.SettingsController getNewSettingsController (GALDELIO.Core.IContracts.ApplicationType theApplicationType)
        {
            return new GALDELIO.Core.UI.Common.SettingsController(theApplicationType);
        }
        
        /// <summary>
        /// Virtual factory for the merger that internalInit uses when a preset is chosen.
        /// </summary>
        protected virtual GALDELIO.Core.UI.Common.SettingsMerger getNewSettingsMerger ()
        {
            return new GALDELIO.Core.UI.Common.SettingsMerger();
        }
        
        public bool ApplicationUpdateNecessary
        {
            // True exactly when the merge in internalInit set a non-empty update path and no reset
            // has followed.
            get { return false == String.IsNullOrEmpty(myUpdateFromPath); }
        }
        
        public string ApplicationUpdatePath
        {
            get { return myUpdateFromPath; }
        }
        
        public void ApplicationUpdateReset()
        {
            myUpdateFromPath = string.Empty;
        }

        /// <summary>
        /// Empty hook that derived controllers may override to react to layout changes.
        /// </summary>
        public virtual void OnLayoutChanged(object theSender, EventArgs theArgs)
        {
        }

        protected virtual void CreateDefaultDocument()
        {
            String theAutoSaveTargetFile;
            // A non-empty result is an auto-save file to be loaded.
            theAutoSaveTargetFile = checkAutoSaveDocument();
            if (false == String.IsNullOrEmpty(theAutoSaveTargetFile))
            {
                myOperationStack.StartOperation((int)OperationID.Load, theAutoSaveTargetFile);
            }
            else
            {
                // Without an auto-save file, a new document is made with the quiet-mode parameter.
                myOperationStack.StartOperation((int)OperationID.NewDocument, OperationDocument.QuiteModeParameter);
            }
        }

        public static void UpdateNumberFormat(GALDELIO.Core.UI.Common.PreferencesController thePreferences)
        {
            String theNumberFormat = NumberProvider.OSDecimalSeparator;
            // theNegateSign holds the UseOSCulture preference: when it is true, the operating
            // system's separator is kept.
            bool theNegateSign = thePreferences.GetBoolValue(null, (int)GALDELIO.Core.UI.Common.Parameter.UseOSCulture);

            if (false == theNegateSign)
            {
                // Example: UseOSCulture false and a stored separator "," make NumberProvider use
                // "," with IsUseOSCulture false.
                theNumberFormat = thePreferences.GetStringValue(null, (int)GALDELIO.Core.UI.Common.Parameter.DecimalSeparator);
            }
            NumberProvider.DecimalSeparator = theNumberFormat;
            NumberProvider.IsUseOSCulture = theNegateSign;
        }
    }
}
