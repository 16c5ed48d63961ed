using GALDELIO.Core.Utility;
using System.ComponentModel;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// This class represents a bounding box as a single string.
    /// It is a transitory helper class for the conversion of a bounding box into units for the user interface
    /// </summary>
    [TypeConverter(typeof(BndBoxTypeConverter))]
    public class PropertyBndBox
    {
        /// <summary>
        /// Construct
        /// </summary>
        public PropertyBndBox()
        {
            // Both corners start at the origin, so a new box has zero size until its corners are
            // set.
            myMinAngle = new Point2D(0.0f, 0.0f); ;
            myMaxAngle = new Point2D(0.0f, 0.0f); ;
        }

        #region Implementation

        #region Min-Max Angle

        /// <summary>
        /// Gets or sets the minimal corner of the box.
        /// </summary>
        /// <value>The X and Y coordinate for the minimal corner of the box</value>
        /// <seealso cref="GALDELIO.Core.Utility.Point2D" />
        protected Point2D myMinAngle;

        /// <summary>
        /// The corner is read-only in the property grid. It is shown first and uses the point
        /// converter for the unit display.
        /// </summary>
        [LocalizedDisplayName("PR_MINANGLE_NAME", "PropertyIObjectMeasure"),
        LocalizedDescription("PR_RETURNS_THE_MINIMAL_CORNER_OF_THE_BOX_DESCR", "PropertyBndBox"),
        ReadOnly(true),
        PropertyOrderAttribute(1),
        TypeConverter(typeof(ReadOnlyPointTypeConverter))]
        public Point2D MinAngle
        {
            get { return myMinAngle; }
            set { myMinAngle = value; }
        }

        /// <summary>
        /// Gets or sets the maximalcorner of the box.
        /// </summary>
        /// <value>The X and Y coordinate for the maximal corner of the box</value>
        /// <seealso cref="GALDELIO.Core.Utility.Point2D" />
        protected Point2D myMaxAngle;

        /// <summary>
        /// Shown second, after the minimal corner, and equally read-only in the grid.
        /// </summary>
        [LocalizedDisplayName("PR_MAXANGLE_NAME", "PropertyIObjectMeasure"),
        LocalizedDescription("PR_RETURNS_THE_MAXIMAL_CORNER_OF_THE_BOX_DESCR", "PropertyBndBox"),
        ReadOnly(true),
        PropertyOrderAttribute(2),
        TypeConverter(typeof(ReadOnlyPointTypeConverter))]
        public Point2D MaxAngle
        {
            get { return myMaxAngle; }
            set { myMaxAngle = value; }
        }
        #endregion

        #endregion
    }

}
