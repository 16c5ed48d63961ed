namespace GALDELIO.CPro2DBase.Machines.Common
{
    /// <summary>
    /// Static helpers shared by the machines: date strings for file names and the folder of a file.
    /// </summary>
    public static class Machines2DUtility
    {
        /// <summary>
        /// Selects the format used by GetCurrentDateTime_Short. Every format uses only digits, '-'
        /// and '_', so the result can go into a file name.
        /// </summary>
        public enum DateTimeStringMode
        {
            FullDateAndTime,
            DateHourMinute,
            Date,
            Time,
            DetailedTime
        }

        public static string GetCurrentDateTime_Short(DateTimeStringMode theMode)
        {
            // An unknown mode returns an empty string.
            switch (theMode)
            {
                case DateTimeStringMode.DateHourMinute:
                    return System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm");

                case DateTimeStringMode.Date:
                    return System.DateTime.Now.ToString("yyyy-MM-dd");

                case DateTimeStringMode.FullDateAndTime:
                    return System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");

                case DateTimeStringMode.Time:
                    return System.DateTime.Now.ToString("HH-mm-ss");

                case DateTimeStringMode.DetailedTime:
                    return System.DateTime.Now.ToString("HH-mm-ss-fff");
            }

            return string.Empty;
        }

        public static void CreateDirectoryForFile(string theFileName)
        {
            string directory = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(theFileName));
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
        }
    }
}
