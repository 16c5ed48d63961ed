namespace JallaNex
{
    /// <summary>
    /// Focus positioning of an image chain; no built caller uses a member of it.
    /// </summary>
    public interface IFocusPositioning
    {
    }
}
