/*
 * Supplies a component description that is stored untranslated and handed to
 * TranslationController.TranslateInContext, together with a context string, whenever Description
 * is read.
 */
using System.ComponentModel;

namespace GALDELIO.Core.Utility
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {        
        private string myContext = null;

        public LocalizedDescriptionAttribute(string theDescription, string theContext) : base(theDescription)
        {
            myContext = theContext;
        }

        /// <summary>
        /// Uses the type's namespace-qualified FullName as the context string, so it matches the
        /// string constructor given that same name.
        /// </summary>
        public LocalizedDescriptionAttribute(string theDescription, System.Type theContext) : this(theDescription, theContext.FullName)
        {
        }
        
        public override string Description 
        { 
            get 
            {                
                // Translates on every read, so the text follows the language active at that
                // moment.
                return TranslationController.TranslateInContext(base.DescriptionValue, myContext);
            } 
        }
    }
}
