using System.Globalization;
using System.Linq;

namespace GALDELIO.Core.Utility
{
    public static class FormUtil
    {
        /// <summary>
        /// Writes each decimal number of a comma separated value in hex, e.g. "1,10,255" gives "1,A,FF".
        /// A part that is no number stays as it is.
        /// </summary>
        public static string DecCommaSeparatedValueToHex(string theValue)
        {
            return string.Join(",", theValue.Split(',').Select(aPart =>
            {
                long aNumber;
                return long.TryParse(aPart.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out aNumber) ? aNumber.ToString("X") : aPart;
            }));
        }
    }
}
