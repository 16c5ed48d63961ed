using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Drawing;
using System.Data;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// A interface for preferences model
    /// </summary>
    [ComVisible(false)]
    public interface IPreferencesModelBase
    {
        /// <summary>
        /// Releases the preferences model.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Removes the parameter from configuration.
        /// </summary>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        void RemoveParameter(string theGroupName, string theParameterName);

        /// <summary>
        /// Gets the integer value of the parameter in configuration.
        /// </summary>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        /// <returns>The integer value.</returns>
        int GetIntegerValue(string theGroupName, string theParameterName);

        /// <summary>
        /// Gets the double value of the parameter in configuration.
        /// </summary>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        /// <returns>The double value.</returns>
        double GetDoubleValue(string theGroupName, string theParameterName);

        /// <summary>
        /// Gets the string value of the parameter in configuration.
        /// </summary>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        /// <returns>The string value.</returns>
        string GetStringValue(string theGroupName, string theParameterName);

        /// <summary>
        /// Gets the color value of the parameter in configuration.
        /// </summary>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        /// <returns>The color value.</returns>
        Color GetColorValue(string theGroupName, string theParameterName);

        /// <summary>
        /// Determines whether [is value found] [for in configuration].
        /// </summary>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        /// <returns>True if found, otherwise false</returns>
        bool IsValueFound(string theGroupName, string theParameterName);

        /// <summary>
        /// Sets the value for parameter in configuration.
        /// </summary>
        /// <param name="value">The integer value.</param>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        void SetValue(int value, string theGroupName, string theParameterName);

        /// <summary>
        /// Sets the value for parameter in configuration.
        /// </summary>
        /// <param name="value">The double value.</param>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        void SetValue(double value, string theGroupName, string theParameterName);

        /// <summary>
        /// Sets the value for parameter in configuration.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        void SetValue(string value, string theGroupName, string theParameterName);

        /// <summary>
        /// Sets the value for parameter in configuration.
        /// </summary>
        /// <param name="value">The color value.</param>
        /// <param name="theGroupName">The module name.</param>
        /// <param name="theParameterName">The parameter name.</param>
        void SetValue(Color value, string theGroupName, string theParameterName);


        /// <summary>
        /// Synchronizes the data with the current profile.
        /// </summary>
        /// <param name="theIsAsynchron">if set to <c>true</c></param>
        void SynchronizeData(bool theIsAsynchron);

        #region Xml Serialization
        /// <summary>
        /// Creates settings in galdelioSettings.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object</param>
        /// <param name="theVersion">Version of this.</param>
        /// <param name="theOptions">Options for serialization of settings.</param>
        /// <param name="theUsers">List of users this settings are used by.</param>
        /// <returns>SettingsResult</returns>
        SettingsResult CreateSettings(string theSettingsName, string theVersion, SettingsSerializerOptions theOptions, List<string> theUsers);
        /// <summary>
        /// Removes the settings from galdelioSettings.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <returns>SettingsResult</returns>
        SettingsResult RemoveSettings(string theSettingsName);
        /// <summary>
        /// Removes the section from the settings object.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSectionName">Name of the section.</param>
        /// <returns>SettingsResult</returns>
        SettingsResult RemoveSection(string theSettingsName, string theSectionName);
        /// <summary>
        /// Removes the key from the settings object.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSectionName">Name of the section.</param>
        /// <param name="theKey">The key.</param>
        SettingsResult RemoveKey(string theSettingsName, string theSectionName, string theKey);

        /// <summary>
        /// Determines whether [is settings already exist] [in galdelioSettings].
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <returns>True if settings already exists, otherwise false.</returns>
        bool SettingsExist(string theSettingsName);
        /// <summary>
        /// Determines whether the specified theSectionName exists.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSectionName">Name of the section.</param>
        /// <returns>True if section exists, otherwise false.</returns>
        bool SectionExists(string theSettingsName, string theSectionName);
        /// <summary>
        /// Determines whether the specified key exists.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSectionName">Name of the section.</param>
        /// <param name="theKey">The key.</param>
        /// <returns>True if key exists, otherwise false.</returns>
        bool KeyExists(string theSettingsName, string theSectionName, string theKey);


        /// <summary>
        /// Gets the settings BOOL for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theBool">The bool.</param>
        SettingsResult GetBool(string theSettingsName, string theSection, string theKey, out bool theBool);
        /// <summary>
        /// Gets the settings INT for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theInt">The int.</param>
        SettingsResult GetInt(string theSettingsName, string theSection, string theKey, out int theInt);
        /// <summary>
        /// Gets the settings FLOAT for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theFloat">The float.</param>
        SettingsResult GetFloat(string theSettingsName, string theSection, string theKey, out float theFloat);
        /// <summary>
        /// Gets the settings DOUBLE for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theDouble">The double.</param>
        SettingsResult GetDouble(string theSettingsName, string theSection, string theKey, out double theDouble);
        /// <summary>
        /// Gets the settings STRING for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theString">The string.</param>
        SettingsResult GetString(string theSettingsName, string theSection, string theKey, out string theString);
        /// <summary>
        /// Gets the settings STRINGLIST for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theList">The list.</param>
        SettingsResult GetStringList(string theSettingsName, string theSection, string theKey, out List<string> theList);
        /// <summary>
        /// Gets the settings COLOR for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theColor">The color.</param>
        SettingsResult GetColor(string theSettingsName, string theSection, string theKey, out Color theColor);
        /// <summary>
        /// Gets the settings DATATABLE for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theDataTable">The data table.</param>
        SettingsResult GetDataTable(string theSettingsName, string theSection, string theKey, out DataTable theDataTable);
        /// <summary>
        /// Gets the settings object for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theObject">The object.</param>
        SettingsResult GetObject(string theSettingsName, string theSection, string theKey, out object theObject);
        /// <summary>
        /// Sets the settings BOOL for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theBool">The bool.</param>
        SettingsResult SetBool(string theSettingsName, string theSection, string theKey, bool theBool);
        /// <summary>
        /// Sets the settings INT for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theInt">The int.</param>
        SettingsResult SetInt(string theSettingsName, string theSection, string theKey, int theInt);
        /// <summary>
        /// Sets the settings FLOAT for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theFloat">The float.</param>
        SettingsResult SetFloat(string theSettingsName, string theSection, string theKey, float theFloat);
        /// <summary>
        /// Sets the settings DOUBLE for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theDouble">The double.</param>
        SettingsResult SetDouble(string theSettingsName, string theSection, string theKey, double theDouble);
        /// <summary>
        /// Sets the settings STRING for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theString">The string.</param>
        SettingsResult SetString(string theSettingsName, string theSection, string theKey, string theString);
        /// <summary>
        /// Sets the settings STRINGLIST for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theList">The list.</param>
        SettingsResult SetStringList(string theSettingsName, string theSection, string theKey, List<string> theList);
        /// <summary>
        /// Sets the settings COLOR for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theColor">The color.</param>
        SettingsResult SetColor(string theSettingsName, string theSection, string theKey, Color theColor);
        /// <summary>
        /// Sets the settings DATATABLE for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theDataTable">The data table.</param>
        SettingsResult SetDataTable(string theSettingsName, string theSection, string theKey, DataTable theDataTable);
        /// <summary>
        /// Sets the settings object for the specfic item.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSection">The section name.</param>
        /// <param name="theKey">Name of the key.</param>
        /// <param name="theObject">The object.</param>
        SettingsResult SetObject(string theSettingsName, string theSection, string theKey, object theObject);



        /// <summary>
        /// Gets the count of settings in the galdelioSettings.
        /// </summary>
        /// <param name="count">The count.</param>
        SettingsResult GetSettingsCount(out int count);

        /// <summary>
        /// Gets the count of sections in the settings object.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="count">The count.</param>
        SettingsResult GetSectionCount(string theSettingsName, out int count);
        /// <summary>
        /// Gets the count of keys in the section in the the settings object.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSectionsName">Name of the sections.</param>
        /// <param name="count">The count.</param>
        SettingsResult GetKeyCount(string theSettingsName, string theSectionsName, out int count);

        /// <summary>
        /// Gets a list of all currently serialized settings in galdelioSettings.
        /// </summary>
        /// <param name="names">A reference to the list of setting names.</param>
        SettingsResult GetSettingsNames(out List<string> names);

        /// <summary>
        /// Gets the settings options used for serializing in the settings object.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theOptions">Enum containing the options.</param>
        SettingsResult GetSettingsOptions(string theSettingsName, out SettingsSerializerOptions theOptions);
        /// <summary>
        /// Gets the usernames of users who share the settings object..
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theUsers">List of user names.</param>
        SettingsResult GetSettingsUsers(string theSettingsName, out List<string> theUsers);
        /// <summary>
        /// Gets the settings version.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theVersion">The version.</param>
        SettingsResult GetSettingsVersion(string theSettingsName, out string theVersion);

        /// <summary>
        /// Gets a list of all existing settings object sections.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theNames">A reference to the list of setting object names.</param>
        SettingsResult GetSectionNames(string theSettingsName, out List<string> theNames);

        /// <summary>
        /// Gets a list of all keys inside the given settings object section.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSectionsName">Name of the sections.</param>
        /// <param name="theKeys">A reference to the list of keys.</param>
        SettingsResult GetKeys(string theSettingsName, string theSectionsName, out List<string> theKeys);

        /// <summary>
        /// Gets a list of all key-value pairs inside the given settings object section.
        /// </summary>
        /// <param name="theSettingsName">Name of the settings object.</param>
        /// <param name="theSectionsName">Name of the sections.</param>
        /// <param name="theKeyValuePairs">The key value pairs.</param>
        SettingsResult GetKeyValuePairs(string theSettingsName, string theSectionsName, out List<KeyValuePair<string, object>> theKeyValuePairs);
        #endregion
        /// <summary>
        /// Gets or sets the menu node.
        /// </summary>
        /// <value>The menu node.</value>
        System.Xml.XmlNode MenuNode { get; set; }
    }
}
