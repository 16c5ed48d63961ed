namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Names of the environment settings the start reads. A name's value is the name itself.</summary>
    public static class ConstSettingsCreator
    {
        /// <summary>While an environment variable of this name is set, the start skips the system requirements check.</summary>
        public const string DBG = "DBG";
    }
}
