namespace GALDELIO.Core.UI.Common
{
    /// <summary>Buttons an operation view can show; a view lists the names of those it shows.</summary>
    public enum DialogButtons
    {
        Ok,
        Cancel,
        Apply,
        Close
    }
}
