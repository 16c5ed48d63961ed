using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class GeomBuildTests
    {
        [Fact]
        public void DrawnGeometryLandsOnItsLayerAndNeedsALayer()
        {
            using (var document = new OccDocument())
            {
                var layers = new LayerModel(document);
                var model = new GeomBuildModel(document);
                int layer = layers.CreateNewLayer("Top");

                int circle = model.CreateCircle(layer, 1, 2, 0.5, true, false);
                int rectangle = model.CreateRectangle(layer, 0, 0, 3, 2);
                int path = model.CreatePolyline(layer, new List<IList<double>> { new List<double> { 0, 0, 5, 0 } }, 0.2, false, false);

                Assert.Equal(new[] { circle, rectangle, path }, layers.GetReferencedObjects(layer));
                Assert.Equal(BaseModel.InvalidID, model.CreateCircle(layer + 100, 1, 2, 0.5, true, false));
                Assert.Equal(BaseModel.InvalidID, model.CreateCircle(layer, 1, 2, 0, true, false));
                Assert.Equal(BaseModel.InvalidID, model.CreateRectangle(layer, 0, 0, 0, 2));
            }
        }

        [Fact]
        public void TheDistanceOfTwoCirclesIsMeasuredBetweenCentresAndRims()
        {
            using (var document = new OccDocument())
            {
                var model = new GeomBuildModel(document);
                var measure = new MeasurementModel(document);
                int layer = new LayerModel(document).CreateNewLayer("Top");
                int first = model.CreateCircle(layer, 0, 0, 1, true, false);
                int second = model.CreateCircle(layer, 10, 0, 2, true, false);
                Point2D[] centres = { new Point2D(), new Point2D() }, rims = { new Point2D(), new Point2D() };
                double centre, min;

                Assert.True(measure.ComputeDistance(first, second, out centre, out min, centres, rims));
                Assert.Equal(10.0, centre, 6);
                Assert.Equal(7.0, min, 6);
                Assert.Equal(1.0, rims[0].X, 6);
                Assert.Equal(8.0, rims[1].X, 6);
                Assert.False(measure.ComputeDistance(first, second + 100, out centre, out min, centres, rims));
            }
        }

        [Fact]
        public void ADefinedTextKeepsItsTextFontAndPosition()
        {
            using (var document = new OccDocument())
            {
                var texts = new TextModel(document);
                var font = new FontParameters("Arial") { Size = 2.5, Style = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic };

                int text = texts.CreateTextObject("LOT 7", font, 10, 20);
                Assert.True(texts.SetTextPosition(text, 12, 21));
                double x, y;

                Assert.Equal("LOT 7", texts.GetTextString(text));
                Assert.Equal(2.5, texts.GetFontParameters(text).Size);
                Assert.True(texts.GetTextPosition(text, out x, out y));
                Assert.Equal(new[] { 12.0, 21.0 }, new[] { x, y });
                Assert.True(font.IsBold && font.IsItalic && !font.IsUnderline);
                Assert.False(texts.UpdateTextObject(text + 100, "x", font));
            }
        }

        [Fact]
        public void AnArcIsFoundTheSameByItsMiddlePointRadiusAndAngle()
        {
            Point2D start = new Point2D(1, 0), end = new Point2D(0, 1), middle = new Point2D(0.70710678, 0.70710678);
            Point2D center = new Point2D(middle);
            bool ccw;

            Assert.True(GeomBuildModel.SetArcByMiddlePoint(start, end, ref center, out ccw));
            Assert.True(ccw);
            Assert.Equal(0.0, center.X, 6);
            Assert.Equal(0.0, center.Y, 6);

            Point2D byRadius, byAngle;
            Assert.True(GeomBuildModel.SetArcByRadius(start, end, 1.0, true, out byRadius));
            Assert.True(GeomBuildModel.SetArcByAngle(start, end, 90.0, true, out byAngle));
            Assert.Equal(0.0, byRadius.Distance(center), 6);
            Assert.Equal(0.0, byAngle.Distance(center), 6);

            Point2D onLine = new Point2D(0.5, 0.5);
            Assert.False(GeomBuildModel.SetArcByMiddlePoint(start, end, ref onLine, out ccw));
            Assert.False(GeomBuildModel.SetArcByRadius(start, end, 0.5, true, out byRadius));
        }
    }
}
