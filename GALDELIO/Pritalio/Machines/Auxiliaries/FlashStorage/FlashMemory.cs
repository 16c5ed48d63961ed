using System.Collections.Generic;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage
{
    /// <summary>
    /// Base class for flash configuration function on machine.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class FlashMemory
    {
        #region myProperties

        /// <summary>
        /// Marker text that opens a plain settings block in the stored data; readers locate the
        /// settings by matching this exact string, so changing it leaves data already on a machine
        /// unfound.
        /// </summary>
        internal const string StartBlock = "---PritalioConfig---";
        /// <summary>
        /// Marker for the compressed form of the settings block; it must differ from the plain
        /// marker so a reader can tell which decoding the block needs.
        /// </summary>
        internal const string StartZipBlock = "---PritalioZipConfig---";
        /// <summary>
        /// Final block
        /// </summary>
        internal const string FinalBlock = "---FinalBlock---";

        /// <summary>
        /// Contains a instance to the current pritalio
        /// </summary>
        protected PritalioController m_Pritalio;

        /// <summary>
        /// Specifies if checksum differs
        /// </summary>
        protected bool myChecksumDiffers;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the current pritalio.
        /// </summary>
        /// <returns>Returns a instance to the current pritalio</returns>
        public PritalioController Pritalio
        {
            get { return m_Pritalio; }
            // No null check: derived classes read the controller through this field, so a null set
            // here reaches them unchanged.
            set { m_Pritalio = value; }
        }
    
        /// <summary>
        /// Gets a value indicating whether the checksum differs.
        /// </summary>
        /// <returns>Specifies if checksum differs</returns>
        public bool ChecksumDiffers
        {
            // Read-only from outside; only derived classes set the flag, when a checksum they
            // compare does not match.
            get { return myChecksumDiffers; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="thePritalio">The pritalio.</param>
        protected FlashMemory(PritalioController thePritalio)
        {
            // The controller is kept as given, and may be replaced later through the Pritalio
            // property.
            m_Pritalio = thePritalio;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Tests the file write.
        /// </summary>
        internal abstract void TestFileWrite();

        /// <summary>
        /// Writes the dummy data to machine.
        /// </summary>
        internal abstract void WriteDummyDataToMachine();

        /// <summary>
        /// Reads the restore information from machine.
        /// </summary>
        /// <param name="theConfiguration">The configuration.</param>
        /// <param name="isDataFound">Specifies if data is found</param>
        /// <returns>Returns a result</returns>
        internal abstract Result ReadRestoreInformationFromMachine(out RestoreConfiguration theConfiguration,
            out bool isDataFound);


        /// <summary>
        /// Reads the settings from the machine to memory.
        /// </summary>
        public abstract Result ReadSettingsFromMachineMemory();

        /// <summary>
        /// Writes the settings to the machine memory.
        /// </summary>
        public abstract Result WriteSettingsToMachineMemory();

        /// <summary>
        /// Deletes the settings in the machine memory
        /// </summary>
        /// <returns>Returns a result</returns>
        internal abstract Result DeleteSettingsInMachineMemory();

        /// <summary>
        /// Writes the restore information to machine memory.
        /// </summary>
        /// <param name="theRestoreInformation">The restore information.</param>
        /// <returns>Returns a result</returns>
        public abstract Result WriteRestoreInformationToMachineMemory(string theRestoreInformation);

        /// <summary>
        /// Reads the executed set up steps.
        /// </summary>
        /// <param name="theExecutedTests">The executed tests.</param>
        /// <returns>Returns a result</returns>
        public abstract Result ReadExecutedSetUpSteps(out Dictionary<SetUpSteps, bool> theExecutedTests);

        /// <summary>
        /// Writes the executed set up steps.
        /// </summary>
        /// <param name="theExecutedTests">The executed tests.</param>
        /// <returns>Returns a result</returns>
        public abstract Result WriteExecutedSetUpSteps(Dictionary<SetUpSteps, bool> theExecutedTests);

        /// <summary>
        /// Writes the executed single set up step.
        /// </summary>
        /// <param name="theStep">The step.</param>
        /// <param name="theSucceeded">Specifies if step is succeeded.</param>
        /// <returns>Returns a result</returns>
        public abstract Result WriteExecutedSetUpStep(SetUpSteps theStep, bool theSucceeded);

        /// <summary>
        /// Writes a checksum based on the connection data to the machine's NV-RAM.
        /// If CheckValidity is true - the method will first read the NV-RAM and compare the checksum. If they match, the NV-RAM will not be written.
        /// </summary>
        /// <param name="theCheckValidity">Causes the method to read the checksum from NV-RAM and compare it to the one it generates.</param>
        /// <param name="theValueToWrite">Contains the checksum to write.</param>
        /// <returns>See list of returned values.</returns>
        internal abstract Result WriteConnectionChecksum(bool theCheckValidity, ref ulong theValueToWrite);

        /// <summary>
        /// Reads the counters and write to variable.
        /// </summary>
        internal abstract Result ReadCounters();

        /// <summary>
        /// Sets the counter.
        /// </summary>
        /// <param name="theCounter">The counter.</param>
        /// <param name="theValue">The value.</param>
        internal abstract Result SetCounter(Counters theCounter, uint theValue);

        /// <summary>
        /// Gets the counter.
        /// </summary>
        /// <param name="theCounter">The counter.</param>
        /// <param name="theValue">The value.</param>
        internal abstract Result GetCounter(Counters theCounter, out uint theValue);

        /// <summary>
        /// Writes the counters to flash
        /// </summary>
        internal abstract Result WriteCounters(bool isForceNewReadingAtNextOperation);

        /// <summary>
        /// Restores the state of the machine after a
        /// power failure.
        /// </summary>
        public abstract Result RestoreState();
        #endregion
    }
}
