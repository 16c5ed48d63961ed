/*
 * Declares the flash-storage contract that each controller variant implements: reading, writing
 * and deleting settings and restore data, tracking which set-up steps ran, keeping counters and
 * writing a connection checksum, each reporting through a Result. The base class only holds the
 * controller that derived classes use to reach the machine, plus the two marker strings that frame
 * a written configuration block.
 */
using GALDELIO.Machines.Pritalio.Machine;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio.Common;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Core.Utility;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage
{
    [ComVisible(false)]
    public abstract class FlashMemory
    {
        /// <summary>
        /// Derived classes read this field at call time; no null check is made when it is assigned
        /// here or through the Pritalio setter.
        /// </summary>
        protected PritalioController m_Pritalio = null;
        public PritalioController Pritalio
        {
            set { m_Pritalio = value; }
            get { return m_Pritalio; }
        }

        /// <summary>
        /// Opens the head line of a written configuration block; FlashMemory_None puts it first in
        /// the head text.
        /// </summary>
        internal const string StartBlock = "---PritalioConfig---";
        /// <summary>
        /// Marks the closing line of a block; FlashMemory_None pads it with '|' to 50 characters.
        /// </summary>
        internal const string FinalBlock = "---FinalBlock---";

         
        /// <summary>
        /// The controller may be replaced later through Pritalio; derived classes read m_Pritalio
        /// at call time.
        /// </summary>
        protected FlashMemory(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
        }

        internal abstract void TestFileWrite();

        internal abstract void WriteDummyDataToMachine();
        internal abstract Result ReadRestoreInformationFromMachine(out RestoreConfiguration theConfiguration, out bool isDataFound);
        internal abstract Result ReadSettingsFromMachineMemory();
        public abstract Result WriteSettingsToMachineMemory();
        internal abstract Result DeleteSettingsInMachineMemory();
        public abstract Result WriteRestoreInformationToMachineMemory(string theRestoreInformation);

        public abstract Result ReadExecutedSetUpSteps(out Dictionary<SetUpSteps, bool> theExecutedTests);

        public abstract Result WriteExecutedSetUpSteps(Dictionary<SetUpSteps, bool> theExecutedTests);

        public abstract Result WriteExecutedSetUpStep(SetUpSteps theStep, bool theSucceeded);

        /// <summary>
        /// theValueToWrite is passed by ref, so an implementation can hand a value back to the
        /// caller.
        /// </summary>
        internal abstract Result WriteConnectionChecksum(bool theCheckValidity, ref ulong theValueToWrite);

        internal abstract Result ReadCounters();

        internal abstract Result SetCounter(Counters theCounter, uint theValue);

        internal abstract Result GetCounter(Counters theCounter, out uint theValue);

        internal abstract Result WriteCounters(bool isForceNewReadingAtNextOperation);
    }
}
