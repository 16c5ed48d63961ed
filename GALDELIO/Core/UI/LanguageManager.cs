/*
 * Declares a public class with no fields, methods or constructors.
 */
using System.Windows.Forms;
using System.Resources;


namespace GALDELIO.Core.UI
{
    public class LanguageManager
    {
    }
}
