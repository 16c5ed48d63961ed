/*
 * Supplies a component display name kept untranslated in the base attribute and translated within
 * a context string through TranslationController.TranslateInContext.
 */
using System.ComponentModel;

namespace GALDELIO.Core.Utility
{
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// Context passed with the name to the translator; set only by the constructor.
        /// </summary>
        private string myContext = null; 

        public LocalizedDisplayNameAttribute(string theDisplayName, string theContext) : base(theDisplayName)
        {
            myContext = theContext;
        }
        
        public override string DisplayName 
        { 
            get 
            { 
                // Reads base.DisplayName for the untranslated name, translating it on each read.
                return TranslationController.TranslateInContext(base.DisplayName, myContext);
            } 
        }
    }

}
