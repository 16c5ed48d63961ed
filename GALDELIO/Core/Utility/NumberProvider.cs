/*
 * Holds the static number settings shared by the whole program. It maps value range types to
 * format flags and limits, picks default precisions and resolutions, and formats and parses
 * numbers with a decimal separator that can be configured. Ranges are stored in ValueUS units
 * (millimeters, degrees, seconds) and converted to a target unit system when they are queried.
 * Formatting and parsing both use CurrentDecimalSeparator, so setting DecimalSeparator or
 * IsUseOSCulture changes the output of DoubleToString and the input StringToDouble accepts.
 * StringToDouble also accepts any separator that has ever been assigned to DecimalSeparator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client;
using System.Windows.Forms;
using System.Globalization;

namespace GALDELIO.Core.Utility {
    /// <summary>
    /// Handles conversion and localization of values.
    /// </summary>
    public class NumberProvider
    {
        /// <summary>
        /// Pairs a set of format flags with an upper bound for one ValueRangeType entry in
        /// myLimits.
        /// </summary>
        private struct ValueDefinition
        {
            /// <summary>
            /// Combination of ValueFormatFlags. PositiveValue sets the minimum to zero,
            /// ZeroNotAllowed raises it to the resolution, LimitedRange makes Limit the maximum,
            /// and the precision flags choose the default decimal count.
            /// </summary>
            public ValueFormatFlags Format;
            /// <summary>
            /// Upper bound in ValueUS units. GetValueRange reads it only when Format contains
            /// LimitedRange; otherwise MaximalValue is used.
            /// </summary>
            public double Limit;
            public ValueDefinition( ValueFormatFlags theFlags, double theLimit )
            {
                Format = theFlags;
                Limit = theLimit;
            }

            /// <summary>
            /// Used for ranges without LimitedRange, so the zero Limit is never read as a bound.
            /// </summary>
            public ValueDefinition( ValueFormatFlags theFlags )
            {
                Format = theFlags;
                Limit = 0;
            }
        }

        /// <summary>
        /// Predefined ranges
        /// </summary>
        private static Dictionary<ValueRangeType, ValueDefinition> myLimits;
        /// <summary>
        /// Value unit system.
        /// </summary>
        public static UnitSystemInfo ValueUS;
        /// <summary>
        /// Value used for limits with undefined ranges
        /// </summary>
        public static double MaximalValue = 1000000;
        /// <summary>
        /// Default precision
        /// </summary>
        public static int DefaultPrecision = 3;
        /// <summary>
        /// Decimal separator
        /// </summary>
        private static string myDecimalSeparator;
        /// <summary>
        /// All parseable separators
        /// </summary>
        private static List<string> myAllowedSeparators;
        /// <summary>
        /// Controls if the application culture is used to interpret the decimal separator.
        /// </summary>
        private static bool myUseOSCulture = false;

        /// <summary>
        /// Separator change event
        /// </summary>
        private static EventHandler myDecimalSeparatorChanged;
        /// <summary>
        /// Controls if the units are always added when representing values as text
        /// </summary>
        public static bool ShowUnit = true;
        /// <summary>
        /// Controls appending of trailing zeros when representing values as text
        /// </summary>
        private static bool mySuppressTrailingZeros = true;

        static NumberProvider()
        {
            // The default ValueUS units are the base units of every Limit below. GetValueRange
            // converts the limits from these units to the requested system.
            ValueUS = new UnitSystemInfo();
            ValueUS.LengthUnit = LengthUnits.Millimeters;
            ValueUS.AngleUnit = AngleUnits.Degrees;
            ValueUS.TimeUnit = TimeUnits.Seconds;

            // Only the types added here have fixed flags. UserDefined and any other enum value are
            // absent, so lookups fall back to caller-supplied minimums or to measure-type
            // precision.
            myLimits = new Dictionary<ValueRangeType,ValueDefinition>();

            /// Any positive number regardless of precision.
            myLimits.Add(ValueRangeType.Positive, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.DoublePrecision));

            /// Any number
            myLimits.Add(ValueRangeType.Rational, new ValueDefinition(ValueFormatFlags.DoublePrecision));

            /// Any number from ( 0 .. 100 ]. 
            myLimits.Add(ValueRangeType.Limited, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.ZeroNotAllowed | ValueFormatFlags.DoublePrecision | ValueFormatFlags.LimitedRange, 100));

            /// Any number from [ 0 .. 100 ] 
            myLimits.Add(ValueRangeType.LimitedZero, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.DoublePrecision | ValueFormatFlags.LimitedRange, 100));

            /// Any number from ( 0 .. 0.1 ]. 
            myLimits.Add(ValueRangeType.Tolerance, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.ZeroNotAllowed | ValueFormatFlags.DoublePrecision | ValueFormatFlags.LimitedRange, 0.1));

            /// Any number from ( 0 .. 100 ],
            myLimits.Add(ValueRangeType.Factor, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.ZeroNotAllowed | ValueFormatFlags.ExtendedPrecision | ValueFormatFlags.LimitedRange, 100));

            /// Any number in [ 0 .. 1000000 ]
            myLimits.Add(ValueRangeType.PercentFactor, new ValueDefinition(ValueFormatFlags.PositiveValue| ValueFormatFlags.DecimalPrecision | ValueFormatFlags.LimitedRange, 1000000));

            /// Any integer number from [ 0 .. 100 ], precision is 0.
            myLimits.Add(ValueRangeType.Count, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.IntegerPrecision | ValueFormatFlags.LimitedRange, 100));
            // Has no LimitedRange, so its maximum becomes MaximalValue; its integer precision
            // gives a resolution of 1.
            myLimits.Add(ValueRangeType.PositiveInteger, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.IntegerPrecision));
            // ZeroNotAllowed with no LimitedRange gives the range [resolution .. MaximalValue].
            // With millimeters this is [0.001 .. 1000000] before conversion.
            myLimits.Add(ValueRangeType.StrictlyPositive, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.ZeroNotAllowed | ValueFormatFlags.DoublePrecision));

            /// Any value from [ 0 .. 100 ]
            myLimits.Add(ValueRangeType.Percent, new ValueDefinition(ValueFormatFlags.PositiveValue | ValueFormatFlags.DecimalPrecision | ValueFormatFlags.LimitedRange, 100));

            /// Any value from [ 0 .. 360 ]
            myLimits.Add(ValueRangeType.Angle360, new ValueDefinition(ValueFormatFlags.DecimalPrecision | ValueFormatFlags.LimitedRange, 360));

            /// Any value from [ -180 .. 180 ]
            myLimits.Add(ValueRangeType.Angle180, new ValueDefinition(ValueFormatFlags.DecimalPrecision | ValueFormatFlags.LimitedRange, 180));

            // Starts with only the invariant ".". The DecimalSeparator setter appends each new
            // separator, and nothing removes one, so parsing stays lenient toward every separator
            // used earlier.
            myAllowedSeparators = new List<string>(new string[] {
                CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator,
            });

            // No handler is attached until one is assigned through DecimalSeparatorChanged.
            myDecimalSeparatorChanged = null;
        }


        /// <summary>
        /// returns the default value type for a given measure type.
        /// </summary>
        /// <param name="theType">MeasureType</param>
        /// <returns>default ValueRangeType</returns>
        public static ValueRangeType GetDefaultValueType( MeasureType theType )
        {
            // Measure types without a case here, including None, fall through to UserDefined.
            switch( theType )
            {
            case MeasureType.Length:
                return ValueRangeType.Rational;

            case MeasureType.Angle:
                return ValueRangeType.Angle360;

            case MeasureType.Area:
            case MeasureType.Volume:
            case MeasureType.Speed:
            case MeasureType.Pressure:
            case MeasureType.Time:
                return ValueRangeType.Positive;

            case MeasureType.Percent:
                return ValueRangeType.Percent;
            }

            return ValueRangeType.UserDefined;
        }

        /// <summary>
        /// Returns the a list of all supported value types for a given measure type.
        /// </summary>
        /// <param name="theType">MeasureType</param>
        /// <returns>List of value ranges</returns>
        public static IList<ValueRangeType> SupportedValueTypes( MeasureType theType )
        {
            // A measure type with no case below returns an empty list, not null.
            IList<ValueRangeType> res = new List<ValueRangeType>();

            switch( theType )
            {
            // None offers every member of ValueRangeType, including ones that have no entry in
            // myLimits.
            case MeasureType.None:
                foreach( ValueRangeType r in Enum.GetValues( typeof( ValueRangeType ) ) )
                    res.Add( r );
                break;

            case MeasureType.Length:
            case MeasureType.Area:
            case MeasureType.Volume:
                // Length shares this branch with Area and Volume but is the only one that also
                // offers Rational, the only choice here that allows negatives besides UserDefined.
                if( theType == MeasureType.Length )
                    res.Add( ValueRangeType.Rational );
                res.Add( ValueRangeType.Positive );
                res.Add( ValueRangeType.Limited ); // ( 0..100 ]
                res.Add( ValueRangeType.LimitedZero ); // [ 0..100 ]
                res.Add( ValueRangeType.Tolerance ); // ( 0.. 0.1 ]
                res.Add( ValueRangeType.UserDefined ); // [ -MAX..MAX ]
                break;

            case MeasureType.Percent:
                res.Add( ValueRangeType.Percent ); // [ 0..100 ] 
                res.Add( ValueRangeType.PercentFactor ); // [ 0..1000000 ]
                res.Add( ValueRangeType.UserDefined ); // [ -1000000, +1000000 ]
                break;

            case MeasureType.Angle:
                res.Add( ValueRangeType.Angle360 ); // [ 0. 360 ]
                res.Add( ValueRangeType.Angle180 ); // [ -180..180 ]
                res.Add( ValueRangeType.UserDefined ); // [ -MAX..MAX ]
                break;

            case MeasureType.Speed:
            case MeasureType.Pressure:
            case MeasureType.Time:
                res.Add( ValueRangeType.Positive ); // [ 0...MAX ]
                res.Add( ValueRangeType.Limited );  // ( 0..100 ]
                res.Add( ValueRangeType.LimitedZero ); // [ 0..100 ]
                res.Add( ValueRangeType.UserDefined ); // [ -MAX, +MAX ]
                break;
            }

            return res;
        }

        /// <summary>
        /// Returns if the given value range can take negative values.
        /// </summary>
        public static bool CanBeNegative( ValueRangeType theValueType, double theMinimum )
        {
            // For types in myLimits the answer depends only on the PositiveValue flag and
            // theMinimum is ignored. For example, Angle180 gives true even if theMinimum is 0.
            bool Negatible = false;

            if( myLimits.ContainsKey( theValueType ) )
            {
                ValueDefinition x = myLimits[ theValueType ];
                Negatible = ( x.Format & ValueFormatFlags.PositiveValue ) == 0;
            }
            else if( theValueType == ValueRangeType.UserDefined )
            {
                // UserDefined and types without an entry both use the caller's minimum, so a
                // minimum of -5 gives true and 0 gives false.
                Negatible = theMinimum < 0;
            }
            else
                Negatible = theMinimum < 0;

            return Negatible;
        }

        public static bool GetValueRange( ValueRangeType theValueType, MeasureType theUnitType, out double theMinimum, out double theMaximum )
        {
            // Uses UserUnits as the target system, so the bounds come back in the units the user
            // currently sees.
            return GetValueRange( theValueType, theUnitType, UnitSystem.UserUnits, out theMinimum, out theMaximum );
        }


        /// <summary>
        /// Gets the minimum and  maximum value of a ValueRange
        /// </summary>
        /// <returns>true if the range is limited, false if it is infinite, values must not be used.</returns>
        public static bool GetValueRange( ValueRangeType theValueType, MeasureType theUnitType, UnitSystemInfo theUS, out double theMinimum, out double theMaximum )
        {
            // Both outputs start at the extremes of double. Callers receive these values whenever
            // the method returns false.
            bool limited = true;
            double limit;

            theMinimum = double.MinValue;
            theMaximum = double.MaxValue;

            if( theValueType == ValueRangeType.UserDefined )
            {
                limited = false;
            }
            else if( myLimits.ContainsKey( theValueType ) )
            {
                ValueDefinition r = myLimits[ theValueType ];
                // Fixed ranges use their own Limit; open ranges are capped at MaximalValue so they
                // still have a finite maximum to show.
                if( ( r.Format & ValueFormatFlags.LimitedRange ) != 0 )
                {
                    limit = r.Limit;
                }
                else
                {
                    limit = MaximalValue;
                }

                // The bound is converted from the ValueUS base units into theUS before it is
                // stored as the maximum, so a length limit of 100 mm is reported in whatever
                // length unit theUS uses.
                limit = UnitSystem.ConvertDecimals( limit, theUnitType, NumberProvider.ValueUS, theUS );

                theMaximum = limit;

                // Positive ranges start at zero. ZeroNotAllowed lifts the minimum to the smallest
                // step for theUS. For Tolerance in millimeters this gives [0.001 .. 0.1].
                if( ( r.Format & ValueFormatFlags.PositiveValue ) != 0 )
                {
                    theMinimum = 0;

                    if( ( r.Format & ValueFormatFlags.ZeroNotAllowed ) != 0 )
                        theMinimum = GetResolution( theValueType, theUS );
                }
                else
                    theMinimum = -limit;
            }
            else
            {
                // A type with no entry in myLimits is treated like UserDefined. The extremes set
                // above stay in place, and the result is false.
                limited = false;
            }

            return limited;
        }

        public static int GetDefaultPrecision( ValueRangeType theValueType, MeasureType theType, UnitSystemInfo theUS )
        {
            int res = 0;
            bool incomplete = false;
            // Precision flags are checked in the order Extended (6), Decimal (1), then Integer
            // (0). A type that has only DoublePrecision, or no entry at all, defers to its measure
            // type and unit system.
            if( myLimits.ContainsKey( theValueType ) )
            {
                ValueFormatFlags f = myLimits[ theValueType ].Format;

                if( ( f & ValueFormatFlags.ExtendedPrecision ) != 0 )
                {
                    res = 6;
                }
                else if( ( f & ValueFormatFlags.DecimalPrecision ) != 0 )
                {
                    res = 1;
                }
                else if( ( f & ValueFormatFlags.IntegerPrecision ) != 0 )
                {
                    res = 0;
                }
                else
                {
                    incomplete = true;
                }
            }
            else
            {
                incomplete = true;
            }

            if( incomplete )
            {
                // Example: Tolerance has only DoublePrecision. With Length and millimeters it
                // resolves here to 3 through the length-unit overload.
                res = GetDefaultPrecision( theType, theUS );
            }

            return res;
        }

        public static int GetDefaultPrecision( MeasureType theType )
        {
            return GetDefaultPrecision( theType, UnitSystem.UserUnits );
        }

        public static int GetDefaultPrecision( MeasureType theType, UnitSystemInfo theUS )
        {
            int res = 0;

            // Area, Volume and Speed take their precision from the length unit. Unlisted measure
            // types use the shared DefaultPrecision field, so changing that field changes their
            // output.
            switch( theType )
            {
            case MeasureType.Length:
            case MeasureType.Area:
            case MeasureType.Volume:
            case MeasureType.Speed:
                res = NumberProvider.GetDefaultPrecision( theUS.LengthUnit );
                break;

            case MeasureType.Percent:
                res = 1;
                break;

            case MeasureType.Pressure:
                res = 2;
                break;

            case MeasureType.Angle:
                res = NumberProvider.GetDefaultPrecision( theUS.AngleUnit );
                break;

            case MeasureType.Time:
                res = NumberProvider.GetDefaultPrecision( theUS.TimeUnit );
                break;

            default:
                res = DefaultPrecision;
                break;
            }

            return res;
        }

        public static int GetDefaultPrecision( LengthUnits theUnit )
        {
            // Units without a case keep DefaultPrecision. Finer units get fewer decimals, so
            // micrometers show whole numbers and meters show six places.
            int res = DefaultPrecision;
            switch( theUnit )
            {
            case LengthUnits.Inches:
            case LengthUnits.Centimeters:
                res = 4;
                break;
            case LengthUnits.Millimeters:
                res = 3;
                break;
            case LengthUnits.Micrometers:
                res = 0;
                break;
            case LengthUnits.Meters:
                res = 6;
                break;
            case LengthUnits.Mils:
                res = 2;
                break;
            default:
                break;
            }
            return res;
        }

        public static int GetDefaultPrecision( AngleUnits theUnit )
        {
            // Degrees show one decimal and radians two. Any other angle unit uses
            // DefaultPrecision.
            int res = DefaultPrecision;
            switch( theUnit )
            {
                case AngleUnits.Degrees:
                res = 1;
                break;
            case AngleUnits.Radians:
                res = 2;
                break;
            default:
                break;
            }

            return res;
        }

        public static int GetDefaultPrecision( TimeUnits theUnit )
        {
            // Milliseconds show whole numbers and seconds show three decimals. Other time units
            // use DefaultPrecision.
            int res = DefaultPrecision;
            switch( theUnit )
            {
            case TimeUnits.Milliseconds:
                res = 0;
                break;
            case TimeUnits.Seconds:
                res = 3;
                break;
            default:
                break;
            }

            return res;
        }


        public static double GetResolution( ValueRangeType theValueType )
        {
            return GetResolution( theValueType, UnitSystem.UserUnits );
        }

        public static double GetResolution( ValueRangeType theValueType, UnitSystemInfo theUS )
        {
            // The resolution is the smallest step a range accepts, 10 raised to minus the default
            // precision. GetValueRange uses it as the minimum for ZeroNotAllowed ranges.
            double res = 1.0;

            // Count gets a fixed step of 1, whatever the unit system.
            if( theValueType == ValueRangeType.Count )
            {
                res = 1;
            }
            else
            {
                int precision = 0;
                switch( theValueType )
                {
                case ValueRangeType.Angle180:
                case ValueRangeType.Angle360:
                    // Angle ranges get a step of 0.01 in degrees and stay at 1.0 in other angle
                    // units. Precision stays 0, so the loop below leaves that value unchanged.
                    if( theUS.AngleUnit == AngleUnits.Degrees )
                        res = 0.01;
                    break;
                default:
                    // Other types resolve precision as if they were lengths. Factor
                    // (ExtendedPrecision) gives 0.000001, Percent gives 0.1, and a DoublePrecision
                    // type in millimeters gives 0.001.
                    precision = NumberProvider.GetDefaultPrecision( theValueType, MeasureType.Length, theUS );
                    break;
                }

                while( precision > 0 )
                {
                    res /= 10;
                    precision--;
                }
            }

            return res;
        }


        #region Properties

        /// <summary>
        /// Gets/sets the decimal separator.
        /// </summary>
        public static string DecimalSeparator
        {
            get { return myDecimalSeparator; }
            set
            {
                // The comparison runs before the assignment so that the event can tell whether the
                // value really changed.
                bool changed = value != myDecimalSeparator;

                myDecimalSeparator = value;

                // The new separator is remembered for parsing even if it is later replaced, so
                // earlier separators stay accepted by StringToDouble.
                if( !myAllowedSeparators.Contains( myDecimalSeparator ) )
                    myAllowedSeparators.Add( myDecimalSeparator );

                // Fires only when the value changes. The new separator string is passed as the
                // sender instead of an object.
                if( changed && myDecimalSeparatorChanged != null )
                    myDecimalSeparatorChanged( myDecimalSeparator, System.EventArgs.Empty );
            }
        }

        /// <summary>
        /// Gets the operating systems decimal separator
        /// </summary>
        public static string OSDecimalSeparator
        {
            // Read on every access, so it follows culture changes on the current thread.
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// Gets all allowed decimal separators.
        /// </summary>
        public static string[] AllSeparatorValues
        {
            // Returns an array copy of the list, so callers cannot add entries to it.
            get { return myAllowedSeparators.ToArray(); }
        }

        /// <summary>
        /// Gets/sets UseOSCulture.
        /// </summary>
        public static bool IsUseOSCulture
        {
            get { return myUseOSCulture; }
            // When set, this overrides any explicit DecimalSeparator in CurrentDecimalSeparator
            // but leaves the stored value unchanged.
            set { myUseOSCulture = value; }
        }

        public static string CurrentDecimalSeparator
        {
            // Priority: the OS culture when IsUseOSCulture is set, then an explicit
            // DecimalSeparator, then the current culture. Because myDecimalSeparator starts out
            // null, the culture's separator is used until one is assigned.
            get
            {
                string sep = myDecimalSeparator;
                if( String.IsNullOrEmpty( sep ) )
                {
                    sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                }

                if( myUseOSCulture )
                {
                    sep = NumberProvider.OSDecimalSeparator;
                }

                return sep;
            }
        }

        public static NumberFormatInfo CurrentNumberFormat
        {
            get
            {
                // A new instance is built on every call, so only the decimal separator differs
                // from the culture-independent defaults; for example the negative sign stays "-".
                NumberFormatInfo res = new NumberFormatInfo();
                res.NumberDecimalSeparator = NumberProvider.CurrentDecimalSeparator; ;
                return res;
            }
        }

        public static CultureInfo CurrentCulture
        {
            get
            {
                // The separator is written onto the NumberFormat of the object that
                // CultureInfo.CurrentCulture returns, and that same object is handed back.
                CultureInfo res = CultureInfo.CurrentCulture;
                res.NumberFormat.NumberDecimalSeparator = NumberProvider.CurrentDecimalSeparator;
                return res;
            }
        }

        /// <summary>
        /// Gets/sets the decimal separator change event
        /// </summary>
        public static EventHandler DecimalSeparatorChanged
        {
            // Exposed as a plain field-like property, so assigning replaces every existing handler
            // and the null check in the setter guards the call.
            get { return myDecimalSeparatorChanged; }
            set { myDecimalSeparatorChanged = value; }
        }

        private static string getFormatString( int thePrecision )
        {
            // '#' drops zeros after the last significant digit, while '0' pads to the full
            // precision.
            char defaultChar = '0';
            if( mySuppressTrailingZeros )
                defaultChar = '#';

            // With precision 3, this yields "{0:0.###}" when trailing zeros are suppressed and
            // "{0:0.000}" otherwise. Precision 0 or less yields "{0:0}".
            return "{0:0" + ( thePrecision > 0 ? "." + new string( defaultChar, thePrecision ) : "" ) + "}";
        }

        /// <summary>
        /// Gets/sets if trailing zeros are removed from the values string representation.
        /// </summary>
        public static bool SuppressTrailingZeros
        {
            get { return mySuppressTrailingZeros; }
            set { mySuppressTrailingZeros = value; }
        }

        /// <summary>
        /// Converts a value to its string representation.
        /// </summary>
        public static string DoubleToString( double theValue )
        {
            // Uses the shared DefaultPrecision, 3 unless it is changed, so 2.5 becomes "2.5" when
            // trailing zeros are suppressed.
            return NumberProvider.DoubleToString( theValue, NumberProvider.DefaultPrecision );
        }

        /// <summary>
        /// Converts a value to its string representation.
        /// </summary>
        public static string DoubleToString( double theValue, int thePrecision )
        {
            int precision;
            {
                // Formats a 12-decimal probe string, then compares the position of the current
                // separator with the first '.' or ','.
                string test = string.Format( NumberProvider.CurrentNumberFormat, getFormatString( 12 ), theValue );
                int sepIndex = test.IndexOf( CurrentDecimalSeparator );
                int fractalIndex = test.IndexOfAny( new char[] { '.', ',' } );

                // The precision widens to that distance only when it exceeds the requested
                // precision. When the current separator is '.' or ',' the two indexes match, the
                // distance is 0, and the requested precision is kept.
                if( sepIndex >= 0 && fractalIndex - sepIndex > thePrecision )
                    precision = fractalIndex - sepIndex;
                else
                    precision = thePrecision;
            }

            // Example: 3.14159 with precision 2 and separator "." formats with "{0:0.##}" to
            // "3.14".
            return string.Format( NumberProvider.CurrentNumberFormat, getFormatString( precision ), theValue );
        }

        /// <summary>
        /// Converts a measure value to its string representation.
        /// </summary>
        public static string DoubleToString( double theValue, MeasureType theType )
        {
            // The value is treated as being in DocumentUnits and shown in UserUnits.
            return NumberProvider.DoubleToString( theValue, theType, UnitSystem.UserUnits );
        }

        /// <summary>
        /// Converts a measure value to its string representation.
        /// </summary>
        public static string DoubleToString( double theValue, MeasureType theType, bool theConvert )
        {
            double res = theValue;
            // Precision always comes from UserUnits, even when theConvert is false and the value
            // is shown as given.
            int precision = NumberProvider.GetDefaultPrecision( theType );
            string text;
            string unit;
            
            // Conversion to user units is optional here. With false, the number is formatted as
            // passed but still gets the user-unit notation.
            if( theConvert ) 
                res = UnitSystem.ConvertToUserValue( theValue, theType );

            text = NumberProvider.DoubleToString( res, precision );

            if( NumberProvider.ShowUnit )
            {
                // Add unit notation
                unit = UnitSystem.GetUnitNotation( theType );

                // An empty notation, for a measure type without a unit, leaves the text without a
                // trailing space.
                if( !string.IsNullOrEmpty( unit ) )
                    text = text + " " + unit;
            }

            return text;
        }

        /// <summary>
        /// Converts a measure value to its string representation.
        /// </summary>
        public static string DoubleToString( double theValue, MeasureType theType, UnitSystemInfo theUS )
        {
            double res;
            int precision;
            string text;

            {
                // The value is taken from DocumentUnits into theUS, and the precision and unit
                // notation also follow theUS, so all three stay consistent.
                res = UnitSystem.ConvertBetween( theValue, theType, UnitSystem.DocumentUnits, theUS );
                precision = NumberProvider.GetDefaultPrecision( theType, theUS );
                text = NumberProvider.DoubleToString( res, precision );
            }

            if( NumberProvider.ShowUnit )
            {
                // Add unit notation
                string unit = UnitSystem.GetUnitNotation( theType, theUS );
                // The output is the number, one space and the notation, for example "12.5 <unit>";
                // it is left bare when ShowUnit is false.
                if( !string.IsNullOrEmpty( unit ) )
                    text = text + " " + unit;
            }

            return text;
        }

        public static bool StringToDouble( string theSource, out double theValue )
        {
            bool res = false;
            string text;

            // theValue is 0 whenever the method returns false. theSource must not be null because
            // Trim is called on it.
            theValue = 0;

            text = theSource.Trim();

            if( string.IsNullOrEmpty( text ) )
            {
                return res;
            }

            // Normalize separator chars and cut off everything that can not be parsed
            {
                // Characters are checked left to right. Digits always pass, and a minus sign is
                // kept only at the very start, within the length of the sign string.
                NumberFormatInfo ni = NumberProvider.CurrentNumberFormat;
                string sep = ni.NumberDecimalSeparator;
                string neg = ni.NegativeSign;

                for( int pos = 0; pos < text.Length; pos++ )
                {
                    if( char.IsDigit( text[ pos ] ) )
                        continue;

                    string c = text[ pos ].ToString();

                    // Leading negative sign
                    if( neg.Contains( c ) && pos < neg.Length )
                        continue;

                    // Only the first separator-like character is accepted. A second one, or any
                    // other character such as an exponent marker, cuts the text off there, so
                    // "1.2.3" becomes "1.2" and "1e5" becomes "1".
                    if( !text.Substring( 0, pos ).Contains( sep ) )
                    {
                        if( sep.Contains( c ) )
                            continue;

                        // A remembered separator other than the current one is replaced in place.
                        // With current "," and allowed ".", the input "1.5" becomes "1,5", and pos
                        // skips past the inserted text.
                        if( myAllowedSeparators.Contains( c ) )
                        {
                            text = text.Remove( pos, 1 );
                            text = text.Insert( pos, sep );
                            pos += sep.Length - 1;
                            continue;
                        }
                    }

                    text = text.Substring( 0, pos );
                    break;
                }
            }

            // The configured format is tried first, then the invariant culture, then the thread
            // culture, and the first success wins. An empty result after truncation, such as input
            // "abc", fails all three.
            res = double.TryParse( text, NumberStyles.Float, NumberProvider.CurrentNumberFormat, out theValue );

            if( !res )
            {
                res = double.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out theValue );
            }

            if( !res )
            {
                res = double.TryParse( text, NumberStyles.Float, CultureInfo.CurrentCulture, out theValue );
            }

            return res;
        }
        #endregion

    }
}
