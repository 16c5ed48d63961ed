namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Translation keys the operations of this layer share. A key's value is the key itself.
    /// </summary>
    internal static class GlobalAppContext
    {
        internal static class Parameter
        {
            internal static class Label
            {
                public const string HEADER_ERROR = "HEADER_ERROR";
            }
        }
    }
}
