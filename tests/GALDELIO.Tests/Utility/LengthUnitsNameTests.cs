using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using Xunit;

namespace GALDELIO.Tests.Utility
{
    public class LengthUnitsNameTests
    {
        [Fact]
        public void AUnitThatHasSeveralNamesIsShownByItsDescriptionAndReadBack()
        {
            var aConverter = new LocalizedLengthUnitsConverter(typeof(LengthUnits));
            string aText = (string)aConverter.ConvertTo(null, null, LengthUnits.Millimeters, typeof(string));
            Assert.StartsWith(TranslationController.tr("IT_MILLIMETERS", typeof(LengthUnits)), aText);
            Assert.Equal(LengthUnits.Millimeters, aConverter.ConvertFrom(null, null, aText));
        }
    }
}
