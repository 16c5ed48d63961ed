namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Entries of the layer view.
    /// </summary>
    public static class LAYER
    {
        /// <summary>Phase entry of a layer that belongs to no phase (its translation key).</summary>
        public const string NO_PHASE = "PHASE_NONE";
    }
}
