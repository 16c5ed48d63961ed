using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    public class CircleSearchTests
    {
        // A camera frame of 120 x 100 px at 0.01 mm/px with a bright fiducial of 0.5 mm at (70, 45) px.
        private static Image<Gray, byte> edgesOfFrame(bool withFiducial)
        {
            using (var frame = new Bitmap(120, 100))
            {
                using (var g = Graphics.FromImage(frame))
                {
                    g.Clear(Color.Black);
                    if (withFiducial)
                        g.FillEllipse(Brushes.White, 45, 20, 50, 50);
                }
                return new Image<Bgr, byte>(frame).Convert<Gray, byte>().SmoothMedian(3).Canny(120, 60);
            }
        }

        private static FiducialSearchConfiguration config()
        {
            return new FiducialSearchConfiguration
            {
                FiducialCircleDiameter = 0.5, MinFiducialDiameter = 0.3, MaxFiducialDiameter = 0.7,
                SearchROI = new Rect2D(-0.6, 0.6, -0.5, 0.5)
            };
        }

        [Fact]
        public void TheFiducialOnTheFrameIsFoundWithItsCentreAndRadius()
        {
            var search = new Algo_Contour_RANSAC(0.01, 0.01, config());
            search.ProcessContourRANSAC(edgesOfFrame(true), out bool isFound, out Point2D center, out double radius, out double score, 0.5);

            Assert.True(isFound);
            Assert.InRange(center.X, 68.5, 71.5);
            Assert.InRange(center.Y, 43.5, 46.5);
            Assert.InRange(radius, 23, 27);
            Assert.True(score >= 0.5);
        }

        [Fact]
        public void AFrameWithoutFiducialReportsNoCircle()
        {
            var search = new Algo_Contour_RANSAC(0.01, 0.01, config());
            search.ProcessContourRANSAC(edgesOfFrame(false), out bool isFound, out Point2D center, out double radius, out double score, 0.5);

            Assert.False(isFound);
            Assert.Equal(-1, radius);
        }
    }
}
