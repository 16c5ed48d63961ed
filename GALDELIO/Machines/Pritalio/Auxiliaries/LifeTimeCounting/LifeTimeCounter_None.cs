using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.Common;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting
{
    /// <summary>
    /// Class for not using lifetime couting.
    /// </summary>
    [ComVisible(false)]
    public class LifeTimeCounter_None : LifeTimeCounter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="thePritalio">The underlfying Pritalio.</param>
        /// <exception cref="ArgumentNullException">is thrown if <paramref name="thePritalio"/> is null.</exception>
        public LifeTimeCounter_None(PritalioController thePritalio)
            :base(thePritalio)
        { }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="theControlToInvoke"></param>
        /// <param name="theOwner"></param>
        /// <returns>DialogResult.OK.</returns>
        public override DialogResult ShowDialog(Control theControlToInvoke, IWin32Window theOwner)
        {
            return DialogResult.OK;
        }

        /// <summary>
        /// Returns always TimeSpan(0).
        /// </summary>
        /// <param name="theOperatingTime">The time that the machine was on in hours.</param>
        /// <returns>The result of the call</returns>
        public override Result GetMachineOperatingTime(out TimeSpan theOperatingTime)
        {
            // The out value is set to zero even though the call reports failure, so callers must
            // check the result before using it.
            theOperatingTime = new TimeSpan(0);
            return Result.FAILURE_CANNOT_BE_EXECUTED;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <returns></returns>
        public override Result ReadValues()
        {
            return Result.FAILURE_CANNOT_BE_EXECUTED;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <returns></returns>
        public override Result WriteValues()
        {
            return Result.FAILURE_CANNOT_BE_EXECUTED;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <returns>FAILURE_CANNOT_BE_EXCUTED</returns>
        public override Result ReadTemperatureFromMachine(Temperatures theTemperature, out double theValue_C)
        {
            // Absolute zero serves as the value when no temperature can be read.
            theValue_C = ABSOLUTE_ZERO_TEMPERATURE_C;
            return Result.FAILURE_CANNOT_BE_EXECUTED;
        }

        /// <summary>
        /// This method is not supported.
        /// </summary>
        /// <returns>Result.OK.</returns>
        public override Result ReadAndUpdateTemperatures()
        {
            // Reports OK while doing nothing, so periodic update loops do not treat the missing
            // counter as an error.
            return Result.OK ;
        }

    }
}
