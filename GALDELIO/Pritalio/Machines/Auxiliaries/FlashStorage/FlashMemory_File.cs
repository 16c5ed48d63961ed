using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage
{
	/// <summary>
	/// Class that will handle the storage of all data within files.
	/// </summary>
	/// <remarks>
	/// This class is for usage of the storage for debug purposes only.
	/// </remarks>
	public class FlashMemory_File : FlashMemory
	{
		public FlashMemory_File(PritalioController thePritalio)
		    : base(thePritalio)
		{
		}

	    ulong m_ChecksumValidSettingsCopied;

	    #region Methods
		/// <summary>
		/// Reads settings from a file chosen by the user.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ReadSettingsFromMachineMemory(bool theForceReadingFromFile)
		{
            OpenFileDialog aFileDialog = null;

            do
            {
                // check if we have to read the data at all
                if (isReadingNecessary() || theForceReadingFromFile)
                {
                    // if the user does not force it, inform him that there are no valid settings
                    if (! theForceReadingFromFile)
                    {
                        m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.NoSettingsValidOnMachine, Core.Client.IContracts.Enumerations.Type.InfoType.Warning);
                    }

                    aFileDialog = new OpenFileDialog();
                    if (aFileDialog.ShowDialog() != DialogResult.OK ||
                        string.IsNullOrEmpty(aFileDialog.FileName))
                    {
                        // read settings from file was not successful, obviously
                        return Result.Failed;
                    }

                    // The extension is matched with case sensitivity, so ".BM" or ".CPRO" files
                    // fall through to Failed.
                    if (aFileDialog.FileName.EndsWith(".bm"))
                    {
    					return proceedImportOfBMFile(aFileDialog.FileName);
                    }

                    if (aFileDialog.FileName.EndsWith(".cpro"))
                    {
    					return proceedImportOfCProFile(aFileDialog.FileName);
                    }

                    // else read settings from file was not successful, obviously
                    return Result.Failed;
                }

            } while (false);

			// we want to leave the defaults, we are loading them already
			return Result.OK;
		}

		/// <summary>
		/// This method will try to load the settings from the machine, interpret it as *.bm file and proceed accordingly.
		/// </summary>
		/// <param name="theFileName">The BM file name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Result proceedImportOfBMFile(string theFileName)
		{
			// CR 244763 allow machine settings over all GALDELIO family members
            if (theFileName.ToLower().Contains(m_Pritalio.ShortMachineName.ToLower()) == false && m_Pritalio.IsVirtual == false) 
            {
            	return Result.Failed;
            }
            else
            {
    			// those are the machine settings supported from the machine
    			String aMachineSettingsPath = Path.GetDirectoryName(theFileName);

    			PritalioTypes aMachineType = m_Pritalio.MachineType;

    			Settings aBMImportedSettings = BoardmasterSettingsConverter.SyncCurrentSettingsWithBMFile(aMachineType, aMachineSettingsPath, m_Pritalio.PritalioSettings);
    			// The imported settings replace the current ones only when validation against the
    			// current settings succeeds; otherwise the machine keeps its settings and Failed
    			// is returned.
    			bool success = BoardmasterSettingsConverter.ValidateSettings(aBMImportedSettings, m_Pritalio.PritalioSettings);

    			if (success)
    			{
    				// welcome to the progress!
    				m_Pritalio.PritalioSettings = aBMImportedSettings;

    				// as we might load tool information from BM file, we have to do it overtly again (and the checksum logic needs it!)
    				if (m_Pritalio.ToolController != null && ! string.IsNullOrEmpty(m_Pritalio.PritalioSettings.TLSFile))
    				{
    					m_Pritalio.ToolController.LoadToolHolderMagazineSettings(true);
    				}

    				// as we overwrite the existing machine's settings, write the connection checksum
    				WriteConnectionChecksum(false, ref m_ChecksumValidSettingsCopied);

    				return Result.OK;
    			}

    			return Result.Failed;
            }
		}

		/// <summary>
		/// This method will try to load the settings from the machine, interpret it as *.CPro file and proceed accordingly.
		/// </summary>
		/// <param name="theFileName">The CPro file name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Result proceedImportOfCProFile(string theFileName)
		{
            // CR 244763 allow machine settings over all GALDELIO family members
            if (theFileName.Contains(m_Pritalio.ShortMachineName) == false) 
            {
                return Result.Failed;
            }

			Result aResult = Result.OK;
			StreamReader aStream = null;

			try
			{
				aStream = new StreamReader(theFileName);
				// Checksum 0 marks the data as coming from a file, so the machine synchronization
				// data is left untouched.
				aResult = ReadSettingsFromStream(aStream, 0);
			}
			catch(Exception aException)
			{
				// The stream is closed both here and in finally; StreamReader tolerates a second
				// Close.
				UIHelper.ServiceExceptionMessage(this, aException, "The file {0} is no valid settings file.", new object[] { theFileName});

				if (aStream != null)
				{
					aStream.Close();
				}

				// A reader that cannot be opened ends here with FileFormatNotValid, while
				// deserialization errors are already turned into that result inside
				// ReadSettingsFromStream.
				return Result.FileFormatNotValid;
			}
			finally
			{
				if (aStream != null)
				{
					aStream.Close();
				}
			}

			return aResult;
		}

		/// <summary>
		/// Reads settings (including machine type, serial number) from the specified XML-stream (*.cpro-file).
		/// </summary>
		/// <param name="theStream">The stream from which the settings are to be read.</param>
		/// <param name="theChecksum">The connection checksum belonging to the settings (0 if read from a file).</param>
		/// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result ReadSettingsFromStream(TextReader theStream, ulong theChecksum)
		{
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SettingsToWriteToMachine));
				SettingsToWriteToMachine aReadValues = (SettingsToWriteToMachine)serializer.Deserialize(theStream);
				aReadValues.Pritalio = m_Pritalio;

				// A checksum of 0 marks a file read; only a nonzero checksum marks the values as
				// read from the machine and updates the synchronization data.
				if (theChecksum > 0)
				{
					aReadValues.HasSuccesfullyReadFromMachine = true;
				}

				Result aValidationResult = aReadValues.SynchronizeValuesToMachine();

				// identify possible header failures at read operation of settings
				if (theChecksum > 0)
				{
					if (aValidationResult != Result.OK)
					{
                        // On failed validation the checksum is still recorded, but with empty
                        // version and serial number.
                        m_Pritalio.PritalioSettings.MachineSynchronization.SetData(theChecksum, string.Empty, string.Empty);
					}
					else
					{
                        string aSerialNumberOnMachineDevice = string.Empty;

                        Result result = m_Pritalio.DeviceInfo.GetMachineSerialNumber(ref aSerialNumberOnMachineDevice);

                        // if false, we should have a message for the MsrLog already
                        if (result != Result.OK)
						{
                            // A failed serial number query must not stop the synchronization data
                            // from being stored, so an empty serial number is used instead.
                            aSerialNumberOnMachineDevice = string.Empty;
						}

                        m_Pritalio.PritalioSettings.MachineSynchronization.SetData(theChecksum, aReadValues.SoftwareVersion, aSerialNumberOnMachineDevice);
					}
				}

				// save the correct default settings
				if (m_Pritalio.PritalioSettings.SaveSettings() != Result.OK)
				{
					m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.SavingSettingsFailed, Core.Client.IContracts.Enumerations.Type.InfoType.Error);
				}
			}
			catch (Exception)
			{
				return Result.FileFormatNotValid;
			}

			return Result.OK;
		}

		/// <summary>
		/// Reads settings from the machine itself.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result ReadSettingsFromMachineMemory()
		{
			return ReadSettingsFromMachineMemory(false);
		}

		/// <summary>
		/// This method checks if the data within the machine settings superior class differs from the data we have read in the past.
		/// This method is used to determine, if it is necessary to read the FRAM memory again.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isReadingNecessary()
		{
			// we have to read it again if data is missing or the checksum differs
			if ((object)m_Pritalio == null || 									// CR 175963 Error in InitPritalio, Pritalio could be possibly null, but we have to read its settings 
				m_Pritalio.PritalioSettings == null ||
				m_Pritalio.PritalioSettings.LifeTimeData == null ||
				m_Pritalio.PritalioSettings.LifeTimeData.ConnectionChecksum != m_ChecksumValidSettingsCopied
				)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Writes settings to the machine itself.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result WriteSettingsToMachineMemory()
        {
            FolderBrowserDialog aFolderBrowser = new FolderBrowserDialog();
            aFolderBrowser.Description = TranslationController.tr("Select the folder to write the machine settings to.", this);
            if (aFolderBrowser.ShowDialog() == DialogResult.OK)
            {
			    SettingsToWriteToMachine aSettings = new SettingsToWriteToMachine(m_Pritalio);
				XmlSerializer serializer = new XmlSerializer(typeof(SettingsToWriteToMachine));
				StringWriter writer = new StringWriter();
				
				// Serialize the settings on the syncro machine and write it to a file.
				serializer.Serialize(writer, aSettings);
				
				writer.Flush();

				string aString = writer.ToString();

				// The whole XML is built in memory first and written in one step.
				writeMachineSettingsToFile(aString, aFolderBrowser.SelectedPath);
				
				return Result.OK;
			}

			// A cancelled folder dialog yields NoFilePath and writes nothing.
			return Result.NoFilePath;
		}
		
		/// <summary>
		/// Writes a file on the local harddisk with the given content.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void writeMachineSettingsToFile(string aContentString, string aTargetFolderPath)
        {
            StreamWriter aStreamWriter = null;

            try
            {
                String aSerialNumber;

                if (m_Pritalio == null || m_Pritalio.PritalioSettings == null ||
                    string.IsNullOrEmpty(m_Pritalio.PritalioSettings.SerialNumber))
                {
                    // Without a serial number a compact timestamp takes its place, so repeated
                    // exports still get distinct names.
                    aSerialNumber = String.Format("NoSerialNumber_{0}", Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime));
                }
                else
                {
                    aSerialNumber = m_Pritalio.PritalioSettings.SerialNumber;
                }

                // Example of the name pattern:
                // <folder>\MachineSettings_<ShortMachineName>_<serial>_<time>.cpro; the time part
                // keeps earlier exports from being overwritten.
                String aFileName = String.Format("{0}\\{1}_{2}_{3}_{4}.cpro", new object[] { aTargetFolderPath, "MachineSettings", m_Pritalio.ShortMachineName, aSerialNumber, Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime) });
                aStreamWriter = new StreamWriter(aFileName);
                aStreamWriter.Write(aContentString);
                aStreamWriter.Flush();
                aStreamWriter.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (aStreamWriter != null)
                {
                    aStreamWriter.Close();
                }
            }
        }

		#region - Connection checksum area -
		/// <summary>
		/// Used to write the connection checksum directly as needed.
		/// </summary>
		/// <param name="theCheckValidity">Indicates, if the checksum should be set to 0.</param>
		/// <param name="theValueToWrite">The value that is to be written.</param>
		/// <returns>Status information regarding the operation performed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result WriteConnectionChecksum(Boolean theCheckValidity, ref ulong theValueToWrite)
		{
		    if (m_Pritalio.SupportsUsingExternalSettingsFile)
		    {
		        // When the machine supports an external settings file, the stored checksum is
		        // taken from the field and theValueToWrite is ignored, so the BM import stores the
		        // field's own value and isReadingNecessary sees a match afterwards.
		        m_Pritalio.PritalioSettings.LifeTimeData.ConnectionChecksum = (uint)m_ChecksumValidSettingsCopied;
		    }
		    else
		    {
		        m_Pritalio.PritalioSettings.LifeTimeData.ConnectionChecksum = (uint)theValueToWrite;
		    }

		    m_Pritalio.PritalioSettings.SaveSettings();
			return Result.OK;
		}

		#endregion - Connection checksum area -

		#region - DummyArea -
		/// <summary>
		/// Attempts to write the device class to flash and reads it back afterwards. Compares if the two values are identical.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void TestFileWrite()
		{
		}


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteDummyDataToMachine()
		{
        }

		#endregion - DummyArea -

		#region - MachineSettings area -
		/// <summary>
		/// Deletes the settings to/from the machine memory.
		/// </summary>
		/// <returns><see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Result DeleteSettingsInMachineMemory()
		{
			// have to overwrite it because of interface definition but we want to keep the settings :-)
			return Result.OK;
		}
		#endregion - MachineSettings area -
		
		#region - RestoreInformation -
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Core.Client.IContracts.Enumerations.Result ReadRestoreInformationFromMachine(
			out RestoreConfiguration theConfiguration, out bool isDataFound)
		{
			// No restore data exists in file storage; callers see OK with isDataFound false and a
			// null configuration.
			theConfiguration = null;
			isDataFound = false;

			return Result.OK;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Core.Client.IContracts.Enumerations.Result WriteRestoreInformationToMachineMemory(string theRestoreInformation)
        {
            return Result.NotImplemented;
        }

		#endregion

		#region - Setup Mode -
		/// <summary>
		/// Reads the state of set up steps that have been performed.
		/// </summary>
		/// <param name="theExecutedTests">Returns the steps and their state (passed or not)</param>
		/// <returns>Result of operation</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result ReadExecutedSetUpSteps(out Dictionary<SetUpSteps, Boolean> theExecutedTests)
		{
			// The out parameter must be assigned, so callers receive null along with
			// NotImplemented.
			theExecutedTests = null;
			return Result.NotImplemented;
		}
	
		/// <summary>
		/// Writes executed set-up steps to the machine memory.
		/// This method should only be used internally on initialization of setup measures.
		/// </summary>
		/// <param name="theExecutedTests">The executed tests.</param>
		/// <returns>
		/// 	<see cref="Result"/>
		/// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result WriteExecutedSetUpSteps(Dictionary<SetUpSteps, Boolean> theExecutedTests)
		{
			return Result.NotImplemented;
		}

		/// <summary>
		/// Writes an executed set-up step to the machine memory.
		/// </summary>
		/// <param name="theStep">The executed step.</param>
		/// <param name="theSucceeded">Indicates if the step succeeded.</param>
		/// <returns>
		/// 	<see cref="Result"/>
		/// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result WriteExecutedSetUpStep(SetUpSteps theStep, Boolean theSucceeded)
		{
			return Result.NotImplemented;
		}
		#endregion
	
		#region - Counters -
		/// <summary>
		/// Reads the current counter values.
		/// </summary>
		/// <returns>Status information regarding the operation performed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadCounters()
		{
			return Result.NotImplemented;
		}

		/// <summary>
		/// Sets the desired counter value.
		/// </summary>
		/// <param name="theCounter">The counter to change</param>
		/// <param name="theValue">The new counter value</param>
		/// <returns>Status information regarding the operation performed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result SetCounter(Counters theCounter, UInt32 theValue)
		{
			return Result.NotImplemented;
		}

		/// <summary>
		/// Gets a counter value from the affected counter struct.
		/// </summary>
		/// <param name="theCounter">The counter to read.</param>
		/// <param name="theValue">Return value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		internal override GALDELIO.Core.Client.IContracts.Enumerations.Result GetCounter(Counters theCounter, out uint theValue)
		{
			// Callers must check the result, since 0 is returned only because the out parameter
			// must be set.
			theValue = 0;
			return Result.NotImplemented;
		}

		/// <summary>
		/// Writes all counters into the FRAM as requested in the with parameter theCounters.
		/// </summary>
		/// <remarks>
		/// This method is (in V53) triggered when the program aborts to prevent the loss of the counter benefit.
		/// </remarks>
		/// <param name="isForceNewReadingAtNextOperation">Indicates if the sum functionality should imply reading the fram counters.</param>
		/// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result WriteCounters(Boolean isForceNewReadingAtNextOperation)
		{
			return Result.NotImplemented;
		}

		#endregion - Counters -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Core.Client.IContracts.Enumerations.Result RestoreState()
        {
            return Result.NotImplemented;
        }
        #endregion
    }
}
