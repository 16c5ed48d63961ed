using Client = GALDELIO.Core.Client;
using Common = GALDELIO.Core.UI.Common;
using Contracts = GALDELIO.Core.IContracts;
using ContractsEvents = GALDELIO.Core.IContracts.EventArgs;
using UL = GALDELIO.Core.UI.Common;
using UIView3D = GALDELIO.Core.UI.View3D;

namespace GALDELIO.Core.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;    
    using System.Windows.Forms;

    using Utility;
    using IContracts;
    using IContracts.EventArgs;
    using UI.View3D;
    using UI.Common;
    using Client.IContracts.Enumerations.Type;
    using ToolLibrary;
    using Microsoft.Win32;
    using View3D;

    #region Documentation

    /// <summary>
    /// controls the main logic of the user interface
    /// </summary>
    #endregion
    public abstract partial class UILogicController
    {
        #region Contants
        public const int MaxUndoRedoLevel = 100;

        public const String UnitTestsOutputDirectory = "F:\\Software\\QS\\TestsOutput";
        public const String UnitTestsDataDirectory = "F:\\Software\\QS\\TestsInput";
        #endregion

        /// <summary>Ids of the preferences the core UI keeps: templates, view performance, messages, undo, tool library.</summary>
        public enum Parameter
        {
            DEFAULT_TEMPLATE = 900,
            INST_TEMPLATE_COUNT,
            INST_TEMPLATE_NAME,
            INST_TEMPLATE_FILE,
            INST_TEMPLATE_ICON,
            CUST_TEMPLATE_COUNT,
            VIDEO_PERFORMANCE_MODE,
            LastUsedVersion,
            ShowDebugMessages,
            UndoRedoLevel,
            ErrorReport,
            UserMessageReport,
            ToolInstanceLibraryPath,
            ToolLibraryInDocument,
            LastToolFile,
            MAX_RECENT_FILES,
            PERFORMANCE_QUALITY,
            SELECTIONRECTANGLE_COLOR,
            General_UI_International_Startup,
            General_UI_Language_CodeCurrent,
            LAYOUT_UNDO_DESTROYS_TOOLS,
            SHOW_STATUSBAR,
            CURRENT_LAYOUT,
            // The language the start applies is the one Settings > Options keeps.
            General_UI_Language_CodeSystem = (int)Common.Parameter.Language,
        }

        #region Members

        private static UILogicController myInstance;
        private SystemEventMgr myEventMgr;

        public event EventHandler<Utility.EventArgs.DocumentEventArgs> DocumentSetting;
        public event EventHandler<Utility.EventArgs.DocumentEventArgs> DocumentSet;
        #endregion


        public abstract Client.IContracts.Enumerations.Type.SystemConfigurationType SystemConfigurationToolLibrary { get; }

        #region Abstract Methods

        /// <summary>
        /// Check for existing template files
        /// </summary>
        protected abstract void checkTemplates();

        /// <summary>
        /// Create the controllers for the different views; the base creates none, derived
        /// controllers call it before creating theirs.
        /// </summary>
        protected virtual void createViewControllers()
        {
        }

        /// <summary>
        /// Sets the document, any existing document will be closed without saving.
        /// The user is free to save the current document before calling this method.
        /// </summary>
        /// <param name="theNewDocument"></param>
        /// <returns></returns>
        protected abstract bool setDocument(IDocument theNewDocument, Boolean isQuietMode);
        #endregion

        #region Virtual Methods
        public static UILogicController Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myInstance;
            }
        }

        public UIView3D.SystemEventMgr EventManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myEventMgr;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected UILogicController()
        {
            // The most recently constructed controller becomes the process-wide instance. Every
            // static accessor below reads through it, so any of them called before construction
            // throws a NullReferenceException.
            myInstance = this;
            myEventMgr = new UIView3D.SystemEventMgr();

            this.myIsSupportDocumentTemplates = true;
            // Initialised to empty so GetAndResetCallingCbfFile never returns null, even when no
            // command line was passed.
            this.myCallingCbfFile = string.Empty;
            this.myUpdateFromPath = string.Empty;
            
            // A Windows Forms timer, created disabled. It only ticks once enabled, and only while
            // the UI thread pumps messages. Its handlers therefore run on the UI thread.
            this.myAutoSaveTimer = new Timer();
        }

        /// <summary>
        /// Registers each parameter with its id, group, name and scope (the name serves as group and
        /// name); derived controllers add theirs after calling this.
        /// </summary>
        protected virtual void registerParameters()
        {
            foreach (Parameter aParameter in Enum.GetValues(typeof(Parameter)))
            {
                myPrefController.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);
            }
            // The general preferences of the core (user level and rights, layout, auto-save, window,
            // recent files...) the same way.
            foreach (GALDELIO.Core.UI.Common.Parameter aParameter in Enum.GetValues(typeof(GALDELIO.Core.UI.Common.Parameter)))
            {
                myPrefController.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);
            }
            // The current language code is kept per user, as its callers set it.
            myPrefController.RegisterParameter((int)Parameter.General_UI_Language_CodeCurrent, Parameter.General_UI_Language_CodeCurrent.ToString(),
                Parameter.General_UI_Language_CodeCurrent.ToString(), ParameterScope.UserOnly);
        }
        #endregion
        #region Abstract Methods


        public abstract Contracts.ApplicationType GetApplicationType();



        /// <summary>
        /// Display the new objects
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        public abstract void DisplayNewObjects(object theSender, ObjectCollectionEventArgs theArgs);

        /// <summary>
        /// Set the names of the given objects
        /// </summary>
        /// <param name="theObjectIDs"></param>
        /// <param name="theTypeToObjs"></param>
        public abstract void SetObjectsNames(IList<int> theObjectIDs, Dictionary<ObjectType, IList<int>> theTypeToObjs);

        #endregion




        #region Convenient Methods

        /// <summary>
        /// Convenient method to retrieve the selection controller
        /// </summary>
        public static SelectionController SelectionController
        {
            // Like every static accessor in this region, this returns null until the derived class
            // or internalInit assigns the backing field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.mySelectionController; }
        }

        /// <summary>
        /// Convenient method to retrieve the datadisplay controller
        /// </summary>
        public static DisplayController DisplayController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myDisplayController; }
        }

        /// <summary>
        /// Convenient method to retrieve the main frame instance
        /// </summary>
        public static FormMainFrame MainFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myMainFrame; }
        }

        /// <summary>
        /// Convenient method to retrieve the message/log window
        /// </summary>
        public static Contracts.IMessageController MessageController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myMessageViewController; }
        }

        /// <summary>
        /// Convenient method to retrieve the operation manager
        /// </summary>
        public static OperationStack OperationStack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myOperationStack; }
        }

        /// <summary>
        /// Convenient method to retrieve the current document
        /// </summary>
        public static IDocument Document
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myDocument; }
        }

        /// <summary>
        /// Convenient method to retrieve the settings controller
        /// </summary>
        public static SettingsController SettingsController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.mySettingsController; }
        }

        /// <summary>
        /// Convenient method to retrieve the preferences controller
        /// </summary>
        public static PreferencesController PreferencesController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myPrefController; }
        }

        /// <summary>
        /// Progress indicator
        /// </summary>
        public static IProgressable Progressable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myProgressable; }
        }


        /// <summary>
        /// Convenient method to retrieve the "current" access controller
        /// </summary>
        public static AccessController AccessController
        {
            // Precedence: an installed virtual controller hides the regular one completely.
            // Callers that cache the result keep the old controller across install and uninstall,
            // so re-read it after the access-changed event.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myVirtualAccessController == null ? Instance.myAccessController : Instance.myVirtualAccessController; }
        }

        /// <summary>
        /// Install a virtual access controller. All active access controller will be blocked until calling <see cref="UILogicController.UninstallVirtualAccessController"/>.
        /// </summary>
        /// <param name="theVirtualAccessController"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InstallVirtualAccessController(VirtualAccessController theVirtualAccessController)
        {
            Instance.myVirtualAccessController = theVirtualAccessController;
            // Notify only after the field is swapped: AccessController then resolves to the new
            // virtual controller, so its listeners get the event rather than those of the regular
            // controller. Installing while one is already installed replaces it; installs do not
            // nest.
            UILogicController.AccessController.NotifyAccessChangedEvent();
        }

        /// <summary>
        /// Check, whether a virtual access controller is installed.
        /// </summary>
        public static bool IsVirtualAccessControllerInstalled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myVirtualAccessController != null; }
        }

        /// <summary>
        /// Remove a virtual access controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UninstallVirtualAccessController()
        {
            Instance.myVirtualAccessController = null;
            // After clearing the field, the notification goes out through the regular controller,
            // so its listeners learn that access has returned to it. A single uninstall removes
            // any installed virtual controller, whatever the number of install calls.
            UILogicController.AccessController.NotifyAccessChangedEvent();
        }

        /// <summary>
        /// Convenient method to retrieve the "current" popup controller
        /// </summary>
        public static PopupController PopupController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myPopupController; }
        }

        /// <summary>
        /// Convenient method to retrieve the "current" operation tracker
        /// </summary>
        public static OperationTracker OperationTracker
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myOperationTracker; }
        }

        /// <summary>
        /// Convenient method to retrieve ui customizer
        /// </summary>
        public static UICustomizationController UICustomizer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myUiCustomizer; }
        }

        /// <summary>
        /// Convenient method to retrieve menu customizer
        /// </summary>
        public static MenuStripController MenuCustomizer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myUiMenuCustomizer; }
        }

        /// <summary>
        /// Convenient method to retrieve toolstrip customizer
        /// </summary>
        public static ToolStripController ToolStripCustomizer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myUiToolStripCustomizer; }
        }

        /// <summary>
        /// Convenient method to retrieve HotKey customizer
        /// </summary>
        public static HotKeyController HotKeyController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myUiHotKeyController; }
        }

        /// <summary>
        /// Convenient method to retrieve the layout controller
        /// </summary>
        public static LayoutController LayoutController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myLayoutController; }
        }

        /// <summary>
        /// Convenient method to retrieve the availability controller for commands
        /// </summary>
        public static CommandAvailabilityController CommandAvailabilityController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Instance.myCommandAvailabilityController; }
        }

        /// <summary>
        /// Convenient method to retrieve the standard tools library
        /// </summary>
        public GALDELIOToolLibrary ToolLibrary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myToolLibrary; }
        }
        #endregion

        /// <summary>
        /// True, if this is the first view after the cut was finished.
        /// </summary>
        public bool DocumentJustLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myDocumentJustLoaded; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { myDocumentJustLoaded = value; }
        }

        /// <summary>
        /// Set the calling parameter
        /// </summary>
        /// <param name="theCallingParameters"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCallingParameter(String[] theCallingParameters)
        {
            // Command line contains only the path to the executable
            if (theCallingParameters.Length > 1)
            {
                // Index 0 holds the executable path, so only the second argument is examined and
                // any further ones are ignored. With no second argument the previously stored path
                // is kept unchanged. A null array throws.
                if (SupportedFileExtensions.IsCbfExtension(theCallingParameters[1]))
                {
                    this.myCallingCbfFile = theCallingParameters[1];
                }
                else
                {
                    // A non-cbf argument clears any earlier stored path rather than keeping it.
                    this.myCallingCbfFile = string.Empty;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetAndResetCallingCbfFile()
        {
            // Read-once: the first call hands out the path and clears it, so a second call returns
            // an empty string until SetCallingParameter stores a new one. This keeps the same file
            // from being opened twice.
            String anyReturnValue = this.myCallingCbfFile;
            this.myCallingCbfFile = string.Empty;
            return anyReturnValue;
        }

        /// <summary>
        /// Initialize the UILogicController. Virtual to allow block preparation of commands availbility. 
        /// </summary>
        /// 
        /// <param name="theMainFrame"></param>
        /// <param name="theOperationTracker"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Init(FormMainFrame theMainFrame, OperationTracker theOperationTracker)
        {
            // This base version reports true whenever internalInit returns without throwing, so
            // failures there surface as exceptions. Overrides are free to return false.
            this.internalInit(theMainFrame, theOperationTracker);
            return true;
        }
        /// <summary>
        /// Returns the configured language code.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLanguageParam()
        {
            string anyLanguageCode;

            // A null preferences controller yields an empty string, and nothing is persisted. This
            // happens before internalInit has assigned it, for example.
            if (this.myPrefController == null)
                anyLanguageCode = string.Empty;
            else if (this.myPrefController.GetBoolValue(null, (int)Parameter.General_UI_International_Startup))
                anyLanguageCode = this.myPrefController.GetStringValue(null, (int)Parameter.General_UI_Language_CodeCurrent);
            else
            {
                // If automatic language detection is not required, then the preferences English language will be used anyway
                this.myPrefController.SetValue(null, (int)Parameter.General_UI_Language_CodeCurrent, "en");

                anyLanguageCode = this.myPrefController.GetStringValue(null, (int)Parameter.General_UI_Language_CodeSystem);
                // Only a missing value (null) triggers the fallback. An empty string is returned
                // and stored as it is.
                if (anyLanguageCode == null)
                {
                    this.myPrefController.SetValue(null, (int)Parameter.General_UI_Language_CodeSystem, "en");
                    // Re-read rather than returning the literal, so the value returned is whatever
                    // the preferences controller hands back after storing it.
                    anyLanguageCode = this.myPrefController.GetStringValue(null, (int)Parameter.General_UI_Language_CodeSystem);
                }

                this.myPrefController.SetValue(null, (int)Parameter.General_UI_Language_CodeCurrent, anyLanguageCode);
            }

            return anyLanguageCode;
        }

        #region internal

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initTranslation()
        {
            // The culture can only follow the stored preference if myPrefController is already
            // set. If it is not, an empty code is passed on.
            CultureControl.SetNewCulture(this.GetLanguageParam());
        }

        #region Miscellaneous Members

        #region BoM Fields

        private string myCallingCbfFile;
        private string myUpdateFromPath;

        #endregion BoM Fields

        // BoM Hotkey handlers
        protected System.EventHandler<ContractsEvents.PopupEventArgs> myPopupHandlerMethod;
        protected EventHandler myDeleteHotKeyHandler;

        private bool myDocumentJustLoaded;

        #endregion

        #region Frame Handling

        #region Common

        protected FormMainFrame myMainFrame;
        protected SelectionController mySelectionController;
        protected DisplayController myDisplayController;
        protected MessageViewController myMessageViewController;
        protected OperationStack myOperationStack;
        protected IDocument myDocument;
        protected SettingsController mySettingsController;
        protected PreferencesController myPrefController;
        protected IProgressable myProgressable;
        private AccessController myAccessController;
        /// <summary>
        /// Protected: assigning this field directly bypasses the NotifyAccessChangedEvent raised by
        /// InstallVirtualAccessController and UninstallVirtualAccessController.
        /// </summary>
        protected VirtualAccessController myVirtualAccessController;
        protected PopupController myPopupController;
        protected OperationTracker myOperationTracker;
        protected UICustomizationController myUiCustomizer;
        protected MenuStripController myUiMenuCustomizer;
        protected ToolStripController myUiToolStripCustomizer;
        protected HotKeyController myUiHotKeyController;
        protected LayoutController myLayoutController;
        protected CommandAvailabilityController myCommandAvailabilityController;

        #endregion

        private GALDELIOToolLibrary myToolLibrary;

        /// <summary>
        /// Starts as Uninitialized, so code reading it must treat that state separately from
        /// NoDemo and DemoRunning.
        /// </summary>
        UILogicController.demoModeState myIsDemoMode = demoModeState.Uninitialized;


        IList<int> myOperationsDisabledInDemo;

        private long myDemoStart;
        private long myProgStart;

        private Timer myAutoSaveTimer;
        private bool myIsSupportDocumentTemplates;

        protected Dictionary<ObjectType, int> myCurrentObjects;

        protected bool mySyncSelectionMode = false;
        #endregion
        #endregion
    }
}
