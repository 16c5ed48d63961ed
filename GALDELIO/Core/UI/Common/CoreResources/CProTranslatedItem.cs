using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>A value shown in a list by the translation of its key.</summary>
    public class CProTranslatedItem<T> : GALDELIO.Core.Utility.ILocalizable
    {
        private readonly string myKey;
        private readonly object myContext;
        private string myText;

        public CProTranslatedItem(T theValue, string theKey) : this(theValue, theKey, null) { }

        public CProTranslatedItem(T theValue, string theKey, object theContext)
        {
            Value = theValue;
            myKey = theKey;
            myContext = theContext;
            UpdateTranslation();
        }

        public T Value { get; private set; }

        public void UpdateTranslation() { myText = CoreTranslation.GetTranslation(myKey, myContext); }

        /// <summary>Translates the key again (lists tell their translated items from plain ones by this).</summary>
        public bool LocalizeObject(object theContext) { UpdateTranslation(); return true; }

        public override string ToString() { return myText; }
    }
}
