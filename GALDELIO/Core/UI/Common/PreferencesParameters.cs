namespace GALDELIO.Core.UI.Common
{
    /// <summary>Names of the settings, sections and keys that record outdated preferences; a name's value is the name.</summary>
    public static class PreferencesParameters
    {
        public const string OutdatedParameters = "OutdatedParameters";
        public const string OutdatedVersion = "OutdatedVersion";
        public const string OutdatedOut = "OutdatedOut";
        public const string UpgradeCount = "UpgradeCount";
        public const string ParametersCount = "ParametersCount";
        public const string UpgradeParametersName = "UpgradeParameters";
        public const string CurrentPreferencesGroup = "CurrentPreferences";
        public const string ParametersSubgroup = "Parameters";
    }
}
