namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Preference group names of the geometry operations. A name's value is the name itself.
    /// </summary>
    internal static class StringConstants
    {
        public const string FIND_TOLERANCE_RADIUS = "FIND_TOLERANCE_RADIUS";
    }
}
