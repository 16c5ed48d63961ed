using System;
using System.Globalization;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// The unit systems of the program: values are held in document units (millimeters, degrees,
    /// seconds) and shown in the units the user chose.
    /// </summary>
    public static class UnitSystem
    {
        private static readonly UnitSystemInfo myDocumentUnits = new UnitSystemInfo(LengthUnits.Millimeters, AngleUnits.Degrees, TimeUnits.Seconds);

        private static UnitSystemInfo myUserUnits = myDocumentUnits;

        /// <summary>Raised when the user units change.</summary>
        public static event EventHandler UnitSystemChangedEventHandler;

        public static UnitSystemInfo DocumentUnits
        {
            get { return myDocumentUnits; }
        }

        public static UnitSystemInfo UserUnits
        {
            get { return myUserUnits; }
        }

        public static void SetUserUnits(UnitSystemInfo theUnits)
        {
            myUserUnits = theUnits;
            if (UnitSystemChangedEventHandler != null)
                UnitSystemChangedEventHandler(null, System.EventArgs.Empty);
        }

        public static void SetUserUnits(LengthUnits theLengthUnit)
        {
            SetUserUnits(new UnitSystemInfo(theLengthUnit, myUserUnits.AngleUnit, myUserUnits.TimeUnit));
        }

        public static void SetUserUnits(AngleUnits theAngleUnit)
        {
            SetUserUnits(new UnitSystemInfo(myUserUnits.LengthUnit, theAngleUnit, myUserUnits.TimeUnit));
        }

        /// <summary>Millimeters for a metric region of the operating system, inches otherwise.</summary>
        public static UnitSystemInfo GetOSUnitSystem()
        {
            LengthUnits aLength = RegionInfo.CurrentRegion.IsMetric ? LengthUnits.Millimeters : LengthUnits.Inches;
            return new UnitSystemInfo(aLength, myDocumentUnits.AngleUnit, myDocumentUnits.TimeUnit);
        }

        public static double ConvertToUserValue(double theValue, MeasureType theType)
        {
            return ConvertBetween(theValue, theType, myDocumentUnits, myUserUnits);
        }

        public static double ConvertToUserValue(double theValue, MeasureType theType, UnitSystemInfo theUnits)
        {
            return ConvertBetween(theValue, theType, myDocumentUnits, theUnits);
        }

        public static double ConvertFromUserValue(double theValue, MeasureType theType)
        {
            return ConvertBetween(theValue, theType, myUserUnits, myDocumentUnits);
        }

        public static double ConvertDecimals(double theValue, MeasureType theType, UnitSystemInfo theFrom, UnitSystemInfo theTo)
        {
            return ConvertBetween(theValue, theType, theFrom, theTo);
        }

        /// <summary>Converts theValue of the measure theType from the units theFrom into theTo.</summary>
        public static double ConvertBetween(double theValue, MeasureType theType, UnitSystemInfo theFrom, UnitSystemInfo theTo)
        {
            return theValue * factor(theType, theFrom) / factor(theType, theTo);
        }

        public static string GetUnitNotation(MeasureType theType)
        {
            return GetUnitNotation(theType, myUserUnits);
        }

        public static string GetUnitNotation(MeasureType theType, UnitSystemInfo theUnits)
        {
            string aLength = GetUnitNotation(theUnits.LengthUnit);
            switch (theType)
            {
                case MeasureType.Length: return aLength;
                case MeasureType.Area: return aLength + "²";
                case MeasureType.Volume: return aLength + "³";
                case MeasureType.Angle: return theUnits.AngleUnit == AngleUnits.Degrees ? "°" : "rad";
                case MeasureType.Percent: return "%";
                case MeasureType.Speed: return aLength + "/" + timeNotation(theUnits.TimeUnit);
                case MeasureType.Time: return timeNotation(theUnits.TimeUnit);
                default: return string.Empty;
            }
        }

        public static string GetUnitNotation(LengthUnits theUnit)
        {
            switch (theUnit)
            {
                case LengthUnits.Meters: return "m";
                case LengthUnits.Centimeters: return "cm";
                case LengthUnits.Micrometers: return "µm";
                case LengthUnits.Inches: return "in";
                case LengthUnits.Mils: return "mil";
                default: return "mm";
            }
        }

        private static string timeNotation(TimeUnits theUnit)
        {
            return theUnit == TimeUnits.Milliseconds ? "ms" : "s";
        }

        /// <summary>The size of one unit of theType in theUnits, in millimeters, degrees and seconds.</summary>
        private static double factor(MeasureType theType, UnitSystemInfo theUnits)
        {
            double aLength = lengthFactor(theUnits.LengthUnit);
            double aTime = theUnits.TimeUnit == TimeUnits.Milliseconds ? 0.001 : 1.0;
            switch (theType)
            {
                case MeasureType.Length: return aLength;
                case MeasureType.Area: return aLength * aLength;
                case MeasureType.Volume: return aLength * aLength * aLength;
                case MeasureType.Angle: return theUnits.AngleUnit == AngleUnits.Radians ? 180.0 / Math.PI : 1.0;
                case MeasureType.Speed: return aLength / aTime;
                case MeasureType.Time: return aTime;
                default: return 1.0;
            }
        }

        private static double lengthFactor(LengthUnits theUnit)
        {
            switch (theUnit)
            {
                case LengthUnits.Meters: return 1000.0;
                case LengthUnits.Centimeters: return 10.0;
                case LengthUnits.Micrometers: return 0.001;
                case LengthUnits.Inches: return 25.4;
                case LengthUnits.Mils: return 0.0254;
                default: return 1.0;
            }
        }
    }
}
