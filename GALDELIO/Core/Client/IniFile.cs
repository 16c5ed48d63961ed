using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.Client
{
    /// <summary>
    /// Reads and writes values of an ini file ("[section]" lines, then "key=value" lines).
    /// Writing a key replaces its value, or adds the key (and its section) at the end.
    /// </summary>
    public class IniFile
    {
        public Result Read(string theFile, string theSection, string theKey, out string theValue)
        {
            theValue = string.Empty;
            if (!File.Exists(theFile))
            {
                return Result.COMMAND_FILE_NOT_FOUND;
            }
            string section = null;
            foreach (string line in File.ReadAllLines(theFile))
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    section = text.Substring(1, text.Length - 2).Trim();
                }
                else if (string.Equals(section, theSection, StringComparison.OrdinalIgnoreCase) && text.Contains("=")
                         && string.Equals(text.Substring(0, text.IndexOf('=')).Trim(), theKey, StringComparison.OrdinalIgnoreCase))
                {
                    theValue = text.Substring(text.IndexOf('=') + 1).Trim();
                    return Result.OK;
                }
            }
            return Result.FAILED;
        }

        public Result Read(string theFile, string theSection, string theKey, out int theValue)
        {
            Result result = Read(theFile, theSection, theKey, out string text);
            theValue = 0;
            return result == Result.OK && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out theValue) ? Result.FAILED : result;
        }

        public Result Read(string theFile, string theSection, string theKey, out double theValue)
        {
            Result result = Read(theFile, theSection, theKey, out string text);
            theValue = 0;
            return result == Result.OK && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out theValue) ? Result.FAILED : result;
        }

        public Result Read(string theFile, string theSection, string theKey, out bool theValue)
        {
            Result result = Read(theFile, theSection, theKey, out string text);
            theValue = false;
            return result == Result.OK && !bool.TryParse(text, out theValue) ? Result.FAILED : result;
        }

        public Result Write(string theFile, string theSection, string theKey, string theValue)
        {
            List<string> lines = File.Exists(theFile) ? new List<string>(File.ReadAllLines(theFile)) : new List<string>();
            string section = null;
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    section = text.Substring(1, text.Length - 2).Trim();
                    if (string.Equals(section, theSection, StringComparison.OrdinalIgnoreCase)) sectionEnd = i + 1;
                }
                else if (string.Equals(section, theSection, StringComparison.OrdinalIgnoreCase))
                {
                    if (text.Contains("=") && string.Equals(text.Substring(0, text.IndexOf('=')).Trim(), theKey, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = theKey + "=" + theValue;
                        File.WriteAllLines(theFile, lines);
                        return Result.OK;
                    }
                    if (text.Length > 0) sectionEnd = i + 1;
                }
            }
            if (sectionEnd < 0)
            {
                lines.Add("[" + theSection + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, theKey + "=" + theValue);
            File.WriteAllLines(theFile, lines);
            return Result.OK;
        }

        public Result Write(string theFile, string theSection, string theKey, int theValue) => Write(theFile, theSection, theKey, theValue.ToString(CultureInfo.InvariantCulture));

        public Result Write(string theFile, string theSection, string theKey, double theValue) => Write(theFile, theSection, theKey, theValue.ToString("R", CultureInfo.InvariantCulture));

        public Result Write(string theFile, string theSection, string theKey, bool theValue) => Write(theFile, theSection, theKey, theValue.ToString());
    }
}
