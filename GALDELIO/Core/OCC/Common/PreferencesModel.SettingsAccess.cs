namespace GALDELIO.Core.OCC.Common
{
  using System.Collections.Generic;
  using System.Data;
  using System.Drawing;
  using System.Globalization;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.UnmanagedCommon;

  /// <summary>
  /// The document's own parameters, kept in its native model by group and name. The document has
  /// no XML settings serializer: those members answer serializer_not_set.
  /// </summary>
  public unsafe partial class PreferencesModel
  {
    private Dictionary<string, string> parameters
    {
      get
      {
        NativeModel model = Occ.native_getModel(myModel);
        return model == null ? null : model.Data.Parameters;
      }
    }

    private static string key(string theGroupName, string theParameterName)
    {
      return theGroupName + "/" + theParameterName;
    }

    private string getValue(string theGroupName, string theParameterName)
    {
      string value = null;
      if (parameters != null)
      {
        parameters.TryGetValue(key(theGroupName, theParameterName), out value);
      }
      return value;
    }

    private void setValue(string theGroupName, string theParameterName, string theValue)
    {
      if (parameters != null)
      {
        parameters[key(theGroupName, theParameterName)] = theValue;
        myDocument.SetModified(true);
      }
    }

    public virtual void RemoveParameter(string theGroupName, string theParameterName)
    {
      if (parameters != null && parameters.Remove(key(theGroupName, theParameterName)))
      {
        myDocument.SetModified(true);
      }
    }

    public virtual bool IsValueFound(string theGroupName, string theParameterName)
    {
      return getValue(theGroupName, theParameterName) != null;
    }

    /// <summary>
    /// Gets an integer parameter; -1 when it is not set.
    /// </summary>
    public virtual int GetIntegerValue(string theGroupName, string theParameterName)
    {
      string value = getValue(theGroupName, theParameterName);
      return value == null ? -1 : int.Parse(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Gets a floating point parameter; 0 when it is not set.
    /// </summary>
    public virtual double GetDoubleValue(string theGroupName, string theParameterName)
    {
      string value = getValue(theGroupName, theParameterName);
      return value == null ? 0.0 : double.Parse(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Gets a text parameter; empty when it is not set.
    /// </summary>
    public virtual string GetStringValue(string theGroupName, string theParameterName)
    {
      return getValue(theGroupName, theParameterName) ?? string.Empty;
    }

    public virtual void SetValue(int value, string theGroupName, string theParameterName)
    {
      setValue(theGroupName, theParameterName, value.ToString(CultureInfo.InvariantCulture));
    }

    public virtual void SetValue(double value, string theGroupName, string theParameterName)
    {
      setValue(theGroupName, theParameterName, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public virtual void SetValue(string value, string theGroupName, string theParameterName)
    {
      setValue(theGroupName, theParameterName, value ?? string.Empty);
    }

    public virtual SettingsResult CreateSettings(string theSettingsName, string theVersion, SettingsSerializerOptions theOptions, List<string> theUsers)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult RemoveSettings(string theSettingsName)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult RemoveSection(string theSettingsName, string theSectionName)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult RemoveKey(string theSettingsName, string theSectionName, string theKey)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetBool(string theSettingsName, string theSection, string theKey, out bool theBool)
    {
      theBool = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetInt(string theSettingsName, string theSection, string theKey, out int theInt)
    {
      theInt = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetFloat(string theSettingsName, string theSection, string theKey, out float theFloat)
    {
      theFloat = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetDouble(string theSettingsName, string theSection, string theKey, out double theDouble)
    {
      theDouble = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetString(string theSettingsName, string theSection, string theKey, out string theString)
    {
      theString = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetStringList(string theSettingsName, string theSection, string theKey, out List<string> theList)
    {
      theList = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetColor(string theSettingsName, string theSection, string theKey, out Color theColor)
    {
      theColor = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetDataTable(string theSettingsName, string theSection, string theKey, out DataTable theDataTable)
    {
      theDataTable = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetObject(string theSettingsName, string theSection, string theKey, out object theObject)
    {
      theObject = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetBool(string theSettingsName, string theSection, string theKey, bool theBool)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetInt(string theSettingsName, string theSection, string theKey, int theInt)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetFloat(string theSettingsName, string theSection, string theKey, float theFloat)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetDouble(string theSettingsName, string theSection, string theKey, double theDouble)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetString(string theSettingsName, string theSection, string theKey, string theString)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetStringList(string theSettingsName, string theSection, string theKey, List<string> theList)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetColor(string theSettingsName, string theSection, string theKey, Color theColor)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetDataTable(string theSettingsName, string theSection, string theKey, DataTable theDataTable)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult SetObject(string theSettingsName, string theSection, string theKey, object theObject)
    {
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetSettingsCount(out int count)
    {
      count = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetSectionCount(string theSettingsName, out int count)
    {
      count = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetKeyCount(string theSettingsName, string theSectionsName, out int count)
    {
      count = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetSettingsNames(out List<string> names)
    {
      names = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetSettingsOptions(string theSettingsName, out SettingsSerializerOptions theOptions)
    {
      theOptions = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetSettingsUsers(string theSettingsName, out List<string> theUsers)
    {
      theUsers = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetSettingsVersion(string theSettingsName, out string theVersion)
    {
      theVersion = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetSectionNames(string theSettingsName, out List<string> theNames)
    {
      theNames = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetKeys(string theSettingsName, string theSectionsName, out List<string> theKeys)
    {
      theKeys = default;
      return SettingsResult.serializer_not_set;
    }

    public virtual SettingsResult GetKeyValuePairs(string theSettingsName, string theSectionsName, out List<KeyValuePair<string, object>> theKeyValuePairs)
    {
      theKeyValuePairs = default;
      return SettingsResult.serializer_not_set;
    }
  }
}
