namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// The areas trace lines are written for.
    /// </summary>
    public enum LogTags
    {
        UI
    }
}
