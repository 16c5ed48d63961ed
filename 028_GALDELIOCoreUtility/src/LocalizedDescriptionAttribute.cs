using System.ComponentModel;

namespace GALDELIO.Core.Utility
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {        
        private string myContext = null;
        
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
