using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// Mode of a parameter:
    /// UserOrDocument means: Relevant value may be found in User or Document
    /// DocumentOnly means:   Relevant value is to be found in Document
    /// Global means:         Relevant value is to be found in User
    /// </summary>
    public sealed class PreferencesController
    {
        public const string InstalledTemplatesPrefix = "instTempl";
        public const string CustomTemplatesPrefix = "customTempl";
        public const string CustomLayoutsPrefix = "CustomLayout_";
        public const string RecentFilesGroupPrefix = "RecentFiles_";
        public const string RecentFileItemPrefix = "RecentFile";
        /// <summary>The group of an operation's recent files: String.Format(PCB_FILE_BASE_SPACE, PCB_FILE_SECTION, operation id).</summary>
        public const string PCB_FILE_SECTION = RecentFilesGroupPrefix;
        public const string PCB_FILE_BASE_SPACE = "{0}{1}";
        public const char Delimeter = ':';
        public const char PathDelimeter = '|';
        /// <summary>
        /// These match the 1 and 0 that toInt writes for true and false.
        /// </summary>
        public const string TrueString = "1";
        public const string FalseString = "0";

        private IPreferencesModelBase myDocumentModel;
        private IPreferencesModelBase mySettingsModel;
        private SettingsController mySettingsController;
        private Dictionary<int, ParameterProperties> myParameters;
        private object myLock;
		private Dictionary<int, int> myDefaultDocumentSettings;

        public PreferencesController(SettingsController theSettingsController)
        {
            // Both models are captured once here and the fields are never reassigned. SetDocument
            // changes only the document inside the existing document model.
            myParameters = new Dictionary<int, ParameterProperties>();
            myDocumentModel = theSettingsController.DocumentModel;
			myLock = new object();
			mySettingsModel = theSettingsController.PreferencesModel;
            myDefaultDocumentSettings = new Dictionary<int, int>();
			mySettingsController = theSettingsController;
        }
		
		/// <summary>
        /// A preference parameter must be registered with its properties:
        /// 1. its Id as an integer
        /// 2. its group
        /// 3. its name 
        /// 4. scope.
        /// Whenever an issue hypothetically saves a parameter to be set, PreferencesController
        /// needs to know, where the parameter has to be placed
        /// </summary>
        /// <param name="theParameterId"></param>
        /// <param name="theGroup"></param> 
        /// <param name="theName"></param> 
        /// <param name="theScope"></param>
        /// 
        /// <summary>The menu definition kept in the settings (written into the settings file with them).</summary>
        public System.Xml.XmlNode MenuNode
        {
            get { return mySettingsModel.MenuNode; }
            set { mySettingsModel.MenuNode = value; }
        }

        public void RegisterParameter(int theParameterId, string theGroup, string theName, ParameterScope theScope)
        {
            // Registering an id again replaces its group, name and scope, so the last registration
            // wins. Later reads and writes resolve to the new keys, while entries under the old
            // keys stay where they are.
            lock (myLock)
            {
                myParameters[theParameterId] = new ParameterProperties(theGroup, theName, theScope);
            }
        }

        /// <summary>
        /// returns the name and group of a parameter id
        /// </summary>
        /// <param name="theParameterId"></param> 
        /// <param name="theGroup"></param> 
        /// <param name="theParameterName"></param>
        private void getGroupAndName(int theParameterId, out string theGroup, out string theParameterName)
        {
            if (myParameters.ContainsKey(theParameterId))
            {
                theGroup = myParameters[theParameterId].Group;
                theParameterName = myParameters[theParameterId].Name;
            }
            else
            {
                // Unregistered ids fall back to MainWindow/Location here, while the four-output
                // overload falls back to Settings/Product/Configuration. The same unregistered id
                // therefore resolves to different keys in SetDocument than in the getters and
                // setters.
                theGroup = "MainWindow";
                theParameterName = "Location";
            }
        }

        /// <summary>
        /// returns the name and group of a parameter id
        /// </summary>
        /// <param name="theParameterId"></param> 
        /// <param name="theSettings"></param> 
        /// <param name="theGroup"></param> 
        /// <param name="theParameterName"></param>
        private void getGroupAndName(int theParameterId, out string theSettings, out string theGroup, out string theParameterName)
        {
            if (myParameters.ContainsKey(theParameterId))
            {
                // The scope's enum member name becomes the settings name, so ParameterScope.Global
                // gives "Global". Renaming an enum member therefore moves where its parameters are
                // stored.
                theSettings = Enum.GetName(typeof(ParameterScope), myParameters[theParameterId].Scope);
                theGroup = myParameters[theParameterId].Group;
                theParameterName = myParameters[theParameterId].Name;
            }
            else
            {
                // An unregistered id does not fail. It reads and writes
                // Settings/Product/Configuration instead, and the value is silently shared with
                // every other unregistered id.
                theSettings = "Settings";
                theGroup = "Product";
                theParameterName = "Configuration";
            }

            theSettings = checkForUserOrDocument(theSettings);

            return;
        }


        /// <summary>
        /// In cases where Preferences are located in UserSettings, as long as not otherwise customized,
        /// they are located in a default area. Evident where the user settings do not already exist
        /// </summary>
        /// <param name="theParameter"></param> 
        /// <param name="theValue"></param>
        public void SetDefaultDocumentParameter(int theParameter, int theValue)
        {
            // A second call for the same id replaces the earlier default. Nothing is written to a
            // model here.
            myDefaultDocumentSettings[theParameter] = theValue;
        }

        /// <summary>
        /// This sets the document for this PreferencesController.
        /// Original values for parameters in the document ini file overwrite the document default.
        /// </summary>
        /// <param name="theDocument"></param>
        public void SetDocument(IDocument theDocument)
        {
            ((BaseModel)myDocumentModel).Document = theDocument as OccDocument;

            // Defaults are applied only here. A default registered after a document is set takes
            // effect with the next SetDocument call.
            foreach (KeyValuePair<int, int> pair in myDefaultDocumentSettings)
            {
                string group, name;
                getGroupAndName(pair.Key, out group, out name);

                // Values already in the document win. A default is written only where the document
                // has no entry, so a saved document keeps its own settings.
                if (myDocumentModel.IsValueFound(group, name))
                    continue;

                myDocumentModel.SetValue(pair.Value, group, name);
            }
        }

        /// <summary>
        /// returns true, if the document holds a nonzero value for using the document preferences
        /// </summary>
        public bool IsUseDocumentPreferences()
        {
            int useDocument = 0;
            lock (myLock)
            {
                // Parameter id 0 with no group override is the switch between document and user
                // preferences. Its existence is checked first, so a document without the entry
                // counts as using the user preferences. Callers such as GetIntegerValue already
                // hold myLock; Monitor locks are reentrant on the same thread, so this nested lock
                // does not block.
                if (isParameterFound(myDocumentModel, //is the document preferences value assigned
                    null, 0))
                { //has the document preferences value already some prefs value
                    useDocument = getIntegerParameterValue(myDocumentModel,
                        null, 0);
                }
            }


            return toBool(useDocument);
        }

        private bool checkParameterScope(int theParameter, ParameterScope theScope)
        {
            // Returns false for an unregistered id, whatever scope is asked for.
            return myParameters.ContainsKey(theParameter) && myParameters[theParameter].Scope == theScope;
        }

        private bool isUseDocumentModel(int theParameter)
        {
            if (myParameters.ContainsKey(theParameter))
            {
                var scope = myParameters[theParameter].Scope;

                // DocumentOnly always goes to the document model. UserOrDocument goes there only
                // while the document's switch (parameter 0) is nonzero. Global and unregistered
                // ids go to the user settings model.
                switch (scope)
                {
                    case ParameterScope.DocumentOnly:
                        return true;
                    case ParameterScope.UserOrDocument:
                        return IsUseDocumentPreferences();
                    default:
                        break;
                }
            }

            return false;
        }

        private bool isGlobalParameter(int theParameter)
        {
            // An unregistered id is not global here, although isUseDocumentModel still routes it
            // to the user settings model.
            return myParameters.ContainsKey(theParameter) && myParameters[theParameter].Scope == ParameterScope.Global;
        }



        /// <summary>
        /// Writes one Color value. The double, int and string overloads below follow the same
        /// routing.
        /// </summary>
        private void setParameterValue(IPreferencesModelBase theModel, string theGroup, int theParameterId, Color theValue)
        {
            string settings, group, parameterName;
            getGroupAndName(theParameterId, out settings, out group, out parameterName);

            // There are two addressing schemes. The OCC PreferencesModel is addressed by group and
            // name only. Any other model is also addressed by the settings name derived from the
            // scope.
            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                SettingsResult res;
                // A non-null theGroup overrides only the registered group. The name and the
                // settings name still come from the registration of theParameterId.
                if ((theGroup != null))
                {
                    // The SettingsResult is not passed on, so callers of SetValue cannot see
                    // whether the write succeeded.
                    res = ((PreferencesModel)theModel).SetVal(settings, theGroup, parameterName, theValue);
                }
                else
                {
                    res = ((PreferencesModel)theModel).SetVal(settings, group, parameterName, theValue);
                }
            }
            else
            {
                theModel.SetValue(theValue, theGroup == null ? group : theGroup, parameterName);
            }

            return;
        }

        private void setParameterValue(IPreferencesModelBase theModel, string theGroup, int theParameterId, double theValue)
        {
            string settings, group, parameterName;
            getGroupAndName(theParameterId, out settings, out group, out parameterName);

            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                SettingsResult res;
                if ((theGroup != null))
                {
                    res = ((PreferencesModel)theModel).SetVal(settings, theGroup, parameterName, theValue);
                }
                else
                {
                    res = ((PreferencesModel)theModel).SetVal(settings, group, parameterName, theValue);
                }
            }
            else
            {
                theModel.SetValue(theValue, theGroup == null ? group : theGroup, parameterName);
            }

            return;
        }

        private void setParameterValue(IPreferencesModelBase theModel, string theGroup, int theParameterId, int theValue)
        {
            string settings, group, parameterName;
            getGroupAndName(theParameterId, out settings, out group, out parameterName);

            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                SettingsResult res;
                if (theGroup != null)
                {
                    res = ((PreferencesModel)theModel).SetVal(settings, theGroup, parameterName, theValue);
                }
                else
                {
                    res = ((PreferencesModel)theModel).SetVal(settings, group, parameterName, theValue);
                }
            }
            else
            {
                theModel.SetValue(theValue, theGroup == null ? group : theGroup, parameterName);
            }
        }

        private void setParameterValue(IPreferencesModelBase theModel, string theGroup, int theParameterId, string theValue)
        {
            string settings, group, parameterName;
            getGroupAndName(theParameterId, out settings, out group, out parameterName);

            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                SettingsResult res;
                if (theGroup != null)
                {
                    res = ((PreferencesModel)theModel).SetVal(settings, theGroup, parameterName, theValue);
                }
                else
                {
                    res = ((PreferencesModel)theModel).SetVal(settings, group, parameterName, theValue);
                }
            }
            else
            {
                theModel.SetValue(theValue, theGroup == null ? group : theGroup, parameterName);
            }
        }

        private static string checkForUserOrDocument(object aSettings)
        {
            // A scope of UserOrDocument is stored under the settings name "User". Any other scope
            // name passes through unchanged, so Global parameters live under "Global" and
            // DocumentOnly ones under "DocumentOnly". The cast assumes the argument is a string or
            // null.
            if ("UserOrDocument" == (string)aSettings)
            {
                aSettings = "User";
            }

            return (string)aSettings;
        }

        /// <summary>
        /// Reads are routed like the writes in setParameterValue: a non-null theGroup replaces the
        /// registered group only.
        /// </summary>
        private int getIntegerParameterValue(IPreferencesModelBase theModel, string theGroup, int theParameterId)
        {
            string settings, group, parameterName;
            int theValue;

            getGroupAndName(theParameterId, out settings, out group, out parameterName);


            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                // The SettingsResult of GetInt is not checked. The returned value is whatever
                // GetInt leaves in its out parameter.
                if (theGroup != null)
                {
                    ((PreferencesModel)theModel).GetInt(settings, theGroup, parameterName, out theValue);
                }
                else
                {
                    ((PreferencesModel)theModel).GetInt(settings, group, parameterName, out theValue);

                }
            }
            else
            {
                theValue = theModel.GetIntegerValue(theGroup == null ? group : theGroup, parameterName);
            }

            return theValue;
        }

        private double getDoubleParameterValue(IPreferencesModelBase theModel, string theGroup, int theParameterId)
        {
            string settings, group, parameterName;
            double theValue;

            getGroupAndName(theParameterId, out settings, out group, out parameterName);


            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                if (theGroup != null)
                {
                    ((PreferencesModel)theModel).GetDouble(settings, theGroup, parameterName, out theValue);
                }
                else
                {
                    ((PreferencesModel)theModel).GetDouble(settings, group, parameterName, out theValue);

                }
            }
            else
            {
                theValue = theModel.GetDoubleValue(theGroup == null ? group : theGroup, parameterName);
            }

            return theValue;
        }

        private string getStringParameterValue(IPreferencesModelBase theModel, string theGroup, int theParameterId)
        {
            string settings, group, parameterName;
            string theValue;

            getGroupAndName(theParameterId, out settings, out group, out parameterName);

            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                if (theGroup != null)
                {
                    ((PreferencesModel)theModel).GetString(settings, theGroup, parameterName, out theValue);
                }
                else
                {
                    ((PreferencesModel)theModel).GetString(settings, group, parameterName, out theValue);

                }
            }
            else
            {
                theValue = theModel.GetStringValue(theGroup == null ? group : theGroup, parameterName);
            }
            return theValue;
        }

        private Color getColorParameterValue(IPreferencesModelBase theModel, string theGroup, int theParameterId)
        {
            string settings, group, parameterName;
            Color theValue;

            getGroupAndName(theParameterId, out settings, out group, out parameterName);


            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                if (theGroup != null)
                {
                    ((PreferencesModel)theModel).GetColor(settings, theGroup, parameterName, out theValue);
                }
                else
                {
                    ((PreferencesModel)theModel).GetColor(settings, group, parameterName, out theValue);

                }
            }
            else
            {
                theValue = theModel.GetColorValue(theGroup == null ? group : theGroup, parameterName);
            }

            return theValue;
        }

        #region Gets
        /// <summary>
        /// gets the value from the corresponding model with respect to parameter scope's USAGE
        /// </summary>
        /// <param name="theGroup"></param>
        /// <param name="theParameterId"></param>
        /// <returns></returns>
        public int GetIntegerValue(string theGroup, int theParameterId)
        {
            int ret;
            // The scope lookup and the model access happen under one hold of myLock.
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                    ret = getIntegerParameterValue(myDocumentModel, theGroup, theParameterId);
                }
                else
                {
                    ret = getIntegerParameterValue(mySettingsModel, theGroup, theParameterId);
                }
            }
            return ret;
        }

        public bool GetBoolValue(string theGroup, int theParameterId)
        {
            bool ret;
            lock (myLock)
            {
                // Any nonzero integer reads as true, matching toBool.
                ret = toBool(GetIntegerValue(theGroup, theParameterId));
            }
            return ret;
        }

        public double GetDoubleValue(string theGroup, int theParameterId)
        {
            double ret;
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                    ret = getDoubleParameterValue(myDocumentModel, theGroup, theParameterId);
                }
                else
                {
                    ret = getDoubleParameterValue(mySettingsModel, theGroup, theParameterId);
                }
            }
            return ret;
        }

        public string GetStringValue(string theGroup, int theParameterId)
        {
            string ret;
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                        ret = getStringParameterValue(myDocumentModel, theGroup, theParameterId); 
                }
                else
                {
                    ret = getStringParameterValue(mySettingsModel, theGroup, theParameterId);
                }
            }
            return ret;
        }

        public System.Drawing.Color GetColorValue(string theGroup, int theParameterId)
        {
            System.Drawing.Color ret;
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                        ret = getColorParameterValue(myDocumentModel, theGroup, theParameterId); 
                }
                else
                {
                    ret = getColorParameterValue(mySettingsModel, theGroup, theParameterId);
                }
            }
            return ret;
        }

        #endregion


        #region Sets

        /// <summary>
        /// sets the value to the corresponding model with respect to parameter scope's USAGE
        /// </summary>
        /// <param name="theGroup"></param>
        /// <param name="theParameterId"></param>
        /// <param name="theValue"></param>
        public void SetValue(string theGroup, int theParameterId, int theValue)
        {
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                    setParameterValue(myDocumentModel, theGroup, theParameterId, theValue);
                }
                else
                {
                    setParameterValue(mySettingsModel, theGroup, theParameterId, theValue);
                }
            }
        }

        public void SetValue(string theGroup, int theParameterId, bool theValue)
        {
            lock (myLock)
            {
                // Booleans are stored as the integers 1 and 0 and then routed like any integer
                // parameter.
                SetValue(theGroup, theParameterId, toInt(theValue));
            }
        }

        /// <summary>
        /// sets the value to the corresponding model with respect to parameter scope's USAGE
        /// </summary>
        /// <param name="theGroup"></param>
        /// <param name="theParameterId"></param>
        /// <param name="theValue"></param>
        public void SetValue(string theGroup, int theParameterId, double theValue)
        {
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                    setParameterValue(myDocumentModel, theGroup, theParameterId, theValue);
                }
                else
                {
                    setParameterValue(mySettingsModel, theGroup, theParameterId, theValue);
                }
            }
        }

        /// <summary>
        /// sets the value to the corresponding model with respect to parameter scope's USAGE
        /// </summary>
        /// <param name="theGroup"></param>
        /// <param name="theParameterId"></param>
        /// <param name="theValue"></param>
        public void SetValue(string theGroup, int theParameterId, string theValue)
        {
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                    setParameterValue(myDocumentModel, theGroup, theParameterId, theValue);
                }
                else
                {
                    setParameterValue(mySettingsModel, theGroup, theParameterId, theValue);
                }
            }
        }

        /// <summary>
        /// sets the value to the corresponding model with respect to parameter scope's USAGE
        /// </summary>
        /// <param name="theGroup"></param>
        /// <param name="theParameterId"></param>
        /// <param name="theValue"></param>
        public void SetValue(string theGroup, int theParameterId, Color theValue)
        {
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                    setParameterValue(myDocumentModel, theGroup, theParameterId, theValue);
                }
                else
                {
                    setParameterValue(mySettingsModel, theGroup, theParameterId, theValue);
                }
            }
        }

        /// <summary>
        /// returns true if the parameter is contained in the corresponding model
        /// </summary>
        /// <param name="theGroup"></param>
        /// <param name="theParameterId"></param>
        /// <returns></returns>
        private bool isParameterFound(IPreferencesModelBase theModel, string theGroup, int theParameterId)
        {
            string settings, group, parameterName;

            getGroupAndName(theParameterId, out settings, out group, out parameterName);

            if (!(theModel is GALDELIO.Core.OCC.Common.PreferencesModel))
            {
                if (theGroup != null)
                {
                    return ((PreferencesModel)theModel).KeyExists(settings, theGroup, parameterName);
                }
                else
                {
                    return ((PreferencesModel)theModel).KeyExists(settings, group, parameterName);
                }

            }
            else
            {
                return theModel.IsValueFound(theGroup == null ? group : theGroup, parameterName);
            }
        }

        /// <summary>
        /// returns true if the parameter is contained in the corresponding model
        /// </summary>
        public bool IsValueFound(string theGroup, int theParameterId)
        {
            bool ret;
            lock (myLock)
            {
                if (isUseDocumentModel(theParameterId))
                {
                    ret = isParameterFound(myDocumentModel, theGroup, theParameterId);
                }
                else
                {
                    ret = isParameterFound(mySettingsModel, theGroup, theParameterId);
                }
            }
            return ret;
        }

        /// <summary>
        /// removes the specified parameter from the corresponding model
        /// </summary>
        /// <param name="theGroup"></param>
        /// <param name="theParameterId"></param>
        public void RemoveParameter(string theGroup, int theParameterId)
        {
            string settings, group, parameterName;
            lock (myLock)
            {
                getGroupAndName(theParameterId, out settings, out group, out parameterName);

                // Removal only happens when the key is found in the chosen model, so removing an
                // absent parameter does nothing. The document model is addressed by group and
                // name, while the user settings model is addressed by settings name, group and
                // name.
                if (isUseDocumentModel(theParameterId))
                {
                    if (isParameterFound(myDocumentModel, theGroup, theParameterId))
                    {
                        myDocumentModel.RemoveParameter(theGroup == null ? group : theGroup, parameterName);
                    }
                }
                else if (isParameterFound(mySettingsModel, theGroup, theParameterId))
                {
                    mySettingsModel.RemoveKey(settings, theGroup == null ? group : theGroup, parameterName);
                }

            }
        }
        #endregion

        private bool toBool(int theValue)
        {
            return (theValue != 0);
        }

        private int toInt(bool theValue)
        {
            return (theValue) ? 1 : 0;
        }
		
		/// <summary>
        /// synchronizes the SettingsController's data
        /// </summary>
        /// <param name="theIsAsynchron"></param>
        public void SynchronizeToTransientValues(bool theIsAsynchron)
        {
            // The flag is passed unchanged to SynchronizeData.
            mySettingsController.SynchronizeData(theIsAsynchron);
        }

        /// <summary>
        /// rolls back all changes made to transient models since last committed state
        /// </summary>
        public void SynchronizeToPersistentValues()
        {
            mySettingsController.RollBackModified();
        }

        public void DisposeModels()
        {
            // After this call the getters and setters still route to the same model objects, which
            // are now disposed.
            myDocumentModel.Dispose();
            mySettingsModel.Dispose();
        }

        #region SettingsApi B167 734

        /// <summary>
        /// Creates new Settings and returns the SettingsResult which indicates if the creation was ok.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theVersion">Version of Settings</param>
        /// <param name="theOptions">Serializer Options</param>
        /// <param name="theUsers">Additional Users of Settings</param>
        /// <returns>SettingsResult which indicates if the Creation was ok</returns>
        public SettingsResult CreateSettings(string theSettingsName, string theVersion, SettingsSerializerOptions theOptions, List<string> theUsers)
        {
            // The methods in this region and the two regions below act on the user settings model
            // only, never on the document model. They do not take myLock.
            return mySettingsModel.CreateSettings(theSettingsName, theVersion, theOptions, theUsers);
        }

        /// <summary>
        /// Removes Settings and returns the SettingsResult which indicates if it was ok.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <returns>SettingsResult which indicates if it was ok.</returns>
        public SettingsResult RemoveSettings(string theSettingsName)
        {
            return mySettingsModel.RemoveSettings(theSettingsName);
        }

        /// <summary>
        /// Removes Section
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSectionName">Section Name to remove</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult RemoveSection(string theSettingsName, string theSectionName)
        {
            return mySettingsModel.RemoveSection(theSettingsName, theSectionName);
        }

        /// <summary>
        /// Removes Key.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSectionName">Name of Section</param>
        /// <param name="theKey">Name of Key to remove</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult RemoveKey(string theSettingsName, string theSectionName, string theKey)
        {
            return mySettingsModel.RemoveKey(theSettingsName, theSectionName, theKey);
        }

        /// <summary>
        /// Checks if Settings exist
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <returns>false if not</returns>
        public bool SettingsExist(string theSettingsName)
        {
            return mySettingsModel.SettingsExist(theSettingsName);
        }

        /// <summary>
        /// Checks if Section exist
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSectionName">Name of Section to check</param>
        /// <returns>false if not</returns>
        public bool SectionExists(string theSettingsName, string theSectionName)
        {
            return mySettingsModel.SectionExists(theSettingsName, theSectionName);
        }

        /// <summary>
        /// Checks if Key exist
        /// </summary>
        /// <param name="theSettingsName"></param>
        /// <param name="theSectionName"></param>
        /// <param name="theKey"></param>
        /// <returns>false if not</returns>
        public bool KeyExists(string theSettingsName, string theSectionName, string theKey)
        {
            return mySettingsModel.KeyExists(theSettingsName, theSectionName, theKey);
        }

        /// <summary>
        /// Gets a bool.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theBool">bool value which is found</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetBool(string theSettingsName, string theSection, string theKey, out bool theBool)
        {
            return mySettingsModel.GetBool(theSettingsName, theSection, theKey, out theBool);
        }

        /// <summary>
        /// Gets an int.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theInt">int value which is found</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetInt(string theSettingsName, string theSection, string theKey, out int theInt)
        {
            return mySettingsModel.GetInt(theSettingsName, theSection, theKey, out theInt);
        }

        /// <summary>
        /// Gets a float.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theFloat">float value which is found</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetFloat(string theSettingsName, string theSection, string theKey, out float theFloat)
        {
            return mySettingsModel.GetFloat(theSettingsName, theSection, theKey, out theFloat);
        }

        /// <summary>
        /// Gets a double.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theDouble">double value which is found</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetDouble(string theSettingsName, string theSection, string theKey, out double theDouble)
        {
            return mySettingsModel.GetDouble(theSettingsName, theSection, theKey, out theDouble);
        }

        /// <summary>
        /// Gets a string.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theString">string value which is found. </param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetString(string theSettingsName, string theSection, string theKey, out string theString)
        {
            return mySettingsModel.GetString(theSettingsName, theSection, theKey, out theString);
        }

        /// <summary>
        /// Gets a list of strings.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theList">list value which is found</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetStringList(string theSettingsName, string theSection, string theKey, out List<string> theList)
        {
            return mySettingsModel.GetStringList(theSettingsName, theSection, theKey, out theList);
        }

        /// <summary>
        /// Gets a Color.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theColor">Color value which is found</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetColor(string theSettingsName, string theSection, string theKey, out Color theColor)
        {
            return mySettingsModel.GetColor(theSettingsName, theSection, theKey, out theColor);
        }

        /// <summary>
        /// Gets a DataTable.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theDataTable">DataTable value which is found.</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetDataTable(string theSettingsName, string theSection, string theKey, out DataTable theDataTable)
        {
            return mySettingsModel.GetDataTable(theSettingsName, theSection, theKey, out theDataTable);
        }

        /// <summary>
        /// Gets an Object
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theObject">Object value which is found</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetObject(string theSettingsName, string theSection, string theKey, out object theObject)
        {
            return mySettingsModel.GetObject(theSettingsName, theSection, theKey, out theObject);
        }
        #endregion

        #region Extended SettingsApi B167 892
        /// <summary>
        /// Sets a bool.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theBool">bool value to be set</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetBool(string theSettingsName, string theSection, string theKey, bool theBool)
        {
            return mySettingsModel.SetBool(theSettingsName, theSection, theKey, theBool);
        }

        /// <summary>
        /// Sets an int.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theInt">int value to be set</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetInt(string theSettingsName, string theSection, string theKey, int theInt)
        {
            return mySettingsModel.SetInt(theSettingsName, theSection, theKey, theInt);
        }

        /// <summary>
        /// Sets a float.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theFloat">float value to be set</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetFloat(string theSettingsName, string theSection, string theKey, float theFloat)
        {
            return mySettingsModel.SetFloat(theSettingsName, theSection, theKey, theFloat);
        }

        /// <summary>
        /// Sets a double.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theDouble">double value to be set</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetDouble(string theSettingsName, string theSection, string theKey, double theDouble)
        {
            return mySettingsModel.SetDouble(theSettingsName, theSection, theKey, theDouble);
        }

        /// <summary>
        /// Sets a string
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theString">string value to be set</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetString(string theSettingsName, string theSection, string theKey, string theString)
        {
            return mySettingsModel.SetString(theSettingsName, theSection, theKey, theString);
        }

        /// <summary>
        /// Sets a list of strings
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theList">List of string values to be set</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetStringList(string theSettingsName, string theSection, string theKey, List<string> theList)
        {
            return mySettingsModel.SetStringList(theSettingsName, theSection, theKey, theList);
        }

        /// <summary>
        /// Sets a Color
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theColor">Color value to be set.</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetColor(string theSettingsName, string theSection, string theKey, Color theColor)
        {
            return mySettingsModel.SetColor(theSettingsName, theSection, theKey, theColor);
        }

        /// <summary>
        /// Sets a DataTable
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theDataTable">DataTable value to be set</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetDataTable(string theSettingsName, string theSection, string theKey, DataTable theDataTable)
        {
            return mySettingsModel.SetDataTable(theSettingsName, theSection, theKey, theDataTable);
        }

        /// <summary>
        /// Sets an Object. The Object has to fulfill all criteria to be serializable. 
        /// For security reasons the settings file gives back only instances of this program's classes and plain values.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSection">Name of Section</param>
        /// <param name="theKey">Name of Key</param>
        /// <param name="theObject">Object to be stored.</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult SetObject(string theSettingsName, string theSection, string theKey, object theObject)
        {
            return mySettingsModel.SetObject(theSettingsName, theSection, theKey, theObject);
        }
        #endregion

        #region Triple API

        /// <summary>
        /// Gets the count of all settings.
        /// </summary>
        /// <param name="count">count of settings</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetSettingsCount(out int count)
        {
            return mySettingsModel.GetSettingsCount(out count);
        }

        /// <summary>
        /// Gets count of sections of a setting
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="count">Count of Sections of a Setting</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetSectionCount(string theSettingsName, out int count)
        {
            return mySettingsModel.GetSectionCount(theSettingsName, out count);
        }

        /// <summary>
        /// Gets count of keys in a section
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSectionsName">Name of Section</param>
        /// <param name="count">Count of keys</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetKeyCount(string theSettingsName, string theSectionsName, out int count)
        {
            return mySettingsModel.GetKeyCount(theSettingsName, theSectionsName, out count);
        }

        /// <summary>
        /// Gets a list of all Settings stored
        /// </summary>
        /// <param name="names">List of names of all Settings</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetSettingsNames(out List<string> names)
        {
            return mySettingsModel.GetSettingsNames(out names);
        }

        /// <summary>
        /// Gets the Settings Options
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theOptions">SettingsContainerOptions</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetSettingsOptions(string theSettingsName, out SettingsSerializerOptions theOptions)
        {
            return mySettingsModel.GetSettingsOptions(theSettingsName, out theOptions);
        }

        /// <summary>
        /// Gets the Settings' Users
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theUsers">List of additional Users</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetSettingsUsers(string theSettingsName, out List<string> theUsers)
        {
            return mySettingsModel.GetSettingsUsers(theSettingsName, out theUsers);
        }

        /// <summary>
        /// Gets a list of the names of all sections in a setting
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theNames">List of names of sections</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetSectionNames(string theSettingsName, out List<string> theNames)
        {
            return mySettingsModel.GetSectionNames(theSettingsName, out theNames);
        }

        /// <summary>
        /// Gets a list of all keys in section
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSectionsName">Name of Section</param>
        /// <param name="theKeys">List of keys in section</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetKeys(string theSettingsName, string theSectionsName, out List<string> theKeys)
        {
            return mySettingsModel.GetKeys(theSettingsName, theSectionsName, out theKeys);
        }


        /// <summary>
        /// Gets a List of all KeyValuePairs in a section as <string, object> pairs, e.g. (key, value). If data is not serializable it is handled as a string type.
        /// </summary>
        /// <param name="theSettingsName">Name of Settings</param>
        /// <param name="theSectionsName">Name of Section</param>
        /// <param name="theKeyValuePairs">List of KeyValuePairs <string, object></param>
        /// <returns>SettingsResult</returns>
        public SettingsResult GetKeyValuePairs(string theSettingsName, string theSectionsName, out List<KeyValuePair<string, object>> theKeyValuePairs)
        {
            return mySettingsModel.GetKeyValuePairs(theSettingsName, theSectionsName, out theKeyValuePairs);
        }

        #endregion

        /// <summary>
        /// Clears the bookkeeping of earlier upgrades from the user settings: three counter keys in
        /// the OutdatedVersion section and the numbered sections those counters describe. This
        /// method does not take myLock.
        /// </summary>
        public void RemoveOldStuff()
        {
            int outdatedVersion;
            int upgradeCount;
            int parameterCount;

            // All three counts must be read before their keys are removed below. Reading them
            // after the removal would leave the loops without their bounds.
            mySettingsModel.GetInt(PreferencesParameters.OutdatedParameters, PreferencesParameters.OutdatedVersion, PreferencesParameters.OutdatedOut, out outdatedVersion);
            mySettingsModel.GetInt(PreferencesParameters.OutdatedParameters, PreferencesParameters.OutdatedVersion, PreferencesParameters.UpgradeCount, out upgradeCount);
            mySettingsModel.GetInt(PreferencesParameters.OutdatedParameters, PreferencesParameters.OutdatedVersion, PreferencesParameters.ParametersCount, out parameterCount);

            mySettingsModel.RemoveKey(PreferencesParameters.OutdatedParameters, PreferencesParameters.OutdatedVersion, PreferencesParameters.OutdatedOut);
            mySettingsModel.RemoveKey(PreferencesParameters.OutdatedParameters, PreferencesParameters.OutdatedVersion, PreferencesParameters.UpgradeCount);
            mySettingsModel.RemoveKey(PreferencesParameters.OutdatedParameters, PreferencesParameters.OutdatedVersion, PreferencesParameters.ParametersCount);

            // Section names are a prefix plus a 1-based index up to the stored count inclusive. An
            // upgrade count of 3 removes UpgradeParametersName + "1", "2" and "3". A count of zero
            // or less removes nothing.
            for (int i = 1; i <= upgradeCount; i++)
            {
                mySettingsModel.RemoveSection(PreferencesParameters.OutdatedParameters, PreferencesParameters.UpgradeParametersName + i);
            }

            for (int i = 1; i <= outdatedVersion; i++)
            {
                mySettingsModel.RemoveSection(PreferencesParameters.OutdatedParameters, PreferencesParameters.CurrentPreferencesGroup + i);
            }

            for (int j = 1; j <= parameterCount; j++)
            {
                mySettingsModel.RemoveSection(PreferencesParameters.OutdatedParameters, PreferencesParameters.ParametersSubgroup + j);
            }

            // Runs after every removal so that the synchronization sees the cleaned sections.
            // False is passed for theIsAsynchron.
            SynchronizeToTransientValues(false);
        }

        /// <summary>
        /// Immutable record of one registration. The fields are held as object but only ever set
        /// from strings, so the casts in the getters cannot fail.
        /// </summary>
        private class ParameterProperties
        {
            private object myGroup;
            private object myName;
            private ParameterScope myScope;

            public ParameterProperties(string theGroup, string theName, ParameterScope theScope)
            {
                myGroup = theGroup;
                myName = theName;
                myScope = theScope;
            }

            public string Group
            {
                get { return (string)myGroup; }
            }

            public string Name
            {
                get { return (string)myName; }
            }

            public ParameterScope Scope
            {
                get { return myScope; }
            }


        }

        // The 2D base UI layer (029) reads and writes some entries by group and name instead of by a
        // registered id; they go to the user settings model.
        public int GetIntegerValue(string theGroup, string theName)
        {
            lock (myLock) { return mySettingsModel.GetIntegerValue(theGroup, theName); }
        }

        public bool GetBoolValue(string theGroup, string theName)
        {
            return toBool(GetIntegerValue(theGroup, theName));
        }

        public string GetStringValue(string theGroup, string theName)
        {
            lock (myLock) { return mySettingsModel.GetStringValue(theGroup, theName); }
        }

        public double GetDoubleValue(string theGroup, string theName)
        {
            lock (myLock) { return mySettingsModel.GetDoubleValue(theGroup, theName); }
        }

        public Color GetColorValue(string theGroup, string theName)
        {
            lock (myLock) { return mySettingsModel.GetColorValue(theGroup, theName); }
        }

        public bool IsValueFound(string theGroup, string theName)
        {
            lock (myLock) { return mySettingsModel.IsValueFound(theGroup, theName); }
        }

        public void SetValue(string theGroup, string theName, int theValue)
        {
            lock (myLock) { mySettingsModel.SetValue(theValue, theGroup, theName); }
        }

        public void SetValue(string theGroup, string theName, string theValue)
        {
            lock (myLock) { mySettingsModel.SetValue(theValue, theGroup, theName); }
        }

        #region Automatic machine connection
        /// <summary>Name of the entry that turns the automatic machine connection at start off (a value above zero).</summary>
        public const string Key_NoAutoConnect = "NoAutoConnect";
        #endregion
    }
}
