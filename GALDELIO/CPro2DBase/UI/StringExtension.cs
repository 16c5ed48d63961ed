namespace GALDELIO.CPro2DBase.UI
{
    public static class StringExtension
    {
        /// <summary>True for null, an empty text, or a text of white space only.</summary>
        public static bool IsNullOrWhiteSpaceOrEmpty(string theText)
        {
            return string.IsNullOrWhiteSpace(theText);
        }

        /// <summary>True when the pattern matches somewhere in the text.</summary>
        public static bool RegexIsMatch(this string theText, string thePattern)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(theText, thePattern);
        }

        /// <summary>The text read as an integer.</summary>
        public static int Int32Parse(this string theText)
        {
            return int.Parse(theText, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
