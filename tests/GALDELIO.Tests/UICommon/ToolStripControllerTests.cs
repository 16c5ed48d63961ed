using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.UICommon
{
    /// <summary>The toolbars of a layout built on the form, and their state stored back into the layout.</summary>
    public class ToolStripControllerTests : IDisposable
    {
        public ToolStripControllerTests()
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            string aFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows");
            File.Copy(Path.Combine(aFolder, "DefaultSettingsCore.xml"), Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName), true);
            File.Copy(Path.Combine(aFolder, "DefaultCustomization.xml"), Path.Combine(SettingsConfiguration.GetUserConfigPath(), "Customization.xml"), true);
        }

        public void Dispose()
        {
            Directory.Delete(SettingsConfiguration.GetGlobalProfilePath(), true);
            Directory.Delete(SettingsConfiguration.GetUserProfilePath(), true);
        }

        [Fact]
        public void ALayoutsToolbarsAreBuiltOnTheFormAndTheirStateIsStoredBack()
        {
            var aCustomizer = new UICustomizationController(null, null, null);
            Assert.True(aCustomizer.Load(theName => true));
            var aPreferences = new PreferencesController(new SettingsController(ApplicationType.Pritalio));
            aPreferences.RegisterParameter(56, "UICustomization", "GlobalSettings", ParameterScope.UserOnly);
            using (var aForm = new Form())
            {
                var aContainer = new ToolStripContainer { Dock = DockStyle.Fill };
                aForm.Controls.Add(aContainer);
                var aToolbars = new ToolStripController(aCustomizer, aPreferences, new OperationTracker(), aForm);
                int aModified = 0;
                aToolbars.LayoutModifiedEventHandler = (s, e) => aModified++;

                Assert.True(aToolbars.Load("Standard"));
                ToolStrip aMain = aContainer.TopToolStripPanel.Controls.OfType<ToolStrip>().Single();
                Assert.Equal("Main", aMain.Name);
                Assert.Equal(new[] { "MNU_OPEN" }, aMain.Items.Cast<ToolStripItem>().Select(i => i.Name));

                aToolbars.SetToolstripVisibility("Main", false);
                Assert.Equal(1, aModified);
                aToolbars.Save("Standard");
                var aStored = aCustomizer.Layouts["Standard"].Toolbars["Main"];
                Assert.False(aStored.Visible);
                Assert.Equal(DockStyle.Top, aStored.DockValue);
                Assert.Equal(new[] { "MNU_OPEN" }, aStored.Items.Select(i => i.Name));
            }
        }
    }
}
