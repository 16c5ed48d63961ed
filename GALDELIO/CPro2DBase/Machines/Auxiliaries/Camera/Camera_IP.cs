using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using Infrastructure;
using DeviceError;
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
            return Result.OK;
        }

        public override int ShowCircleOverlay(int theId, double theCircleDiameter)
        {
            if (!IsCameraInitialized || m_CameraView == null || !m_CameraView.Visible)
            {
                Result result = ShowCameraDialog(m_CameraDialogOwner, true);
                if (result != Result.OK)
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
            if (!IsCameraInitialized || m_actImgChain == null || m_actImgChain.CameraDisconnected)
            {
                theROISize_mm = new Point2D(0.0, 0.0);
                return Result.NOT_INITIALIZED;
            }
            try
            {
                double aX = 0.0, aY = 0.0, aSizeX = 0.0, aSizeY = 0.0;
                if (m_actImgChain.GetROI_WorldCoord(ref aX, ref aY, ref aSizeX, ref aSizeY) != 0)
                {
                    theROISize_mm = new Point2D(0.0, 0.0);
                    return Result.ErrorInvalidParameter;
                }
                theROISize_mm = new Point2D(aSizeX, aSizeY);
                return Result.OK;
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
            return Result.OK;
        }

        public override Result SetCrosshairState(bool theDoShow)
        {
            if (m_NextCrosshairOperation == theDoShow)
            {
                SwitchCrosshair();
            }
            return Result.OK;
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
            int grabResult = m_ipman.StartGrabbing(m_actImgChain);
            if (grabResult != 0)
            {
                return grabResult;
            }
            return m_ipman.StartDisplay(m_actImgChain);
        }
        private string m_strActImageChainRoleName = string.Empty;

        /// <summary>
        /// Opens the plug-in's settings dialog of the active image chain, owned by the main form; a camera not
        /// yet initialised is initialised first, as when its image is shown.
        /// </summary>
        public override Result ShowSettings()
        {
            Result aRes = InitCamera();
            if (aRes != Result.OK)
            {
                return aRes;
            }
            ICamCtrlSettingsDlg aDialog = m_ipman.GetCamCtrlSettingsDlg(m_strActImageChainRoleName);
            if (aDialog != null)
            {
                aDialog.OpenSettingsDlg(m_Machine.MainApplicationForm);
            }
            return Result.OK;
        }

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
            string prefix = CameraParameterSetNameSpecification.GetParameterSetPrefix(theCameraParameterSetTypes);
            if (numParamSets < 1 || string.IsNullOrEmpty(text) || !text.StartsWith(prefix))
            {
                string defaultName = CameraParameterSetNameSpecification.GetDefaultName(theCameraParameterSetTypes);
                Result result = LoadCameraParameterSet(defaultName, false);
                if (result != Result.OK)
                {
                    result = CreateCameraParameterSet(defaultName);
                    if (result == Result.OK)
                    {
                        result = LoadCameraParameterSet(defaultName, false);
                    }
                    if (result != Result.OK)
                    {
                        m_Machine.BaseCommunicationController.ShowWarning(SubDialogOwnerControl, string.Format(TranslationController.tr("MSG_{0}_PARAMSET_NOT_FOUND", this), defaultName));
                    }
                }
                return result;
            }
            return Result.OK;
        }

        /// <summary>
        /// A lens other than the default one first tries its own set (name plus lens ending); when
        /// only the base set exists, the lens set is created from it. The returned result is always
        /// that of the base-set load.
        /// </summary>
        public override Result LoadCameraParameterSet(string theParameterSetName, bool theForceLoad)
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
            if (activateCameraParameterSet(text, theForceLoad) == Result.OK)
            {
                return Result.OK;
            }
            Result baseActivateResult = activateCameraParameterSet(theParameterSetName, theForceLoad);
            if (baseActivateResult == Result.OK && CreateCameraParameterSet(text) == Result.OK)
            {
                activateCameraParameterSet(text, theForceLoad);
            }
            return baseActivateResult;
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
                    return Result.OK;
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
                return Result.OK;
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
            int addResult = imgChainParamObj.AddDefaultParamSet(theParameterSetName);
            if (addResult != IImgChainErrors.CAMCTRL_NOERR)
            {
                m_Machine.BaseCommunicationController.ExecuteMessageWithDataNeeded(this, SubDialogOwnerControl, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.ERROR, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.MessageWithDataType.ErrorAddingParamset, theParameterSetName, addResult);
                return Result.ErrorInvalidParameter;
            }
            if (imgChainParamObj.SaveParams(theParameterSetName) != IImgChainErrors.CAMCTRL_NOERR)
            {
                return Result.ErrorInvalidParameter;
            }
            return Result.OK;
        }
        /// <summary>
        /// Closing an uninitialised camera counts as success. The "disconnecting" message always
        /// ends in the finally, with the same status even when an exception occurred.
        /// </summary>
        public override Result CloseCamera()
        {
            if (m_ipman == null || !IsCameraInitialized)
            {
                m_IsCameraInitialized = false;
                return Result.OK;
            }
            if (m_CameraView != null && m_CameraView.InvokeRequired)
            {
                object invokeResult = m_CameraView.Invoke(new Func<Result>(CloseCamera));
                return invokeResult is Result ? (Result)invokeResult : Result.Exception;
            }
            try
            {
                m_IsCameraInitialized = false;
                m_Machine.BaseCommunicationController.ExecuteTemporaryMessageNeeded(this, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type.WaitWhileDisconnectingCamera, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Status.Starting);
                m_actImgChain = null;
                m_strActImageChainRoleName = string.Empty;
                m_ipman.DeInit();
                m_IsImageShownHere = false;
                // Forces a collection so the released camera objects are finalised now rather
                // than later.
                GC.Collect();
                return Result.OK;
            }
            catch (Exception)
            {
                return Result.Exception;
            }
            finally
            {
                m_Machine.BaseCommunicationController.ExecuteTemporaryMessageNeeded(this, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type.WaitWhileDisconnectingCamera, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Status.Succeeded);
            }
        }

        /// <summary>
        /// CAMCTRL_NOERR gives an empty container, so listeners that check Count &gt; 0 do nothing.
        /// </summary>
        protected CErrorContainer GenerateErrorCont(int eErr, string strAddInfo)
        {
            CErrorContainer cErrorContainer = new CErrorContainer();
            if (eErr != IImgChainErrors.CAMCTRL_NOERR)
            {
                cErrorContainer.AddErr(new CError(string.Format("{0} {1}", IImgChainErrors.get_Description(eErr), strAddInfo), IError.ELevel.EL_ERROR, eErr, "IImgChainControl", DateTime.Now, -1, "Camera_IP.cs"));
            }
            return cErrorContainer;
        }

        /// <summary>
        /// When the connection is lost, the camera settings dialog is closed and the camera shut
        /// down. The handler re-enters itself on the UI thread first, because CloseCamera touches
        /// forms.
        /// </summary>
        protected void OnLPKFIPError(IErrorContainer error)
        {
            if (error.Count > 0u)
            {
                Form anInvokable = m_Machine.MainApplicationForm;
                if (anInvokable != null && !anInvokable.IsDisposed && anInvokable.InvokeRequired)
                {
                    anInvokable.Invoke(new Action<IErrorContainer>(OnLPKFIPError), error);
                    return;
                }
                int code = error.Errors[0].Code.Code;
                if (code == IImgChainErrors.IMGGRAB_CONNECTION_LOST)
                {
                    if (m_actImgChain != null)
                    {
                        m_ipman.GetCamCtrlSettingsDlg(m_strActImageChainRoleName).CloseSettingsDlg();
                    }
                    CloseCamera();
                }
                Trace.TraceError("Camera: {0} {1}", code, error.Errors[0].Descr);
            }
        }

        protected void OnLPKFIPInfo(IErrorContainer error)
        {
            // Only the first entry of the container is reported.
            if (error.Count > 0u)
            {
                Trace.TraceInformation("Camera: {0} {1}", error.Errors[0].Code.Code, error.Errors[0].Descr);
            }
        }

        /// <summary>
        /// Lists the names of the stored parameter sets of the type; without an initialised camera
        /// there are none.
        /// </summary>
        internal Result getParameterSets(CameraParameterSetTypes theType, out int theKeyCount, out List<string> theKeys)
        {
            theKeyCount = 0;
            theKeys = new List<string>();
            if (!IsCameraInitialized)
            {
                return Result.ErrorInvalidParameter;
            }
            int keyCount = 0;
            int loadResult = -1;
            IParamSetMapGeneric<CImgChainParams> imgChainParamObj = GetImgChainParamObj(m_strActImageChainRoleName);
            if (theType == CameraParameterSetTypes.FiducialSearch)
            {
                loadResult = (m_ipman.FiducialSearchParamMap.LoadAllParams(ref keyCount) != IImageOpBaseErrors.IMGOP_NOERR) ? -1 : 0;
            }
            else if (theType == CameraParameterSetTypes.Camera && imgChainParamObj != null)
            {
                loadResult = (imgChainParamObj.LoadAllParams(ref keyCount) != IImgChainErrors.CAMCTRL_NOERR) ? -1 : 0;
            }
            if (loadResult != 0)
            {
                theKeyCount = keyCount;
                return Result.ErrorInvalidParameter;
            }
            for (int i = 0; i < keyCount; i++)
            {
                string text = theType == CameraParameterSetTypes.FiducialSearch ? m_ipman.FiducialSearchParamMap[i] : imgChainParamObj[i];
                // A key ends at its first NUL character.
                int anEnd = string.IsNullOrEmpty(text) ? -1 : text.IndexOf('\0');
                if (anEnd >= 0)
                {
                    text = text.Substring(0, anEnd);
                }
                if (!string.IsNullOrEmpty(text))
                {
                    theKeys.Add(text);
                }
            }
            theKeyCount = theKeys.Count;
            return Result.OK;
        }

        /// <summary>
        /// Loads "default" when it exists, otherwise the first set; with no sets at all (or
        /// listing fails), "default" is created but not activated.
        /// </summary>
        protected void initCameraParameters()
        {
            int keyCount;
            List<string> list;
            if (getParameterSets(CameraParameterSetTypes.Camera, out keyCount, out list) != Result.OK || keyCount == 0)
            {
                CreateCameraParameterSet("default");
                return;
            }
            LoadCameraParameterSet(list.Contains("default") ? "default" : list[0], true);
        }

        /// <summary>
        /// If no circle-finder sets load, a "Default" set is added, saved and reloaded. The first
        /// key is then always the one activated.
        /// </summary>
        public override Result InitFindCirclesParams()
        {
            return initParams(m_ipman.CircleFinderParamMap);
        }

        /// <summary>
        /// Like InitFindCirclesParams, for the edge-blob parameter sets.
        /// </summary>
        public Result InitEdgeBlobParams()
        {
            return initParams(m_ipman.EdgeBlobOpParamMap);
        }

        private Result initParams<T>(IParamSetMapGeneric<T> theMap)
        {
            try
            {
                int keyCount = 0;
                if (theMap.LoadAllParams(ref keyCount) != IImageOpBaseErrors.IMGOP_NOERR || keyCount <= 0)
                {
                    string text = "Default";
                    if (theMap.AddDefaultParamSet(text) != IImageOpBaseErrors.IMGOP_NOERR
                        || theMap.SaveParams(text) != IImageOpBaseErrors.IMGOP_NOERR
                        || theMap.LoadAllParams(ref keyCount) != IImageOpBaseErrors.IMGOP_NOERR || keyCount <= 0)
                    {
                        return Result.ErrorInvalidParameter;
                    }
                }
                if (theMap.ActivateParams(string.Copy(theMap[0])) != IImageOpBaseErrors.IMGOP_NOERR)
                {
                    return Result.ErrorInvalidParameter;
                }
                return Result.OK;
            }
            catch (Exception)
            {
                return Result.Exception;
            }
        }

        public override Result SaveCameraParameterSet()
        {
            try
            {
                if (!IsCameraInitialized || m_ipman == null)
                {
                    return Result.NOT_INITIALIZED;
                }
                IParamSetMapGeneric<CImgChainParams> imgChainParamObj = GetImgChainParamObj(m_strActImageChainRoleName);
                if (imgChainParamObj == null)
                {
                    return Result.ErrorInvalidParameter;
                }
                string text = imgChainParamObj.ActKey;
                if (!string.IsNullOrEmpty(text))
                {
                    return SaveCameraParameterSet(text);
                }
                text = "default";
                imgChainParamObj.AddDefaultParamSet(text);
                imgChainParamObj.SaveAllParams();
                imgChainParamObj.ActivateParams(text);
                return Result.OK;
            }
            catch (Exception)
            {
                return Result.Exception;
            }
        }

        public Result SaveCameraParameterSet(string theParameterSetName)
        {
            try
            {
                if (m_ipman == null || !IsCameraInitialized)
                {
                    return Result.NOT_INITIALIZED;
                }
                IParamSetMapGeneric<CImgChainParams> imgChainParamObj = GetImgChainParamObj(m_strActImageChainRoleName);
                if (imgChainParamObj == null || imgChainParamObj.SaveParams(theParameterSetName) != IImgChainErrors.CAMCTRL_NOERR)
                {
                    return Result.ErrorInvalidParameter;
                }
                return Result.OK;
            }
            catch (Exception)
            {
                return Result.Exception;
            }
        }

        private Color m_OverlayColor;
        private Color m_CircleOverlayColor;
        private Color m_MeasureOverlayColor;

        public override int SetOverlayColor(Color theColor)
        {
            m_OverlayColor = theColor;
            return syncColors();
        }

        public override int SetCircleOverlayColor(Color theColor)
        {
            m_CircleOverlayColor = theColor;
            return syncColors();
        }

        public override int SetMeasureOverlayColor(Color theColor)
        {
            m_MeasureOverlayColor = theColor;
            return syncColors();
        }

        /// <summary>
        /// Hands the overlay colours to the image processing; a colour never set is yellow.
        /// </summary>
        protected int syncColors()
        {
            if (m_OverlayColor == Color.Empty)
                m_OverlayColor = Color.Yellow;
            if (m_MeasureOverlayColor == Color.Empty)
                m_MeasureOverlayColor = Color.Yellow;
            if (m_CircleOverlayColor == Color.Empty)
                m_CircleOverlayColor = Color.Yellow;
            if (m_ipman == null || m_ipman.IPGraphics == null)
            {
                return -1;
            }
            m_ipman.IPGraphics.ROIColor = m_OverlayColor;
            m_ipman.IPGraphics.CircleColor = m_CircleOverlayColor;
            return 0;
        }
        /// <summary>
        /// Clearing means setting the ROI to the full grab size from (0,0).
        /// </summary>
        public Result RemoveROI()
        {
            if (!IsCameraInitialized)
            {
                return Result.NOT_INITIALIZED;
            }
            try
            {
                IImgAcquisition anAcquisition = m_actImgChain;
                return anAcquisition.SetROI(0, 0, anAcquisition.GrabSizeX, anAcquisition.GrabSizeY) != 0 ? Result.ErrorInvalidParameter : Result.OK;
            }
            catch (Exception)
            {
                return Result.Exception;
            }
        }

        /// <summary>
        /// The ROI goes in as the negated XMin, YMax and the absolute width and height, in world
        /// coordinates. Rect (1,2)-(4,6) gives (-1, 6, 3, 4). A null, void or inverted rectangle
        /// clears the ROI instead.
        /// </summary>
        public Result SetROI(Rect2D theROI_mm)
        {
            if (!IsCameraInitialized)
            {
                return Result.NOT_INITIALIZED;
            }
            try
            {
                if (theROI_mm == null || theROI_mm.IsVoid() || theROI_mm.XMax < theROI_mm.XMin || theROI_mm.YMax < theROI_mm.YMin)
                {
                    return RemoveROI();
                }
                int setRoiResult = m_actImgChain.SetROI_WorldCoord(-1.0 * theROI_mm.XMin, theROI_mm.YMax, Math.Abs(theROI_mm.XMax - theROI_mm.XMin), Math.Abs(theROI_mm.YMax - theROI_mm.YMin));
                return setRoiResult != 0 ? Result.ErrorInvalidParameter : Result.OK;
            }
            catch (Exception)
            {
                return Result.Exception;
            }
        }

        #region calibration factors for the image chains (settings synchronization)
        public override void UpdateCalibrationFactor()
        {
            setCalibrationFactor(m_actImgChain);
        }

        public override void UpdateCalibrationFactorForAll()
        {
            if (m_ipman == null || m_ipman.ImageChainRoleNames == null)
            {
                return;
            }
            foreach (string aRoleName in m_ipman.ImageChainRoleNames)
            {
                setCalibrationFactor(m_ipman.GetImageChain(aRoleName));
            }
        }

        /// <summary>
        /// The chain keeps its calibration data but takes the factors (and the angle, where one is
        /// set) of the active lens calibration.
        /// </summary>
        private void setCalibrationFactor(IImgChain theChain)
        {
            CameraCalibrationSettings aSettings = m_Machine.Settings2D == null || m_Machine.Settings2D.Camera == null ? null : m_Machine.Settings2D.Camera.GetActiveCameraCalibrationSettings();
            IImgCalibration aCalibration = theChain == null ? null : theChain.Calibration;
            if (aSettings == null || aCalibration == null)
            {
                return;
            }
            TCalibData aData = aCalibration.CalibrationData;
            aData.fFactorX = aSettings.FactorX_mm_px;
            aData.fFactorY = aSettings.FactorY_mm_px;
            if (aSettings.Angle.HasValue)
            {
                aData.fCalibAngle = aSettings.Angle.Value;
            }
            aCalibration.SetCalibrationData(aData);
        }
        #endregion

        /// <summary>
        /// Grabs a new image of the active image chain and hands it back as a bitmap (through the
        /// image file writer); null when the camera is not initialized or the grab fails.
        /// </summary>
        public override Image GetCurrentImage()
        {
            if (!IsCameraInitialized || m_actImgChain == null)
                return null;
            EvreBex.SyriZa aGrabbed = m_ipman.GrabNewImage(m_actImgChain, EGrabType.ENew, 5000);
            string aFile = System.IO.Path.GetTempFileName();
            try
            {
                if (aGrabbed == null || !new EvreBex.GALDELIODefImgSerializer("bmp").SaveImage(aGrabbed, aFile))
                    return null;
                using (Bitmap aBitmap = new Bitmap(aFile))
                    return new Bitmap(aBitmap);
            }
            finally
            {
                System.IO.File.Delete(aFile);
            }
        }
    }
}
