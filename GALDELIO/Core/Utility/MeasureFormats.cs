using System;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Define the unit of Length
    /// </summary>
    public enum LengthUnits { [System.ComponentModel.Description("IT_METERS")]        Meters, 
                              [System.ComponentModel.Description("IT_CENTIMETERS")]   Centimeters,
                              [System.ComponentModel.Description("IT_MILLIMETERS")]   Millimeters,      
                              [System.ComponentModel.Description("IT_MICROMETERS")]  Micrometers, 
                              [System.ComponentModel.Description("IT_INCHES")]        Inches,        
                              [System.ComponentModel.Description("IT_MILS")]          Mils,
                              // Name under which the 2D base layer's forms (029) name millimetres.
                              [System.ComponentModel.Description("IT_MILLIMETERS"), System.ComponentModel.Browsable(false)] milli = Millimeters,
                              // The other names carry their unit's description, since a value's name may come back as any of them;
                              // like milli they are not browsable, so a list of the units (the enum's converter) offers each unit once.
                              [System.ComponentModel.Description("IT_METERS"), System.ComponentModel.Browsable(false)] Meter = Meters, [System.ComponentModel.Description("IT_CENTIMETERS"), System.ComponentModel.Browsable(false)] Centimeter = Centimeters,
                              [System.ComponentModel.Description("IT_MILLIMETERS"), System.ComponentModel.Browsable(false)] Millimeter = Millimeters, [System.ComponentModel.Description("IT_MILLIMETERS"), System.ComponentModel.Browsable(false)] mm = Millimeters,
                              [System.ComponentModel.Description("IT_MILS"), System.ComponentModel.Browsable(false)] Mil = Mils,
                              // The names the 2D base UI layer (029) offers as resolution units.
                              [System.ComponentModel.Description("IT_INCHES"), System.ComponentModel.Browsable(false)] GUI_INCHES = Inches,
                              [System.ComponentModel.Description("IT_MILLIMETERS"), System.ComponentModel.Browsable(false)] GUI_MM = Millimeters };

    /// <summary>
    /// Define the unit of Time
    /// </summary>
    public enum TimeUnits { Seconds,
                            Milliseconds};

    /// <summary>
    /// Define the unit of Angles
    /// </summary>
    public enum AngleUnits { Radians,
                             Degrees };

    /// <summary>
    /// Public enumeration for the measurement type.
    /// </summary>
    public enum MeasureType { None,
                              Length,
                              Area,
                              Volume,
                              Angle,
                              Percent,
                              Speed,
                              Pressure,
                              Time,
                              CoordinateCoordinates,
                              Geneirc,
                              // A value in micrometres, shown plain: not converted to the user's units, no unit notation.
                              PlainMicrometer,
                              Distance = Length,
                              MET_METRIC = Length,
                              OneDimensional = Length,
                              Metric = Length, GeneralDim = Length, MilliMeter = Length, Milli = Length, Position = Length,
                              Percentage = Percent,
                              // Name under which the 2D base UI layer (029) names lengths.
                              UnitLength = Length};

    /// <summary>
    /// Flags to convert values in string representations.
    /// </summary>
    [Flags]
    internal enum ValueFormatFlags
    {
        /// <summary>
        /// AnyValue is 0, the empty combination, so Enum.HasFlag(AnyValue) is true for every value.
        /// The other members are distinct powers of two and combine with bitwise OR. For example,
        /// PositiveValue | ZeroNotAllowed is 3.
        /// </summary>
        AnyValue = 0, 
        PositiveValue = 1, 
        ZeroNotAllowed = 2,
        IntegerPrecision = 4, 
        DecimalPrecision = 8, 
        DoublePrecision = 16,
        ExtendedPrecision = 32, 
        LimitedRange = 64,
    }

    /// <summary>
    /// Enumeration of the supported value range types.
    /// </summary>
    public enum ValueRangeType
    {
        /// <summary>
        /// These members have fixed numbers, so reordering the declarations does not change their
        /// values. Count is an ordinary member with value 6, not the number of members, which is
        /// eighteen.
        /// </summary>
        UserDefined = 0,
        Rational = 1,
        Positive = 2,
        Limited = 3,
        LimitedZero = 4,
        Factor = 5,
        Count = 6,
        Tolerance = 7,
        Percent = 8,
        PercentFactor = 9,
        Angle360 = 10,
        Angle180 = 11,
        // Any number; these four are not in NumberProvider's table, so their range is unlimited.
        Double = 12,
        Free = 13,
        Position = 14,
        Full = 15,
        PositiveInteger = 16,
        StrictlyPositive = 17,
        // Names under which the 2D base layer's forms (029) name the same ranges.
        Natural = PositiveInteger,
        All = Full,
        // Names under which the Pritalio UI forms (034) name the same ranges.
        NonNegative = Positive,
        NonNegativeInteger = PositiveInteger,
        PositiveNonZero = StrictlyPositive,
        Any = Full
    }
}
