#region using

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System.Diagnostics;
using System.Runtime.InteropServices;
#endregion

namespace GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers
{
    /// <summary>
    /// This class implements the interface for those machines that have no limit switches to detect 
    /// the cover open state .
    /// </summary>
    [ComVisible(false)]
    public class AxisRanges_UnsufficientLimitSwitches_SMCU4 : AxisRanges
    {
        /// <summary>
        /// Fixed travel limits in X, Y and Z handed out in place of limits read from the machine; Z
        /// is negative, e.g. 640, 170, -220.
        /// </summary>
        protected Point3D m_DefaultValues = new Point3D(640, 170, -220);

        public AxisRanges_UnsufficientLimitSwitches_SMCU4(PritalioController thePritalio, Point3D theDefaultValues)
            : base(thePritalio)
        {
            m_DefaultValues = theDefaultValues;
        }

        #region Hard Clips

        /// <summary>
        /// Collects the default hardclip configuration from this class.
        /// </summary>
        /// <param name="thePoint">The default point received from the machine.</param>
        /// <returns>Returns Result.COMMANDEXECUTED. If an error occured the error will be reported.</returns>
        public override Result GetHardClipLimits(ref Point3D thePoint)
        {
            // Hands out a deep copy so a caller editing the returned point cannot change the
            // defaults kept in this instance.
            thePoint = (Point3D)this.m_DefaultValues.DeepCopy();
            return Result.COMMANDEXECUTED;
        }

        #endregion

        #region Soft Frame

        /// <summary>
        /// The soft frame is not switched on this machine type.
        /// </summary>
        /// <param name="theAxis">The affected axis.</param>
        /// <param name="theIsOff">True to deactivate the frame, otherwise false.</param>
        /// <returns>Returns Result.COMMANDEXECUTED.</returns>
        public override Result ControlSoftFrame(AxisID theAxis, bool theIsOff)
        {
            // Reports success without touching the frame, so callers that switch the soft frame
            // off and on around a move carry on unchanged.
            return Result.COMMANDEXECUTED;
        }

        /// <summary>
        /// Always false, telling callers that the axis range cannot be measured on this machine and
        /// the defaults above apply.
        /// </summary>
        public override bool IsMeasuringRangePossible()
        {
            return false;
        }
        #endregion

        #region Miscellaneaus

        #region Z-Limit Switch

        /// <summary>
        /// The z-limit switch is not available on this machine type.
        /// </summary>
        /// <param name="theState">Enables or disables the z-limit switch. If false deactivates the switch, otherwise activates the switch.</param>
        /// <returns>Returns Result.FUNCTION_NOT_AVAILABLE.</returns>
        public override Result SetZLimitSwitch(SwitchState theState)
        {
            // Unlike the soft frame, this reports unavailable, so a caller can tell that the
            // z-limit switch was not changed.
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        #endregion

        #endregion

        #region save / recall parameter
        /// <summary>
        /// Forwards the actual driver inValid-frame between axis determination.
        /// </summary>
        /// <param name="theSettings">The settings which are to be sent over the can bus.</param>
        /// <returns>Returns Result.COMMANDEXECUTED. If an error occured the error will be reported.</returns>
        public override Result ForwardSoftFrame(Settings theSettings)
        {
            // Saving the soft frame still goes to the machine, through the motion I/O path, even
            // though switching it is a no-op here.
            return forwardSoftFrameViaMotionIO(theSettings);
        }
        #endregion
}
}
