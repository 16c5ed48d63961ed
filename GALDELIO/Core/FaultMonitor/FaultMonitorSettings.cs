/*
 * Holds the fault monitor's runtime state and its persisted settings. Plain auto-properties carry
 * state such as connection, fault and simulation flags. The other properties read and write named
 * keys in a private ClientSettings store, which the constructor creates and fills with defaults,
 * including a visibility flag for each fault column. GetTargetFile chooses the INI path, building
 * it from the calling assembly's name and ModuleID when ConfigFile is empty, and SaveToIniFile,
 * LoadFromIniFile and CreateDefaultIniFile all resolve their file through it. LastError, with its
 * method name and extra text, records the outcome of the language and user-level accessors and of
 * SendResultEvent, and DumpSettings and ShowWindow list the current values in a form.
 */
namespace GALDELIO.Core.FaultMonitor
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Drawing;

    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.Client.IContracts.Enumerations.ID;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    
    
    /// <summary>
    /// Bereitstellung von Einstellungen für den Prozess-FaultMonitor
    /// </summary>
    public class FaultMonitorSettings
    {
        /// <summary>
        /// Outcome of the last recorded call. SetLastError, SendResultEvent and each get or set of
        /// LanguageID and UserLevel overwrite it, successful calls included, so it reflects only
        /// the most recent of these.
        /// </summary>
        internal Result LastError;
        /// <summary>
        /// Taken from the calling assembly in the constructor; it names the default INI file and
        /// prefixes the error message box caption.
        /// </summary>
        internal string ClientName { get; set; }
        internal bool IsControlInitialized { get; set; }
        internal bool IsDeviceConnected { get; set; }
        internal bool IsDeviceInFaultState { get; set; }
        internal bool IsFaultMonitoringThreadRunning { get; set; }
        internal bool IsSimulationMode { get; set; }
        internal double LastDuration { get; set; }
        internal ModuleID ModuleID { get; set; }
        internal long[] Param { get; set; }
        internal string LastErrorAddInfo { get; set; }
        internal string LastErrorMethode { get; set; }
        internal DeviceState SimulationIsDeviceConnected { get; set; }
        internal bool IsAutoArchive { get; set; }
        public int FontSize { get; set; }
        public bool IsDatabaseOpen { get; set; }
        internal long StorageTime { get; set; }
        internal string DatabaseDirectory
        {
            get
            {
                string thePath = string.Empty;
                this.myClientSettings.Get(FaultMonitorResources.SETTING_DATABASE_DIRECTORY, out thePath);
                // A relative path stands in the shared profile folder.
                if (!Path.IsPathRooted(thePath))
                {
                    thePath = Path.Combine(SettingsConfiguration.GetGlobalProfilePath(), thePath);
                }
                // The setting holds a file path and only its folder is returned, so
                // "data\faults.db" yields the profile path joined with "data". A bare folder needs
                // a trailing separator to be kept, since "C:\Db" gives "C:\".
                return Path.GetDirectoryName(thePath);
            }
        }

        internal string LogFile
        {
            get
            {
                string thePath = string.Empty;
                this.myClientSettings.Get(FaultMonitorResources.SETTING_LOG_FILE, out thePath);
                // Only the file name part is kept, so "C:\Logs\fault.log" gives "fault.log" and
                // the folder in the setting is dropped.
                return Path.GetFileName(thePath);
            }
        }
        /// <summary>
        /// Empty means no file has been chosen yet. GetTargetFile then builds a default name and
        /// writes it back here, and ResetConfigFile empties it to force that rebuild.
        /// </summary>
        internal string ConfigFile
        {
            get
            {
                string configfile = string.Empty;
                this.myClientSettings.Get(FaultMonitorResources.SETTING_CONFIG_FILE, out configfile);
                return configfile;
            }
            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_CONFIG_FILE, value);
            }
        }

        /// <summary>
        /// Unlike the plain numeric settings, both accessors record their Result through
        /// SetLastError, which also clears LastErrorAddInfo.
        /// </summary>
        internal long LanguageID
        {
            get
            {
                // The value is read as int and widened to long on return.
                int languageId = 0;
                
                Result result = this.myClientSettings.Get(FaultMonitorResources.SETTING_LANGUAGE, out languageId);
                SetLastError(result, "FaultMonitor.LanguageID.Get");

                return languageId;  
            }

            set
            {
                Result result = this.myClientSettings.Set(FaultMonitorResources.SETTING_LANGUAGE, value);
                SetLastError(result, "FaultMonitor.LanguageID.Set");
            }
        }

        /// <summary>
        /// Read as int under its own key and returned as long. RetryCount, SerialPort,
        /// TimeToStabilize and the long simulation settings follow the same pattern, and none of
        /// them touch LastError.
        /// </summary>
        internal long FaultMonitorPriority
        {
            get
            {
                int faultMonitorPriority = 0;

                this.myClientSettings.Get(FaultMonitorResources.SETTING_FAULTMONITOR_PRIORITY, out faultMonitorPriority);
                return faultMonitorPriority;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_FAULTMONITOR_PRIORITY, value);
            }
        }

        internal long RetryCount
        {
            get
            {
                int retryCount = 0;

                this.myClientSettings.Get(FaultMonitorResources.SETTING_RETRY_COUNT, out retryCount);
                return retryCount;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_RETRY_COUNT, value);
            }
        }

        internal long SerialPort
        {
            get
            {
                int serialPort = 0;

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SERIAL_PORT, out serialPort);
                return serialPort;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SERIAL_PORT, value);
            }
        }

        internal long TimeToStabilize
        {
            get
            {
                int timeToStabilize = 0;

                this.myClientSettings.Get(FaultMonitorResources.SETTING_TIME_TO_STABILIZE, out timeToStabilize);
                return timeToStabilize;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_TIME_TO_STABILIZE, value);
            }
        }

        /// <summary>
        /// Both accessors report through SetLastError, and any exception is shown to the user
        /// rather than passed to the caller.
        /// </summary>
        public UserLevel UserLevel
        {
            get
            {
                var userLevel = default(UserLevel);
                Result result;

                try
                {
                    Enum theValue;
                    result = this.myClientSettings.Get(FaultMonitorResources.SETTING_USER_LEVEL, out theValue);
                    // The stored value comes back as an Enum and is converted by its member name,
                    // ignoring case, so a value from another enum type maps to the UserLevel
                    // member with the same name.
                    userLevel = (UserLevel)Enum.Parse(typeof(UserLevel), theValue.ToString(), true);
                }
                catch (Exception exc)
                {
                    // Any failure lands here, such as a name with no matching member or a null
                    // value. The getter then records INTERNAL_ERROR and returns
                    // default(UserLevel).
                    CProMessageBox.ShowException(exc);
                    result = Result.INTERNAL_ERROR;
                }

                SetLastError(result, "FaultMonitor.UserLevel.Get");

                return userLevel;
            }

            set
            {
                Result result;

                try
                {
                    // If Set throws, the exception box is shown and INTERNAL_ERROR is recorded.
                    // Otherwise the store's own Result is recorded.
                    result = this.myClientSettings.Set(FaultMonitorResources.SETTING_USER_LEVEL, value);
                }
                catch (Exception exc)
                {
                    CProMessageBox.ShowException(exc);
                    result = Result.INTERNAL_ERROR;
                }

                SetLastError(result, "FaultMonitor.UserLevel.Set");
            }
        }

        internal long SimulationError  
        {
            get
            {
                int simulationError = 0;     

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SIMULATION_ERROR, out simulationError);
                return simulationError;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_ERROR, value);
            }
        }

       
        internal long SimulationErrorText
        {
            get
            {
                int simulationErrorText = 0;     

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SIMULATION_ERROR_TEXT, out simulationErrorText);
                return simulationErrorText;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_ERROR_TEXT, value);
            }
        }

        internal long SimulationOperationTime
        {
            get
            {
                int simulationOperationTime = 0;     

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SIMULATION_OPERATION_TIME, out simulationOperationTime);
                return simulationOperationTime;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_OPERATION_TIME, value);
            }
        }

        internal long SimulationStatus   
        {
            get
            {
                int simulationStatus = 0;   

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SIMULATION_STATUS, out simulationStatus);
                return simulationStatus;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_STATUS, value);
            }
        }

        internal string SimulationStatusText
        {
            get
            {
                string simulationStatusText = string.Empty;     

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SIMULATION_STATUS_TEXT, out simulationStatusText);
                return simulationStatusText;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_STATUS_TEXT, value);
            }
        }

        internal string SimulationVersion
        {
            get
            {
                string simulationVersion = string.Empty;     

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SIMULATION_VERSION, out simulationVersion);
                return simulationVersion;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_VERSION, value);
            } 
        }

        internal int SimulationWarning
        {
            get
            {
                int SimulationWarning = 0;     

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SIMULATION_WARNING, out SimulationWarning);
                return SimulationWarning;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_WARNING, value);
            }
        }

        internal string SimulationWarningText
        {
            get
            {
                string SimulationWarningText = string.Empty;     

                this.myClientSettings.Get(FaultMonitorResources.SETTING_SIMULATION_WARNING_TEXT, out SimulationWarningText);
                return SimulationWarningText;
            }

            set
            {
                this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_WARNING_TEXT, value);
            }
        }

        
        //Konstruktor
        public FaultMonitorSettings()
        {
            // Every key-backed property writes through this store, so it must exist before the
            // defaults below are set.
            this.myClientSettings = new ClientSettings();
            // GetCallingAssembly gives the assembly whose code called this constructor, not this
            // library, so each host gets its own client name and its own default INI file name.
            this.ClientName = Assembly.GetCallingAssembly().GetName().Name;

            this.IsControlInitialized = false;            
            this.IsDeviceConnected = false;              
            this.IsDeviceInFaultState = false;                                              
            this.IsFaultMonitoringThreadRunning = false; 
            this.IsSimulationMode = false;            
            this.LastDuration = 0;
            this.LastError = Result.NOERROR;             
            this.LastErrorAddInfo = "";        
            this.LastErrorMethode = "";  
            this.ModuleID = ModuleID.NONE;     
            this.Param = null;            
            this.IsSimulationMode = false;          
            this.SimulationIsDeviceConnected = DeviceState.ON_LINE;
            this.StorageTime = 30;
            this.FontSize = 8;            

            // Defaults go into the store here, some through property setters and some through
            // direct Set calls. Getters called before any other write return these values, for
            // example RetryCount 3 and SerialPort 1.
            this.FaultMonitorPriority = 1;
            this.myClientSettings.Set(FaultMonitorResources.SETTING_LANGUAGE, 0.0);
            this.myClientSettings.Set(FaultMonitorResources.SETTING_RETRY_COUNT, 3);
            this.myClientSettings.Set(FaultMonitorResources.SETTING_SERIAL_PORT, 1);
            this.myClientSettings.Set(FaultMonitorResources.SETTING_TIME_TO_STABILIZE, 100);
            this.myClientSettings.Set(FaultMonitorResources.SETTING_USER_LEVEL, 0);
            this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_ERROR, 10);
            this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_ERROR_TEXT, "UnitError");
            this.SimulationOperationTime = 0;
            this.myClientSettings.Set(FaultMonitorResources.SETTING_SIMULATION_STATUS, 20);
            this.SimulationStatusText = "UnitStatus";    
            this.SimulationVersion = "TCU30"; 
            this.SimulationWarning = 30;
            this.SimulationWarningText = "UnitWarning";   

            // Each fault column gets a true flag under the GROUP_FAULTMONITOR/<column name> key
            // that IsColumnVisible reads, so every listed column starts visible.
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.ClientIDName,true);   
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.ClientDescriptionName,true);    
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.UnitIDName, true);            
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.UnitDescriptionName,true);         
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.FaultIDName,true);            
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.FaultDescriptionName,true);      
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.FaultTypeName,true);         
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.FaultTimeName,true);          
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.FaultCodeName,true);         
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.IsAcceptedName,true);    
            this.myClientSettings.Set(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + FaultEntry.AcceptTimeName,true);          
        }


        /// <summary>
        /// Adds a new ListBox that fills the form and writes one "name = value" line per setting.
        /// Each call adds another ListBox, so it needs a fresh form, which ShowWindow provides.
        /// </summary>
        public void DumpSettings(ref Form theTargetWindow)
        {
            int theIntValue = 0;
            var theListBox = new ListBox();

            theTargetWindow.Controls.Add(theListBox);
            theListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            theListBox.ForeColor = Color.DarkGray;

            theListBox.Items.Add(string.Format("SETTING_FAULTMONITOR            = {0}", FaultMonitorResources.GROUP_FAULTMONITOR));
            theListBox.Items.Add(string.Format("IsControlInitialized            = {0}", this.IsControlInitialized));
            theListBox.Items.Add(string.Format("IsDeviceConnected               = {0}", this.IsDeviceConnected));
            theListBox.Items.Add(string.Format("IsDeviceInFaultState            = {0}", this.IsDeviceInFaultState));
            theListBox.Items.Add(string.Format("IsFaultMonitoringThreadRunning  = {0}", this.IsFaultMonitoringThreadRunning));
            theListBox.Items.Add(string.Format("IsSimulationMode                = {0}", this.IsSimulationMode));
            // Integer settings are reread straight from the store into one shared variable, so
            // each line shows the value stored at that moment.
            myClientSettings.Get(FaultMonitorResources.SETTING_FAULTMONITOR_PRIORITY, out theIntValue);
            theListBox.Items.Add(string.Format("SETTING_FAULTMONITOR_PRIORITY   = {0}", theIntValue));
            myClientSettings.Get(FaultMonitorResources.SETTING_LANGUAGE, out theIntValue);
            theListBox.Items.Add(string.Format("SETTING_LANGUAGE                = {0}", theIntValue));
            theListBox.Items.Add(string.Format("ModuleID                        = {0}", this.ModuleID));
            myClientSettings.Get(FaultMonitorResources.SETTING_RETRY_COUNT, out theIntValue);
            theListBox.Items.Add(string.Format("SETTING_RETRY_COUNT             = {0}", theIntValue));
            myClientSettings.Get(FaultMonitorResources.SETTING_SERIAL_PORT, out theIntValue);
            theListBox.Items.Add(string.Format("SETTING_SERIAL_PORT             = {0}", theIntValue));
            myClientSettings.Get(FaultMonitorResources.SETTING_TIME_TO_STABILIZE, out theIntValue);
            theListBox.Items.Add(string.Format("SETTING_TIME_TO_STABILIZE       = {0}", theIntValue));
            myClientSettings.Get(FaultMonitorResources.SETTING_USER_LEVEL, out theIntValue);
            theListBox.Items.Add(string.Format("SETTING_USER_LEVEL              = {0}", theIntValue));
            // string.Format prints an array by its type name, so a set Param shows as
            // System.Int64[] and a null one shows as an empty value.
            theListBox.Items.Add(string.Format("Param                           = {0}", this.Param));
            theListBox.Items.Add(string.Format("ConfigFile                      = {0}", this.ConfigFile));
            theListBox.Items.Add(string.Format("SimulationError                 = {0}", this.SimulationError));
            theListBox.Items.Add(string.Format("SimulationErrorText             = {0}", this.SimulationErrorText));
            theListBox.Items.Add(string.Format("SimulationOperationTime         = {0}", this.SimulationOperationTime));
            theListBox.Items.Add(string.Format("SimulationStatus                = {0}", this.SimulationStatus));
            theListBox.Items.Add(string.Format("SimulationStatusText            = {0}", this.SimulationStatusText));
            theListBox.Items.Add(string.Format("SimulationVersion                = {0}", this.SimulationVersion));
            theListBox.Items.Add(string.Format("SimulationWarning               = {0}", this.SimulationWarning));
            theListBox.Items.Add(string.Format("SimulationWarningText            = {0}", this.SimulationWarningText));
            theListBox.Items.Add(string.Format("SimulationIsDeviceConnected     = {0}", SimulationIsDeviceConnected));
        }

        /// <summary>
        /// Both strings are trimmed, so neither may be null. The two-argument overload passes an
        /// empty info text, which clears any earlier info.
        /// </summary>
        public void SetLastError(Result theError, string theMethodName, string theAdditionalInfo)
        {
            this.LastError = theError;
            this.LastErrorMethode = theMethodName.Trim();
            this.LastErrorAddInfo = theAdditionalInfo.Trim();
        }

        public void SetLastError(Result theError, string theMethodName)
        {
            this.SetLastError(theError, theMethodName, string.Empty);
        }

        /// <summary>
        /// Resolves the target path first, so an empty ConfigFile is filled with the default name
        /// as a side effect. Returns true when the file was missing and SaveToIniFile was called,
        /// and false when the file already existed or the current directory could not be created.
        /// theConfigFile is filled in only when the directory had to be created.
        /// </summary>
        public bool CreateDefaultIniFile(out string theConfigFile)
        {
            bool result = false;
            bool theDirExists = false;

            theConfigFile = string.Empty;

            string theTargetFile = GetTargetFile();
            var theDir = Directory.GetCurrentDirectory();            
            theDirExists = Directory.Exists(theDir);

            if (theDirExists == false)
            {
                Directory.CreateDirectory(theDir);
                theDirExists = Directory.Exists(theDir);
                theConfigFile = theDir + theTargetFile;
            }

            if (theDirExists == false)
            {
                MessageBox.Show(FaultMonitorResources.MSG_CREATE_FILE_ERROR, this.ClientName + FaultMonitorResources.MSGBOX_FAULTMONITOR_CAPTION);
                return false;
            }

            if (File.Exists(theTargetFile) == false)
            {
                SaveToIniFile();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns ConfigFile when it is set. Otherwise it builds a name from ClientName with
        /// spaces removed and from ModuleID, so "Fault Mon" with ModuleID NONE gives
        /// "FaultMon_NONE" plus the INI extension.
        /// </summary>
        private string GetTargetFile()
        {
            string theTargetFile = this.ConfigFile;

            if (theTargetFile.Length == 0)
            {
                string theClientName = ClientName.Replace(" ", string.Empty);
                string theFileName = string.Format("{0}_{1}" + FaultMonitorResources.EXTENTION_INIT_FILE, theClientName, this.ModuleID);

                // Client name and file name are appended to the current directory as one file
                // name. Continuing the example, "C:\App" gives "C:\App\FaultMon" followed by
                // "FaultMon_NONE" and the extension.
                theTargetFile = Path.Combine(Directory.GetCurrentDirectory(), string.Format("{0}{1}", theClientName, theFileName));
                // Storing the result makes later calls return the same path, even if ModuleID
                // changes afterwards.
                this.ConfigFile = theTargetFile;
            }

            return theTargetFile;
        }

        /// <summary>
        /// Any exception from the store's save becomes false with no message, so callers must check
        /// the result.
        /// </summary>
        public bool SaveToIniFile()
        {
            var theTargetFile = GetTargetFile();
            bool result;
            
            try
            {
                this.myClientSettings.SaveToIniFile(theTargetFile);
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// A missing target file is first seeded from DEFAULT_INI_FILE in the default config
        /// folder. A failure in either the copy or the load returns false without a message.
        /// </summary>
        public bool LoadFromIniFile()
        {
            bool result = false;

            try
            {
                var theTargetFile = this.GetTargetFile();
                // The first start begins with the shipped settings.
                if (!File.Exists(theTargetFile))
                {
                    File.Copy(Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), DEFAULT_INI_FILE), theTargetFile);
                }
                this.myClientSettings.LoadFromIniFile(theTargetFile);
                result = true;
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Clearing ConfigFile and then calling GetTargetFile rebuilds the default path from the
        /// current ClientName and ModuleID and stores it. Only that side effect matters; the
        /// returned name is not used.
        /// </summary>
        public void ResetConfigFile()
        {
            this.ConfigFile = string.Empty;
            string theFileName = this.GetTargetFile();
        }

        internal Result GetLastError()
        {
            return this.LastError;
        }

        /// <summary>
        /// Each call opens a new non-modal form listing the values as they are at that moment.
        /// </summary>
        internal void ShowWindow()
        {
            Form theForm = new Form();

            DumpSettings(ref theForm);
            theForm.Show();
        }

        /// <summary>
        /// Builds the same GROUP_FAULTMONITOR/&lt;column&gt; key the constructor uses, so the
        /// column name must match a FaultEntry name to find its flag.
        /// </summary>
        internal bool IsColumnVisible(string theColumnName)
        {
            bool theBoolValue = false;            
            this.myClientSettings.Get(FaultMonitorResources.GROUP_FAULTMONITOR + "/" + theColumnName, out theBoolValue);

            return theBoolValue;
        }

        internal long ClientStatus { get; set; }
        internal double CurrentFaultID { get; set; }
        internal string TextOfCurrentFault { get; set; } = string.Empty;
        internal long ActiveLanguageID { get; set; }
        internal Exception ErrorInfo { get; set; }
        internal bool DL1121 { get; set; }

        /// <summary>
        /// Records the result of a client call, with the version it was answered by and its error text.
        /// </summary>
        internal void SendResultEvent(Result theResult, string theVersion, string theErrorMessage = "")
        {
            this.LastError = theResult;
            // Version and message are joined by one space and trimmed, so "V2" with "Timeout"
            // gives "V2 Timeout" and "V2" alone gives "V2". LastErrorMethode keeps its earlier
            // value.
            this.LastErrorAddInfo = string.Format("{0} {1}", theVersion, theErrorMessage).Trim();
        }

        /// <summary>
        /// The store is written by SaveToIniFile itself, so no change is left pending.
        /// </summary>
        internal void AcceptChanges()
        {
        }

        /// <summary>
        /// Backing store for every key-backed property. It is created in the constructor and never
        /// replaced.
        /// </summary>
        private ClientSettings myClientSettings;   
        /// <summary>
        /// Template file copied from the default config folder when the target INI file is missing.
        /// </summary>
        private const string DEFAULT_INI_FILE = "DefaultFaultMonitor.ini";
    }
}
