/*
 * Routes axis-range operations for this controller family through the machine's MotionIO script
 * interface. Hard clip limits and soft-frame forwarding are handed to base-class MotionIO helpers.
 * Switching a soft frame sends two script commands per axis: an on/off setting, then that axis's
 * control script. Derived classes supply the rest.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers
{
    [ComVisible(false)]
    public abstract class AxisRanges_SMCU2 : AxisRanges
    {
        protected AxisRanges_SMCU2(PritalioController thePritalio)
            : base(thePritalio)
        { }

        /// <summary>
        /// thePoint is filled in by reference by the base MotionIO helper; its Result is passed
        /// back unchanged.
        /// </summary>
        public override Result GetHardClipLimits(ref Point3D thePoint)
        {
            return getHardClipLimitsViaMotionIO(ref thePoint);
        }

        /// <summary>
        /// For X, Y, Z and Z1, the on/off command is sent first and the axis control script second.
        /// The control script is sent even when the first command fails. Any other axis returns
        /// INVALID before any command is sent.
        /// </summary>
        public override Result ControlSoftFrame(AxisID theAxis, bool theIsOff)
        {
            Result aResult = Result.INVALID;
            Result aScriptResult = Result.INVALID;

            switch (theAxis)
            {
                case AxisID.X:
                    if (theIsOff)
                        aResult = m_Pritalio.MotionIO.PutScriptCommand("SOFTFRAME_AXIS X OFF");
                    else
                        aResult = m_Pritalio.MotionIO.PutScriptCommand("SOFTFRAME_AXIS X ON");

                    aScriptResult = m_Pritalio.MotionIO.PutScriptCommand("ControlSoftFrameX");
                    break;

                case AxisID.Y:
                    if (theIsOff)
                        aResult = m_Pritalio.MotionIO.PutScriptCommand("SOFTFRAME_AXIS Y OFF");
                    else
                        aResult = m_Pritalio.MotionIO.PutScriptCommand("SOFTFRAME_AXIS Y ON");

                    aScriptResult = m_Pritalio.MotionIO.PutScriptCommand("ControlSoftFrameY");
                    break;

                case AxisID.Z:
                    // Z and Z1 build their on/off command through the protected helpers below,
                    // which derived classes can also call.
                    aResult = scriptCommandForControlSoftFrameAxisZ(theIsOff);
                    aScriptResult = m_Pritalio.MotionIO.PutScriptCommand("ControlSoftFrameZ");
                    break;

                case AxisID.Z1:
                    aResult = scriptCommandForControlSoftFrameAxisZ1(theIsOff);
                    aScriptResult = m_Pritalio.MotionIO.PutScriptCommand("ControlSoftFrameZ1");
                    break;

                default:
                    return Result.INVALID;
            }

            // Any failure from either command is reported as NOINIT, not the original code. For
            // example, OK then an error gives NOINIT; only OK from both gives OK.
            if (aResult != Result.OK)
                return Result.NOINIT;

            if (aScriptResult != Result.OK)
                return Result.NOINIT;

            return Result.OK;
        }

        /// <summary>
        /// theIsOff true sends the OFF form, false the ON form; the MotionIO result is returned as
        /// is.
        /// </summary>
        protected Result scriptCommandForControlSoftFrameAxisZ(bool theIsOff)
        {
            if (theIsOff)
                return m_Pritalio.MotionIO.PutScriptCommand("SOFTFRAME_AXIS Z OFF");

            return m_Pritalio.MotionIO.PutScriptCommand("SOFTFRAME_AXIS Z ON");
        }

        protected Result scriptCommandForControlSoftFrameAxisZ1(bool theIsOff)
        {
            if (theIsOff)
                return m_Pritalio.MotionIO.PutScriptCommand("SOFTFRAME_AXIS Z1 OFF");

            return m_Pritalio.MotionIO.PutScriptCommand("SOFTFRAME_AXIS Z1 ON");
        }

        /// <summary>
        /// Reported as possible for every instance of this type, with no check of machine state.
        /// </summary>
        public override bool IsMeasuringRangePossible()
        {
            return true;
        }

        /// <summary>
        /// The whole job is handed to the base MotionIO helper.
        /// </summary>
        public override Result ForwardSoftFrame(Settings theSettings)
        {
            return forwardSoftFrameViaMotionIO(theSettings);
        }
    }
}
