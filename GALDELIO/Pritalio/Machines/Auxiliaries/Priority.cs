namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
    /// <summary>
    /// Info codes by priority of the infos the machine parts fire.
    /// </summary>
    internal static class Priority
    {
        /// <summary>An information for debugging.</summary>
        internal const int debugBlueInformation = 0;
    }
}
