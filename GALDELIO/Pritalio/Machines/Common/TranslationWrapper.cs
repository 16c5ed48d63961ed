/*
 * Forwards translation lookups to TranslationController and adds one fallback for the
 * key-plus-object overload. The public tr(string, object) calls the private tr with isReplaced
 * false. If that lookup returns the bare key or "Common/" plus the key, the private tr builds a
 * context string from the object and looks up once more with isReplaced true. That second result
 * is returned unchecked, so at most two lookups happen.
 */
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Common
{
    /// <summary>
    /// This class is a wrapper for the tr-function, which is used to translate
    /// source texts. The class makes the tr-function more flexible.
    /// </summary>
    public static class TranslationWrapper
    {
        #region Method
        #region Public
        internal static string tr(string theKey)
        {
            return TranslationController.tr(theKey);
        }

        internal static string format(string theKey, string theContext, params object[] theObj)
        {
            return TranslationController.format(theKey, theContext, theObj);
        }

        internal static string format(string theKey, object theContextObj, params object[] theObj)
        {
            return TranslationController.format(theKey, theContextObj, theObj);
        }

        internal static string tr(string theKey, object theObject)
        {
            return tr(theKey, theObject, false);
        }

        #endregion //Pulic

        #region Private
        private static string tr(object theKey, object theObject, bool isReplaced)
        {
            string translation;
            // A string object selects the overload that takes a string context; null is not a
            // string, so it goes to the object overload.
            if (theObject is string)
            {
                translation = TranslationController.tr((string)theKey, (string)theObject);
            }
            else
            {
                translation = TranslationController.tr((string)theKey, theObject);
            }

            if (isReplaced)
            {
                return translation;
            }
            
            // Only these two results count as a miss; any other text, even an empty one, is
            // returned as the translation.
            if (string.Equals(translation, (string)theKey) || string.Equals(translation, "Common/" + theKey))
            {
                string context;
                if (theObject is string)
                {
                    context = (string)theObject;
                }
                else if (theObject != null)
                {
                    // A non-string object supplies its type's full name, and the dots are stripped
                    // below, so a type Foo.Bar gives the context FooBar.
                    context = theObject.GetType().FullName;
                }
                else
                {
                    context = null;
                }

                if (!string.IsNullOrEmpty(context))
                {
                    context = context.Replace(".", "");
                }
                // The retry passes a string or null; a null context fails the string check and
                // reaches the object overload as null.
                return tr(theKey, context, true);
            }
            else
            {
                return translation;
            }
        }
        #endregion //Private

        #endregion //Method
    }
}
