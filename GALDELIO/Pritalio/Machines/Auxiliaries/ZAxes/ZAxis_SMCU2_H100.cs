/*
 * Z axis variant driven on Z2 that reports itself as a full axis without 2.5D mode or speed and
 * acceleration support. Its movement checks and MoveToMax always report success. Limit switches
 * are set by a formatted MotionIO script command. Axis measurement turns the switches off, runs
 * the base measurement and then turns them back on.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes
{
    public class ZAxis_SMCU2_H100 : ZAxis_Pritalio
    {
        public override bool IsIn25DMode => false;


        public ZAxis_SMCU2_H100(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Reports success without moving the axis.
        /// </summary>
        public override Result MoveToMax()
        {
            return Result.Success;
        }
        public override bool IsFullAxis => true;

        public override ID.AxisID ZAxisCode => ID.AxisID.Z2;

        protected override bool getUseMaxZ2AsMaxValue()
        {
            return true;
        }

        public override bool SupportsSpeedAndAcceleration => false;

        public override Result EnableLimitSwitches(State.SwitchState theState)
        {
            int waitCnt = 0;

            Result result;

            // Disabled formats 3 into the command, and every other state formats 0.
            switch (theState)
            {
                case State.SwitchState.Disabled:
                    waitCnt = 3;
                    break;
                default:
                    waitCnt = 0;
                    break;
            }

            result = m_Pritalio.MotionIO.PutScriptCommand(string.Format(MIOCommand.LimitSwitches, waitCnt));

            // Any failure from the script command is reported as ErrorEnablingLimitSwitches, so
            // the MotionIO result is not passed on.
            if (result != Result.Success)
            {
                return Result.ErrorEnablingLimitSwitches;
            }

            return Result.Success;
        }

        public override Result MeasureAxisSizeZ(ref double theZ_mm)
        {
            Result progressStatus;
            Result result;

            // If disabling fails, no measurement runs and that error is returned. theZ_mm is then
            // left as it was.
            progressStatus = EnableLimitSwitches(State.SwitchState.Disabled);
            if (progressStatus != Result.Success)
            {
                return progressStatus;
            }

            result = base.executeMeasureAxisSizeZ(ref theZ_mm);

            // The result of re-enabling is ignored, so the caller gets only the measurement result
            // even if the switches stay disabled.
            EnableLimitSwitches(State.SwitchState.Enabled);

            return result;
        }

        /// <summary>
        /// Every target position inside the working area is accepted.
        /// </summary>
        protected override Result isMovementAllowedInsideWorkingArea(double thePositionToMoveTo_mm)
        {
            return Result.Success;
        }

        /// <summary>
        /// Every target position outside the working area is accepted as well.
        /// </summary>
        protected override Result isZMovementAllowedOutsideWorkingArea(double thePositionToMoveTo_mm)
        {
            return Result.Success;
        }
    }
}
