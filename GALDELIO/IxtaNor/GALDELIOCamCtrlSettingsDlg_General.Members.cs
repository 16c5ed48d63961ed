using JallaNex;

namespace IxtaNor
{
	partial class GALDELIOCamCtrlSettingsDlg_General
	{
		// SetControlVisible: shows or hides the dialog's controls of one camera feature; the dialog
		// has no controls of the probe position and approach features.
		public virtual void SetControlVisible(ECamControl ctrlSelect, bool bVisible)
		{
			GALDELIOCamCtrlDlg pDlg = m_pDlg as GALDELIOCamCtrlDlg;
			if (pDlg == null)
				return;
			switch (ctrlSelect)
			{
				case ECamControl.ccGainControls:
					pDlg.labelRGBGain.Visible = bVisible;
					pDlg.m_numUpDownGainRed.Visible = bVisible;
					pDlg.m_numUpDownGainGreen.Visible = bVisible;
					pDlg.m_numUpDownGainBlue.Visible = bVisible;
					break;
				case ECamControl.ccAutoWhiteBalance:
					pDlg.labelWhiteBalance.Visible = bVisible;
					pDlg.m_numUpDownWhiteBalance.Visible = bVisible;
					pDlg.m_trackBarWhiteBalance.Visible = bVisible;
					break;
				case ECamControl.ccLightingSettings:
					pDlg.labelLighting.Visible = bVisible;
					pDlg.m_trackBarLighting.Visible = bVisible;
					break;
			}
		}
	}
}
