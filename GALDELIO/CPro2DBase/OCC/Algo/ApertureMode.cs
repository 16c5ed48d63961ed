namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Values follow declaration order, 0 to 3, so inserting a member renumbers every later one.
    /// </summary>
    public enum ApertureMode
    {
        NOT_USED,/// Ignores aperture
        FLASH,/// Flash of aperture at the phase snapshot (default)
        DRAW,/// Draws/fills undelying toolpath with aperture
        DRAW_AND_FLASH
    }
}
