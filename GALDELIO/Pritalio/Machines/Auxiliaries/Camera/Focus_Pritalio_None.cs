using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// Knows methods for auto-focusing the Z-axis
    ///  and for moving the Z-axis to a height that is appropriate for signal detection.
    /// </summary>
    public class Focus_Pritalio_None : Focus_Pritalio
    {
        ///<summary> Constructor </summary>
        public Focus_Pritalio_None(Camera_IP theCamera)
            : base(theCamera)
        {
        }

        ///<inheritdoc/>
        public override Result AutoFocus()
        {
            // The camera cannot focus, so CANCEL is returned instead of a success result, and the
            // Z-axis stays where it is.
            return Result.CANCEL;
        }

        ///<inheritdoc/>
        public override Result AutoFocusAroundFocusHeight(double theSearchInterval_mm)
        {
            return Result.CANCEL;
        }

        ///<inheritdoc/>
        public override Result MoveToAutoFocus(double theMinPos_mm, double theMaxPos_mm, double theStartIntervalLength_mm, double theTargetIntervalLength_mm)
        {
            // The position and interval bounds are neither checked nor used, so even an empty or
            // inverted range gives CANCEL.
            return Result.CANCEL;
        }

        ///<inheritdoc/>
        public override Result MoveToFocusHeight(double theOffset_mm)
        {
            return Result.CANCEL;
        }

        /// <summary>
        /// Every focus request here returns Result.CANCEL without moving the Z-axis or measuring
        /// anything. The search points and main focus point are ignored, so this measurement gives
        /// no distance.
        /// </summary>
        internal override Result MeasureCurrentFocusDistanceToSurface_mm(List<Point2D> theSearchStartPoints, Point2D theMainFocusPoint)
        {
            return Result.CANCEL;
        }
    }
}
