namespace GALDELIO.Pritalio.ATE.Core
{
    /// <summary>
    /// Data coordinates mode
    /// </summary>
    public enum ViewMode
    {
        Incremental = 1,
        Absolute = 0
    }
}
