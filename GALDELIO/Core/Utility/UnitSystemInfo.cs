namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// This class is a Helper structure to transfer different unit types
    /// for length, angle, and time.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(UnitSystemInfoTypeConverter))]
    public struct UnitSystemInfo
    {
        #region members

        /// <summary>
        /// Holds the length unit.
        /// </summary>
        private LengthUnits myLengthUnit;

        /// <summary>
        /// Holds the angle unit.
        /// </summary>
        private AngleUnits myAngleUnit;

        /// <summary>
        /// Holds the time unit.
        /// </summary>
        private TimeUnits myTimeUnit;
        #endregion // members

        #region properties

        /// <summary>
        /// This Property sets and gets the Unit for Length.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.EnumConverter))]
        public LengthUnits LengthUnit
        {
            // This is a struct, so a grid that edits a copy must write the whole value back to the
            // parent; NotifyParentProperty makes the parent refresh.
            get { return this.myLengthUnit; }
            set { this.myLengthUnit = value; }
        }

        /// <summary>
        /// This Property sets and gets the Unit for Angle.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public AngleUnits AngleUnit
        {
            // Unlike LengthUnit, this property relies on the enum type's own converter for its
            // grid dropdown.
            get { return this.myAngleUnit; }
            set { this.myAngleUnit = value; }
        }

        /// <summary>
        /// This Property sets and gets the Unit for Time.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public TimeUnits TimeUnit
        {
            // A default instance holds each enum's zero value for all three units, which may not
            // be a named member.
            get { return this.myTimeUnit; }
            set { this.myTimeUnit = value; }
        }
        #endregion // properties

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitSystemInfo" /> struct.
        /// </summary>
        /// <param name="theLength">The length.</param>
        /// <param name="theAngle">The angle.</param>
        /// <param name="theTime">The time.</param>
        public UnitSystemInfo(LengthUnits theLength, AngleUnits theAngle, TimeUnits theTime)
        {
            // All three fields must be set before the constructor returns, as a struct constructor
            // requires.
            this.myLengthUnit = theLength;
            this.myAngleUnit = theAngle;
            this.myTimeUnit = theTime;
        }
        #endregion // constructors
    }
}
