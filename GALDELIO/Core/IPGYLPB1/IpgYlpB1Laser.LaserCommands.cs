/*
 * Sends commands to the laser device to switch the guide laser, read temperatures, set the pulse
 * repetition frequency (PRR) and open or close the gate. Each public command first calls
 * BeginLastMethod, then checks the simulation state, where it returns without touching the device,
 * and then the connection state, where anything but On gives LCM_NotInCommunication. Only after
 * both checks does it send a CommandCode through requestDevice. SetFrequency keeps the last
 * successfully set frequency under Lock/Unlock, skips repeated requests for it and can verify the
 * new value by reading it back through GetFrequency. Exceptions are caught, reported by message
 * box or SendError, and turned into an error code.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

using GALDELIO.Core.Utility.Text;

using Laser;
using Infrastructure;
using GALDELIO.Core.IPGYLPB1;
using LaserTemperatureType = GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserTemperatureType;


using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1
{
	public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1
	{
		#region ILaserPointer Members

		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Set the state of the laser pointer
		/// </summary>
		/// <param name="bOn">on/off</param>
		/// <returns>error code</returns>
		//-----------------------------------------------------------------------------------
		public virtual int SetLaserPointerState(bool bOn)
		{
			Result result = Result.OK;
			DeviceState deviceState = DeviceState.Invalid;
			int return_ = (int)Result.OK;

			try {
				// BeginLastMethod opens a record that each path that does not throw closes with
				// EndLastMethod and its result.
				BeginLastMethod(GetUtilityLastMethod(this), "");

				result = Result.DevEcm_SwitchFpgaFailure;
				base.GetSimulationState(out deviceState);
				if (DeviceState.Simulation == deviceState) {
					EndLastMethod(GetUtilityLastMethod(this), result);
					return_ = (int)Result.OK;
				}
				else {
					base.GetConnectionState(out deviceState);
					if (DeviceState.On != deviceState) {
						EndLastMethod(GetUtilityLastMethod(this), result);
						return_ = (int)Result.LCM_NotInCommunication;
					}
					else {
						// A true bOn selects the guide-laser ON code and false selects OFF; no
						// parameters are sent and the answer buffer is not read.
						CommandCode cmd;
						if (bOn) {
							cmd = CommandCode.SetGuideLaserON;
						} else {
							cmd = CommandCode.SetGuideLaserOFF;
						}

						string buffer;
						result = requestDevice(cmd, CommandType.Set, out buffer, new object[0]);
						EndLastMethod(GetUtilityLastMethod(this), result);
						return_ = (int)result;
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception is shown to the user in a modal message box and mapped to a fixed
				// error code instead of propagating.
				string err = string.Format(RS.LPKFIPGYLPB1_GeneralException, ex.Source, ex.StackTrace, ex.Message);
				MessageBox.Show(err, RS.ERR_Hdr, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return_ = (int)Result.DevEcm_GetTemperatureFailure;
			}

			return return_;
		}

		#endregion

		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Get temperature of laser
		/// </summary>
		/// <param name="theType">Which temperature to get</param>
		/// <param name="theTemperature_C">Temperature to get</param>
		/// <returns>result</returns>
		//-----------------------------------------------------------------------------------
		public virtual Result GetTemperature(LaserTemperatureType theType, out double theTemperature_C)
		{
			Result result = Result.OK;
			DeviceState deviceState = DeviceState.Invalid;
			CommandCode cmd;
			string strAnswer;
			double dTemperature = 0.0;

			// Assigned before the try so the out parameter holds 0.0 on every early exit,
			// including exceptions.
			theTemperature_C = 0.0;	// set value invalid

			try
			{
				BeginLastMethod(GetUtilityLastMethod(this), "");

				result = Result.DevEcm_SwitchFpgaFailure;
				// The do/while(false) block lets each failed check break straight to the single
				// EndLastMethod call below.
				do
				{
					base.GetSimulationState(out deviceState);
					if (DeviceState.Simulation == deviceState)
					{
						// Simulation reports a fixed 12.3 °C without contacting the device.
						theTemperature_C = 12.3;
						result = Result.OK;
						break;
					}

					// return "communication aborted" if the controller board is not switched on.
					base.GetConnectionState(out deviceState);
					if (DeviceState.On != deviceState)
					{
						result = Result.LCM_NotInCommunication;
						break;
					}

					// request pilot or head temperature
					if (LaserTemperatureType.Pilot == theType)
					{
						cmd = CommandCode.ReadDeviceTemperature;
					}
					else
						if (LaserTemperatureType.Head == theType)
						{
							cmd = CommandCode.ReadHeadTemperature;
						}
						else
						{
							// Temperature cannot be determined, invalid temperature type
							result = Result.GALDELIO_IPGYLPB1_TemperatureTypeInvalid;
							break;
						}

					// Laser communication with IPG laser engine
					result = requestDevice(cmd, CommandType.Read, out strAnswer, new object[0]);
					if (Result.OK != result)
					{
						break;
					}

					// read temperature out of answer string
					if (double.TryParse(strAnswer, NumberStyles.Float, CultureInfo.InvariantCulture, out dTemperature))
					{
						theTemperature_C = dTemperature;
					}
				}
				while (false); // stop loop immediately

				EndLastMethod(GetUtilityLastMethod(this), result);
			}
			catch (Exception ex)
			{
				string err = string.Format(RS.LPKFIPGYLPB1_GeneralException, ex.Source, ex.StackTrace, ex.Message);
				MessageBox.Show(err, RS.ERR_Hdr, MessageBoxButtons.OK, MessageBoxIcon.Error);
				result = Result.DevEcm_GetTemperatureFailure;
			}

			return result;
		}


		#region IIPG_YLP_B1 Members

		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Save frequency for decision if set new preset PRR
		/// </summary>
		/// <param name="f">Frequency</param>
		//-----------------------------------------------------------------------------------
		private void SetOldFreq(double f)
		{
			// Lock/Unlock serialize access to m_fOldFreq, which SetFrequency reads before sending
			// and writes after a successful set.
			Lock();
			m_fOldFreq = f;
			Unlock();
		}

		//-----------------------------------------------------------------12.08.2012 14:07
		/// <summary>
		/// Get the saved frequency
		/// </summary>
		/// <returns>Frequency</returns>
		//-------------------------------------------------------------21.08.2012 10:27:00
		private double GetOldFreq()
		{
			double fFreq;

			Lock();
			fFreq = m_fOldFreq;
			Unlock();

			return fFreq;
		}

		//-----------------------------------------------------------------09.08.2012 11:44
		/// <summary>
		/// Set the frequency (PRR)
		/// </summary>
		/// <param name="theFrequency">Frequency</param>
		/// <param name="theVerifyState">Verify frequency</param>
		/// <returns>error code</returns>
		//-------------------------------------------------------------21.08.2012 10:27:00
		public virtual Result SetFrequency(double theFrequency, VerifyState theVerifyState)
		{
			Result result = Result.OK;
			DeviceState deviceState = DeviceState.Invalid;
			// MaxRepets bounds the read-back loop, and verifySpreadPercent sets the accepted
			// deviation as a percentage of the requested frequency.
			int i, MaxRepets = 5, verifySpreadPercent = 10;			// 10% spread
			int verifyDelay_ms = 100;
			double verifySpread, verifyFrequency = 0.0;
			string value;
			string err = string.Empty;
			string info = string.Empty;
			string infoText;
			object[] vers = new object[1];

			try
			{
				// frequency already set
				if (Math.Abs(GetOldFreq() - theFrequency) < 1e-06)
				{
					return Result.OK;
				}

				BeginLastMethod(GetUtilityLastMethod(this), "");

				result = Result.DevEcm_SwitchFpgaFailure;
				do
				{
					base.GetSimulationState(out deviceState);
					// The simulation branch does not update the cache, so a later identical
					// request passes the shortcut above and runs again.
					if (DeviceState.Simulation == deviceState)
					{
						result = Result.OK;
						EndLastMethod(GetUtilityLastMethod(this), result);
						break;
					}

					base.GetConnectionState(out deviceState);
					if (DeviceState.On != deviceState)
					{
						result = Result.LCM_NotInCommunication;
						EndLastMethod(GetUtilityLastMethod(this), result);
						break;
					}

					// The requested frequency travels as the only parameter of the SetPRR command.
					vers[0] = theFrequency;
					result = requestDevice(CommandCode.SetPRR, CommandType.Set, out value, vers);

					// Read-back runs only when the set succeeded and verification is on; for 50000
					// the spread is 50000 / 100 * 10 = 5000, so reads from 45000 to 55000 pass.
					if ((Result.OK == result) && (VerifyState.On == theVerifyState))
					{
						verifySpread = theFrequency / 100.0 * verifySpreadPercent;
						GetFrequency(out verifyFrequency);
						// The first read is checked before any wait, each later read follows a 100
						// ms pause, and the loop breaks as soon as a checked read falls inside the
						// spread.
						for (i = 0; i < MaxRepets; i++)
						{
							if (Math.Abs(verifyFrequency - theFrequency) <= verifySpread)
							{
								break;
							}

							// need some cycles until answer is valid
							Thread.Sleep(verifyDelay_ms);
							GetFrequency(out verifyFrequency);
						}

						// i reaches MaxRepets only when none of the five checked reads matched; a
						// detailed info message with the set value, last read and tolerance is
						// then sent in addition to the generic failure message below.
						if (i >= MaxRepets)
						{
							result = Result.GALDELIO_IPGYLPB1_SetFrequencyFailure;
							infoText = string.Format("Frequency verification failed after {0} attempts: set {1}, read {2}, tolerance {3}", i, theFrequency, verifyFrequency, verifySpread);
							new TimeDate().GetFormatted(5, out info);
							SendInfo(new InfoEventArgs(ModuleID.ELM_DialogService, info, InfoType.INFO_Information, (int)result, infoText));
						}
					}

					EndLastMethod(GetUtilityLastMethod(this), result);

					// The cache changes only on success, so after a failed set the same value is
					// sent again on the next call rather than skipped.
					if (Result.OK != result)
					{
						new TimeDate().GetFormatted(5, out err);
						SendInfo(new InfoEventArgs(ModuleID.ELM_DialogService, err, InfoType.INFO_Information, (int)result, RS.GALDELIO_IPGYLPB1_SetFrequencyFailure));
					}
					else
					{
						SetOldFreq(theFrequency);
					}
				}
				while (false);
			}
			catch (Exception ex)
			{
				// Exceptions are shown in a message box and the method returns the same fixed
				// error code as the other commands' exception handlers.
				err = string.Format(RS.LPKFIPGYLPB1_GeneralException, ex.Source, ex.StackTrace, ex.Message);
				MessageBox.Show(err, RS.ERR_Hdr, MessageBoxButtons.OK, MessageBoxIcon.Error);
				result = Result.DevEcm_GetTemperatureFailure;
			}

			return result;
		}

		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Open/Close the laser light gate
		/// </summary>
		/// <param name="bOpen">open</param>
		/// <param name="theVerifyState">verify on/off</param>
		/// <returns>error code</returns>
		//-----------------------------------------------------------------------------------
		public virtual Result SetGateState(bool bOpen, VerifyState theVerifyState)
		{
			Result result = Result.OK;
			DeviceState deviceState = DeviceState.Invalid;
			LaserBoosterState state = LaserBoosterState.INVALID;

			try
			{
				BeginLastMethod(GetUtilityLastMethod(this), "");

				// preset result
				result = Result.DevEcm_SwitchFpgaFailure;
				do
				{
					base.GetSimulationState(out deviceState);
					if (DeviceState.Simulation == deviceState)
					{
						result = Result.OK;
						break;
					}

					base.GetConnectionState(out deviceState);
					if (DeviceState.On != deviceState)
					{
						result = Result.LCM_NotInCommunication;
						break;
					}

					// Opening the gate maps to booster ON and closing it to OFF, and the caller's
					// VerifyState is passed through to SetOpticalBoosterState.
					if (bOpen)
					{
						state = LaserBoosterState.ON;
					}
					else
					{
						state = LaserBoosterState.OFF;
					}

					// set external gate
					result = SetOpticalBoosterState(state, theVerifyState);
					if (Result.OK != result)
					{
						// A failed gate change is reported through SendError, and its Result is
						// still returned to the caller.
						SendError(RS.GALDELIO_IPGYLPB1_ExternGateOpenFailure, (int)result);
					}
				}
				while (false);

				EndLastMethod(GetUtilityLastMethod(this), result);
			}
			catch (Exception ex)
			{
				// Exceptions here go through SendError with the fixed error code rather than a
				// message box.
				string err = string.Format(RS.LPKFIPGYLPB1_GeneralException, ex.Source, ex.StackTrace, ex.Message);
				SendError(err, (int)Result.DevEcm_GetTemperatureFailure);
				result = Result.DevEcm_GetTemperatureFailure;
			}

			return result;
		}

		#endregion

	}
}
