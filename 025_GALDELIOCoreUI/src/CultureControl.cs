using System.Globalization;
using System.Threading;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Switches the user interface language of the application.
    /// </summary>
    public static class CultureControl
    {
        /// <summary>
        /// Makes the culture of the language code ("de", "en-US") the UI culture of this thread and
        /// of the threads started later; an empty code keeps the present one.
        /// </summary>
        public static void SetNewCulture(string theLanguageCode)
        {
            if (string.IsNullOrEmpty(theLanguageCode))
                return;
            CultureInfo aCulture = CultureInfo.GetCultureInfo(theLanguageCode);
            Thread.CurrentThread.CurrentUICulture = aCulture;
            CultureInfo.DefaultThreadCurrentUICulture = aCulture;
        }
    }
}
