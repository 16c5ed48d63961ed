using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using static GALDELIO.Pritalio.Machines.Common.ConnectionDescription;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
    /// <summary>
    /// Serves one controller board: it has no standby or wake-up, and each connection step hook
    /// below always succeeds.
    /// </summary>
    public class Connection_SMCU3 : Connection_Common
    {
        public Connection_SMCU3(PritalioController thePritalio)
            : base(thePritalio)
        { }

        /// <summary>
        /// Standby and wake-up return NotSupported, so callers must not rely on hibernating this
        /// board.
        /// </summary>
        public override Result DeviceStandby()
        {
            return Result.NotSupported;
        }

        public override Result DeviceWakeUp()
        {
            return Result.NotSupported;
        }

        #region Init Pritalio

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Checks wether the executed steps of the connecting are in right order,
        /// to achieve a proper and complete connection.
        /// </summary>
        /// <Date>03.08.2012 10:08:38</Date>
        /// ------------------------------------------------------------------------
        protected override Result checkExecutedSteps()
        {
            // Always OK, so step order is never rejected for this board.
            return Result.OK;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Prepare lighting for connection
        /// </summary>
        /// <Date>24.10.2012 11:39:11</Date>
        /// ------------------------------------------------------------------------
        protected override Result prepareLightInConnection()
        {
            // Always OK, so lighting preparation never stops the connection.
            return Result.OK;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Special adaption for firmware with different tuning settings
        /// </summary>
        /// <Date>31.07.2012 10:14:57</Date>
        /// ------------------------------------------------------------------------
        protected override Result adaptSettingsToFWVersion()
        {
            // Always OK, so no firmware-specific settings adaptation is done for this board.
            return Result.OK;
        }

        #endregion
    }
}
