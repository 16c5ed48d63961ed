namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System;
    using System.Linq;
    using System.Runtime;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.Utility;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Algorithmic model of base class for all OCC objects
    public class MeasurementModel : BaseModel
    {
        /// @brief Standard constructor taking an owning OccDocument
        /// @param doc Object of class OccDocument from which this object belongs
        public MeasurementModel(OccDocument doc)
            : base(doc)
        {
        }

        /// @brief Measures two objects: the distance of their centres and the shortest distance
        /// between them, with the two ends of each line in theCenterLine and theMinLine.
        /// Circles are measured from their rim, other shapes from their points.
        public bool ComputeDistance(int theFirstID, int theSecondID, out double theCenterDistance, out double theMinDistance,
            Point2D[] theCenterLine, Point2D[] theMinLine)
        {
            theCenterDistance = theMinDistance = 0.0;
            double[] first = coordinates(theFirstID), second = coordinates(theSecondID);
            if (first == null || second == null)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_OBJECT_ID", this);
                return false;
            }
            Point2D c1 = center(first), c2 = center(second);
            theCenterLine[0].SetCoords(c1.X, c1.Y);
            theCenterLine[1].SetCoords(c2.X, c2.Y);
            theCenterDistance = c1.DistanceTo(c2);
            theMinDistance = double.MaxValue;
            for (int i = 0; i + 1 < first.Length; i += 2)
            {
                for (int j = 0; j + 1 < second.Length; j += 2)
                {
                    Point2D p1 = new Point2D(first[i], first[i + 1]), p2 = new Point2D(second[j], second[j + 1]);
                    if (p1.DistanceTo(p2) < theMinDistance)
                    {
                        theMinDistance = p1.DistanceTo(p2);
                        theMinLine[0].SetCoords(p1.X, p1.Y);
                        theMinLine[1].SetCoords(p2.X, p2.Y);
                    }
                }
            }
            double r1 = radius(theFirstID), r2 = radius(theSecondID);
            if (r1 > 0.0 || r2 > 0.0)
            {
                // From rim to rim along the centre line.
                theMinDistance = Math.Max(0.0, theCenterDistance - r1 - r2);
                double t1 = theCenterDistance > 0.0 ? r1 / theCenterDistance : 0.0, t2 = theCenterDistance > 0.0 ? r2 / theCenterDistance : 0.0;
                theMinLine[0].SetCoords(c1.X + (c2.X - c1.X) * t1, c1.Y + (c2.Y - c1.Y) * t1);
                theMinLine[1].SetCoords(c2.X - (c2.X - c1.X) * t2, c2.Y - (c2.Y - c1.Y) * t2);
            }
            return true;
        }

        /// The stored coordinates of an object (a circle's are its centre and radius).
        private double[] coordinates(int theObjectID)
        {
            string coords;
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject nativeObject = checkModelValidity() ? Document.Native.GetObject(theObjectID) : null;
            if (nativeObject == null || !nativeObject.Values.TryGetValue("Coords", out coords))
            {
                return null;
            }
            double[] values = coords.Split(';', ',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return radius(theObjectID) > 0.0 ? values.Take(2).ToArray() : values;
        }

        private double radius(int theObjectID)
        {
            string kind, coords;
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject nativeObject = Document.Native.GetObject(theObjectID);
            if (nativeObject.Values.TryGetValue("Kind", out kind) && kind == "Circle" && nativeObject.Values.TryGetValue("Coords", out coords))
            {
                return double.Parse(coords.Split(';')[2], System.Globalization.CultureInfo.InvariantCulture);
            }
            return 0.0;
        }

        private static Point2D center(double[] theCoords)
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            for (int i = 0; i + 1 < theCoords.Length; i += 2)
            {
                minX = Math.Min(minX, theCoords[i]);
                maxX = Math.Max(maxX, theCoords[i]);
                minY = Math.Min(minY, theCoords[i + 1]);
                maxY = Math.Max(maxY, theCoords[i + 1]);
            }
            return new Point2D((minX + maxX) / 2.0, (minY + maxY) / 2.0);
        }
    }
    /// @}
    /// @}
    /// @}
}
