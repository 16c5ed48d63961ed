namespace GALDELIO.Core.Utility
{
    /// <summary>Conversions the dialogs use for their numeric inputs.</summary>
    public static partial class Helpers
    {
        /// <summary>The value as a decimal for a numeric input; negative values give 0.</summary>
        public static decimal ConvertDoubleToPositiveDecimal(double theValue)
        {
            return theValue > 0 ? (decimal)theValue : 0m;
        }

        /// <summary>A value in SI units converted into the user's units of its measure type.</summary>
        public static double ConvertFromSIValue(this double theValue, MeasureType theType)
        {
            return UnitSystem.ConvertToUserValue(theValue, theType);
        }

        /// <summary>Disposes an object that may be null.</summary>
        public static void SaveAndDisposeObject(System.IDisposable theObject)
        {
            if (theObject != null)
                theObject.Dispose();
        }
    }
}
