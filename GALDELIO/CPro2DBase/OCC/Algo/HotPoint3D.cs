/*
 * Represents a 3D hot point: a type from the base class plus a 3D location. It also converts lists
 * of 3D hot points into 2D hot points for the 2D editing code.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Class representing a hot point used for 3D
    /// </summary>
    public class HotPoint3D : HotPointBase
    {
        /// <summary>
        /// Created in the constructor and never replaced; the Location setter only overwrites its
        /// coordinates.
        /// </summary>
        Point3D myPoint;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theType">Type of hot point</param>
        public HotPoint3D(HotPointType theType)
            :
            base(theType)
        {
            myPoint = new Point3D();
        }

        /// <summary>
        /// Location of hot point
        /// </summary>
        public Point3D Location
        {
            get
            {
                return myPoint;
            }
            set
            {
                // Copies X, Y and Z into the held point instead of storing the object passed in.
                myPoint.SetCoords(value.X, value.Y, value.Z);
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when thePoints is null. The output keeps the input
        /// order, one HotPoint per input point, and each carries only the type and the location
        /// converted by ToPoint2D.
        /// </summary>
        public static IList<HotPoint> ToHotPoint2D(IList<HotPoint3D> thePoints)
        {
            IList<HotPoint> aResult = null;
            HotPoint aPoint = null;

            aResult = new List<HotPoint>();
            if (thePoints != null)
            {
                aPoint = null;
                foreach (HotPoint3D aP in thePoints)
                {
                    aPoint = new HotPoint(aP.Type);
                    aPoint.Location = aP.Location.ToPoint2D();
                    aResult.Add(aPoint);
                }
            }

            return aResult;
        }
    }
}
