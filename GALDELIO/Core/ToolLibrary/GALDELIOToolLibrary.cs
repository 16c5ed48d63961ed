using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility.Xml;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System.IO;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

/*============================================================================
/* Main Project File
/*============================================================================ */
namespace GALDELIO.Core.ToolLibrary {
    /// <summary>
    /// Interaction object for the tool manager.
    /// Only member of this module should actual create any instances of this
    /// class.
    /// </summary>
    public class GALDELIOToolLibrary
    {
        /// <summary>
        /// Defines the sources of the NewToolsEvent.
        /// </summary>
        public enum NewToolsSource
        {
            /// <summary>
            /// The numeric value of each member travels as the id in the NewTools event, so
            /// reordering these members changes what listeners receive.
            /// </summary>
            File,
            Dialog
        }

        #region FIELDS /*===========================================================*/

        /// <summary>
        /// The message event.
        /// </summary>
        private EventHandler<MsgEventArgs> myValidationMessage;

        /// <summary>
        /// The ok button requested event.
        /// </summary>
        private CancelEventHandler myOkBtnRequested;

        /// <summary>
        /// Path to the tool library file.
        /// </summary>
        private string myToolLibraryPath;

        /// <summary>
        /// Path to the tool instance library file.
        /// </summary>
        private string myToolInstanceLibraryPath;

        /// <summary>
        /// Member data object providing load functions.
        /// </summary>
        private ToolLoader m_ToolLoader;

        /// <summary>
        /// The Tool validator (singleton)
        /// </summary>
        private ToolValidator m_ToolValidator;

        /// <summary>
        /// The controller (singleton)
        /// </summary>
        private ControllerFormMain m_ControllerFormMain;

        /// <summary>
        /// Main data management object.
        /// </summary>
        private ToolDataHandler m_ToolDataHandler;

        /// <summary>
        /// Public field rather than an event, so outside code can also assign or invoke it
        /// directly, and an assignment replaces every listener already attached.
        /// </summary>
        public EventHandler<IdEventArgs> NewTools;

        /// <summary>
        /// Compared with UserLevel.Service in ShowDialog to decide the dialog's service mode.
        /// </summary>
        private UserLevel myUserLevel;
        #endregion /*-------------------------------------------------------------*/

        #region PROPERTIES /*=======================================================*/

        /// <summary>
        /// Listeners attach here and receive messages forwarded from the validator controller
        /// through onValidationMessage.
        /// </summary>
        public event EventHandler<MsgEventArgs> ValidationMessage {
            add { myValidationMessage += value; }
            remove { myValidationMessage -= value; }
        }

        /// <summary>
        /// Listeners attach here and receive the controller's OK button request, and they can
        /// cancel it through the CancelEventArgs.
        /// </summary>
        public event CancelEventHandler OkBtnRequested {
            add { myOkBtnRequested = (CancelEventHandler) Delegate.Combine(myOkBtnRequested, value); }
            remove { myOkBtnRequested = (CancelEventHandler) Delegate.Remove(myOkBtnRequested, value); }
        }

        /// <summary>
        /// Delegate to be called to determine which tools are assigned.
        /// </summary>
        public AssignedToolpathDelegate AssignedToolpaths { set { m_ControllerFormMain.AssignedToolpaths = value; } }


        /// <summary>
        /// Provides access to the tool loader.
        /// </summary>
        internal ToolLoader ToolLoader { get { return m_ToolLoader; } }

        /// <summary>
        /// The user level of the current user.
        /// </summary>
      public UserLevel UserLevel { get { return myUserLevel; } set {myUserLevel = value;} }
        /// <summary>
        /// Returns the sysconfig's type for the GALDELIOToolLibrary
        /// </summary>
      public static SystemConfigurationType ConfigurationType
        {
            // Reads a static value from the factory, so it does not depend on whether Init was
            // called on this instance.
            get { return ToolLibraryFactory.SystemConfigurationType; }
        }

        /// <summary>
       /// Indicates if the Loader should Override old files or not
        /// </summary>
      /// <param name="isOverrideOldFiles">Indicates if the Loader should Override old files or not</param>
      public static void OverrideOldFile(bool isOverrideOldFiles)
      {
          // Sets a process-wide switch on the XML handler singleton, so it affects every loader in
          // the process and not just one library.
          ToolXMLHandler.Instance.OverrideOldFiles = isOverrideOldFiles;
      }
        #endregion /*-------------------------------------------------------------*/

        #region CONSTRUCTORS /*=====================================================*/


            /// <summary>
            /// Constructor.
            /// </summary>
        public GALDELIOToolLibrary() {
            // The data handler must exist before Init, because Init passes it to the controller it
            // creates.
            m_ToolDataHandler = new ToolDataHandler(this);
            // Subscribes to a singleton, so that singleton keeps a reference to this instance for
            // as long as the subscription lasts.
            ToolValidatorController.Instance.ValidationMessage += onValidationMessage;
            
        }



        #endregion /*-------------------------------------------------------------*/

        #region INITIALIZATION /*============================================*/

        /// <summary>
            /// Initializes the tool library packages.
            /// </summary>
            /// <returns>Returns if the initialization at all when well. If this method fails,
            /// serious trouble must be taken.</returns>
            public bool Init(SystemConfigurationType theSystemConfigurationType, PersistenceType thePersistenceType) {
                // Cleared first so that an early failure return never leaves a loader from a
                // previous configuration in place.
                m_ToolLoader = null;

                // Returns false when no factory exists for the configuration, and the remaining
                // objects are then not created.
                ToolLibraryFactory t_Factory = ToolLibraryFactory.GetFactory(theSystemConfigurationType);
                if (t_Factory == null) return false;

                // Create a loader to read the tool library from.
                m_ToolLoader = t_Factory.CreateToolLoader(thePersistenceType);
                if (m_ToolLoader == null) return false;


                // Create the validator object.
                m_ToolValidator = t_Factory.CreateToolValidator();
                if (m_ToolValidator == null) return false;
             
                // Create the controller object.
                m_ControllerFormMain = t_Factory.CreateControllerFormMain(m_ToolDataHandler);
                if (m_ControllerFormMain == null) return false;

                // forward the ok button request of the controller to the listeners of this object.
                m_ControllerFormMain.OkBtnRequested += onOkBtnRequested;

                // The product catalog is read last, after loader, validator and controller exist;
                // if it cannot be read the user is warned and Init fails.
                if (!m_ToolDataHandler.InitProductCatalog())
                {
                    CProMessageBox.ShowWarning(TranslationController.tr("PRODUCT_CATALOG_NOT_READABLE", this), TranslationController.tr("TITLE_GALDELIO_TOOLLIBRARY", this));
                    return false;
                }

                return true;
    }
        #endregion /*-------------------------------------------------------------*/

        #region INTERFACE_IMPLEMENTATIONS /*=========================================*/
        #region INewTools /*-------------------------------------------------------------*/

        /// <summary>
        /// Loads the part of the tool library given by the theFilename, and merges it into the current
        /// data set.
        /// </summary>
        /// <param name="theFilename">The name of the file to load from.</param>
        /// <returns>Returns, if any new tool was added, re-activated or
        /// replacing a deactivated one.</returns>
        public Result LoadToolLibrary(string theFilename)
        {
            // Only guards the data handler; the constructor always sets it, so in practice this is
            // never true.
            if (m_ToolDataHandler == null) return Result.invalidValue;

            // Stored before loading, so ToolPath reports this file even when reading it fails.
            myToolLibraryPath = theFilename;

            // A read failure only shows a warning; loading still continues and success is
            // returned.
            if (!m_ToolDataHandler.InitDataModel()) {

                CProMessageBox.ShowWarning(TranslationController.tr("TOOL_LIB_NOT_READABLE", this), TranslationController.tr("TITLE_GALDELIO_TOOLLIBRARY", this));
            }

            // Sorting and the File notification happen whether or not the data model could be
            // read.
            m_ToolDataHandler.SortDataModel();
            // if the Loader hase something to report, do it by NewTools Event

                raiseNewTools(NewToolsSource.File);

            return Result.success;
        }

        /// <summary>
        /// Loads the tool instances given by the theFilename into the current data set.
        /// </summary>
        /// <param name="theFilename">The name of the file to load from.</param>
        /// <returns>Returns if the tool instances could be loaded.</returns>
        public Result LoadToolInstances(string theFilename)
        {
            // Only guards the data handler; the constructor always sets it.
            if (m_ToolDataHandler == null) return Result.invalidValue;

            // Stored before loading, so ToolInstancePath reports this file even when reading it
            // fails.
            myToolInstanceLibraryPath = theFilename;

            // A failure to read only warns, and success is still returned. Unlike LoadToolLibrary,
            // no NewTools event is raised.
            if (!m_ToolDataHandler.InitToolInstances())
            {
                CProMessageBox.ShowWarning(TranslationController.tr("TOOL_LIB_NOT_READABLE", this), TranslationController.tr("TITLE_GALDELIO_TOOLLIBRARY", this));
            }

            // Sorted after instances are added so the order stays the same as after a tool library
            // load.
            m_ToolDataHandler.SortDataModel();

            return Result.success;
        }

        /// <summary>
        /// Executes the main tool management dialog and returns once the dialog has finished.
        /// </summary>
        /// <returns>Returns if the tool data set changed at all.</returns>
        public bool ShowDialog()
        {
            // Returns false when Init has not created the controller.
            if (m_ControllerFormMain == null) return false;

            // the service mode depends on the user level
            m_ControllerFormMain.ServiceMode = !(UserLevel.Service == UserLevel);

            // open the dialog
            if (DialogResult.OK == m_ControllerFormMain.ShowDialog())
                // if something was changed, do it by NewTools Event
                raiseNewTools(NewToolsSource.Dialog);
            else return false;

            // True whenever the dialog closed with OK, whether or not anything actually changed.
            return true;
        }
        

        /// <summary>
        /// Sets the Pritalio machine type.
        /// </summary>
        public static PritalioMachineType PritalioMachineType
        {
            // Static, so it sets the machine type for every Pritalio controller and not just this
            // library.
            set { ControllerFormPritalio.MachineType = value; }
        }

        /// <summary>
        /// Gets the fitting spindle type
        /// </summary>
        public static SpindleType PritalioSpindleType
        {
            get { return ControllerFormPritalio.SpindleType; }
        }
        #endregion /*-------------------------------------------------------------*/
        /// <summary>
        /// Copies the default tools
        /// </summary>
        public void CopyDefaultTools() { 
            // Does nothing when there is no data handler.
            if (m_ToolDataHandler != null) 
                m_ToolDataHandler.CopyDefaultModel(); 
        }
        #endregion /*-------------------------------------------------------------*/

        #region PRIVATE_METHODS /*==================================================*/
        /// <summary>
        /// Signals any interested listener if new tools arrived.
        /// </summary>
        private void raiseNewTools(NewToolsSource theSource) {
            // The source enum is passed as its integer value in IdEventArgs.
            if (NewTools != null) NewTools(this, new IdEventArgs((int)theSource));
        }

        /// <summary>
        /// Forwards the ok button request of the controller.
        /// </summary>
        private void onOkBtnRequested(object sender, CancelEventArgs e) {
            if (myOkBtnRequested != null) myOkBtnRequested(sender, e);
        }

        /// <summary>
        /// Forwards the validation messages of the validator controller.
        /// </summary>
        private void onValidationMessage(object theSender, MsgEventArgs theArgs) {
            if (myValidationMessage != null) myValidationMessage(theSender, theArgs);
        }

        #endregion /*-------------------------------------------------------------*/

        #region PUBLIC_METHODS /*====================================================*/
        /// <summary>
        /// Adds a new tool to it, or alters an existing one's.
        /// </summary>
        /// <returns>Returns if something was added.</returns>
        	public bool SaveAsNewTool(ToolTask theTool) { return m_ControllerFormMain.SaveAsNewTool(theTool); }

        #endregion /*-------------------------------------------------------------*/

        #region PROPERTIES /*=======================================================*/
    /// <summary>
    /// Provides access to the main data object.
    /// </summary>
    public ToolDataHandler ToolDataHandler { get { return m_ToolDataHandler; } }

    /// <summary>
    /// Access to path to the tool library file.
    /// </summary>
    public string ToolPath { get { return myToolLibraryPath; } }


    /// <summary>
    /// Access to path to the tool instance library.
    /// </summary>
    public string ToolInstancePath { get { return myToolInstanceLibraryPath; } }

      #endregion /*-------------------------------------------------------------*/
    }  // /GALDELIOToolLibrary
}
