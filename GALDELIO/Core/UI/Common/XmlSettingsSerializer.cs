/*
 * Stores a preferences model as XML settings files and loads it back, keeping backup copies and
 * filling gaps from default files. Serialize walks every settings set the model names and turns
 * each into a Setting element through SettingsToXml. Each element is either kept inline in the
 * global document or written to its own .config file, with only a Name/Options reference left
 * behind. Deserialize reads that global document and passes inline sets straight to
 * ReadSettingsNode; for referenced sets it first runs checkIfCopyDefaultAndMerge, which can
 * restore backups, copy defaults or start a merge, and then loads the file. Both entry points hold
 * one static lock and reset LastError, and CreateElement and CreateAttribute work only on the
 * document Serialize has just created.
 */
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Common
{

    /// <summary>
    /// The layout it writes is the layout it reads back. The element names Setting, Users/User,
    /// Sections/Section and KeyValues/KeyValue, and the attributes Name, Options, Version, Key,
    /// Value and Type, must change together in SettingsToXml, Serialize, ReadSettingsNode and
    /// Deserialize.
    /// </summary>
    public class XmlSettingsSerializer : ISettingsSerializer
    {
        /// <summary>
        /// Deserialize looks for a child of this name under the root of the global file and, if it
        /// finds none, under the root of each per-set file. Serialize imports the model's MenuNode
        /// as it stands, so that node's own name must match for it to be found again.
        /// </summary>
        public const string MENU_ROOT_ELEMENT_NAME = @"Menu";
        /// <summary>
        /// Static, so one lock covers Serialize and Deserialize on every instance in the process;
        /// the files are shared, while myDoc and the other fields belong to each instance.
        /// </summary>
        private static object myLockObj = new object();
        /// <summary>
        /// A fixed culture for double and float text, so a value such as 0.25 is written and parsed
        /// as "0.25" whatever the machine culture; under a culture with a decimal comma it would
        /// otherwise be written "0,25".
        /// </summary>
        private static CultureInfo myUsCulture = CultureInfo.CreateSpecificCulture("en-US");
        /// <summary>
        /// The document being built by the current Serialize call. CreateElement and
        /// CreateAttribute create nodes in it, so they throw if called before Serialize assigns it.
        /// </summary>
        private XmlDocument myDoc;
        /// <summary>
        /// Cleared at the start of each Serialize or Deserialize, and appended with the full
        /// exception text when the call fails.
        /// </summary>
        private string myLastError;
        /// <summary>
        /// Suffix for a per-set file that could not be read; checkIfCopyDefaultAndMerge copies the
        /// file to this name before deleting it.
        /// </summary>
        private readonly string myFailedToLoadFilePostfix;
        /// <summary>
        /// Suffix of the copy taken around each save; checkIfCopyDefaultAndMerge restores a broken
        /// file from it.
        /// </summary>
        private readonly string myLastBackupFilePostfix;
        /// <summary>
        /// Paths whose file and .lastbackup copy both failed during the last Deserialize; a
        /// non-empty list makes Deserialize return xml_deserialization_from_bak.
        /// </summary>
        private IList<string> myRecoverFiles;
        /// <summary>
        /// Replaced by Deserialize only when the user folder holds no UserOnly.config; otherwise it
        /// keeps whatever the previous call left, which is empty at first.
        /// </summary>
        private Dictionary<string, string> myVersionSettingsMap;
        /// <summary>
        /// Set through SetApplicationType. Deserialize only compares it with
        /// ApplicationType.Cleaner, to decide whether existing model files may be replaced by newer
        /// defaults.
        /// </summary>
        private ApplicationType myApplicationType;
        /// <summary>
        /// Maps a settings folder name to a product name, so getMapOfSettingsForOtherVersion also
        /// accepts that folder when the application has that product name.
        /// </summary>
        private Dictionary<string, string> specialSetting;

        /// <summary>
        /// Starts with empty error text, an empty list and an empty map, so none of the getters
        /// returns null, even before the first call.
        /// </summary>
        public XmlSettingsSerializer()
        {
            myLastError = string.Empty;
            myFailedToLoadFilePostfix = @".failedtoload";
            myLastBackupFilePostfix = @".lastbackup";
            myRecoverFiles = new List<string>();
            myVersionSettingsMap = new Dictionary<string, string>();
            specialSetting = new Dictionary<string, string>() { { @"PreviousProductName", @"ProductName" } };
        }
        
        /// <summary>
        /// Indicates the last error.
        /// If an error occurs during the serialization this string describes the error.
        /// </summary>
        public string LastError
        {
            get
            {
                return myLastError;
            }
        }
        
        /// <summary>
        /// Returns a list of restored files.
        /// </summary>
        public IList<string> GetRecoverFiles()
        {
            // Returns the field itself rather than a copy, so its contents are cleared and
            // refilled by the next Deserialize.
            return myRecoverFiles;
        }
        
        /// <summary>
        /// Returns the settings folders of other versions.
        /// </summary>
        /// <returns>Dictionary with folder names as keys and folder paths as values</returns>
        public Dictionary<string, string> GetVersionSettingsMap()
        {
            // Returns the current map object; Deserialize may replace it with a new one, so a
            // reference kept by a caller can go stale.
            return myVersionSettingsMap;
        }
        
        /// <summary>  
        /// Create element.
        /// </summary>
        /// <param name="theParent">Parent of node</param>
        /// <param name="theName">Node name</param>
        /// <param name="theInnerText">Content.</param>
        /// <returns>XmlElemnt</returns>
        protected XmlElement CreateElement(XmlElement theParent, string theName, string theInnerText)
        {
            // Null inner text leaves the element empty, and a null parent leaves it detached so
            // the caller can attach it later.
            XmlElement aRetVal = myDoc.CreateElement(theName);
            if (theInnerText != null)
            {
                aRetVal.InnerText = theInnerText;
            }

            if (theParent != null)
            {
                theParent.AppendChild(aRetVal);
            }

            return aRetVal;
        }
        
        /// <summary>  
        /// Create element.
        /// </summary>
        /// <param name="theParent">Parent of node</param>
        /// <param name="theName">Node name</param>
        /// <returns>XmlElemnt</returns>
        protected XmlElement CreateElement(XmlElement theParent, string theName)
        {
            return CreateElement(theParent, theName, null);
        }

        /// <summary>  
        /// Create attribute.
        /// </summary>
        /// <param name="theElement">Element that gets the attribute</param>
        /// <param name="theName">Attribute name</param>
        /// <param name="theValue">Value.</param>
        /// <returns>XmlAttribute</returns>
        protected XmlAttribute CreateAttribute(XmlElement theElement, string theName, string theValue)
        {
            // Works on myDoc like CreateElement; with a null element the attribute is returned
            // unattached.
            XmlAttribute aRetVal = myDoc.CreateAttribute(theName);
            aRetVal.Value = theValue;

            if (theElement != null)
            {
                theElement.Attributes.Append(aRetVal);
            }

            return aRetVal;
        }
        
        /// <summary>
        /// Creates a XmlElement of the data of the model.
        /// </summary>
        /// <param name="theModel"></param>
        /// <returns></returns>
        protected XmlElement SettingsToXml(IPreferencesModelBase theModel, string theSettingsName)
        {
            XmlElement aSettingElement;
            SettingsSerializerOptions anOptions;
            // Builds a detached Setting element with Name and Options attributes, a Users list and
            // a Sections list. Serialize adds Version afterwards and decides where the element
            // ends up.
            aSettingElement = CreateElement(null, "Setting");
            CreateAttribute(aSettingElement, "Name", theSettingsName);
            theModel.GetSettingsOptions(theSettingsName, out anOptions);
            CreateAttribute(aSettingElement, "Options", anOptions.ToString());
            var aUsers = CreateElement(aSettingElement, "Users");
            List<string> aList = null;
            // If the model hands back a null list here or below, the foreach throws and Serialize
            // reports xml_serialization_failed.
            theModel.GetSettingsUsers(theSettingsName, out aList);
            foreach (string aUserName in aList)
            {
                CreateElement(aUsers, "User", aUserName);
            }

            var aSectionsElement = CreateElement(aSettingElement, "Sections");
            List<string> aSectionNames = null;
            theModel.GetSectionNames(theSettingsName, out aSectionNames);
            foreach (string aSectionName in aSectionNames)
            {
                var aSectionElement = CreateElement(aSectionsElement, "Section");
                CreateAttribute(aSectionElement, "Name", aSectionName);
                var aKeyValuesElement = CreateElement(aSectionElement, "KeyValues");

                List<KeyValuePair<string, object>> aKeyValuePairs = null;
                theModel.GetKeyValuePairs(theSettingsName, aSectionName, out aKeyValuePairs);

                foreach (KeyValuePair<string, object> aKeyValue in aKeyValuePairs)
                {
                    var aKey = aKeyValue.Key;
                    var aValue = aKeyValue.Value;
                    // Pairs with a null key or value are dropped, so after the next load they are
                    // absent rather than stored as null.
                    if (aKey == null || aValue == null)
                        continue;
                    string aWertString = null;
                    // The exact runtime type picks the text format, and aType.ToString() goes into
                    // the Type attribute. ReadSettingsNode compares that attribute with literal
                    // names such as System.Int32, so a subclass of any listed type falls through
                    // to the binary branch.
                    var aType = aValue.GetType();
                    if (aType == typeof(DataTable))
                    {
                        // A DataTable goes through XmlSerializer, so the Value attribute holds a
                        // whole XML text, which the document escapes.
                        XmlSerializer aSerializer = new XmlSerializer(typeof(DataTable));
                        StringWriter aStringWriter = new StringWriter();
                        aSerializer.Serialize(aStringWriter, aKeyValue.Value);
                        aWertString = aStringWriter.ToString();
                        aStringWriter.Close();
                    }
                    else if (aType == typeof(Color))
                    {
                        // Written as an HTML colour string and read back with
                        // ColorTranslator.FromHtml.
                        aWertString = ColorTranslator.ToHtml((Color)aValue);
                    }
                    else if (aType == typeof(string) || aType == typeof(bool) || aType == typeof(int))
                    {
                        // ToString turns a bool into True or False, which Convert.ToBoolean reads
                        // back.
                        aWertString = aValue.ToString();
                    }
                    else if (aType == typeof(double))
                    {
                        // Written with en-US, so 0.25 becomes "0.25"; ReadSettingsNode parses it
                        // with the same culture.
                        aWertString = Convert.ToString(aValue, myUsCulture);
                    }
                    else if (aType == typeof(float))
                    {
                        aWertString = Convert.ToString(aValue, myUsCulture);
                    }
                    else if (aType == typeof(List<string>))
                    {
                        // Joins items with commas and no escaping: ["a","b"] becomes "a,b". An
                        // empty list becomes "", which ReadSettingsNode splits back into one empty
                        // item.
                        StringBuilder aSb = new StringBuilder();
                        var aList2 = (List<string>)aValue;
                        for (int i = 0; i < aList2.Count; i++)
                        {
                            aSb.Append(aList2[i]);
                            if (i < aList2.Count - 1)
                                aSb.Append(",");
                        }
                        aWertString = aSb.ToString();
                    }
                    else
                    {
                        // Any other type is binary-serialized and stored as Base64. Reading it
                        // back goes through SettingsValueBinder, so a value whose type that binder
                        // rejects can be written here but fails when it is loaded.
                        BinaryFormatter aFormatter = new BinaryFormatter();
                        MemoryStream aStream = new MemoryStream();
                        aFormatter.Serialize(aStream, aValue);
                        aWertString = Convert.ToBase64String(aStream.ToArray());
                        aStream.Close();
                    }
                    var aKeyValueElement = CreateElement(aKeyValuesElement, "KeyValue");
                    CreateAttribute(aKeyValueElement, "Key", aKey);
                    CreateAttribute(aKeyValueElement, "Value", aWertString);
                    CreateAttribute(aKeyValueElement, "Type", aType.ToString());
                }

            }
            return aSettingElement;
        }
        
        /// <summary>
        /// Serialize all setting objects of the model in the global and user configuration.
        /// </summary>
        /// <param name="theModel">IPreferencesModelBase object</param>
        /// <returns>SettingsResult</returns>
        public SettingsResult Serialize(IPreferencesModelBase theModel, SettingsConfiguration theSettingsConfiguration)
        {
            // Holds the static lock for the whole write, so no other Serialize or Deserialize in
            // the process touches the files meanwhile.
            lock (myLockObj)
            {
                try
                {
                    myLastError = "";

                    // DOM (Document Object Model) for Xml file preparation
                    myDoc = new XmlDocument();
                    // The xml data node
                    var aSettingsNode = myDoc.CreateElement("Settings");
                    myDoc.AppendChild(aSettingsNode);

                    // Serialize all settings
                    List<string> aList = null;
                    // Each named set gets its element from SettingsToXml and then a Version
                    // attribute; the options are fetched again to decide where the element is
                    // stored.
                    theModel.GetSettingsNames(out aList);
                    foreach (var aSettings in aList)
                    {
                        var aSetting = SettingsToXml(theModel, aSettings);
                        string aVersion;
                        theModel.GetSettingsVersion(aSettings, out aVersion);
                        CreateAttribute(aSetting, "Version", aVersion);
                        SettingsSerializerOptions anOptions;
                        theModel.GetSettingsOptions(aSettings, out anOptions);

                        // Settings without an own file stay in the global settings document
                        if (anOptions == SettingsSerializerOptions.SingleEnttity)
                        {
                            aSettingsNode.AppendChild(aSetting);
                            // The menu is added right after the Application set, and only when
                            // that set is stored inline. A node from another document must be
                            // imported into myDoc before it can be appended, and the deep import
                            // copies its whole subtree.
                            if (aSettings == "Application" && theModel.MenuNode != null)
                            {
                                var aMenuNode = myDoc.ImportNode(theModel.MenuNode, true);
                                aSettingsNode.AppendChild(aMenuNode);
                            }
                            continue;
                        }

                        // Every other set gets its own document with the same Settings root, so
                        // the file has the shape Deserialize and isCopyDefaultSettingsFile read: a
                        // root with one Setting child.
                        XmlDocument aTmpDoc = new XmlDocument();
                        var aTmpSettingsNode = aTmpDoc.CreateElement("Settings");
                        aTmpDoc.AppendChild(aTmpSettingsNode);
                        var aResultNode = aTmpDoc.ImportNode(aSetting, true);
                        aTmpSettingsNode.AppendChild(aResultNode);

                        // Construct a string, that identifies a user or machine setting file.
                        string aUserConfigFile = string.Empty;
                        // Sets named Global or Machine go to the global config folder, ReadOnly
                        // goes to no file at all, and every other name goes to the user folder; a
                        // missing folder is created.
                        if (isGlobalSetting(aSettings))
                        {
                            aUserConfigFile = Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), aSettings + @".config");
                            if (!Directory.Exists(SettingsConfiguration.GetGlobalConfigPath()))
                                Directory.CreateDirectory(SettingsConfiguration.GetGlobalConfigPath());
                        }
                        else if (aSettings != "ReadOnly")
                        {
                            aUserConfigFile = Path.Combine(SettingsConfiguration.GetUserConfigPath(), aSettings + @".config");
                            if (!Directory.Exists(SettingsConfiguration.GetUserConfigPath()))
                                Directory.CreateDirectory(SettingsConfiguration.GetUserConfigPath());
                        }

                        // The previous file is copied to .lastbackup before it is overwritten;
                        // checkIfCopyDefaultAndMerge restores from that copy when the file later
                        // fails to load.
                        if (!aUserConfigFile.Equals(string.Empty))
                        {
                            if (File.Exists(aUserConfigFile))
                                File.Copy(aUserConfigFile, aUserConfigFile + myLastBackupFilePostfix, true);
                            aTmpDoc.Save(aUserConfigFile);
                        }

                        // The global settings document only keeps a reference to the setting
                        var aReference = CreateElement(aSettingsNode, "Setting");
                        // Only Name and Options are written, which is all Deserialize reads from a
                        // reference before it opens the set's own file. A ReadOnly set also gets a
                        // reference, although no file was written for it.
                        CreateAttribute(aReference, "Name", aSettings);
                        CreateAttribute(aReference, "Options", anOptions.ToString());
                    }

                    // The global file is saved last, after all per-set files. Its .lastbackup is
                    // copied from the file just written, whereas a per-set backup holds the
                    // version from before the save.
                    string aGlobalConfigFile = Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName);
                    myDoc.Save(aGlobalConfigFile);
                    File.Copy(aGlobalConfigFile, aGlobalConfigFile + myLastBackupFilePostfix, true);
                }
                catch (Exception ex)
                {
                    // Any exception ends the whole call. Per-set files saved before it stay on
                    // disk, while the global file may not have been saved.
                    myLastError = myLastError + ex.ToString() + "\r\n";
                    return SettingsResult.xml_serialization_failed;
                }
            }
            return SettingsResult.ok;
        }

        /// <summary>
        /// Reads one Setting element into the model: first CreateSettings with the name, version,
        /// options and users, then one typed setter per KeyValue. Within Deserialize, a missing
        /// Name, Version or Options attribute, or a value that does not parse, throws and becomes
        /// xml_deserialization_failed.
        /// </summary>
        protected void ReadSettingsNode(IPreferencesModelBase theModel, XmlNode theNode)
        {
            string aSettingsName;
            aSettingsName = theNode.Attributes["Name"].Value;
            string aVersion;
            aVersion = theNode.Attributes["Version"].Value;
            SettingsSerializerOptions anOptions;
            anOptions = (SettingsSerializerOptions)Enum.Parse(typeof(SettingsSerializerOptions), theNode.Attributes["Options"].Value);
            XmlNodeList aUsersNodes = theNode.SelectNodes("Users/User");
            List<string> aList = new List<string>();
            foreach (XmlNode aUserNode in aUsersNodes)
            {
                aList.Add(aUserNode.InnerText);
            }

            theModel.CreateSettings(aSettingsName, aVersion, anOptions, aList);

            XmlNodeList aSectionNodes = theNode.SelectNodes("Sections/Section");
            foreach (XmlNode aSectionNode in aSectionNodes)
            {
                string aSectionName;
                aSectionName = aSectionNode.Attributes["Name"].Value;
                XmlNodeList aKeyValueNodes = aSectionNode.SelectNodes("KeyValues/KeyValue");
                foreach (XmlNode aKeyValueNode in aKeyValueNodes)
                {
                    string aKeyString = aKeyValueNode.Attributes["Key"].Value;
                    string aValueString = aKeyValueNode.Attributes["Value"].Value;
                    string aTypeString = aKeyValueNode.Attributes["Type"].Value;

                    // Type names are compared as SettingsToXml wrote them with Type.ToString(). An
                    // unknown name, including any type the writer stored as Base64, takes the
                    // final binary branch.
                    if (aTypeString == "System.String")
                    {
                        theModel.SetString(aSettingsName, aSectionName, aKeyString, aValueString);
                    }
                    else if ((aTypeString == "System.Collections.Generic.List`1[System.String]"))
                    {
                        List<string> aList2 = new List<string>();
                        // Split on commas: "a,b" gives two items and "" gives one empty item.
                        string[] aValues = aValueString.Split(new char[] { ',' });
                        int i;
                        for (i = 0; i < aValues.Length; i++)
                        {
                            string aValue = aValues[i];
                            aList2.Add(aValue);
                        }

                        theModel.SetStringList(aSettingsName, aSectionName, aKeyString, aList2);
                    }
                    else if (aTypeString == "System.Boolean")
                    {
                        bool aWert;
                        aWert = Convert.ToBoolean(aValueString);
                        theModel.SetBool(aSettingsName, aSectionName, aKeyString, aWert);
                    }
                    else if (aTypeString == "System.Int32")
                    {
                        int aWert;
                        aWert = Convert.ToInt32(aValueString);
                        theModel.SetInt(aSettingsName, aSectionName, aKeyString, aWert);
                    }
                    else if (aTypeString == "System.Double")
                    {
                        double aWert;
                        // NumberStyles.Any with en-US accepts the "0.25" form written by
                        // SettingsToXml; the comma counts as a group separator, so "1,5" would
                        // parse as 15.
                        aWert = double.Parse(aValueString, NumberStyles.Any, myUsCulture);
                        theModel.SetDouble(aSettingsName, aSectionName, aKeyString, aWert);
                    }
                    else if (aTypeString == "System.Single")
                    {
                        float aWert;
                        aWert = float.Parse(aValueString, NumberStyles.Any, myUsCulture);
                        theModel.SetFloat(aSettingsName, aSectionName, aKeyString, aWert);
                    }
                    else if (aTypeString == "System.Drawing.Color")
                    {
                        Color aWert;
                        aWert = ColorTranslator.FromHtml(aValueString);
                        theModel.SetColor(aSettingsName, aSectionName, aKeyString, aWert);
                    }
                    else if ((aTypeString == "System.Data.DataTable"))
                    {
                        XmlSerializer aSerializer = new XmlSerializer(typeof(DataTable));
                        StringReader aStringReader = new StringReader(aValueString);
                        DataTable aTable = (DataTable)aSerializer.Deserialize(aStringReader);
                        aStringReader.Close();
                        theModel.SetDataTable(aSettingsName, aSectionName, aKeyString, aTable);
                    }
                    else
                    {
                        byte[] aBytAry = Convert.FromBase64String(aValueString);
                        MemoryStream aSourceStream = new MemoryStream(aBytAry);
                        // The binder limits which types the formatter may create from this text.
                        // BindToType throws for any other type, and Deserialize reports the
                        // failure.
                        BinaryFormatter aFormatter = new BinaryFormatter { Binder = new SettingsValueBinder() };
                        object aWert;
                        aWert = aFormatter.Deserialize(aSourceStream);
                        aSourceStream.Close();
                        theModel.SetObject(aSettingsName, aSectionName, aKeyString, aWert);
                    }
                }
            }
        }
        
        /// <summary>
        /// Checks if the settings are stored in the global configuration.
        /// </summary>
        /// <param name="theSettingsName"></param>
        /// <returns></returns>
        private bool isGlobalSetting(string theSettingsName)
        {
            // Compares with the enum names, so the sets named Global and Machine are the ones
            // stored under the global config path.
            return theSettingsName == ParameterScope.Global.ToString() ||
                   theSettingsName == ParameterScope.Machine.ToString();
        }

        /// <summary>
        /// Returns the map (String -> String) of settings for different versions.
        /// </summary>
        /// <param name="theSettingsFileName">Name of setting file</param>
        /// <returns>Dictionary with folder names as keys and appropriate paths as values</returns>
        private Dictionary<string, string> getMapOfSettingsForOtherVersion(string theSettingsFileName)
        {
            // Scans the folders two levels above the user config path. A folder counts when its
            // name starts with the product name (or specialSetting maps it to the product name),
            // it is not the folder holding the global config path, the text after the product name
            // parses as a number, and it holds a file named User followed by theSettingsFileName.
            string aPath = Path.GetDirectoryName(Path.GetDirectoryName(SettingsConfiguration.GetUserConfigPath()));
            // Name of the parent folder of the global config path, used to leave the current
            // folder out of the map.
            string aCurrentConfigDirName = Path.GetFileName(Path.GetDirectoryName(SettingsConfiguration.GetGlobalConfigPath()));
            var aMap = new Dictionary<String, String>();
            var aFolderNames = Directory.GetDirectories(aPath);

            foreach (var aFolderName in aFolderNames)
            {
                string aFileName = Path.GetFileName(aFolderName);
                if (!aMap.ContainsKey(aFileName) &&
                    (aFileName.StartsWith(Application.ProductName) || isAdditionalVersion(Application.ProductName, aFileName)))
                {
                    if (!aFileName.Equals(aCurrentConfigDirName))
                    {
                        // With product name Tool, folder Tool2.5 gives "2.5", which parses and is
                        // kept if the file exists. Folder Tool-beta gives "-beta", which does not
                        // parse.
                        string aVersion = aFileName.Substring(Application.ProductName.Length, aFileName.Length - Application.ProductName.Length);
                        double aDoubleValue = 0;
                        if (double.TryParse(aVersion, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out aDoubleValue)
                            && File.Exists(Path.Combine(aFolderName, @"User" + theSettingsFileName)))  //file exists
                            aMap[aFileName] = aFolderName;
                    }
                }
            }

            return aMap;
        }

        /// <summary>
        /// True only when theSetting is a key of specialSetting whose value equals theApplication;
        /// here the key is a folder name and the value is a product name.
        /// </summary>
        private bool isAdditionalVersion(string theApplication, string theSetting)
        {
            string aValue;
            if (specialSetting.TryGetValue(theSetting, out aValue))
            {
                if (aValue.Equals(theApplication))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns, whether the default settings file should be copied over - or not.
        /// </summary>
        /// <param name="theDefaultSettingsPath">Path to default settings file</param>
        /// <param name="theCurrentSettingsPath">Path to current configuration</param>
        /// <param name="isMergePossible">true if default setting can be merged with the current one</param>
        /// <returns>bool value, which describes, whether the default setting file has to be copied over the current.</returns>
        private bool isCopyDefaultSettingsFile(string theDefaultSettingsPath, string theCurrentSettingsPath, bool isMergePossible)
        {
            // With no current file there is nothing to compare, so the default is always wanted.
            if (!File.Exists(theCurrentSettingsPath))
                return true;

            XmlDocument aTmpDoc = new XmlDocument();
            // XmlResolver is null, so external resources referenced by the file are not fetched
            // while loading; the other loads in this class do the same.
            aTmpDoc.XmlResolver = null;
            aTmpDoc.Load(theDefaultSettingsPath);
            var aSettingNode = aTmpDoc.DocumentElement.SelectSingleNode("Setting");
            // A Setting element without Version leaves 0.0. A version with no dot makes Substring
            // throw, and any exception here, from either file, sends checkIfCopyDefaultAndMerge
            // into its recovery path.
            var aVersionNode = aSettingNode.Attributes.GetNamedItem("Version");
            int aMajorDefVersion = 0;
            int aMinorDefVersion = 0;
            if (aVersionNode != null)
            {
                string aDefVersion = aVersionNode.Value;
                // "2.3" gives major 2 and minor 3. A part that is not a whole number, such as the
                // minor part "3.1" of "2.3.1", makes the method return true, so the default is
                // taken.
                if (!int.TryParse(aDefVersion.Substring(0, aDefVersion.IndexOf('.')), out aMajorDefVersion))
                    return true;
                if (!int.TryParse(aDefVersion.Substring(aDefVersion.IndexOf('.') + 1), out aMinorDefVersion))
                    return true;
            }

            aTmpDoc.RemoveAll();
            aTmpDoc.Load(theCurrentSettingsPath);
            aSettingNode = aTmpDoc.DocumentElement.SelectSingleNode("Setting");
            aVersionNode = aSettingNode.Attributes.GetNamedItem("Version");
            int aMajorCurVersion = 0;
            int aMinorCurVersion = 0;
            if (aVersionNode != null)
            {
                string aCurVersion = aVersionNode.Value;
                if (!int.TryParse(aCurVersion.Substring(0, aCurVersion.IndexOf('.')), out aMajorCurVersion))
                    return true;
                if (!int.TryParse(aCurVersion.Substring(aCurVersion.IndexOf('.') + 1), out aMinorCurVersion))
                    return true;
            }

            // The current settings were written by a newer version of the tool
            if (aMajorDefVersion < aMajorCurVersion ||
                (aMajorDefVersion == aMajorCurVersion && aMinorDefVersion < aMinorCurVersion))
            {
                // This only warns; the decision below still runs.
                CProMessageBox.ShowDialog(@"Newer settings found", @"The settings were saved by a newer version of this tool.", @"OK", MessageBoxIcon.Exclamation);
            }

            // With merging allowed, a higher default major returns true and a lower one false, and
            // within the same major any minor difference returns true: 2.1 against 2.3 and 2.3
            // against 2.1 both return true. Without merging, only a strictly newer default returns
            // true, so 2.1 against 2.3 returns false.
            if (isMergePossible)
            {
                if (aMajorDefVersion > aMajorCurVersion)
                    return true;
                if (aMajorDefVersion != aMajorCurVersion)
                    return false;
                return aMinorDefVersion != aMinorCurVersion;
            }

            if (aMajorDefVersion > aMajorCurVersion)
                return true;
            if (aMajorDefVersion != aMajorCurVersion)
                return false;
            return aMinorDefVersion > aMinorCurVersion;
        }
        

        /// <summary>
        /// Set Application Type (can be user, cleaner or management)
        /// </summary>
        /// <param name="theType">Application type</param>
        public void SetApplicationType(ApplicationType theType)
        {
            myApplicationType = theType;
        }

        /// <summary>
        /// Loads the global and user settings into the model and fills missing configurations with the default values.
        /// </summary>
        /// <param name="theModel">IPreferencesModelBase object</param>
        public SettingsResult Deserialize(IPreferencesModelBase theModel, SettingsConfiguration theSettingsConfiguration)
        {
            lock (myLockObj)
            {
                try
                {
                    myLastError = "";
                    // Cleared so the return value reflects only files lost in this call.
                    myRecoverFiles.Clear();
                    var aDoc = new XmlDocument();
                    aDoc.XmlResolver = null;
                    // A missing or unreadable global file throws here, and the call returns
                    // xml_deserialization_failed before any set is loaded.
                    aDoc.Load(Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName));

                    var aNodeList = aDoc.DocumentElement.SelectNodes("Setting");
                    // At first, lets load the menu from the global profile..
                    theModel.MenuNode = aDoc.DocumentElement.SelectSingleNode(MENU_ROOT_ELEMENT_NAME);
                    // ParameterScope.UserOnly concatenates as its name, giving UserOnly.config.
                    // getMapOfSettingsForOtherVersion looks for that name with a User prefix in
                    // the other folders.
                    string aVersionStr = ParameterScope.UserOnly + @".config";
                    if (!File.Exists(Path.Combine(SettingsConfiguration.GetUserConfigPath(), aVersionStr)))
                    {
                        myVersionSettingsMap = getMapOfSettingsForOtherVersion(aVersionStr);
                    }
                    // after that, lets load all settings..
                    foreach (XmlNode aNode in aNodeList)
                    {
                        // Every Setting child of the root is read: inline sets directly, and
                        // references by opening the file named after the set.
                        var anOptions = (SettingsSerializerOptions)Enum.Parse(typeof(SettingsSerializerOptions), aNode.Attributes["Options"].Value);
                        if (anOptions == SettingsSerializerOptions.SingleEnttity)
                        {
                            ReadSettingsNode(theModel, aNode);
                            continue;
                        }

                        string aSettingName = null;
                        string aSettingFilename = null;
                        string aCurrentSettingsPath = null;

                        aSettingName = aNode.Attributes["Name"].Value;
                        string aConfigDir = SettingsConfiguration.GetUserConfigPath();
                        aSettingFilename = aSettingName + @".config";
                        // Global and Machine sets live in the global folder and all others in the
                        // user folder. The default file is Default plus the same file name in the
                        // default config folder, for example DefaultGlobal.config.
                        if (isGlobalSetting(aSettingName))
                        {
                            aConfigDir = SettingsConfiguration.GetGlobalConfigPath();
                        }
                        string aDefaultSettingsPath = System.IO.Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), @"Default" + aSettingFilename);
                        aCurrentSettingsPath = System.IO.Path.Combine(aConfigDir, aSettingFilename);
                        // Must run before the load below, since it may restore, replace, create or
                        // merge the file; if it leaves no file, the load throws and the whole call
                        // fails.
                        checkIfCopyDefaultAndMerge(aSettingName, aConfigDir, aDefaultSettingsPath, aCurrentSettingsPath);
                        XmlDocument aCurDoc = new XmlDocument();
                        aCurDoc.XmlResolver = null;
                        aCurDoc.Load(aCurrentSettingsPath);
                        XmlNode aCurSettingNode = aCurDoc.DocumentElement.SelectSingleNode("Setting");
                        ReadSettingsNode(theModel, aCurSettingNode);
                        if (theModel.MenuNode == null)
                        {
                            theModel.MenuNode = aCurDoc.DocumentElement.SelectSingleNode(MENU_ROOT_ELEMENT_NAME);
                        }
                    }

                    // The two arrays pair by index: the global model file goes with
                    // CmpTypeFullName and the user model file with ModelTypeFullName, and the loop
                    // bound 2 matches their length.
                    string[] aCheckFileName = { @"PreferencesGlobalModel.config", @"PreferencesUserModel.Config" };
                    string[] aModelTypeNamePartOfXpath = { @"CmpTypeFullName", @"ModelTypeFullName" };
                    // Only the Cleaner application type may replace an existing model file, and
                    // only when overwriteTargetFile finds the default newer. Other types copy a
                    // default only when no file exists yet.
                    bool doBackup = myApplicationType == ApplicationType.Cleaner;
                    for (int i = 0; i < 2; i++)
                    {
                        string aFilePath = Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), @"Default" + aCheckFileName[i]);
                        string aCheckCopyPath = Path.Combine(SettingsConfiguration.GetGlobalProfilePath(), aCheckFileName[i]);
                        // Nothing is copied when the default file itself is missing.
                        if (File.Exists(aFilePath))
                        {
                            bool doCopy = true;
                            if (File.Exists(aCheckCopyPath))
                            {
                                doCopy = false;//exists so do not copy
                                if (doBackup)
                                {
                                    doCopy = overwriteTargetFile(aFilePath, aCheckCopyPath, aModelTypeNamePartOfXpath[i]);
                                }
                            }

                            if (doCopy)
                                File.Copy(aFilePath, aCheckCopyPath, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    myLastError = myLastError + ex.ToString() + "\r\n";
                    return SettingsResult.xml_deserialization_failed;
                }
            }

            // Reached only after success; a recovered file still gives
            // xml_deserialization_from_bak rather than ok.
            if (myRecoverFiles.Count > 0)
                return SettingsResult.xml_deserialization_from_bak;
            return SettingsResult.ok;
        }
        
        /// <summary>
        /// Reads the Version attribute of the root element, drops the dots and parses the rest as
        /// one integer: "1.2.3" becomes 123. A missing attribute gives "", so the parse fails and
        /// false is returned; a file that does not load throws into Deserialize's catch.
        /// </summary>
        private bool getVersion(string theFileName, string theVersionNodeName, out int theVersion)
        {
            var aDoc = new XmlDocument();
            aDoc.XmlResolver = null;
            aDoc.Load(theFileName);
            var aVersionStr = aDoc.DocumentElement.GetAttribute("Version");
            string[] aArr = aVersionStr.Split('.');
            return Int32.TryParse(string.Concat(aArr), out theVersion);
        }
        
        /// <summary>
        /// Decides whether a default may replace an existing model file. The source replaces the
        /// target only when both versions parse and the source number is higher, as 124 over 123.
        /// </summary>
        private bool overwriteTargetFile(string theSourceFileName, string theTargetFileName, string theVersionNodeName)
        {
            int aSourceVersion = 0;
            int aTargetVersion = 0;
            var aRetVal = true;

            aRetVal = getVersion(theTargetFileName, theVersionNodeName, out aTargetVersion);
            if (!aRetVal)
            { // the current file is the probable faulty one, so let get the default one
                return true;
            }

            aRetVal = getVersion(theSourceFileName, theVersionNodeName, out aSourceVersion);
            if (!aRetVal)
            { // probable not a valid xml file...
                return false;
            }

            return aSourceVersion > aTargetVersion;
        }
        
        /// <summary>
        /// This method decides if the default (global) settings file should be copied over, or if it should just be merged.
        /// </summary>
        /// <param name="aSettingName"></param>
        /// <param name="aTargetDir"></param>
        /// <param name="aDefaultSettingsPath"></param>
        /// <param name="aCurrentSettingsPath"></param>
        private void checkIfCopyDefaultAndMerge(string aSettingName, string aTargetDir, string aDefaultSettingsPath,
            string aCurrentSettingsPath)
        {
            // Only the UserOnly, Global and Machine sets are merged with their defaults; every
            // other set is replaced by its default whenever isCopyDefaultSettingsFile says so.
            bool isMergePossible = aSettingName == Enum.GetName(typeof(ParameterScope), ParameterScope.UserOnly) ||
                                   aSettingName == Enum.GetName(typeof(ParameterScope), ParameterScope.Global) ||
                                   aSettingName == Enum.GetName(typeof(ParameterScope), ParameterScope.Machine);
            bool doCopy = true;

            try
            {
                doCopy = isCopyDefaultSettingsFile(aDefaultSettingsPath, aCurrentSettingsPath, isMergePossible);
            }
            catch
            {
                // Recovery after any failure: the current file is kept as .failedtoload and
                // deleted, its .lastbackup is copied in, and the decision is made again. A
                // successful restore is not added to myRecoverFiles.
                try
                {
                    // File seems to be corrupt..
                    if (File.Exists(aCurrentSettingsPath))
                    {
                        string failedFile = aCurrentSettingsPath + myFailedToLoadFilePostfix;
                        File.Copy(aCurrentSettingsPath, failedFile, true);
                        File.Delete(aCurrentSettingsPath);
                    }

                    // A missing .lastbackup makes this copy throw into the inner catch.
                    File.Copy(aCurrentSettingsPath + myLastBackupFilePostfix, aCurrentSettingsPath, true);
                    doCopy = isCopyDefaultSettingsFile(aDefaultSettingsPath, aCurrentSettingsPath, isMergePossible);
                }
                catch
                {
                    // The backup can't be restored, so the default settings are loaded
                    myRecoverFiles.Add(aCurrentSettingsPath);
                    if (File.Exists(aCurrentSettingsPath))
                        File.Delete(aCurrentSettingsPath);
                    doCopy = true;
                }
            }

            if (!doCopy)
                return;

            // No current file means a fresh copy of the default. Otherwise the current file is
            // first saved as .bak in the target folder, replacing any older .bak.
            bool isDefFileUpdate = !File.Exists(aCurrentSettingsPath);
            if (!isDefFileUpdate)
            {
                FileInfo aFI = new FileInfo(aCurrentSettingsPath);
                string backupPath = Path.Combine(aTargetDir, aFI.Name + @".bak");
                if (File.Exists(backupPath))
                    File.Delete(backupPath);
                File.Copy(aCurrentSettingsPath, backupPath, true);
            }

            // The default overwrites the file when there was none or when the set is not
            // mergeable. For a mergeable set with an existing file, the file is left in place and
            // handed to the merger below.
            if (isDefFileUpdate || !isMergePossible)
            {
                copyDefaultFile(aDefaultSettingsPath, aCurrentSettingsPath);
            }

            if (!isMergePossible)
                return;

            SettingsMerger aMerger = getNewSettingsMerger();
            // The target folder is passed in both folder positions, together with the set name and
            // whether the default was just copied in.
            aMerger.StartMerge(aTargetDir, aSettingName, aTargetDir, isDefFileUpdate);
        }
        
        /// <summary>
        /// Creates the merger that merges default settings into the current ones.
        /// </summary>
        /// <returns></returns>
        protected virtual SettingsMerger getNewSettingsMerger()
        {
            return new SettingsMerger();
        }
        
        /// <summary>
        /// Copies the default settings file to the target path.
        /// </summary>
        /// <param name="theSourcePath"></param>
        /// <param name="theTargetPath"></param>
        private void copyDefaultFile(string theSourcePath, string theTargetPath)
        {
            // Without a default file only a console message is written and no file is created, so
            // Deserialize's load of that path then fails.
            if (!File.Exists(theSourcePath))
            {
                Console.WriteLine(@"No default config found. Should have been " + Path.Combine(theTargetPath, theSourcePath));
                return;
            }

            FileInfo anFI = new FileInfo(theTargetPath);
            // The target folder is created first, because File.Copy does not create folders.
            if (!Directory.Exists(anFI.DirectoryName))
                Directory.CreateDirectory(anFI.DirectoryName);
            File.Copy(theSourcePath, theTargetPath, true);
            File.SetAttributes(theTargetPath, File.GetAttributes(theTargetPath) & ~FileAttributes.ReadOnly);  // On CF it seems that files are copied read-only ..
        }

        /// <summary>
        /// A value of an unlisted type is read back only as a type of this program or a plain value,
        /// so an edited settings file cannot have other types built.
        /// </summary>
        private sealed class SettingsValueBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The type is looked up by name, first in this assembly and then through
                // Type.GetType; only typeName takes part in the lookup.
                Type aType = typeof(XmlSettingsSerializer).Assembly.GetType(typeName) ?? Type.GetType(typeName);
                // Allowed are types from this assembly, primitive types, enums, string, decimal
                // and DateTime. Any other type, or a name that resolves to no type, throws.
                bool isAllowed = aType != null && (aType.Assembly == typeof(XmlSettingsSerializer).Assembly
                    || aType.IsPrimitive || aType.IsEnum || aType == typeof(string) || aType == typeof(decimal) || aType == typeof(DateTime));
                if (!isAllowed)
                    throw new SerializationException("Unexpected settings value type: " + typeName);
                return aType;
            }
        }
    }
}
