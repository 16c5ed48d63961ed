namespace GALDELIO.Core.UI.CoreUtility
{
    /// <summary>Names of the attributes of a key-value entry in the settings files that XmlSettingsSerializer writes.</summary>
    public static class SettingsUtility
    {
        public const string ATTRIBUTE_NAME = "Key";
        public const string ATTRIBUTE_VALUE = "Value";
    }
}
