namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Values follow declaration order. Indefinite = 0 is the default.
    /// </summary>
    public enum BreakOutTabPosition
    {
        Indefinite,
        Corners,
        AllSides,
        VerticalSides,
        HorizontalSides,
        NoGaps
    }
}
