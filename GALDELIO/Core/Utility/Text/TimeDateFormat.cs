namespace GALDELIO.Core.Utility.Text
{
    /// <summary>
    /// Format IDs of TimeDate.GetFormatted by their length.
    /// </summary>
    public static class TimeDateFormat
    {
        public const int Short = 6;
    }
}
