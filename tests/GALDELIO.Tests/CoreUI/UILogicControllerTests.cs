using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    /// <summary>
    /// The UI logic started on the main frame as a first start after the installation: settings of
    /// the shipped defaults, the default layout, the rights of the default user level.
    /// </summary>
    public class UILogicControllerTests : IDisposable
    {
        /// <summary>A derived controller as the program's are: its stack makes the settings operation.</summary>
        private sealed class Logic : UILogicController
        {
            public override SystemConfigurationType SystemConfigurationToolLibrary { get { return default(SystemConfigurationType); } }
            protected override void checkTemplates() { }
            protected override void createViewControllers() { }
            protected override bool setDocument(IDocument theDocument, bool isQuietMode) { return true; }
            public override ApplicationType GetApplicationType() { return ApplicationType.Pritalio; }
            public override void DisplayNewObjects(object theSender, ObjectCollectionEventArgs theArgs) { }
            public override void SetObjectsNames(IList<int> theIDs, Dictionary<ObjectType, IList<int>> theTypes) { }
            protected override OperationStack createOperationStack() { return new Stack(); }
        }

        private sealed class Settings : OperationSettings
        {
            public readonly SettingsDiverse Page;
            public Settings() { Page = new SettingsDiverse(mySettingsController); mySettingsController.AddTreeNodeItem(null, "General", Page); }
            protected override bool isDisableUserOptions(object theNodeItem) { return false; }
        }

        private sealed class Stack : OperationStack
        {
            protected override IOperationController createOperation(int theID)
            {
                return theID == (int)OperationID.Options ? new Settings() : base.createOperation(theID);
            }
        }

        public UILogicControllerTests()
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows", "DefaultSettingsCore.xml"),
                Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName), true);
            File.Delete(Path.Combine(SettingsConfiguration.GetUserConfigPath(), "UserOnly.config"));
            // the user's menus, toolbars and layouts begin as the shipped default customization
            File.Delete(Path.Combine(SettingsConfiguration.GetUserConfigPath(), "Customization.xml"));
        }

        public void Dispose()
        {
            Directory.Delete(SettingsConfiguration.GetGlobalProfilePath(), true);
            Directory.Delete(SettingsConfiguration.GetUserProfilePath(), true);
        }

        [Fact]
        public void AFirstStartSetsTheDefaultLayoutAndGivesTheUserLevelItsRights()
        {
            using (FormMainFrame aFrame = new FormMainFrame())
            {
                Assert.True(new Logic().Init(aFrame, new OperationTracker()));

                Assert.Equal("Standard", UILogicController.PreferencesController.GetStringValue(null, (int)Parameter.LayoutName));
                Assert.NotNull(UILogicController.MenuCustomizer.GetMenuItem("MNU_OPEN"));
                Assert.True(UILogicController.AccessController.IsOperationValid((int)OperationID.Load));
                Assert.True(UILogicController.AccessController.IsViewValid(ViewType.PropertyView));
            }
        }

        [Fact]
        public void ARecentFileIsOfferedAgainAtTheNextStart()
        {
            using (FormMainFrame aFrame = new FormMainFrame())
            {
                OperationTracker aTracker = new OperationTracker();
                new Logic().Init(aFrame, aTracker);
                aTracker.AddRecentFile((int)OperationID.Load, "plate.cbf", UILogicController.PreferencesController, false);
                UILogicController.PreferencesController.SynchronizeToTransientValues(false);
            }
            using (FormMainFrame aFrame = new FormMainFrame())
            using (System.Windows.Forms.ToolStripMenuItem anItem = new System.Windows.Forms.ToolStripMenuItem())
            {
                OperationTracker aTracker = new OperationTracker();
                aTracker.ConnectObjectAsRecentFileItem(1, anItem);
                new Logic().Init(aFrame, aTracker);
                Assert.True(anItem.Available);
                Assert.Equal("1 plate.cbf", anItem.Text);
            }
        }

        [Fact]
        public void ADocumentSavedAsTemplateIsKeptOnceAmongTheCustomTemplates()
        {
            using (FormMainFrame aFrame = new FormMainFrame())
            {
                new Logic().Init(aFrame, new OperationTracker());
                PreferencesController aPreferences = UILogicController.PreferencesController;
                string aKey, anAgain;

                Assert.True(UILogicController.Instance.AddCustomTemplate(Path.Combine("templates", "plate.cbf"), out aKey));
                Assert.False(UILogicController.Instance.AddCustomTemplate(Path.Combine("templates", "plate.cbf"), out anAgain));
                Assert.Equal(aKey, anAgain);
                Assert.Equal(PreferencesController.CustomTemplatesPrefix + "0", aKey);
                Assert.Equal(1, aPreferences.GetIntegerValue(null, (int)UILogicController.Parameter.CUST_TEMPLATE_COUNT));
                Assert.Equal("plate", aPreferences.GetStringValue(aKey, (int)UILogicController.Parameter.INST_TEMPLATE_NAME));
                Assert.Equal(Path.Combine("templates", "plate.cbf"), aPreferences.GetStringValue(aKey, (int)UILogicController.Parameter.INST_TEMPLATE_FILE));
            }
        }

        [Fact]
        public void ALayoutSavedUnderANameIsSetAgainByThatName()
        {
            using (FormMainFrame aFrame = new FormMainFrame())
            {
                new Logic().Init(aFrame, new OperationTracker());
                LayoutController aLayouts = UILogicController.LayoutController;
                Assert.False(aLayouts.IsLayoutNameExists("Mine"));

                aLayouts.SaveToLayout("Mine");
                Assert.True(aLayouts.IsLayoutNameExists("Mine"));
                Assert.True(aLayouts.SetLayout("Standard"));
                Assert.True(aLayouts.SetLayout("Mine"));
                Assert.Equal("Mine", UILogicController.PreferencesController.GetStringValue(null, (int)Parameter.LayoutName));
                Assert.NotNull(UILogicController.MenuCustomizer.GetMenuItem("MNU_OPEN"));
                Assert.False(aLayouts.SetLayout("Unknown"));
            }
        }

        [Fact]
        public void AValueChangedOnASettingsPageIsStoredByOkAndNotByCancel()
        {
            using (FormMainFrame aFrame = new FormMainFrame())
            {
                new Logic().Init(aFrame, new OperationTracker());
                OperationStack aStack = UILogicController.OperationStack;
                var aSettings = (Settings)aStack.GetOperation((int)OperationID.Options);
                Func<string, int, int> change = (theButton, theValue) =>
                {
                    Assert.True(aStack.StartOperation((int)OperationID.Options));
                    int aShown = aSettings.Page.MaxPagesToPrint;
                    aSettings.Page.MaxPagesToPrint = theValue;
                    ((Button)((Form)aSettings.OperationView).Controls.Find(theButton, true)[0]).PerformClick();
                    return aShown;
                };

                change("myOkBtn", 7);
                Assert.Equal(7, change("myCancelBtn", 9));
                Assert.Equal(7, change("myCancelBtn", 9));
                Assert.Equal(7, UILogicController.PreferencesController.GetIntegerValue("Print", 41));
            }
        }

        [Fact]
        public void ToolbarAndLayoutChangesMadeInTheCustomizationDialogAreStoredWhenItClosesAndRestoredByName()
        {
            using (FormMainFrame aFrame = new FormMainFrame())
            {
                Form aForm = customize(aFrame, "tabPageToolbars", out TabControl aTabs);
                ListViewItem aMain = ((ListView)aForm.Controls.Find("myToolbarsLv", true)[0]).Items.Cast<ListViewItem>().Single(i => i.Text == "Main");

                aMain.Selected = true;
                rename<FormRenameToolStrip>(aForm, "myRenameToolStripBtn", "Files");
                Assert.Null(UILogicController.ToolStripCustomizer.GetToolStripByName("Main"));
                aTabs.SelectedTab = (TabPage)aForm.Controls.Find("tabPage1", true)[0];
                ((Button)aForm.Controls.Find("mySaveCurrentLayoutBtn", true)[0]).PerformClick();
                rename<FormRenameLayout>(aForm, "myLayoutRenameBtn", "Mine");
                ((Button)aForm.Controls.Find("myCloseBtn", true)[0]).PerformClick();

                var aStored = new UICustomizationController(null, null, null);
                Assert.True(aStored.Load(theName => true));
                Assert.Equal(new[] { "Mine" }, aStored.GetUserLayouts());
                Assert.Equal(new[] { "Files" }, aStored.Layouts["Mine"].Toolbars.Keys);
                Assert.True(UILogicController.LayoutController.SetLayout("Mine"));
            }
        }

        [Fact]
        public void AHotKeyGivenToAShippedCommandInTheCustomizationDialogIsStoredWhenItClosesAndShownByItsMenuItem()
        {
            using (FormMainFrame aFrame = new FormMainFrame())
            {
                Form aForm = customize(aFrame, "tabPageKeyboard", out _);
                var aCategories = (ListBox)aForm.Controls.Find("myKeyboardCategoryLst", true)[0];
                aCategories.SelectedItem = aCategories.Items.Cast<CProTranslatedItem<string>>().Single(i => i.Value == "File");
                var aCommands = (ListBox)aForm.Controls.Find("myKeyboardCommandsLst", true)[0];
                aCommands.SelectedItem = aCommands.Items.Cast<CProTranslatedItem<MenuItemGaldelio>>().Single(i => i.Value.Name == "MNU_SAVE_AS");
                aForm.Controls.Find("myNewShortCutEdt", true)[0].Text = (Keys.Control | Keys.E).ToString();
                ((Button)aForm.Controls.Find("myAssignShortCutBtn", true)[0]).PerformClick();
                ((Button)aForm.Controls.Find("myCloseBtn", true)[0]).PerformClick();

                var aStored = new UICustomizationController(null, null, null);
                Assert.True(aStored.Load(theName => true));
                Assert.Equal(Keys.Control | Keys.E, aStored.MenuItems["MNU_SAVE_AS"].ShortCutValue);
                Assert.Equal(Keys.Control | Keys.E, UILogicController.MenuCustomizer.GetMenuItem("MNU_SAVE_AS").ShortcutKeys);
            }
            // the next start gives the menu item the stored hot key
            using (FormMainFrame aFrame = new FormMainFrame())
            {
                new Logic().Init(aFrame, new OperationTracker());
                Assert.Equal(Keys.Control | Keys.E, UILogicController.MenuCustomizer.GetMenuItem("MNU_SAVE_AS").ShortcutKeys);
            }
        }

        /// <summary>Starts the UI logic on the frame and the customization operation, and shows the given tab of its dialog.</summary>
        private static Form customize(FormMainFrame theFrame, string theTab, out TabControl theTabs)
        {
            new Logic().Init(theFrame, new OperationTracker());
            Assert.True(UILogicController.OperationStack.StartOperation((int)OperationID.UICustomization));
            var aForm = (FormUICustomization)((OperationController)UILogicController.OperationStack.GetOperation((int)OperationID.UICustomization)).OperationView;
            theTabs = (TabControl)aForm.Controls.Find("tabControl", true)[0];
            theTabs.SelectedTab = (TabPage)aForm.Controls.Find(theTab, true)[0];
            Application.DoEvents();
            return aForm;
        }

        /// <summary>Presses a button of the customization dialog that opens a naming dialog, and names it.</summary>
        private static void rename<T>(Form theForm, string theButton, string theName) where T : Form
        {
            using (var aTimer = new Timer { Interval = 50 })
            {
                aTimer.Tick += (s, e) =>
                {
                    T aDialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (aDialog == null) return;
                    aTimer.Stop();
                    aDialog.Controls.Find("myNameEdt", true)[0].Text = theName;
                    ((Button)aDialog.Controls.Find("myOkButton", true)[0]).PerformClick();
                };
                aTimer.Start();
                ((Button)theForm.Controls.Find(theButton, true)[0]).PerformClick();
            }
        }
    }
}
