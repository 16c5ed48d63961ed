namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The error state an operation sets before it builds its view. No caller reads it back, so
    /// it keeps none.
    /// </summary>
    internal static class Err
    {
        public static void Set()
        {
        }
    }
}
