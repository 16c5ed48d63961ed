/*
 * Holds two picked points for a distance measurement and derives from them the X and Y gaps, the
 * straight distance and an angle, all recomputed on each read. The constructor subscribes to both
 * points' Modified events, so a change to either point, or a call to Init, raises this object's
 * Modified event. Each result is 0 until both points report IsValid.
 */
using System;
using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo 
{
    /// <summary>
    /// PropertyMeasure holds all relevant information concerning the distance measurement function
    /// </summary>
    [TypeConverter(typeof(RuntimePropertyConverter))]
    public class PropertyMeasure
    {

        #region Public Functions and Definitions

        /// <summary>
        /// Each point gets its own subscription; the fields are never reassigned here, so both
        /// subscriptions stay on the same two point objects.
        /// </summary>
        public PropertyMeasure()
            : base()
        {
            myPreviousPoint = new Point2D();
            myPreviousPoint.Modified += new EventHandler(OnPointModified);

            myCurrentPoint = new Point2D();
            myCurrentPoint.Modified += new EventHandler(OnPointModified);
        }

        [PropertyOrder(10)]
        [LocalizedCategory("CAT_GEOMETRY", "PropertyMeasure")]
        [LocalizedDescription("PR_PICK_FIRST_POINT_TO_MERASURE_DESCR", "PropertyMeasure")]
        public Point2D PreviousPoint
        {
            get
            {
                return myPreviousPoint;
            }
        }

        [PropertyOrder(11)]		
        [LocalizedCategory("CAT_GEOMETRY", "PropertyMeasure")]
        [LocalizedDescription("PR_PICK_THE_SECOND_POINT_TO_MEASURE_DESCR", "PropertyMeasure")]
        public Point2D CurrentPoint
        {
            get
            {
                return myCurrentPoint;
            }
        }

		[PropertyOrder(20)]
		[LocalizedCategory("CAT_DISTANCE", "PropertyMeasure")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDescription("PR_DISTANCE3_DESCR", "PropertyMeasure")]
		[MeasureType(MeasureType.Length)]
		public double LengthX
        {
            get
            {
                double dRet = 0.0;
                if (myPreviousPoint.IsValid() && myCurrentPoint.IsValid())
                {
                    // Absolute difference: previous X 5 and current X 2 give 3, and so do 2 and 5.
                    dRet = myPreviousPoint.X - myCurrentPoint.X;
                }
                return Math.Abs(dRet);
            }
        }
		
		[PropertyOrder(21)]
		[LocalizedCategory("CAT_DISTANCE", "PropertyMeasure")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDescription("PR_DISTANCE4_DESCR", "PropertyMeasure")]
		[MeasureType(MeasureType.Length)]
		public double LengthY
        {
            get
            {
                double dRet = 0.0;
                if (myPreviousPoint.IsValid() && myCurrentPoint.IsValid())
                {
                    // Absolute difference as for X: previous Y 1 and current Y 7 give 6.
                    dRet = myPreviousPoint.Y - myCurrentPoint.Y;
                }
                return Math.Abs(dRet);
            }
        }
		
		[PropertyOrder(22)]
		[LocalizedCategory("CAT_DISTANCE", "PropertyMeasure")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDescription("PR_DISTANCE5_DESCR", "PropertyMeasure")]
		[MeasureType(MeasureType.Length)]
		public double Length
        {
            get
            {
                double dRet = 0.0;
                if (myPreviousPoint.IsValid() && myCurrentPoint.IsValid())
                {
                    double dx = (myPreviousPoint.X - myCurrentPoint.X);
                    double dy = (myPreviousPoint.Y - myCurrentPoint.Y);
                    // Euclidean distance: from (0,0) to (3,4) gives 5.
                    dRet = Math.Sqrt(dx * dx + dy * dy);
                }
                return dRet;
            }
        }
		
		[PropertyOrder(23)]
		[LocalizedCategory("CAT_DISTANCE", "PropertyMeasure")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDescription("PR_DISTANCE6_DESCR", "PropertyMeasure")]
		[MeasureType(MeasureType.Angle)]
		public double Angle
        {
            get
            {
                double dRet = 0.0;
                if (myPreviousPoint.IsValid() && myCurrentPoint.IsValid())
                {
                    // Direction runs from the previous point to the current one; only the
                    // normalized X component enters acos, so the result in radians lies between 0
                    // and π.
                    double dx = (myCurrentPoint.X - myPreviousPoint.X);
                    double dy = (myCurrentPoint.Y - myPreviousPoint.Y);
                    double l = Math.Sqrt(dx * dx + dy * dy);
                    dx /= l;
                    // For (0,0) to (3,4): dx becomes 0.6 and the angle is about 0.927, which is
                    // the same value (0,0) to (3,-4) gives.
                    dRet = Math.Acos(dx);
                }
                return dRet;
            }
        }

        /// <summary>
        /// Resets the item
        /// </summary>
        public void Init()
        {
            // If clearing a point raises that point's Modified, listeners hear it through
            // OnPointModified before the final unconditional RaiseModified.
            myPreviousPoint.Clear();
            myCurrentPoint.Clear();

            RaiseModified();
        }

        /// <summary>
        /// Public delegate field: listeners attach with +=, and RaiseModified calls it with this
        /// object as sender.
        /// </summary>
        public EventHandler Modified;

        #endregion Public Functions and Definitions
		

        #region private functions
        /// <summary>
        /// Forwards either point's change as this object's Modified, naming this object rather than
        /// the point as sender.
        /// </summary>
        private void OnPointModified(object sender, EventArgs e)
        {
            RaiseModified();
        }

        private void RaiseModified()
        {
            // With no listener attached, nothing is raised.
            if (Modified != null)
            {
                Modified(this, new EventArgs());
            }
        }
        #endregion

        #region Member Variables

        private Point2D myPreviousPoint;
        private Point2D myCurrentPoint;

        private OccDocument myDocument;

        #endregion Member Variables
    }
}
