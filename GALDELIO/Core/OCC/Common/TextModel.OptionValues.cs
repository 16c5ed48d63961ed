namespace GALDELIO.Core.OCC.Common
{
    public partial class TextModel
    {
        /// <summary>
        /// Gets the mirror code of a mirror display string; NO_MIRROR for an unknown string.
        /// </summary>
        public static int GetMirrorValue(string theString)
        {
            FillMirrorStrings();
            foreach (var mirror in myMirrors)
            {
                if (mirror.Value == theString)
                {
                    return mirror.Key;
                }
            }
            return NO_MIRROR;
        }

        /// <summary>
        /// Gets the mode code of a mode display string; MODE_UNDEFINED for an unknown string.
        /// </summary>
        public static int GetModeValue(string theString)
        {
            FillModeStrings();
            foreach (var mode in myModes)
            {
                if (mode.Value == theString)
                {
                    return mode.Key;
                }
            }
            return MODE_UNDEFINED;
        }

        /// <summary>
        /// Gets the charset of an encoding display string; ANSI_CHARSET for an unknown string.
        /// </summary>
        public static int GetEncodingValue(string theString)
        {
            FillEncodings();
            foreach (var encoding in myEncodings)
            {
                if (encoding.Value == theString)
                {
                    return encoding.Key;
                }
            }
            return ANSI_CHARSET;
        }

        /// <summary>
        /// Gets the names of the installed font families.
        /// </summary>
        public static string[] GetFontStrings()
        {
            FillInstalledFonts();
            string[] strs = new string[myFontFamilies.Count];
            myFontFamilies.Keys.CopyTo(strs, 0);
            return strs;
        }
    }
}
