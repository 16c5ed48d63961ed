using System.Text;
using System.Text.RegularExpressions;

namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>
    /// The tokens of an aperture format pattern: the editor writes them for the marked parts of a
    /// line; ToRegex reads a pattern back to match the lines of an aperture list.
    /// </summary>
    public static class LocalizableStrings
    {
        public const string WORD_SEPARATOR = " ";
        public const char FILLER_CHAR = '*';
        public const string D_CODE_FORMAT = "%N";
        public const string A_FORMAT = "%A";
        public const string B_FORMAT = "%B";
        public const string C_FORMAT = "%C";
        public const string D_FORMAT = "%D";

        public static string ToRegex(string thePattern)
        {
            StringBuilder aRegex = new StringBuilder(@"^\s*");
            string[] aWords = thePattern.Trim('"').Split(new[] { WORD_SEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int w = 0; w < aWords.Length; w++)
            {
                if (w > 0)
                    aRegex.Append(@"\s+");
                string aWord = aWords[w];
                if (aWord == FILLER_CHAR.ToString())
                {
                    aRegex.Append(@"\S+");
                    continue;
                }
                for (int i = 0; i < aWord.Length; i++)
                {
                    int aClose = aWord.IndexOf(']', i);
                    if (aWord[i] == '[' && aClose > i)
                    {
                        aRegex.Append(Regex.Escape(aWord.Substring(i + 1, aClose - i - 1)));
                        i = aClose;
                    }
                    else if (aWord[i] == '%' && i + 1 < aWord.Length)
                    {
                        aRegex.Append(@"[-+]?\d*[.,]?\d+");
                        i++;
                    }
                    else
                        aRegex.Append(Regex.Escape(aWord[i].ToString()));
                }
            }
            return aRegex.Append(@"\s*$").ToString();
        }
    }
}
