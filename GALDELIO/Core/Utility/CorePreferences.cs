namespace GALDELIO.Core.Utility
{
    /// <summary>Preferences of the core kept in the preferences' common group (group null).</summary>
    public static class CorePreferences
    {
        /// <summary>
        /// Ids of the preferences. The numbered ids of the common group stand below 3000, so these
        /// start there.
        /// </summary>
        public enum PreferenceKey
        {
            machSubstatePositionX = 3000,
            machSubstatePositionY,
            machSubstateEndPositionX,
            machSubstateEndPositionY
        }
    }
}
