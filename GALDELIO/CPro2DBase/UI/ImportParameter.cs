namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Names of the import preferences. A name's value is the name itself.</summary>
    public static class ImportParameter
    {
        public const string UseJobFile = "UseJobFile";
    }
}
