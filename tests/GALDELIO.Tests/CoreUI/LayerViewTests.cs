using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility.EventArgs;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class LayerViewTests
    {
        [Fact]
        public void TheLayerViewShowsTheDocumentsLayersAndClickingVisibleHidesTheLayer()
        {
            using (var aDocument = new OccDocument())
            using (var aFrame = new ViewFrameLayer())
            {
                var aLayers = new LayerModel(aDocument);
                int aTop = aLayers.CreateNewLayer("Top"), aBottom = aLayers.CreateNewLayer("Bottom");
                new Shell(aDocument);
                ControlLayerView aGrid = aFrame.LayerView;
                var aController = new LayerViewController(aGrid);
                UILogicController.DisplayController.InstallDisplayView(aController);
                UILogicController.DisplayController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                UILogicController.DisplayController.Display(new[] { aTop, aBottom });

                DataGridViewRow[] aRows = aGrid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToArray();
                Assert.Equal(new[] { aTop, aBottom }, aRows.Select(r => (int)r.Tag).OrderBy(i => i));
                DataGridViewRow aTopRow = aRows.Single(r => (int)r.Tag == aTop);
                Assert.Equal("Top (0)", aTopRow.Cells[(int)LayerViewColumns.cLayerName].Value);
                Assert.Equal(true, aTopRow.Cells[(int)LayerViewColumns.cVisible].Value);

                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(aGrid, new object[] { new DataGridViewCellEventArgs((int)LayerViewColumns.cVisible, aTopRow.Index) });
                Assert.False(aLayers.GetIsVisible(aTop));
                Assert.False(aLayers.GetIsSelectable(aTop));
                Assert.True(aLayers.GetIsVisible(aBottom));
                Assert.Equal(false, aTopRow.Cells[(int)LayerViewColumns.cVisible].Value);
                Assert.Equal(false, aTopRow.Cells[(int)LayerViewColumns.cSelectable].Value);
            }
        }
    }
}
