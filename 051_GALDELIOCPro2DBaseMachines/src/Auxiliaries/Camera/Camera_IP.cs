using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using Infrastructure;
using JallaNex;
using ValmeVan;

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

        public abstract void CopySettingsToWorkingFolder();

        protected abstract override CameraOperationController2DBase createCameraOpController();

        protected abstract void createIPManager();

        protected abstract bool executeSettingsHandling(string theIniFile);

        protected abstract string getDefaultCamParamsName();

        internal abstract string getSettingsFileLocation();
        protected IIPManager m_ipman;

        /// <summary>The image-processing manager of the camera plug-in; null until it is created.</summary>
        public IIPManager Ipman
        {
            get { return m_ipman; }
        }

        protected IImgChain m_actImgChain;

        public IImgChain ActiveImageChain
        {
            get { return m_actImgChain; }
        }

        private ImageSettingsController m_ImageSettings;

        public override ImageSettingsController ImageSettings
        {
            get
            {
                if (m_ImageSettings == null)
                {
                    m_ImageSettings = new ImageSettingsController(this);
                }
                return m_ImageSettings;
            }
        }

        public override bool IsCameraInitialized
        {
            get
            {
                if (m_ipman == null || !m_ipman.Initialized)
                {
                    return false;
                }
                return m_IsCameraInitialized;
            }
        }

        public override Result ClearOverlay()
        {
            if (!IsCameraInitialized)
            {
                return Result.NOT_CONNECTED;
            }
            m_ipman.ClearOverlays();
            return Result.SUCCEEDED;
        }

        public override int ShowCircleOverlay(int theId, double theCircleDiameter)
        {
            if (!IsCameraInitialized || !m_CameraView.Visible)
            {
                Result result = ShowCameraDialog(m_CameraDialogOwner, true);
                if (result != Result.SUCCEEDED)
                {
                    return 9999;
                }
            }
            double[] drawCircleDiams = m_ipman.IPGraphics.DrawCircleDiams;
            if (theId >= drawCircleDiams.Length)
            {
                m_ipman.IPGraphics.AddDrawCircle(theCircleDiameter);
            }
            else
            {
                m_ipman.IPGraphics.DrawCircleDiams[theId] = theCircleDiameter;
            }
            return 0;
        }

        public override Result GetROISize(out Point2D theROISize_mm)
        {
            if (!IsCameraInitialized || m_actImgChain == null || ((IImgAcquisition)m_actImgChain).CameraDisconnected)
            {
                theROISize_mm = new Point2D(0.0, 0.0);
                return Result.NOT_INITIALIZED;
            }
            try
            {
                double aX = 0.0, aY = 0.0, aSizeX = 0.0, aSizeY = 0.0;
                if (((IImgAcquisition)m_actImgChain).GetROI_WorldCoord(ref aX, ref aY, ref aSizeX, ref aSizeY) != 0)
                {
                    theROISize_mm = new Point2D(0.0, 0.0);
                    return Result.ErrorInvalidParameter;
                }
                theROISize_mm = new Point2D(aSizeX, aSizeY);
                return Result.SUCCEEDED;
            }
            catch (Exception)
            {
                theROISize_mm = new Point2D(0.0, 0.0);
                return Result.Exception;
            }
        }

        private bool m_NextCrosshairOperation = true;

        /// <summary>
        /// m_NextCrosshairOperation always holds the opposite of the state just applied.
        /// </summary>
        public Result SwitchCrosshair()
        {
            if (!IsCameraInitialized)
            {
                return Result.NOT_CONNECTED;
            }
            m_ipman.IPGraphics.DrawCrosshair = m_NextCrosshairOperation;
            m_NextCrosshairOperation = !m_NextCrosshairOperation;
            return Result.SUCCEEDED;
        }

        public override Result SetCrosshairState(bool theDoShow)
        {
            if (m_NextCrosshairOperation == theDoShow)
            {
                SwitchCrosshair();
            }
            return Result.SUCCEEDED;
        }

        public override int ImageShow(Control theControl)
        {
            if (m_ipman == null)
            {
                return -1;
            }
            m_ipman.InitDisplayWnd(theControl.Handle, theControl as LANSATO.IImageDisplayControl, true);
            return 0;
        }

        public override int ImageHide()
        {
            if (m_ipman == null)
            {
                return -1;
            }
            int result = m_ipman.StopDisplay();
            m_ipman.StopGrabbingAll();
            return result;
        }

        /// <summary>
        /// Display starts only when grabbing started; otherwise grabbing's error code is returned.
        /// </summary>
        public override int ImageLive()
        {
            if (!IsCameraInitialized || m_actImgChain == null)
            {
                return -1;
            }
            int num = m_ipman.StartGrabbing(m_actImgChain);
            if (num != 0)
            {
                return num;
            }
            return m_ipman.StartDisplay(m_actImgChain);
        }
        private string m_strActImageChainRoleName = string.Empty;

        protected CameraLensType DefaultLensType
        {
            get { return CameraLensType.L_SV_3519; }
        }

        protected void SetActImgChain(string strRoleName)
        {
            if (m_ipman == null)
            {
                return;
            }
            m_actImgChain = m_ipman.GetImageChain(strRoleName);
            if (m_actImgChain == null)
            {
                return;
            }
            m_strActImageChainRoleName = string.Copy(strRoleName);
        }

        /// <summary>
        /// Returns null when the role name is empty, there is no manager, no chain for the role, or
        /// the chain does not expose a parameter-set map.
        /// </summary>
        private IParamSetMapGeneric<CImgChainParams> GetImgChainParamObj(string strRoleName)
        {
            if (string.IsNullOrEmpty(strRoleName) || m_ipman == null)
            {
                return null;
            }
            IImagingPlugin imagingPlugin = m_ipman.GetImageChain(strRoleName) as IImagingPlugin;
            if (imagingPlugin == null)
            {
                return null;
            }
            return imagingPlugin.GetInterface(typeof(IParamSetMapGeneric<CImgChainParams>)) as IParamSetMapGeneric<CImgChainParams>;
        }

        internal override Result LoadCameraParameters(CameraParameterSetTypes theCameraParameterSetTypes)
        {
            if (!IsCameraInitialized)
            {
                return Result.NOT_CONNECTED;
            }
            IParamSetMapGeneric<CImgChainParams> imgChainParamObj = GetImgChainParamObj(m_strActImageChainRoleName);
            if (imgChainParamObj == null)
            {
                return Result.ErrorInvalidParameter;
            }
            string text = string.Empty;
            int numParamSets = imgChainParamObj.NumParamSets;
            if (numParamSets > 0)
            {
                text = imgChainParamObj.ActKey;
            }
            string text2 = CameraParameterSetNameSpecification.GetParameterSetPrefix(theCameraParameterSetTypes);
            if (numParamSets < 1 || string.IsNullOrEmpty(text) || !text.StartsWith(text2))
            {
                string defaultName = CameraParameterSetNameSpecification.GetDefaultName(theCameraParameterSetTypes);
                Result result = LoadCameraParameterSet(defaultName, false);
                if (result != Result.SUCCEEDED)
                {
                    result = CreateCameraParameterSet(defaultName);
                    if (result == Result.SUCCEEDED)
                    {
                        result = LoadCameraParameterSet(defaultName, false);
                    }
                    if (result != Result.SUCCEEDED)
                    {
                        m_Machine.BaseCommunicationController.ShowWarning(SubDialogOwnerControl, string.Format(TranslationController.tr("MSG_{0}_PARAMSET_NOT_FOUND", this), defaultName));
                    }
                }
                return result;
            }
            return Result.SUCCEEDED;
        }

        /// <summary>
        /// A lens other than the default one first tries its own set (name plus lens ending); when
        /// only the base set exists, the lens set is created from it. The returned result is always
        /// that of the base-set load.
        /// </summary>
        public Result LoadCameraParameterSet(string theParameterSetName, bool theForceLoad)
        {
            if (!IsCameraInitialized)
            {
                return Result.NOT_CONNECTED;
            }
            string optionalEndingForParamSet = getOptionalEndingForParamSet();
            if (string.IsNullOrEmpty(optionalEndingForParamSet) || theParameterSetName.EndsWith(optionalEndingForParamSet, StringComparison.InvariantCultureIgnoreCase))
            {
                return activateCameraParameterSet(theParameterSetName, theForceLoad);
            }
            string text = theParameterSetName + optionalEndingForParamSet;
            if (activateCameraParameterSet(text, theForceLoad) == Result.SUCCEEDED)
            {
                return Result.SUCCEEDED;
            }
            Result result2 = activateCameraParameterSet(theParameterSetName, theForceLoad);
            if (result2 == Result.SUCCEEDED && CreateCameraParameterSet(text) == Result.SUCCEEDED)
            {
                activateCameraParameterSet(text, theForceLoad);
            }
            return result2;
        }

        /// <summary>
        /// An empty ending means the lens needs no separate set.
        /// </summary>
        private string getOptionalEndingForParamSet()
        {
            CameraLensType aLensType = m_Machine.Settings2D.Camera.LensType;
            if (aLensType == CameraLensType.Default || aLensType == 0 || aLensType == DefaultLensType)
            {
                return string.Empty;
            }
            return "_" + Enum.GetName(typeof(CameraLensType), aLensType);
        }

        /// <summary>
        /// Without theForceLoad, an already active set of the same name (trailing whitespace
        /// ignored) is not reloaded. On activation, the chain's active ROI becomes the fiducial
        /// search ROI.
        /// </summary>
        private Result activateCameraParameterSet(string theParameterSetName, bool theForceLoad)
        {
            if (!IsCameraInitialized)
            {
                return Result.NOT_CONNECTED;
            }
            try
            {
                IParamSetMapGeneric<CImgChainParams> imgChainParamObj = GetImgChainParamObj(m_strActImageChainRoleName);
                if (imgChainParamObj == null)
                {
                    return Result.ErrorInvalidParameter;
                }
                if (!theForceLoad && imgChainParamObj.ActKey.TrimEnd(new char[0]) == theParameterSetName)
                {
                    return Result.SUCCEEDED;
                }
                if (imgChainParamObj.ActivateParams(theParameterSetName) != IImgChainErrors.CAMCTRL_NOERR)
                {
                    return Result.ErrorInvalidParameter;
                }
                if (m_CameraView != null)
                {
                    m_CameraView.CurrentCameraParameterSet = theParameterSetName;
                }
                Rect2D rect2D;
                if (ImageSettings.GetActiveROI(out rect2D) == Result.OK && rect2D != null && SearchController != null)
                {
                    SearchController.FiducialSearchConfig.SearchROI = rect2D;
                }
                return Result.SUCCEEDED;
            }
            catch (Exception)
            {
                return Result.Exception;
            }
        }

        public Result CreateCameraParameterSet(string theParameterSetName)
        {
            if (!IsCameraInitialized)
            {
                return Result.NOT_CONNECTED;
            }
            IParamSetMapGeneric<CImgChainParams> imgChainParamObj = GetImgChainParamObj(m_strActImageChainRoleName);
            if (imgChainParamObj == null)
            {
                return Result.ErrorInvalidParameter;
            }
            int num = imgChainParamObj.AddDefaultParamSet(theParameterSetName);
            if (num != IImgChainErrors.CAMCTRL_NOERR)
            {
                m_Machine.BaseCommunicationController.ExecuteMessageWithDataNeeded(this, SubDialogOwnerControl, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.ERROR, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.MessageWithDataType.ErrorAddingParamset, theParameterSetName, num);
                return Result.ErrorInvalidParameter;
            }
            if (imgChainParamObj.SaveParams(theParameterSetName) != IImgChainErrors.CAMCTRL_NOERR)
            {
                return Result.ErrorInvalidParameter;
            }
            return Result.SUCCEEDED;
        }
    }
}
