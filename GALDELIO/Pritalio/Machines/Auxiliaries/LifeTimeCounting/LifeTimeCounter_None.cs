using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting
{
    /// <summary>
    /// Implements LifeTimeCounter without any implemented functionality.
    /// Can be used to get some rudimentary functionality to a machine without implementing "ReadAndUpdateTemperatures()" or other functionality that is not
    /// actually needed.
    /// </summary>
	[ComVisible(false)]
    public class LifeTimeCounter_None : LifeTimeCounter
    {
        #region [Constructor]

        /// <summary>
        /// See <see cref="GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting.LifeTimeCounter">base class</see> for a detailed description
        /// </summary>
        public LifeTimeCounter_None(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #endregion

        #region [ILifeTimeCounter-Overridings]

        /// <summary>
        /// Unimplemented - shows nothing and always returns OK
        /// </summary>
        public override DialogResult ShowDialog(Control theControlToInvoke, IWin32Window theOwner)
        {
            // Nothing is shown, so callers proceed as if the user had confirmed.
            return System.Windows.Forms.DialogResult.OK;
        }

        public override Result GetMachineOperatingTime(out TimeSpan theOperatingTime)
        {
            // The zero time only fills the out parameter; the Unknown_Error result marks it as
            // invalid.
            theOperatingTime = new TimeSpan( 0 );
            // Always fails, because this counter has no operating time to report.
            return Result.Unknown_Error;
        }

        public override Result ReadValues()
        {
            // Always fails, so callers do not treat defaults as values read from the machine.
            return Result.Unknown_Error;
        }

        public override Result WriteValues()
        {
            // Always fails; nothing is written to the machine.
            return Result.Unknown_Error;
        }

        public override Result ReadTemperatureFromMachine(Temperatures theTemperature, out double theValue_C)
        {
            // The -273.15 sentinel matches what CounterToTemperature returns for an empty counter.
            theValue_C = -273.15;
            return Result.Unknown_Error;
        }

        public override Result ReadAndUpdateTemperatures()
        {
            // Reports success so periodic temperature updates do not raise errors on machines
            // without sensors.
            return Result.No_Error;
        }

        #endregion
    }
}
