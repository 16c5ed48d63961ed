using GALDELIO.Pritalio.UI;
using Xunit;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// Putting a tool down safely: a tool holder slot is chosen only for the automatic changer,
    /// and the last holder entry means none.
    /// </summary>
    public class FormSafeToolDropTests
    {
        [Fact]
        public void HolderSlotOnlyForTheChangerAndLastEntryMeansNone()
        {
            using (FormSafeToolDrop aForm = new FormSafeToolDrop(3))
            {
                aForm.CreateControl();
                aForm.Selection = ToolLocation.AuxiliaryTop;
                Assert.Equal(ToolLocation.AuxiliaryTop, aForm.Selection);

                aForm.Selection = ToolLocation.Automat;
                aForm.HolderNumber = 2;
                Assert.Equal(2, aForm.HolderNumber);
                aForm.HolderNumber = 4;
                Assert.Equal(0, aForm.HolderNumber);
            }
        }
    }
}
