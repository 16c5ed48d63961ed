namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Center is 0 although it is listed last, so an unset value reads as Center.
    /// </summary>
    public enum HotPointType
    {
        Segment = 1,
        Point = 2,
        Special = 3,
        Center = 0,
        // Names under which the geometry editor and the anchor-point provider (029) name the same points:
        // a path's vertices, the middle of its segments, an arc's special point.
        Start = Point,
        MiddlePoint = Segment,
        Section = Segment,
        ArcSegment = Special,
        // The last vertex of a path, told apart from its start.
        End = 4
    }
}
