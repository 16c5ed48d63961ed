using System.IO;
using System.Linq;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.CAAManager.Algorithms;
using GALDELIO.Core.CAAManager.Algorithms.DelaunayTriangulation;
using GALDELIO.Core.CAAManager.Algorithms.ZeroStretch;
using GALDELIO.Core.Utility;
using Xunit;

namespace GALDELIO.Tests.CAAManager
{
    public class CAAAlgorithmTests
    {
        [Fact]
        public void LaserOffsetGridIsLoadedAndInterpolatedBilinearlyInsideTheGridOnly()
        {
            string aFile = Path.Combine(Path.GetTempPath(), "galdelio-grid-" + Path.GetRandomFileName() + ".tbl");
            File.WriteAllLines(aFile, new[] { "0;0;0;0", "100;0;101;0", "200;0;202;0", "0;100;0;102", "100;100;101;102", "200;100;204;104" });
            var aZeroStretch = new ZeroStretchAlgorithm { FileWithData = aFile };
            Assert.True(aZeroStretch.IsCalibrated);
            var aTransformation = new CAATransformationBuilder();
            aTransformation.AddTransformation(aZeroStretch);

            double aPositionX = 150, aPositionY = 50, x = 150, y = 50;
            Assert.True(aTransformation.Transform(ref aPositionX, ref aPositionY, ref x, ref y));
            Assert.Equal(152, x, 9);
            Assert.Equal(51.5, y, 9);
            aPositionX = x = 250;
            Assert.False(aTransformation.Transform(ref aPositionX, ref aPositionY, ref x, ref y));

            aZeroStretch.FileWithData = aFile + ".missing";
            Assert.False(aZeroStretch.IsCalibrated);
        }

        [Fact]
        public void FourFiducialsMakeOneCellThatExtrapolatesOnlyWhenAskedTo()
        {
            var aFiducials = new CAAData();
            foreach (double[] aFid in new[] { new[] { 0, 0.0 }, new[] { 100, 0.0 }, new[] { 0, 80.0 }, new[] { 110, 90.0 } })
                aFiducials.AddDataPoint(new CAADataPoint(aFid[0], aFid[1], 1.001 * aFid[0] + 0.5, 0.999 * aFid[1] - 0.2));
            var aZeroStretch = new ZeroStretchAlgorithm();
            Assert.True(aZeroStretch.CreateAlgorithm(aFiducials, true));

            double x = 150, y = 120, xNew = 150, yNew = 120;
            Assert.True(aZeroStretch.TransformSinglePoint(ref x, ref y, ref xNew, ref yNew));
            Assert.Equal(150.65, xNew, 9);
            Assert.Equal(119.68, yNew, 9);
            Assert.True(aZeroStretch.CreateAlgorithm(aFiducials, false));
            Assert.False(aZeroStretch.TransformSinglePoint(ref x, ref y, ref xNew, ref yNew));
        }

        [Fact]
        public void TriangulatedFiducialsCorrectInsideTheirTrianglesAndNotOutside()
        {
            var aResultData = new CAAData();
            foreach (double[] aFid in new[] { new[] { 0, 0, 0, 0.0 }, new[] { 10, 0, 11, 0.0 }, new[] { 0, 10, 0, 11.0 }, new[] { 10, 10, 11, 11.0 }, new[] { 5, 5, 5, 5.0 } })
                aResultData.AddDataPoint(new CAADataPoint(aFid[0], aFid[1], aFid[2], aFid[3]));
            var aDelaunay = new DelaunayAlgorithm();
            aDelaunay.InputDataEnumerable = aResultData.DataPoints;
            var aTransformation = new CAATransformationBuilder();
            aTransformation.AddTransformation(aDelaunay);
            Assert.Equal(5, aDelaunay.InputData.Count);

            double aX = 5, aY = 2.5, aXNew = 5, aYNew = 2.5;
            Assert.True(aTransformation.Transform(ref aX, ref aY, ref aXNew, ref aYNew));
            Assert.Equal(5.25, aXNew, 9);
            Assert.Equal(2.5, aYNew, 9);
            aX = aXNew = 11;
            Assert.False(aTransformation.Transform(ref aX, ref aY, ref aXNew, ref aYNew));
        }

        [Fact]
        public void FieldCalibrationTakesTheRotationOfTheMeasuredGridOut()
        {
            var aData = new CAAManagerData();
            double aCos = System.Math.Cos(0.01), aSin = System.Math.Sin(0.01);
            foreach (double[] aPoint in new[] { new[] { 10, 20.0 }, new[] { 110, 20.0 }, new[] { 10, 120.0 }, new[] { 110, 120.0 } })
            {
                double dx = aPoint[0] - 10, dy = aPoint[1] - 20;
                aData.AddDataPoint(new CAADataPoint(aPoint[0], aPoint[1], 10 + dx * aCos - dy * aSin, 20 + dx * aSin + dy * aCos));
            }
            var aBuilder = new CAATransformationBuilder();
            aBuilder.AddTransformation(new UnrotateGridAlgorithm(new Point2D(10, 20)));
            Assert.True(aBuilder.Transform(aData));
            foreach (ICAADataPoint aPoint in aData.DataPoints)
            {
                Assert.Equal(aPoint.X_mm, aPoint.XNew_mm, 9);
                Assert.Equal(aPoint.Y_mm, aPoint.YNew_mm, 9);
            }
        }
    }
}
