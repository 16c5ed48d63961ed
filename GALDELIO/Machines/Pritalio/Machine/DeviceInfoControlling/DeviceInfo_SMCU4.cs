using System;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Machines.Pritalio.Machine.DeviceInfoControlling
{
	/// <summary>
	/// Attention: This class is NOT for accessing the object model directly
    /// <br />
    /// Implements device specific functions for SMCU4-Systems.
	/// </summary>
	public class DeviceInfo_SMCU4 : DeviceInfo
	{
		/// <summary>
		/// holds the device Type values we got from the machine.
		/// If the value is unitialized, initiate reading from machine.
		/// </summary>
		protected PritalioTypeDescriptionsFromMachine m_ConnectedTypeDescription;

		/// <summary>
		/// Construction
		/// </summary>
        /// <param name="thePritalio">Pass a valid PritalioController object here!</param>
        public DeviceInfo_SMCU4(PritalioController thePritalio)
            : base(thePritalio)
		{
			m_ConnectedTypeDescription = PritalioTypeDescriptionsFromMachine.Unknown;
		}

		/// <summary>
        /// Readable type description (as clear text message).
		/// Dynamic reading from machine, taking MotionIO-status into account
		/// Read from machine is only triggered if value has not been read yet.
		/// </summary>
		internal override PritalioTypeDescriptionsFromMachine ConnectedTypeDescription
		{
			get
            {
                // The cached description is replaced by NotConnected whenever the link is down, so
                // a later reconnect falls into the re-read branch below.
                if (!m_Pritalio.IsConnected)
                {
                    m_ConnectedTypeDescription = PritalioTypeDescriptionsFromMachine.NotConnected;
                }
				else if (( m_ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.Unknown)
					|| (m_ConnectedTypeDescription == 0)
					|| (m_ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.NotConnected))
				{
                    PritalioTypeDescriptionsFromMachine myTypeDescription;
                    Result myResult = this.readDeviceDescription(out myTypeDescription);
                    // On a failed read the cache keeps its previous value, so the next access
                    // retries the read.
                    if (myResult == Result.Ok)
                    {
                        m_ConnectedTypeDescription = myTypeDescription;
                    }
                }

                return m_ConnectedTypeDescription;
			}
		}

		/// <summary>
		/// Readable type (as enumeration type).
		/// Dynamic reading from machine, taking MotionIO-status into account
		/// Read from machine is only triggered if value has not been read yet.
		/// </summary>
		public override PritalioTypes ConnectedType
		{
			get
			{
				PritalioTypeDescriptionsFromMachine myTypeDescription = ConnectedTypeDescription;
				switch (myTypeDescription)
				{
					case PritalioTypeDescriptionsFromMachine.E33 :
						return PritalioTypes.E33;
					case PritalioTypeDescriptionsFromMachine.S103 :
						return PritalioTypes.S103;
					case PritalioTypeDescriptionsFromMachine.S43 :
						return PritalioTypes.S43;
					case PritalioTypeDescriptionsFromMachine.S63 :
						return PritalioTypes.S63;
                    case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43:
                    case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63:
						return PritalioTypes.S103;
                    case PritalioTypeDescriptionsFromMachine.S63UpgradeFromS43:
						return PritalioTypes.S63;
					// These cases return the same as default; they are listed so the known
					// non-machine descriptions stay visible.
					case PritalioTypeDescriptionsFromMachine.NonReadable:
					case PritalioTypeDescriptionsFromMachine.NotConnected:
					case PritalioTypeDescriptionsFromMachine.Test:
						return PritalioTypes.UNDEFINED;
					default :
						return PritalioTypes.UNDEFINED;
				}
			}
		}

		/// <summary>
		/// Reads the current firmware version from the connected machine.
		/// </summary>
		/// <param name="theVersion">Any value read from the machine is passed back in this reference parameter.</param>
		/// <returns>Any value different from <code>Result.Ok</code> indicates a failure.
		/// In this case the reference will be returned with an empty string.</returns>
		protected Result getFirmwareVersionFromMachine(out string theVersion)
		{
			// result string in order of software design
			string myFirmware = string.Empty;

			// check for connected
			if (!m_Pritalio.IsConnected)
			{
				theVersion = Version_NoConnection;
				return Result.AnyGeneralHardwareError_23030;
			}

			// Get script response
			Int32 myPutCommandResponse = m_Pritalio.MotionIO.PutScriptCommand("OS;");

			// Each MotionIO step reports failure as a negative value; any failure here falls
			// through to the transport error at the end.
			if (myPutCommandResponse >= 0)
			{
				string myAnswer = string.Empty;

				// wait for end of execution
				Int32 myWaitResponse = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);
				if (myWaitResponse >= 0)
				{
					int myGetResultResponse = m_Pritalio.MotionIO.GetScriptResponse(ref myAnswer);

					if (myGetResultResponse >= 0)
					{
						// remove leading spaces (characters)
						myFirmware = myAnswer.TrimStart();

						// ... and trailing ones
						myFirmware = myFirmware.TrimEnd();

						// A valid answer has the form "S<version>;", for example " S1.2.3; " is
						// trimmed and becomes "1.2.3".
						if ((!myFirmware.StartsWith("S")) || (!myFirmware.EndsWith(";")))
						{
							theVersion = string.Empty;
							return Result.WrongParameters_21700;
						}

						// TrimStart removes every leading 'S', not just one, so a version that
						// itself began with 'S' would lose it.
						string myFirmwares = myFirmware.TrimStart(new char[] { 'S' });

						theVersion = myFirmwares.TrimEnd(new char[] { ';' });
						return Result.Ok;
					}
				}
			}
			theVersion = string.Empty;
			return Result.MyTransportConnectionFailed_21910;
		}

        /// <summary>
        /// Reads the version of a subsystem from the connected machine.
        /// </summary>
        /// <param name="theVersionDescription">The subsystem whose version is read.</param>
        /// <param name="theVersion">Any value read from the machine is passed back in this reference parameter.</param>
        /// <returns>Any value different from <code>Result.Ok</code> indicates a failure.</returns>
		protected override Result readVersionFromMachine(
			SubVersion theVersionDescription, 
			out string theVersion)
		{
			switch(theVersionDescription)
			{
				case SubVersion.Firmware: 
					return getFirmwareVersionFromMachine(out theVersion);
				case SubVersion.Controller:
					// Parameter 42 holds the controller version and 41 the hardware version; an
					// empty answer is reported as Version_Unknown, yet the read result is still
					// returned unchanged.
					Result myResult = m_Pritalio.ReadMachineParameterValue(42, out theVersion);
					if ((myResult != Result.Ok) || (string.IsNullOrEmpty(theVersion)))
					{
						theVersion = Version_Unknown;
					}
					return myResult;
				case SubVersion.Hardware:
					Result myResult2 = m_Pritalio.ReadMachineParameterValue(41, out theVersion);
					if ((myResult2 != Result.Ok) || (string.IsNullOrEmpty(theVersion)))
					{
						theVersion = Version_Unknown;
					}
					return myResult2;
				default:
					theVersion = Version_Unknown;
					return Result.TechnicalError_Custom;
			}
		}

		#region SerialNumber (32 BYTE)

		/// <summary>
		/// Writes the machine serial number to the machine.
		/// </summary>
		/// <param name="theMachineName">An ASCII graphical string. Names shorter than 32 characters are padded with leading zeros, longer names are cut to their last 32 characters.</param>
		/// <returns>Result indicating the workflow result. On default Result.Ok</returns>
		internal override Result SetMachineSerialNumber(string theMachineName)
		{
			if (!m_Pritalio.IsConnected)
			{
				return Result.AnyGeneralHardwareError_23030;
			}
			Boolean myDoWorkAround = false;
			Result myRes = this.CheckFirmwareNewerThan("0.0.1.21", out myDoWorkAround);
			if (!myDoWorkAround || (myRes != Result.Ok))
			{
				// Firmware too old!
				return Result.FirmwareTooOld_23060;
			}

			string mySN = theMachineName;
			// The serial number field is exactly 32 characters: "AB12" becomes 28 zeros followed
			// by "AB12", and a 40 character name keeps its last 32 characters.
			if (mySN.Length > 32)
			{
				mySN = mySN.Substring(mySN.Length - 32, 32);
			}
			while (mySN.Length < 32)
			{
				mySN = "0" + mySN;
			}

			// The padded number is written with !WC0,14; only a put result of exactly 0 counts as
			// success, and the write is not waited on.
			string myCommand = string.Format("!WC0,14,{0};", mySN);

			Int32 myReturnVal = m_Pritalio.MotionIO.PutScriptCommand(myCommand);
			if (myReturnVal != 0)
			{
				return Result.MyTransportConnectionFailed_21910;
			}
			return Result.Ok;
		}

		public override Result GetMachineSerialNumber(ref string theMachineName)
		{
			if (!m_Pritalio.IsConnected)
			{
				return Result.AnyGeneralHardwareError_23030;
			}
			Boolean myDoWorkAround = false;
			Result myRes = this.CheckFirmwareNewerThan("0.0.1.21", out myDoWorkAround);
			if (!myDoWorkAround || (myRes != Result.Ok))
			{
				// Firmware too old!
				return Result.FirmwareTooOld_23060;
			}
			// Read current config bits to check correct machine type
			Boolean myFirmwareTooOld;
			string myConfigBits;
			int myErrRes;
			// The configuration bits are read first, because the serial number is returned only
			// for machine types whose bits allow it.
			getConfigurationBits(out myFirmwareTooOld, out myConfigBits, out myErrRes);

			if (myFirmwareTooOld)
			{
				return Result.FirmwareTooOld_23060;
			}

			// An empty bit string or a nonzero read result means the type cannot be checked, so no
			// serial number is read.
			if ((string.IsNullOrEmpty(myConfigBits)) || (myConfigBits.Length < 1) || (myErrRes != 0))
			{
				return Result.ConfigurationDataNotAvailable_23020;
			}

			UInt64 myBits = 0;
			Boolean myParseRes = false;
            System.Globalization.NumberFormatInfo myIFormatProvider;
			try
			{
                myIFormatProvider = new System.Globalization.NumberFormatInfo();
				// Only the first hex digit of the configuration bits is evaluated.
				myParseRes = UInt64.TryParse(myConfigBits.Substring(0, 1), System.Globalization.NumberStyles.HexNumber, myIFormatProvider, out myBits);
			}
			catch
			{
				myParseRes = false;
			}

			// The check passes only when the lower two bits of that digit are 2 or 3; for example
			// 'A' (10, 10 % 4 = 2) passes, while '5' (5 % 4 = 1) is rejected.
			if ((!myParseRes) || (myBits % 4 <= 1))
			{
				return Result.MyTransportConnectionFailed_21910;
			}

			// The serial number is read with !RC0,13, the read counterpart of the !WC0,14 write
			// above.
			Int32 myAnswer = m_Pritalio.MotionIO.PutScriptCommand(string.Format("!RC0,13;"));
			if (myAnswer != 0)
			{
				// Service message boxes appear only in the setup and test hosts; other hosts just
				// get the Result.
				if ((m_Pritalio.Host == HostApplication.SetUpTool) || (m_Pritalio.Host == HostApplication.TestApplication))
				{
					UIHelper.ShowServiceMessageBox(
                        m_Pritalio.ApplicationMainForm,
                        "Error in GetMachineSerialNumber" + MotionIOConstants.ConvertMotionIOReturnValue(myAnswer),
                        "Error",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
				return MotionIOConstants.ConvertMotionIOReturnValue(myAnswer);
			}
			Result myWaitResult = m_Pritalio.SynchronizeMachine();
            if (myWaitResult != Result.Ok)
            {
                if ((m_Pritalio.Host == HostApplication.TestApplication) || (m_Pritalio.Host == HostApplication.SetUpTool))
                {
                    UIHelper.ShowServiceInfo(
                        m_Pritalio.ApplicationMainForm,
                        "WaitExecutionFinished at GetMachineSerialNumber command returned: "
                        + myWaitResult.ToString());
                }
                return myWaitResult;
            }

            string aConfigurationBits = string.Empty;
            Int32 theGetScriptResponseConfigBitsResult = m_Pritalio.MotionIO.GetScriptResponse(ref aConfigurationBits);

            // The answer has the form "C<value>;"; the marker and terminator are stripped before
            // the length check.
            if (aConfigurationBits.StartsWith("C"))
            {
                aConfigurationBits = aConfigurationBits.Remove(0, 1);
            }
            if (aConfigurationBits.EndsWith(";"))
            {
                aConfigurationBits = aConfigurationBits.Remove(aConfigurationBits.Length - 1, 1);
            }

            if ((theGetScriptResponseConfigBitsResult != 0) || (aConfigurationBits.Length == 0))
			{
				if ((m_Pritalio.Host == HostApplication.SetUpTool) || (m_Pritalio.Host == HostApplication.TestApplication))
				{
					UIHelper.ShowServiceInfo(
                        m_Pritalio.ApplicationMainForm,
                        string.Format(
                            "isConfigurationDataInMachine (GetScriptResponse) returned: {0}, Answer string: {1}",
							theGetScriptResponseConfigBitsResult,
							aConfigurationBits));
				}
				return Result.GenericSysError_SyncProblem_21300;
			}
			// Only the last 10 characters are returned, even though up to 32 were written; for
			// example a read of "0000000000000000000000AB12345678" yields "AB12345678".
			if (aConfigurationBits.Length > 10)
			{
				aConfigurationBits = aConfigurationBits.Substring(aConfigurationBits.Length - 10, 10);
			}

			theMachineName = aConfigurationBits;

			return Result.Ok;
		}

		#endregion SerialNumber (32 BYTE)

		/// <summary>
        /// Reads the configuration bytes from the machine and synchronizes the result.
		/// </summary>
		/// <param name="isTooOldForConfigBits">Indicates if firmware is too old to support configuration bits. If <code>true</code> the data returned in <code>aConfigurationBits</code> is not valid.</param>
		/// <param name="aConfigurationBits">Configuration bit controlling advanced machines behaviour. Possibly configuration is not set by the user, which is no failure, also no configuration bits are returned.</param>
		/// <param name="aGetScriptResponseConfigBitsResult">Readback result from MotionIO after GetScriptResponse returned</param>
		internal override void getConfigurationBits(out bool isTooOldForConfigBits, out string aConfigurationBits, out int aGetScriptResponseConfigBitsResult)
		{
            // The outputs are set before any early return; -1 stands for "no response read" when
            // the put or the wait fails.
            aConfigurationBits = string.Empty;
            aGetScriptResponseConfigBitsResult = -1;

            Boolean myDoWorkaround = false;
            Result myRes = CheckFirmwareNewerThan("0.0.1.18", out myDoWorkaround);
            if (!myDoWorkaround || (myRes != Result.Ok))
            {
                isTooOldForConfigBits = true;
                return;
            }

            isTooOldForConfigBits = false;

            // !RC0,9 reads the machine flags; the response must then be waited for before it can
            // be fetched.
            Int32 myPutResponse = m_Pritalio.MotionIO.PutScriptCommand(string.Format("!RC0,9;"));//Read Machine Flags

            if (myPutResponse != 0)
            {
                string errormessage = string.Format("Failure Put Script Command in getConfigurationBits {0}", myPutResponse);
                String errorMessageString = string.Empty;
                if (0 != m_Pritalio.MotionIO.GetErrorDescription(myPutResponse, ref errorMessageString))
                {
                    errormessage += System.Environment.NewLine + errorMessageString;
                }
                if ((m_Pritalio.Host == HostApplication.TestApplication) || (m_Pritalio.Host == HostApplication.SetUpTool))
                {
                    UIHelper.ShowServiceInfo(
                        m_Pritalio.ApplicationMainForm,
                        errormessage);
                }
                // The put or wait error code is passed back in place of a response result, so a
                // caller sees any nonzero value as failure.
                aGetScriptResponseConfigBitsResult = myPutResponse;
                return;
            }

            // wait for machine synchronization ...
            Int32 mySynchronizationResult = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);
            if (mySynchronizationResult < 0)
            {
                if ((m_Pritalio.Host == HostApplication.TestApplication) || (m_Pritalio.Host == HostApplication.SetUpTool))
                {
                    UIHelper.ShowServiceInfo(
                        m_Pritalio.ApplicationMainForm,
                        "WaitExecutionFinished after sending Read Configuration data command returned: " + mySynchronizationResult);
                }
                aGetScriptResponseConfigBitsResult = mySynchronizationResult;
                return;
            }


            aConfigurationBits = string.Empty;
            // An empty response is not an error here; the caller decides what an empty bit string
            // means.
            aGetScriptResponseConfigBitsResult = m_Pritalio.MotionIO.GetScriptResponse(ref aConfigurationBits);

            if (aConfigurationBits.StartsWith("C"))
            {
                aConfigurationBits = aConfigurationBits.Remove(0, 1);
            }
            if (aConfigurationBits.EndsWith(";"))
            {
                aConfigurationBits = aConfigurationBits.Remove(aConfigurationBits.Length - 1, 1);
            }
        }

		/// <summary>
		/// Reads the device type number from the machine and converts it into a type description.
		/// </summary>
		/// <param name="theDeviceTypeID">The type description read from the machine.</param>
		/// <returns>Any value different from <code>Result.Ok</code> indicates a failure.</returns>
		protected Result readDeviceDescription(
			out PritalioTypeDescriptionsFromMachine theDeviceTypeID)
		{
			theDeviceTypeID = PritalioTypeDescriptionsFromMachine.Unknown;
			Int32 myDeviceType = -1;

			if (!m_Pritalio.IsConnected)
			{
				return Result.AnyGeneralHardwareError_23030;
			}

			// Parameter 21 carries the machine type number that convertNumberToDevicetype maps.
			int myParamIndex = 21;		// The machine can tell on basis of this parameter what machine type it is
			System.Globalization.NumberFormatInfo myDoubleFormat;

			// reset values to invariant
			myDoubleFormat = new System.Globalization.NumberFormatInfo();
			// The format is fixed rather than taken from the current culture, so "2.0" parses the
			// same on every system locale.
			myDoubleFormat.NumberDecimalSeparator = ".";
			myDoubleFormat.NumberGroupSeparator = ",";
			myDoubleFormat.NumberGroupSizes = new int[] { 3 };

			// Machine finished - read value
			string myParamValue = string.Empty;
			Result myResult = m_Pritalio.ReadMachineParameterValue(myParamIndex, out myParamValue);
			if (myResult != Result.Ok)
			{
				return myResult;
			}

			Int32 iResult;
			if (Int32.TryParse(myParamValue, System.Globalization.NumberStyles.Integer, myDoubleFormat, out iResult))
			{
				myDeviceType = iResult;
				theDeviceTypeID = this.convertNumberToDevicetype(myDeviceType);
				return Result.Ok;
			}

			// Int32 parse failed, test if float works ...
			Double dResult;
			// Some answers come as a decimal number; for example "3.0" is cast to 3, and a
			// fraction is cut toward zero, so "2.9" gives 2.
			if (Double.TryParse(myParamValue, System.Globalization.NumberStyles.Float, myDoubleFormat, out dResult))
			{
				myDeviceType = (Int32)dResult;
				theDeviceTypeID = this.convertNumberToDevicetype(myDeviceType);
				return Result.Ok;
			}

			return Result.DeviceTypeNotReadable_24120;
		}

		/// <summary>
		/// Takes the number generated by the machine and creates
		/// the description entry matching this number.
		/// </summary>
		/// <param name="theDeviceNumber">Device number as the machine says it is.</param>
		/// <returns>Result in readable format</returns>
		private PritalioTypeDescriptionsFromMachine convertNumberToDevicetype(int theDeviceNumber)
		{
			switch (theDeviceNumber)
			{
				// These numbers are the machine's type codes; 99 marks a test machine and any
				// unlisted number maps to Unknown.
				case 0:
					return PritalioTypeDescriptionsFromMachine.E33;
				case 1:
					return PritalioTypeDescriptionsFromMachine.S103;
				case 2:
					return PritalioTypeDescriptionsFromMachine.S63;
				case 3:
                    return PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63;
				case 4:
                    return PritalioTypeDescriptionsFromMachine.S43;
                case 5:
                    return PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43;
                case 6:
                    return PritalioTypeDescriptionsFromMachine.S63UpgradeFromS43;
                case 99:
					return PritalioTypeDescriptionsFromMachine.Test;
				default:
					return PritalioTypeDescriptionsFromMachine.Unknown;
			}
		}

		/// <summary>
		/// Try to recognize the connected machine based in internal communications.
		/// </summary>
		/// <param name="theDeviceDescription">Device string read from device</param>
		/// <returns>Result</returns>
		internal override Result getDeviceDescription(out string theDeviceDescription)
		{
			// Reading the property first also refreshes the cache, and sets it to NotConnected
			// when no link exists.
			PritalioTypeDescriptionsFromMachine myTypeDescription = this.ConnectedTypeDescription;

			if (!m_Pritalio.IsConnected)
			{
				theDeviceDescription = m_Pritalio.MachineTypeDescription + " (Not Connected)";
				return Result.Ok;
			}

			switch (myTypeDescription)
			{
				case PritalioTypeDescriptionsFromMachine.E33:
					theDeviceDescription = "GALDELIO Pritalio E33";
					break;
				case PritalioTypeDescriptionsFromMachine.S103:
					theDeviceDescription = "GALDELIO Pritalio S103";
					break;
				case PritalioTypeDescriptionsFromMachine.S63:
					theDeviceDescription = "GALDELIO Pritalio S63";
					break;
                case PritalioTypeDescriptionsFromMachine.S43:
                    theDeviceDescription = "GALDELIO Pritalio S43";
					break;
                case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43:
                    theDeviceDescription = "GALDELIO Pritalio S103 (U43)";
					break;
                case PritalioTypeDescriptionsFromMachine.S63UpgradeFromS43:
					theDeviceDescription = "GALDELIO Pritalio S63 (U43)";
					break;
				case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63:
					theDeviceDescription = "GALDELIO Pritalio S103 (U63)";
					break;
				case PritalioTypeDescriptionsFromMachine.Test:
					theDeviceDescription = "GALDELIO Pritalio Testmachine";
					break;
				case PritalioTypeDescriptionsFromMachine.NotConnected:
					theDeviceDescription = "No device connected.";
					break;
				default:
					theDeviceDescription = "Unknown Device";
					break;
			}
			return Result.Ok;
		}

        /// <summary>
        /// Resets the cache so the next ConnectedTypeDescription access reads the type from the
        /// machine again.
        /// </summary>
        protected override void cleanConnectedTypeInfo()
        {
            m_ConnectedTypeDescription = PritalioTypeDescriptionsFromMachine.Unknown;
        }

	}
}
