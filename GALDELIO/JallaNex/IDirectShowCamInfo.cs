namespace JallaNex
{
    public interface IDirectShowCamInfo
    {
        bool IsCamSelected();
        void OpenCamSelectDlg(System.Windows.Forms.IWin32Window owner);
    }
}
