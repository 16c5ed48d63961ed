namespace GALDELIO.Core.Utility.Text
{
    /// <summary>
    /// Format IDs of TimeDate.GetFormatted by what they show.
    /// </summary>
    public static class FormatDateTime
    {
        /// <summary>Day, month, year and time down to the millisecond.</summary>
        public const int DateTimeComplete = 1;
    }
}
