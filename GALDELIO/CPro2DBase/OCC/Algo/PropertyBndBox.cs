namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System.ComponentModel;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Properties;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Property wrapper to show an axis aligned bounding box
    [TypeConverter(typeof(BndBoxTypeConverter))]
    public class PropertyBndBox
    {
        /// @brief Holds minimum angle of axis aligned box
        protected Point2D myMinAngle;

        /// @brief Holds maximum angle of axis aligned box
        protected Point2D myMaxAngle;

        /// @brief Standard constructor
        public PropertyBndBox()
        {
            // Both corners start at the origin, so a new box is shown as a single point.
            this.myMinAngle = new Point2D(0, 0);
            this.myMaxAngle = new Point2D(0, 0);
        }

        /// @brief Gets minimal angle of axis aligned box
        [ReadOnly(true)]
        [TypeConverter(typeof(ReadOnlyPointTypeConverter))]
        [PropertyOrder(1)]
        [LocalizedDescription("PR_RETURNS_THE_MINIMAL_CORNER_OF_THE_BOX_DESCR", "PropertyBndBox")]
        [LocalizedDisplayName("PR_MINANGLE_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyIObjectMeasure")]
        public Point2D MinAngle
        {
            get
            {
                return this.myMinAngle;
            }

            set
            {
                // No check that the minimum corner stays below the maximum corner.
                this.myMinAngle = value;
            }
        }

        /// @brief Gets maximum angle of axis aligned box
        [LocalizedDisplayName("PR_MAXANGLE_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyIObjectMeasure")]
        [LocalizedDescription("PR_RETURNS_THE_MAXIMAL_CORNER_OF_THE_BOX_DESCR", "PropertyBndBox")]
        [PropertyOrder(2)]
        [ReadOnly(true)]
        [TypeConverter(typeof(ReadOnlyPointTypeConverter))]
        public Point2D MaxAngle
        {
            get
            {
                return this.myMaxAngle;
            }

            set
            {
                this.myMaxAngle = value;
            }
        }
    }
    /// @}
    /// @}
    /// @}
}
