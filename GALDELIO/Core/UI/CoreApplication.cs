using System.IO;

using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Where the application keeps its settings: the global settings file and the file of the
    /// user's own preferences.
    /// </summary>
    public static class CoreApplication
    {
        public static string SettingsFilePath
        {
            get { return Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName); }
        }

        /// <summary>
        /// The user-only settings, as the settings serializer writes them.
        /// </summary>
        public static string PreferencesFilePath
        {
            get { return Path.Combine(SettingsConfiguration.GetUserConfigPath(), ParameterScope.UserOnly + ".config"); }
        }
    }
}
