/*
 * Moves machine settings, restore information and set-up step flags between this program and the
 * machine's flash by sending MotionIO script commands, in fixed blocks of AdressStep characters.
 * writeToMachine sends a header block with StartBlock and a line count, then the text in padded
 * blocks. Callers then add a checksum, a final block or a flush. readMemoryContent reads one block
 * per address until FinalBlock appears or the line count runs out, and the collected text is
 * deserialized as XML. ReadSettingsFromMachineMemory first checks the configuration bits and
 * compares checksums to decide whether a full read is needed at all. Set-up steps are packed as
 * bits into a counter that Counter_SMCU4 handles, and the last decoded result is cached in
 * m_LastReadSetUpStepResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.UI;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage
{
	/// <summary>
	/// The class for controlling the SMCU4 Flashmemory virtual machine
	/// </summary>

	[ComVisible(false)]
	public class FlashMemory_SMCU4 : FlashMemory
	{
		/// <summary>
		/// Characters per flash block and the distance between two block addresses. Every read and
		/// write here moves the address by this step per block, and writeToMachine moves its text
		/// index by the same amount.
		/// </summary>
		protected const Int32 AdressStep = 50;
		/// <summary>
		/// Default start address for restore information when MemoryAddressForToolState is not
		/// serialized. Settings themselves are written and read from address 0.
		/// </summary>
		protected const Int32 StartAddressForRestoreFile = 40960;

		internal const Int32 FlashStringLengthText = 50;
		protected const Int32 FlashStringLengthNumbers = 8;
		protected const Int32 FlashCounterLength = FlashStringLengthNumbers;

		protected const Int32 CounterAddressForSetUpSteps = 0;
		/// <summary>
		/// Relative folder for dumps of settings read from the machine. writeMachineSettingsToFile
		/// also uses it as the file prefix for read-error logs.
		/// </summary>
		internal const String BaseFolderForSettingStorage = "SettingsFromMachine";

		/// <summary>
		/// Raw replies gathered by ReadLineFromMachine, joined with newlines, before the leading
		/// marker and trailing ';' are stripped. Readers replace it with a new builder before each
		/// read sequence, so a dump holds only that sequence. It must not be null, because
		/// ReadLineFromMachine appends to it without checking.
		/// </summary>
		protected StringBuilder m_LastRawTextFromMachine;

		/// <summary>
		/// Receives every counter call made by the counter region at the end of the class. It is
		/// built in the constructor around this instance.
		/// </summary>
		private Counter_SMCU4 m_Counter;

		/// <summary>
		/// Needed for controlling when to read
		/// </summary>
		protected Dictionary<SetUpSteps, Boolean> m_LastReadSetUpStepResult;

		internal Counter_SMCU4 Counter {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get {
				return m_Counter;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set {
				m_Counter = value;
			}
		}

		/// <summary>
		/// Leaves the set-up step cache null so the first read goes to the machine, then creates
		/// the counter helper and an empty raw-text buffer.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FlashMemory_SMCU4(PritalioController thePritalio)
			: base(thePritalio)
		{
			this.m_LastReadSetUpStepResult = null;

			this.m_Counter = new Counter_SMCU4( this );

			this.m_LastRawTextFromMachine = new StringBuilder();
		}

		#region Writing data to machine

		/// <summary>
		/// Currently only needed for automatic setup, when data is needed in flash but not yet written
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override void WriteDummyDataToMachine()
		{
			// zero is the text index that writeToMachine advances by ref. Both it and the address
			// must be reset before the second call, which writes the same text again at address 0.
			// A single flush follows both writes.
			Int32 zero = 0;
			Int32 aCurrentWriteAddress = StartAddressForRestoreFile;

			// The settings address replaces the default only when it is serialized and is not
			// NoRestoreFile. Unlike WriteRestoreInformationToMachineMemory, NoRestoreFile here
			// falls back to the default address instead of skipping the write.
			if (this.m_Pritalio != null && 
				this.m_Pritalio.PritalioSettings != null &&
				this.m_Pritalio.PritalioSettings.ShouldSerializeMemoryAddressForToolState() && 
				this.m_Pritalio.PritalioSettings.MemoryAddressForToolState != (Int32)RestoreFileLocation.NoRestoreFile)
			{
				aCurrentWriteAddress = this.m_Pritalio.PritalioSettings.MemoryAddressForToolState;
			}

			this.writeToMachine("ABC", ref zero, ref aCurrentWriteAddress);
			zero = 0; 
			aCurrentWriteAddress = 0;
			this.writeToMachine("ABC", ref zero, ref aCurrentWriteAddress);

			this.flushMachineMemory();
		}

		/// <summary>
		/// Flushes (writes) the memory content to actual Flash
		/// </summary>
		/// <returns>True if successful, false otherwise</returns>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal bool flushMachineMemory()
		{
			// The command carries address 0 in hex. The send result is checked only after
			// WaitExecutionFinished, so the wait always happens; a negative wait result or a
			// nonzero send result returns false.
			String theScriptString = String.Format( "!WC{0:X},3;", 0 );

			Int32 result = 0;

			//Write to Machine
			result = this.m_Pritalio.MotionIO.PutScriptCommand( theScriptString );

			//Check for reply
			Int32 resultWait = this.m_Pritalio.MotionIO.WaitExecutionFinished( Int32.MaxValue );
			if( resultWait < 0 ) { return false; }

			if( result != 0 ) { return false; }

			return true;
		}

		/// <summary>
		/// See protocol Flash_Memory
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private Boolean readChecksum( ref StringBuilder anOutput )
		{
			// Sends a fixed read command, waits, then takes the reply text. A leading "C" and a
			// trailing ";" are stripped, so a reply "C00A1B2C3;" appends "00A1B2C3".
			Int32 result = this.m_Pritalio.MotionIO.PutScriptCommand( String.Format( "!RC0,7;" ) );

			//Check for reply
			Int32 resultWait = this.m_Pritalio.MotionIO.WaitExecutionFinished( Int32.MaxValue );
			if( resultWait < 0 ) { return false; }

			String output = String.Empty;
			Int32 resultResponse = this.m_Pritalio.MotionIO.GetScriptResponse( ref output );

			//Finish string
			if( output.StartsWith( "C" ) )
			{
				output = output.Remove( 0, 1 );
			}
			if( output.EndsWith( ";" ) )
			{
				output = output.Remove( output.Length - 1, 1 );
			}

			// An empty reply after stripping returns false and leaves anOutput untouched;
			// isReadingNecessary then fails to parse the empty text and asks for a full read.
			if( String.IsNullOrEmpty( output ) )
			{
				return false;
			}

			// Text is appended before the response result is checked, so a caller can get text
			// together with a false return.
			anOutput.Append( output );

			if( resultResponse != 0 ) { return false; }

			return true;
		}

		#endregion

		#region Reading data from the machine
		/// <summary>
		/// This operation can take a while in the case that there are no valid configuration bits found! <br/>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override Result ReadSettingsFromMachineMemory()
		{
			// Brackets readSettingsIfNecessary with a Starting temporary message and, in finally,
			// a Failed or Succeeded one. The closing message is sent only if the Starting call
			// returned normally. Because result starts as an error, an exception from
			// readSettingsIfNecessary still produces Failed. Cases where readSettingsIfNecessary
			// returns OK after finding no settings or after a declined dialog count as Succeeded.
			Boolean wasVisualizationStarted = false;
			Result result = Result.ERROR_READ_CONFIGURATIONBITS;

			try
			{
				this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
					this,
					GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Type.WaitWhileConfigurationRead,
					GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Status.Starting );
				wasVisualizationStarted = true;
				result = readSettingsIfNecessary();
				return result;
			}
			finally
			{
				if( wasVisualizationStarted )
				{
					if( result != Result.OK )
					{
						this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
							this,
							GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Type.WaitWhileConfigurationRead,
							GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Status.Failed );
					}
					else
					{
						this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
							this,
							GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Type.WaitWhileConfigurationRead,
							GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Status.Succeeded );
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private Result dealWithNoSettingsInMachine()
		{
			// Handles a machine without settings. In the set-up tool the user may load defaults,
			// and that load's result is returned; declining returns OK. Other hosts raise
			// ShowNoSettingsStored and return OK, so an empty machine alone is not an error for
			// the caller.
			if( this.m_Pritalio.Host == HostApplication.SetUpTool )
			{
				DialogResult aResult = UIHelper.ShowServiceMessageBox(
					this.m_Pritalio.ApplicationMainForm,
					"No settings are found in the machine. Do you want to load default settings?",
					"No Settings in machine",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question );
				if( aResult == DialogResult.Yes )
				{
					return this.m_Pritalio.LoadDefaultSettings(true);
				}
				else
				{
					return Result.OK;
				}
			}
			else
			{
				this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(
					this,
					MessageEventType.ShowNoSettingsStored,
					GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_TYPE_50 );
				return Result.OK;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private Result showErrorReadingSettings()
		{
			// Same shape as dealWithNoSettingsInMachine, for a failed read. Outside the set-up
			// tool the failure is reported only through the ErrorReadingSettingsFromMachine
			// message and OK is returned, so readSettingsIfNecessary's result does not show it.
			if( this.m_Pritalio.Host == HostApplication.SetUpTool )
			{
				DialogResult aResult = UIHelper.ShowServiceMessageBox(
					this.m_Pritalio.ApplicationMainForm,
					"There has been an error reading the settings. Do you want to load default settings?",
					"Error reading settings from machine",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question );
				if( aResult == DialogResult.Yes )
				{
					return this.m_Pritalio.LoadDefaultSettings(true);
				}
				else
				{
					return Result.OK;
				}
			}
			else
			{
				this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(
					this,
					MessageEventType.ErrorReadingSettingsFromMachine,
					GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_TYPE_10 );
				return Result.OK;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result isConfigurationDataInMachine(out Boolean theHasDataBeenFound)
		{
			String thePreamble;
			int zero;
			bool hasReadBefore;
			// getConfigurationBits reports whether the bits were read before; if so, the data
			// counts as found without looking at the preamble.
			this.m_Pritalio.DeviceInfo.getConfigurationBits(out hasReadBefore, out thePreamble, out zero);

			if (hasReadBefore)
			{
				theHasDataBeenFound = true;
				return Result.OK;
			}

			// A nonzero value in the output named zero, or an empty preamble, is treated as a
			// communication failure with nothing found. The empty check also keeps Substring(0, 1)
			// below in range.
			if (zero != 0 || thePreamble.Length == 0)
			{
				theHasDataBeenFound = false;
				return Result.ERROR_COMMUNICATION;
			}

			UInt64 result = 0;

			Boolean wasParsingSuccesfull = false;
			try
			{
				IFormatProvider theProvider = new System.Globalization.NumberFormatInfo();
				// Only the first preamble character is parsed as hex, giving 0 to 15. A character
				// that is not hex makes TryParse return false rather than throw.
				wasParsingSuccesfull = UInt64.TryParse(thePreamble.Substring(0, 1), System.Globalization.NumberStyles.HexNumber,
					theProvider, out result);
			}
			catch
			{
				wasParsingSuccesfull = false;
			}

			// A remainder of 0 or 1 modulo 4 (digits 0, 1, 4, 5, 8, 9, C, D) or an unparsable
			// digit sets the serial number to "Unknown". For "5": 5 % 4 = 1 resets the serial, and
			// 5 < 8 means no data below. For "9": the serial is reset, but 9 ≥ 8 counts as found.
			// For "A": 10 % 4 = 2 and 10 ≥ 8, so data is found and the serial is untouched.
			if (!wasParsingSuccesfull || result % 4 <= 1)
			{
				//Beta machine
				this.m_Pritalio.DeviceInfo.SetMachineSerialNumber("Unknown");
			}

			// A first digit below 8 means no configuration is stored. This still returns OK, so
			// readSettingsIfNecessary treats it as an empty machine, not a failed one.
			if (!wasParsingSuccesfull || result < 8)
			{
				//No Configurationfile found
				theHasDataBeenFound = false;
				return Result.OK;
			}
			theHasDataBeenFound = true;
			return Result.OK;
		}

		/// <summary>
		/// Reads the checksum making decisions if reading the whole file is necessary <br/>
		/// Only relevant for reading just settings from machine! <br/>
		/// </summary>
		/// <param name="theChecksum">The checksum itself</param>
		/// <returns>True if necessary</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Boolean isReadingNecessary(out UInt64 theChecksum)
		{
			// Returns true at the first missing local file or object, checked in this order:
			// calibration, milling adjuster data, synchronization version, tool magazine data.
			// Only when all are present does the checksum decide. readChecksum's return value is
			// ignored; if it produced no text, parsing fails.
			StringBuilder aChecksumString = new StringBuilder();
			this.readChecksum(ref aChecksumString);

			String aChecksumFromMachine = aChecksumString.ToString();
			theChecksum = 0;
			Boolean wasParsingSuccesfull = false;
			try
			{
				IFormatProvider theProvider = new System.Globalization.NumberFormatInfo();
				// HexNumber parses the stripped reply, so "00A1B2C3" gives 0xA1B2C3. On failure
				// TryParse leaves theChecksum at 0.
				wasParsingSuccesfull = UInt64.TryParse(
					aChecksumFromMachine,
					System.Globalization.NumberStyles.HexNumber,
					theProvider, out theChecksum);
			}
			catch
			{
				wasParsingSuccesfull = false;
			}

			// The file name is expanded with AddPathInformation before File.Exists. A missing file
			// forces a read unless CalibrationRead already records NoCalibrationFound, so such
			// machines are not read again on every call.
			String theCalibrationFile = this.m_Pritalio.PritalioSettings.CalibrationFile;
			this.m_Pritalio.AddPathInformation(ref theCalibrationFile);
			if (String.IsNullOrEmpty(this.m_Pritalio.PritalioSettings.CalibrationFile) || !File.Exists( theCalibrationFile ))
			{
				if (this.m_Pritalio.PritalioSettings.CalibrationRead != CalibrationReadState.NoCalibrationFound)
				{
					//CalibrationFile is not found
					return true;
				}
			}

			// Checked only for Pritalio_SMCU4 controllers with a milling width adjuster. A read is
			// forced when the MillingDepthAdjusterFile is missing and no
			// MillingWidthAdjusterConfig object is loaded; either one is enough.
			if (this.m_Pritalio is Pritalio_SMCU4 && ((Pritalio_SMCU4)this.m_Pritalio).HasMillingWidthAdjuster)
			{
				String theMillingDepthAdjusterFile = this.m_Pritalio.PritalioSettings.MillingDepthAdjusterFile;
				this.m_Pritalio.AddPathInformation(ref theMillingDepthAdjusterFile);
				if (!File.Exists(theMillingDepthAdjusterFile) &&
					this.m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig == null)
				{
					return true;
				}
			}

			// For Pritalio_SMCU4 controllers, a missing MachineSynchronization or an empty
			// VersionRead forces a read.
			if (this.m_Pritalio is Pritalio_SMCU4)
			{
				if (this.m_Pritalio.PritalioSettings.MachineSynchronization == null || 
					String.IsNullOrEmpty(this.m_Pritalio.PritalioSettings.MachineSynchronization.VersionRead))
				{
					return true;
				}
			}
			// With auto tool exchange, a read is forced only when both the ToolHolderMagazine
			// object and the TLS file are missing.
			if (this.m_Pritalio.HasAutoToolExchange)
			{
				String theTLSFile = this.m_Pritalio.PritalioSettings.TLSFile;
				this.m_Pritalio.AddPathInformation(ref theTLSFile);
				if (this.m_Pritalio.PritalioSettings.ToolHolderMagazine == null && 
					!File.Exists(theTLSFile))
				{
					return true;
				}
			}

			// This is reached only when all referenced side files or objects are present. If
			// MachineSynchronization were null it would already have returned true above for
			// Pritalio_SMCU4. A zero stored checksum always forces a read.
			if (!wasParsingSuccesfull || this.m_Pritalio.PritalioSettings.MachineSynchronization.LastReadChecksum == 0 ||
					theChecksum != this.m_Pritalio.PritalioSettings.MachineSynchronization.LastReadChecksum )
			{
				//Checksum is not a match with settings file
				return true;
			}

			// Reached when the machine checksum parsed, the stored one is nonzero, and the two are
			// equal. For example, machine "00A1B2C3" and stored 0xA1B2C3 skip the full read.
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Result readSettingsIfNecessary()
		{
			//First see if settings file has been written to
			Boolean theDataWasFound;
			// Steps in order: configuration bits, then local files and checksum, then a full read
			// from address 0, debug dump, cut-off, save to disk and deserialization. Any step that
			// settles the outcome returns at once.
			Result aResult = this.isConfigurationDataInMachine(out theDataWasFound);

			// Not found with OK goes to the no-settings handling. Any non-OK result, such as
			// ERROR_COMMUNICATION, is returned as is.
			if (!theDataWasFound && aResult == Result.OK)
			{
				//No valid settings found
				return this.dealWithNoSettingsInMachine();
			}
			else if (aResult != Result.OK)
			{
				return aResult;
			}

			//Check if reading entire file is necessary => Calibration matrix is needed
			UInt64 aChecksumFromMachine;
			// The machine checksum read here is passed to ReadSettingsFromStream, which stores it
			// with the synchronization data after deserialization.
			if (!this.isReadingNecessary(out aChecksumFromMachine))
			{
				//Reading will not happen, because settings are correct
				return Result.OK;
			}

			// Reset before the read so the raw dump below holds only this read's replies.
			this.m_LastRawTextFromMachine = new StringBuilder();

			//Else read the entire string
			StringBuilder aContentString = new StringBuilder();
			Boolean isNothingFound;
			// Settings start at address 0, where writeSettingsStringToMachineMemory puts them.
			Boolean wasReadSuccessful = this.readMemoryContent(ref aContentString, 0, out isNothingFound);

			// The raw dump is written here only when DebugReadingFromMachine is on. Otherwise it
			// is written further down, and only if deserialization fails.
			if (this.m_LastRawTextFromMachine != null && this.m_LastRawTextFromMachine.Length > 0 && this.m_Pritalio.PritalioSettings.MachineSynchronization != null && this.m_Pritalio.PritalioSettings.MachineSynchronization.DebugReadingFromMachine)
			{
				this.executeWriteToTempFile(
					this.m_LastRawTextFromMachine.ToString(), 
					BaseFolderForSettingStorage + "\\SettingsFromMachine_Raw_" + PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.FullDateAndTime));
			}

			// readMemoryContent sets isNothingFound only together with a false return, so a first
			// block without the start marker ends in showErrorReadingSettings.
			// dealWithNoSettingsInMachine is reached only for a successful read that produced no
			// content.
			if (isNothingFound || !wasReadSuccessful || aContentString.Length == 0)
			{
				//Error
				if (!wasReadSuccessful && aContentString.Length > 0)
				{
					this.executeWriteToTempFile(
						aContentString.ToString(),
						BaseFolderForSettingStorage + "\\SettingsFromMachine_Failure_" + PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.FullDateAndTime));
				}

				if (!wasReadSuccessful)
				{
					return this.showErrorReadingSettings();
				}
				else
				{
					return this.dealWithNoSettingsInMachine();
				}
			}
			else
			{
				String aTotalString = aContentString.ToString();
				//Cutoff add-data =====================================
				String theTestIfNecessaryToCutoff = "</SettingsToWriteToMachine>";
				// If the closing tag occurs but the text goes on past it, everything after its
				// last occurrence is cut. For example, "...</SettingsToWriteToMachine>___" becomes
				// "...</SettingsToWriteToMachine>". Text without the tag is passed on unchanged.
				if (aTotalString.Contains(theTestIfNecessaryToCutoff))
				{
					if (!aTotalString.EndsWith(theTestIfNecessaryToCutoff))
					{
						// The untrimmed text goes to Settings_From_Machine_BeforeCutOff directly
						// under the base path, not under BaseFolderForSettingStorage.
						this.executeWriteToTempFile(aTotalString, "Settings_From_Machine_BeforeCutOff");

						Int32 theMachineEndIndex = aTotalString.LastIndexOf(theTestIfNecessaryToCutoff);
						aTotalString = aTotalString.Remove(theMachineEndIndex);
						aTotalString += theTestIfNecessaryToCutoff;
					}
				}
				//End of cutoff add-data ==============================

				if (this.m_Pritalio.Host == HostApplication.SetUpTool)
				{
					// The final XML is always saved before parsing. The set-up tool and other
					// hosts use different names built from ShortMachineName, and
					// executeWriteToTempFile adds a timestamp.
					this.executeWriteToTempFile(aTotalString, BaseFolderForSettingStorage + "\\Settings_From_Machine_SetUpTool_" + this.m_Pritalio.ShortMachineName);
				}
				else
				{
					this.executeWriteToTempFile(aTotalString, BaseFolderForSettingStorage + "\\SettingsFrom_" + this.m_Pritalio.ShortMachineName);
				}

				//+++ Read
				StringReader theStringToRead = null;
				StreamWriter theFileStream = null;
				try
				{
					// Every "Point_2D" in the text becomes "Point2D" before deserialization. The
					// pattern holds no regex metacharacters, so this is a literal replacement.
					aTotalString = Regex.Replace(aTotalString, "Point_2D", "Point2D" );

					theStringToRead = new StringReader(aTotalString);

					// ReadSettingsFromStream catches its own exceptions and reports
					// ERROR_READ_CONFIGURATIONBITS. On that result the XML goes to the error-log
					// folder, and the raw replies are dumped too unless the debug dump above
					// already wrote them.
					Result aReadSuccesfull = this.ReadSettingsFromStream(theStringToRead, aChecksumFromMachine);
					if (aReadSuccesfull == Result.ERROR_READ_CONFIGURATIONBITS)
					{
						this.writeMachineSettingsToFile(aTotalString, true);

						if (this.m_LastRawTextFromMachine != null && this.m_LastRawTextFromMachine.Length > 0 && !this.m_Pritalio.PritalioSettings.MachineSynchronization.DebugReadingFromMachine)
						{
							this.executeWriteToTempFile(
								this.m_LastRawTextFromMachine.ToString(),
								BaseFolderForSettingStorage + "\\SettingsFromMachine_Raw_" + PritalioUtility.GetCurrentDateTime_Short( PritalioUtility.DateTimeStringMode.FullDateAndTime ) );
						}
					}

					return aReadSuccesfull;
				}
				catch (Exception theException)
				{
					// Handles exceptions raised in this block outside ReadSettingsFromStream; the
					// text is logged in the same way as a failed parse.
					this.m_Pritalio.EventsAndMessages.ShowException(
						this.m_Pritalio.InvokableForm,
						this.m_Pritalio.ApplicationMainForm,
						theException, "An exception occured reading Machine settings from memory.");
					this.writeMachineSettingsToFile(aTotalString, true);
					return Result.ERROR_READ_CONFIGURATIONBITS;
				}
				finally
				{
					if (theStringToRead != null)
					{
						theStringToRead.Close();
					}
					if (theFileStream != null)
					{
						theFileStream.Close();
					}
				}
			}
		}

		#region Reading from memory

		/// <summary>
		/// Deserializes the settings XML, attaches the controller, clears ExecutedSetUpSteps,
		/// pushes the values through SynchronizeValuesToMachine, then saves the settings to disk. A
		/// checksum of 0 means none was read: the object is not marked as read from the machine and
		/// MachineSynchronization is left alone. The result is OK whenever nothing throws, even if
		/// synchronization or saving failed. Those failures only change the stored version or raise
		/// a message.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal Result ReadSettingsFromStream(TextReader theStream, UInt64 theChecksum)
		{
			try
			{
				//================
				//Read machine configuration
				XmlSerializer aSerializer = new XmlSerializer(typeof(SettingsToWriteToMachine));
				SettingsToWriteToMachine aConfig = (SettingsToWriteToMachine)aSerializer.Deserialize(theStream);
				aConfig.Pritalio = this.m_Pritalio;
				//==========
				if (theChecksum > 0)
				{
					aConfig.HasSuccesfullyReadFromMachine = true;
				}
				
				//+++ Set parts from file
				this.m_Pritalio.PritalioSettings.ExecutedSetUpSteps = new List<SetUpStepController.StepValuePair>();
				//Some values rely on each other so return value is chained
				Result resultOfOperation = aConfig.SynchronizeValuesToMachine();
				// A failed synchronization still stores the checksum, but with an empty version
				// string.
				if (theChecksum > 0)
				{
					if (resultOfOperation == Result.OK)
					{
						this.m_Pritalio.PritalioSettings.MachineSynchronization.SetData(theChecksum, aConfig.SoftwareVersion);
					}
					else
					{
						this.m_Pritalio.PritalioSettings.MachineSynchronization.SetData(theChecksum, String.Empty);
					}
				}

				//Save settings to Disk (The file is the same as the machine has, only when toolholders etc. are read)
				Result aLocalSaveSettingsResult = this.m_Pritalio.PritalioSettings.SaveSettings();
				if (aLocalSaveSettingsResult != Result.OK)
				{
					this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ErrorSavingSettingsToDisk, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.INFO_TYPE_30);
				}

				return Result.OK;
			}
			catch (Exception theException)
			{
				this.m_Pritalio.EventsAndMessages.ShowException(
					this.m_Pritalio.InvokableForm,
					this.m_Pritalio.ApplicationMainForm,
					theException, "An exception occured reading Machine settings from memory.");
				return Result.ERROR_READ_CONFIGURATIONBITS;
			}
			finally
			{
				// Runs even after an exception. If a soft frame exists, a missing pause position,
				// or one whose Y is below 5, is replaced by (XMax, YMax, 0) of the soft frame. For
				// example, Y = 3 is replaced and Y = 5 is kept.
				if( this.m_Pritalio.PritalioSettings.SoftFrame_mm != null )
				{
					if (this.m_Pritalio.PritalioSettings.PausePosition_mm == null || this.m_Pritalio.PritalioSettings.PausePosition_mm.Y < 5)
					{
						this.m_Pritalio.PritalioSettings.PausePosition_mm = new GALDELIO.Core.Utility.Point3D(this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax, this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMax, 0);
					}
				}
			}
		}

		#endregion
		#endregion
		#region Write restore file

		/// <summary>
		/// Writes restore data to reserved Flash space
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override Result WriteRestoreInformationToMachineMemory( String theRestoreInformation )
		{
			// Returns an error before any command when not connected. The address is the default
			// unless one is serialized, and a serialized NoRestoreFile returns OK without writing.
			// The text goes out as a header plus content blocks and is then flushed. No final
			// block is written, so a later read stops only by the header's line count or the
			// 200-read limit.
			if( this.m_Pritalio.IsConnected == false ) { return Result.ERROR_NOT_CONNECTED; }

			//Start writing the different blocks to the machine
			Int32 writeIndex = 0;
			Int32 currentWriteAddress = StartAddressForRestoreFile;
			if (this.m_Pritalio.PritalioSettings.ShouldSerializeMemoryAddressForToolState())
			{
				if (this.m_Pritalio.PritalioSettings.MemoryAddressForToolState == (Int32)RestoreFileLocation.NoRestoreFile)
				{
					return Result.OK;
				}
				currentWriteAddress = this.m_Pritalio.PritalioSettings.MemoryAddressForToolState;
			}

			// writeToMachine advances both refs; the values are not used afterwards here.
			Boolean isOk = this.writeToMachine( theRestoreInformation, ref writeIndex, ref currentWriteAddress );
			if (!isOk)
			{
				return Result.ERROR_WRITE_CONFIGURATIONBITS;
			}

			//Flush memory
			Boolean isFlushSucceded = this.flushMachineMemory();
			if (isFlushSucceded)
			{
				return Result.OK;
			}
			else
			{
				return Result.ERROR_FLASH_SAVE_SETTINGS;
			}
		}
		#endregion
		#region Write to Disk

		/// <summary>
		/// Saves the XML as &lt;base&gt;\&lt;sub
		/// folder&gt;\&lt;serial&gt;\&lt;prefix&gt;_&lt;serial&gt;_&lt;time&gt;.xml. Read errors go
		/// to Logs\SettingsFromMachineError with prefix SettingsFromMachine, and outgoing settings
		/// go to SettingsToMachine. Without a serial number, a timestamped UnknownSerialNumber_
		/// name is used for both the folder and the file. Exceptions inside the try are swallowed,
		/// so a failed log does not stop the calling read or write.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private void writeMachineSettingsToFile(String aContentString, Boolean isDataFromReadError)
		{
			StreamWriter theWriter = null;
			String theResultPath = String.Empty;

			try
			{
				String theSerialNumber;
				if (this.m_Pritalio == null || this.m_Pritalio.PritalioSettings == null || String.IsNullOrEmpty(this.m_Pritalio.PritalioSettings.SerialNumber))
				{
					theSerialNumber = "UnknownSerialNumber_" + PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.DateHourMinute);
				}
				else
				{
					theSerialNumber = this.m_Pritalio.PritalioSettings.SerialNumber;
				}

				String theResultFolder = String.Empty;
				this.m_Pritalio.AddPathInformation(ref theResultFolder);

				String theSubFolder;
				String theFilePrefix;
				if (isDataFromReadError)
				{
					theSubFolder = "Logs\\SettingsFromMachineError";
					theFilePrefix = BaseFolderForSettingStorage;
				}
				else
				{
					theSubFolder = "SettingsToMachine";
					theFilePrefix = "SettingsToMachine";
				}

				theResultFolder += "\\" + theSubFolder + "\\" + theSerialNumber;

				if (!Directory.Exists(theResultFolder))
				{
					Directory.CreateDirectory(theResultFolder);
				}

				theResultPath = theResultFolder + "\\" + theFilePrefix + "_" + theSerialNumber + "_" + PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.FullDateAndTime) + ".xml";

				theWriter = new StreamWriter(theResultPath);
				theWriter.Write(aContentString);
				theWriter.Flush();
			}
			catch (Exception)
			{
			}
			finally
			{
				if (theWriter != null)
				{
					theWriter.Close();
				}
			}
		}

		/// <summary>
		/// Calls to this method are dropped unless the DEBUG symbol is defined at the call site.
		/// This class calls executeWriteToTempFile directly, so those writes happen in every build.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Diagnostics.Conditional("DEBUG")]
		private void writeToTempFile(String aContentString, String theFilename)
		{
			executeWriteToTempFile(aContentString, theFilename);
		}
		/// <summary>
		/// Builds &lt;base&gt;\&lt;theFilename&gt;_&lt;yyyy-MM-dd_HH-mm&gt;.xml, creates any
		/// folders in the name and swallows every exception. Two writes with the same name in the
		/// same minute go to one file, and the second replaces the first, because
		/// StreamWriter(path) overwrites.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private void executeWriteToTempFile(String aContentString, String theFilename)
		{
			StreamWriter theWriter = null;
			String theResultPath;
			try
			{
				theResultPath = String.Empty;
				this.m_Pritalio.AddPathInformation(ref theResultPath);
				theResultPath += "\\" + theFilename + "_" + DateTime.Now.ToString( "yyyy-MM-dd_HH-mm" ) + ".xml";

				PritalioUtility.CreateDirectoryForFile( theResultPath );

				theWriter = new StreamWriter( theResultPath );
				theWriter.Write( aContentString );
				theWriter.Flush();
			}
			catch
			{
			}
			finally
			{
				if( theWriter != null )
				{
					theWriter.Close();
				}
			}
		}

		#endregion
		#region Delete

		/// <summary>
		/// Sets an empty line to all used memory addresses
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override Result DeleteSettingsInMachineMemory()
		{
			// Writes an empty settings text from address 0 with checksum 0. writeChecksum replaces
			// the zero with a random value, and MachineSynchronization receives that value with an
			// empty version because no settings object is passed.
			String aContentString = String.Empty;

			UInt64 aChecksum = 0;
			return this.writeSettingsStringToMachineMemory( aContentString, ref aChecksum, null );

		}

		#endregion
		#region Writing to Machine Memory

		/// <summary>
		/// Writes the configuration of the machine to FlashMemory
		/// </summary>

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override Result WriteSettingsToMachineMemory()
		{
			// Serializes the current settings to XML and writes them with the checksum the
			// settings object carries. writeSettingsStringToMachineMemory may replace that
			// checksum and copies the final value back into the object.
			SettingsToWriteToMachine machineToWrite = new SettingsToWriteToMachine( this.m_Pritalio );
			//Serialize

			StringWriter textWriter = new StringWriter();
			XmlSerializer serializer = new XmlSerializer( typeof( SettingsToWriteToMachine ) );

			//Serialize
			serializer.Serialize( textWriter, machineToWrite );

			String aContentString = textWriter.ToString();
			UInt64 aChecksum = machineToWrite.Checksum;
			return this.writeSettingsStringToMachineMemory( aContentString, ref aChecksum, machineToWrite );

		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		protected Result writeSettingsStringToMachineMemory( String theContentString, ref UInt64 theChecksum, SettingsToWriteToMachine theSettingsObject )
		{
			// Logs the outgoing text to disk first. The Starting message is sent before the try,
			// so Failed or Succeeded follows only once the try is entered. Blocks start at address
			// 0 and the checksum is written after all of them. Synchronization data is updated
			// only when both writes succeed, and because result starts as an error, an exception
			// also yields Failed.
			this.writeMachineSettingsToFile( theContentString, false );

			this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
				this,
				GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Type.WaitWhileConfigurationWrittenToMachine,
				GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Status.Starting );
			Result result = Result.ERROR_READ_CONFIGURATIONBITS;
			try
			{
				Int32 writeIndex = 0;
				Int32 currentWriteAddress = 0;
				if (!writeToMachine(theContentString, ref writeIndex, ref currentWriteAddress))
				{
					result = Result.ERROR_WRITE_CONFIGURATIONBITS;
					return result;
				}

				if (!writeChecksum(ref theChecksum))
				{
					result = Result.ERROR_WRITE_CONFIGURATIONBITS;
					return result;
				}
				if (theSettingsObject != null)
				{
					theSettingsObject.Checksum = theChecksum;
				}
				// The version is empty when no settings object is given, as in
				// DeleteSettingsInMachineMemory.
				this.m_Pritalio.PritalioSettings.MachineSynchronization.SetData(theChecksum, theSettingsObject != null ? theSettingsObject.SoftwareVersion : String.Empty);

				result = Result.OK;
				return result;
			}
			finally
			{
				if (result != Result.OK)
				{
					this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
						this,
						GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Type.WaitWhileConfigurationWrittenToMachine,
						GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Status.Failed);
				}
				else
				{
					this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
						this,
						GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Type.WaitWhileConfigurationWrittenToMachine,
						GALDELIO.Machines.Pritalio.Common.TemporaryMessageEventArgs.Status.Succeeded);
				}
			}
		}

		#endregion
		#region Read restore information

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override Result ReadRestoreInformationFromMachine(out RestoreConfiguration theConfiguration, out Boolean isDataFound)
		{
			// Restore information is read from its own address, apart from the settings at address
			// 0.
			return readRestoreConfigurationFromOpenFlashSpace(out theConfiguration, out isDataFound);
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private Result readRestoreConfigurationFromOpenFlashSpace( out RestoreConfiguration theConfiguration, out Boolean isDataFound )
		{
			// Starts with an empty configuration and isDataFound false. Finding nothing returns
			// OK: NoRestoreFile, a failed read, empty content or a missing start marker. Only a
			// failed deserialization returns an error.
			theConfiguration = new RestoreConfiguration();
			isDataFound = false;

			StringBuilder aContentString = new StringBuilder();
			Boolean isNothingFound;
			Int32 aCurrentReadAddress = StartAddressForRestoreFile;
			if (this.m_Pritalio.PritalioSettings.ShouldSerializeMemoryAddressForToolState())
			{
				if (this.m_Pritalio.PritalioSettings.MemoryAddressForToolState == (Int32)RestoreFileLocation.NoRestoreFile)
				{
					return Result.OK;
				}
				else
				{
					aCurrentReadAddress = this.m_Pritalio.PritalioSettings.MemoryAddressForToolState;
				}
			}

			// Reset so the raw buffer holds only this restore read.
			this.m_LastRawTextFromMachine = new StringBuilder();
			Boolean isOperationSuccessful = this.readMemoryContent(ref aContentString, aCurrentReadAddress, out isNothingFound);
			if (!isOperationSuccessful || aContentString.Length == 0 || isNothingFound)
			{
				return Result.OK;
			}

			String aTotalString = aContentString.ToString();

			//= reading ===
			StringReader theStringToRead = null;
			StreamWriter theFileStream = null;
			try
			{
				theStringToRead = new StringReader(aTotalString);

				//Read restore configuration;
				XmlSerializer aSerializer = new XmlSerializer(typeof(RestoreConfiguration));
				RestoreConfiguration machineConfig = (RestoreConfiguration)aSerializer.Deserialize(theStringToRead);

				theConfiguration = machineConfig;
				// TypeOfRestoring is set after deserializing, overriding whatever the XML held.
				theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Flash;
				isDataFound = true;

				return Result.OK;
			}
			catch
			{
				theConfiguration = new RestoreConfiguration();
				isDataFound = false;
				return Result.ERROR_READ_CONFIGURATIONBITS;
			}
			finally
			{
				if (theStringToRead != null)
				{
					theStringToRead.Close();
				}
				if (theFileStream != null)
				{
					theFileStream.Close();
				}
			}
		}
		#endregion
		#region Common read and write operations
		#region Reading operations

		/// <summary>
		/// Reads the entire content of the machine; respectivly the SettingsToWriteToMachine object
		/// </summary>
		/// <param name="theOutput"></param>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private Boolean readMemoryContent(ref StringBuilder theOutput, Int32 theStartReadAdress, out Boolean isNothingFound)
		{
			// Reads one block per address from theStartReadAdress, stepping by AdressStep, until a
			// block contains FinalBlock or the read limit is reached. The first block must contain
			// StartBlock; otherwise isNothingFound is set and false is returned. All blocks except
			// the start and final ones are joined into theOutput.
			isNothingFound = false;

			String aReadLine = String.Empty;

			//Write block is found
			Boolean isFound = false;
			Boolean wasSucessful = false;
			try
			{
				//+++
				Int32 theMaxCount = 200;
				Int32 counter = 1;
				while (!aReadLine.Contains(FlashMemory_SMCU4.FinalBlock) && counter < theMaxCount)
				{
					// Uses read command 1. Any non-OK result ends the read with false, keeping
					// whatever content was gathered.
					Result aResult = this.ReadLineFromMachine(theStartReadAdress, 1, out aReadLine);
					if (aResult != Result.OK)
					{
						return wasSucessful;
					}

					// An empty reply ends the read as invalid; only the set-up tool and the test
					// application show the message.
					if (String.IsNullOrEmpty(aReadLine))
					{
						//No actual content found ;
						String aErrorMessage = String.Format("The data at memory address {0}is empty; Invalid data.", theStartReadAdress);
						if (this.m_Pritalio.Host == HostApplication.SetUpTool || 
							this.m_Pritalio.Host == HostApplication.TestApplication)
						{
							UIHelper.ShowServiceInfo(
								this.m_Pritalio.ApplicationMainForm,
								aErrorMessage);
						}
						return wasSucessful;
					}

					//Update theMaxCount if necessary
					if (aReadLine.Contains(FlashMemory_SMCU4.StartBlock))
					{
						isFound = true;
						Match theLineMatch = Regex.Match(aReadLine, "<Lines:([^>]+)>", RegexOptions.IgnoreCase);
						if (theLineMatch.Success)
						{
							String theLengthString = theLineMatch.Groups[1].Value;

							//This can go wrong but makes it a lot faster
							try
							{
								Int32 theParseResult;
								// A count that does not parse leaves theParseResult at 0, so the
								// current limit stays.
								Int32.TryParse(theLengthString, out theParseResult);
								if (theParseResult > 0)
								{
									theMaxCount = theParseResult;
								}
							}
							catch
							{
								//Do nothing; Continue with standard reading block
							}
						}
					}
					else
					{
						// The final block itself is never appended.
						if (!aReadLine.Contains(FlashMemory_SMCU4.FinalBlock))
						{
							//Only in content is add
							theOutput.Append(aReadLine);
						}
					}

					//Increment address
					theStartReadAdress += FlashMemory_SMCU4.AdressStep;

					// isFound is set by the first block or never, so this check only matters after
					// the first block, whose text has already been appended.
					if (!isFound)
					{
						isNothingFound = true;
						return wasSucessful;
					}

					counter++;
				}

				wasSucessful = true;
				return wasSucessful;
			}
			finally
			{
				// Replaces the ref builder with the converted text on every return, including
				// failures, so callers see converted content whenever the builder is not null.
				if (theOutput != null)
				{
					//Replace \\t \n \r... these are not needed and disturb cross checking
					theOutput = new StringBuilder(PritalioUtility.ConvertMachineConfigToText(theOutput.ToString()));
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal Result ReadLineFromMachine( Int32 theStartReadAdress, Int32 theReadCommand, out String theLine )
		{
			theLine = String.Empty;

			// The address is formatted in hex: address 100 with command 1 gives "!RC64,1;". The
			// send, wait and response steps each return their converted MotionIO code on failure,
			// and only the set-up tool and the test application show a dialog.
			String theScriptString = String.Format( "!RC{0:X},{1};", theStartReadAdress, theReadCommand );

			Int32 aReadResult = this.m_Pritalio.MotionIO.PutScriptCommand( theScriptString );
			if( aReadResult != 0 )
			{
				String aMessage = String.Format("Reading from Flash Memory: PutScriptCommand Read returned: {0} {1}; CurrentReadAddress: {2}", aReadResult, (MotionIOConstants.MotionIOReturnValues)aReadResult, theStartReadAdress);
				aMessage += Environment.NewLine;
				aMessage += String.Format("Last send command: {0}", theScriptString);

				//This error can occur on slightly to slow systems
				//In that situation check will execute again and data might be lost
				//The error "Lost script response" is none critical because
				//machine will be switched off and switch back on due to 
				//SynchronizeMachineRoutine
				if (this.m_Pritalio.Host == HostApplication.SetUpTool ||
					this.m_Pritalio.Host == HostApplication.TestApplication)
				{
					// A lost script response is not shown; the message is built but not used.
					if (aReadResult != (Int32)MotionIOConstants.MotionIOReturnValues.ERR_LOST_SCRIPT_RESPONSE)
					{
						UIHelper.ShowServiceInfo(
							this.m_Pritalio.ApplicationMainForm,
							aMessage);
					}
				}

				return MotionIOConstants.ConvertMotionIOReturnValue( aReadResult );
			}

			Int32 aWaitResult = this.m_Pritalio.MotionIO.WaitExecutionFinished( Int32.MaxValue );
			if( aWaitResult < 0 )
			{
				String aMessage = String.Format("Reading from Flash Memory: WaitExecutionFinished after Read Line returned: {0} {1}; CurrentReadAddress: {2}", aWaitResult, (MotionIOConstants.MotionIOReturnValues)aWaitResult, theStartReadAdress);
				aMessage += Environment.NewLine;
				aMessage += String.Format("Last send command: {0}", theScriptString);

				//This error can occur on slightly to slow systems
				//In that situation check will execute again and data might be lost
				//The error "Lost script response" is none critical because
				//machine will be switched off and switch back on due to 
				//SynchronizeMachineRoutine
				if (this.m_Pritalio.Host == HostApplication.SetUpTool ||
					this.m_Pritalio.Host == HostApplication.TestApplication)
				{
					if (aWaitResult != (Int32)MotionIOConstants.MotionIOReturnValues.ERR_LOST_SCRIPT_RESPONSE)
					{
						UIHelper.ShowServiceInfo(
							this.m_Pritalio.ApplicationMainForm,
							aMessage);
					}
				}

				return MotionIOConstants.ConvertMotionIOReturnValue( aWaitResult );
			}

			Int32 aResultResponseResult = this.m_Pritalio.MotionIO.GetScriptResponse( ref theLine );
			if( aResultResponseResult != 0 )
			{
				String aErrorMessage = String.Format("Reading from Flash Memory: Read (GetScriptResponse) returned: {0} {1}; CurrentReadAddress: {2}", aResultResponseResult, (MotionIOConstants.MotionIOReturnValues)aResultResponseResult, theStartReadAdress );
				if( this.m_Pritalio.Host == HostApplication.SetUpTool ||
					this.m_Pritalio.Host == HostApplication.TestApplication )
				{
					UIHelper.ShowServiceInfo(
						this.m_Pritalio.ApplicationMainForm,
						aErrorMessage );
				}
				return MotionIOConstants.ConvertMotionIOReturnValue( aResultResponseResult );
			}

			if (!String.IsNullOrEmpty(theLine))
			{
				// Raw replies are joined with newlines before any framing is removed.
				if (this.m_LastRawTextFromMachine.Length > 0)
				{
					this.m_LastRawTextFromMachine.Append(Environment.NewLine);
				}
				this.m_LastRawTextFromMachine.Append(theLine);
			}

			// The first character of a non-empty reply is dropped whatever it is, and a trailing
			// ';' is removed, so "Cabc;" gives "abc". An empty reply returns OK with an empty
			// line.
			if (!String.IsNullOrEmpty(theLine))
			{
				theLine = theLine.Remove(0, 1);
			}
			if (theLine.EndsWith(";"))
			{
				theLine = theLine.Remove(theLine.Length - 1, 1);
			}

			return Result.OK;
		}

		#endregion
		#region Write operations
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override void TestFileWrite()
		{
			// Writes a chosen file as settings from address 0, adds a final block and a checksum,
			// then reads everything back. Passing 0 makes the checksum random. readChecksum and
			// readMemoryContent both append to theReReadContent, so the shown and saved text
			// begins with the checksum. The re-read file name has no folder, so it is created
			// relative to the current working directory. Any exception ends the method silently.
			OpenFileDialog aFileDialog = new OpenFileDialog();
			if( aFileDialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty( aFileDialog.FileName ) )
			{
				StreamWriter theFileStream = null;
				StreamReader theFlashReader = null;
				try
				{
					theFlashReader = new StreamReader( aFileDialog.FileName );

					// [4] The complete machine configuration as XML
					String aFullFileText = theFlashReader.ReadToEnd();

					Int32 aWriteIndex = 0;
					Int32 aCurrentWriteAddress = 0;
					Boolean isOk = this.writeToMachine( aFullFileText, ref aWriteIndex, ref aCurrentWriteAddress );
					if( !isOk )
					{
						return;
					}

					//Write the final line
					isOk = this.writeFinalLine( ref aWriteIndex, ref aCurrentWriteAddress );
					if( !isOk )
					{
						return;
					}

					UInt64 theTestChecksum = 0;
					isOk = this.writeChecksum( ref theTestChecksum );
					if( !isOk )
					{
						return;
					}

					StringBuilder theReReadContent = new StringBuilder();
					isOk = this.readChecksum( ref theReReadContent );
					if( !isOk )
					{
						return;
					}

					Boolean isNoTData;
					isOk = this.readMemoryContent( ref theReReadContent, 0, out isNoTData );

					if (isNoTData)
					{
						UIHelper.ShowServiceInfo(
							this.m_Pritalio.ApplicationMainForm,
							"Error reading settings from machine. No settings found.");
					}

					UIHelper.ShowServiceInfo(
						this.m_Pritalio.ApplicationMainForm,
						theReReadContent.ToString() );

					theFileStream = new StreamWriter( Path.GetFileNameWithoutExtension( aFileDialog.FileName ) + "_re-read" + Path.GetExtension( aFileDialog.FileName ) );
					theFileStream.WriteLine( theReReadContent.ToString() );
				}
				catch( Exception )
				{
				}
				finally
				{
					if( theFlashReader != null )
					{
						theFlashReader.Close();
					}
					if( theFileStream != null )
					{
						theFileStream.Close();
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private Boolean writeToMachine( String aFullFileText, ref Int32 aWriteIndex, ref Int32 aCurrentWriteAddress )
		{
			// Converts the text, writes one header block with StartBlock, the line count and
			// SettingsToWriteToMachine.Version, then the content in AdressStep-sized blocks at
			// successive addresses. Both refs advance, so a caller can continue, as TestFileWrite
			// does with writeFinalLine.
			String aFullWriteString = PritalioUtility.ConvertStringToMachineConfig(aFullFileText);

			//Write number of lines
			try
			{
				// The line count is content length / 50 + 3, so 120 characters give 2 + 3 = 5,
				// which readMemoryContent uses as its read limit. Only the first 50 characters of
				// the converted header fit into its block.
				String thePreBlock = String.Format("{0};<Lines:{1}>;Version: {2};", StartBlock, aFullWriteString.Length / FlashMemory_SMCU4.AdressStep + 3, SettingsToWriteToMachine.Version);
				String thePreBlockString = PritalioUtility.ConvertStringToMachineConfig(thePreBlock);

				char[] aBuffer = new char[FlashMemory_SMCU4.AdressStep];
				for (Int32 i = 0; i < FlashMemory_SMCU4.AdressStep; i++)
				{
					if (aWriteIndex + i < thePreBlockString.Length)
					{
						aBuffer[i] = thePreBlockString[i];
					}
					else
					{
						aBuffer[i] = '_';
					}
				}

				String theScriptString = String.Format("!WC{0:X},{1},{2};", aCurrentWriteAddress, 2, new String(aBuffer));

				Int32 result = 0;

				//Write to Machine

				result = this.m_Pritalio.MotionIO.PutScriptCommand(theScriptString);

				//Check for reply
				Result theSynchronizeResult = this.m_Pritalio.SynchronizeMachine();

				if (theSynchronizeResult != Result.OK)
				{
					this.m_Pritalio.EventsAndMessages.ShowError((Control)this.m_Pritalio.InvokableForm, String.Format(TranslationController.tr("MSG_{0}_WRITING_FAILED", this), theSynchronizeResult));
					return false;
				}

				if (result != 0)
				{
					return false;
				}

				//Set index and address
				aCurrentWriteAddress += FlashMemory_SMCU4.AdressStep;
			}
			catch
			{
				//Do nothing
			}

			//Machine config
			//=> Convert to byte array 
			Encoding theEncoding = Encoding.ASCII;
			// The ASCII round trip turns every non-ASCII character into '?' before splitting.
			// Trace for 120 characters: blocks of 50, 50, and 20 plus 30 '_' go to +50, +100 and
			// +150 from the header address, and aWriteIndex ends at 150.
			Byte[] bytes = theEncoding.GetBytes(aFullWriteString);
			char[] chars = theEncoding.GetChars(bytes);
			while (aWriteIndex < chars.Length)
			{
				char[] aBuffer = new char[FlashMemory_SMCU4.AdressStep];
				for (Int32 i = 0; i < FlashMemory_SMCU4.AdressStep; i++)
				{
					if (aWriteIndex + i < chars.Length)
					{
						aBuffer[i] = chars[aWriteIndex + i];
					}
					else
					{
						aBuffer[i] = '_';
					}
				}

				// The first failed block returns false, with the refs pointing at that block.
				Result theResult = this.WriteLineToMachine(aCurrentWriteAddress, 2, new String(aBuffer));
				if (theResult != Result.OK)
				{
					return false;
				}
				aCurrentWriteAddress += FlashMemory_SMCU4.AdressStep;
				aWriteIndex += FlashMemory_SMCU4.AdressStep;
			}

			return true;
		}

		/// <summary>
		/// Writes a line to the machine
		/// </summary>
		/// <param name="theCurrentWriteAddress"></param>
		/// <param name="theWriteCommand">2 is normal and includes a synchronization</param>
		/// <param name="theContent"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal Result WriteLineToMachine( Int32 theCurrentWriteAddress, Int32 theWriteCommand, String theContent )
		{
			// A failed send maps to ERROR_FLASH_SAVE_SETTINGS; a negative wait result is converted
			// from its MotionIO code.
			String theScriptString = String.Format( "!WC{0:X},{1},{2};", theCurrentWriteAddress, theWriteCommand, theContent );
			Int32 result = 0;

			//Write to Machine
			result = this.m_Pritalio.MotionIO.PutScriptCommand( theScriptString );
			if( result != 0 ) { return Result.ERROR_FLASH_SAVE_SETTINGS; }

			//Check for reply
			Int32 resultWait = this.m_Pritalio.MotionIO.WaitExecutionFinished( Int32.MaxValue );
			if( resultWait < 0 ) { return MotionIOConstants.ConvertMotionIOReturnValue(resultWait); }

			return Result.OK;
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private Boolean writeChecksum( ref UInt64 theChecksum )
		{
			// A zero checksum is replaced by a random non-negative Int32 and handed back through
			// ref, so callers store the value actually written.
			if (theChecksum == 0)
			{
				Random theRandomChecksumGenerator = new Random();
				theChecksum = (UInt32)theRandomChecksumGenerator.Next();
			}
			// The hex text is cut to its last 8 digits or left-padded to 8. So 0x1A2B gives
			// "00001A2B", 0x123456789 gives "23456789", and only the low 32 bits reach the
			// machine.
			String theChecksumString = String.Format("{0:X}", theChecksum);

			if (theChecksumString.Length > 8)
			{
				theChecksumString = theChecksumString.Substring(theChecksumString.Length - 8, 8);
			}
			while (theChecksumString.Length < 8)
			{
				theChecksumString = "0" + theChecksumString;
			}

			String theScriptString = String.Format("!WC0,8,{0};", theChecksumString);

			Int32 result = 0;

			//Write to Machine
			result = this.m_Pritalio.MotionIO.PutScriptCommand( theScriptString );
			if( result != 0 ) { return false; }

			//Check for reply
			Int32 resultWait = this.m_Pritalio.MotionIO.WaitExecutionFinished( Int32.MaxValue );
			if( resultWait < 0 ) { return false; }

			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private Boolean writeFinalLine( ref Int32 aWriteIndex, ref Int32 aCurrentWriteAddress )
		{
			// Written only after content has moved aWriteIndex past 0. The block is FinalBlock
			// padded with '|' to 50 characters, and both refs advance by one block.
			if( aWriteIndex > 0 )
			{
				//Final loop
				char[] aBuffer = new char[FlashMemory_SMCU4.AdressStep];
				for( Int32 i = 0; i < FlashMemory_SMCU4.AdressStep; i++ )
				{
					if( i < FlashMemory_SMCU4.FinalBlock.Length )
					{
						aBuffer[i] = FlashMemory_SMCU4.FinalBlock[i];
					}
					else
					{
						aBuffer[i] = '|';
					}
				}

				String theScriptString = String.Format( "!WC{0:X},{1},{2};", aCurrentWriteAddress, 2, new String( aBuffer ) );

				Int32 result = 0;

				//Write to Machine
				result = this.m_Pritalio.MotionIO.PutScriptCommand( theScriptString );

				//Check for reply
				Int32 resultWait = this.m_Pritalio.MotionIO.WaitExecutionFinished( Int32.MaxValue );
				if( resultWait < 0 ) { return false; }

				if( result != 0 ) { return false; }

				//Set index and address
				aCurrentWriteAddress += FlashMemory_SMCU4.AdressStep;

				aWriteIndex += FlashMemory_SMCU4.AdressStep;
			}

			return true;
		}
		#endregion
		#endregion
		#region Setting BIT handling

		/// <summary>
		/// Writes which tests had been executed; Should only happen for executed tests
		/// </summary>
		/// <param name="theExecutedTests"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override Result WriteExecutedSetUpSteps(Dictionary<SetUpSteps, Boolean> theExecutedTests)
		{
			// Merges the given flags over the current ones, taken from the cache or the machine,
			// with the given values winning. It then packs them into bits, where bit n stands for
			// the step with value n and negative values are skipped. Steps 0 and 3 true give 1 + 8
			// = 9. The counter is set and written, and the cache is cleared even when writing
			// failed.
			Dictionary<SetUpSteps, Boolean> theTestsReadFromMachine;
			Result theReadResult = this.ReadExecutedSetUpSteps(out theTestsReadFromMachine);
			if (theReadResult != Result.OK)
			{
				return theReadResult;
			}
			if (theTestsReadFromMachine == null)
			{
				theTestsReadFromMachine = new Dictionary<SetUpSteps, Boolean>();
			}

			//Now combine
			foreach (KeyValuePair<SetUpSteps, Boolean> aPair in theExecutedTests)
			{
				if (theTestsReadFromMachine.ContainsKey(aPair.Key))
				{
					theTestsReadFromMachine[aPair.Key] = aPair.Value;
				}
				else
				{
					theTestsReadFromMachine.Add(aPair.Key, aPair.Value);
				}
			}

			Dictionary<Int32, Boolean> theValues = new Dictionary<Int32, Boolean>();
			Int32 maxInt = -1;
			foreach (SetUpSteps anEnumValue in Enum.GetValues(typeof(SetUpSteps)))
			{
				if ((Int32)anEnumValue >= 0)
				{
					Boolean isTrue = false;
					if (theTestsReadFromMachine.ContainsKey(anEnumValue) && theTestsReadFromMachine[anEnumValue])
					{
						isTrue = true;
					}

					theValues.Add((Int32)anEnumValue, isTrue);

					maxInt = Math.Max(maxInt, (Int32)anEnumValue);
				}
			}

			// exponent doubles per step value, so value n contributes 2^n; only 32 bits fit in
			// this UInt32 number.
			UInt32 currentNumber = 0;
			UInt32 exponent = 1;
			for (Int32 exponentTemp = 0; exponentTemp <= maxInt; exponentTemp++)
			{
				if (theValues.ContainsKey(exponentTemp) && theValues[exponentTemp])
				{
					currentNumber += exponent;
				}
				exponent *= 2;
			}

			Result aSetResult = this.SetCounter(Counters.SetUpSteps, currentNumber);
			if (aSetResult != Result.OK)
			{
				return aSetResult;
			}

			// Written through the controller's FlashMemory with false, which in this class's
			// override leaves HaveCountersBeenRead unchanged.
			aSetResult = this.m_Pritalio.FlashMemory.WriteCounters(false);

			// Clearing the cache makes the next read go to the machine, so it returns what was
			// actually written.
			this.m_LastReadSetUpStepResult = null;
			return aSetResult;
		}

		/// <summary>
		/// Writes which test had been executed; Should only happen for executed tests
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override Result WriteExecutedSetUpStep(SetUpSteps theStep, bool theSucceeded)
		{
			// Wraps one step in a dictionary so the merge in WriteExecutedSetUpSteps keeps every
			// other stored flag.
			Dictionary<SetUpSteps, Boolean> theValues = new Dictionary<SetUpSteps, Boolean>();
			theValues.Add(theStep, theSucceeded);
			return this.WriteExecutedSetUpSteps(theValues);
		}

		/// <summary>
		/// Searches for the data
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override Result ReadExecutedSetUpSteps(out Dictionary<SetUpSteps, Boolean> theExecutedTests)
		{
			return this.readExecutedSetUpSteps(out theExecutedTests, false);
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		protected Result readExecutedSetUpSteps(out Dictionary<SetUpSteps, Boolean> theExecutedTests, Boolean theForceReading )
		{
			// Reads the counter when forced or when no cache exists, and otherwise copies the
			// cache. Callers always get a new dictionary, so changing it never touches the cache.
			if (theForceReading || this.m_LastReadSetUpStepResult == null)
			{
				theExecutedTests = new Dictionary<SetUpSteps, bool>();

				UInt32 theCounterValue;
				Result theResult = this.GetCounter(Counters.SetUpSteps, out theCounterValue);
				if (theResult != Result.OK)
				{
					return theResult;
				}

				foreach (SetUpSteps anEnum in Enum.GetValues(typeof(SetUpSteps)))
				{
					Int32 theInt = (Int32)anEnum;
					if (theInt >= 0)
					{
						// Bit test by arithmetic: subtracting value % 2^n clears the lower bits,
						// then % 2^(n+1) clears the higher ones. For counter 9: n=3 gives 9-1=8
						// and 8 % 16 = 8 > 0, so set; n=1 gives 9-1=8 and 8 % 4 = 0, so clear; n=0
						// skips the subtraction and 9 % 2 = 1, so set.
						UInt32 theValueLower = theCounterValue;
						UInt32 theBase = ExactPow(2, (UInt32)theInt);
						if (theInt > 0)
						{
							theValueLower = theValueLower - (theValueLower % theBase);
						}
						theBase *= 2;
						theValueLower = theValueLower % theBase;

						if (theValueLower > 0)
						{
							theExecutedTests.Add(anEnum, true);
						}
						else
						{
							theExecutedTests.Add(anEnum, false);
						}
					}
				}

				//Saves data internally so FlashMemory does not have to be accesed again
				if (theExecutedTests != null && theExecutedTests.Count > 0)
				{
					// The cache is stored only when at least one non-negative step exists;
					// otherwise every call reads the machine again.
					this.m_LastReadSetUpStepResult = new Dictionary<SetUpSteps, bool>();
					foreach (KeyValuePair<SetUpSteps, Boolean> anItem in theExecutedTests)
					{
						this.m_LastReadSetUpStepResult.Add(anItem.Key, anItem.Value);
					}
				}

				return Result.OK;
			}
			else
			{
				theExecutedTests = new Dictionary<SetUpSteps, Boolean>();
				foreach (KeyValuePair<SetUpSteps, Boolean> anItem in this.m_LastReadSetUpStepResult)
				{
					theExecutedTests.Add(anItem.Key, anItem.Value);
				}
				return Result.OK;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		private UInt32 ExactPow( UInt32 theBase, UInt32 theUpperNumber )
		{
			// Recursive power with one UInt32 multiplication per level; ExactPow(2, 3) =
			// ((1·2)·2)·2 = 8.
			if( theUpperNumber == 0 )
			{
				return 1;
			}
			return ExactPow( theBase, theUpperNumber - 1 ) * theBase;
		}
		#endregion
		#region Counter handling

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override Result WriteConnectionChecksum(Boolean theIsCheckValidity, ref UInt64 theValueToWrite)
		{
			// This and the counter methods below pass straight to m_Counter.
			return m_Counter.WriteConnectionChecksum(theIsCheckValidity, ref theValueToWrite);
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override Result GetCounter( Counters theCounter, out UInt32 theValue )
		{
			return m_Counter.GetCounter( theCounter, out theValue );
		}

		/// <summary>
		/// A new raw buffer is started before the counters are read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override Result ReadCounters()
		{
			//Clear remembered read data
			this.m_LastRawTextFromMachine = new StringBuilder();

			//Read data
			return m_Counter.ReadCounters();
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override Result SetCounter( Counters theCounter, UInt32 theValue )
		{
			return m_Counter.SetCounter( theCounter, theValue );
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		internal override Result WriteCounters(Boolean isForceNewReadingAtNextOperation)
		{
			// HaveCountersBeenRead is reset after the write whatever the write returned.
			Result theResult = m_Counter.WriteCounters();
			if (isForceNewReadingAtNextOperation)
			{
				m_Counter.HaveCountersBeenRead = false;
			}
			return theResult;
		}
		#endregion
	}
}
