using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;

using GALDELIO.Pritalio.Machines.SettingsManagement;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Common;

using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage
{
	/// <summary>
	/// Provides Read- and write methods for flash of SMCU-MCU in pritalio machine devices.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FlashMemory_SMCU4 : FlashMemory
    {
        public FlashMemory_SMCU4(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region Properties and fields

        /// <summary>
        /// The amount of characters to read/write in one operation.
        /// </summary>
        protected const Int32 AdressStep = 50;
        /// <summary>
        /// The flash address at which the restore information is stored.
        /// </summary>
        protected const Int32 StartAddressForRestoreFile = 40960;
        /// <summary>
        /// The length of a text line within the flash.
        /// </summary>
        internal const Int32 FlashStringLengthText = 50;
        /// <summary>
        /// The length of a number within the flash.
        /// </summary>
        protected const Int32 FlashStringLengthNumbers = 8;
        /// <summary>
        /// The length of a counter within the flash.
        /// </summary>
        protected const Int32 FlashCounterLength = 8;
        /// <summary>
        /// The counter address of the set up steps.
        /// </summary>
        protected const Int32 CounterAddressForSetUpSteps = 0;
        /// <summary>
        /// The base folder for settings read from the machine.
        /// </summary>
        internal const String BaseFolderForSettingStorage = "SettingsFromMachine";

        /// <summary>
        /// Cache for the last text read from machine.
        /// </summary>
        protected StringBuilder m_LastRawTextFromMachine;

        /// <summary>
        /// Indicates if zipped machine configuration text was read
        /// </summary>
        protected Boolean isZipBlockFound;

        /// <summary>
        /// The current Counter. Can be created by laser exchange process.
        /// </summary>
        private Counter_SMCU4 m_Counter;
        /// <summary>
        /// Gets or sets the current Counter. Can be created by laser exchange process.
        /// </summary>
        internal Counter_SMCU4 Counter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Counter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Counter = value;
            }
        }

        /// <summary>
        /// Chache for last value executed sep up steps. This is the optimization for GetSetUpSteps, which is called on several places in immediate sequence.
        /// </summary>
        protected Dictionary<SetUpSteps, Boolean> m_LastReadSetUpStepResult;

        #endregion Properties and fields

        /// <summary>
        /// Writes two dummy texts to the machine flash.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteDummyDataToMachine()
        {
            Int32 aWriteIndex = 0;
            Int32 aCurrentWriteAddress = StartAddressForRestoreFile;

            if ((m_Pritalio != null) && (m_Pritalio.PritalioSettings != null) &&
                (m_Pritalio.PritalioSettings.ShouldSerializeMemoryAddressForToolState()) &&
                (m_Pritalio.PritalioSettings.MemoryAddressForToolState != -2))
            {
                aCurrentWriteAddress = m_Pritalio.PritalioSettings.MemoryAddressForToolState;
            }

            // The first text goes to the tool-state address, the second overwrites the start of
            // the settings area at address 0.
            writeToMachine("the quick brown fox jumps over the lazy dog", ref aWriteIndex, ref aCurrentWriteAddress);

            aWriteIndex = 0;
            aCurrentWriteAddress = 0;
            writeToMachine("crape diem", ref aWriteIndex, ref aCurrentWriteAddress);

            flushMachineMemory();
        }

		/// <summary>
		/// Executes the SCU command which actually writes data to the flash memory.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Boolean flushMachineMemory()
		{
            String aCommand;
            Result aWriteScriptResult, aContinueResult;

			// Only argument 0 is used, so the command is "?EET,00". The 3 is ignored.
			aCommand = String.Format("?EET,{0:D2}", 0, 3);
			aWriteScriptResult = m_Pritalio.MotionIO.PutScriptCommand(aCommand);

			// Continue Reponse Code ist - 2 für erfolgreiches Schreiben.
			aContinueResult = m_Pritalio.SynchronizeMachine();

			// The sync result is checked first. Both results must be qOK.
			if (aContinueResult != Result.qOK)
			{
				return false;
			}
			if (aWriteScriptResult != Result.qOK)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reads the checksum stored within the machine.
		/// </summary>
		/// <param name="anOutput">Returns the read checksum.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private Boolean readChecksum(ref StringBuilder anOutput)
		{
			Result aContinueResult, aReadResult;
			String aChecksum;

			m_Pritalio.MotionIO.PutScriptCommand(String.Format("?EF124"));
			aContinueResult = m_Pritalio.SynchronizeMachine();
			if (aContinueResult != Result.qOK)
			{
				return false;
			}

			aChecksum = String.Empty;
			aReadResult = m_Pritalio.MotionIO.GetScriptResponse(ref aChecksum);

			if (aChecksum.StartsWith("EER"))
			{
				aChecksum = aChecksum.Remove(0, 1);
			}
			if (aChecksum.EndsWith("L"))
			{
				aChecksum = aChecksum.Remove(aChecksum.Length - 1, 1);
			}
			if (String.IsNullOrEmpty(aChecksum))
			{
				return false;
			}

			anOutput.Append(aChecksum);

			return (aReadResult == Result.qOK);
		}
		/// <summary>
		/// Informs the user that atempting to read settings failed because register FF is zero in machine (which indicates, that machine is not configured).
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result dealWithNoSettingsInMachine()
		{
			if (m_Pritalio.Host == HostApplication.SettingsCreator)
			{
				DialogResult aResult = UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm,
					"Error reading calibration from machine",
					"The calibration could not be read from the machine. Load the default settings?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (aResult == DialogResult.Yes)
				{
					return m_Pritalio.LoadDefaultSettings(true);
				}
				return Result.qOK;
			}

			m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.Unknown, InfoType.NoSettingsFoundOnMachine);
			return Result.qOK;
		}
		/// <summary>
		/// Informs user that the application failed to read theuser settings from the machine.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result showErrorReadingSettings()
		{
			if (m_Pritalio.Host == HostApplication.SettingsCreator)
			{
				DialogResult aResult = UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm,
					"Error reading calibration from machine",
					"The calibration could not be read from the machine. Load the default settings instead?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (aResult == DialogResult.Yes)
				{
					return m_Pritalio.LoadDefaultSettings(true);
				}
				return Result.qOK;
			}

			m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, 
				MessageEventType.ErrorReadingSettingsFromMachine, 
				InfoType.UnexpectedException);
			return Result.qOK;
		}
		/// <summary>
		/// Determines whether there is actual data stored within the machine (checks register FF).
		/// </summary>
		/// <param name="theHasDataBeenFound">Holds the result saying whether data has been detected.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result isConfigurationDataInMachine(out bool theHasDataBeenFound)
		{
			Result aResult;
			String aMemoryToolState;
			Boolean aMem1Valid;
			UInt64 aMem0 = 0;
			Boolean aMem0Valid = false;

			m_Pritalio.DeviceInfo.getConfigurationBits(out aMem1Valid, out aMemoryToolState, out aResult);
			if (aMem1Valid)
			{
				theHasDataBeenFound = true;
				return Result.qOK;
			}

			// A failed query or an empty state string is reported as a timeout, not as "no data",
			// so the caller returns without the no-settings dialog.
			if ((aResult != Result.qOK) || (aMemoryToolState.Length == 0))
			{
				theHasDataBeenFound = false;
				return Result.qtimeout;
			}

			try
			{
				IFormatProvider provider = new NumberFormatInfo();
				// Only the first hex digit of the tool-state string is checked. Values of 8 or
				// more, which means the top bit of that digit is set, count as configured.
				aMem0Valid = UInt64.TryParse(aMemoryToolState.Substring(0, 1), NumberStyles.HexNumber, provider, out aMem0);
			}
			catch
			{
				aMem0Valid = false;
			}

			if ((!aMem0Valid) || ((aMem0 % 4) <= 1))  // Flash Valid Wert, Bit 0+1
			{
				m_Pritalio.DeviceInfo.SetMachineSerialNumber("Can't read characters 0 to 1 of the first read line.");
			}

			if (aMem0Valid && (aMem0 >= 8))
			{
				theHasDataBeenFound = true;
				return Result.qOK;
			}
			theHasDataBeenFound = false;
			return Result.qOK;
		}
		/// <summary>
		/// Determines if reading the settings from the machine is really necessary, or if the data already known are up-to-date.
		/// </summary>
		/// <param name="theChecksum">This output field yields the read checksum.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isReadingNecessary(out UInt64 theChecksum)
		{
			StringBuilder aChecksumLine = new StringBuilder();
			String aComparisonLine;
			bool aSuccess;
			String aCalibrationFile;
			String aTLSFile;
			String aSerialNumber;
			Result aResult;

			readChecksum(ref aChecksumLine);
			aComparisonLine = aChecksumLine.ToString();
			theChecksum = 0;
			aSuccess = false;

			try
			{
				IFormatProvider provider = new NumberFormatInfo();
				aSuccess = UInt64.TryParse(aComparisonLine, NumberStyles.HexNumber, provider, out theChecksum);
			}
			catch
			{
				aSuccess = false;
			}

			aCalibrationFile = m_Pritalio.PritalioSettings.Calibration.CalibrationFile;
			m_Pritalio.AddPathInformation(ref aCalibrationFile);

			// Each of the following checks forces a re-read whenever a local file or section is
			// missing, before the checksum is even compared.
			if (((String.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.CalibrationFile)) || (File.Exists(aCalibrationFile) == false)) &&
				(m_Pritalio.PritalioSettings.Calibration.CalibrationRead != CalibrationReadState.bNever))
			{
				return true;
			}

			if ((m_Pritalio != null) && (m_Pritalio.HasAutoToolExchange) &&
				(m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig == null) &&
				(m_Pritalio.PritalioSettings.ToolDepthSensor == null))
			{
				return true;
			}

			if (m_Pritalio.SupportsWritingToMachineMemory)
			{
				if ((m_Pritalio.PritalioSettings.MachineSynchronization == null) ||
					(String.IsNullOrEmpty(m_Pritalio.PritalioSettings.MachineSynchronization.VersionRead)))
				{
					return true;
				}
			}

			if (m_Pritalio.HasAutoToolExchange)
			{
				aTLSFile = m_Pritalio.PritalioSettings.TLSFile;
				m_Pritalio.AddPathInformation(ref aTLSFile);
				if ((m_Pritalio.PritalioSettings.ToolHolderMagazine == null) && (File.Exists(aTLSFile) == false))
				{
					return true;
				}
			}

			// An unreadable checksum or a stored checksum of 0 always forces reading.
			if (!aSuccess)
			{
				return true;
			}
			if (m_Pritalio.PritalioSettings.MachineSynchronization.LastReadChecksum == 0)
			{
				return true;
			}
			if (theChecksum != m_Pritalio.PritalioSettings.MachineSynchronization.LastReadChecksum)
			{
				return true;
			}
			// With no serial number stored from the last read, a matching checksum is enough to
			// skip reading.
			if (String.IsNullOrEmpty(m_Pritalio.PritalioSettings.MachineSynchronization.SerialNumberLastRead))
			{
				return false;
			}

			aSerialNumber = String.Empty;
			aResult = m_Pritalio.DeviceInfo.GetMachineSerialNumber(ref aSerialNumber);
			// If the serial number cannot be read now, the stored settings are kept instead of
			// being read again.
			if (aResult != Result.qOK)
			{
				return false;
			}
			if (String.IsNullOrEmpty(aSerialNumber))
			{
				return false;
			}
			if (aSerialNumber != m_Pritalio.PritalioSettings.MachineSynchronization.SerialNumberLastRead)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Reads all bytes of the configuration from the machine.
		/// This method detects whether text tells that configuration is done within the machine,
		/// and if there is any actual configuration data within the machine
		/// and if config file is up-to-date.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result ReadSettingsFromMachineMemory()
		{
			bool success = false;
			Result aResult = Result.qrange;

			try
			{
				m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.MachineProcessStarted, TemporaryMessageEventArgs.Status.MachineProcessRunning);
				success = true;

				aResult = readSettingsIfNecessary();
			}
			finally
			{
				if (success)
				{
					if (aResult != Result.qOK)
					{
						m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.MachineProcessStarted, TemporaryMessageEventArgs.Status.MachineProcessFailed);
					}
					else
					{
						m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.MachineProcessStarted, TemporaryMessageEventArgs.Status.MachineProcessFinished);
					}
				}
			}
			return aResult;
		}
		/// <summary>
		/// Tells whether this machine has stored configuration available, and if so reads it.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Result readSettingsIfNecessary()
		{
			bool aHasDataBeenFound;
			Result aResult;
			ulong aChecksum;
			StringBuilder aContent;
			bool isMemEmpty;
			bool isReadSettingsSuccessful;
			string aContentString;
			string anEndTag;
			StringReader aTextReader = null;

			if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.SetUpWizard))
			{
				if (UIHelper.ShowServiceMessageBox(m_Pritalio.MainApplicationForm, m_Pritalio.MainApplicationForm,
					"Read settings",
					"An operation is active. Skip reading the settings from the machine?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					return Result.qOK;
				}
			}

			aResult = isConfigurationDataInMachine(out aHasDataBeenFound);
			if ((!aHasDataBeenFound) && (aResult == Result.qOK))
			{
				return dealWithNoSettingsInMachine();
			}
			if (aResult != Result.qOK)
			{
				return aResult;
			}

			// switch to true only if settings has been re-read
			myChecksumDiffers = false;

			if (isReadingNecessary(out aChecksum) == false)
			{
				return Result.qOK;
			}
			myChecksumDiffers = true;

			m_LastRawTextFromMachine = new StringBuilder();
			aContent = new StringBuilder();

			isReadSettingsSuccessful = readMemoryContent(ref aContent, 0, out isMemEmpty);

			if ((m_LastRawTextFromMachine != null) &&
				(m_LastRawTextFromMachine.Length > 0) &&
				(m_Pritalio.PritalioSettings.MachineSynchronization != null) &&
				(m_Pritalio.PritalioSettings.MachineSynchronization.DebugReadingFromMachine))
			{
				executeWriteToTempFile(m_LastRawTextFromMachine.ToString(), String.Format("{0}.{1}", "2ReadSettings",
					Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime)));
			}

			if (!isReadSettingsSuccessful)
			{
				if (aContent.Length > 0)
				{
					executeWriteToTempFile(aContent.ToString(), String.Format("{0}.{1}", "21md5mac",
						Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime)));
				}
				return showErrorReadingSettings();
			}

			if ((isMemEmpty == true) || (aContent.Length == 0))
			{
				return dealWithNoSettingsInMachine();
			}

			aContentString = aContent.ToString();

			// remove trailing characters behind the closing tag
			anEndTag = "</SettingsToWriteToMachine>";
			// Cuts anything after the last closing tag before deserialization. Example:
			// "...</SettingsToWriteToMachine>___" becomes "...</SettingsToWriteToMachine>".
			if ((aContentString.Contains(anEndTag)) && (!aContentString.EndsWith(anEndTag)))
			{
				executeWriteToTempFile(aContentString, "12TrailingCharacters");
				aContentString = aContentString.Remove(aContentString.LastIndexOf(anEndTag));
				aContentString = aContentString + anEndTag;
			}

			if (m_Pritalio.Host == HostApplication.SettingsCreator)
			{
				executeWriteToTempFile(aContentString, String.Format("{0}{1}", "1NoReadBecause", m_Pritalio.ShortMachineName));
			}
			else
			{
				executeWriteToTempFile(aContentString, String.Format("{0}{1}", "1Start", m_Pritalio.ShortMachineName));
			}

			try
			{
				// Each "<BallMill>" opening tag is given zero offsets and unit scale before
				// deserialization.
				aContentString = Regex.Replace(aContentString, "<BallMill>", "<BallMill " +
					"XPosOffset_mm=\"0\"\r\n   YPosOffset_mm=\"0\"\r\n   XNegOffset_mm=\"0\"\r\n   YNegOffset_mm=\"0\"" +
					"\r\n   XScale=\"1.0\"\r\n   YScale=\"1.0\">");

				aTextReader = new StringReader(aContentString);

				Result aRes = ReadSettingsFromStream(aTextReader, aChecksum);
				// qrange comes back when deserialization threw. The text is then saved under
				// Corrupted for service.
				if (aRes == Result.qrange)
				{ // only if settings container succeeded, but can't deserialize
					writeMachineSettingsToFile(aContentString, true);
					if (((m_LastRawTextFromMachine != null)) &&
						(m_LastRawTextFromMachine.Length > 0) &&
						(m_Pritalio.PritalioSettings.MachineSynchronization.DebugReadingFromMachine == false))
					{
						executeWriteToTempFile(m_LastRawTextFromMachine.ToString(), String.Format("{0}.{1}", "3StandardCode",
							Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime)));
					}
				}

				return aRes;
			}
			catch (Exception theException)
			{
				m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, theException, 
					"FlashMemorySMCU3.ReadSettingsIfNecessary.");
				writeMachineSettingsToFile(aContentString, true);
				return Result.qrange;
			}
			finally
			{
				if (aTextReader != null)
				{
					aTextReader.Close();
				}
			}
		}
		/// <summary>
		/// Reads the user settings from a ReadStream, using the machine xml serializer.
		/// </summary>
		/// <param name="theStream">The text stream, from which the settings shall be unpacked.</param>
		/// <param name="theChecksum">The checksum, mainly used for detecting if content is actually settings.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result ReadSettingsFromStream(TextReader theStream, ulong theChecksum)
		{
			try
			{
			    // by using the xml serializer:
			    XmlSerializer aSerializer = new XmlSerializer(typeof(SettingsToWriteToMachine));
				SettingsToWriteToMachine aSettingsBundle = (SettingsToWriteToMachine)aSerializer.Deserialize(theStream);

				aSettingsBundle.Pritalio = m_Pritalio;
				// A checksum of 0 means the text did not come from a checked machine read. Then no
				// synchronization data is recorded.
				if (theChecksum > 0)
				{
					aSettingsBundle.HasSuccesfullyReadFromMachine = true;
				}

				// clear the executed steps because they will be read
                m_Pritalio.PritalioSettings.ExecutedSetUpSteps = new List<SetUpStepController.StepValuePair>();

                // now really unpack the settings from the bundle.
				Result aResult = aSettingsBundle.SynchronizeValuesToMachine();

				if (theChecksum > 0)
				{
					// write synchronization information to pritalio settings
					if (aResult == Result.qOK)
					{
						String aSerialNumber = String.Empty;

						Result aSerialNumberResult = m_Pritalio.DeviceInfo.GetMachineSerialNumber(ref aSerialNumber);
						if (aSerialNumberResult != Result.qOK)
						{
							aSerialNumber = String.Empty;
						}

						m_Pritalio.PritalioSettings.MachineSynchronization.SetData(theChecksum, aSettingsBundle.SoftwareVersion, aSerialNumber);
					}
					else
					{
						m_Pritalio.PritalioSettings.MachineSynchronization.SetData(theChecksum, String.Empty, String.Empty);
					}
				}

				// save all settings to preset file
				Result aSettingsSaveResult = m_Pritalio.PritalioSettings.SaveSettings();
				if (aSettingsSaveResult != Result.qOK)
				{
					m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, 
						MessageEventType.CouldNotWriteFile,
						InfoType.UnsuccessfulOperation);
				}

				// A failed settings save only raises a message. The read still counts as
				// successful.
				return Result.qOK;
			}
			catch (Exception aException)
			{
				m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, aException, 
					"FlashMemorySMCU3.ReadSettingsFromStream.");
				return Result.qrange;
			}
			finally
			{
				// Runs even after a failure: a missing pause position, or one with Y below 5, is
				// moved to the soft frame's XMax/YMax corner.
				if (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm != null)
				{
					if ((m_Pritalio.PritalioSettings.Dimensions.PausePosition_mm == null) || (m_Pritalio.PritalioSettings.Dimensions.PausePosition_mm.Y < 5))
					{
						m_Pritalio.PritalioSettings.Dimensions.PausePosition_mm = new Point3D(m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax, m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMax, 0);
					}
				}
			}
		}

		/// <summary>
		/// Writes the restore information to the machine flash.
		/// </summary>
		/// <param name="theRestoreInformation">The restore information to write.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result WriteRestoreInformationToMachineMemory(string theRestoreInformation)
		{
			Int32 aWriteIndex;
			Int32 aCurrentWriteAddress;

			if (!m_Pritalio.IsConnected)
			{
				return Result.qnotconnected;
			}

			aWriteIndex = 0;
			aCurrentWriteAddress = StartAddressForRestoreFile;

			if (m_Pritalio.PritalioSettings.ShouldSerializeMemoryAddressForToolState())
			{
				// -2 marks a machine without tool-state storage, and nothing is written. Any other
				// set address replaces the default 40960.
				if (m_Pritalio.PritalioSettings.MemoryAddressForToolState == -2)
				{
					return Result.qOK;
				}
				aCurrentWriteAddress = m_Pritalio.PritalioSettings.MemoryAddressForToolState;
			}

			if (!writeToMachine(theRestoreInformation, ref aWriteIndex, ref aCurrentWriteAddress))
			{
				return Result.qwriteerror;
			}

			if (flushMachineMemory())
			{
				return Result.qOK;
			}
			return Result.qcommunication;
		}
		/// <summary>
		/// Writes the settings text to a file, for backup and service purposes.
		/// </summary>
		/// <param name="aContentString">The settings text.</param>
		/// <param name="isDataFromReadError">true if the text could not be deserialized after reading.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void writeMachineSettingsToFile(string aContentString, bool isDataFromReadError)
		{
			StreamWriter aSW = null;
            String aFileName = String.Empty;

			try
			{
				try
				{
					String aMachineNameString;
					// Without a serial number, the folder name is built from "Unknown_" and the
					// current time, so each such save gets a new folder.
					if ((m_Pritalio == null) || (m_Pritalio.PritalioSettings == null) || (String.IsNullOrEmpty(m_Pritalio.PritalioSettings.SerialNumber)))
					{
						aMachineNameString = String.Format("Unknown_{0}", Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime));
					}
					else
					{
						aMachineNameString = m_Pritalio.PritalioSettings.SerialNumber;
					}

					String aDirectory = String.Empty;
					m_Pritalio.AddPathInformation(ref aDirectory);

					String aSubFolder;
					String aFileNameCore;
					if (isDataFromReadError)
					{
						aSubFolder = "Corrupted";
						aFileNameCore = "MachineSettings_Corrupted";
					}
					else
					{
						aSubFolder = "Settings";
						aFileNameCore = "MachineSettings";
						m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Error,
							PritalioInfoCodes.AdditionalSettingsDirRequested, "FlashMemoryMV3: Aborting serialization, additional settings directory not available.");
					}

					// The backup path is base\Subfolder\MachineName\Core.MachineName.time.xml.
					if (!aDirectory.EndsWith("\\"))
					{
						aDirectory = aDirectory + "\\";
					}
					aDirectory = aDirectory + String.Format("{0}\\{1}", aSubFolder, aMachineNameString);

					if (!Directory.Exists(aDirectory))
					{
						Directory.CreateDirectory(aDirectory);
					}

					aFileName = String.Format("{0}\\{1}.{2}.{3}.xml", new object[] { aDirectory, aFileNameCore, aMachineNameString,
						Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime) });

					aSW = new StreamWriter(aFileName);
					aSW.Write(aContentString);
					aSW.Flush();
					aSW.Close();

					writeAdditionalFile(aContentString, isDataFromReadError, aMachineNameString, aFileNameCore);
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				if (aSW != null)
				{
					aSW.Close();
				}
			}
		}
        /// <summary>
        /// Writes all settings additionally to an other file (to be send additionally to service)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeAdditionalFile(String theContentString, Boolean isDataFromReadError, String theSerialNumber, String theFileNameCore)
        {
            StreamWriter aSW = null;
            String aAdditionalDirectory = String.Empty;
            try
            {
                try
                {
                    // Only regular saves are copied to the extra folder. Corrupted reads are not.
                    if (!isDataFromReadError)
                    {
                        aAdditionalDirectory = m_Pritalio.PritalioSettings.MachineSynchronization.AdditionalMachineSettingsStorageFolder;
                    }
                    String aAdditionalDirectoryMachineFiles = String.Empty;
                    if (!String.IsNullOrEmpty(aAdditionalDirectory))
                    {
                        // A missing extra folder is reported and no copy is made. It is never
                        // created.
                        if (!Directory.Exists(aAdditionalDirectory))
                        {
                            String aMessage = String.Format("AdditionalReadSecondaryDirectory (Defined in GALDELIOMachineSettings.xml) \"{0}\" was not found.", aAdditionalDirectory);
                            UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, aMessage);
                            return;
                        }
                        aAdditionalDirectoryMachineFiles = String.Format("{0}\\{1}", aAdditionalDirectory, theSerialNumber);
                        if (!Directory.Exists(aAdditionalDirectoryMachineFiles))
                        {
                            Directory.CreateDirectory(aAdditionalDirectoryMachineFiles);
                        }
                    }
                    if (!String.IsNullOrEmpty(aAdditionalDirectory))
                    {
                        if (!Directory.Exists(aAdditionalDirectoryMachineFiles))
                        {
                            String aMessage = String.Format("Directory \"{0}\" could not be created.", aAdditionalDirectoryMachineFiles);
                            UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, aMessage);
                        }
                        else
                        {
                            String aFinalFileName = String.Format("{0}\\{1}.{2}.{3}.xml", new object[] { aAdditionalDirectoryMachineFiles, theFileNameCore, theSerialNumber,
                                Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime) });

                            aSW = new StreamWriter(aFinalFileName);
                            aSW.Write(theContentString);
                            aSW.Flush();
                            aSW.Close();
                        }
                    }
                }
                catch (Exception)
                {
                    if (!String.IsNullOrEmpty(aAdditionalDirectory))
                    {
                        String aMessage = String.Format("Writing secondary read file \"{0}\" caused an exception.", aAdditionalDirectory);
                        UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, aMessage);
                    }
                }
            }
            finally
            {
                if (aSW != null)
                {
                    aSW.Close();
                }
            }
        }

		/// <summary>
		/// Writes a string to a temp file, for debugging purposes.
		/// </summary>
		/// <param name="aContentString">The text to write.</param>
		/// <param name="theFilename">The core of the file name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Diagnostics.Conditional("DEBUG")]
		private void writeToTempFile(string aContentString, string theFilename)
		{
            executeWriteToTempFile(aContentString, theFilename);
		}

		/// <summary>
		/// Writes a string to a temp file.
		/// </summary>
		/// <param name="aContentString">The text to write.</param>
		/// <param name="theFilename">The core of the file name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void executeWriteToTempFile(string aContentString, string theFilename)
        {
            StreamWriter aSW = null;
            try
            {
                try
                {
                    String aFileName = string.Empty;
                    m_Pritalio.AddPathInformation(ref aFileName);
                    // The timestamp has seconds resolution, so two writes with the same name in
                    // one second overwrite each other.
                    aFileName += String.Format(@"Received_Config\Tempfile.{0}.{1}.txt", theFilename, DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
                    Machines2DUtility.CreateDirectoryForFile(aFileName);
                    aSW = new StreamWriter(aFileName);
                    aSW.Write(aContentString);
                    aSW.Flush();
                }
                catch
                {
                }
            }
            finally
            {
                if (aSW != null)
                {
                    aSW.Close();
                }
            }
        }

		#region DeleteSettingsInMachineMemory
		/// <summary>
		/// Overwrites the settings already saved in the machine with an invalid content.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Result DeleteSettingsInMachineMemory()
		{
			// 75 spaces plus a marker, with checksum 0, so a random checksum is written and the
			// stored text never deserializes as settings.
			String aContentString = new String(' ', 75);
			aContentString += "--invalid--";

			UInt64 aChecksum = 0;
			writeMachineSettingsToFile(aContentString, false);

			return writeSettingsStringToMachineMemory(aContentString, ref aChecksum, null);
		}
		#endregion DeleteSettingsInMachineMemory

		#region WriteSettingsToMachineMemory

		/// <summary>
		/// Writes a complete settings file.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result WriteSettingsToMachineMemory()
		{
			SettingsToWriteToMachine aSettingsBundle = new SettingsToWriteToMachine(m_Pritalio);
			StringWriter theStringWriter = new StringWriter();

			XmlSerializer aSerializer = new XmlSerializer(typeof(SettingsToWriteToMachine));
			aSerializer.Serialize(theStringWriter, aSettingsBundle);

			theStringWriter.Flush();
			String aContentString = theStringWriter.ToString();

			// The bundle's checksum is passed by ref. If it is 0, writeChecksum creates one and it
			// is stored back into the bundle.
			UInt64 aChecksum = aSettingsBundle.Checksum;

			writeMachineSettingsToFile(aContentString, false);

			return writeSettingsStringToMachineMemory(aContentString, ref aChecksum, aSettingsBundle);
		}

		/// <summary>
		/// Writes the user settings to machine from a string, followed by the final line and the checksum.
		/// </summary>
		/// <param name="theContentString">The string holding the machine config.</param>
		/// <param name="theChecksum">The checksum. If 0, a new one is created.</param>
		/// <param name="theSettingsObject">The settings object to store the checksum in. If unavailable, set this to null.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Result writeSettingsStringToMachineMemory(string theContentString, ref UInt64 theChecksum, SettingsToWriteToMachine theSettingsObject)
		{
			Result aResult = Result.qrange;
			String aSoftwareVersion;
			String aSerialNumber;

			m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WriteSettingsToMachine, TemporaryMessageEventArgs.Status.MachineProcessRunning);
			try
			{
				Int32 aWriteIndex = 0;
				Int32 aCurrentWriteAddress = 0;

				// Order matters: content, then the EECF final line, then the checksum.
				// Synchronization data is only updated after all three succeed.
				if (!writeToMachine(theContentString, ref aWriteIndex, ref aCurrentWriteAddress))
				{
					aResult = Result.qwriteerror;
					return aResult;
				}

				if (!writeFinalLine(ref aWriteIndex, ref aCurrentWriteAddress))
				{
					aResult = Result.qwriteerror;
					return aResult;
				}

				if (!writeChecksum(ref theChecksum))
				{
					aResult = Result.qwriteerror;
					return aResult;
				}

				aSoftwareVersion = "unknown";
				if (theSettingsObject != null)
				{
					theSettingsObject.Checksum = theChecksum;
					aSoftwareVersion = theSettingsObject.SoftwareVersion;
				}

				aSerialNumber = String.Empty;
				Result aResultSerialNo = m_Pritalio.DeviceInfo.GetMachineSerialNumber(ref aSerialNumber);
				if (aResultSerialNo != Result.qOK)
				{
					aSerialNumber = String.Empty;
				}

				m_Pritalio.PritalioSettings.MachineSynchronization.SetData(theChecksum, aSoftwareVersion, aSerialNumber);

				aResult = Result.qOK;
				return aResult;
			}
			finally
			{
				if (aResult != Result.qOK)
				{
					m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WriteSettingsToMachine, TemporaryMessageEventArgs.Status.MachineProcessFailed);
				}
				else
				{
					m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.WriteSettingsToMachine, TemporaryMessageEventArgs.Status.MachineProcessFinished);
				}
			}
		}
		#endregion WriteSettingsToMachineMemory

		/// <summary>
		/// Reads the restore information from the machine.
		/// </summary>
		/// <param name="theConfiguration">The restore configuration read.</param>
		/// <param name="isDataFound">Tells whether data was found.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Result ReadRestoreInformationFromMachine(out RestoreConfiguration theConfiguration, out Boolean isDataFound)
		{
			return readRestoreConfigurationFromOpenFlashSpace(out theConfiguration, out isDataFound);
		}

		/// <summary>
		/// Reading restore information from the open flash space is not supported by this implementation.
		/// </summary>
		/// <param name="theConfiguration">An empty restore configuration.</param>
		/// <param name="isDataFound">Always false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result readRestoreConfigurationFromOpenFlashSpace(out RestoreConfiguration theConfiguration, out Boolean isDataFound)
		{
			theConfiguration = new RestoreConfiguration();
			isDataFound = false;
			return Result.qnotimplemented;
		}

		/// <summary>
		/// Reads the contents of the machine flash memory starting at a specified address, until the end marker has been read.
		/// </summary>
		/// <param name="theOutput">The content read is appended to this builder.</param>
		/// <param name="theStartReadAdress">The address from which the machine shall start reading the data.</param>
		/// <param name="isNothingFound">Tells whether no configuration was found.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Boolean readMemoryContent(ref StringBuilder theOutput, Int32 theStartReadAdress, out Boolean isNothingFound)
		{
			String aLineFromMachine = string.Empty;
			Boolean isConfigurationBeginFound = false;
			isNothingFound = false;
			isZipBlockFound = false;
			Boolean wasSuccess = false;

			try
			{
				// limit zum Abbruch, falls Maschine Unsinn anliefert
				Int32 anEndlessLoopLimit = 200;
				Int32 aStepCounter;
				// Reads one 50-char line per step until a line contains EECF. The start limit of
				// 200 bounds the loop if the machine never sends the marker.
				for (aStepCounter = 1; (!aLineFromMachine.Contains("EECF")) && (aStepCounter < anEndlessLoopLimit); aStepCounter++)
				{
					Result aResult = ReadLineFromMachine(theStartReadAdress, 1, out aLineFromMachine);

					if (aResult != Result.qOK)
					{
						return wasSuccess;
					}

					if (String.IsNullOrEmpty(aLineFromMachine))
					{
						String aMessage = String.Format("ReadMemoryContent using command 1 failed at address = {0}", theStartReadAdress);
						if ((m_Pritalio.Host == HostApplication.SettingsCreator) || (m_Pritalio.Host == HostApplication.Diagnostics))
						{
							UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, aMessage);
						}
						return wasSuccess;
					}

					// A header line marks the start of the configuration. Its numeric part, when
					// positive, replaces the loop limit.
					if (aLineFromMachine.Contains("EEER;"))
					{
						isConfigurationBeginFound = true;
						Match theMatch = Regex.Match(aLineFromMachine, @"EEER;([0-9]+);", RegexOptions.IgnoreCase);
						if (theMatch.Success)
						{
							string aMatchedString = theMatch.Groups[1].Value;
							try
							{
								Int32 aMatchedInt;
								Int32.TryParse(aMatchedString, out aMatchedInt);
								if (aMatchedInt > 0)
								{
									anEndlessLoopLimit = aMatchedInt;
								}
							}
							catch
							{
							}
						}
					}
					else if (aLineFromMachine.Contains("EEZC;"))
                    { // compressed machine config
						isZipBlockFound = true;
						isConfigurationBeginFound = true;

						Match theMatch = Regex.Match(aLineFromMachine, @"EEZC;([0-9]+);", RegexOptions.IgnoreCase);
						if (theMatch.Success)
						{
							string aMatchedString = theMatch.Groups[1].Value;
							try
							{
								Int32 aMatchedInt;
								Int32.TryParse(aMatchedString, out aMatchedInt);
								if (aMatchedInt > 0)
								{
									anEndlessLoopLimit = aMatchedInt;
								}
							}
							catch
							{
							}
						}
					}
					else if (!aLineFromMachine.Contains("EEER-7"))
					{
						theOutput.Append(aLineFromMachine);
					}

					theStartReadAdress += AdressStep;
					// If the first line is no header, the memory counts as empty and reading stops
					// at once.
					if (!isConfigurationBeginFound)
					{
						isNothingFound = true;
						return wasSuccess;
					}
				}

				wasSuccess = true;
			}
			finally
			{
				// Decoding runs in finally, so even a partial or failed read hands converted text
				// back to the caller.
				if (theOutput != null)
				{
					if (isZipBlockFound)
					{
						// isZipBlockFound is reset at the start of each read, so only a
						// compressed read is decompressed.
						theOutput = new StringBuilder(PritalioUtility.ConvertMachineConfigToText(theOutput.ToString()));
						try
						{
							byte[] aData = Convert.FromBase64String(theOutput.ToString());
							using (MemoryStream anInputStream = new MemoryStream(aData))
							using (DeflateStream aDeflateStream = new DeflateStream(anInputStream, CompressionMode.Decompress))
							using (StreamReader aSR = new StreamReader(aDeflateStream))
							{
								theOutput.Length = 0;
								theOutput.Capacity = 0;
								theOutput.Append(aSR.ReadToEnd());
							}
						}
						catch
						{
							theOutput = new StringBuilder();
							isNothingFound = true;
						}
					}
					else
					{
						theOutput = new StringBuilder(PritalioUtility.ConvertMachineConfigToText(theOutput.ToString()));
					}
				}
			}

			return wasSuccess;
		}

		/// <summary>
		/// Requests the machine to send a string defined by its register and index.
		/// </summary>
		/// <param name="theStartReadAdress">The address to read from.</param>
		/// <param name="theReadCommand">The read command.</param>
		/// <param name="theLine">The line read.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal Result ReadLineFromMachine(Int32 theStartReadAdress, Int32 theReadCommand, out string theLine)
		{
			string aCommand;
			string aMessage;
			Result aSeekResult, aContinueResult, aReadResult, aRetryResult;

			theLine = String.Empty;

			// Builds the read command from the two-digit command number and the four-digit
			// address. Example: command 1 at address 50 gives "?EE01#0050".
			aCommand = String.Format("?EE{1:D2}#{0:D4}", theStartReadAdress, theReadCommand);
			aSeekResult = m_Pritalio.MotionIO.PutScriptCommand(aCommand);

			if (aSeekResult != Result.qOK)
			{
				aMessage = String.Format("ReadLineFromMachine failed with result {0} (seek command) at address = {1}", aSeekResult, theStartReadAdress);
				aMessage += Environment.NewLine;
				aMessage += String.Format("Command: {0}", aCommand);
				if (((m_Pritalio.Host == HostApplication.SettingsCreator) || (m_Pritalio.Host == HostApplication.Diagnostics)) && (aSeekResult != Result.qtimeout))
				{
					UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, aMessage);
				}
				return aSeekResult;
			}

			aContinueResult = m_Pritalio.SynchronizeMachine();
			if (aContinueResult != Result.qOK)
			{
				aMessage = String.Format("ReadLineFromMachine failed with result {0} (synchronization) at address = {1}", aContinueResult, theStartReadAdress);
				aMessage += Environment.NewLine;
				aMessage += String.Format("Command: {0}", aCommand);
				if (((m_Pritalio.Host == HostApplication.SettingsCreator) || (m_Pritalio.Host == HostApplication.Diagnostics)) && (aContinueResult != Result.qtimeout))
				{
					UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, aMessage);
				}
				return aContinueResult;
			}

			aReadResult = m_Pritalio.MotionIO.GetScriptResponse(ref theLine);
			if (aReadResult != Result.qOK)
			{
				aMessage = String.Format("ReadLineFromMachine failed with result {0} (read command) at address = {1}", aReadResult, theStartReadAdress);
				if ((m_Pritalio.Host == HostApplication.SettingsCreator) || (m_Pritalio.Host == HostApplication.Diagnostics))
				{
					UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, aMessage);
				}
				return aReadResult;
			}

			// A busy reply is retried exactly once. A second busy reply is returned as the line.
			if (theLine == "EEBUSY")
			{ // second attempt
				aRetryResult = m_Pritalio.MotionIO.PutScriptCommand(aCommand);
				if (aRetryResult != Result.qOK)
				{
					return aRetryResult;
				}
				aRetryResult = m_Pritalio.SynchronizeMachine();
				if (aRetryResult != Result.qOK)
				{
					return aRetryResult;
				}
				aRetryResult = m_Pritalio.MotionIO.GetScriptResponse(ref theLine);
				if (aRetryResult != Result.qOK)
				{
					return aRetryResult;
				}
			}

			if (!String.IsNullOrEmpty(theLine))
			{
				// Every raw reply is logged unstripped, one per line, for the debug temp files.
				// m_LastRawTextFromMachine must not be null before this call.
				if (m_LastRawTextFromMachine.Length > 0)
				{
					m_LastRawTextFromMachine.Append(Environment.NewLine);
				}
				m_LastRawTextFromMachine.Append(theLine);
			}

			// The first character of each reply is a prefix and is removed.
			if (!String.IsNullOrEmpty(theLine))
			{
				theLine = theLine.Remove(0, 1);
			}

			// A trailing "EEZ" loses its last character, leaving "EE".
			if (theLine.EndsWith("EEZ"))
			{
				theLine = theLine.Remove(theLine.Length - 1, 1);
			}

			return Result.qOK;
		}

		/// <summary>
		/// Writes a file chosen by the user to the machine, reads it back and saves the read content beside the file.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void TestFileWrite()
		{
			OpenFileDialog aOFD = new OpenFileDialog();

			if (aOFD.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (String.IsNullOrEmpty(aOFD.FileName))
			{
				return;
			}

			StreamWriter aSW = null;
			StreamReader aSR = null;
			try
			{
				try
				{
					aSR = new StreamReader(aOFD.FileName);

					String aContentString = aSR.ReadToEnd();
					Int32 aIndex = 0, aAdress = 0;

					bool aSuccess = writeToMachine(aContentString, ref aIndex, ref aAdress);
					if (!aSuccess)
					{
						return;
					}

					aSuccess = writeFinalLine(ref aIndex, ref aAdress);
					if (!aSuccess)
					{
						return;
					}

					UInt64 aCheckSum = 0;
					aSuccess = writeChecksum(ref aCheckSum);
					if (!aSuccess)
					{
						return;
					}

					StringBuilder aOutput = new StringBuilder();
					aSuccess = readChecksum(ref aOutput);
					if (!aSuccess)
					{
						return;
					}
					// The checksum text is read into aOutput first, so the saved file starts with
					// the checksum followed by the content.
					Boolean aWasEmpty;
					aSuccess = readMemoryContent(ref aOutput, 0, out aWasEmpty);
					if (aWasEmpty)
					{
						UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, "No memon content found.");
					}
					UIHelper.ShowServiceInfo(m_Pritalio.ApplicationMainForm, aOutput.ToString());
					aSW = new StreamWriter(String.Format("{0}.mod{1}", Path.GetFileNameWithoutExtension(aOFD.FileName), Path.GetExtension(aOFD.FileName)));
					aSW.WriteLine(aOutput.ToString());
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				if (aSR != null)
				{
					aSR.Close();
				}
				if (aSW != null)
				{
					aSW.Close();
				}
			}
		}

		/// <summary>
		/// Converts text into a code string and writes it to machine, preceded by a header line.
		/// </summary>
		/// <param name="aFullFileText">The text to write.</param>
		/// <param name="aWriteIndex">The index within the text from which to write.</param>
		/// <param name="aCurrentWriteAddress">The flash address to write to.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Boolean writeToMachine(string aFullFileText, ref Int32 aWriteIndex, ref Int32 aCurrentWriteAddress)
		{
			String aConvertedText = PritalioUtility.ConvertStringToMachineConfig(aFullFileText);
			Int32 aAdditionalLines = 3;
			// Number of flash lines written: one header line, the content lines, plus one partial
			// content line, the EECF final line or both. Example: 120 converted chars give 120/50
			// + 3 = 5 lines (header, 3 content lines, final). 100 chars give 2 + 2 = 4 lines.
			if ((aConvertedText.Length % AdressStep) == 0)
			{
				aAdditionalLines = 2;
			}

            try
			{ // header line
                String aHeader = String.Format(@"<FILETYPE Name=""GALDELIO_MachineConfig""><FORMAT>ASCIIEX</FORMAT><CONTENT><MachineConfig>{0}{1}{2}</MachineConfig></CONTENT></FILETYPE>",
                    "SMCU4", (aConvertedText.Length / AdressStep) + aAdditionalLines, SettingsToWriteToMachine.Version);
                String aConvertedHeader = PritalioUtility.ConvertStringToMachineConfig(aHeader);

                char[] aHeaderLine = new char[AdressStep];
                for (Int32 a = 0; a < AdressStep; a++)
                {
                    // The header is padded with '_' to exactly one 50-char flash line. Any header
                    // text past 50 chars is dropped.
                    if (a >= aConvertedHeader.Length)
                    {
                        aHeaderLine[a] = '_';
                    }
                    else
                    {
                        aHeaderLine[a] = aConvertedHeader[a];
                    }
                }

                String aCommand = String.Format(@"$$EE{1:D2}#{0:D4}¡{2}", aCurrentWriteAddress, 2, new String(aHeaderLine));
                Result aWriteResult = m_Pritalio.MotionIO.PutScriptCommand(aCommand);

                // The synchronization result is checked before the write result, so a sync failure
                // shows an error to the user even when the command itself was accepted.
                Result aContinueResult = m_Pritalio.SynchronizeMachine();
                if (aContinueResult != Result.qOK)
                {
                    m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm,
                        TranslationWrapper.format("Synchronizing the machine failed: {0}", this, new object[] { aContinueResult }));
                    return false;
                }
                if (aWriteResult != Result.qOK)
                {
                    return false;
                }
                // The address only advances after a successful header write. Content therefore
                // starts one line after the header.
                aCurrentWriteAddress += AdressStep;
			}
			catch
			{
				return false;
			}

			byte[] aData = Encoding.ASCII.GetBytes(aConvertedText);
			char[] aCseqio = Encoding.ASCII.GetChars(aData);

			while (aWriteIndex < aCseqio.Length)
			{
				char[] aCCurrentLine = new char[AdressStep];
				for (Int32 a = 0; a < AdressStep; a++)
				{
					// The last content line is padded with '_' to the full line length, so every
					// write covers exactly AdressStep characters.
					if (aWriteIndex + a >= aCseqio.Length)
					{
						aCCurrentLine[a] = '_';
					}
					else
					{
						aCCurrentLine[a] = aCseqio[aWriteIndex + a];
					}
				}

				Result aResult = WriteLineToMachine(aCurrentWriteAddress, 2, new String(aCCurrentLine));
				if (aResult != Result.qOK)
				{
					return false;
				}
				aCurrentWriteAddress += AdressStep;
				// The index and the address advance together, so on return they point behind the
				// written data. writeFinalLine continues from there.
				aWriteIndex += AdressStep;
			}
			return true;
		}

		/// <summary>
		/// Writes a specific line to machine flash.
		/// </summary>
		/// <param name="theCurrentWriteAddress">The flash address to write to.</param>
		/// <param name="theWriteCommand">The write command.</param>
		/// <param name="theContent">The line to write.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result WriteLineToMachine(Int32 theCurrentWriteAddress, Int32 theWriteCommand, string theContent)
		{
			string aCommand;
			Result aWriteResult, aContinueResult;

			aCommand = String.Format(@"$$EE{1:D2}#{0:D4}¡{2}", theCurrentWriteAddress, theWriteCommand, theContent);

            aWriteResult = m_Pritalio.MotionIO.PutScriptCommand(aCommand);
            if (aWriteResult != Result.qOK)
            {
                return Result.qcommunication;
            }

            // Continue Reponse Code ist - 2 für erfolgreiches Schreiben.
            aContinueResult = m_Pritalio.SynchronizeMachine();
            if (aContinueResult != Result.qOK)
            {
                return aContinueResult;
            }

			return Result.qOK;
		}

		/// <summary>
		/// Writes the checksum line to the machine flash. If no checksum is given, a random one is created.
		/// </summary>
		/// <param name="theChecksum">The checksum to write; returns the checksum written.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool writeChecksum(ref UInt64 theChecksum)
		{
			Result	aWriteResult,
					aContinueResult;
			String aChecksumString;
			Random aRandom;

			// Zero means "no checksum". A random non-negative 31-bit value is used instead and
			// handed back through ref, so callers store the value actually written.
			if (theChecksum == 0)
			{
				aRandom = new Random();
				theChecksum = (UInt32) (aRandom.Next());
			}

			aChecksumString = String.Format("{0:X}", theChecksum);

			// The checksum is written as exactly 8 hex digits. Longer values keep only their low 8
			// digits, shorter ones are zero-padded. Example: 0x1A3 becomes "000001A3".
			if (aChecksumString.Length > 8)
			{
				aChecksumString = aChecksumString.Substring(aChecksumString.Length - 8, 8);
			}

			while (aChecksumString.Length < 8)
			{
				aChecksumString = "0" + aChecksumString;
			}
			aChecksumString = String.Format("$$EF124●{0}EEOK;END!L", aChecksumString);

			aWriteResult = m_Pritalio.MotionIO.PutScriptCommand(aChecksumString);
			if (aWriteResult != Result.qOK)
			{
				return false;
			}

			// Continue Reponse Code ist - 2 für erfolgreiches Schreiben.
			aContinueResult = m_Pritalio.SynchronizeMachine();
			if (aContinueResult != Result.qOK)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the last line, if anything has been written before.
		/// </summary>
		/// <param name="aWriteIndex">The current write index.</param>
		/// <param name="aCurrentWriteAddress">The current flash address.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool writeFinalLine(ref Int32 aWriteIndex, ref Int32 aCurrentWriteAddress)
		{
			Result aContinueResult;
			Result aJ;
			char[] aCCurrentLine;
			Char FillString = '|';

			// Nothing is written when no content preceded it. Otherwise the EECF marker would land
			// at the start address.
			if (aWriteIndex <= 0)
			{
				return true;
			}

			aCCurrentLine = new char[AdressStep];
			// The final line is "EECF" followed by '|' fill up to 50 chars. readMemoryContent
			// stops reading when it sees EECF.
			for (Int32 i = 0; i < AdressStep; i++)
			{
				if (i >= "EECF".Length)
				{
					aCCurrentLine[i] = FillString;
				}
				else
				{
					aCCurrentLine[i] = "EECF"[i];
				}
			}

			String aCommandNew = String.Format(@"$$EE{1:D2}#{0:D4}¡{2}", aCurrentWriteAddress, 2, new string(aCCurrentLine));

			aJ = m_Pritalio.MotionIO.PutScriptCommand(aCommandNew);

			// Continue Response Code ist - 2 für erfolgreiches Schreiben.
			aContinueResult = m_Pritalio.SynchronizeMachine();
			if (aContinueResult != Result.qOK)
			{
				return false;
			}
			if (aJ != Result.qOK)
			{
				return false;
			}

			aCurrentWriteAddress += AdressStep;
			aWriteIndex += AdressStep;
			return true;
		}
		#region ExecutedSetUpSteps iteration for writing
		/// <summary>
		/// Writes the results of <paramref name="theExecutedTests"/>. 
		/// The steps of <paramref name="theExecutedTests"/> are <u>added</u> to the already existing steps in machine. 
		/// Old values are replaced by new ones, if the steps are already done in machine.
		/// </summary>
		/// <param name="theExecutedTests">The steps whose results shall be written.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override Result WriteExecutedSetUpSteps(Dictionary<SetUpSteps, Boolean> theExecutedTests)
		{
			Dictionary<SetUpSteps, Boolean> aValuesFromMachine;
			Result aResult = ReadExecutedSetUpSteps(out aValuesFromMachine);

			if (aResult != Result.qOK)
			{
				return aResult;
			}

			if (aValuesFromMachine == null)
			{
				aValuesFromMachine = new Dictionary<SetUpSteps, Boolean>();
			}

			// Merges the new results over the values read from the machine, so steps not named in
			// theExecutedTests keep their stored state.
			foreach (KeyValuePair<SetUpSteps, Boolean> aValue in theExecutedTests)
			{
				if (aValuesFromMachine.ContainsKey(aValue.Key))
				{
					aValuesFromMachine[aValue.Key] = aValue.Value;
				}
				else
				{
					aValuesFromMachine.Add(aValue.Key, aValue.Value);
				}
			}

			Dictionary<Int32, Boolean> aValues = new Dictionary<Int32, Boolean>();
			var aMaxArrayEntry = -1;
			foreach (SetUpSteps aKey in Enum.GetValues(typeof(SetUpSteps)))
			{
				// Negative step values are never stored in the counter. They count neither for
				// packing nor for unpacking.
				if ((Int32)aKey >= 0)
				{
					Boolean aStepSuccess = false;
					if ((aValuesFromMachine.ContainsKey(aKey)) && (aValuesFromMachine[aKey]))
					{
						aStepSuccess = true;
					}
					aValues.Add((Int32)aKey, aStepSuccess);
					aMaxArrayEntry = Math.Max(aMaxArrayEntry, (Int32)aKey);
				}
			}

			UInt32 aCompleteStepValue = 0;
			UInt32 aPowerOfStep = 1;

			// Packs the step flags into one number, bit i for step value i. Example: steps 0 and 2
			// done gives 1 + 4 = 5. A step value of 32 or more would overflow the UInt32 power and
			// wrap.
			for (int i = 0; i <= aMaxArrayEntry; i++)
			{
				if (aValues.ContainsKey(i) && aValues[i])
				{
					aCompleteStepValue += aPowerOfStep;
				}
				aPowerOfStep *= 2;
			}
			Result aResultSetCounter = SetCounter(Counters.SetUpSteps, aCompleteStepValue);
			if (aResultSetCounter != Result.qOK)
			{
				return aResultSetCounter;
			}
			Result aResultWriteCouners = m_Pritalio.FlashMemory.WriteCounters(false);
			// The counter has just changed, so the cached decode is dropped. The next read then
			// goes back to the machine.
			m_LastReadSetUpStepResult = null; // invalidate latest read number as it changed
			return aResultWriteCouners;

		}
		/// <summary>
		/// Writes <paramref name="theSucceeded"/> for <paramref name="theStep"/>. 
		/// The step is <u>added</u> to the already existing steps in machine. 
		/// The old value is replaced by the new one, if the step is already done in machine.
		/// </summary>
		/// <param name="theStep">The step whose result shall be written.</param>
		/// <param name="theSucceeded">The result of the step.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override Result WriteExecutedSetUpStep(SetUpSteps theStep, Boolean theSucceeded)
		{
			Dictionary<SetUpSteps, Boolean> aExecutedSteps = new Dictionary<SetUpSteps, bool>();

			aExecutedSteps.Add(theStep, theSucceeded);

			return WriteExecutedSetUpSteps(aExecutedSteps);
		}
		
        [MethodImpl(MethodImplOptions.NoInlining)]
		private UInt32 ExactPow(UInt32 theBase, UInt32 theUpperNumber)
		{
			if (theUpperNumber == 0)
			{
				return 1;
			}
			return ExactPow(theBase, theUpperNumber - 1) * theBase;
		}

		/// <summary>
		/// Reads the executed set up steps from the machine.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override Result ReadExecutedSetUpSteps(out Dictionary<SetUpSteps, bool> theExecutedTests)
		{
			// read the counter, which is number containing all steps
			return readExecutedSetUpSteps(out theExecutedTests, false);
		}
		/// <summary>
		/// Reads the executed set up steps from the machine, or takes them from the cache unless reading is forced.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		protected Result readExecutedSetUpSteps(out Dictionary<SetUpSteps, bool> theExecutedTests, Boolean theForceReading)
		{
			// Serves a copy of the cache, so callers cannot change the cached dictionary.
			if ((!theForceReading) && (m_LastReadSetUpStepResult != null))
			{
				theExecutedTests = new Dictionary<SetUpSteps, bool>();
				foreach (var aValue in m_LastReadSetUpStepResult)
				{
					theExecutedTests.Add(aValue.Key, aValue.Value);
				}
				return Result.qOK;
			}

			theExecutedTests = new Dictionary<SetUpSteps, bool>();

			UInt32 aValueByte;
			Result aResult = this.GetCounter(Counters.SetUpSteps, out aValueByte);
			if (aResult != Result.qOK)
			{
				return aResult;
			}

			foreach (SetUpSteps aEnumValue in Enum.GetValues(typeof(SetUpSteps)))
			{
				Int32 aArrayIndex = (Int32)aEnumValue;
				if (aArrayIndex >= 0)
				{
					UInt32 aRemainingValue = aValueByte;
					// Bit test by arithmetic: step value 2^index, subtract the remainder below it,
					// keep the remainder modulo 2^(index+1). Example: counter 13 (binary 1101),
					// index 2: 13 - 13 % 4 = 12, 12 % 8 = 4, which is greater than 0, so step 2 is
					// done.
					UInt32 aStepValue = ExactPow(2, (UInt32)aArrayIndex);
					// Index 0 needs no subtraction, because any value modulo 1 is 0.
					if (aArrayIndex > 0)
					{
						aRemainingValue -= aRemainingValue % aStepValue;
					}
					aStepValue *= 2;
					aRemainingValue %= aStepValue;

					if (aRemainingValue > 0)
					{
						theExecutedTests.Add(aEnumValue, true);
					}
					else
					{
						theExecutedTests.Add(aEnumValue, false);
					}
				}
			}

			// The cache is only filled when at least one non-negative step exists. Otherwise every
			// call reads the machine again.
			if (theExecutedTests.Count > 0)
			{
				m_LastReadSetUpStepResult = new Dictionary<SetUpSteps, bool>();
				foreach (var aValue in theExecutedTests)
				{
					m_LastReadSetUpStepResult.Add(aValue.Key, aValue.Value);
				}
			}
			return Result.qOK;
		}
		#endregion ExecutedSetUpSteps iteration for writing

		#region Connection Check
		/// <summary>
		/// Writes the connection checksums for going online and offline.
		/// </summary>
		/// <param name="theIsCheckValidity">true if the checksum is for formerly network-connected laser.</param>
		/// <param name="theValueToWrite">The long value to map to checksums.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal override Result WriteConnectionChecksum(bool theIsCheckValidity, ref ulong theValueToWrite)
		{
			// m_Counter must be set before any counter or connection call, or these calls throw.
			return this.m_Counter.WriteConnectionChecksum(theIsCheckValidity, ref theValueToWrite);
		}
		#endregion Connection Check

		#region Counter read and write
		/// <summary>
		/// Reads the current value of a counter.
		/// </summary>
		/// <param name="theCounter">Request the counter to be read.</param>
		/// <param name="theValue">The current value of the counter.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal override Result GetCounter(Counters theCounter, out UInt32 theValue)
		{
			return m_Counter.GetCounter(theCounter, out theValue);
		}
		/// <summary>
		/// Reads the current counter.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal override Result ReadCounters()
		{
			// Clears the raw-text log so the counter read does not add to an earlier read's lines.
			this.m_LastRawTextFromMachine = new StringBuilder();
			return m_Counter.ReadCounters();
		}
		/// <summary>
		/// Sets a counter in the machine to a desired value, but does not save it into the flash.
		/// </summary>
		/// <param name="theCounter">The counter to write.</param>
		/// <param name="theValue">The desired value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal override Result SetCounter(Counters theCounter, UInt32 theValue)
		{
			return this.m_Counter.SetCounter(theCounter, theValue);
		}
		/// <summary>
		/// Writes the values of the counters to the flash of the machine (usually done by laser exchange).
		/// </summary>
		/// <param name="isForceNewReadingAtNextOperation">true if the counters shall be read again at the next operation.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal override Result WriteCounters(Boolean isForceNewReadingAtNextOperation)
		{
			Result aResult = m_Counter.WriteCounters();

			// Marks the counters as unread, so the next operation reads them again.
			if (isForceNewReadingAtNextOperation)
			{
				m_Counter.HaveCountersBeenRead = false;
			}
			return aResult;
		}
		#endregion Counter read and write

		/// <summary>
		/// Restores the tool state from the machine, if the machine has an automatic tool exchange.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result RestoreState()
		{
			RestoreConfiguration aConfiguration;
			Result aResult;

			// Without automatic tool exchange there is no tool state to restore. The call reports
			// success.
			if (!m_Pritalio.HasAutoToolExchange)
			{
				return Result.qOK;
			}

			aConfiguration = null;
			aResult = executeRestoreState(ref aConfiguration);
			if (aResult != Result.qOK)
			{
				return aResult;
			}

			m_Pritalio.ToolController.restoreFromConfiguration(aConfiguration);
			return aResult;
		}

		/// <summary>
		/// Carries out the steps to restore data from machine flash.
		/// </summary>
		/// <param name="theConfiguration">The restore configuration read.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Result executeRestoreState(ref RestoreConfiguration theConfiguration)
		{
			ToolInfoIO_SMCU4 aReader = new ToolInfoIO_SMCU4(m_Pritalio);

			return aReader.GetToolInfo(ref theConfiguration);
		}
    }
}
