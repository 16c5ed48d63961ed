/*
 * Implements the client interface on top of a shared ClientSettings store of named values, which
 * is loaded from and saved to ini-files and read by nearly every method. Most public methods
 * bracket their work with UtilityLastMethod Begin and End, so GetClientStatus can report the name,
 * result and run time of the latest call; on an exception they show a message box and return
 * FUNCTION_EXCEPTION_OCCURED. The constructor fills default settings, records the calling assembly
 * name and registers the current-settings dialog. InitClient must run before the client counts as
 * initialized: it stores module ID and instance index, loads and saves the config file, sets
 * IsControlInitialized and raises a ready or not-ready OnInfo event. ExitClient clears that flag
 * and saves again, while ShowDialog and GetDialogState work on the views registered through
 * AddView.
 */
namespace GALDELIO.Core.Client
{
	#region namespace Using

	using System;
	using System.Reflection;
    using System.Collections.Generic;
	using System.Windows.Forms;
    using System.IO;

    using GALDELIO.Core.Client.IContracts;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.ID;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Text;
    using GALDELIO.Core.Utility.Runtime;

	#endregion

	/// <summary>
	/// interface client
	/// </summary>
	public class ClientControl : GALDELIO.Core.Client.IContracts.IClient
    {

		#region Attributes

        /// <summary>
        /// Assigned in InitClient and put into the event arguments built by NotifyHostApplication;
        /// until InitClient runs it keeps the enum's default value.
        /// </summary>
        private ModuleID m_ModuleID;
        /// <summary>
        /// Copy of the instance index passed to InitClient; NotifyHostApplication and
        /// raiseClientReadyEvent read the index from the settings store instead.
        /// </summary>
        private int m_InstanceIndex;

        /// <summary>
        /// Key/value store shared by all methods; keys such as UserLevel, ModuleID, InstanceIndex,
        /// ConfigFile and IsControlInitialized get defaults in initClientSettings before anything
        /// reads them.
        /// </summary>
        private ClientSettings m_ClientSettings;

        #region Utility controls
        private IniFile m_IniFile;
        private LastMethod m_LastMethod;
        private TimeDate m_TimeDate;
        private AssemblyInfoHelper m_AssemblyInfoHelper;
        #endregion Utility controls

        /// <summary>
        /// Maps each dialog ID to its view; ShowDialog and GetDialogState answer
        /// PARAMETER_DIALOGID_UNKNOWN for any ID not in it.
        /// </summary>
        protected IDictionary<DialogID, IClientView> m_Dialogs;

        /// <summary>
        /// Filled by InitClient from the settings' default target file; the path field holds that
        /// file's directory and stays empty when the file name is empty.
        /// </summary>
        private string m_DefaultConfigurationFile;
        private string m_DefaultConfigurationFilePath;
        /// <summary>
        /// Computed in InitClient as the module ID's integer value plus the instance index, e.g. a
        /// module value of 100 with index 2 gives 102.
        /// </summary>
        private int m_ClientID;

        #endregion


        #region Get/set properties

        /// <summary>
        /// The four utility helpers are created once in the constructor and these getters return
        /// those same instances.
        /// </summary>
        public IniFile UtilityIniFile
        {
            get
            {
                return this.m_IniFile;
            }
        }

        public LastMethod UtilityLastMethod
        {
            get
            {
                return this.m_LastMethod;
            }
        }


        public AssemblyInfoHelper UtilityAssemblyInfoHelper
        {
            get
            {
                return this.m_AssemblyInfoHelper;
            }
        }

        public TimeDate UtilityTimeDate
        {
            get
            {
                return this.m_TimeDate;
            }
        }

        public ClientSettings ClientSettings
        {
            get
            {
                return m_ClientSettings;
            }
        }

        #endregion


        #region Get accessor

        public int InstanceIndex
        {
            get
            {
                return m_InstanceIndex;
            }
        }

        public string DefaultConfigurationFile 
        {
            get 
            { 
                return this.m_DefaultConfigurationFile; 
            }
        }

        public string DefaultConfigurationFilePath 
        {
            get 
            { 
                return this.m_DefaultConfigurationFilePath; 
            }
        }

        public int ClientID 
        {
            get 
            { 
                return this.m_ClientID; 
            }
        }

        #endregion Get accessor


		#region Event declarations
        /// <summary>
        /// Raised through raiseInfo by NotifyHostApplication, and directly by raiseClientReadyEvent
        /// during InitClient.
        /// </summary>
        public event EventHandler<InfoEventArgs> OnInfo;
		#endregion


		#region Constructors

		#region Method DB22NC

		/// <summary>
		/// default constructor
		/// </summary>
		/// <returns>nothing</returns>
		public ClientControl()
		{
            this.m_IniFile = new IniFile();
            this.m_LastMethod = new LastMethod();
            this.m_TimeDate = new TimeDate();
            this.m_AssemblyInfoHelper = new AssemblyInfoHelper();
            this.m_InstanceIndex = 0;

            this.m_DefaultConfigurationFile = string.Empty;
            this.m_DefaultConfigurationFilePath = string.Empty;

            
            // Client settings.
            this.m_ClientSettings = new ClientSettings();
            // Must follow the creation of m_ClientSettings, because it writes the defaults through
            // the ClientSettings property into that instance.
            initClientSettings();

            // Create container for client views.
            this.m_Dialogs = new Dictionary<DialogID, IClientView>();

            this.ClientSettings.Set("UserLevel", UserLevel.DEFAULT);

            // GetCallingAssembly yields the assembly of the method that invoked this constructor;
            // its name is stored under CallingAssemblyName, which GetVersion reads for
            // SubVersion.CLIENT.
            string theCallingAssemblyName=Assembly.GetCallingAssembly().GetName().Name;
            this.setCallingAssemblyName(theCallingAssemblyName);


            // Show current client settings.
            FormClientSettings theFormClientSettings = new FormClientSettings();
            // The controller links the form to this same settings instance; only the form is
            // stored, under CURRENT_SETTINGS, so ShowDialog can display it.
            FormClientSettingsController theFormClientSettingsController = new FormClientSettingsController(theFormClientSettings, m_ClientSettings);
            this.AddView(DialogID.CURRENT_SETTINGS, theFormClientSettings);

        }
		#endregion

		#endregion

		#region Interface implementation

        #region Method public Result ExitClient ()
        /// <summary>
        /// Clears IsControlInitialized and saves only if that Set succeeded; the save's result
        /// becomes the return value.
        /// </summary>
        public virtual Result ExitClient()
        {
            try
            {
                // When an exception occurs, End is never reached, so LastMethod keeps the state
                // left by Begin.
                this.UtilityLastMethod.Begin("ExitClient");

                Result theResult = Result.FUNCTION_CALL_FAILED;

                theResult = this.ClientSettings.Set("IsControlInitialized", false);
                if (Result.NO_ERROR == theResult)
                {
                    theResult = this.ClientSettings.SaveToIniFile();
                }


                this.UtilityLastMethod.End(theResult);
                return theResult;
            }
            catch(Exception theException)
            {
                string theMessage = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }

        }
        #endregion

        #region Method public Result GetClientStatus (out int theStatus, out string theStatusText)
        /// <summary>
        /// method to get the client status
        /// </summary>
        /// <param name="theStatus">status</param>
        /// <param name="theStatusText">status text</param>
        /// <returns>result</returns>
        public Result GetClientStatus(out int theStatus, out string theStatusText)
        {
            // No Begin or End here, so reading the status does not replace the record of the
            // latest call that it reports.
            theStatus = 0;
            theStatusText = string.Empty;

            string theName = "";
            string theComment = "";
            double theMethodExecutionTime = 0;

            // Return last method status.
            theStatus = UtilityLastMethod.MethodResult;
            
            theName = UtilityLastMethod.MethodName;
            theComment = UtilityLastMethod.MethodResultDescription;
            theMethodExecutionTime = UtilityLastMethod.MethodExecutionTime_ms;

            // Produces name;description;time with two decimals, e.g. name InitClient and 3.5 ms
            // give "InitClient;<description>;3.50ms"; the method always returns NO_ERROR.
            theStatusText = string.Format("{0};{1};{2:0.00}ms", theName, theComment, theMethodExecutionTime);


            return Result.NO_ERROR;
        }
        #endregion

        #region Method public Result GetDialogState (DialogID theDialogID, out DialogState theState)
        /// <summary>
        /// method to get the dialog state
        /// </summary>
        /// <param name="theDialogID">dialog ID</param>
        /// <param name="theState">dialog state</param>
        /// <returns>result</returns>
        public Result GetDialogState(DialogID theDialogID, out DialogState theState)
        {
            // HIDE is what the caller receives when the ID is unknown or an exception occurs.
            theState = DialogState.HIDE;

            try
            {
                this.UtilityLastMethod.Begin("GetDialogState");

                Result theResult = Result.FUNCTION_CALL_FAILED;

                if (m_Dialogs.ContainsKey(theDialogID))
                {
                    IClientView theClientView = m_Dialogs[theDialogID];
                    theState = theClientView.State;

                    theResult = Result.NO_ERROR;
                 }
                else
                {
                    theResult = Result.PARAMETER_DIALOGID_UNKNOWN;
                }

                this.UtilityLastMethod.End(theResult);
                return theResult;
            }
            catch(Exception theException)
            {
                string theMessage = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }

        }
        #endregion

        #region Method public Result GetUserLevel (out UserLevel theUserLevel)
        /// <summary>
        /// method to get the user level
        /// </summary>
        /// <param name="theUserLevel">user level enumeration</param>
        /// <returns>result</returns>
        public Result GetUserLevel(out UserLevel theUserLevel)
        {
            theUserLevel = UserLevel.DEFAULT;
            
            try
            {

                this.UtilityLastMethod.Begin("GetUserLevel");

                Result theResult = Result.FUNCTION_CALL_FAILED;
                // The value returned is this Get result, not the outcome of the conversion below.
                theResult = this.ClientSettings.Get("UserLevel", out Enum theValue);

                // Conversion goes through the member name, case-insensitively, so any enum value
                // whose name matches a UserLevel member converts; a name with no match makes
                // Enum.Parse throw and the catch returns FUNCTION_EXCEPTION_OCCURED.
                theUserLevel = (UserLevel)Enum.Parse(typeof(UserLevel), theValue.ToString(), true);

                this.UtilityLastMethod.End(theResult);
                return theResult;
            }
            catch(Exception theException)
            {
                string theMessage = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }

        }
        #endregion

        #region Method public virtual Result GetVersion (SubVersion theSubVersion, out string theVersion)
        /// <summary>
        /// method to get the version of the given sub module
        /// </summary>
        /// <param name="theSubVersion">sub module ID</param>
        /// <param name="theVersion">retrieved version</param>
        /// <returns>result</returns>
        public virtual Result GetVersion(SubVersion theSubVersion, out string theVersion)
        {
            Result theResult;
            theVersion = string.Empty;

            try
            {
                this.UtilityLastMethod.Begin("GetVersion");

                theResult = Result.FUNCTION_CALL_FAILED;

                bool theOperationResult = false;


                // Only SubVersion.CLIENT is handled; it looks up the version of the assembly whose
                // name the constructor stored.
                switch (theSubVersion)
                {
                    case SubVersion.CLIENT:
                        {
                            this.ClientSettings.Get("CallingAssemblyName", out string theCallingAssemblyName);
                            theOperationResult = this.UtilityAssemblyInfoHelper.GetAssemblyVersion(theCallingAssemblyName, out theVersion);
                            break;
                        }
                    default:
                        {
                            theResult = Result.PARAMETER_SUBVERSION_UNKNOWN;
                            break;
                        }
                }

                // Only a successful GetAssemblyVersion yields NO_ERROR; every other case,
                // including an unknown sub version, ends as FUNCTION_CALL_FAILED.
                if (theOperationResult == true)
                {
                    theResult = Result.NO_ERROR;
                }
                else
                {
                    theResult = Result.FUNCTION_CALL_FAILED;
                }

                this.UtilityLastMethod.End(theResult);
                return theResult;
            } 
            catch (Exception theException)
            {
                string theMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theResult = Result.FUNCTION_EXCEPTION_OCCURED;
            }

            // Reached only after the catch block has run.
            return Result.FUNCTION_EXCEPTION_OCCURED;

        }
        #endregion

        #region Method virtual public Result InitClient (ClientInitParameter theInitParameter)
		/// <summary>
		/// Initialize the client module
		/// </summary>
		/// <param name="theInitParameter">Client module initialisation parameter</param>
		/// <returns>Success or failure of initialisation</returns>
		virtual public Result InitClient (ClientInitParameter theInitParameter)
		{
			try
			{
                this.UtilityLastMethod.Begin("InitClient");

				Result theResult = Result.FUNCTION_CALL_FAILED;

                // Module ID and instance index are in the store before the load; only the second
                // Set's result decides whether the load runs.
                theResult = this.ClientSettings.Set("ModuleID", theInitParameter.ModuleID);
                theResult = this.ClientSettings.Set("InstanceIndex", theInitParameter.InstanceIndex);

                // Note: Check, if client ini-file exists.
                if(Result.NO_ERROR == theResult)
                {
                    theResult = this.ClientSettings.LoadFromIniFile();
                }

                // Keeps the load outcome, because the Set calls below overwrite theResult.
                Result theLoadResult = theResult;

                this.m_ModuleID = theInitParameter.ModuleID;

                // Written again after the load so the host's values replace anything the load put
                // under these keys.
                theResult = this.ClientSettings.Set("ModuleID", theInitParameter.ModuleID);
                theResult = this.ClientSettings.Set("InstanceIndex", theInitParameter.InstanceIndex);
                // When the second write succeeds the load outcome is restored; a failed write
                // carries its own error forward instead.
                if (Result.NO_ERROR == theResult)
                {
                    theResult = theLoadResult;
                }
                this.m_InstanceIndex = theInitParameter.InstanceIndex;

                // A missing ini-file is treated as success, so a first start with no file goes on
                // with the default settings.
                if (Result.COMMAND_FILE_NOT_FOUND == theResult)
                {
                    theResult = Result.NO_ERROR;
                }


                // Note: Set ini-file before store parameters in client ini-file.
                if (Result.NO_ERROR == theResult)
                {
                    // From here each step runs only while the previous one returned NO_ERROR, and
                    // the first error is what the method returns.
                    theResult = this.ClientSettings.Set("UserLevel", theInitParameter.UserLevel);
                }

				if(Result.NO_ERROR == theResult)
				{
					theResult = this.ClientSettings.Set("ConfigFile", theInitParameter.ConfigFile);
				}


                // Store ini-file.
                if (Result.NO_ERROR == theResult)
                {
                    // Writes the settings to the host's config file, so later loads find it.
                    theResult = this.ClientSettings.SaveToIniFile(theInitParameter.ConfigFile);
                }

                // Success sets the initialized flag and raises the ready event; failure clears the
                // flag and raises the not-ready event, keeping the earlier error as the result.
                if (theResult == Result.NO_ERROR)
                {
                    theResult = this.ClientSettings.Set("IsControlInitialized", true);

                    // Raise an info event, which notifies, that the client is ready.
                    this.raiseClientReadyEvent(true);
                }
                else
                {
                    this.ClientSettings.Set("IsControlInitialized", false);
                    this.raiseClientReadyEvent(false);
                }

                // Reloads with the parameterless overload after the save, again only while
                // everything so far succeeded.
                if (Result.NO_ERROR == theResult)
                {
                    theResult = this.ClientSettings.LoadFromIniFile();
                }

                // This and the default-file steps below run whatever the earlier result was.
                this.m_ClientID = (int)theInitParameter.ModuleID + theInitParameter.InstanceIndex;

                this.ClientSettings.GetDefaultTargetFile(out this.m_DefaultConfigurationFile);

                if(string.Empty != this.m_DefaultConfigurationFile)
                {
                    // The directory part of the file name, e.g. "cfg/client.ini" gives "cfg".
                    this.m_DefaultConfigurationFilePath = Path.GetDirectoryName(this.m_DefaultConfigurationFile);
                }

                this.UtilityLastMethod.End(theResult);
				return theResult;
			}
			catch (Exception theException)
			{
				string theMessage = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
				MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}
		#endregion

        #region Method public Result LoadClientSettings (string theConfigFile)
        /// <summary>
        /// method that loads client settings from ini-file
        /// </summary>
        /// <param name="theConfigFile">configuration ini-file</param>
        /// <returns>result</returns>
        public Result LoadClientSettings(string theConfigFile)
        {
            try
            {
                this.UtilityLastMethod.Begin("LoadClientSettings");
                Result theResult = Result.FUNCTION_CALL_FAILED;

                // Note: Check, if client ini-file exists.
                theResult = this.ClientSettings.LoadFromIniFile(theConfigFile);

                this.UtilityLastMethod.End(theResult);
                return theResult;
            }
            catch (Exception theException)
            {
                string theMessage = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }
        #endregion

        #region Method public Result SaveClientSettings (string theConfigFile)
        /// <summary>
        /// method to save client settings to ini-file
        /// </summary>
        /// <param name="theConfigFile">configuration ini-file</param>
        /// <returns>result</returns>
        public Result SaveClientSettings(string theConfigFile)
        {
            try
            {
                this.UtilityLastMethod.Begin("SaveClientSettings");

                Result theResult = Result.FUNCTION_CALL_FAILED;
                // Saves to the given file and returns the store's result as is.
                theResult = this.ClientSettings.SaveToIniFile(theConfigFile);

                this.UtilityLastMethod.End(theResult);
                return theResult;
            }
            catch (Exception theException)
            {
                string theMessage = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }
        #endregion

        #region Method virtual public Result SetUserLevel (UserLevel theUserLevel)
        /// <summary>
        /// method to set the user level
        /// </summary>
        /// <param name="theUserLevel">user level enumeration</param>
        /// <returns>result</returns>
        virtual public Result SetUserLevel(UserLevel theUserLevel)
        {
            try
            {
                this.UtilityLastMethod.Begin("SetUserLevel");

                Result theResult = Result.FUNCTION_CALL_FAILED;
                // Changes only the value in the store; it reaches a file at the next save, such as
                // the one in ExitClient.
                theResult = this.ClientSettings.Set("UserLevel", theUserLevel);

                this.UtilityLastMethod.End(theResult);
                return theResult;
            }
            catch(Exception theException)
            {
                string theMessage = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }

        }
        #endregion

        #region Method public Result ShowDialog(DialogID dialogID, DialogState state)
        /// <summary>
        /// method that shows given dialog
        /// </summary>
        /// <param name="theDialogID">dialog id</param>
        /// <param name="theState">dialog state</param>
        /// <returns>result</returns>
        public virtual Result ShowDialog(DialogID theDialogID, DialogState theState)
        {
            try
            {
                this.UtilityLastMethod.Begin("ShowDialog");

                Result theResult = Result.FUNCTION_CALL_FAILED;

                if (m_Dialogs.ContainsKey(theDialogID))
                {
                    IClientView theClientView = m_Dialogs[theDialogID];

                    // Any state other than SHOW hides the view.
                    if (DialogState.SHOW == theState)
                    {
                        theResult = theClientView.ShowView();

                        // Overwrites ShowView's result, so NO_ERROR here means only that the ID
                        // was registered.
                        theResult = Result.NO_ERROR;
                    }
                    else
                    {
                        theClientView.HideView();

                        theResult = Result.NO_ERROR;
                    }
                }
                else
                {
                    theResult = Result.PARAMETER_DIALOGID_UNKNOWN;
                }

                this.UtilityLastMethod.End(theResult);
                return theResult;
            }
            catch(Exception theException)
            {
                string theMessage = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(theMessage, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }

        }
        #endregion

        #endregion

        #region Method private void initClientSettings()
        /// <summary>
        /// method that initializes and sets default values to client settings
        /// </summary>
        /// 
        /// <remarks>default value is set to assure, that value of manipulation functions not interferes with return values</remarks>
        private void initClientSettings()
        {
            // set user level to default, equivalent level to TÜV
            this.ClientSettings.Set("UserLevel", GALDELIO.Core.Client.IContracts.Enumerations.UserLevel.DEFAULT);

            // Note: no default for call assembly name host, that contains client

            this.ClientSettings.Set("CallingAssemblyName", "");
            // Defaults for every key that other methods read, so a Get made before InitClient,
            // such as the ModuleID read in raiseClientReadyEvent, finds a value.
            this.ClientSettings.Set("IsControlInitialized", false);



            // Note: no default for moduleid; has to be set properly by host


            this.ClientSettings.Set("ModuleID", 0);


            
            // Note: no default for config file, has to be set properly by controlling host
            this.ClientSettings.Set("ConfigFile", "");

            this.ClientSettings.Set("IsControlInitialized", false);

            //defualt, device state
            this.ClientSettings.Set("ConnectionState", GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.NOT_CONNECTED);

            // Default monitoring rate of 1.0, plus simulation off.
            this.ClientSettings.Set("FaultMonitoringUpdateRate_Hz", 1.0);
            this.ClientSettings.Set("SimulationState", DeviceState.SIMULATION_OFF);
        }
        #endregion

        #region Method protected void setCallingAssemblyName (string theName)
        /// <summary>
        /// method to set the name of the calling assembly
        /// </summary>
        /// <param name="theName">assembly name</param>
        protected void setCallingAssemblyName(string theName)
        {
            // Protected so a derived class can replace the name recorded by the constructor, which
            // changes what GetVersion reports for the client.
            this.ClientSettings.Set("CallingAssemblyName", theName);
        }
        #endregion

        #region Method public void AddView (DialogID theID, IClientView theView)
        /// <summary>
        /// method to register dialogs
        /// </summary>
        /// <param name="theID">dialog id</param>
        /// <param name="theView">dialog</param>
        public void AddView(DialogID theID, IClientView theView)
        {
            // Indexer assignment replaces a view already registered under the same ID instead of
            // throwing.
            m_Dialogs[theID] = theView;
        }
        #endregion


        #region Event handler raise info


        #region Method private void raiseInfo (InfoEventArgs theArgs)
        /// <summary>
        /// method to raise the OnInfo event
        /// </summary>
        /// <param name="theArgs">event arguments</param>
        protected virtual void raiseInfo(InfoEventArgs theArgs)
        {
            // Virtual so a derived class can intercept events sent by NotifyHostApplication;
            // raiseClientReadyEvent invokes OnInfo directly and does not pass through here.
            if(null != this.OnInfo)
            {
                this.OnInfo(this, theArgs);
            }
        }
        #endregion

        #region Method public void NotifyHostApplication (Type theInfoType, int theInfoCode, string theInfoCodeDescription)
        /// <summary>
        /// method to forward info event to host
        /// </summary>
        /// <param name="theInfoType">info type</param>
        /// <param name="theInfoCode">info code</param>
        /// <param name="theInfoCodeDescription">info code description</param>
        public void NotifyHostApplication(InfoType theInfoType, int theInfoCode, string theInfoCodeDescription)
        {

            string theTime = string.Empty;

            InfoEventArgs theArgs = new InfoEventArgs();
            theArgs.InfoCode = theInfoCode;
            theArgs.InfoCodeDescription = theInfoCodeDescription;

            // Time stamp in the format TimeDate chooses for the argument 5.
            this.UtilityTimeDate.GetFormatted(5, out theTime);
            theArgs.InfoTime = theTime;
            theArgs.InfoType = theInfoType;

            int theClientInstanceIndex = 0;
            // Instance index comes from the settings store, while the module ID below comes from
            // the field set in InitClient.
            this.ClientSettings.Get("InstanceIndex", out theClientInstanceIndex);

            theArgs.InstanceIndex = theClientInstanceIndex;
            theArgs.ModuleID = this.m_ModuleID;
            // Always an empty value list.
            theArgs.ValueList = new object[0];
            this.raiseInfo(theArgs);
 
        }
        #endregion

        #region Method private void raiseClientReadyEvent(bool isReady)
        /// <summary>
        /// method that raises an info event, which indicates, if client is ready or not
        /// </summary>
        /// <param name="isReady">status, if client is ready</param>
        private void raiseClientReadyEvent(bool isReady)
        {
            // Without subscribers nothing is read or built.
            if(null != this.OnInfo)
            {
                Enum theModuleID;
                this.ClientSettings.Get("ModuleID", out theModuleID);
                // The module ID is stored as an Enum and converted by name; a name that is not a
                // ModuleID member makes Enum.Parse throw.
                ModuleID theConvertedModuleID = (ModuleID)Enum.Parse(typeof(ModuleID), theModuleID.ToString(), true);

                int theClientInstanceId = 0;
                this.ClientSettings.Get("InstanceIndex", out theClientInstanceId);

                string theTime;
                this.UtilityTimeDate.GetFormatted(5, out theTime);

                InfoType theInfoType = InfoType.INFORMATION;
                // Ready uses code 111010001 with the MSG_CLIENT_READY text; not ready switches to
                // 111010000 with MSG_CLIENT_NOT_READY.
                int theInfoCode = 111010001;
                string theInfoCodeDescription = TranslationController.tr("MSG_CLIENT_READY", this);
                if (!isReady)
                {
                    theInfoCode = 111010000;
                    theInfoCodeDescription = TranslationController.tr("MSG_CLIENT_NOT_READY", this);
                }

                InfoEventArgs theArgs = new InfoEventArgs(theConvertedModuleID, theClientInstanceId, theTime, theInfoType, theInfoCode, theInfoCodeDescription, new object[0]);
                this.OnInfo(this, theArgs);
            }
        }
        #endregion
        #endregion Event handler raise info
    }
}
