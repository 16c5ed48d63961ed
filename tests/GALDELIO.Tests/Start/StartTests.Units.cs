using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// With inches chosen in Settings > Options, Create > Fiducial's form shows the settings' diameter of 1.5 mm in inches,
        /// and its centre typed there in inches makes the circle in millimetres (its fields showed and took millimetres as
        /// they were); millimetres are chosen again.
        /// </summary>
        [Fact]
        public void WithInchesChosenInOptionsCreateFiducialsFormShowsAndTakesInches()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, "
                + "diameter shown 0.0591, centre typed 5.0000, circle made at 127;0;0.75 mm, exit", start(false, withInches: true));
        }

        /// <summary>Settings > Options, its general page's units chosen, OK.</summary>
        private static void chooseUnits(Form theFrame, LengthUnits theUnits)
        {
            FormSettings anOptions;
            GridItem aRow = generalRow(theFrame, "Units", out anOptions);
            typeInRow((PropertyGrid)anOptions.Controls.Find("PropertiesGrid", true)[0], aRow, aRow.PropertyDescriptor.Converter.ConvertToString(theUnits));
            ((Button)anOptions.Controls.Find("myOkBtn", true)[0]).PerformClick();
        }

        /// <summary>Create > Fiducial, its new-layer entry dropped down and clicked: the fixed circle's form it opens.</summary>
        private static Form fiducialFormOnANewLayer(Form theFrame)
        {
            var aCreate = (ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CREATE"];
            var aFiducial = (ToolStripMenuItem)aCreate.DropDownItems["MNU_FIDUCIAL"];
            aCreate.ShowDropDown();
            aFiducial.ShowDropDown();
            aFiducial.DropDownItems.OfType<ToolStripMenuItem>().Single(i => Equals(i.Tag, -3)).PerformClick();
            aCreate.HideDropDown();
            return Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormCreateCircle>().Single(f => f.Visible);
        }

        /// <summary>Create > Fiducial in inches: its new-layer entry's form, its centre typed, Apply.</summary>
        private static unsafe string inchesJob(Form theFrame)
        {
            chooseUnits(theFrame, LengthUnits.Inches);
            Form aCircle = fiducialFormOnANewLayer(theFrame);
            Control aCentre = aCircle.Controls.Find("myCenterX", true)[0];
            type(aCentre, "5");
            string aFindings = ", diameter shown " + aCircle.Controls.Find("myDiameter", true)[0].Text + ", centre typed " + aCentre.Text;
            ((Button)aCircle.Controls.Find("myApplyBtn", true)[0]).PerformClick();
            ((Button)aCircle.Controls.Find("myCloseBtn", true)[0]).PerformClick();
            chooseUnits(theFrame, LengthUnits.Millimeters);
            var aDocument = (GALDELIO.Core.OCC.Common.OccDocument)GALDELIO.Core.UI.UILogicController.Document;
            var aLayers = new GALDELIO.Core.OCC.Common.LayerModel(aDocument);
            var aModel = GALDELIO.Core.OCC.UnmanagedCommon.NativeModel.Find(aDocument.Model());
            foreach (int aLayer in aLayers.GetLayersByTech(GALDELIO.Core.OCC.Common.LayerModel.TD_FIDUCIALS))
                foreach (int anObject in aLayers.GetReferencedObjects(aLayer))
                    aFindings += ", circle made at " + aModel.GetObject(anObject).Values["Coords"] + " mm";
            return aFindings;
        }
    }
}
