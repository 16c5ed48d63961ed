using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// Base of the machine cameras: the focus controller and the searches that run on the camera image.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CameraController
    {
        protected Machine2D m_Machine;

        protected CameraController(Machine2D theMachine)
        {
            m_Machine = theMachine;
        }

        internal Machine2D Machine
        {
            get { return m_Machine; }
        }

        protected Focus m_Focus;

        /// <summary>
        /// The camera's view (live image and its operations).
        /// </summary>
        protected ICameraView m_CameraView;

        public ICameraView CameraView
        {
            get { return m_CameraView; }
        }

        protected FiducialSearch m_FiducialSearch;

        protected Imaging_Base m_Imaging;

        /// <summary>
        /// With the axis at theZPosition_mm the camera sees the working area in focus.
        /// </summary>
        public abstract Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn);

        public abstract Focus FocusController { get; }

        public abstract FiducialSearch SearchController { get; set; }

        public abstract Imaging_Base SearchControllerNT { get; set; }

        private CameraOperationController2DBase m_CameraOperationController;

        /// <summary>The machine's controller of the camera dialog's operations, made on first use.</summary>
        public CameraOperationController2DBase CameraOperationController
        {
            get
            {
                if (m_CameraOperationController == null)
                    m_CameraOperationController = createCameraOpController();
                return m_CameraOperationController;
            }
        }

        protected abstract CameraOperationController2DBase createCameraOpController();

        /// <summary>The length unit in which the camera parameters are shown and entered.</summary>
        public GALDELIO.Core.Utility.LengthUnits CameraParametersLengthUnit { get; private set; }

        public void SetCameraParametersLengthUnit(GALDELIO.Core.Utility.LengthUnits theLengthUnit)
        {
            CameraParametersLengthUnit = theLengthUnit;
        }

        /// <summary>
        /// Shuts the camera down (m1: the connection calls it on disconnect and standby); a camera
        /// that holds nothing open has nothing to release.
        /// </summary>
        public virtual Result CloseCamera()
        {
            return Result.OK;
        }
    }
}
