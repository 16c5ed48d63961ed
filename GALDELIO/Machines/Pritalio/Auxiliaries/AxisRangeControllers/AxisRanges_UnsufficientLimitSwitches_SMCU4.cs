using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Machine;
using Point3D = GALDELIO.Core.Utility.Point3D;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers
{
	/// <summary>
	/// Class for MicroCutter C600
	/// </summary>
	[ComVisible(false)]
	public class AxisRanges_UnsufficientLimitSwitches_SMCU4 : AxisRanges
	{
        /// <summary>
        /// Default values.
        /// </summary>
        protected Point3D m_DefaultValues;

        /// <summary>
		/// CTOR
		/// </summary>
		/// <param name="thePritalio">MillingMachine (from where this can be derived as well)</param>
        public AxisRanges_UnsufficientLimitSwitches_SMCU4(PritalioController thePritalio, Point3D theDefaultMaxPoint)
            : base(thePritalio)
		{
            // The point is deep-copied, so later changes to the caller's object do not shift the
            // limits. A null point throws here.
            m_DefaultValues = (Point3D) theDefaultMaxPoint.DeepCopy();
		}

        #region overrides

        /// <summary>
        /// Gets the hard clip limits from the default values
        /// </summary>
        /// <param name="thePoint">Reference to the point to contain limits</param>
        /// <returns>Result</returns>
        public override Result GetHardClipLimits(ref Point3D thePoint)
        {
            // A fresh copy replaces the caller's reference on every call, so modifying the
            // returned point never changes the stored defaults. The call always succeeds.
            thePoint = (Point3D)m_DefaultValues.DeepCopy();
            return Result.NoError;
        }

        /// <summary>
        /// Activates/Deactivates the firmware clipping.
        /// WARNING: With the SMCU 4 board / Stepper controller, this does not and should not work.
        /// </summary>
        /// <param name="theAxis">Axis to control</param>
        /// <param name="theIsOff">if off or on</param>
        /// <returns>Result </returns>
        public override Result ControlSoftFrame(Axis theAxis, bool theIsOff)
        {
            // This does nothing but reports success, so callers toggling the soft frame carry on
            // as if it had been applied.
            return Result.NoError;
        }

        /// <summary>
        /// This machine does not support measuring the measuring range.
        /// </summary>
        /// <returns>false</returns>
        public override bool IsMeasuringRangePossible()
        {
            // Callers should check this before trying to measure the range, because only the fixed
            // defaults are available.
            return false;
        }

        /// <summary>
		/// Set Z axis switch state.
        /// Not supported with the SMCU4 controller boards.
		/// </summary>
		/// <param name="theState">State of switch.</param>
		/// <returns>NotSupported</returns>
        public override Result SetZLimitSwitch(SwitchState theState)
        {
            // Unlike ControlSoftFrame, this reports NotSupported, so callers must handle a
            // non-NoError result here.
            return Result.NotSupported;
        }
        #endregion
	}
}
