using System;
using System.Drawing;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;
using static GALDELIO.Tests.CPro2DBaseUI.SettingsPagesTests;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The product's options pages: a change is stored under the product's parameters and shown
    /// again by a page opened anew; percentages are clamped.
    /// </summary>
    public class SettingsPagesPritalioTests
    {
        [Fact]
        public void AChangeOnAProductPageIsStoredAndShownAgain()
        {
            new Shell();
            var aPreferences = GALDELIO.Core.UI.UILogicController.PreferencesController;
            foreach (Parameter2DBase aParameter in Enum.GetValues(typeof(Parameter2DBase)))
                aPreferences.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);
            foreach (ParameterPritalio aParameter in Enum.GetValues(typeof(ParameterPritalio)))
                aPreferences.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);

            var aCam = reopen<SettingsCAM>(aPreferences, p => { p.RampDistance = 150; p.SafetyDistance = 1.5; p.IsBurrRemoval = true; });
            Assert.Equal(100, aCam.RampDistance);
            Assert.Equal(1.5, aCam.SafetyDistance);
            Assert.True(aCam.IsBurrRemoval);

            var aDisplay = reopen<GALDELIO.Pritalio.UI.SettingsDisplay>(aPreferences, p => { p.ToolRampColor = Color.Red; p.ServiceAreaWidth = 12; });
            Assert.Equal(Color.Red.ToArgb(), aDisplay.ToolRampColor.ToArgb());
            Assert.Equal(12, aDisplay.ServiceAreaWidth);

            var aDiverse = reopen<GALDELIO.Pritalio.UI.SettingsDiverse>(aPreferences, p => { p.ReadTopography_GridDistanceX_mm = 7; p.MaxRemainingSize = 2000; p.FiducialDiameter = 2.5; });
            Assert.Equal(7, aDiverse.ReadTopography_GridDistanceX_mm);
            Assert.Equal(1000, aDiverse.MaxRemainingSize);
            Assert.Equal(2.5, aDiverse.FiducialDiameter);
        }
    }
}
