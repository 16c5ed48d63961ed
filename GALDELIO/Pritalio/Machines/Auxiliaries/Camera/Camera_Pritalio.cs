using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using JallaNex;
using DeviceError;
using ValmeVan;
using CameraOperationController = GALDELIO.Pritalio.Machines.Auxiliaries.Camera.CameraOperationController;
using Rect2D = GALDELIO.Core.Utility.Maths.Rect2D;
using Point2D = GALDELIO.Core.Utility.Point2D;
using Settings_Camera = GALDELIO.CPro2DBase.Machines.Settings.Settings_Camera;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    #region class Camera_Pritalio

    /// <summary>
    /// Implements a class which represents a camera and its functionality
    /// for the Pritalio product line.
    /// </summary>
    public class Camera_Pritalio : Camera_IP
    {
        public Camera_Pritalio(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Gets the FocusController.
        /// </summary>
        public override Focus FocusController
        {
            get
            {
                if (m_Focus == null)
                {
                    if (m_Pritalio.SupportsAutoFocus)
                    {
                        m_Focus = new Focus_Pritalio(this);
                    }
                    else
                    {
                        m_Focus = new Focus_Pritalio_None(this);
                    }
                }

                return m_Focus;
            }
        }

        /// <summary>
        /// Gets the m_Machine-Variable with cast to PritalioController (only for convenient use, may lead to exceptions).
        /// </summary>
        protected PritalioController m_Pritalio
        {
            get
            {
                return m_Machine as PritalioController;
            }
        }

        #region Functions for CameraOperationController

        /// <summary>
        /// Returns a CameraOperationController.
        /// </summary>
        /// <returns></returns>
        protected override CameraOperationController2DBase createCameraOpController()
        {
            return new CameraOperationController(m_Pritalio, m_CameraView);
        }

        #endregion

        #region Functions for pritalio machines

        /// <summary>
        /// Gets or sets a boolean property which describes whether an inserted tool should be kept in it's clamp or not.
        /// </summary>
        private bool myKeepToolInClamp;

        public override bool KeepToolInClamp
        {
            get
            {
                return myKeepToolInClamp;
            }
            set
            {
                myKeepToolInClamp = value;
            }
        }

        /// <summary>
        /// Removes the inserted tool from its tool clamp at the current position of the machine.
        /// </summary>
        /// <returns></returns>
        public override Result RemoveToolIfNecessary()
        {
            // the host application handles the tool itself, except on E44
            if (m_Pritalio.MachineType != PritalioTypes.E44 && m_Pritalio.Host == HostApplication.Caritasys)
            {
                return Result.RES_OK;
            }

            // no tool inserted, nothing to do
            if (m_Pritalio.ToolController.ActiveToolId < 0)
            {
                return Result.RES_OK;
            }

            // Synchronize Machine
            m_Pritalio.SynchronizeMachine();
            // The UI message queue is pumped between two synchronizations so that pending machine
            // events are handled before the clamp state and position are read; the second call
            // picks up whatever the first one left pending.
            Application.DoEvents();
            Thread.Sleep(1);
            m_Pritalio.SynchronizeMachine();

            // The tool is removed at the current machine position, so no travel happens before the
            // clamp check.
            Point2D notCaritasysOrigin = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
            return RemoveToolIfNecessary(notCaritasysOrigin);
        }

        /// <summary>
        /// Removes the inserted tool from its tool clamp, moves to the given position and activates the mechanical head,
        /// unless the tool may be kept in its clamp.
        /// </summary>
        /// <param name="thePosition">Position where the tool is removed [mm]</param>
        /// <returns></returns>
        public override Result RemoveToolIfNecessary(Point2D thePosition)
        {
            // the host application handles the tool itself, except on E44
            if (m_Pritalio.MachineType != PritalioTypes.E44 && m_Pritalio.Host == HostApplication.Caritasys)
            {
                return Result.RES_OK;
            }

            // no tool inserted, nothing to do
            if (m_Pritalio.ToolController.ActiveToolId < 0)
            {
                return Result.RES_OK;
            }

            m_Pritalio.SynchronizeMachine();
            Application.DoEvents();
            Thread.Sleep(1);
            m_Pritalio.SynchronizeMachine();

            // The clamp area spans the soft frame in X and from the soft frame's lower Y limit up
            // to the working area's upper Y limit; a position inside it may keep the tool.
            Rect2D toolClampRect = new Rect2D(m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMin, m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax, m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMin, m_Pritalio.PritalioSettings.WorkingArea_mm.YMax);
            Point2D toolPosition = new Point2D(thePosition.X, thePosition.Y);

            // Start from the configured preference, but an H103 with a Quadcode camera never keeps
            // the tool on its own setting; the active operations below can still turn keeping back
            // on.
            bool bl_keepTool = myKeepToolInClamp;
            if (m_Pritalio.MachineType == PritalioTypes.H103 &&
                m_Pritalio.PritalioSettings.Camera.Type == CameraType.Quadcode)
            {
                bl_keepTool = false;
            }

            // Keeping is forced on by an explicit keep-tool operation or by a running living PCB
            // adjustment, regardless of the machine setting.
            bl_keepTool |= m_Pritalio.ActiveOperations.Contains(ActiveOperation.KeepToolInClamp);
            bl_keepTool |= m_Pritalio.ActiveOperations.Contains(ActiveOperation.PCBLivingAdjustment);
            // Applied last so it overrides everything above: on an E44 a long tool is always
            // removed.
            bl_keepTool &= m_Pritalio.MachineType != PritalioTypes.E44 || !m_Pritalio.Pen.CurrentToolType.IsLongTool();

            // Even when the tool may be kept, it is only kept inside the clamp area or when the
            // machine can't or needn't exchange it itself; otherwise it falls through to removal.
            if (bl_keepTool)
            {
                // position is in range, nothing to do
                if (toolClampRect.IsInside(toolPosition))
                {
                    return Result.RES_OK;
                }

                // Without automatic tool exchange the tool is kept, except on an E44, which
                // continues to removal.
                if (!m_Pritalio.HasAutoToolExchange && m_Pritalio.MachineType != PritalioTypes.E44)
                {
                    return Result.RES_OK;
                }

                if (m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER)
                {
                    return Result.RES_OK;
                }
            }

            // With the camera on Z3 and Z1 a full axis, the tool is never removed here.
            if (m_Pritalio.ZAxisWithCamera == GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.Z3 &&
                m_Pritalio.ZAxis1.IsFullAxis)
            {
                return Result.RES_OK;
            }

            Result res = m_Pritalio.ToolController.RemoveTool();
            if (res != Result.RES_OK)
            {
                return res;
            }

            // tool is still inserted
            if (m_Pritalio.ToolController.ActiveToolId >= 0)
            {
                return Result.RES_DEVICE_NOT_INITIALIZED;
            }

            // The move result is returned, but the mechanical head is activated even if the move
            // failed.
            Result result = m_Pritalio.Movement.MoveAbs(thePosition.X, thePosition.Y);

            // Focus Tool to Pen
            ((HeadController)m_Pritalio.Head).SetActiveHead(HeadTypes.MECHANICAL, false);

            return result;
        }

        #endregion

        #region Settings

        /// <summary>
        /// Gets the default camera parameters name.
        /// </summary>
        /// <returns>The settings filename as string</returns>
        protected override string getDefaultCamParamsName()
        {
            if (m_Pritalio.Host == HostApplication.Pick)
            {
                // The file name depends on the host and the short machine name, e.g.
                // "Cam_PickAndPlace_<name>.cam" next to the executable.
                return Path.GetDirectoryName(Application.ExecutablePath) + "\\Cam" + "_PickAndPlace_" + m_Pritalio.ShortMachineName + ".cam";
            }

            return Path.GetDirectoryName(Application.ExecutablePath) + "\\Cam" + "_PCBProto_" + m_Pritalio.ShortMachineName + ".cam";
        }

        /// <summary>
        /// Checks whether a given point is in working area of the camera. This also depends on the applied z height.
        /// </summary>
        /// <param name="theZPosition_mm">The z position of the applied camera tool.</param>
        /// <param name="theIsIn">Filled with true if point is in working area; otherwise false indicating also that a camera response will no longer return valid results.</param>
        /// <returns>The result of the camera access.</returns>
        public override Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn)
        {
            // Defaults to false so every early return below reports the position as not usable.
            theIsIn = false;

            Rect2D workingAreaRect;
            Point3D currentPosition;
            Result result;

            // Query the current head position
            result = ((HeadController)m_Pritalio.Head).GetHeadPosition(HeadTypes.MECHANICAL, CurrentPosition.xyzAxes, out currentPosition);
            if (result != Result.RES_OK)
            {
                return result;
            }

            // A missing position is returned with the success result of the query and theIsIn
            // stays false.
            if (currentPosition == null)
            {
                return result;
            }

            result = ((HeadController)m_Pritalio.Head).GetWorkingArea(HeadTypes.CAMERA, out workingAreaRect);
            if (result != Result.RES_OK)
            {
                return result;
            }

            // Check whether the head is in the working area of the camera
            if (!workingAreaRect.IsInside(currentPosition))
            {
                return Result.RES_OK;
            }

            double workingHeightMin_mm = 0d;
            Result res;

            // FocusController is a Focus_Pritalio_None on machines without auto focus; that class
            // derives from Focus_Pritalio, so the cast holds on those machines as well.
            try
            {
                res = (FocusController as Focus_Pritalio).getFocusHeightLevel(out workingHeightMin_mm);
            }
            catch (InvalidCastException)
            {
                res = Result.RES_DEVICE_NOT_INITIALIZED;
            }

            if (res != Result.RES_OK)
            {
                return res;
            }

            // A negative Z is reported as not in focus.
            if (theZPosition_mm < 0d)
            {
                return Result.RES_OK;
            }

            // Additional security to make 100% sure that pen doesn't touch fiducial.
            // Check, if the Z- Coordinate is above the "DeadHeight" of the Camera Module
            if (theZPosition_mm > workingHeightMin_mm + 0.5)
            {
                return Result.RES_OK;
            }

            theIsIn = true;
            return Result.RES_OK;
        }

        /// <summary>
        /// Creates the camera settings folder from the default settings if it doesn't contain any files.
        /// </summary>
        public override void CopySettingsToWorkingFolder()
        {
            string settingsDir = getCameraSettingsFolder(m_Pritalio.MachineType, m_Pritalio.PritalioSettings.Camera.Type);

            // An existing folder with at least one file is left untouched, so user changes
            // survive; an empty or missing folder is filled from the defaults.
            if (Directory.Exists(settingsDir))
            {
                string[] filesInDir = Directory.GetFiles(settingsDir);
                if (filesInDir.Length > 0)
                {
                    return;
                }
            }

            // CreateDirectory does nothing if the folder exists, so this is fine for the
            // empty-folder case.
            Directory.CreateDirectory(settingsDir);
            string defaultSettingsDir = getCameraDefaultSettingsFolder(m_Pritalio.MachineType, m_Pritalio.PritalioSettings.Camera.Type);
            IOUtilities.DirectoryCopy(defaultSettingsDir, settingsDir, true, true);
        }

        /// <summary>
        /// Overwrites the settings in the working folder with the defautl settings
        /// </summary>
        public override void OverwriteWithDefaultSettings()
        {
            // Unlike CopySettingsToWorkingFolder, existing settings are deleted first, then the
            // defaults are copied in and also copied up into the working folder.
            string defaultWorkingDir = getSettingsWorkingFolder();
            string settingsDir = getCameraSettingsFolder(m_Pritalio.MachineType, m_Pritalio.PritalioSettings.Camera.Type);
            if (Directory.Exists(settingsDir))
            {
                string[] filesInDir = Directory.GetFiles(settingsDir);
                if (filesInDir.Length > 0)
                {
                    Directory.Delete(settingsDir, true);
                }
            }

            Directory.CreateDirectory(settingsDir);
            string defaultSettingsDir = getCameraDefaultSettingsFolder(m_Pritalio.MachineType, m_Pritalio.PritalioSettings.Camera.Type);
            IOUtilities.DirectoryCopy(defaultSettingsDir, settingsDir, true, true);
            IOUtilities.DirectoryCopy(settingsDir, defaultWorkingDir, true, true);
        }

        /// <summary>
        /// Executes the platform specific handling of the settings
        /// </summary>
        /// <param name="theIniFile">The directory of the settings-file</param>
        /// <returns>True after success; otherwise false.</returns>
        protected override bool executeSettingsHandling(string theIniFile)
        {
            // theIniFile is not used; the settings folder is derived from machine and camera type.
            CopySettingsToWorkingFolder();
            return true;
        }

        /// <summary>
        /// Initializes the external camera with the parameters of the camera settings folder.
        /// </summary>
        /// <returns>The result of the query.</returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeInitCamera()
        {
            try
            {
                string settingsDir = getCameraSettingsFolder(m_Pritalio.MachineType, m_Pritalio.PritalioSettings.Camera.Type);
                string paramPath = settingsDir + ValmeVan.IIPManagerCore.CC_CONFIG_FILE_NAME;

                // Because executeSettingsHandling always returns true, the existing IP manager is
                // always torn down and recreated, so changed settings files are reloaded.
                if (executeSettingsHandling(paramPath))
                {
                    // Deinitialize before dropping the reference so the plug-in releases the
                    // camera before a new manager connects.
                    if (m_ipman != null && m_ipman.Initialized)
                    {
                        m_ipman.DeInit();
                    }

                    m_ipman = null;
                }

                if (m_ipman == null)
                {
                    createIPManager();
                }

                // Creation runs on the UI thread and may leave m_ipman null, which is reported as
                // not available instead of failing later.
                if (m_ipman == null)
                {
                    return Result.RES_NOT_AVAILABLE;
                }

                // Device number 0 is the first camera.
                const int camDevNo = 0;
                // The config path is built from the settings folder, the parent of the config file
                // path.
                GALDELIOClientInitParameter initPar = new GALDELIOClientInitParameter(camDevNo, Directory.GetParent(paramPath).FullName);
                m_ipman.SetParamFilePath(initPar.ConfigPath);
                m_ipman.Init(initPar);

                if (m_ipman.Initialized == false)
                {
                    // external error reporter
                    OnLPKFIPError(GenerateErrorCont(IImgChainErrors.IMGGRAB_CONNECTION_LOST, "Camera could not be initialized."));
                    return Result.RES_DEVICE_NO_RESPONSE;
                }

                // The active image chain is only selected after a successful Init.
                SetActImgChain("Quadcode.ipchain");
                m_IsCameraInitialized = true;
            }
            catch (Exception ex)
            {
                // Any failure here, including plug-in loading, is shown to the user and reported
                // as an error; the parameter setup below is skipped.
                m_Machine.BaseCommunicationController.ShowException(m_Machine.MainApplicationForm, m_Machine.MainApplicationForm, ex, "Can't find the image processing plugin assembly. {0}");
                return Result.RES_ERROR;
            }

            // must be done once more after initialization - can't be done in constructor, because code needs
            // FocusController instance which is not constructed when constructor of base class is called
            syncColors();

            // These run only after a successful initialization because they use the initialized
            // image processing manager.
            InitFindCirclesParams();
            SearchController.InitFiducialParameters();
            initCameraParameters();
            InitEdgeBlobParams();

            return Result.RES_OK;
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Creates an IP mananger using the GALDELIOImagingPluginFactory
        /// </summary>
        protected override void createIPManager()
        {
            // The plug-in is created on the thread owning SubDialogOwnerControl, because it may
            // create UI elements.
            ThreadSafeAccess.InvokeIfRequired(SubDialogOwnerControl, new Action(createIPManagerCore));
        }

        /// <summary>
        /// Gets the default camera settings folder.
        /// </summary>
        /// <param name="theMachine">The current Machine.</param>
        /// <param name="theCamera">The camera.</param>
        /// <returns></returns>
        private string getCameraDefaultSettingsFolder(PritalioTypes theMachine, CameraType theCamera)
        {
            // Gives "<working folder>\default_settings\<machine>\<camera>", mirroring the layout
            // of getCameraSettingsFolder.
            string[] destDir = new string[5];
            destDir[0] = getSettingsWorkingFolder();
            destDir[1] = "\\default_settings\\";
            destDir[2] = theMachine.ToString();
            destDir[3] = "\\";
            destDir[4] = theCamera.ToString();
            return string.Concat(destDir);
        }

        /// <summary>
        /// Gets the default settings path.
        /// </summary>
        /// <returns></returns>
        private string getSettingsWorkingFolder()
        {
            // Device number 0 is used only to derive the config path; the parent of the settings
            // file location is the base.
            GALDELIOClientInitParameter initPar = new GALDELIOClientInitParameter(0, Directory.GetParent(getSettingsFileLocation()).FullName);
            return initPar.ConfigPath;
        }

        /// <summary>
        /// Gets the camera settings folder.
        /// </summary>
        /// <param name="theMachine">The current Machine.</param>
        /// <param name="theCamera">The camera.</param>
        /// <returns></returns>
        private string getCameraSettingsFolder(PritalioTypes theMachine, CameraType theCamera)
        {
            // Gives "<working folder>\settings\<machine>\<camera>" without a trailing separator,
            // so callers append the file name directly.
            string[] destDir = new string[5];
            destDir[0] = getSettingsWorkingFolder();
            destDir[1] = "\\settings\\";
            destDir[2] = theMachine.ToString();
            destDir[3] = "\\";
            destDir[4] = theCamera.ToString();

            return string.Concat(destDir);
        }

        #endregion

        #region Camera-Parameters

        /// <summary>
        /// Gets the location of the settings in the MSR-Tree.
        /// </summary>
        /// <returns>a string containing the location of the camera settings in the MSR-Tree.</returns>
        internal override String getSettingsFileLocation()
        {
            string retVal = "GALDELIO_PnP_Camera_Settings";
            // The machine adds its own path information, so the returned location differs per
            // machine.
            m_Machine.AddPathInformation(ref retVal);

            return retVal;
        }

        /// <summary>
        /// Delegate for creating an IPManager instance
        /// </summary>
        private void createIPManagerCore()
        {
            // An existing manager is reused, so calling this twice does not load the plug-in
            // twice.
            if (m_ipman != null)
            {
                return;
            }

            // create an IP plugin class with the factory
            Assembly camClassAssembly = Assembly.GetAssembly(GetType());
            string bDir = Directory.GetParent(camClassAssembly.Location).FullName;
            // The plug-in is loaded from the folder of this assembly, not from the current
            // directory.
            string pluginPath = Path.Combine(bDir, "ipCam.dll");
            var factory = new Infrastructure.GALDELIOPluginFactoryGen<ValmeVan.IIPManager>();
            m_ipman = factory.CreateObject(pluginPath, "CameraPluginFactoryMethod");
            m_ipman.SetParamFilePath(getCameraSettingsFolder(m_Pritalio.MachineType, m_Pritalio.PritalioSettings.Camera.Type) + ValmeVan.IIPManagerCore.CC_CONFIG_FILE_NAME);
            // Events are subscribed once per new manager; a manager is only created when m_ipman
            // was null.
            m_ipman.OnIPManError += OnLPKFIPError;
            m_ipman.OnIPManInfo += OnLPKFIPInfo;
        }
        #endregion
    }
    #endregion
}
