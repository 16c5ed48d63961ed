namespace JallaNex
{
    /// <summary>
    /// The settings dialog of an image chain's camera.
    /// </summary>
    public interface ICamCtrlSettingsDlg
    {
        void OpenSettingsDlg(object ParentWindow);
        void CloseSettingsDlg();
        void SetControlVisible(ECamControl ctrlSelect, bool bVisible);
    }
}
