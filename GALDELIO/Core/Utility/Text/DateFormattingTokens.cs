namespace GALDELIO.Core.Utility.Text
{
    /// <summary>
    /// Format IDs of TimeDate.GetFormatted by their layout.
    /// </summary>
    public static class DateFormattingTokens
    {
        /// <summary>Year-month-day and the time on the 24-hour clock.</summary>
        public const int YEAR_MONTH_DAY_24H = 7;
    }
}
