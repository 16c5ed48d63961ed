using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GALDELIO.Core.Utility.Properties
{
    /// <summary>
    /// Describes one point of a point list as a row "[n]" of a property grid.
    /// </summary>
    public class PointValueDescriptor : PropertyDescriptor
    {
        private readonly IList<Point2D> myPoints;
        private readonly int myIndex;
        private readonly bool myIsReadOnly;

        public PointValueDescriptor(IList<Point2D> thePoints, int theIndex, bool theIsReadOnly)
            : base("[" + theIndex + "]", null)
        {
            myPoints = thePoints;
            myIndex = theIndex;
            myIsReadOnly = theIsReadOnly;
        }

        public override Type ComponentType
        {
            get { return typeof(Point2D[]); }
        }

        public override Type PropertyType
        {
            get { return typeof(Point2D); }
        }

        public override bool IsReadOnly
        {
            get { return myIsReadOnly; }
        }

        public override TypeConverter Converter
        {
            get { return myIsReadOnly ? new ReadOnlyPointTypeConverter() : new PointTypeConverter(); }
        }

        public override object GetValue(object component)
        {
            return myPoints[myIndex];
        }

        public override void SetValue(object component, object value)
        {
            myPoints[myIndex] = (Point2D)value;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
