using System.IO;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// The program's configuration files: the default one is an ini file in the default configuration folder.
    /// </summary>
    public static class ConfigurationModule
    {
        private static readonly ConfigFile ourDefaultConfigFile = new ConfigFile(Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), "Configuration.ini"));

        public static ConfigFile DefaultConfigFile
        {
            get { return ourDefaultConfigFile; }
        }

        /// <summary>One ini file, read by section and entry.</summary>
        public class ConfigFile
        {
            private readonly string myPath;

            public ConfigFile(string thePath)
            {
                myPath = thePath;
            }

            /// <summary>Reads an entry; false when the file or the entry is missing.</summary>
            public bool GetString(string theSection, string theEntry, out string theValue)
            {
                return new IniFile().Read(myPath, theSection, theEntry, out theValue) == Result.OK;
            }
        }
    }
}
