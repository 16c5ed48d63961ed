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
        NoGaps,
        // Positions the Pritalio contour routing dialog and technology dialog (034) offer.
        Sides,
        Full,
        FixedDistance,
        Center,
        Automatic,
        CornersAndSides,
        Edges,
        FourCornersInwards,
        FourCornersOutwards,
        Manual,
        NoBreakoutTabs,
        FourTabsVCut,
        FourTabsHCut,
        FourTabsHVCut
    }
}
