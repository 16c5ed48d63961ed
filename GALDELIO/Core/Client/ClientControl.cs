/*
 * Wraps a client settings store, a table of dialog views keyed by DialogID and an info event
 * behind one client object for a host application. The constructor seeds default settings, records
 * the calling assembly's name and registers the settings dialog. InitClient must run before the
 * settings reflect a real configuration: it loads the given ini file, re-applies module and
 * instance, saves and reloads the file, then marks the device ready and raises a ready or
 * not-ready event. Most public methods bracket their work with LastMethod Begin and End, which
 * GetClientStatus reads back, and turn any exception into a message box plus ERR_EXCEPTION.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Runtime;
using GALDELIO.Core.Utility.Text;

namespace GALDELIO.Core.Client
{
    public class ClientControl : IClientBase, IClient, ISettingsPersist, IClientDialog, IClientDeprecated
    {
        #region Protected Fields

        /// <summary>
        /// Views shown or hidden by ShowDialog and queried by GetDialogState; protected so derived
        /// clients can reach the same table that AddView fills.
        /// </summary>
        protected System.Collections.Generic.IDictionary<DialogID, IClientView> m_Dialogs;
        #endregion


        #region Private Fields

        /// <summary>
        /// Copied from the init parameter in InitClient and used by NotifyHostApplication; until
        /// InitClient runs it holds the enum's default value.
        /// </summary>
        private ModuleID m_ModuleID;
        private ClientSettings m_ClientSettings;
        private IniFile m_IniFile;
        private LastMethod m_LastMethod;
        private TimeDate m_TimeDate;
        /// <summary>
        /// Stays 0 until InitClient copies the instance index from its parameter.
        /// </summary>
        private int m_InstanceIndex;
        private AssemblyInfoHelper m_AssemblyInfoHelper;
        /// <summary>
        /// Filled in InitClient from ClientSettings.GetDefaultTargetFile; the path field below is
        /// only set when this is non-empty.
        /// </summary>
        private string m_DefaultConfigurationFile;
        private string m_DefaultConfigurationFilePath;
        /// <summary>
        /// Computed in InitClient as the numeric module ID plus the instance index, e.g. a module
        /// value of 100 with instance 2 gives 102.
        /// </summary>
        private int m_ClientID;

        #endregion Private Fields


        #region Public Properties

        public IniFile UtilityIniFile { get { return m_IniFile; } }
        public LastMethod UtilityLastMethod { get { return m_LastMethod; } }
        public AssemblyInfoHelper UtilityAssemblyInfoHelper { get { return m_AssemblyInfoHelper; } }
        public TimeDate UtilityTimeDate { get { return m_TimeDate; } }

        public ClientSettings ClientSettings { get { return m_ClientSettings; } }
        public int InstanceIndex { get { return m_InstanceIndex; } }
        public string DefaultConfigurationFile { get { return m_DefaultConfigurationFile; } }
        public string DefaultConfigurationFilePath { get { return m_DefaultConfigurationFilePath; } }

        public int ClientID { get { return m_ClientID; } }

        #endregion Public Properties


        #region Public Constructors

        public ClientControl()
        {
            m_IniFile = new IniFile();
            m_LastMethod = new LastMethod();
            m_TimeDate = new TimeDate();
            m_AssemblyInfoHelper = new AssemblyInfoHelper();
            m_InstanceIndex = 0;
            m_DefaultConfigurationFile = string.Empty;
            m_DefaultConfigurationFilePath = string.Empty;
            // The settings object must exist before initClientSettings and the dialog controller
            // use it.
            m_ClientSettings = new ClientSettings();

            // Seeds defaults so that Get calls made before InitClient, such as ExitClient reading
            // LOGICAL_ADDRESS, find a value.
            initClientSettings();

            m_Dialogs = new System.Collections.Generic.Dictionary<DialogID, IClientView>();

            m_ClientSettings.Set(Config.COMMAND_LINE_CLIENT, UserLevel.NONE);

            // GetCallingAssembly returns the assembly of the code that called this constructor;
            // its simple name is stored under CALLINGASSEMBLY, where GetVersion and
            // appendConfigFilenameToPath read it.
            System.Reflection.Assembly callingAssembly = System.Reflection.Assembly.GetCallingAssembly();
            System.Reflection.AssemblyName assemblyName = callingAssembly.GetName();

            string callingAssemblyName = assemblyName.Name;
            setCallingAssemblyName(callingAssemblyName);

            FormClientSettings formSettings = new FormClientSettings();

            // The controller is built with the form and the shared settings object; this class
            // keeps no reference to it.
            new FormClientSettingsController(formSettings, m_ClientSettings);

            // Registers the settings form under DialogID.ClientSettings so ShowDialog and
            // GetDialogState can reach it from the start.
            AddView(DialogID.ClientSettings, formSettings);
        }

        #endregion Public Constructors

        #region ICLient Implementuation

        /// <summary>
        /// Sets ISSTOPPED, then saves the settings to the file path stored under LOGICAL_ADDRESS,
        /// which InitClient sets to its config file; the save only runs when the Set returned OK.
        /// </summary>
        public virtual Result ExitClient()
        {
            Result theResult = Result.FAILED;

            try
            {
                UtilityLastMethod.Begin("{0}.ExitClient");

                theResult = Result.FAILED;
                theResult = this.ClientSettings.Set(Config.ISSTOPPED, false);

                if (theResult == Result.OK)
                {
                    string theConfigFile;
                    this.ClientSettings.Get(Config.LOGICAL_ADDRESS, out theConfigFile);

                    theResult = this.ClientSettings.SaveToIniFile(theConfigFile);
                }

                UtilityLastMethod.End(theResult);
            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                    , theException.Source
                    , theException.StackTrace
                    , theException.Message);

                MessageBox.Show(theErrorMessage, "Exit CAM AutomationX", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        /// <summary>
        /// Reports on the most recent call wrapped in LastMethod Begin and End; this method does
        /// not call Begin itself, so asking for status does not overwrite what it reports. It has
        /// no try block and always returns OK.
        /// </summary>
        public Result GetClientStatus(out int theStatus, out string theStatusText)
        {
            String strMethodName = "";
            String strResult = "";
            double dblDuration = 0;

            theStatus = 0;
            theStatusText = string.Empty;

            theStatus = this.UtilityLastMethod.MethodResult;
            strMethodName = this.UtilityLastMethod.MethodName;
            strResult = this.UtilityLastMethod.MethodResultDescription;
            dblDuration = this.UtilityLastMethod.MethodExecutionTime_ms;

            theStatusText = string.Format("{0} ms\n{1}", strMethodName, strResult, dblDuration);

            return Result.OK;
        }

        /// <summary>
        /// An unknown dialog ID returns ERR_INVALID_ID and leaves theState at INVISIBLE.
        /// </summary>
        public Result GetDialogState(DialogID theDialogID, out DialogState theState)
        {
            Result theResult = Result.FAILED;
            theState = DialogState.INVISIBLE;

            try
            {
                UtilityLastMethod.Begin("{0}.GetDialogState");

                if (m_Dialogs.ContainsKey(theDialogID))
                {
                    IClientView theClientView = m_Dialogs[theDialogID];
                    theState = theClientView.State;
                    theResult = Result.OK;
                }
                else
                {
                    theResult = Result.ERR_INVALID_ID;
                }
                UtilityLastMethod.End(theResult);
            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                    , theException.Source
                    , theException.StackTrace
                    , theException.Message);

                MessageBox.Show(theErrorMessage, "Error_GetDialogState", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        /// <summary>
        /// The level is read as a general Enum and converted by name, case-insensitively, into
        /// UserLevel.
        /// </summary>
        public Result GetUserLevel(out UserLevel theUserLevel)
        {
            Result theResult = Result.FAILED;
            Enum myEnum;
            theUserLevel = UserLevel.NONE;

            try
            {
                UtilityLastMethod.Begin("{0}.GetUserLevel");

                theResult = this.ClientSettings.Get(Config.USER_LEVEL, out myEnum);

                // If the stored value is null or its name is not a UserLevel member, this throws
                // and the catch block returns ERR_EXCEPTION; otherwise the result of the Get call
                // is returned.
                theUserLevel = (UserLevel)Enum.Parse(typeof(UserLevel), myEnum.ToString(), true);

                UtilityLastMethod.End(theResult);
            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                    , theException.Source
                    , theException.StackTrace
                    , theException.Message);

                MessageBox.Show(theErrorMessage, "Error_GetUserLevel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        /// <summary>
        /// Only SubVersion.CLIENT is handled: the version comes from the assembly named under
        /// CALLINGASSEMBLY.
        /// </summary>
        public virtual Result GetVersion(SubVersion theSubVersion, out string theVersion)
        {
            Result theResult = Result.FAILED;
            theVersion = string.Empty;

            try
            {
                UtilityLastMethod.Begin("{0}.GetVersion");

                bool success = false;

                String theAssemblyName;
                SubVersion checkedVersion = theSubVersion;
                if (SubVersion.CLIENT == checkedVersion)
                {
                    this.ClientSettings.Get(Config.CALLINGASSEMBLY, out theAssemblyName);
                    success = UtilityAssemblyInfoHelper.GetAssemblyVersion(theAssemblyName, out theVersion);
                }
                else
                {
                    // This value is replaced below, because success stays false and the method
                    // then returns FAILED for any other SubVersion.
                    theResult = Result.ERR_INVALID_PARAMETER;
                }
                if (!success)
                {
                    theResult = Result.FAILED;
                }
                else
                {
                    theResult = Result.OK;
                }

                UtilityLastMethod.End(theResult);

            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                    , theException.Source
                    , theException.StackTrace
                    , theException.Message);

                MessageBox.Show(theErrorMessage, "Error_Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        /// <summary>
        /// Applies the init parameter to the settings, loads and rewrites the config file and
        /// announces readiness; ModuleID, instance index, ClientID and the default configuration
        /// path are updated even when a step fails.
        /// </summary>
        public virtual Result InitClient(ClientInitParameter theInitParameter)
        {
            Result theResult = Result.FAILED;

            try
            {
                UtilityLastMethod.Begin("{0}.InitClient");

                // A null ConfigFile is replaced with an empty string so the Path calls and the
                // string comparisons below work on it.
                if (theInitParameter.ConfigFile == null)
                {
                    theInitParameter.ConfigFile = "";
                }

                theResult = this.ClientSettings.Set(Config.MODULE_ID, theInitParameter.ModuleID);
                // This overwrites the result of the MODULE_ID Set, so only the INSTANCE_ID result
                // decides whether the file is loaded.
                theResult = this.ClientSettings.Set(Config.INSTANCE_ID, theInitParameter.InstanceIndex);

                if (theResult == Result.OK)
                {
                    // A non-empty value whose file name part is empty, such as a path ending in a
                    // separator, is treated as a directory and gets a file name appended.
                    if (string.Empty != theInitParameter.ConfigFile
                        && string.Empty == System.IO.Path.GetFileName(theInitParameter.ConfigFile))
                    {
                        theInitParameter.ConfigFile = appendConfigFilenameToPath(theInitParameter.ConfigFile);
                    }

                    theResult = this.ClientSettings.LoadFromIniFile(theInitParameter.ConfigFile);
                }

                // The load result is held aside while module and instance are set again, so that
                // the caller's values take precedence over any read from the file.
                Result theLoadResult = theResult;
                m_ModuleID = theInitParameter.ModuleID;

                theResult = this.ClientSettings.Set(Config.MODULE_ID, theInitParameter.ModuleID);
                theResult = this.ClientSettings.Set(Config.INSTANCE_ID, theInitParameter.InstanceIndex);
                m_InstanceIndex = theInitParameter.InstanceIndex;

                // When re-applying succeeded, the outcome reverts to the load result; otherwise
                // the Set failure carries on.
                if (theResult == Result.OK)
                {
                    theResult = theLoadResult;
                }

                // A missing config file is not fatal: the result becomes OK and the steps below
                // write a new file from the current settings.
                if (Result.WRN_FILE_NOT_FOUND == theResult || Result.COMMAND_FILE_NOT_FOUND == theResult)
                {
                    theResult = Result.OK;
                }

                if (theResult == Result.OK)
                {
                    theResult = this.ClientSettings.Set(Config.USER_LEVEL, theInitParameter.UserLevel);
                }

                if (theResult == Result.OK)
                {
                    // The config file path is stored under LOGICAL_ADDRESS, which ExitClient later
                    // reads to save back to the same file.
                    theResult = this.ClientSettings.Set(Config.LOGICAL_ADDRESS, theInitParameter.ConfigFile);
                }

                if (theResult == Result.OK)
                {
                    // Saving and then reloading makes the in-memory settings match what was
                    // written; any failure stops the chain and leads to the not-ready branch.
                    theResult = this.ClientSettings.SaveToIniFile(theInitParameter.ConfigFile);
                }

                if (theResult == Result.OK)
                {
                    theResult = this.ClientSettings.LoadFromIniFile(theInitParameter.ConfigFile);
                }

                if (theResult == Result.OK)
                {
                    // DEVICE_READY and the ready event both follow the final result of the chain
                    // above.
                    theResult = this.ClientSettings.Set(Config.DEVICE_READY, true);
                    raiseClientReadyEvent(true);
                }
                else
                {
                    this.ClientSettings.Set(Config.DEVICE_READY, false);
                    raiseClientReadyEvent(false);
                }

                // Runs regardless of the result above.
                m_ClientID = (int)theInitParameter.ModuleID + theInitParameter.InstanceIndex;

                this.ClientSettings.GetDefaultTargetFile(out m_DefaultConfigurationFile);
                if (string.Empty != m_DefaultConfigurationFile)
                {
                    m_DefaultConfigurationFilePath = System.IO.Path.GetDirectoryName(m_DefaultConfigurationFile);
                }

                UtilityLastMethod.End(theResult);
            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                                                       , theException.Source
                                                       , theException.StackTrace
                                                       , theException.Message);

                MessageBox.Show(theErrorMessage, "Error_InitClient", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        /// <summary>
        /// Delegates to ClientSettings.LoadFromIniFile, recording the call in LastMethod and
        /// turning exceptions into ERR_EXCEPTION.
        /// </summary>
        public Result LoadClientSettings(string theConfigFile)
        {
            Result theResult = Result.FAILED;

            try
            {
                UtilityLastMethod.Begin("{0}.LoadSettingsFromIniFile");
                theResult = this.ClientSettings.LoadFromIniFile(theConfigFile);
                UtilityLastMethod.End(theResult);
            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                    , theException.Source
                    , theException.StackTrace
                    , theException.Message);

                MessageBox.Show(theErrorMessage, "Exit CAM AutomationX", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        /// <summary>
        /// Delegates to ClientSettings.SaveToIniFile, recording the call in LastMethod and turning
        /// exceptions into ERR_EXCEPTION.
        /// </summary>
        public Result SaveClientSettings(string theConfigFile)
        {
            Result theResult = Result.FAILED;

            try
            {
                UtilityLastMethod.Begin("{0}.SaveSettingsToIniFile");
                theResult = this.ClientSettings.SaveToIniFile(theConfigFile);
                UtilityLastMethod.End(theResult);
            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                    , theException.Source
                    , theException.StackTrace
                    , theException.Message);

                MessageBox.Show(theErrorMessage, "Exit CAM AutomationX", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        /// <summary>
        /// Stores the level under USER_LEVEL, where GetUserLevel reads it back.
        /// </summary>
        public virtual Result SetUserLevel(UserLevel theUserLevel)
        {
            Result theResult = Result.FAILED;

            try
            {
                UtilityLastMethod.Begin("{0}.SetUserLevel");

                theResult = this.ClientSettings.Set(Config.USER_LEVEL, theUserLevel);

                UtilityLastMethod.End(theResult);
            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                    , theException.Source
                    , theException.StackTrace
                    , theException.Message);

                MessageBox.Show(theErrorMessage, "Error_SetUserLevel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        /// <summary>
        /// An unknown ID gives ERR_INVALID_ID; for a known ID, SHOW shows the view, every other
        /// state hides it, and the method returns OK once that is done.
        /// </summary>
        public virtual Result ShowDialog(DialogID theDialogID, DialogState theState)
        {
            Result theResult = Result.FAILED;

            try
            {
                UtilityLastMethod.Begin("{0}.ShowDialog");

                if (m_Dialogs.ContainsKey(theDialogID))
                {
                    IClientView theView = m_Dialogs[theDialogID];

                    if (DialogState.SHOW == theState)
                    {
                        theResult = theView.ShowView();
                        theResult = Result.OK;
                    }
                    else
                    {
                        theView.HideView();

                        theResult = Result.OK;
                    }
                }
                else
                {
                    theResult = Result.ERR_INVALID_ID;
                }
                UtilityLastMethod.End(theResult);
            }
            catch (Exception theException)
            {
                string theErrorMessage = string.Format("Error while execute with Keysight-Error.\nError Source: {0},\nError StackTrace: {1},\nError Message: {2}"
                    , theException.Source
                    , theException.StackTrace
                    , theException.Message);

                MessageBox.Show(theErrorMessage, "Error_ShowDialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.ERR_EXCEPTION;
            }

            return theResult;
        }

        #endregion ICLient Implementuation
        #region Private Methods

        /// <summary>
        /// Called from the constructor before anything reads the settings; InitClient later
        /// overwrites USER_LEVEL, LOGICAL_ADDRESS, DEVICE_READY and INSTANCE_ID.
        /// </summary>
        private void initClientSettings()
        {
            m_ClientSettings.Set(Config.USER_LEVEL, UserLevel.NONE);
            m_ClientSettings.Set(Config.LOGICAL_ADDRESS, "");
            m_ClientSettings.Set(Config.DEVICE_READY, false);
            m_ClientSettings.Set(Config.INSTANCE_ID, 0);
            m_ClientSettings.Set(Config.ERROR, "");
            m_ClientSettings.Set(Config.ISSTOPPED, false);
            m_ClientSettings.Set(Config.DEVICE_STATE, DeviceState.STATE_INIT);
            m_ClientSettings.Set(Config.REMAINING_TIME, 1.0);
            m_ClientSettings.Set(Config.CLIENT_STATE, DeviceState.STATE_NONE);
        }

        /// <summary>
        /// Set the name of the assembly where the client dll is loaded to
        /// </summary>
        /// <param name="theName">name of the calling assembly</param>
        protected void setCallingAssemblyName(string theName)
        {
            m_ClientSettings.Set(Config.CALLINGASSEMBLY, theName);
        }

        /// <summary>
        /// Assigning through the indexer replaces any view already stored under the same ID instead
        /// of throwing.
        /// </summary>
        public void AddView(DialogID theID, IClientView theView)
        {
            m_Dialogs[theID] = theView;
        }

        #endregion Protected Methods

        #region Public IClientDeprecated Implementation

        /// <summary>
        /// Builds an InfoEventArgs from the caller's type, code and description plus a formatted
        /// time, the INSTANCE_ID setting and the module ID kept from InitClient, then raises
        /// OnInfo.
        /// </summary>
        public void NotifyHostApplication(InfoType theInfoType, int theInfoCode, string theInfoCodeDescription)
        {
            String theInfoTime = string.Empty;

            InfoEventArgs theArgs = new InfoEventArgs();

            theArgs.InfoCode = theInfoCode;
            theArgs.InfoCodeDescription = theInfoCodeDescription;
            UtilityTimeDate.GetFormatted(5, out theInfoTime);
            theArgs.InfoTime = theInfoTime;
            theArgs.InfoType = theInfoType;

            Int32 theInstanceIndex = 0;
            // The instance index comes from the settings store rather than from m_InstanceIndex;
            // before InitClient it is the 0 seeded by initClientSettings.
            m_ClientSettings.Get(Config.INSTANCE_ID, out theInstanceIndex);

            theArgs.InstanceIndex = theInstanceIndex;
            theArgs.ModuleID = m_ModuleID;
            // An empty value list is passed rather than null.
            theArgs.ValueList = new object[0];

            raiseInfo(theArgs);
        }

        #endregion  Public IClientDeprecated Implementation

        #region Info Event Definition Implementation

        /// <summary>
        /// Backing delegate for OnInfo; raiseInfo and raiseClientReadyEvent both invoke it
        /// directly.
        /// </summary>
        EventHandler<InfoEventArgs> _eInfo;

        public event EventHandler<InfoEventArgs> OnInfo
        {
            add
            {
                _eInfo += value;
            }
            remove
            {
                _eInfo -= value;
            }
        }

        /// <summary>
        /// With no subscribers the delegate is null and nothing is raised.
        /// </summary>
        protected virtual void raiseInfo(InfoEventArgs theArgs)
        {
            if (_eInfo != null)
                _eInfo(this, theArgs);
        }

        #endregion Info Event Definition Implementation


        #region new information interface design

        /// <summary>
        /// Returns at once when nothing subscribes to OnInfo, so the settings lookups and
        /// translation below only run when someone is listening.
        /// </summary>
        void raiseClientReadyEvent(bool isReady)
        {
            if (_eInfo != null)
            {
                Enum theModuleEnum;
                m_ClientSettings.Get(Config.MODULE_ID, out theModuleEnum);

                // The stored module value is converted by name into ModuleID; a name that is not a
                // ModuleID member throws, and the exception reaches the caller.
                ModuleID theClientID = (ModuleID)Enum.Parse(typeof(ModuleID), theModuleEnum.ToString(), true);

                Int32 theInstanceIndex = 0;
                m_ClientSettings.Get(Config.INSTANCE_ID, out theInstanceIndex);

                int theMessageCode;
                string theMessageDescription;
                string theInfoTime;
                InfoType messageType;

                UtilityTimeDate.GetFormatted(5, out theInfoTime);

                messageType = InfoType.READY;

                // Both cases use InfoType.READY; the ready flag selects the message code, which
                // ends in 1 when ready and 0 otherwise, and the translation key.
                if (isReady == true)
                {
                    theMessageCode = 111010001;
                    theMessageDescription = TranslationController.tr("{0}.ClientReady", this);
                }
                else
                {
                    theMessageCode = 111010000;
                    theMessageDescription = TranslationController.tr("{0}.ClientLocal", this);
                }

                InfoEventArgs arg = new InfoEventArgs(theClientID, theInstanceIndex, theInfoTime, messageType,
                    theMessageCode, theMessageDescription, new object[0]);

                _eInfo(this, arg);
            }
        }
        #endregion


        /// <summary>
        /// Joins the config directory, the calling assembly name and the file name part of the
        /// default target file with backslashes; if either settings lookup fails, the empty string
        /// is returned.
        /// </summary>
        private string appendConfigFilenameToPath(string theConfigPath)
        {
            string theFilename = string.Empty;
            string theAsm = string.Empty;
            string theDir = string.Empty;
            string theResult = string.Empty;
            GALDELIO.Core.Client.IContracts.Enumerations.Result theRes = Result.OK;

            theRes = ClientSettings.Get(Config.CALLINGASSEMBLY, out theAsm);
            if (theRes == Result.OK)
            {
                theRes = ClientSettings.GetDefaultTargetFile(out theFilename);
                if (theRes == Result.OK)
                {
                    theDir = System.IO.Path.GetFileName(theFilename);
                    theResult = string.Format(@"{0}\{1}\{2}", theConfigPath, theAsm, theDir);
                }
            }
            return theResult;
        }
    }
}
