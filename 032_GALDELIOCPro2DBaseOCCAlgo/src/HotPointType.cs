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
        Center = 0
    }
}
