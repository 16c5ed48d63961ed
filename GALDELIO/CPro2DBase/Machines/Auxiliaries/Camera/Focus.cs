using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public abstract class Focus
    {
        protected CameraController m_Camera;

        protected Focus(CameraController theCamera)
        {
            m_Camera = theCamera;
        }

        /// <summary>
        /// The camera as image-processing camera, if it is one.
        /// </summary>
        protected Camera_IP m_CameraIP
        {
            get { return m_Camera as Camera_IP; }
        }

        public abstract Result AutoFocus();
        public abstract Result AutoFocusAroundFocusHeight(double theSearchInterval_mm);
        internal abstract Result MeasureCurrentFocusDistanceToSurface_mm(List<Point2D> theSearchPoints, Point2D theMainFocusPoint);
        public abstract Result MoveToAutoFocus(double theMinPos_mm, double theMaxPos_mm, double theStartIntervalLength_mm, double theTargetIntervalLength_mm);
        public abstract Result MoveToFocusHeight(double theOffset_mm);
        /// <summary>
        /// Tolerance of focus distance measurement of the image processing (10 um)
        /// </summary>
        protected double AutoFocusTargetPrecision_mm
        {
            get { return 0.01; }
        }

        /// <summary>
        /// Only for fine-tuning and fault-tolerance
        /// </summary>
        internal double AutoFocusRefineInterval_mm
        {
            get { return 0.5; }
        }

        internal double AutoFocusStartInterval_mm
        {
            get { return 0.75; }
        }

        internal int AutoFocusFilterType
        {
            get { return 1; }
        }

        internal int AutoFocusFilterSize
        {
            get { return 7; }
        }

        public event EventHandler<IdAndBoolEventArgs> AllowUserMovements;

        internal void fireAllowUserMovements(bool theAllow)
        {
            // The id is always 0.
            if (AllowUserMovements != null)
                AllowUserMovements(this, new IdAndBoolEventArgs(0, theAllow));
        }

        public Result MoveToFocusHeight()
        {
            return MoveToFocusHeight(0.0);
        }

        public Result AutoFocusAroundFocusHeight()
        {
            return AutoFocusAroundFocusHeight(AutoFocusRefineInterval_mm);
        }

        public Result AutoFocusAround(double theFocusHeight)
        {
            return AutoFocusAround(theFocusHeight, AutoFocusRefineInterval_mm);
        }

        /// <summary>
        /// Move to a particular height near to given focus height position with a distance of
        /// an interval to both the front and back
        /// </summary>
        public Result AutoFocusAround(double theFocusHeight, double theSearchDistance)
        {
            // The search range is the focus height plus or minus the distance, clipped to the soft
            // frame's Z limits. The start interval is half the distance. Example: 12 +- 0.5 gives
            // 11.5..12.5 with a start interval of 0.25.
            double dMinimumZHeight = theFocusHeight - theSearchDistance;
            double dMaximumZHeight = theFocusHeight + theSearchDistance;
            GALDELIO.Core.Utility.Maths.Rect3D aSoftFrame = m_Camera.Machine.Settings2D.Dimensions.SoftFrame_mm;
            if (aSoftFrame != null)
            {
                dMinimumZHeight = Math.Max(dMinimumZHeight, aSoftFrame.ZMin);
                dMaximumZHeight = Math.Min(dMaximumZHeight, aSoftFrame.ZMax);
            }
            return MoveToAutoFocus(dMinimumZHeight, dMaximumZHeight, 0.5 * theSearchDistance, AutoFocusTargetPrecision_mm);
        }

        /// <summary>
        /// Measure the focus distance to the surface starting at a single point
        /// </summary>
        internal Result MeasureCurrentFocusDistanceToSurface_mm(Point2D theSearchStartPoint)
        {
            return MeasureCurrentFocusDistanceToSurface_mm(new List<Point2D> { theSearchStartPoint }, null);
        }
    }
}
