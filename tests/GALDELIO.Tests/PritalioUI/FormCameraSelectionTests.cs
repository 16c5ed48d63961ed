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
    /// types, and the chosen one is handed back; the lens dialog hands back the preselected lens.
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

        [Fact]
        public void LensDialogHandsBackThePreselectedLensAndNoneWhenNothingIsChosen()
        {
            foreach (CameraLensType aLens in new[] { CameraLensType.µEYE_1280x1024, CameraLensType.µEYE_1280_1024xx, CameraLensType.µEYE_1280x1024_Autofocus })
            {
                using (FormSelectCameraType aForm = new FormSelectCameraType())
                {
                    aForm.SetCameraAvailable(aLens);
                    aForm.SetSelectedCamera(aLens);
                    Assert.Equal(aLens, aForm.GetSelectedCamera());
                }
            }
            using (FormSelectCameraType aForm = new FormSelectCameraType())
            {
                aForm.SetSelectedCamera(CameraLensType.NoCameraInUse);
                Assert.Equal(CameraLensType.NoCameraInUse, aForm.GetSelectedCamera());
            }
        }
    }
}
