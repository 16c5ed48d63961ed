//############################################################
//# IpgYlpB1Laser.cs
//# This file contains the implementation of the interface
//# for the IPG YLPB1 laser.
//#############################################################

using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility.Text;
using Laser;
using GALDELIO.Core.Client.ClientDevice;

//#############################################################################

using Infrastructure;
using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1 {
	public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1 {

		#region ILaserIO Members
		/// <summary>
		/// The getter and setter each touch the field only between Lock and Unlock, so a read from
		/// another thread sees a whole value; Number and Ready below follow the same pattern.
		/// </summary>
		public virtual int InstanceIndex {
			get {
				//Accept access on client side 
				int iRetVal = 0;
				Lock();
				iRetVal = m_nInstanceIndex;
				Unlock();

				return iRetVal;
			}
			set {
				Lock();
				m_nInstanceIndex = value;
				Unlock();
			}
		}

		public virtual int Number {
			get {
				//Accept access on client side 
				int iRetVal = 0;
				Lock();
				iRetVal = m_nNumber;
				Unlock();

				return iRetVal;
			}
			set {
				Lock();
				m_nNumber = value;
				Unlock();
			}
		}
		public virtual bool Ready {
			get {
				bool bRetVal = false;

				Lock();
				bRetVal = m_bReady;
				Unlock();

				return bRetVal;
			}
			set {
				Lock();
				m_bReady = value;
				Unlock();
			}
		}

		/// <summary>
		/// Handlers are raised only when the value actually changes, so repeated calls with the
		/// same state stay silent.
		/// </summary>
		public void SetReady(bool bReady) {
			if (bReady != Ready) {
				Ready = bReady;

				if (laserReadyHandlers != null) {
					laserReadyHandlers(this, bReady);
				}
			}
		}
		#endregion

		/// <summary>
		/// Runs the blocking wait and then raises the ready handlers with the resulting Ready
		/// value, whether the wait succeeded, timed out or was aborted.
		/// </summary>
		private void TF_WaitForReady(uint nTimeout, object pObj) {
			WaitForLaserReady();

			if (laserReadyHandlers != null) {
				laserReadyHandlers(this, Ready);
			}
		}

		#region ILaserIO-Abstract Member Overrides
		/// <summary>
		/// Signals the stop event that WaitForLaserReady polls, which ends its loop with
		/// Result.Aborted within about 50 ms.
		/// </summary>
		public virtual void AbortAsyncFunctions() {
			m_evStopWaitThread.Set();
		}
		/// <summary>
		/// Returns early if a wait is already running, so only one background wait exists at a
		/// time.
		/// </summary>
		public virtual void StartWaitForLaserReady() {
			if (m_pWaitReadyThread.IsThreadRunning()) {
				return;
			}
			// The stop event is reset before starting, otherwise a signal left by an earlier
			// AbortAsyncFunctions would end the new wait at once.
			m_evStopWaitThread.Reset();
			m_pWaitReadyThread.Start(true, 120000, false, null);
		}
		/// <summary>
		/// Polls the laser until its upper-cased status message contains the expected text, with a
		/// 120000 ms limit; returns OK at once if Ready is already set.
		/// </summary>
		public virtual int WaitForLaserReady() {
			uint dwWaitTimeLeftMSec = 120000;

			if (Ready) {
				return (int)Result.OK;
			}

			GALDELIO.Core.Utility.Text.TimeDate tdTime = new GALDELIO.Core.Utility.Text.TimeDate();
			String sTime = "";
			// The formatted time becomes part of the info event that is reused for every progress
			// message in the loop.
			tdTime.GetFormatted(5, out sTime);

			InfoEventArgs evArgs = new InfoEventArgs(ModuleID.CLIENT_PLUGIN, sTime, InfoType.CLEAR, 0, "");

			Result eResult = Result.OK;
			int iDeviceStatus = -1;
			String sDeviceStateMessage = "";
			short sKeyActivationEscape = -1;
			int nErrorCodeRepeatCnt = 0;
			bool bPointerState = false;
			// The tick count at entry serves as the id for this call's splash, so every splash
			// call below addresses the same instance.
			int nSplashId = Environment.TickCount;

			// The result of this first call is discarded; only the calls inside the loop decide an
			// Escape abort.
			WinAPI.GetAsyncKeyState((byte)System.Windows.Forms.Keys.Escape);

			eResult = (Result)GetLaserPointerState(ref bPointerState);
			if (eResult == Result.OK) {
				GetDeviceStatus(DeviceStatusType.Laser, out iDeviceStatus, out sDeviceStateMessage);
				sDeviceStateMessage = sDeviceStateMessage.ToUpper();
			}

			// If the first status already contains this text, the loop and splash are skipped and
			// the laser is marked ready.
			if (sDeviceStateMessage.Contains(ResourceStrings.Messages.eddZd7xLc(1324)) == false) {
				int dwWaitStartCount = Environment.TickCount;

				// Query the laser state in this while loop
				while (sDeviceStateMessage.Contains(ResourceStrings.Messages.eddZd7xLc(1626)) == false && eResult == Result.OK) {
					// Waiting on the stop event also paces each poll at 50 ms.
					if (m_evStopWaitThread.WaitOne(50, false) == true) {
						// If a stop event was given to us, exit the loop
						eResult = Result.Aborted;
						break;
					}

					nErrorCodeRepeatCnt++;
					// The splash is shown only after more than five polls, so a laser that gets
					// ready quickly shows no splash.
					if (nErrorCodeRepeatCnt > 5 && IsSplashVisible(GetSplashInstance(), nSplashId) == false) {
						BeginSplash(GetSplashInstance(), nSplashId, ResourceStrings.Messages.eddZd7xLc(1350), sDeviceStateMessage);
					}

					SetInfoEventDescription(evArgs, string.Format(ResourceStrings.Messages.eddZd7xLc(1384), sDeviceStateMessage));
					SendInfo(evArgs);

					eResult = (Result)GetLaserPointerState(ref bPointerState);
					if (eResult == Result.OK) {
						eResult = GetDeviceStatus(DeviceStatusType.Laser, out iDeviceStatus, out sDeviceStateMessage);
						sDeviceStateMessage = sDeviceStateMessage.ToUpper();
					}

					sKeyActivationEscape = WinAPI.GetAsyncKeyState((byte)System.Windows.Forms.Keys.Escape);
					// Any nonzero key state counts as Escape pressed; the 2000 ms sleep holds the
					// abort message before the loop ends.
					if (sKeyActivationEscape != 0) {
						eResult = Result.Aborted;
						SetSplashInfoTextAsync(GetSplashInstance(), nSplashId, ResourceStrings.Messages.eddZd7xLc(1450));
						SetInfoEventDescription(evArgs, ResourceStrings.Messages.eddZd7xLc(1470));
						SendInfo(evArgs);
						Thread.Sleep(2000);
					}

					// Example: starting at tick 1000, a poll at tick 121001 gives 120001, which
					// exceeds 120000 and ends the loop with TimeElapsed.
					if (Environment.TickCount - dwWaitStartCount > dwWaitTimeLeftMSec) {
						//Timeout
						eResult = Result.TimeElapsed;
						SetSplashInfoTextAsync(GetSplashInstance(), nSplashId, ResourceStrings.Messages.eddZd7xLc(1546));
						SetInfoEventType(evArgs, InfoType.Error);
						SetInfoEventDescription(evArgs, ResourceStrings.Messages.eddZd7xLc(1566));
						SendInfo(evArgs);
					}
				}

				// The splash is ended on every exit path of the loop, including when it was never
				// shown.
				EndSplash(GetSplashInstance(), nSplashId);
			}

			if (eResult == Result.OK) {
				// Laser got ready
				Ready = true;
			}

			return (int)eResult;
		}
		/// <summary>
		/// Closes the serial port and shuts the client down under the lock, then clears Ready and
		/// the initialized flag.
		/// </summary>
		public override Result ExitClient() {
			Result eResult;
			try {
				BeginLastMethod(GetUtilityLastMethod(this), ResourceStrings.Messages.eddZd7xLc(1652));

				Lock();
				eResult = ClosePort2(m_GALDELIOSerialComm);
				eResult = ShutdownClient(this);
				Ready = false;
				m_bInitialized = false;
				Unlock();

				if (eResult != Result.OK) {
					SendError(ResourceStrings.Messages.eddZd7xLc(1676), (int)eResult);
				}

				EndLastMethod(GetUtilityLastMethod(this), eResult);
			}
			catch (Exception e) {
				// Any exception is shown in a message box and reported as GeneralError instead of
				// being rethrown.
				String sError = string.Format(ResourceStrings.Messages.eddZd7xLc(1734), e.Source, e.StackTrace, e.Message);

				MessageBox.Show(sError, ResourceStrings.Messages.eddZd7xLc(1800), MessageBoxButtons.OK, MessageBoxIcon.Error);
				eResult = Result.GeneralError;
			}
			return eResult;
		}
		public override Result GetVersion(GALDELIO.Core.Client.IContracts.Enumerations.SubVersion theSubVersion, out string theVersion) {
			Result eResult;
			// The out value is set first so it is assigned even when an exception skips the
			// switch.
			theVersion = string.Empty;
			try {
				BeginLastMethod(GetUtilityLastMethod(this), ResourceStrings.Messages.eddZd7xLc(1864));

				// Device id, firmware and serial are read from the laser itself; every other
				// sub-version is handled by the base class.
				switch (theSubVersion) {
					case SubVersion.DeviceID:
						eResult = getDeviceID(out theVersion);
						break;
					case SubVersion.Firmware:
						eResult = getDeviceFirmware(out theVersion);
						break;
					case SubVersion.Serial:
						eResult = getDeviceSerial(out theVersion);
						break;
					default:
						eResult = base.GetVersion(theSubVersion, out theVersion);
						break;
				}

				EndLastMethod(GetUtilityLastMethod(this), eResult);
			}
			catch (Exception e) {
				String sError = string.Format(ResourceStrings.Messages.eddZd7xLc(1888), e.Source, e.StackTrace, e.Message);

				MessageBox.Show(sError, ResourceStrings.Messages.eddZd7xLc(1954), MessageBoxButtons.OK, MessageBoxIcon.Error);
				eResult = Result.GeneralError;
			}
			return eResult;
		}
		#endregion
	}
}
