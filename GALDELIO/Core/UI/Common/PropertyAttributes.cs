namespace GALDELIO.Core.UI.Common
{
    /// <summary>Attributes of one settings property that the settings panel changes at run time: shown name, visibility, read-only.</summary>
    public class PropertyAttributes
    {
        public PropertyAttributes(string thePropertyName)
        {
            Name = thePropertyName;
            IsBrowsable = true;
        }

        public string Name { get; private set; }
        public string DisplayName { get; set; }
        public bool IsBrowsable { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
