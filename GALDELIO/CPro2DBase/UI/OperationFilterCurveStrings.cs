namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Messages of the curve filter. A name's value is the name itself.</summary>
    public static class OperationFilterCurveStrings
    {
        public const string DONE = "DONE";
        public const string ERROR = "ERROR";
        public const string NO_CHANGES = "NO_CHANGES";
        public const string NO_OBJECTS = "NO_OBJECTS";
    }
}
