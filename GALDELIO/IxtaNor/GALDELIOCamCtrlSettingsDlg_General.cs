/*
 * Wraps a camera-control settings form so callers can open it modeless or modal, close it, and
 * switch its service controls, and turns the form's own events into this object's dialog-closed
 * and parameter-set-changed events. The constructor builds the form once and keeps it hidden, and
 * every later call reuses that instance. OpenSettingsDlg and OpenSettingsDlgModal first move
 * themselves onto the UI thread that owns the form, then refresh the controls through
 * UpdateDlgControls before showing it. m_bModal records how the form was last opened, so that a
 * close is reported once: after ShowDialog returns in the modal case, or from onDialogLeave in the
 * modeless case.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Device;
using JallaNex;

namespace IxtaNor
{
	partial class GALDELIOCamCtrlSettingsDlg_General : ICamCtrlSettingsDlg, IDisposable
	{
		private delegate void OpenDlgDelegate(object ParentWindowHandle);
		private delegate void ShowDlgDelegate(IWin32Window pWin32Wnd);

		/// <summary>
		/// The single settings form created by the constructor. It is shown, hidden and re-shown
		/// for the life of this object and is never recreated.
		/// </summary>
		Form m_pDlg;

		IImgChain m_pImgChain;
		IAnalogGrabberSettings m_pAnalogGrabberSettings;
		IImgCalibration m_pImgCalib;
		/// <summary>
		/// This is the same object as m_pImgChain, viewed through its parameter-set map interface,
		/// and it is handed to the form.
		/// </summary>
		Infrastructure.IParamSetMapGeneric<CImgChainParams> m_pParamSets;

		bool m_bServiceAccess;
		/// <summary>
		/// True while the form was opened with ShowDialog. onDialogLeave uses it so that a modal
		/// close is not reported a second time.
		/// </summary>
		bool m_bModal;
		EvreBexChainSync m_lock = new EvreBexChainSync();

		public GALDELIOCamCtrlSettingsDlg_General(IImgChain pImgChain, IAnalogGrabberSettings pAnalogGrabberSettings, IImgCalibration pImgCalib)
		{
			m_bModal = false;
			m_bServiceAccess = true;

			m_pImgChain = pImgChain;
			// The cast throws InvalidCastException if the image chain does not also implement the
			// parameter-set map.
			m_pParamSets = (Infrastructure.IParamSetMapGeneric<CImgChainParams>)m_pImgChain;
			m_pAnalogGrabberSettings = pAnalogGrabberSettings;
			m_pImgCalib = pImgCalib;
			
			GALDELIOCamCtrlDlg pDlg = new GALDELIOCamCtrlDlg(m_pImgChain, m_pAnalogGrabberSettings, m_pImgCalib, m_pParamSets);
			m_pDlg = pDlg;

			// The form's leave and parameter-set events are routed to private handlers here.
			// DisposeManaged removes these handlers again.
			pDlg.EvOnLeaveDialog += new DeviceDelegates.ValueChangedDelegate<CloseReason>(onDialogLeave);
			pDlg.EvOnParaSetChanged += new DeviceDelegates.ValueChangedDelegate<int>(onParaSetChanged);

			// The form stays hidden until OpenSettingsDlg or OpenSettingsDlgModal shows it.
			m_pDlg.Hide();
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
		/// <summary>
		/// The handlers are removed with new delegate instances. Removal still works because
		/// delegates compare equal by target and method.
		/// </summary>
		private void DisposeManaged() 
		{
			GALDELIOCamCtrlDlg pDlg = m_pDlg as GALDELIOCamCtrlDlg;
			if (null != pDlg)
			{
				pDlg.EvOnLeaveDialog -= new DeviceDelegates.ValueChangedDelegate<CloseReason>(onDialogLeave);
				pDlg.EvOnParaSetChanged -= new DeviceDelegates.ValueChangedDelegate<int>(onParaSetChanged);
			}
			ReleaseResources();
		}
		private void ReleaseResources()
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		~GALDELIOCamCtrlSettingsDlg_General()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		/// Shows the form modeless. ParentWindow is used as owner only if it is a Form; any other
		/// object, or null, falls back to the application's first open form.
		/// </summary>
		public virtual void OpenSettingsDlg(object ParentWindow)
		{
			Form ParentWindowControl = null;
			GALDELIOCamCtrlDlg pDlg = null;
			if( null != m_pDlg)
			{
				m_bModal = false;
				ParentWindowControl = ParentWindow as System.Windows.Forms.Form;

				// When called off the UI thread, the method re-invokes itself synchronously, first
				// on the parent's thread, otherwise on the form's thread, so the branch below
				// always runs on the owning thread.
				if ((null != ParentWindowControl) && ParentWindowControl.InvokeRequired)
				{
					OpenDlgDelegate openDlgDelegate = new OpenDlgDelegate(OpenSettingsDlg);
					ParentWindowControl.Invoke(openDlgDelegate,  new Object[] {ParentWindow});
				}
				else if (m_pDlg.InvokeRequired)
				{
					OpenDlgDelegate openDlgDelegate = new OpenDlgDelegate(OpenSettingsDlg);
					m_pDlg.Invoke(openDlgDelegate,  new Object[] {ParentWindow});
				}
				else
				{
					// Refreshes the controls on every open, so they reflect the chain's current
					// color mode and registered handlers.
					UpdateDlgControls();

					pDlg = m_pDlg as GALDELIOCamCtrlDlg;

					if (pDlg != null)
					{
						// Owner is set from the argument only. A fallback parent picked below
						// becomes the owner later, through Show(parent).
						pDlg.Owner = ParentWindowControl;

                        // attach to parent window
                        if (ParentWindowControl == null)
                        {
                            // With no parent given, the first open form becomes the parent, so the
                            // dialog is not left free on the desktop.
                            FormCollection openForms = null;
                            openForms = System.Windows.Forms.Application.OpenForms;

                            if (openForms.Count > 0 && openForms[0] != null)
                            {
                                // The form itself can be OpenForms[0] once it has been shown, and
                                // it must not become its own parent.
                                if (openForms[0].Handle != pDlg.Handle)
                                {
                                    ParentWindowControl = openForms[0];
                                }
                            }
                        }

						// If the dialog has no parent or the parent's handle is 0, the dialog shows up on the desktop,
						if (ParentWindowControl == null || ParentWindowControl.Handle == IntPtr.Zero || !ParentWindowControl.IsHandleCreated)
						{
							pDlg.Show();
						}
						else
						{
							// A fallback parent found through OpenForms may belong to another
							// thread, so Show(IWin32Window) is invoked on that form's thread.
							if (ParentWindowControl.InvokeRequired)
							{
								ShowDlgDelegate showDlgDelegate = new ShowDlgDelegate(pDlg.Show);			
								ParentWindowControl.Invoke(showDlgDelegate,  new Object[] {ParentWindowControl});
							}
							else
							{
								// If the form is already visible, it is only brought to the front
								// instead of being shown a second time.
								if (pDlg.Visible == false)
								{
									pDlg.Show(ParentWindowControl);
								}
								else
								{
									pDlg.BringToFront();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows the form modal and blocks until the user closes it.
		/// </summary>
		public virtual void OpenSettingsDlgModal()
		{
			GALDELIOCamCtrlDlg pDlg = null;
			if (m_pDlg != null)
			{
				m_bModal = true;
				if (m_pDlg.InvokeRequired)
				{
					m_pDlg.Invoke(new DeviceDelegates.SimpleEventDelegate(this.OpenSettingsDlgModal));
				}
				else
				{
					UpdateDlgControls();

					pDlg = m_pDlg as GALDELIOCamCtrlDlg;

					if (pDlg != null)
					{
						DialogResult dirRes = pDlg.ShowDialog();
						// Reports a close with 1 whatever DialogResult the form returned.
						// onDialogLeave skips this case because m_bModal is true.
						raise_EvCameraSettingsDialogClosed(1);
					}
				}
			}
		}
		
		/// <summary>
		/// Expects the form created by the constructor. This method only hides the form, it does
		/// not dispose it, and it raises no closed event.
		/// </summary>
		public virtual void CloseSettingsDlg()
		{
			m_pDlg.Owner = null;
			m_pDlg.Hide();
		}

		public virtual bool ServiceAccess
		{
			get
			{
				bool e = m_bServiceAccess;
				return e;
			}
			// Besides storing the flag, this setter pushes the new value straight to the form's
			// service-control visibility.
			set
			{
				m_bServiceAccess = value;
				GALDELIOCamCtrlDlg pDlg = null;
				pDlg = m_pDlg as GALDELIOCamCtrlDlg;

				if (pDlg != null)
				{
					pDlg.SetServiceControlVisibility (value);
				}
			}
		}
		
		/// <summary>
		/// Re-reads the camera values into the form, then hides or shows optional controls
		/// according to what the image chain currently offers.
		/// </summary>
		public virtual void UpdateDlgControls()
		{
			GALDELIOCamCtrlDlg pDlg = null;
			pDlg = m_pDlg as GALDELIOCamCtrlDlg;

			if (pDlg != null)
			{
				pDlg.UpdateCamControls ();
				
				if (!m_pImgChain.LightingRequestHandlerRegistered)
					SetControlVisible(ECamControl.ccLightingSettings,false);

				IImgAcquisition.EImgChainColorMode imgChainColorMode = (IImgAcquisition.EImgChainColorMode)m_pImgChain.ColorMode;
			
				// hide color controls for mono camera
				if(((m_pImgChain.ColorMode == (int)IImgAcquisition.EImgChainColorMode.IMGCHAIN_CM_GREY8)) ||
					(m_pImgChain.ColorMode == (int)IImgAcquisition.EImgChainColorMode.IMGCHAIN_CM_GREY16))
				{
					// GREY8 and GREY16 are mono modes, so gain and auto white balance are hidden
					// for them.
					SetControlVisible(ECamControl.ccGainControls,false);
					SetControlVisible(ECamControl.ccAutoWhiteBalance,false);
				}

				// The probe-position control is visible exactly while a scanfield-position request
				// handler is registered on the chain.
				SetControlVisible(ECamControl.ccProbePositionControl, m_pImgChain.RequestScanfieldPositionHandlerRegistered);

			}
		}

		public virtual event DeviceDelegates.ValueChangedDelegate<int> EvCameraSettingsDialogClosed;

		protected virtual void raise_EvCameraSettingsDialogClosed(int value0)
		{
			// The handler is copied to a local first, so an unsubscribe on another thread between
			// the null check and the call cannot leave a null delegate.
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

		// handlers to dialog system events
		private void onDialogLeave(CloseReason reason)
		{
			if (null == m_pDlg) return;

			// Only a user-initiated close of a modeless form that is already hidden is reported.
			// Modal closes are reported by OpenSettingsDlgModal.
			if (m_pDlg.Visible==false && m_bModal==false && reason == CloseReason.UserClosing)
			{
				raise_EvCameraSettingsDialogClosed(1);
			}
		}

		/// <summary>
		/// Forwards the index of the changed parameter set from the form to this object's
		/// subscribers unchanged.
		/// </summary>
		private void onParaSetChanged(int theArgs)
		{
			if (null != m_pDlg)
			{
				raise_EvCameraSettingsParaSetChanged(theArgs);
			}
		}
	}
}
