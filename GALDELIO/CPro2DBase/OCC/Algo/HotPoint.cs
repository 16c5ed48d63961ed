/*
 * HotPointBase carries a point's type, ID, sub-ID, end-point flag, angle and attached data, and
 * HotPoint adds a 2D location. Every member is a plain field accessor except the location setter,
 * which copies coordinates.
 */
using System;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using System.Security.Permissions ;
using GALDELIO.Core.IContracts;
using System.Runtime.InteropServices;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	public class HotPointBase
	{
		private HotPointType myType;
		private int myID;
		private int mySubID;
		private bool myEndPoint;
		private double myAngle;
        private ObjectWithComponents myData;

        /// <summary>
        /// Only the type comes from the caller; ID and SubID start at -1, the angle at 0 and Data
        /// at ObjectWithComponents.Empty until they are set.
        /// </summary>
        public HotPointBase( HotPointType theType)
		{
			myType = theType;
			myID = -1;
			mySubID = -1;
			myEndPoint = false;
			myAngle = 0.0;
            myData = ObjectWithComponents.Empty;
		}

		public HotPointType Type
		{
			get { return myType; }
			set { myType = value; }
		}

		public int ID
		{
			get { return myID; }
			set { myID = value; }
		}

		public int SubID
		{
			get { return mySubID; }
			set { mySubID = value; }
		}

		public bool IsEndPoint
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return myEndPoint; }
            // The U1 attributes pass this flag across an unmanaged boundary as one byte.
            [param: MarshalAs(UnmanagedType.U1)]
			set { myEndPoint = value; }
		}

		public double Angle
		{
			get { return myAngle; }
			set { myAngle = value; }
		}

        public ObjectWithComponents Data
        {
            get { return myData; }
            set { myData = value; }
        }
	}

	public class HotPoint : HotPointBase
	{
		private Point2D myPoint;

        public HotPoint( HotPointType theType): base( theType)
		{
			myPoint = new Point2D();
		}

		public Point2D Location
		{
			get { return myPoint; }
			// Writes the given X and Y into the existing point with SetCoords rather than
			// assigning value to the field.
			set { myPoint.SetCoords(value.X, value.Y); }
		}
	}
}
