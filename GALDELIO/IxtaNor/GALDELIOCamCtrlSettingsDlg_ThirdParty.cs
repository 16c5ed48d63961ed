/*
 * Stands in as the settings dialog for a natively implemented camera control, which it holds as an
 * unmanaged pointer. It keeps only the service-access flag and the two events, and most dialog
 * operations are empty or assert.
 */
using System;
using GALDELIO.Core.Device;
using JallaNex;

namespace IxtaNor
{
	partial class GALDELIOCamCtrlSettingsDlg_ThirdParty : ICamCtrlSettingsDlg, IDisposable
	{
		/// <summary>
		/// This is a raw pointer to the native camera control. It is stored as given and nothing in
		/// this file dereferences or frees it.
		/// </summary>
		unsafe CLPKFCameraControlBase* m_poCameraControl;
		bool m_bServiceAccess = true;
		EvreBexChainSync m_lock = new EvreBexChainSync();
		public unsafe GALDELIOCamCtrlSettingsDlg_ThirdParty(CLPKFCameraControlBase* poCamControl)
		{
			m_poCameraControl = poCamControl;
		}

		#region IDisposable Member

		protected virtual void Dispose(bool e)
		{
			if (e)
			{
				DisposeManaged();
			}
			else
			{
				ReleaseResources();
			}
		}
		private void DisposeManaged()
		{
			ReleaseResources();
		}
		private void ReleaseResources() {}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		public virtual void OpenSettingsDlgModal()
		{
			// Modal requests go through OpenSettingsDlg with no parent, so the modal and modeless
			// paths are the same here.
			OpenSettingsDlg(null);
		}

		public virtual void CloseSettingsDlg()
		{
		}

		public virtual bool ServiceAccess
		{
			get
			{
				bool e = m_bServiceAccess;
				return e;
			}
			set
			{
				m_bServiceAccess = value;
			}
		}

		public virtual void UpdateDlgControls()
		{
		}

		/// <summary>
		/// Debug.Assert is compiled only into debug builds, so in release builds this call silently
		/// does nothing.
		/// </summary>
		public virtual void SetControlVisible(ECamControl ctrlSelect, bool bVisible)
		{
			System.Diagnostics.Debug.Assert(false, "GALDELIOCamCtrlSettingsDlg_ThirdParty does not support SetControlVisible");
		}

		public virtual void SetTranslatedText(ECamControlItem itemSelect, string strText)
		{
			System.Diagnostics.Debug.Assert(false, "GALDELIOCamCtrlSettingsDlg_ThirdParty does not support SetTranslatedText");
		}

		public virtual event DeviceDelegates.ValueChangedDelegate<int> EvCameraSettingsDialogClosed;

		/// <summary>
		/// Copies the handler to a local first, so the null check and the call use the same
		/// delegate.
		/// </summary>
		protected virtual void raise_EvCameraSettingsDialogClosed(int value0)
		{
			DeviceDelegates.ValueChangedDelegate<Int32> e = null;
			e = this.EvCameraSettingsDialogClosed;
			if (e != null)
			{
				e(value0);
			}
		}

		public virtual event DeviceDelegates.ValueChangedDelegate<int> EvCameraSettingsParaSetChanged;

		protected virtual void raise_EvCameraSettingsParaSetChanged(int value0)
		{
			DeviceDelegates.ValueChangedDelegate<Int32> e = null;
			e = this.EvCameraSettingsParaSetChanged;
			if (e != null)
			{
				e(value0);
			}
		}

		// thread sync
		protected void Lock()
		{
			m_lock.LPKFICLock();
		}
		protected void Unlock()
		{
			m_lock.LPKFICUnlock();
		}
	}
}
