using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// Camera whose images are processed by an image-processing plug-in.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Camera_IP : CameraController
    {
        protected Camera_IP(Machine2D theMachine)
            : base(theMachine)
        {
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

        public abstract bool KeepToolInClamp { get; set; }

        public abstract void CopySettingsToWorkingFolder();

        public abstract void OverwriteWithDefaultSettings();

        public abstract Result RemoveToolIfNecessary();

        public abstract Result RemoveToolIfNecessary(Point2D thePosition);

        protected abstract override CameraOperationController2DBase createCameraOpController();

        protected abstract void createIPManager();

        protected abstract Result executeInitCamera();

        protected abstract bool executeSettingsHandling(string theIniFile);

        protected abstract string getDefaultCamParamsName();

        internal abstract string getSettingsFileLocation();
    }
}
