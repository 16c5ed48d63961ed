using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// Edit > Transform on a rectangle made by Create > Rectangle on a new layer: with the layer chosen in the layer view
        /// (which selects its objects) the entry is enabled, its dialog's move page takes the typed offsets in its fields,
        /// and its Apply hands the move of the rectangle by them to the kernel.
        /// </summary>
        private static unsafe string transformJob(Form theFrame)
        {
            string aFindings = "";
            Func<Control, string, Control> find = (theParent, theName) => theParent.Controls.Find(theName, true)[0];
            Func<ToolStripItemCollection, IEnumerable<ToolStripMenuItem>> anItems = null;
            anItems = theItems => theItems.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(anItems(i.DropDownItems)));
            Func<string, ToolStripMenuItem> anEntry = theName => anItems(theFrame.MainMenuStrip.Items).First(i => i.Name == theName);

            // a new layer from the layer view, a rectangle on it typed into Create > Rectangle
            var aLayers = (ViewFrameLayer)((GALDELIO.Pritalio.UI.FormMainFrame)theFrame).GetView(ViewType.Layer);
            aLayers.Toolstrip.Items["myNewLayerBtn"].PerformClick();
            anEntry("MNU_RECTANGLE").PerformClick();
            var aForm = Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormCreateGeomBase>().Single(f => f.Visible);
            double aValue = 1;
            foreach (string aField in new[] { "myStartX", "myStartY", "myEndX", "myEndY" })
                type(find(aForm, aField), (aValue++).ToString());
            ((Button)find(aForm, "myApplyBtn")).PerformClick();
            ((Button)find(aForm, "myCloseBtn")).PerformClick();
            IDocument aDocument = UILogicController.Document;
            int aRectangle = aDocument.GetObjects(ObjectType.GeomObject).Single();

            aLayers.LayerView.ClearSelection();
            aLayers.LayerView.Rows[0].Selected = true;
            ToolStripMenuItem aTransform = anEntry("MNU_TRANSFORM");
            if (!aTransform.Enabled) return aFindings + ", transform disabled";
            aFindings += ", transform enabled";
            aTransform.PerformClick();
            var aDialog = Application.OpenForms.OfType<FormTransform>().Single(f => f.Visible);
            // the move page's offsets (the preset simple move), seen whole and typed
            Control aX = find(aDialog, "my2DTransRelX"), aY = find(aDialog, "my2DTransRelY");
            if (aX.Enabled && aY.Enabled && reachable(aX) && reachable(aY) && reachable(find(aDialog, "myApplyBtn"))) aFindings += ", move fields usable";
            type(aX, "5");
            type(aY, "-2");
            var aKernel = GALDELIO.Core.OCC.UnmanagedCommon.NativeModel.Find(((GALDELIO.Core.OCC.Common.OccDocument)aDocument).Model()).GeometryOperations;
            aKernel.Clear();
            ((Button)find(aDialog, "myApplyBtn")).PerformClick();
            var aMove = aKernel.FirstOrDefault(k => k.Item1 == "Translate");
            if (aMove != null && aMove.Item2.SequenceEqual(new[] { aRectangle }) && aMove.Item3.SequenceEqual(new[] { 0.0, 0, 0, 5, -2, 0 }))
                aFindings += ", rectangle's move handed to the kernel";
            ((Button)find(aDialog, "myCloseBtn")).PerformClick();
            return aFindings;
        }
    }
}
