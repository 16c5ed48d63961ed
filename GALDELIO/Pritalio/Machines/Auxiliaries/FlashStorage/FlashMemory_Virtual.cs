/*
 * Stands in for SMCU4 flash storage when no hardware is present, overriding the read, write and
 * restore operations so that none of them reaches a machine. Reads and writes of settings and
 * restore information return Not_Available_Minus_1, reading restore information succeeds with no
 * data, and writing dummy data does nothing.
 */
using GALDELIO.Core.Utility;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage
{
    /// <summary>
    /// Settings memory used without hardware. Reading and writing machine memory report
    /// Not_Available_Minus_1, so nothing is ever persisted.
    /// </summary>
    class FlashMemory_Virtual : FlashMemory_SMCU4
    {
        #region constructor

        /// <summary>
        /// The controller goes only to the base constructor, and this class keeps no state of its
        /// own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlashMemory_Virtual(PritalioController thePritalio) :
            base(thePritalio)
        {
        }

        #endregion //constructor



        #region public functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result ReadSettingsFromMachineMemory()
        {
            return Result.Not_Available_Minus_1;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result WriteSettingsToMachineMemory()
        {
            return Result.Not_Available_Minus_1;
        }


        /// <summary>
        /// Succeeds with no data: callers must check isDataFound before using the configuration,
        /// which is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Result ReadRestoreInformationFromMachine(out RestoreConfiguration theConfiguration, out bool isDataFound)
        {
            theConfiguration = null;
            isDataFound = false;
            // The result is Success_0, unlike the Not_Available_Minus_1 of the other operations,
            // so the result alone does not show that nothing was read.
            return Result.Success_0;
        }

        /// <summary>
        /// The body is empty, so no dummy data is written and there is no result to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void WriteDummyDataToMachine()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result WriteRestoreInformationToMachineMemory(string theRestoreInformation)
        {
            // The restore string is ignored whatever it holds, including null.
            return Result.Not_Available_Minus_1;
        }

        #endregion //public functions

    }
}
