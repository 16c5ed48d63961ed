using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;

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
    }
}
