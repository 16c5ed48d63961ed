using System;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.UICommon
{
    /// <summary>Menu, toolbar and hot-key customization written to the user's customization file and read back.</summary>
    public class UICustomizationTests : IDisposable
    {
        public UICustomizationTests()
        {
            string aDefault = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows", "DefaultCustomization.xml");
            File.Copy(aDefault, Path.Combine(SettingsConfiguration.GetUserConfigPath(), "Customization.xml"), true);
        }

        public void Dispose()
        {
            Directory.Delete(SettingsConfiguration.GetUserProfilePath(), true);
        }

        [Fact]
        public void MenuToolbarAndHotKeyChangesAreStoredAndRestored()
        {
            var aCustomizer = new UICustomizationController(null, null, null);
            Assert.True(aCustomizer.RegisterItemCheck(theName => true));
            Assert.Equal("Standard", aCustomizer.GetDefaultApplicationLayoutName());
            Assert.Equal(Keys.Control | Keys.O, aCustomizer.MenuItems["MNU_OPEN"].ShortCutValue);

            aCustomizer.MenuItems["MNU_OPEN"].ShortCutValue = Keys.Control | Keys.Shift | Keys.O;
            aCustomizer.CreateLayout("Mine");
            aCustomizer.SetLayoutString("Mine", "DOCKING");
            Assert.True(aCustomizer.RenameToolbar("Standard", "Main", "Files"));
            Assert.True(aCustomizer.Save());

            var aRestored = new UICustomizationController(null, null, null);
            Assert.True(aRestored.Load(theName => theName != "MNU_FILE"));
            Assert.Equal(Keys.Control | Keys.Shift | Keys.O, aRestored.MenuItems["MNU_OPEN"].ShortCutValue);
            Assert.False(aRestored.MenuItems.ContainsKey("MNU_FILE"));
            Assert.Equal("DOCKING", aRestored.GetLayoutString("Mine"));
            Assert.Contains("Mine", aRestored.GetUserLayouts());
            Assert.False(aRestored.RenameToolbar("Standard", "Main", "Other"));
            Assert.True(aRestored.RenameToolbar("Standard", "Files", "Main"));
        }

        [Fact]
        public void AContainersCopyHasItsOwnItems()
        {
            var aContainer = GALDELIO.Core.UI.Common.Customization.DisplayItemContainer.Create("Files");
            aContainer.MenuItems.Add(GALDELIO.Core.UI.Common.Customization.MenuItem.Create("MNU_OPEN"));
            aContainer.ToolbarItems.Add(GALDELIO.Core.UI.Common.Customization.MenuItem.Create("TB_OPEN"));

            var aCopy = (GALDELIO.Core.UI.Common.Customization.DisplayItemContainer)aContainer.Clone();
            aCopy.EnableDisplayItems(false);

            Assert.False(aCopy.MenuItems["MNU_OPEN"].Enabled);
            Assert.True(aContainer.MenuItems["MNU_OPEN"].Enabled);
            Assert.True(aContainer.ToolbarItems["TB_OPEN"].Enabled);
        }
    }
}
