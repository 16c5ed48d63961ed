using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Switches the user interface language of the application.
    /// </summary>
    public static class CultureControl
    {
        /// <summary>
        /// Makes the culture of the language code ("de", "en-US") or of the language's name as
        /// Settings > Options keeps it ("Deutsch") the UI culture of this thread and of the threads
        /// started later, and loads its texts from the language files in the program's Lang
        /// folder; an empty code keeps the present culture and the default texts.
        /// </summary>
        public static void SetNewCulture(string theLanguageCode)
        {
            TranslationController.GetCultureFilesMap(Path.Combine(Application.StartupPath, "Lang"));
            if (string.IsNullOrEmpty(theLanguageCode))
            {
                TranslationController.InitTranslation(string.Empty);
                return;
            }
            CultureInfo aCulture = CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(c => c.NativeName == theLanguageCode) ?? CultureInfo.GetCultureInfo(theLanguageCode);
            Thread.CurrentThread.CurrentUICulture = aCulture;
            CultureInfo.DefaultThreadCurrentUICulture = aCulture;
            TranslationController.InitTranslation(TranslationController.GetValidLanguage(aCulture.NativeName));
        }
    }
}
