using System.Collections.Generic;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.Pritalio.Machines.Alignment;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    public class AlignmentTests
    {
        // Finds every fiducial it is asked for 1 mm right of and 2 mm above its expected position.
        private class ShiftedSearch : AlignmentController
        {
            public List<FiducialDescription> Searched;

            public ShiftedSearch() : base(null) { }

            protected override Result executeSearch(IList<FiducialDescription> theFiducials, out CAAData theResultingData)
            {
                Searched = new List<FiducialDescription>(theFiducials);
                theResultingData = new CAAData();
                foreach (FiducialDescription aFid in theFiducials)
                    theResultingData.AddDataPoint(point(aFid.Position_mm.X, aFid.Position_mm.Y, aFid.Position_mm.X + 1, aFid.Position_mm.Y + 2));
                return Result.Success;
            }

            public Point2D StartPointFor(CAAData theFound, FiducialDescription theNext)
            {
                return getSearchStartPoint(theFound, theNext);
            }
        }

        private static CAADataPoint point(double x, double y, double xFound, double yFound)
        {
            return new CAADataPoint { X_mm = x, Y_mm = y, XNew_mm = xFound, YNew_mm = yFound };
        }

        [Fact]
        public void TriangulationOfMarksInOneLineAlsoSearchesAMarkOffTheLine()
        {
            var search = new ShiftedSearch();
            var marks = new List<FiducialDescription>
            {
                new FiducialDescription(new Point2D(10, 50), 1), new FiducialDescription(new Point2D(40, 50), 1), new FiducialDescription(new Point2D(70, 50), 1)
            };

            CAATransformationBuilder builder;
            Assert.Equal(Result.Success, search.CalculateTriangulation(marks, out builder));
            Assert.NotNull(builder);
            Assert.Equal(4, search.Searched.Count);
            Assert.Equal(40, search.Searched[3].Position_mm.X);
            Assert.Equal(40, search.Searched[3].Position_mm.Y);
        }

        [Fact]
        public void SearchOfTheNextMarkStartsWhereTheTurnAndShiftOfTheFoundMarksPutIt()
        {
            // The marks found so far are turned by 90 degrees and shifted by (100, 0) mm.
            var found = new CAAData();
            found.AddDataPoint(point(10, 0, 100, 10));
            found.AddDataPoint(point(0, 10, 90, 0));

            Point2D start = new ShiftedSearch().StartPointFor(found, new FiducialDescription(new Point2D(10, 10), 1));

            Assert.Equal(90, start.X, 6);
            Assert.Equal(10, start.Y, 6);
        }

        [Fact]
        public void FiducialAlignmentOnTheVirtualMachineCorrectsTheToolpathByTheShiftTurnAndScaleItFound()
        {
            var machine = VirtualMachine.Connected();
            var marks = new List<Point2D> { new Point2D(20, 20), new Point2D(120, 20), new Point2D(120, 90), new Point2D(20, 90) };

            CAATransformationBuilder correction;
            Assert.Equal(Result.Success, new AlignmentWithSpiralSearch(machine, null).Calculate4PointAlignment(marks, out correction));

            // The virtual machine finds the board shifted by (1, 1), turned by 0.5 and scaled by 1.1 about its first mark.
            var first = new Point2D(20, 20);
            var second = new Point2D(120, 20);
            Assert.True(correction.Transform(first));
            Assert.True(correction.Transform(second));
            Assert.Equal(110, first.DistanceTo(second), 3);
            Assert.Equal(0.5, System.Math.Atan2(second.Y - first.Y, second.X - first.X), 3);
            machine.Connection.DisconnectDevice();
        }

        [Fact]
        public void TopographyOfTheVirtualMachineTriangulatesAFlatBoardUnderItsMarks()
        {
            var machine = VirtualMachine.Connected();
            var marks = new List<FiducialDescription>
            {
                new FiducialDescription(new Point2D(20, 20), 1), new FiducialDescription(new Point2D(120, 20), 1), new FiducialDescription(new Point2D(70, 90), 1)
            };

            CAATransformationBuilder topography;
            Assert.Equal(Result.Success, new TopographyAlignmentWithAutoFocus(machine).CalculateTriangulation(marks, out topography));

            // The height is read as the topography test run reads it: the corrected X of the point.
            double x = 70, y = 40, height = x, unused = y;
            Assert.True(topography.Transform(ref x, ref y, ref height, ref unused));
            Assert.Equal(0, height, 6);
            machine.Connection.DisconnectDevice();
        }
    }
}
