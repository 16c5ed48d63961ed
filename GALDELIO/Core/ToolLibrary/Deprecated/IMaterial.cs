namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    /// <summary>
    /// A material as the deprecated tool library data hands it on.
    /// </summary>
    public interface IMaterial
    {
    }
}
