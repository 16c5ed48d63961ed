namespace GALDELIO.Pritalio.ATE.Core
{
    /// <summary>
    /// Tells where to append zeros in X and Y coordinates of pads and tracks
    /// </summary>
    public enum ViewZeros
    {
        Decimal = 2,
        Leading = 1,
        Trailing = 0
    }
}
