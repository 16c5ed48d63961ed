namespace GALDELIO.Pritalio.ATE.Core
{
    /// <summary>
    /// Machine configuration type
    /// </summary>
    public enum Config
    {
        SiebMeyer = 3,
        Hpgl = 2,
        Gerber = 1,
        Excellon = 0
    }
}
