using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// The camera of a machine without camera: nothing is in focus, the searches find nothing.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Camera_None : CameraController
    {
        public Camera_None(Machine2D theMachine)
            : base(theMachine)
        {
            m_Imaging = new Imaging_None();
        }

        public override Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn)
        {
            theIsIn = false;
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        public override Focus FocusController
        {
            get { return m_Focus; }
        }

        public override FiducialSearch SearchController
        {
            get { return m_FiducialSearch; }
            set { m_FiducialSearch = value; }
        }

        public override Imaging_Base SearchControllerNT
        {
            get { return m_Imaging; }
            set { m_Imaging = value; }
        }

        protected override CameraOperationController2DBase createCameraOpController()
        {
            return null;
        }
    }
}
