/*
 * Turns a CommandCode and its optional arguments into the request text for the laser, returning a
 * Result code and handing the text back through an out string. Each request is built from strings
 * fetched from ResourceStrings.Messages by number, with integer literals concatenated between
 * them. Operating-mode commands take a different form depending on m_FirmwareType. Set commands
 * that carry a value append that value, with any comma turned into a dot. Any exception is shown
 * to the user in a modal message box and mapped to an error code.
 */
using System;
using System.Windows.Forms;
using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : GALDELIO.Core.Client.ClientDevice.ClientDeviceControl, Infrastructure.IPlugin, Laser.ILaserIO, GALDELIO.Core.Client.IContracts.ILaser, Laser.ILaserPointer, Laser.IIPG_YLP_B1
{
    /// <summary>
    /// NoInlining keeps this method out of the JIT's inlining, so it stays a frame of its own.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private Result buildRequestString(IpgYlpB1Laser.CommandCode theCode, out string theRequest, params object[] theParamList)
	{
		Result errFlag;
		// Cleared first so that callers see an empty request whenever no case assigns one: an
		// unsupported code, an exception, or a firmware type that matches neither branch.
		theRequest = string.Empty;
		try
		{
			// Stays default(Result) for every supported code; only the default case replaces it.
			Result result = default(Result);
			double theValue;
			string theMode = string.Empty;
			string thePRR;
			string thePower;

			switch (theCode)
			{
				case CommandCode.SetBoosterON:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10208) + 30 + ResourceStrings.Messages.eddZd7xLc(10214);
					break;

				case CommandCode.ReadExtendedStatus:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9968) + 11 + ResourceStrings.Messages.eddZd7xLc(9974);
					break;

				case CommandCode.ReadPRRMonitor:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10274) + 38 + ResourceStrings.Messages.eddZd7xLc(10280);
					break;

				case CommandCode.SetOperatingMode4:
					// The unboxing cast needs a boxed int. A boxed long or double throws
					// InvalidCastException, and a missing argument throws
					// IndexOutOfRangeException; the catch below turns both into UnknownError.
					theValue = (int)theParamList[0];
					theMode = theValue.ToString();
					// The default firmware form inserts an extra integer and string before the
					// mode. For example, a mode of 2 gives the same trailing "2" in both branches.
					if (m_FirmwareType == default(FirmwareType))
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10142) + 24 + ResourceStrings.Messages.eddZd7xLc(10148) + 4 + ResourceStrings.Messages.eddZd7xLc(10154) + theMode;
					}
					else if (m_FirmwareType == FirmwareType.YLP_V2)
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10160) + 24 + ResourceStrings.Messages.eddZd7xLc(10166) + theMode;
					}
					// A firmware type other than the default or YLP_V2 leaves the request empty
					// while the result stays default(Result).
					break;

				case CommandCode.ReadFWRevision:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9908) + 3 + ResourceStrings.Messages.eddZd7xLc(9914);
					break;

				case CommandCode.ReadDeviceStatus:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9920) + 4 + ResourceStrings.Messages.eddZd7xLc(9926);
					break;

				case CommandCode.SetBoosterOFF:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10220) + 31 + ResourceStrings.Messages.eddZd7xLc(10226);
					break;

				case CommandCode.SetMOON:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10310) + 42 + ResourceStrings.Messages.eddZd7xLc(10316);
					break;

				case CommandCode.ReadReadLatchedPower:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9944) + 9 + ResourceStrings.Messages.eddZd7xLc(9950);
					break;

				case CommandCode.ReadOperatingMode2:
					if (m_FirmwareType == default(FirmwareType))
					{
						// In the default-firmware form the mode number is appended as a trailing
						// digit. The YLP_V2 form carries no such suffix.
						theRequest = ResourceStrings.Messages.eddZd7xLc(10040) + 23 + ResourceStrings.Messages.eddZd7xLc(10046) + 2;
					}
					else if (m_FirmwareType == FirmwareType.YLP_V2)
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10052) + 23 + ResourceStrings.Messages.eddZd7xLc(10058);
					}
					break;

				case CommandCode.ReadOperatingMode4:
					if (m_FirmwareType == default(FirmwareType))
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10088) + 23 + ResourceStrings.Messages.eddZd7xLc(10094) + 4;
					}
					else if (m_FirmwareType == FirmwareType.YLP_V2)
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10100) + 23 + ResourceStrings.Messages.eddZd7xLc(10106);
					}
					break;

				case CommandCode.ReadDeviceTemperature:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9932) + 5 + ResourceStrings.Messages.eddZd7xLc(9938);
					break;

				case CommandCode.ReadPRR:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10196) + 29 + ResourceStrings.Messages.eddZd7xLc(10202);
					break;

				case CommandCode.ReadHeadTemperature:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10004) + 19 + ResourceStrings.Messages.eddZd7xLc(10010);
					break;

				case CommandCode.SetSaveParameters:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10172) + 26 + ResourceStrings.Messages.eddZd7xLc(10178);
					break;

				case CommandCode.SetOperatingPower:
					// Needs a boxed double, so passing an int literal here throws
					// InvalidCastException and ends in the catch block.
					theValue = (double)theParamList[0];
					thePower = string.Format(ResourceStrings.Messages.eddZd7xLc(10232), theValue);
					// Formatting follows the current culture, so a value such as 12.5 may render
					// as "12,5". The replace turns it back into "12.5" before it is appended.
					thePower = thePower.Replace(',', '.');
					theRequest = ResourceStrings.Messages.eddZd7xLc(10250) + 32 + ResourceStrings.Messages.eddZd7xLc(10256) + thePower;
					break;

				case CommandCode.SetGuideLaserON:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10286) + 40 + ResourceStrings.Messages.eddZd7xLc(10292);
					break;

				case CommandCode.SetGuideLaserOFF:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10298) + 41 + ResourceStrings.Messages.eddZd7xLc(10304);
					break;

				case CommandCode.ReadPRRRange:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9992) + 18 + ResourceStrings.Messages.eddZd7xLc(9998);
					break;

				case CommandCode.SetMOOFF:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10322) + 43 + ResourceStrings.Messages.eddZd7xLc(10328);
					break;

				case CommandCode.ReadOperatingMode1:
					if (m_FirmwareType == default(FirmwareType))
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10016) + 23 + ResourceStrings.Messages.eddZd7xLc(10022) + 1;
					}
					else if (m_FirmwareType == FirmwareType.YLP_V2)
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10028) + 23 + ResourceStrings.Messages.eddZd7xLc(10034);
					}
					break;

				case CommandCode.ReadOperatingMode3:
					if (m_FirmwareType == default(FirmwareType))
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10064) + 23 + ResourceStrings.Messages.eddZd7xLc(10070) + 3;
					}
					else if (m_FirmwareType == FirmwareType.YLP_V2)
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10076) + 23 + ResourceStrings.Messages.eddZd7xLc(10082);
					}
					break;

				case CommandCode.ReadBRCounter:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9980) + 12 + ResourceStrings.Messages.eddZd7xLc(9986);
					break;

				case CommandCode.SetPRR:
					theValue = (double)theParamList[0];
					// Plain ToString uses the current culture's decimal separator. The next line
					// normalises it, so 20.5 is always sent as "20.5".
					thePRR = theValue.ToString();
					thePRR = thePRR.Replace(',', '.');
					theRequest = ResourceStrings.Messages.eddZd7xLc(10184) + 28 + ResourceStrings.Messages.eddZd7xLc(10190) + thePRR;
					break;

				case CommandCode.ReadOperatingPower:
					theRequest = ResourceStrings.Messages.eddZd7xLc(10262) + 34 + ResourceStrings.Messages.eddZd7xLc(10268);
					break;

				case CommandCode.ReadDeviceID:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9884) + 1 + ResourceStrings.Messages.eddZd7xLc(9890);
					break;

				case CommandCode.ReadDeviceSN:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9896) + 2 + ResourceStrings.Messages.eddZd7xLc(9902);
					break;

				case CommandCode.ReadDigitalInterfaceStatus:
					theRequest = ResourceStrings.Messages.eddZd7xLc(9956) + 10 + ResourceStrings.Messages.eddZd7xLc(9962);
					break;

				case CommandCode.SetOperatingMode3:
					// The mode is unboxed as int and then widened to double. Its ToString still
					// gives an integer form, for example 3 gives "3".
					theValue = (int)theParamList[0];
					theMode = theValue.ToString();
					if (m_FirmwareType == default(FirmwareType))
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10112) + 24 + ResourceStrings.Messages.eddZd7xLc(10118) + 3 + ResourceStrings.Messages.eddZd7xLc(10124) + theMode;
					}
					else if (m_FirmwareType == FirmwareType.YLP_V2)
					{
						theRequest = ResourceStrings.Messages.eddZd7xLc(10130) + 24 + ResourceStrings.Messages.eddZd7xLc(10136) + theMode;
					}
					break;

				default:
					// Unknown codes are reported by this cast result alone, with theRequest left
					// empty and no exception thrown.
					result = (Result)RS232CommunicationResult.NotSupportedError;
					break;
			}

			errFlag = result;
		}
		catch (Exception ex)
		{
			// Builds a user-facing message from the exception's source, stack trace and message,
			// using a looked-up template.
			string theErrorMessage = (string)FormatErrorMessage(ResourceStrings.Messages.eddZd7xLc(10334), ex.Source, ex.StackTrace, ex.Message);
			// Blocks the calling thread until the user dismisses the dialog, so the error code is
			// returned only after that.
			MessageBox.Show(theErrorMessage, ResourceStrings.Messages.eddZd7xLc(10400), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			errFlag = (Result)RS232CommunicationResult.UnknownError;
		}

		// Callers should check this Result before using theRequest. An empty request can come back
		// together with default(Result) as well as with an error.
		return errFlag;
	}
}
