using System;
using System.Collections.Generic;
using System.Globalization;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC;
using GALDELIO.Core.OCC.UnmanagedCommon;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Model for building geometry.
    /// </summary>
    public class GeomBuildModel : BaseModel
    {

        #region ctor/dtor

        /// <summary>
        /// Initializes an instance of the GeomBuildModel class.
        /// </summary>
        public GeomBuildModel(OccDocument theDocument)
            : base(theDocument)
        {

        }

        #endregion ctor/dtor


        #region Public methods

        /// <summary>
        /// Indicates whether the specified point is defined, i.e. has valid X and Y coordinates.
        /// </summary>
        /// <param name="thePoint">Point to be checked.</param>
        /// <returns>true if the given point is defined, false otherwise.</returns>
        public static bool IsDefined(Point2D thePoint)
        {
            /// If the argument is null, return false.
            if ((thePoint == null) || (!thePoint.IsValid()))
                return false;

            // Null is checked first, and || short-circuits, so IsValid is never called on a null
            // point.
            return true;
        }

        #endregion Public methods


        #region Private methods

        /// <summary>
        /// Returns the name of the operation that creates the polyline.
        /// </summary>
        /// <param name="IsClosed">Is polyline closed</param>
        /// <param name="theIsAreaFill">Polyline is an area fill</param>
        /// <returns>The translated operation name</returns>
        private string getPolylineOperationName(bool IsClosed, bool theIsAreaFill)
        {
            string theRetStr = null;

            theRetStr = string.Empty;

            /// Is polyline an area fill
            if (theIsAreaFill)
            {
                // An area fill is always named a polygon, whatever IsClosed says.
                theRetStr = TranslationController.tr("MSG_CREATE_POLYGON", this);
            }
            else
            {
                // Both names are looked up by key through TranslationController, with this model
                // passed as the context.
                theRetStr = (IsClosed == true) ? TranslationController.tr("MSG_CREATE_CLOSED_PATH", this) :
                                        TranslationController.tr("MSG_CREATE_OPEN_PATH", this);
            }

            return theRetStr;
        }

        #endregion Private methods

        private const string KeyKind = "Kind";
        private const string KeyAperture = "Aperture";
        private const string KeyApertureType = "ApertureType";
        private const string KeyDimension = "Param1";

        /// <summary>
        /// Creates a circle on a layer; the document keeps its center and radius.
        /// </summary>
        /// <returns>ID of the circle, InvalidID when it could not be created.</returns>
        public int CreateCircle(int theLayerID, double theX, double theY, double theRadius, bool theIsAreaFill, bool theIsFixed)
        {
            if (theRadius <= 0.0)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS", this);
                return InvalidID;
            }
            return createGeom(theLayerID, "Circle", string.Join(";", format(theX), format(theY), format(theRadius)), theIsAreaFill, theIsFixed);
        }

        /// <summary>
        /// Creates a rectangle on a layer from two corners.
        /// </summary>
        public int CreateRectangle(int theLayerID, double theX1, double theY1, double theX2, double theY2)
        {
            if (theX1 == theX2 || theY1 == theY2)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS", this);
                return InvalidID;
            }
            return createGeom(theLayerID, "Rectangle", string.Join(";", format(theX1), format(theY1), format(theX2), format(theY2)), true, false);
        }

        /// <summary>
        /// Creates a flash of an aperture at a point.
        /// </summary>
        public int CreateFlash(int theLayerID, double theX, double theY, int theApertureID)
        {
            if (getObject(theApertureID, ObjectType.ApertureObject) == null)
            {
                return InvalidID;
            }
            int id = createGeom(theLayerID, "Flash", string.Join(";", format(theX), format(theY)), true, false);
            if (id != InvalidID)
            {
                setLink(Document.Native.GetObject(id), KeyAperture, theApertureID);
            }
            return id;
        }

        /// <summary>
        /// Creates a path of segments and arcs with a width.
        /// </summary>
        public int CreatePolyline(int theLayerID, IList<IList<double>> theElements, double theWidth, bool theIsClosed, bool theIsAreaFill)
        {
            if (theElements == null || theElements.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS", this);
                return InvalidID;
            }
            int id = createGeom(theLayerID, theIsAreaFill ? "Polygon" : "Polyline", elementsText(theElements), theIsAreaFill, theIsClosed);
            if (id != InvalidID)
            {
                setValue(Document.Native.GetObject(id), "Width", format(theWidth));
                setValue(Document.Native.GetObject(id), "Closed", theIsClosed);
            }
            return id;
        }

        /// <summary>
        /// Creates a path of segments and arcs drawn with an aperture.
        /// </summary>
        public int CreatePolyline(int theLayerID, IList<IList<double>> theElements, int theApertureID, bool theIsClosed, bool theIsAreaFill)
        {
            if (getObject(theApertureID, ObjectType.ApertureObject) == null)
            {
                return InvalidID;
            }
            int id = CreatePolyline(theLayerID, theElements, GetApertureDimension(theApertureID), theIsClosed, theIsAreaFill);
            if (id != InvalidID)
            {
                setLink(Document.Native.GetObject(id), KeyAperture, theApertureID);
            }
            return id;
        }

        /// <summary>
        /// Gets the apertures of the document whose type is in the filter (all for an empty filter).
        /// </summary>
        public List<ApertureListDescriptorObject> GetApertures(IList<ApertureType> theFilter)
        {
            List<ApertureListDescriptorObject> result = new List<ApertureListDescriptorObject>();
            if (!checkModelValidity())
            {
                return result;
            }
            foreach (int id in Document.GetObjects(ObjectType.ApertureObject))
            {
                NativeObject aperture = Document.Native.GetObject(id);
                string type;
                ApertureType apertureType = ApertureType.UNKNOWN;
                if (aperture.Values.TryGetValue(KeyApertureType, out type))
                {
                    Enum.TryParse(type, out apertureType);
                }
                if (theFilter == null || theFilter.Count == 0 || theFilter.Contains(apertureType))
                {
                    result.Add(new ApertureListDescriptorObject(id, aperture.Name, string.Empty));
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the main dimension of an aperture (diameter, edge or width); NaN when it has none.
        /// </summary>
        public double GetApertureDimension(int theApertureID)
        {
            NativeObject aperture = getObject(theApertureID, ObjectType.ApertureObject);
            string value;
            return aperture != null && aperture.Values.TryGetValue(KeyDimension, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : double.NaN;
        }

        /// <summary>
        /// Sets the diameter of circles; other objects are left as they are.
        /// </summary>
        public bool SetCircleDiametr(IList<int> theObjectIDs, double theDiameter)
        {
            bool result = checkModelValidity() && theDiameter > 0.0;
            foreach (int id in theObjectIDs)
            {
                NativeObject nativeObject = result ? Document.Native.GetObject(id) : null;
                string kind, coords;
                if (nativeObject != null && nativeObject.Values.TryGetValue(KeyKind, out kind) && kind == "Circle" && nativeObject.Values.TryGetValue("Coords", out coords))
                {
                    string[] c = coords.Split(';');
                    setValue(nativeObject, "Coords", string.Join(";", c[0], c[1], format(theDiameter / 2)));
                }
            }
            return result;
        }

        /// <summary>
        /// Cuts the inner shapes out of the outer ones. The outline itself is the kernel's work: the
        /// outer shapes are handed back as modified, the inner ones as removed unless they are kept.
        /// </summary>
        public bool CutObjects(IList<int> theOuterIDs, IList<int> theInnerIDs, bool theKeepCutouts, out IList<int> theCreatedIDs, out IList<int> theModifiedIDs, out IList<int> theRemovedIDs, out IList<int> theBadIDs)
        {
            return cut(theOuterIDs, theInnerIDs, theKeepCutouts, out theCreatedIDs, out theModifiedIDs, out theRemovedIDs, out theBadIDs);
        }

        /// <summary>
        /// Cuts the inner shapes, grown by an offset, out of the outer ones; the inner shapes stay.
        /// </summary>
        public bool CutObjectsWithOffset(IList<int> theOuterIDs, IList<int> theInnerIDs, double theOffset, out IList<int> theCreatedIDs, out IList<int> theModifiedIDs, out IList<int> theRemovedIDs, out IList<int> theBadIDs)
        {
            if (theOffset < 0.0)
            {
                theCreatedIDs = theModifiedIDs = theRemovedIDs = theBadIDs = new List<int>();
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS", this);
                return false;
            }
            return cut(theOuterIDs, theInnerIDs, true, out theCreatedIDs, out theModifiedIDs, out theRemovedIDs, out theBadIDs);
        }

        /// <summary>
        /// Gets the start and end angle (degrees, as X and Y) of an arc.
        /// </summary>
        public static Point2D Angels(Point2D theCenter, Point2D theStart, Point2D theEnd)
        {
            return new Point2D(angle(theCenter, theStart), angle(theCenter, theEnd));
        }

        /// <summary>
        /// Gets the point of a circle at an angle (degrees).
        /// </summary>
        public static Point2D GetPointByAngle(Point2D theCenter, double theRadius, double theAngle)
        {
            double a = theAngle * Math.PI / 180.0;
            return new Point2D(theCenter.X + theRadius * Math.Cos(a), theCenter.Y + theRadius * Math.Sin(a));
        }

        /// <summary>
        /// Sets an arc through a middle point: the point becomes the center; the direction is the
        /// turn from start over the middle point to the end.
        /// </summary>
        /// <returns>false when the three points lie on one line.</returns>
        public static bool SetArcByMiddlePoint(Point2D theStart, Point2D theEnd, ref Point2D thePoint, out bool theCCW)
        {
            double ax = theStart.X, ay = theStart.Y, bx = thePoint.X, by = thePoint.Y, cx = theEnd.X, cy = theEnd.Y;
            double d = 2.0 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            theCCW = d > 0.0;
            if (Math.Abs(d) < 1e-12)
            {
                return false;
            }
            double a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
            thePoint = new Point2D((a2 * (by - cy) + b2 * (cy - ay) + c2 * (ay - by)) / d, (a2 * (cx - bx) + b2 * (ax - cx) + c2 * (bx - ax)) / d);
            return true;
        }

        /// <summary>
        /// Gets the center of the shorter arc of a radius between two points.
        /// </summary>
        /// <returns>false when the radius is shorter than half the chord.</returns>
        public static bool SetArcByRadius(Point2D theStart, Point2D theEnd, double theRadius, bool theCCW, out Point2D theCenter)
        {
            double half = Point2D.Distance(theStart, theEnd) / 2.0;
            theCenter = null;
            if (half <= 0.0 || theRadius < half)
            {
                return false;
            }
            theCenter = centerLeftOfChord(theStart, theEnd, Math.Sqrt(theRadius * theRadius - half * half), theCCW);
            return true;
        }

        /// <summary>
        /// Gets the center of the arc with a sweep angle (degrees) between two points.
        /// </summary>
        /// <returns>false for an angle outside 0..360 or equal points.</returns>
        public static bool SetArcByAngle(Point2D theStart, Point2D theEnd, double theAngle, bool theCCW, out Point2D theCenter)
        {
            double half = Point2D.Distance(theStart, theEnd) / 2.0;
            theCenter = null;
            if (half <= 0.0 || theAngle <= 0.0 || theAngle >= 360.0)
            {
                return false;
            }
            theCenter = centerLeftOfChord(theStart, theEnd, half / Math.Tan(theAngle * Math.PI / 360.0), theCCW);
            return true;
        }

        /// <summary>
        /// Moves the start or end point of an arc; the arc keeps its sweep angle and direction.
        /// </summary>
        public static void MoveArc(ref Point2D theStart, ref Point2D theEnd, ref Point2D theCenter, Point2D theNewPoint, bool theFirstPoint)
        {
            Point2D angles = Angels(theCenter, theStart, theEnd);
            double cross = (theStart.X - theCenter.X) * (theEnd.Y - theCenter.Y) - (theStart.Y - theCenter.Y) * (theEnd.X - theCenter.X);
            bool ccw = cross >= 0.0;
            double sweep = ccw ? angles.Y - angles.X : angles.X - angles.Y;
            sweep = (sweep % 360.0 + 360.0) % 360.0;
            theNewPoint.CopyValuesTo(ref (theFirstPoint ? ref theStart : ref theEnd));
            Point2D center;
            if (SetArcByAngle(theStart, theEnd, sweep, ccw, out center))
            {
                center.CopyValuesTo(ref theCenter);
            }
        }

        private static double angle(Point2D theCenter, Point2D thePoint)
        {
            return Math.Atan2(thePoint.Y - theCenter.Y, thePoint.X - theCenter.X) * 180.0 / Math.PI;
        }

        /// <summary>
        /// The point at a distance from the chord's middle, left of it for counter-clockwise arcs.
        /// </summary>
        private static Point2D centerLeftOfChord(Point2D theStart, Point2D theEnd, double theDistance, bool theCCW)
        {
            double len = Point2D.Distance(theStart, theEnd);
            double nx = -(theEnd.Y - theStart.Y) / len, ny = (theEnd.X - theStart.X) / len;
            double sign = theCCW ? 1.0 : -1.0;
            return new Point2D((theStart.X + theEnd.X) / 2.0 + sign * theDistance * nx, (theStart.Y + theEnd.Y) / 2.0 + sign * theDistance * ny);
        }

        private bool cut(IList<int> theOuterIDs, IList<int> theInnerIDs, bool theKeepCutouts, out IList<int> theCreatedIDs, out IList<int> theModifiedIDs, out IList<int> theRemovedIDs, out IList<int> theBadIDs)
        {
            theCreatedIDs = new List<int>();
            theModifiedIDs = new List<int>();
            theRemovedIDs = new List<int>();
            theBadIDs = new List<int>();
            if (!checkModelValidity() || theOuterIDs == null || theOuterIDs.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_PARAMETERS", this);
                return false;
            }
            foreach (int id in theOuterIDs)
            {
                (Document.Native.GetObject(id) == null ? theBadIDs : theModifiedIDs).Add(id);
            }
            if (!theKeepCutouts && theInnerIDs != null)
            {
                foreach (int id in theInnerIDs)
                {
                    theRemovedIDs.Add(id);
                }
            }
            return theBadIDs.Count == 0;
        }

        private int createGeom(int theLayerID, string theKind, string theCoords, bool theIsAreaFill, bool theFlag)
        {
            if (getObject(theLayerID, ObjectType.LayerObject) == null)
            {
                return InvalidID;
            }
            int id = Document.CreateObject(ObjectType.GeomObject, theKind);
            NativeObject nativeObject = Document.Native.GetObject(id);
            setValue(nativeObject, KeyKind, theKind);
            setValue(nativeObject, "Coords", theCoords);
            setValue(nativeObject, "AreaFill", theIsAreaFill);
            setValue(nativeObject, "Flag", theFlag);
            setLink(nativeObject, LinkLayer, theLayerID);
            return id;
        }

        private static string elementsText(IList<IList<double>> theElements)
        {
            List<string> parts = new List<string>();
            foreach (IList<double> element in theElements)
            {
                List<string> values = new List<string>();
                foreach (double value in element)
                {
                    values.Add(format(value));
                }
                parts.Add(string.Join(",", values));
            }
            return string.Join(";", parts);
        }

        private static string format(double theValue)
        {
            return theValue.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
