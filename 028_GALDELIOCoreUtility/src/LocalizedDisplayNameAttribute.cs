using System.ComponentModel;

namespace GALDELIO.Core.Utility
{
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private string myContext = null; 
        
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
