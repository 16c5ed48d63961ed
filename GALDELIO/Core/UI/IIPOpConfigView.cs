namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The view that edits an operation configuration of type T; no caller reaches a member through it yet.
    /// </summary>
    public interface IIPOpConfigView<T>
    {
    }
}
