namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>How the measurement settings show coordinates: absolute only, or absolute and translated.</summary>
    public enum CoordinateSystemCartesian
    {
        Absolute,
        AbsoluteAndTranslated
    }
}
