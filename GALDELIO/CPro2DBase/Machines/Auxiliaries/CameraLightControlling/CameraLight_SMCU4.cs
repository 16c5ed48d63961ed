#region Imports

using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

#endregion Imports

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling
{
	/// <summary>
	/// class representing the SMCU4 camera light (moved from 033).
	/// The light is dimmable depending on the firmware version.
	/// </summary>
	public class CameraLight_SMCU4 : CameraLight
	{
		// Command Id on the 8051 for changing the camera light
		// on SMCU4-devices the Id differs between different 
		// firmwares on the 8051.
		private Int32 m_CameraLightChangeCommandId = -1;

		#region .ctor
		public CameraLight_SMCU4(Machine2D theMachine) : base(theMachine)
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
				Result result = m_Machine.CheckFirmwareNewerThan("0.0.1.18", out isNewerFirmware);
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
			string cmd = String.Format("!WV{0},{1},0;",m_CameraLightChangeCommandId, theValue_Percent.ToString(Machine2D.FormatProvider));

			// Both the send and the wait failures map to the same fixed result code.
			if(m_Machine.MotionIO.PutScriptCommand(cmd) != Result.Ok)
				return (Result)1910;
			
			// wait for execution
			if((int)m_Machine.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0)
				return (Result)1910;

			// store last light value in settings
			m_Machine.Settings2D.Camera.LastUsedLightValue_Percent = theValue_Percent;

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
				Result result = m_Machine.CheckFirmwareNewerThan("1.0.0.0", out isNewerFirmware);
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
		#endregion Implementation
	}
}
