namespace GALDELIO.CPro2DBase.UI
{
    public static class StringExtension
    {
        /// <summary>True for null, an empty text, or a text of white space only.</summary>
        public static bool IsNullOrWhiteSpaceOrEmpty(string theText)
        {
            return string.IsNullOrWhiteSpace(theText);
        }
    }
}
