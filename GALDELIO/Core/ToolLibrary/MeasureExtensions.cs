using System.Globalization;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Texts of the task panel: translated captions with their unit, and values in the user's units.
    /// </summary>
    internal static class MeasureExtensions
    {
        public static string LocalizeString(this string theKey, object theContext)
        {
            return TranslationController.tr(theKey, theContext);
        }

        /// <summary>
        /// The translated caption with the unit put in its place holder {0}.
        /// </summary>
        public static string DisplayMeasureFormat(this string theKey, object theContext, string theUnit)
        {
            return string.Format(TranslationController.tr(theKey, theContext), theUnit);
        }

        public static string UnitString(this MeasureType theType)
        {
            return UnitSystem.GetUnitNotation(theType);
        }

        public static double DoubleToMeasure(this double theValue, MeasureType theType)
        {
            return UnitSystem.ConvertToUserValue(theValue, theType);
        }

        public static string MeasureString(this double theValue, string theUnit)
        {
            return theValue.ToString("0.###", CultureInfo.CurrentCulture) + " " + theUnit;
        }
    }
}
