namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// An operation that provides a location (such as the anchor point) and that the operation
    /// stack keeps registered as such.
    /// </summary>
    public interface OperationStackLocationProvider
    {
    }
}
