namespace GALDELIO.Pritalio.ATE.Core
{
    /// <summary>
    /// Coordinates and aperture units
    /// </summary>
    public enum Units
    {
        mm = 2,
        inch = 1,
        mil = 0
    }
}
