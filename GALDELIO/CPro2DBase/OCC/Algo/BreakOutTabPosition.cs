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
        // Positions the Pritalio contour routing dialog and technology dialog (034) offer; a name of a
        // position above takes its value.
        Sides = AllSides,
        Full = NoGaps,
        FixedDistance = 8,
        Center,
        Automatic,
        CornersAndSides,
        Edges,
        FourCornersInwards,
        FourCornersOutwards = Corners,
        Manual = 15,
        NoBreakoutTabs = NoGaps,
        FourTabsVCut = VerticalSides,
        FourTabsHCut = HorizontalSides,
        FourTabsHVCut = AllSides
    }
}
