namespace IxtaNor
{
	partial class GALDELIOCamCtrlSettingsDlg_ThirdParty
	{
		// OpenSettingsDlg: the camera driver's own settings dialog, modal
		public virtual unsafe void OpenSettingsDlg(object ParentWindow)
		{
			System.Windows.Forms.IWin32Window pOwner = ParentWindow as System.Windows.Forms.IWin32Window;
			Lock();
			IPLPKFIF_Functions.CC_OpenSettingsDialog(m_poCameraControl, pOwner != null ? pOwner.Handle : System.IntPtr.Zero);
			Unlock();
			raise_EvCameraSettingsDialogClosed(1);
		}
	}
}
