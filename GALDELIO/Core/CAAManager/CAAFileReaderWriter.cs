using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// Reads and writes CAA data files: one point a line, "X_mm;Y_mm;XNew_mm;YNew_mm" in
    /// millimeters with a decimal point. Lines that do not hold four numbers (headers, comments)
    /// are skipped on reading; blanks, tabs and commas also separate the numbers.
    /// </summary>
    [ComVisible(false)]
    public static class CAAFileReaderWriter
    {
        private static readonly char[] Separators = { ';', ',', ' ', '\t' };

        public static bool LoadDataFromFile(string theFileName, ref CAAManagerData theData)
        {
            if (string.IsNullOrEmpty(theFileName) || !File.Exists(theFileName))
                return false;
            if (theData == null)
                theData = new CAAManagerData();
            theData.Clear();
            foreach (string aLine in File.ReadAllLines(theFileName))
            {
                string[] aParts = aLine.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
                double[] aValues = new double[4];
                if (aParts.Length < 4)
                    continue;
                bool isNumeric = true;
                for (int i = 0; i < 4 && isNumeric; i++)
                    isNumeric = double.TryParse(aParts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out aValues[i]);
                if (isNumeric)
                    theData.AddDataPoint(new CAADataPoint(aValues[0], aValues[1], aValues[2], aValues[3]));
            }
            theData.CurrentFileType = CAAFileType.TBL;
            return true;
        }

        public static bool SaveDataToFile(ICAAData theData, CAAFileType theFileType, string theFileName)
        {
            try
            {
                using (StreamWriter aWriter = new StreamWriter(theFileName))
                {
                    foreach (ICAADataPoint aPoint in theData.DataPoints)
                        aWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3}", aPoint.X_mm, aPoint.Y_mm, aPoint.XNew_mm, aPoint.YNew_mm));
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
