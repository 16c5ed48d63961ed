using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// CAM > Technology dialog, closed, then File > New and a Gerber file imported: the dialog opened again offers the new
        /// document's layers in its insulation source list (it kept the form it had built for the first document).
        /// </summary>
        private static string technologyAfterNewByHand(GALDELIO.Pritalio.UI.FormMainFrame theFrame, Timer theAnswer)
        {
            Func<object, string, object> aField = (theObject, theName) =>
                theObject.GetType().GetField(theName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(theObject);
            // the dialog from the CAM menu: the insulation's details show its source list, whose entries are read; Close
            Func<int[]> anOffered = () =>
            {
                int[] aSources = null;
                var aUser = new Timer { Interval = 300 };
                aUser.Tick += (s, e) =>
                {
                    var aDialog = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormTechDialog>().SingleOrDefault(f => f.Visible && f.Modal);
                    if (aDialog == null) return;
                    aUser.Stop();
                    ((Button)aField(aDialog, "myInsulateDetailButton")).PerformClick();
                    aSources = ((ComboBox)aField(aField(aDialog, "myInsulationBaseDialog"), "mySrcCombo")).Items
                        .OfType<GALDELIO.Core.Utility.BaseDescriptorObject>().Select(d => d.ID).ToArray();
                    ((Button)aField(aDialog, "myClose")).PerformClick();
                };
                aUser.Start();
                ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CAM"]).DropDownItems["MNU_TECHNOLOGY_DIALOG"].PerformClick();
                aUser.Dispose();
                return aSources;
            };
            anOffered();
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems["MNU_NEW"].PerformClick();
            theAnswer.Stop();
            gerberImported(theFrame);
            theAnswer.Start();
            var aLayers = GALDELIO.Core.UI.UILogicController.Document.GetObjects(ObjectType.Layer);
            int[] anAgain = anOffered();
            if (aLayers.Count > 0 && anAgain != null && aLayers.All(anAgain.Contains)) return ", new document's layers offered";
            return ", layers " + string.Join(" ", aLayers) + " offered " + (anAgain == null ? "no dialog" : string.Join(" ", anAgain));
        }
    }
}
