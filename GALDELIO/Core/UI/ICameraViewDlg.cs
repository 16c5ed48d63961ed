namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The camera view dialog as its hosts hold it; no caller reaches a member through it yet.
    /// </summary>
    public interface ICameraViewDlg
    {
    }
}
