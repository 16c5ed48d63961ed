using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Calibration;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    public class CalibrationScenarioTests
    {
        private static PointMeasurementScenarioController scenarioOnGrid()
        {
            var aController = new PointMeasurementScenarioController(null);
            aController.Configuration = PointMeasurementScenario.CreateCircleTestScenario(
                new GridDefinition(new Point2D(10, 20), 3, 2, 5, 7, new Point2D(1, 1), GridDefinition.AdjustOrigin.LowerLeft), 2, true, ScenarioMode.CIRCLETEST_CHECK);
            return aController;
        }

        [Fact]
        public void GridPointsAreMeasuredRowByRowFromTheLowerLeftCorner()
        {
            PointMeasurementScenarioController aController = scenarioOnGrid();

            aController.CreateScenarioFromGrid();

            var thePoints = aController.Configuration.PointsToMeasure;
            Assert.Equal(6, thePoints.Count);
            // The corner search reads point (x, y) at index y * NumberOfPointsX + x.
            Assert.Equal(15, thePoints[4].PointToMeasure_mm.X);
            Assert.Equal(27, thePoints[4].PointToMeasure_mm.Y);
            Assert.Equal(20, thePoints[2].PointToMeasure_mm.X);
            Assert.Equal(20, thePoints[2].PointToMeasure_mm.Y);
            Assert.Equal(1, thePoints[5].PointToComeFrom_Difference_mm.X);
        }

        [Fact]
        public void SavedScenarioLoadsWithItsGridAndMode()
        {
            string aFile = Path.GetTempFileName();
            try
            {
                Assert.Equal(Result.SUCCESS, scenarioOnGrid().SaveConfiguration(aFile));

                var aLoader = new PointMeasurementScenarioController(null);
                Assert.Equal(Result.SUCCESS, aLoader.LoadConfiguration(aFile));

                Assert.Equal(ScenarioMode.CIRCLETEST_CHECK, aLoader.Configuration.Mode);
                Assert.Equal(3, aLoader.Configuration.GridConfiguration.NumberOfPointsX);
                Assert.Equal(7, aLoader.Configuration.GridConfiguration.DistanceBetweenPointsY_mm);
                Assert.Equal(20, aLoader.Configuration.GridConfiguration.LowerLeftPoint.Y);
            }
            finally
            {
                File.Delete(aFile);
            }
        }
    }
}
