using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.EventArgs;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class LayerViewTests
    {
        [Fact]
        public void TheLayerViewShowsTheDocumentsLayersClickingVisibleHidesTheLayerAndSelectableShowsItAgain()
        {
            using (var aDocument = new OccDocument())
            using (var aFrame = new ViewFrameLayer())
            {
                var aLayers = new LayerModel(aDocument);
                int aTop = aLayers.CreateNewLayer("Top"), aBottom = aLayers.CreateNewLayer("Bottom");
                int aTrack = aDocument.CreateObject(ObjectType.GroupObject, "Track");
                aLayers.SetObjectLayer(aTrack, aTop);
                new Shell(aDocument);
                var a2DView = new ViewController(new ViewPort2D(), ViewType.View2D);
                a2DView.CreateContexts(false, false);
                UILogicController.DisplayController.InstallDisplayView(a2DView);
                ControlLayerView aGrid = aFrame.LayerView;
                var aController = new LayerViewController(aGrid);
                UILogicController.DisplayController.InstallDisplayView(aController);
                UILogicController.DisplayController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                UILogicController.DisplayController.Display(new[] { aTop, aBottom });

                DataGridViewRow[] aRows = aGrid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToArray();
                Assert.Equal(new[] { aTop, aBottom }, aRows.Select(r => (int)r.Tag).OrderBy(i => i));
                DataGridViewRow aTopRow = aRows.Single(r => (int)r.Tag == aTop);
                MethodInfo aClick = typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal("Top (1)", aTopRow.Cells[(int)LayerViewColumns.cLayerName].Value);
                Assert.Equal(true, aTopRow.Cells[(int)LayerViewColumns.cVisible].Value);

                Assert.NotEqual(System.IntPtr.Zero, a2DView.VPort.Handle);
                a2DView.Display(new[] { aTrack }, 1, System.Drawing.Color.Red, null);
                Assert.True(a2DView.IsDisplayed(aTrack));
                aClick.Invoke(aGrid, new object[] { new DataGridViewCellEventArgs((int)LayerViewColumns.cVisible, aTopRow.Index) });
                Assert.False(aLayers.GetIsVisible(aTop));
                Assert.False(aLayers.GetIsSelectable(aTop));
                Assert.True(aLayers.GetIsVisible(aBottom));
                Assert.Equal(false, aTopRow.Cells[(int)LayerViewColumns.cVisible].Value);
                Assert.Equal(false, aTopRow.Cells[(int)LayerViewColumns.cSelectable].Value);
                Assert.False(a2DView.IsDisplayed(aTrack));

                // Making the hidden layer selectable shows it again.
                aClick.Invoke(aGrid, new object[] { new DataGridViewCellEventArgs((int)LayerViewColumns.cSelectable, aTopRow.Index) });
                Assert.True(aLayers.GetIsVisible(aTop));
                Assert.Equal(true, aTopRow.Cells[(int)LayerViewColumns.cVisible].Value);
                Assert.True(a2DView.IsDisplayed(aTrack));
            }
        }
    }
}
