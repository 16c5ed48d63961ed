using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.UI;
using Xunit;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// Choosing the moving camera's type: every known type but Unknown, or the machine's supported
    /// types, and the chosen one is handed back.
    /// </summary>
    public class FormCameraSelectionTests
    {
        private static ComboBox FindCombo(Control theParent)
        {
            foreach (Control aChild in theParent.Controls)
            {
                ComboBox aBox = aChild as ComboBox ?? FindCombo(aChild);
                if (aBox != null)
                    return aBox;
            }
            return null;
        }

        [Fact]
        public void OffersTheTypesButUnknownAndHandsBackTheChoice()
        {
            using (FormCameraSelection aForm = new FormCameraSelection())
            {
                aForm.CreateControl();
                ComboBox aBox = FindCombo(aForm);
                List<CameraType> aOffered = aBox.Items.Cast<KeyValuePair<CameraType, string>>().Select(i => i.Key).ToList();
                Assert.DoesNotContain(CameraType.Unknown, aOffered);
                Assert.Equal(System.Enum.GetValues(typeof(CameraType)).Length - 1, aOffered.Count);
            }

            List<CameraType> aSupported = new List<CameraType> { CameraType.NearField, CameraType.Color };
            using (FormCameraSelection aForm = new FormCameraSelection(aSupported))
            {
                aForm.CreateControl();
                ComboBox aBox = FindCombo(aForm);
                aBox.SelectedIndex = 1;
                Assert.Equal(CameraType.Color, aForm.SelectedCameraType);
            }
        }
    }
}
