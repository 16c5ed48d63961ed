using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.MotionIO;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers
{
    ///<summary>
    /// Pritalio S42 machine specific variant of the axis range controller.
    ///</summary>
    public class AxisRanges_S42 : AxisRanges
    {
        /// <summary>
        /// Constructs the object 
        /// </summary>
        /// <param name="thePritalio">Access to overall machine access needed by baseclass ctor.</param>
        public AxisRanges_S42(PritalioController thePritalio) : base(thePritalio)
        {

        }

        ///<inheritdoc/>
        public override Result GetHardClipLimits(ref Point3D thePoint)
        {
            // The hard clip limits are read from the motion controller, not from local settings.
            return getHardClipLimitsViaMotionIO(ref thePoint);
        }

        ///<inheritdoc/>
        public override bool IsMeasuringRangePossible()
        {
            // Measuring the axis range is always allowed on the S42, with no dependence on machine
            // state or settings.
            return true;
        }

        ///<inheritdoc/>
        public override Result ControlSoftFrame(AxisID theAxis, bool theIsOff)
        {
            // The S42 cannot switch the soft frame for a single axis, so every call reports
            // NotSupported, whatever the axis or flag.
            return Result.NotSupported;
        }

        ///<inheritdoc/>
        public override Result SetZLimitSwitch(SwitchState theState)
        {
            // Z limit switch control is unavailable on the S42; every requested state is rejected
            // with NotSupported.
            return Result.NotSupported;
        }

        ///<inheritdoc/>
        public override Result ForwardSoftFrame(Settings theSettings)
        {
            return forwardSoftFrameViaMotionIO(theSettings);
        }
    }
}
