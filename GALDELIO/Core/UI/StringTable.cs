using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Texts of the core UI by their translation keys; its hidden texts by number stand in the
    /// obfuscator stand-in.
    /// </summary>
    public partial class StringTable
    {
        /// <summary>
        /// The translation of a key in the context of an object, with the arguments put in.
        /// </summary>
        public static string Tr(string theKey, object theContext, params object[] theArguments)
        {
            return TranslationController.format(theKey, theContext, theArguments);
        }
    }
}
