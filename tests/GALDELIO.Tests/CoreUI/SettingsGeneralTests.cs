using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class SettingsGeneralTests
    {
        [Fact]
        public void SwitchingUserLevelKeepsTheOldLevelsLayoutAndAppliesTheNewLevelsOwnOrDefault()
        {
            var aShell = new Shell();
            using (FormMainFrame aFrame = UILogicController.MainFrame)
            {
                PreferencesController aPreferences = UILogicController.PreferencesController;
                var aPage = new SettingsGeneral(null, new[] { "Beginner", "Expert" });
                aPage.UserLevelChanged += (s, e) => e.Cancel = false;
                aPreferences.SetValue(null, (int)Parameter.Language, aPage.Language);
                aPreferences.SetValue(null, (int)Parameter.UserLevel, "Beginner");
                aFrame.GetView(ViewType.LayerView).Open();
                aPreferences.SetValue("Expert", (int)Parameter.UserLevelDefaultLayout, aFrame.GetLayout());
                aFrame.GetView(ViewType.LayerView).Close();
                string aBeginnerLayout = aFrame.GetLayout();

                aPage.UserLevel = "Expert";
                aPage.WriteSettings(aPreferences);
                Assert.Equal("Expert", aPreferences.GetStringValue(null, (int)Parameter.UserLevel));
                Assert.Equal(aBeginnerLayout, aPreferences.GetStringValue("Beginner", (int)Parameter.UserLevelPreviousLayout));
                Assert.True(aFrame.GetView(ViewType.LayerView).IsOpen);

                aPage.UserLevel = "Beginner";
                aPage.WriteSettings(aPreferences);
                Assert.False(aFrame.GetView(ViewType.LayerView).IsOpen);
                aPage.WriteSettings(aPreferences);
                Assert.False(aFrame.GetView(ViewType.LayerView).IsOpen);
            }
        }
    }
}
