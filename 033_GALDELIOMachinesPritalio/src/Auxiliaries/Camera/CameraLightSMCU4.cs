#region Imports

using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;

#endregion Imports

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
	/// <summary>
	/// class representing the SMCU4 camera light.
	/// The light is dimmable depending on the firmware version.
	/// </summary>
	public class CameraLightSMCU4 : CameraLight
	{
		// Command Id on the 8051 for changing the camera light
		// on SMCU4-devices the Id differs between different 
		// firmwares on the 8051.
		private Int32 m_CameraLightChangeCommandId = -1;

		#region .ctor
		public CameraLightSMCU4(PritalioController thePritalio) : base(thePritalio)
		{
			m_CameraLightChangeCommandId = -1;
		}
		#endregion .ctor

		#region Implementation

		/// <summary>
		/// is camera light dimmable?
		/// </summary>
		public override bool IsCameraLightDimmable
		{
			get 
			{
				Boolean isNewerFirmware;
				// Dimming is available only on firmware newer than the given version; an
				// unreadable version counts as non-dimmable.
				Result result = m_Pritalio.DeviceInfo.CheckFirmwareNewerThan("0.0.1.18", out isNewerFirmware);
				if(result == Result.Ok)	
					return isNewerFirmware;
				else
					return false;
			}
		}
		
		protected override Result executeChangeCameraLight(double theValue_Percent, bool theForceChange)
		{
			if(!IsCameraLightDimmable)
				return Result.Failed;
			// The percentage is clamped to 0 through 100 before it is sent, so 130 is sent as 100.
			theValue_Percent = Math.Max(theValue_Percent, 0);
			theValue_Percent = Math.Min(theValue_Percent, 100);

			// Both commands (ids: SMCU4_FWU_37742, LUCIA_21) only support the low- and the high-range. 
			// They do NOT support all intermediate values. The command takes the range 0..100 and has
			// the time in ms (2*10 bit) as second and third parameter.
			// If the second parameter is 0, then the third parameter specifies the range in percent. If
			// the second parameter is != 0 then the third parameter has to be zero.
			// IMPORTANT: The second parameter has to match the step rate from the current light value.
			//            The step rate is 20 mSeconds per percent. If the light value is currently at 60% 
			//            then the second param can go from 0 to 1200, so the third param has to be zero 
			//            then.
			checkCommandId();
			string cmd = String.Format("!WV{0},{1},0;",m_CameraLightChangeCommandId, theValue_Percent.ToString(PritalioController.FormatProvider));

			int iRet = m_Pritalio.MotionIO.PutScriptCommand(cmd);
			// Both the send and the wait failures map to the same fixed result code.
			if(iRet < 0)
				return (Result)1910;
			
			// wait for execution
			iRet = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
			if(iRet < 0)
				return (Result)1910;

			// store last light value in settings
			m_Pritalio.PritalioSettings.CameraLastUsedLightValue_Percent = theValue_Percent;
			if(m_LightChangeDialog != null && !m_LightChangeDialog.IsDisposed)
				m_LightChangeDialog.LightValue = theValue_Percent;

			return Result.Ok;
		}

		///<summary>
		/// determines the command id by the firmware version once.
		///</summary>
		private void checkCommandId()
		{
			if(m_CameraLightChangeCommandId < 0)
			{
				Boolean isNewerFirmware;
				Result result = m_Pritalio.DeviceInfo.CheckFirmwareNewerThan("1.0.0.0", out isNewerFirmware);
				// An unreadable firmware version is treated like a newer one and gets id 27.
				if(result != Result.Ok || isNewerFirmware)
				{
					// the firmware could not be read or is newer than 1.0.0.0, so use id 27.
					m_CameraLightChangeCommandId = 27;
				}
				else
				{
					// older firmware versions use id 29.
					m_CameraLightChangeCommandId = 29;
				}
			}
		}

		public override void Show()
		{
			if(m_LightChangeDialog == null || m_LightChangeDialog.IsDisposed)
			{
				m_LightChangeDialog = new CameraLightChangeDialog();
				m_LightChangeDialog.ValueChanged += new EventHandler<EventArgs> (LightChangeDialog_ValueChanged);			
				m_LightChangeDialog.FormClosing += new FormClosingEventHandler(LightChangeDialog_FormClosing);
			}
			//preferably show with last used camera light value.
			ThreadSafeAccess.SafeShow(m_LightChangeDialog);
			// The stored value is applied only when the settings have one worth serializing;
			// otherwise the dialog keeps its own value.
			if(m_Pritalio != null && m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.ShouldSerializeCameraLastUsedLightValue_Percent())
				m_LightChangeDialog.LightValue = m_Pritalio.PritalioSettings.CameraLastUsedLightValue_Percent;
		}

		public override void Show (Form theDialogOwner)
		{
			// Called from another thread, the call is marshalled to the owner's UI thread and
			// re-enters this method there.
			if(theDialogOwner != null && theDialogOwner.InvokeRequired)
			{
				UIHelper.Delegate_ShowModelessForm method = new UIHelper.Delegate_ShowModelessForm(Show);
				theDialogOwner.Invoke(method, new Object[] { theDialogOwner });
			}
			else
			{
				Show();
				m_LightChangeDialog.Owner = theDialogOwner;
			}
		}

		private void LightChangeDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is cancelled and the dialog hidden, so one instance and its event handlers
			// are reused on the next Show.
			e.Cancel = true;
			m_LightChangeDialog.Hide();
		}		
		#endregion Implementation
	}
}
