/*
 * Reads the firmware version of an SMCU4 extension board through the machine's script channel. It
 * sends the board's script command with argument (1), synchronizes the machine, then reads the
 * script reply. A failure at any of these three steps is reported as machine busy. A reply without
 * the expected framing is reported as invalid firmware, and the framing is stripped from a valid
 * one.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling
{
	public class DeviceInfo_SMCU4_ExtensionBoard : DeviceInfo_SMCU4
	{
		#region constructors

		public DeviceInfo_SMCU4_ExtensionBoard(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

		#endregion
		#region protected methods

		protected override Result getExtensionBoardFirmwareVersionFromMachine(out string theVersion)
		{
			string requestText;
			string response;
			Result res,
				   res2,
				   res3;
			
			// Clearing the out value first means every early return, including the not-connected
			// case, leaves it empty.
			theVersion = string.Empty;

			requestText = string.Empty;
			if (!m_Pritalio.IsConnected)
			{
				return Result.ERR_NOT_CONNECTED;
			}

            res2 = m_Pritalio.MotionIO.PutScriptCommand(Resources.strPritalioS4ExtensionBoard + "(1)");
			if (res2 != Result.NO_ERROR)
			{
				theVersion = string.Empty;
				return Result.ERR_MACHINE_IS_BUSY;
			}

			response = string.Empty;
			// The reply is read only after synchronization, so the order is put, synchronize,
			// read.
			res = m_Pritalio.SynchronizeMachine();
			if (res != Result.NO_ERROR)
			{
				theVersion = string.Empty;
				return Result.ERR_MACHINE_IS_BUSY;
			}

			res3 = m_Pritalio.MotionIO.GetScriptResponse(ref response);
			if (res3 != Result.NO_ERROR)
			{
				theVersion = string.Empty;
				return Result.ERR_MACHINE_IS_BUSY;
			}

			requestText = response.TrimStart().TrimEnd();
			// A reply counts as valid only if, after trimming whitespace, it starts with an
			// "S" and ends with ";". Anything else is reported as invalid firmware.
			if (!requestText.StartsWith("S") || !requestText.EndsWith(";"))
			{
				theVersion = string.Empty;
				return Result.ERR_INVALID_FIRMWARE;
			}
			// Worked example: " S1.2.3; " trims to "S1.2.3;" and becomes "1.2.3". Every leading
			// 'S' is removed, so "SS1;" yields "1".
			theVersion = requestText.TrimStart(new char[] { 'S' }).TrimEnd(new char[] { ';' });
			return Result.NO_ERROR;
		}





		#endregion


		}
}
