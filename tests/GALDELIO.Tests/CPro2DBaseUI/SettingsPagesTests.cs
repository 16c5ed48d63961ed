using System;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class SettingsPagesTests
    {
        /// <summary>What a page shows after it was changed, stored, and read back by a page opened anew.</summary>
        internal static T reopen<T>(PreferencesController thePreferences, Action<T> theChange) where T : SettingsObjectBase
        {
            var aPanel = new SettingsPanelController(new ControlSettingsPanel());
            var aPage = (T)Activator.CreateInstance(typeof(T), aPanel);
            aPage.ReadSettings(thePreferences);
            theChange(aPage);
            aPage.WriteSettings(thePreferences);
            var aReopened = (T)Activator.CreateInstance(typeof(T), aPanel);
            aReopened.ReadSettings(thePreferences);
            return aReopened;
        }

        [Fact]
        public void AChangeOnAnOptionsPageOfThe2DLayerIsStoredAndShownAgain()
        {
            new Shell();
            var aPreferences = GALDELIO.Core.UI.UILogicController.PreferencesController;
            foreach (Parameter2DBase aParameter in Enum.GetValues(typeof(Parameter2DBase)))
                aPreferences.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);

            Assert.Equal(2.5, reopen<SettingsDiverse>(aPreferences, p => p.FiducialDiameter = 2.5).FiducialDiameter);
            Assert.True(reopen<SettingsGerber>(aPreferences, p => p.RotateSquare = true).RotateSquare);
            Assert.True(aPreferences.GetBoolValue(null, (int)Parameter2DBase.RotateSquare));
            Assert.Equal(0.8, reopen<SettingsExcellon>(aPreferences, p => p.PinHoleDiameter = 0.8).PinHoleDiameter);
            Assert.Equal("Courier", reopen<SettingsDXF>(aPreferences, p => p.DefaultFontName = "Courier").DefaultFontName);
            Assert.Equal(0.025, reopen<SettingsHPGL>(aPreferences, p => p.Resolution = 0.025).Resolution);

            // the 2D view's grid: hiding it leaves snapping to it out of reach
            var aDisplay = reopen<SettingsDisplay>(aPreferences, p => { p.GridSpacingX2D = 2.5; p.IsGridShown2D = false; });
            Assert.Equal(2.5, aDisplay.GridSpacingX2D);
            Assert.False(aDisplay.IsGridShown2D);
            Assert.True(aDisplay.GetPropertyAttribute("SnapToGrid2D").IsReadOnly);
        }
    }
}
