/*
 * Holds two picked points and derives distance readings between them for a property grid. A change
 * to either point, or a call to Init, raises the public Modified event. Every reading is computed
 * on each read and is zero unless both points report IsValid. LengthX and LengthY are absolute
 * coordinate differences and Length is the straight-line distance. Angle is the angle, against the
 * X axis, of the vector from the previous point to the current one.
 */
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using System;
using GALDELIO.Core.OCC.Common;
using System.ComponentModel;

namespace GALDELIO.Pritalio.OCC.Algo
{
    [TypeConverter(typeof(RuntimePropertyConverter))]
    public class PropertyMeasure
    {
        private Point2D myPreviousPoint = null;
        private Point2D myCurrentPoint = null;

        /// <summary>
        /// Public delegate field; subscribers are called when either point changes and when Init
        /// runs.
        /// </summary>
        public EventHandler Modified;
        private GALDELIO.Core.OCC.Common.OccDocument myDocument;

        public PropertyMeasure()
        {
            // Create location objects
            myPreviousPoint = new Point2D();
            // Changes to either point feed the same Modified event through OnPointModified.
            myPreviousPoint.Modified += new EventHandler(OnPointModified);

            myCurrentPoint = new Point2D();
            myCurrentPoint.Modified += new EventHandler(OnPointModified);
        }

        #region Properties

        [PropertyOrder(10)]
        [LocalizedCategoryAttribute("CAT_GEOMETRY", "PropertyMeasure")]
        [LocalizedDescriptionAttribute("PR_PICK_FIRST_POINT_TO_MERASURE_DESCR", "PropertyMeasure")]
        public Point2D PreviousPoint 
        {
            get { return myPreviousPoint; }
        }

        [PropertyOrder(11)]
        [LocalizedCategoryAttribute("CAT_GEOMETRY", "PropertyMeasure")]
        [LocalizedDescriptionAttribute("PR_PICK_THE_SECOND_POINT_TO_MEASURE_DESCR", "PropertyMeasure")]
        public Point2D CurrentPoint
        {
            get { return myCurrentPoint; }
        }

        [PropertyOrder(20)]
        [LocalizedCategoryAttribute("CAT_DISTANCE", "PropertyMeasure")]
        [LocalizedDescriptionAttribute("PR_DISTANCE3_DESCR", "PropertyMeasure")]
        [TypeConverterAttribute(typeof(DoubleTypeConverter))]
        [MeasureTypeAttribute(MeasureType.Metric)]
        public double LengthX
        {
            get
            {
                double len = 0.0;

                if (myPreviousPoint.IsValid() &&
                    myCurrentPoint.IsValid())
                {
                    len = (myPreviousPoint.X - myCurrentPoint.X);
                }
                // Absolute value: a previous X of 5 and a current X of 2 give 3, and so do 2 and
                // 5.
                return System.Math.Abs(len); 
            }
        }

        [PropertyOrder(21)]
        [LocalizedCategoryAttribute("CAT_DISTANCE", "PropertyMeasure")]
        [LocalizedDescriptionAttribute("PR_DISTANCE4_DESCR", "PropertyMeasure")]
        [TypeConverterAttribute(typeof(DoubleTypeConverter))]
        [MeasureTypeAttribute(MeasureType.Metric)]
        public double LengthY
        {
            get
            {
                double len = 0.0;

                if (myPreviousPoint.IsValid() &&
                    myCurrentPoint.IsValid())
                {
                    len = (myPreviousPoint.Y - myCurrentPoint.Y);
                }
                return System.Math.Abs(len); 
            }
        }

        [PropertyOrder(22)]
        [LocalizedCategoryAttribute("CAT_DISTANCE", "PropertyMeasure")]
        [LocalizedDescriptionAttribute("PR_DISTANCE5_DESCR", "PropertyMeasure")]
        [TypeConverterAttribute(typeof(DoubleTypeConverter))]
        [MeasureTypeAttribute(MeasureType.Metric)]
        public double Length
        {
            get
            {
                double len = 0.0;

                if (myPreviousPoint.IsValid() &&
                    myCurrentPoint.IsValid())
                {
                    double x = myPreviousPoint.X - myCurrentPoint.X;
                    double y = myPreviousPoint.Y - myCurrentPoint.Y;

                    // Euclidean distance: differences of 3 and 4 give 5.
                    len = System.Math.Sqrt(x*x + y*y);
                }

                return len; 
            }
        }

        [PropertyOrder(23)]
        [LocalizedCategoryAttribute("CAT_DISTANCE", "PropertyMeasure")]
        [LocalizedDescriptionAttribute("PR_DISTANCE6_DESCR", "PropertyMeasure")]
        [TypeConverterAttribute(typeof(DoubleTypeConverter))]
        [MeasureTypeAttribute(MeasureType.Angle)]
        [Precision(1)]
        public double Angle
        {
            get
            {
                double angle = 0.0;

                if (myPreviousPoint.IsValid() &&
                    myCurrentPoint.IsValid())
                {
                    // The vector runs from the previous point to the current one, the reverse of
                    // the Length properties; the direction matters only for the angle.
                    double x = myCurrentPoint.X - myPreviousPoint.X;
                    double y = myCurrentPoint.Y - myPreviousPoint.Y;

                    // Acos of the normalised X component gives 0 to pi radians, so the sign of Y
                    // is lost: (1,1) and (1,-1) both give pi/4, about 0.785. Coincident points
                    // make len zero, and 0/0 makes the angle NaN.
                    double len = System.Math.Sqrt(x * x + y * y);
                    x = x / len;

                    angle = System.Math.Acos(x);
                }
                return angle;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Clears both points and then raises Modified explicitly, which guarantees at least one
        /// notification. Clearing a point may also raise Modified through the point handlers.
        /// </summary>
        public void Init()
        {
            myPreviousPoint.Clear();
            myCurrentPoint.Clear();

            //
            // Notify that the Element changed
            //
            RaiseModified();
        }
        #endregion

        #region Private Methods
        private void OnPointModified(object sender, EventArgs e)
        {
            RaiseModified();
        }

        private void RaiseModified()
        {
            // Checks for null because there may be no subscriber. The sender passed on is this
            // measure, not the point that changed.
            if (Modified != null)
            {
                Modified(this, new EventArgs());
            }
        }
        #endregion
    }
}
