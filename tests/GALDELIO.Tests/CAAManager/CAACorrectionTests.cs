using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.CAAManager;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Layer;
using Xunit;
using GALDELIO.Core.Utility;

namespace GALDELIO.Tests.CAAManager
{
    public class CAACorrectionTests
    {
        private static string writeData()
        {
            string aFile = Path.Combine(Path.GetTempPath(), "galdelio-caa-" + Path.GetRandomFileName() + ".txt");
            File.WriteAllLines(aFile, new[]
            {
                "X_mm;Y_mm;XNew_mm;YNew_mm",
                "0;0;0.1;0",
                "100;0;100.3;0.4",
                "0 100 0 99.8",
                "100,100,103,104",
            });
            return aFile;
        }

        [Fact]
        public void FinetuneCalibrationCorrectsByTheClosestMeasuredPointAndRevertsIt()
        {
            var aCalibration = new AdjustWithFinetuneCalibration
            {
                Factor = 0.5,
                FinetuneOperation = FinetuningOperation.Subtracting,
                FileWithData = writeData(),
            };
            Assert.True(aCalibration.IsDataLoaded);

            double x = 98, y = 2, xNew = 98, yNew = 2;
            Assert.True(aCalibration.TransformSinglePoint(ref x, ref y, ref xNew, ref yNew));
            Assert.Equal(97.85, xNew, 9);
            Assert.Equal(1.8, yNew, 9);
            Assert.True(aCalibration.RevertTransformSinglePoint(ref x, ref y, ref xNew, ref yNew));
            Assert.Equal(98, xNew, 9);
            Assert.Equal(2, yNew, 9);

            var aBoard = new CAAManagerData();
            aBoard.AddDataPoint(new CAADataPoint(1, 99, 1, 99));
            aCalibration.FinetuneOperation = FinetuningOperation.Adding;
            Assert.True(aCalibration.Transform(aBoard));
            Assert.Equal(98.9, aBoard.DataPoints.Single().YNew_mm, 9);

            aCalibration.FileWithData = Path.Combine(Path.GetTempPath(), "missing-" + Path.GetRandomFileName());
            Assert.False(aCalibration.IsDataLoaded);
            Assert.False(aCalibration.Transform(aBoard));
        }

        [Fact]
        public void TheTransformationChainOfAClientWorksOnItsDataInOrder()
        {
            var aClient = new CAAManagerClient();
            Assert.Equal(GALDELIO.Core.Client.IContracts.Enumerations.Result.OK, aClient.LoadDataFromFile(writeData(), false));
            ICAADataPoint aLowerLeft = aClient.ManagerData.GetLowerLeftPoint();
            Assert.Equal(0, aLowerLeft.X_mm + aLowerLeft.Y_mm);

            aClient.TransformationBuilder.AddRotationAroundCenter(System.Math.PI / 2, 0, 0);
            aClient.AddScalingAlgorithm(-1.0);
            aClient.TransformationBuilder.AddTranslationAlgorithm(true, 10, 0);
            Assert.True(aClient.TransformationBuilder.Transform(aClient.Data));

            ICAADataPoint aPoint = aClient.Data.DataPoints.ElementAt(1); // (100;0) -> (100.3;0.4)
            Assert.Equal(10, aPoint.X_mm, 9);
            Assert.Equal(100, aPoint.Y_mm, 9);
            Assert.Equal(10.4, aPoint.XNew_mm, 9);
            Assert.Equal(99.7, aPoint.YNew_mm, 9);

            var aProbe = new Point2D(1, 0);
            Assert.True(aClient.TransformationBuilder.Transform(aProbe));
            Assert.Equal(10, aProbe.X, 9);
            Assert.Equal(1, aProbe.Y, 9);
        }

        [Fact]
        public void StatisticsOfLoadedDataAreShownAndItsLayersListed()
        {
            var aData = new CAAManagerData();
            Assert.True(CAAFileReaderWriter.LoadDataFromFile(writeData(), ref aData));
            Assert.Equal(4, aData.DataPointsSize);

            var aStatistics = new StatisticsObject(aData.DataPoints, new StatisticsInput { MaxLength_mm = 1.0 });
            Assert.Equal(4, aStatistics.NumberOfPoints);
            Assert.Equal(1, aStatistics.NumberOutOfRange);
            Assert.Equal((0.1 + 0.3 + 0) / 3, aStatistics.MeanDeltaX_mm, 9);
            Assert.Equal((0 + 0.4 - 0.2) / 3, aStatistics.MeanDeltaY_mm, 9);
            Assert.Equal(5, aStatistics.MaxLength_mm, 9);

            using (var aView = new ControlStatisticsForSelectedData())
            {
                aView.Statistics = aStatistics;
                Assert.Contains(allControls(aView).OfType<PropertyGrid>(), aGrid => aGrid.SelectedObject == aStatistics);
            }

            var aLayers = MainFrameController.Instance.LayerCollection;
            aLayers.Layers.Add(new CAADataLayer("measured", aData));
            aLayers.Layers.Add(new CAADataLayer("verified", new CAAManagerData()));
            using (var aView = new ControlLayerSettings())
            {
                aView.UpdateView();
                ListView aList = allControls(aView).OfType<ListView>().Single();
                Assert.Equal(new[] { "measured", "verified" }, aList.Items.Cast<ListViewItem>().Select(anItem => anItem.SubItems[2].Text));
            }
            aLayers.Layers.Clear();
        }

        [Fact]
        public void RemovingSeveralSelectedLayersDeletesExactlyThose()
        {
            var aLayers = MainFrameController.Instance.LayerCollection;
            foreach (string aName in new[] { "first", "second", "third", "fourth" })
                aLayers.Layers.Add(new CAADataLayer(aName, new CAAManagerData()));
            try
            {
                using (var aForm = new Form())
                {
                    var aView = new ControlLayerSettings();
                    aForm.Controls.Add(aView);
                    aForm.Show();
                    aView.UpdateView();
                    ListView aList = allControls(aView).OfType<ListView>().Single();
                    aList.SelectedIndices.Clear();
                    aList.Items[1].Selected = true;
                    aList.Items[2].Selected = true;
                    allControls(aView).OfType<ToolStrip>().Single(aStrip => aStrip.Items.ContainsKey("toolStripButton_Remove")).Items["toolStripButton_Remove"].PerformClick();
                    Assert.Equal(new[] { "first", "fourth" }, aLayers.Layers.Select(aLayer => aLayer.Description));
                }
            }
            finally
            {
                aLayers.Layers.Clear();
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> allControls(Control theParent)
        {
            foreach (Control aChild in theParent.Controls)
            {
                yield return aChild;
                foreach (Control aGrandChild in allControls(aChild))
                    yield return aGrandChild;
            }
        }
    }
}
