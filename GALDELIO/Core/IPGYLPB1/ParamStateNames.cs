namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// The names of the laser's two power parameters (pulse and pulse rate).
    /// </summary>
    internal static class ParamStateNames
    {
        internal const string Pulse = "Pulse";
        internal const string PulseRate = "PulseRate";
    }
}
