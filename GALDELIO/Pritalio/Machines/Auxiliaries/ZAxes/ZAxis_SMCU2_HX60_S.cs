using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries;

using GALDELIO.Core.Utility;

using GALDELIO.Core.Client.IContracts.Enumerations;
using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes
{
    /// <summary>
    /// Height axis for one machine model; every capability below is fixed and does not depend on
    /// the machine state.
    /// </summary>
    public class ZAxis_SMCU2_HX60_S : ZAxis_Pritalio
    {
        #region constructor

        /// <Summary>
        /// public constructor - takes a reference to the pritalio controller object
        /// </Summary>
        /// <param name="thePritalio"></param>
        public ZAxis_SMCU2_HX60_S(PritalioController thePritalio) : base(thePritalio)
        {
        }
        #region required override

        public override bool IsIn25DMode
        {
            // Fixed to false, so this axis is never handled as a 2.5D axis.
            get { return false; }
        }

        /// <summary>
        /// moves the axis up to max position
        /// </summary>
        /// <returns></returns>
        public override Result MoveToMax()
        {
            // Returns OK without moving the axis, so callers get success even though the position
            // is unchanged.
            return Result.OK;
        }

        public override bool IsFullAxis
        {
            get { return true; }
        }

        /// <summary>
        /// gets the axis code of the Z axis for this pritalio
        /// </summary>
        public override ID.AxisID ZAxisCode
        {
            get { return ID.AxisID.ZAxisID; }
        }

        public override bool SupportsSpeedAndAcceleration
        {
            get { return true; }
        }
        /// <summary>
        /// switches the limit switches; only one state is supported
        /// </summary>
        /// <param name="theState"></param>
        /// <returns></returns>
        public override Result EnableLimitSwitches(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
        {
            switch (theState)
            {
                case GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.OFF:
                    // Only OFF is accepted, and it returns OK without sending anything to the
                    // hardware.
                    return Result.OK;
                default:
                    // Any other state, including ON, reports E_NOT_IMPLEMENTED rather than failing
                    // silently.
                    return Result.E_NOT_IMPLEMENTED;
            }
        }

        /// <summary>
        /// measures the z axis size
        /// </summary>
        /// <param name="theZ_mm"></param>
        /// <returns></returns>
        public override Result MeasureAxisSizeZ(ref double theZ_mm)
        {
            // Uses the shared base-class routine, which writes the measured size into theZ_mm.
            return executeMeasureAxisSizeZ(ref theZ_mm);
        }
        #endregion
        #endregion
    }
}
