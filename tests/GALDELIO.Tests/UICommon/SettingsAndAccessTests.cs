using System;
using System.IO;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.UICommon
{
    /// <summary>
    /// The settings store of the program: the shipped default settings file is the global settings file
    /// of a first start; preferences are changed, saved and read back by a new controller.
    /// </summary>
    public class SettingsAndAccessTests : IDisposable
    {
        private const int CurrentUserLevel = 1, ViewsOfLevel = 22, OperationsOfLevel = 23, WindowTitle = 500, StartCount = 501;

        public SettingsAndAccessTests()
        {
            // The shared folder stands as an installation leaves it: the program sets its Windows ACL only
            // when it creates the folder itself.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            string aDefault = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows", "DefaultSettingsCore.xml");
            File.Copy(aDefault, Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName), true);
            File.Delete(Path.Combine(SettingsConfiguration.GetUserConfigPath(), "UserOnly.config"));
        }

        public void Dispose()
        {
            Directory.Delete(SettingsConfiguration.GetGlobalProfilePath(), true);
            Directory.Delete(SettingsConfiguration.GetUserProfilePath(), true);
        }

        private static PreferencesController newPreferences()
        {
            var aPreferences = new PreferencesController(new SettingsController(ApplicationType.Pritalio));
            aPreferences.RegisterParameter(WindowTitle, "MainWindow", "Title", ParameterScope.UserOnly);
            aPreferences.RegisterParameter(StartCount, "MainWindow", "Starts", ParameterScope.Global);
            aPreferences.RegisterParameter(CurrentUserLevel, "UserLevel", "Current", ParameterScope.UserOnly);
            aPreferences.RegisterParameter(ViewsOfLevel, "Access", "Views", ParameterScope.Global);
            aPreferences.RegisterParameter(OperationsOfLevel, "Access", "Operations", ParameterScope.Global);
            return aPreferences;
        }

        [Fact]
        public void PreferencesChangedAndSavedAreReadBackFromTheSettingsFile()
        {
            var aPreferences = newPreferences();
            Assert.False(aPreferences.IsValueFound(null, WindowTitle));
            aPreferences.SetValue(null, WindowTitle, "TITLE");
            aPreferences.SetValue(null, StartCount, 3);
            aPreferences.SynchronizeToTransientValues(false);

            var aReloaded = newPreferences();
            Assert.Equal("TITLE", aReloaded.GetStringValue(null, WindowTitle));
            Assert.Equal(3, aReloaded.GetIntegerValue(null, StartCount));
        }

        [Fact]
        public void AtAStartWithATemplateTheReplacedSettingsFileIsKeptAsBackup()
        {
            var aPreferences = newPreferences();
            aPreferences.SetValue(null, StartCount, 3);
            aPreferences.SynchronizeToTransientValues(false);
            string aGlobalFile = Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName);
            string aSaved = File.ReadAllText(aGlobalFile);

            string aTemplate = Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), SettingsConfiguration.ATemplateFileName);
            File.Copy(Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), "DefaultSettingsCore.xml"), aTemplate, true);
            try
            {
                Assert.False(newPreferences().IsValueFound(null, StartCount));
                Assert.Equal(aSaved, File.ReadAllText(aGlobalFile + ".bak"));
            }
            finally
            {
                File.Delete(aTemplate);
            }
        }

        [Fact]
        public void AValueOfAForeignTypeInAnEditedSettingsFileIsNotBuilt()
        {
            var aStream = new MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(aStream, new System.Collections.ArrayList { "Main" });
            File.WriteAllText(Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName),
                "<Settings><Setting Name=\"Global\" Version=\"1.0\" Options=\"SingleEnttity\"><Users /><Sections><Section Name=\"MainWindow\"><KeyValues>" +
                "<KeyValue Key=\"Menus\" Value=\"" + Convert.ToBase64String(aStream.ToArray()) + "\" Type=\"System.Collections.ArrayList\" />" +
                "</KeyValues></Section></Sections></Setting></Settings>");

            var aModel = new PreferencesModel();
            new XmlSettingsSerializer().Deserialize(aModel, new SettingsConfiguration());
            object aValue;
            aModel.GetVal("Global", "MainWindow", "Menus", out aValue);
            Assert.Null(aValue);
        }

        [Fact]
        public void AStoredStringListIsReadBackWithItsItemsOnly()
        {
            var aPreferences = newPreferences();
            aPreferences.SetStringList("UserOnly", "Layout_1", "Menus", new System.Collections.Generic.List<string> { "Main", "Popup" });
            System.Collections.Generic.List<string> aMenus;
            Assert.Equal(SettingsResult.ok, aPreferences.GetStringList("UserOnly", "Layout_1", "Menus", out aMenus));
            Assert.Equal(new[] { "Main", "Popup" }, aMenus);
        }

        [Fact]
        public void AnAutoSaveNameGivesBackTheDocumentAndTheProcessThatSavedIt()
        {
            int anID;
            string aName = SettingsConfiguration.GetDocumentNameFromAutoSave(SettingsConfiguration.GetAutoSaveDocumentName("Report.xml"), out anID);
            Assert.Equal("Report", aName);
            Assert.Equal(System.Diagnostics.Process.GetCurrentProcess().Id, anID);
        }

        [Fact]
        public void RightsAreKeptPerUserLevelAndTheCurrentLevelDecides()
        {
            var aPreferences = newPreferences();
            var anAccess = new AccessController(aPreferences);
            Assert.False(anAccess.IsOperationValid(7));

            aPreferences.SetValue(null, CurrentUserLevel, "Expert");
            anAccess.SetOperationValid(7, true);
            anAccess.SetOperationValid(12, true, "Beginner");
            anAccess.SetViewValid(ViewType.PropertyView, true);
            Assert.True(anAccess.IsOperationValid(7));
            Assert.False(anAccess.IsOperationValid(12));
            Assert.True(anAccess.IsOperationValid(12, "Beginner"));
            Assert.False(anAccess.IsOperationValid(1, "Beginner"));
            Assert.True(anAccess.IsViewValid(ViewType.PropertyView));
            Assert.False(anAccess.IsViewValid(ViewType.PropertyView, "Beginner"));

            anAccess.SetOperationValid(7, false);
            Assert.False(anAccess.IsOperationValid(7));
        }
    }
}
