namespace GALDELIO.CPro2DBase.Machines.Common
{
    /// <summary>
    /// Names of the files the machine writes.
    /// </summary>
    public static class ApplicationInformation
    {
        /// <summary>File of a saved value chart (XML); {0} is the time of saving.</summary>
        public const string FILE_OUTPUT_VALUE_CHART = "ValueChart_{0}.xml";
    }
}
