using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.Operations;
using GALDELIO.Core.Client.Operations.Base;
using GALDELIO.Core.Client.Operations.Exceptions;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility.UnitSystem;

using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.StateControlling;
using GALDELIO.Machines.Pritalio.ToolControlling;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.UI.Constants;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
    ///<summary>
    /// Handle camera functions.
    ///</summary>
    [ComVisible(false)]
    public abstract class Camera : IDisposable
    {
        #region enums
        /// <summary>
        /// Enumeration defining the forced measuring mode of <c>Camera</c>
        /// </summary>
        public enum MeasureMode
        {
            /// <summary>/// Dummy</summary>
            None,

            /// <summary>/// Point to point measuring</summary>
            PointToPoint,

            /// <summary>/// Milling channel parallel lines</summary>
            WidthOfMillingChannel,

            /// <summary>/// Circle diameter</summary>
            CircleDiameter
        }

        #endregion enums

        #region constants
        /// <summary>
        /// Maximum positive/negative deviation from perfect angle (0°/180°/360°) such that still 2 lines are recognized to be parallel
        /// </summary>
        protected const double MaxAngleDiffForParallelity = (20d) * Math.PI / 180d;

        #endregion constants

        #region protected_member
        /// <summary>
        /// Holds the <c>IWin32Window</c> given on <c>ShowCameraDialog()</c>,
        /// the handle is used by the underlying camera implementation.
        /// With this property you can access the dialog owner.
        /// </summary>
        protected IWin32Window m_CameraDialogOwner;

        /// <summary>
        /// Main UI of Cameracontrol
        /// </summary>
        protected ICameraView m_CameraView;

        /// <summary>/// See<see cref="CameraDialog_FormClosing"/></summary>
        protected FormClosingEventHandler m_FormClosingEventHandler;

        /// <summary>/// See<see cref="ImageControl_Resize"/></summary>
        protected EventHandler m_ImageControl_Resize;

        /// <summary>
        /// Single threading - mutex
        /// </summary>
        private bool m_IsCurrentlyInitializing;

        /// <summary>
        /// Camera Module Initialized?
        /// </summary>
        protected bool m_IsCameraInitialized;

        /// <summary>
        /// Flag for ending the dialogs cannot be closed
        /// </summary>
        private bool m_IsDialogTerminatedAtClose;

        /// <summary>
        /// Holds the search parameters in this application
        /// </summary>
        protected FiducialSearchConfiguration m_FiducialSearchConfig;

        /// <summary>
        /// Holds information wether the camera logo is as the moment being shown here
        /// </summary>
        protected bool m_IsImageShownHere;

        /// <summary>
        /// Holds the current machine configuration
        /// </summary>
        protected PritalioController m_Pritalio;

        /// <summary>
        /// Instead of using camera module we can also pick the camera at pre-determined compensation points
        /// </summary>
        private SpiralSearchController m_SpiralFiducialSearchController;

        private CameraOperationController m_CameraOperationController;

        #endregion protected_member

        #region abstracts
        /// <summary>
        /// Contains the <c>DisplayUnit</c> either Millimeter or Inch
        /// </summary>
        public abstract LengthUnits DisplayUnit { get; set; }

        /// <summary>
        /// Contains the current settings for the user interface
        /// </summary>
        /// <remarks>
        /// see <see cref="ImageSettings()"/>
        /// </remarks>
        public abstract ImageSettings ImageSettings { get; }

        /// <summary>
        /// <para>
        /// For rapid autofocussing take this interval and raise/lower the camera
        /// until the image is beyond feasible fidelity (see 
        /// <see cref="AutoFocusTargetPrecision_mm"/>)
        /// </para>
        /// </summary>
        /// <remarks>
        /// Due to the differences in lens optical qualities we need to be flexible with some autofocus settings
        /// </remarks>
        /// <seealso cref="AutoFocusRefineInterval_mm"/>
        /// <seealso cref="LensType"/>
        internal abstract double AutoFocusStartInterval_mm { get; }

        public abstract Result SetFiducialValues();

        public abstract Result GetMeasurementMode(ref MeasureMode theMode);

        public abstract Result SetMeasurementMode(MeasureMode theMode);

        /// <summary>
        /// Parameterset can be set via localPCParameter.xml as 
        /// [ applicationDataFolder + "\\GALDELIO\\PritalioSettings\\camSettings.xml" ]  // Normally %appdata%\Galdelio\PritalioSettings\camSettings.xml
        /// </summary>
        /// <returns>
        /// Null if module cannot accomplish
        /// </returns>
        /// <seealse cref="PritalioSettings.DocumentHolderCameraOffsetX_mm" />
        /// <seealse cref="PritalioSettings.DocumentHolderCameraOffsetY_mm" />
        /// <seealso cref="PritalioSettings.PenCameraOffsetX_mm" />
        /// <seealso cref="PritalioSettings.PenCameraOffsetY_mm" />
        internal abstract string getSettingsFileLocation();

        public abstract Result FindBestFiducial(out bool isFound, out FiducialSearchResult theResult);

        public abstract Result FindAllFiducials(out bool isFound, out List<FiducialSearchResult> theResult);

        public abstract int FindCorner(ref int theNumberFound);

        public abstract int FindCircles(ref int theNumberFound);

        public abstract int FindLines(ref int theNumberFound);

        public abstract int GetNumberOfCirclesFound();

        public abstract int GetFoundCircle(int theIndex, ref double theRadius, ref double theDistanceToCenterX, ref double theDistanceToCenterY);

        public abstract int GetFoundLine(int theIndex, ref double theRadius, ref double theAngle);

        public abstract int GetLineDistance(ref double theDistance);

        public abstract bool IsCameraInitialized { get; }

        public abstract bool CircleFinderAvailable { get; }

        public abstract bool LineWidthMeasurementAvailable { get; }

        public abstract bool FiducialSearchAvailable { get; }

        public abstract Result MoveCameraToCurrentHeadPosition();

        public abstract Result MoveHeadToCurrentCameraPosition();

        public abstract Result SaveCurrentImage();

        public abstract Result ClearOverlay();

        public abstract Result MoveCameraToPosition(double thePositionX_mm, double thePositionY_mm);

        public abstract Result CloseCamera();

        protected abstract Result executeInitCamera();

        public abstract Result ForwardCameraLightSettings(double theValue_Percent);

        public abstract Result ReInitCamera();

        public abstract Result ShowSettings();

        public abstract Result MoveToFocusHeight(double theOffset_mm);

        public abstract Result MoveToAutoFocus(double theMinPos_mm, double theMaxPos_mm, double theStartIntervalLength_mm, double theTargetIntervalLength_mm);

        public abstract int ImageHide();

        public abstract int ImageShow(Control theControl);

        public abstract int ImageLive();

        public abstract int LoadModuleSettings(string theConfigFile);

        public abstract int SetFiducialCircle(double theCircle);

        public abstract int FindFiducials(ref int theNumberOfFiducialsFound);

        public abstract int ShowCircleOverlay(int theId, double theCircleDiameter);

        public abstract int SetOverlayColor(Color theColor);

        public abstract int SetCircleOverlayColor(Color theColor);

        public abstract int SetMeasureOverlayColor(Color theColor);

        public abstract int SetImageSize(int theX_px, int theY_px);

        public abstract int SaveSettings(ref string theLocation);

        public abstract int GetSearchResult(int Ci, ref double aPosX, ref double aPosY, ref double aDiam, ref double anAngle, ref double aScale, ref double aScore, ref double aTime);

        public abstract Result GetROISize(out Point2D theROISize_mm);

        public abstract Result InitFindCirclesParams();

        public abstract Result PickLineFindParamset();

        public abstract Result PickFindCirclesParamset();

        public abstract Result InitFindLinesParams();

        public abstract Result GetVersion(out string theVersion);

        public abstract Result SwitchCrosshair();

        public abstract Result SetCrosshairState(bool theDoSow);

        public abstract void CalibrateCamera();

        internal abstract void executeShowFiducialSearchConfig();

        public abstract Result LoadCameraParameterSet();

        public abstract Result LoadCameraParameterSet(string theParameterSetName, bool theForceLoad);

        internal abstract Result LoadCameraParameters(CameraParameterSetTypes theCameraParameterSetTypes);

        public abstract Result LoadFiducialParameterSet();

        public abstract Result LoadFiducialParameterSet(string theParameterSetName, bool theForceLoad);

        public abstract Result SaveCameraParameterSet();

        public abstract Result CreateCameraParameterSet();

        public abstract Result CreateCameraParameterSet(string theParameterSetName);

        public abstract Result SaveCameraParameterSet(string theParameterSetName);

        public abstract Result SaveFiducialParameterSet(string theParameterSetName);

        public abstract Result InWorkingAreaInFocus(double theZPosition_mm, out bool theIsIn);

        public abstract Result SetROI(Rect2D theROI_mm);

        public abstract Result RemoveROI();

        internal abstract Result MeasureCurrentFocusDistanceToSurface_mm(List<Point2D> theSearchStartPoints);

        public abstract void UpdateLensType();
        #endregion abstracts

        #region public
        /// <summary>
        /// The the dialog
        /// </summary>
        public ICameraView CameraView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_CameraView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_CameraView = value;
                connectToCameraViewEvents();
            }
        }

        /// <summary>
        /// Flag for communication with the dialog to look for visibility settings etc.
        /// </summary>
        public bool IsCurrentlyInitializing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_IsCurrentlyInitializing; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_IsCurrentlyInitializing = value; }
        }
        #endregion public

        #region public
        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// A concrete camera module will determine the values of these constants by an external sourcefile
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Camera(PritalioController thePritalio)
        {
            m_CameraOperationController = null;
            m_CameraDialogOwner = null;
            m_Pritalio = thePritalio;
            m_IsCameraInitialized = false;
            m_IsImageShownHere = false;
            m_FiducialSearchConfig = new FiducialSearchConfiguration();
            m_IsDialogTerminatedAtClose = false;
            m_SpiralFiducialSearchController = null;
            m_FormClosingEventHandler = new FormClosingEventHandler(CameraDialog_FormClosing);
            m_ImageControl_Resize = new EventHandler(ImageControl_Resize);
            m_IsCurrentlyInitializing = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void connectToCameraViewEvents()
        {
            if (m_FormClosingEventHandler == null)
                m_FormClosingEventHandler = new FormClosingEventHandler(CameraDialog_FormClosing);
            try
            {
                // Handlers are removed before they are added, so reassigning the view never
                // doubles the closing or resize handlers. The catch covers a view whose image
                // control is not ready.
                m_CameraView.FormClosing -= m_FormClosingEventHandler;
                m_CameraView.ImageControl.Resize -= m_ImageControl_Resize;
            }
            catch (Exception) { }
            m_CameraView.FormClosing += m_FormClosingEventHandler;
            // A new operation controller is bound to every view that is assigned.
            m_CameraOperationController = new CameraOperationController(m_Pritalio, m_CameraView);
            m_CameraView.ImageControl.Resize += m_ImageControl_Resize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImageControl_Resize(Object sender, EventArgs e)
        {
            adaptSize();
        }

        /// <summary>
        /// Set a new statusmessage
        /// </summary>
        /// <param name="theKey">Locale key</param>
        /// <param name="theParameters">Additional parameters to inject into the statustext</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetStatusMessage(string theKey, params object[] theParameters)
        {
            // The translated text is formatted with the given parameters. It is set on the UI
            // thread, and messages are pumped so the text is drawn during long operations.
            String aText = String.Format(TranslationController.tr(theKey, this), theParameters);
            if (m_CameraView != null && !m_CameraView.IsDisposed)
            {
                Action aAction = () =>
                {
                    m_CameraView.StatusMessage = aText;
                    Application.DoEvents();
                };

                if (m_CameraView.InvokeRequired)
                    m_CameraView.Invoke(aAction);
                else
                    aAction();
            }
        }
        /// <summary>
        /// Tolerance of focus distance measurement of ImageWorks (is a hard 0.01mm?)
        /// </summary>
        /// <remarks>
        /// This is another generalization (set overall autofocus target accuracy hard to (10um))
        /// </remarks>
        /// <seealso cref="AutoFocusTargetPrecision_mm"/>
        protected double AutoFocusTargetPrecision_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0.01;
            }
        }

        /// <summary>
        /// Only for fine-tuning and fault-tolerance
        /// </summary>
        /// <remarks>
        /// Well i heard about the glass workbench with engraved location marks, but even then this value stands superior to the ratio 
        /// used generally in  the camera firmware
        /// </remarks>
        internal double AutoFocusRefineInterval_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0.5;
            }
        }

        /// <summary>
        /// Apply the measure mode currently selected in the camera view
        /// </summary>
        /// <returns>Code of <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetMeasurementMode()
        {
            if (m_CameraView != null && !m_CameraView.IsDisposed)
            {
                if (m_CameraView.InvokeRequired)
                {
                    UIHelper.ParameterlessResultFunctionDelegate aDelegate = SetMeasurementMode;
                    Object aRes = m_CameraView.Invoke(aDelegate);
                    // A non-Result return from the UI thread is reported as E_UNEXPECTED.
                    return aRes is Result ? (Result)aRes : Result.E_UNEXPECTED;
                }
                return SetMeasurementMode(m_CameraView.CurrentMeasureMode);
            }
            // With no live view there is no mode to read, so E_INT_PTR is returned.
            return Result.E_INT_PTR;
        }

        /// <summary>
        /// Use this function to implement a line width measuring.
        /// The result will be only for one line (there could have been two lines:
        /// one to the left located at a distance of '-theWidth_mm',
        /// and one before the reference position at a distance of '+theWidth_mm'.
        /// The line with the highest deviation from 90°/180°/360° will get this
        /// result.
        /// </summary>
        /// <param name="theWidth_mm">Distance of the lines, ref variable</param>
        /// <returns>see <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MeasureChannelWidth(out double theWidth_mm)
        {
            Result aRes = FindAndReturnBestLine(LineOrientation.AllLines, out theWidth_mm);
            if (aRes == Result.OK)
            {
                theWidth_mm = applyCopperThicknessToLineWidth(theWidth_mm);
            }
            return aRes;
        }

        /// <summary>
        /// If there is a channel width a tangential touch of the cutter does not result in a "chimney" being created.
        /// To compensate for this we subtract a fixed amount of 2*tan(angle)*materialsurfacethickness.
        /// The result is never allowed to become negative.
        /// Compare two lines with a pen tip to a single tangential touch with a cutter
        /// </summary>
        /// <param name="theLineWidth_mm"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double applyCopperThicknessToLineWidth(double theLineWidth_mm)
        {
            // A zero or negative width (-1 marks "not found") is returned unchanged, so no
            // deduction can hide a failed measurement.
            if (theLineWidth_mm <= 0)
            {
                return theLineWidth_mm;
            }

            if (m_Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mmSpecified)
            {
                double dAngle = 0d;

                // (ToolShapeType)(-1) serves as "unknown". It is resolved first from the loaded
                // tool's class, then from the pen tool type, and finally from the tool
                // controller's current angle.
                ToolShapeType aShape = (ToolShapeType)(-1);
                if (m_Pritalio.ToolController.CurrentlyLoadedTool != null &&
                    m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass != null)
                {
                    aShape = m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle;
                }

                if ((aShape == (ToolShapeType)(-1)))
                {
                    switch (m_Pritalio.Pen.CurrentToolType)
                    {
                        case PritalioToolType.MICRO_CUTTER:
                            {
                                aShape = ToolShapeType.ANGLE_60;
                            }
                            break;
                        case PritalioToolType.UNI_CUTTER:
                            {
                                aShape = ToolShapeType.ANGLE_90;
                            }
                            break;
                    }
                }

                if ((aShape == (ToolShapeType)(-1)))
                {
                    aShape = m_Pritalio.ToolController.CurrentToolAngle;
                }

                switch (aShape)
                {
                    case ToolShapeType.ANGLE_60:
                        {
                            // This is the half-angle of a 60° tip, which is 30° (π/6). The
                            // deduction is 2·tan(30°)·thickness ≈ 1.155·thickness. Example: 0.035
                            // mm of copper removes about 0.040 mm.
                            dAngle = 0.5d * Math.PI / 3d;
                        }
                        break;

                    case ToolShapeType.ANGLE_90:
                        {
                            // This is the half-angle of a 90° tip, which is 45° (π/4). The
                            // deduction is 2·thickness. Example: 0.035 mm of copper removes 0.07
                            // mm.
                            dAngle = 0.5d * Math.PI / 2d;
                        }
                        break;
                    default: { }
                        break;
                }

                if (dAngle > 0d)
                {
                    double aDeductionLineWidth = 2d * Math.Tan(dAngle) * m_Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm;
                    // The width is clamped at zero, so a thin channel never reports a negative
                    // width.
                    return Math.Max(theLineWidth_mm - aDeductionLineWidth, 0d);
                }
            }
            return theLineWidth_mm;
        }

        /// <summary>
        /// Basically <c>FindLines()</c> and <c>GetLineDistance()</c>
        /// for external variable type <c>double</c>
        /// </summary>
        /// <param name="theOrientation">Parallel lines or all lines</param>
        /// <param name="theLineWidth">Distance of the lines in mm</param>
        /// <returns>see <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result FindAndReturnBestLine(LineOrientation theOrientation, out double theLineWidth)
        {
            // -1 signals "no width" to callers, including applyCopperThicknessToLineWidth.
            theLineWidth = -1;
            if (!LineWidthMeasurementAvailable)
                return (Result)(-1);
            Int32 aNumberFound = 0;
            Int32 aRes = FindLines(ref aNumberFound);
            // At least two lines are needed before a distance can be taken. The distance comes
            // from GetLineDistance; the orientation and count are passed through but are not
            // evaluated here.
            if (aRes == 0 && aNumberFound >= 2)
            {
                if (getBestParallelLineFromLastResult(theOrientation, aNumberFound, out theLineWidth))
                    return Result.OK;
                return Result.CAA_E_NOT_FOUND;//... parallel lines
            }
            return Result.CAA_E_NOT_FOUND;//... lines
        }

        /// <summary>
        /// Basically <c>FindCircles()</c> and <c>GetFoundCircle()</c>
        /// for external variable type <c>double</c>
        /// </summary>
        /// <param name="theRadius">Radius of the circle found</param>
        /// <param name="theDistanceToCenter">Distance from the circle center to the camera image center</param>
        /// <returns>see <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result FindAndReturnBestCircle(ref double theRadius, ref Point2D theDistanceToCenter)
        {
            Int32 aNumberFound = 0;
            Int32 aRes = FindCircles(ref aNumberFound);
            if (aRes != 0)
                return Result.CAA_E_INTERNAL_ERROR;
            if (aNumberFound <= 0)
                return Result.CAA_E_NOT_FOUND;
            Double aDistX = 0.0, aDistY = 0.0;
            // Only the first circle (index 0) is reported. The distance point is assigned even
            // when the read fails.
            aRes = GetFoundCircle(0, ref theRadius, ref aDistX, ref aDistY);
            theDistanceToCenter = new Point2D(aDistX, aDistY);
            if (aRes != 0)
                return Result.CAA_E_INCORRECT_PARAMETER;
            return Result.OK;
        }

        /// <summary>
        /// Whether the user is not allowed to close dialog, proposed usage "from outside"
        /// </summary>
        /// <remarks>
        /// Intentionally threading-blind
        /// </remarks>
        public bool IsDialogTerminatedAtClose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_IsDialogTerminatedAtClose; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_IsDialogTerminatedAtClose = value; }
        }

        /// <summary>
        /// The fiducial search configuration
        /// </summary>
        public FiducialSearchConfiguration FiducialSearchConfig
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FiducialSearchConfig; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_FiducialSearchConfig = value; }
        }

        /// <summary>
        /// Controller for the spiral fiducial search
        /// </summary>
        public SpiralSearchController SpiralFiducialSearchController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SpiralFiducialSearchController; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SpiralFiducialSearchController = value; }
        }

        public CameraOperationController CameraOperationController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A controller created lazily here has no view attached. Assigning a view replaces
                // it.
                if (m_CameraOperationController == null)
                    m_CameraOperationController = new CameraOperationController(m_Pritalio, null);
                return m_CameraOperationController;
            }
        }

        /// <summary>
        /// Create the dialog (always threadsafe)        
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void initCameraDialog()
        {
            // Continue this method on the main thread.
            Control aOwner = SubDialogOwnerForm;
            // Dialog creation must run on the owner's UI thread. A call from another thread is
            // marshaled and returns immediately.
            if (aOwner != null && !aOwner.IsDisposed && aOwner.InvokeRequired)
            {
                // We have been called from another thread.  Invoke a delegate to
                // run on the main thread instead, and then just quit now.
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate d = initCameraDialog;
                aOwner.Invoke(d);
                return;
            }
            // Setup the dialog.
            m_CameraView = new CameraDialog();
            m_IsImageShownHere = false;
            connectToCameraViewEvents();
        }

        /// <summary>
        /// Best guess where to open a dialog or error message
        /// </summary>
        public Form SubDialogOwnerForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Form aOwner = null;
                // This prefers the camera's own dialog as the owner. A missing or disposed dialog
                // falls back to the application main form.
                if (m_Pritalio != null && m_Pritalio.Camera != null && m_Pritalio.Camera.CameraView != null)
                {
                    aOwner = m_Pritalio.Camera.CameraView as Form;
                }
                if (aOwner == null || aOwner.IsDisposed)
                {
                    if (m_Pritalio != null)
                    {
                        aOwner = m_Pritalio.ApplicationMainForm as Form;
                    }
                }
                return aOwner;
            }
        }

        /// <summary>
        /// Like <see cref="SubDialogOwnerForm"/>
        /// </summary>
        public IWin32Window SubDialogOwnerWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                IWin32Window aOwner = null;
                if (m_Pritalio != null && m_Pritalio.Camera != null && m_Pritalio.Camera.CameraView != null)
                {
                    aOwner = m_Pritalio.Camera.CameraView as IWin32Window;
                }
                // Unlike SubDialogOwnerForm, a disposed camera view is not skipped here.
                if (aOwner == null && m_Pritalio != null)
                {
                    aOwner = m_Pritalio.ApplicationMainForm;
                }
                return aOwner;
            }
        }

        ///<summary>
        /// Returns or sets the parent form of the camera dialog.
        ///</summary>
        public Form CameraDialogOwner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // When a dialog exists, its Owner is returned even if that is null. The main form
                // is used only when there is no dialog form.
                Form aDialog = m_CameraView as Form;
                if (aDialog != null)
                    return aDialog.Owner;
                Form aOwner = null;
                if (m_Pritalio != null && m_Pritalio.ApplicationMainForm != null)
                {
                    aOwner = m_Pritalio.ApplicationMainForm as Form;
                }
                return aOwner;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]

            set
            {
                if (m_CameraView != null && !m_CameraView.IsDisposed)
                {
                    Form aDialog = m_CameraView as Form;
                    if (aDialog != null)
                    {
                        // A null owner detaches the dialog and keeps it visible and topmost on its
                        // own. A real owner drops TopMost so that the owner controls the z-order.
                        if (value != null)
                        {
                            aDialog.TopMost = false;
                            aDialog.Owner = value;
                        }
                        else
                        {
                            aDialog.Owner = null;
                            aDialog.Visible = true;
                            aDialog.Activate();
                            aDialog.TopMost = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts a controlling machine coordinate in camera coordinate
        /// by using the offset between the tool controller and the camera
        /// </summary>
        /// <param name="theMachineCoordinate_mm">Coordinates with tool at reference</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point2D MachineToCameraCoordinate(Point2D theMachineCoordinate_mm)
        {
            if (
                m_Pritalio == null ||
                m_Pritalio.PritalioSettings == null ||
                !m_Pritalio.PritalioSettings.CameraOffset_mmSpecified)
            {
                // (-9999, -9999) marks "no camera offset configured". Callers must check for it,
                // because it is not a real position.
                return new Point2D(-9999d, -9999d);
            }
            // Camera position = machine position − offset. Example: machine (100, 50) with offset
            // (30, -10) gives (70, 60).
            return theMachineCoordinate_mm - m_Pritalio.PritalioSettings.CameraOffset_mm;
        }

        /// <summary>
        /// Converts a camera coordinate in machine coordinates
        /// by using the offset between the tool controller and the camera
        /// </summary>
        /// <param name="theCameraCoordinate_mm">Coordinates with camera at reference</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point2D CameraToMachineCoordinate(Point2D theCameraCoordinate_mm)
        {
            if (
                m_Pritalio == null ||
                m_Pritalio.PritalioSettings == null ||
                !m_Pritalio.PritalioSettings.CameraOffset_mmSpecified)
            {
                return new Point2D(-9999d, -9999d);
            }
            // This is the inverse of MachineToCameraCoordinate. Example: camera (70, 60) with
            // offset (30, -10) gives (100, 50).
            return theCameraCoordinate_mm + m_Pritalio.PritalioSettings.CameraOffset_mm;
        }

        /// <summary>
        /// Backward compatibility
        /// </summary>
        /// <param name="theCameraPosition_mm"></param>
        /// <returns></returns>
        /// <see cref="MachineToCameraCoordinate"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point2D GetMachineCoordinate(Point2D theCameraPosition_mm)
        {
            // The parameter name does not match the call: this returns MachineToCameraCoordinate
            // of the argument.
            return MachineToCameraCoordinate(theCameraPosition_mm);
        }

        ///<summary>
        ///
        /// Backward compatibility
        ///</summary>
        /// <param name="theMainHeadPosition_mm"></param>
        /// <returns></returns>
        /// <see cref="CameraToMachineCoordinate"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point2D GetCameraCoordinate(Point2D theMainHeadPosition_mm)
        {
            // This returns CameraToMachineCoordinate of the argument, despite the method name.
            return CameraToMachineCoordinate(theMainHeadPosition_mm);
        }

        /// <summary>
        /// Execute camera move until center shows the point previously positioned at the head.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Result executeMoveCameraOffset(bool isMoveCameraToHeadPos)
        {
            if (m_Pritalio.PritalioSettings == null || !m_Pritalio.PritalioSettings.CameraOffset_mmSpecified)
                return Result.CAA_E_INTERNAL_ERROR;

            // Subtracting the offset brings the camera over the point under the head. Adding it
            // moves the head back over the point seen by the camera.
            if (isMoveCameraToHeadPos)
            {
                return m_Pritalio.Movement.MoveAbs(
                    m_Pritalio.Movement.CurrentPosition_mm.X - m_Pritalio.PritalioSettings.CameraOffset_mm.X,
                    m_Pritalio.Movement.CurrentPosition_mm.Y - m_Pritalio.PritalioSettings.CameraOffset_mm.Y);
            }

            return m_Pritalio.Movement.MoveAbs(
                m_Pritalio.Movement.CurrentPosition_mm.X + m_Pritalio.PritalioSettings.CameraOffset_mm.X,
                m_Pritalio.Movement.CurrentPosition_mm.Y + m_Pritalio.PritalioSettings.CameraOffset_mm.Y);
        }
        /// <summary>
        /// Move the camera to the given position.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveCameraToPosition(Point2D thePosition)
        {
            return MoveCameraToPosition(thePosition.X, thePosition.Y);
        }

        /// <summary>
        /// Execute camera moving to the given position.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Result executeMoveCameraToPosition(double thePositionX_mm, double thePositionY_mm)
        {
            if (
                m_Pritalio == null ||
                m_Pritalio.PritalioSettings == null ||
                !m_Pritalio.PritalioSettings.CameraOffset_mmSpecified)
            {
                return Result.CAA_E_INTERNAL_ERROR;
            }

            // The target is converted with the camera offset, so the camera, not the head, ends at
            // the given position.
            Point2D aPos = MachineToCameraCoordinate(new Point2D(thePositionX_mm, thePositionY_mm));
            return m_Pritalio.Movement.MoveAbs(aPos);
        }


        /// <summary>
        /// Ensure that all objects are within the defined working space and adjust autofocus limits accordingly.
        /// </summary>
        /// <returns></returns>
        /// <seealso cref="MoveToAutoFocus"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result AutoFocus()
        {
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
            {
                return Result.CAA_E_NO_DATA;
            }

            double dMinimumZHeight = 0.0d;
            double dMaximumZHeight = m_Pritalio.PritalioSettings.TableHeightLevel_mm;
            // A negative surface height is treated as unknown and leaves the table height as the
            // upper limit. Otherwise the upper limit stays 12 mm below the surface.
            if (m_Pritalio.Pen.SurfaceHeight_mm >= 0d)
            {
                dMaximumZHeight = Math.Min(dMaximumZHeight, m_Pritalio.Pen.SurfaceHeight_mm - 12d);
            }

            Point2D expectedPosition = m_Pritalio.Movement.GetExpectedPosition();
            if (
                m_Pritalio.PritalioSettings.WorkingArea_mm == null ||
                !m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive() ||
                !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(expectedPosition))
            {
                // Outside the working area, the upper limit is capped 14 mm below the magazine
                // change height. Within 15 mm in Y of the magazine, it is capped at 1 mm. This cap
                // applies only to non-manual tool exchange with a positive change height.
                if (m_Pritalio.ToolController != null && !(m_Pritalio.ToolController.ToolExchange is ToolExchangeManual) && m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm > 0d)
                {
                    dMaximumZHeight = Math.Min(dMaximumZHeight, m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm - 14);
                    if (Math.Abs(expectedPosition.Y - m_Pritalio.ToolController.ToolExchange.getYPosOfMagazine()) <= 15)
                    {
                        dMaximumZHeight = Math.Min(dMaximumZHeight, 1d);
                    }
                }
                // The upper limit also stays 3.5 mm below a positive drop height of the S63 depth
                // adjuster.
                if (m_Pritalio.ToolController != null && m_Pritalio.ToolController.MillingDepthAdjuster != null && m_Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjusterS63 && ((MillingDepthAdjusterS63)m_Pritalio.ToolController.MillingDepthAdjuster).MillingDepthComponent.DropHeight > 0.0d)
                {
                    dMaximumZHeight = Math.Min(dMaximumZHeight, ((MillingDepthAdjusterS63)m_Pritalio.ToolController.MillingDepthAdjuster).MillingDepthComponent.DropHeight - 3.5d);
                }
            }
            else
            {
                // This minimum is computed here, but the unconditional reset below always
                // overrides it, so the autofocus search always starts at zero.
                dMinimumZHeight = Math.Max(dMinimumZHeight, Math.Min(dMaximumZHeight - 5d, m_Pritalio.PritalioSettings.TableHeightLevel_mm - m_Pritalio.CameraFocusHeightDifference_mm));
            }

            // With a real tool loaded (neither BLIND nor NONE), the camera never goes above the
            // pen-up height.
            if (m_Pritalio.Pen != null && (m_Pritalio.Pen.CurrentToolType != PritalioToolType.BLIND && m_Pritalio.Pen.CurrentToolType != PritalioToolType.NONE))
            {
                dMaximumZHeight = Math.Min(dMaximumZHeight, m_Pritalio.PritalioSettings.PenUpHeight_mm);
            }

            // The lower autofocus limit is always zero when MoveToAutoFocus is called.
            dMinimumZHeight = 0d;

            return MoveToAutoFocus(dMinimumZHeight, dMaximumZHeight, this.AutoFocusStartInterval_mm, AutoFocusTargetPrecision_mm);
        }


        /// <summary>
        /// Ensure that all objects are within the defined working space and adjust autofocus limits accordingly.
        /// Refined by the input of any previously found focusing.
        /// </summary>
        /// <returns></returns>
        /// <seealso cref="MoveToAutoFocus"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result AutoFocusAroundFocusHeight()
        {
            return this.AutoFocusAroundFocusHeight(this.AutoFocusRefineInterval_mm);
        }

        /// <summary>
        /// Ensure that all objects are within the defined working space and adjust autofocus limits accordingly
        /// Refined by the input of any previously found focusing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result AutoFocusAroundFocusHeight(double theSearchInterval_mm)
        {
            if (!m_Pritalio.PritalioSettings.ShouldSerializeCameraFocusDistanceToSurface_mm())
            {
                return AutoFocus();
            }

            if (
                m_Pritalio.PritalioSettings.WorkingArea_mm == null ||
                !m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive())
            {
                return AutoFocus();
            }

            double aImminentSurfaceHeight = -1;
            Point2D expectedPosition = m_Pritalio.Movement.GetExpectedPosition();
            // Outside the working area the expected head position decides where the Z move starts
            // from: the tool-change height, or the lower of the tool-change height and the pen
            // surface height.
            if (!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(expectedPosition))
            {
                Point3D aExpected = null;
                Result aRes = m_Pritalio.Head.GetHeadPosition(CurrentPosition.Expected, out aExpected);
                if (aRes == Result.OK && aExpected != null && !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aExpected))
                {
                    // we move down from the toolchange area
                    aImminentSurfaceHeight = m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm;
                }
                else
                {
                    // we move down from the pen up height
                    aImminentSurfaceHeight = Math.Min(m_Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm, m_Pritalio.Pen.SurfaceHeight_mm);
                }
            }
            else
            {
                aImminentSurfaceHeight = m_Pritalio.Pen.SurfaceHeight_mm;
            }

            // The camera focus distance is subtracted from the expected surface height. Example:
            // surface 30 mm and focus distance 18 mm give a search base of 12 mm. A base at or
            // below zero falls back to the general autofocus.
            double dSearchBaseHeight = aImminentSurfaceHeight - m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm;
            if (dSearchBaseHeight <= 0)
            {
                return AutoFocus();
            }

            if (
                m_Pritalio.ToolController != null &&
                m_Pritalio.ToolController.MillingDepthAdjuster != null &&
                m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp)
            {
                MillingDepthAdjusterS63 ramp = m_Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjusterS63;
                if (ramp != null && !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(expectedPosition) && Math.Abs(expectedPosition.Y - ramp.MillingDepthComponent.LowestPositionY) < 30.0)
                {
                    // When the search interval straddles the drop height, it is halved around the
                    // excess so the upper end lands on the drop height. Example: drop height 10,
                    // base 9.8, interval 0.5 gives excess 0.7, interval 0.35 and base 9.65, so the
                    // range ends at exactly 10.
                    if (dSearchBaseHeight + theSearchInterval_mm >= ramp.MillingDepthComponent.DropHeight && dSearchBaseHeight < ramp.MillingDepthComponent.DropHeight)
                    {
                        double aExcess = ramp.MillingDepthComponent.DropHeight - (dSearchBaseHeight - theSearchInterval_mm);
                        if (aExcess > 0)
                        {
                            theSearchInterval_mm = 0.5 * aExcess;
                            dSearchBaseHeight = ramp.MillingDepthComponent.DropHeight - theSearchInterval_mm;
                        }
                    }
                    // If the narrowed interval still reaches the drop height, the focus search
                    // falls back to the general autofocus limits.
                    if (dSearchBaseHeight + theSearchInterval_mm >= ramp.MillingDepthComponent.DropHeight)
                    {
                        return AutoFocus();
                    }
                }
            }

            return AutoFocusAround(dSearchBaseHeight, theSearchInterval_mm);
        }


        /// <summary>
        /// Move to a particular height near to given focus height position
        /// </summary>
        /// <param name="theFocusHeight">The base focus height, thus the height difference between pen and camera/workbench at said position</param>
        /// <remarks>Takes height values as the expected height of the camera. (That is the material surface height - that of the camera to the material)</remarks>
        /// <returns>Codes of <see cref="GALDELIO.Core.Client.IContracts.Enumerations.Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result AutoFocusAround(double theFocusHeight)
        {
            return AutoFocusAround(theFocusHeight, this.AutoFocusRefineInterval_mm);
        }

        /// <summary>
        /// Move to a particular height near to given focus height position with a distance of
        /// an interval to both the front and back
        /// </summary>
        /// <param name="theFocusHeight">The base focus height, thus the height difference between pen and camera/workbench at said position</param>
        /// <param name="theSearchDistance">Length of search interval before and after position</param>
        /// <returns>Codes of <see cref="GALDELIO.Core.Client.IContracts.Enumerations.Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result AutoFocusAround(double theFocusHeight, double theSearchDistance)
        {
            // The search range is the focus height plus or minus the distance, clipped to the soft
            // frame's Z limits. The start interval is half the distance. Example: 12 ± 0.5 gives
            // 11.5..12.5 with a start interval of 0.25.
            double dMinimumZHeight = theFocusHeight - theSearchDistance;
            double dMaximumZHeight = theFocusHeight + theSearchDistance;

            if (m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.SoftFrame_mm != null)
            {
                dMinimumZHeight = Math.Max(dMinimumZHeight, m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin);
                dMaximumZHeight = Math.Min(dMaximumZHeight, m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax);
            }

            return MoveToAutoFocus(dMinimumZHeight, dMaximumZHeight, 0.5 * theSearchDistance, AutoFocusTargetPrecision_mm);
        }

        /// <summary>
        /// Move to a given search interval (to both the front and back) 
        /// to the g-codes' information about the current z height
        /// </summary>
        /// <param name="theSearchDistance">Length of search interval before and after position</param>
        /// <returns>Codes of <see cref="GALDELIO.Core.Client.IContracts.Enumerations.Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result AutoFocusAroundCurrentPosition(double theSearchDistance)
        {
            double dCurrentPosition = m_Pritalio.ZAxis.ExpectedZPosition_mm;
            return AutoFocusAround(dCurrentPosition, theSearchDistance);
        }

        /// <summary>
        /// Adapt image size to current control size (threadsafe)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void adaptSize()
        {
            if (m_CameraView != null && !m_CameraView.IsDisposed)
            {
                if (m_CameraView.InvokeRequired)
                {
                    ThreadSafeAccess.ParameterlessVoidFunctionDelegate executeAdaptSizeDelegate = executeAdaptSize;
                    m_CameraView.Invoke(executeAdaptSizeDelegate);
                    return;
                }
                executeAdaptSize();
            }
        }

        /// <summary>
        /// Adapt image size to current control size
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void executeAdaptSize()
        {
            // The image size is only set while the image is attached to this control.
            if (m_IsImageShownHere)
            {
                int aWidth, aHeight;
                Size aSize = m_CameraView.ImageControl.Size;
                aWidth = aSize.Width;
                aHeight = m_CameraView.ImageControl.Size.Height;
                // The image is fitted into the control at a 4:3 aspect ratio, limited by the
                // narrower side. Example: a 800×700 control gives 800×600, and a 1000×600 control
                // gives 800×600.
                if ((int)((double)aHeight * 4d / 3d) > aWidth)
                {
                    aHeight = (int)((double)aWidth * 3d / 4d);
                }
                else
                {
                    aWidth = (int)((double)aHeight * 4d / 3d);
                }
                SetImageSize(aWidth, aHeight);
            }
        }

        /// <summary>
        /// Hide the dialog.
        /// The user cannot close the dialog with function buttons
        /// </summary>
        /// <param name="sender">Object requesting this action</param>
        /// <param name="e">Event info</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CameraDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_CameraView != null && !m_CameraView.IsDisposed && m_CameraView.Visible)
            {
                // The cross-thread path stores settings and hides the dialog, but fires no
                // camera-hidden info. Only the UI-thread path fires it.
                if (m_CameraView.InvokeRequired)
                {
                    ThreadSafeAccess.ParameterlessVoidFunctionDelegate aDelegate = StoreWindowSettings;
                    m_CameraView.Invoke(aDelegate);
                    aDelegate = m_CameraView.Hide;
                    m_CameraView.Invoke(aDelegate);
                }
                else
                {
                    StoreWindowSettings();
                    m_CameraView.Hide();
                    m_Pritalio.EventsAndMessages.fireCameraInfo(
                        PritalioController.ThisModuleId,
                        CameraInfoCodes.CameraViewHidden,
                        Core.Client.IContracts.Enumerations.Type.InfoType.Info,
                        4, //"MSG_CAMERA_VIEW_HIDDEN"
                        TranslationController.tr("MSG_CAMERA_VIEW_HIDDEN", this),
                        PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.FullDateAndTime));
                }
            }
            // Closing is cancelled while the view lives, unless IsDialogTerminatedAtClose is set.
            // Closing therefore only hides the dialog.
            if (
                m_CameraView != null &&
                !m_CameraView.IsDisposed &&
                !m_IsDialogTerminatedAtClose)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Store left upper corner coordinates nad dimensions 
        /// </summary>
        /// <remarks>
        /// Shall be only called onscreen user action
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StoreWindowSettings()
        {
            // Settings are saved only from a visible form, so a hidden dialog never overwrites the
            // stored location with an off-screen one.
            if (m_CameraView != null && !m_CameraView.IsDisposed && m_CameraView.Visible)
            {
                Form aDialog = m_CameraView as Form;
                if (aDialog != null)
                {
                    m_Pritalio.PritalioSettings.CameraWindowLocation = aDialog.Location;
                    m_Pritalio.PritalioSettings.CameraWindowSize = aDialog.Size;
                }
            }
        }


        /// <summary>
        /// Start to show live of camera (threading-blind)
        /// </summary>
        /// <returns>Code of <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result executeShowLive()
        {
            Result aRes;
            // A showImageInControl failure stops the method before live mode starts. A non-zero
            // return from ImageLive maps to CAA_E_INTERNAL_ERROR.
            if (!m_IsImageShownHere)
            {
                aRes = showImageInControl();
                if (aRes != Result.OK) return aRes;
            }
            int aRet = ImageLive();
            if (aRet != 0)
            {
                return Result.CAA_E_INTERNAL_ERROR;
            }
            return Result.OK;
        }

        /// <summary>
        /// Show the camera's mapping video area and enable the advanced functions
        /// </summary>
        /// <param name="theWindowOwner">Top-level window</param>
        /// <param name="theDoShow">Whether to open the gui</param>
        /// <returns>Codes of <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ShowCameraDialog(IWin32Window theWindowOwner, bool theDoShow)
        {
            if (m_Pritalio.GetOptionAvailability(Options.Camera) == OptionState.NotAvailable)
                return (Result)(-1);
            else if (theDoShow && m_Pritalio.GetOptionAvailability(Options.Camera) != OptionState.Activated)
                return Result.CAA_E_BAD_ACTION;
            else if (!theDoShow)
            {
                // A hide request is a no-op when there is no visible dialog.
                if (m_CameraView == null || m_CameraView.IsDisposed || !m_CameraView.Visible)
                {
                    return Result.OK;
                }
            }

            // Reentry during initialization is refused with CAA_E_NO_DATA, which prevents a second
            // concurrent show.
            if (m_IsCurrentlyInitializing)
            {
                return Result.CAA_E_NO_DATA;
            }
            // The dialog must exist before its InvokeRequired state can be checked for marshaling.
            createDialogIfNecessary(theWindowOwner);
            if (m_CameraView.InvokeRequired)
            {
                UIHelper.Delegate_SetModelessFormShowState aDelegate = ShowCameraDialog;
                Object aRes = m_CameraView.Invoke(aDelegate, theWindowOwner, theDoShow);
                // A non-Result return from the UI thread is treated as success.
                return aRes is Result ? (Result)aRes : Result.OK;
            }
            // Make the camera window visible (if it isn't already) and perform the 
            // initialization neccessary to show the live video.
            if (theDoShow)
            {
                try
                {
                    m_IsCurrentlyInitializing = true;
                    bool isCheckingForPickingNecessary;
                    return makeCameraImageVisible(theWindowOwner, out isCheckingForPickingNecessary);
                }
                finally
                {
                    m_IsCurrentlyInitializing = false;
                }
            }
            else
            {
                m_CameraView.Hide();
                return Result.OK;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result makeCameraImageVisible(IWin32Window theWindowOwner, out bool isCheckingForPickingNecessary)
        {
            Result aRes = Result.CAA_E_NOT_INITIALIZED;

            try
            {
                m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                    this,
                    TemporaryMessageEventArgs.Type.WaitWhileConnectingCamera,
                    TemporaryMessageEventArgs.Status.Starting);

                m_CameraDialogOwner = theWindowOwner;
                isCheckingForPickingNecessary = false;
                if (!m_IsCameraInitialized)
                {
                    Result aResult = InitCamera();
                    if (aResult != Result.OK)
                    {
                        aRes = aResult;
                        return aRes;
                    }
                    isCheckingForPickingNecessary = true;
                }
                if (!m_CameraView.Visible)
                {
                    Form aDialog = m_CameraView as Form;
                    if (aDialog != null)
                    {
                        if (m_Pritalio.PritalioSettings.ShouldSerializeCameraWindowSize())
                        {
                            aDialog.Size = m_Pritalio.PritalioSettings.CameraWindowSize;
                        }
                        if (m_Pritalio.PritalioSettings.ShouldSerializeCameraWindowLocation())
                        {
                            aDialog.Location = m_Pritalio.PritalioSettings.CameraWindowLocation;
                        }
                    }
                    if (!m_CameraView.InvokeRequired)
                    {
                        m_CameraView.Show(theWindowOwner);
                    }
                    else
                    {
                        ThreadSafeAccess.FormShowDelegate aShowDelegate = m_CameraView.Show;
                        m_CameraView.Invoke(aShowDelegate, theWindowOwner);
                    }
                    // Pumping messages around a short sleep lets the form create its window before
                    // the image is attached to its control.
                    Application.DoEvents();
                    Thread.Sleep(10);
                    Application.DoEvents();
                }

                // Light can only be changed if it is dimmable
                m_CameraView.IsLightChangePossible = m_Pritalio.CameraLight.IsCameraLightDimmable;

                // Show the live from camera
                if (!m_IsImageShownHere)
                {
                    Result aRetOK = showImageInControl();
                    if (aRetOK != Result.OK)
                    {
                        aRes = aRetOK;
                        return aRes;
                    }
                    Result aShowLiveRes = executeShowLive();
                    if (aShowLiveRes != Result.OK)
                    {
                        // only log a failure to go to live
                        m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                     SubDialogOwnerForm,
                     SubDialogOwnerWindow,
                     GALDELIO.Machines.Pritalio.StateControlling.Messages.MessageEventType.CameraShowLiveFailed,
                     GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error,
                     MessageBoxButtons.OK);
                    }
                }

                // Sets to a reasonable measure mode
                Application.DoEvents();
                MeasureMode aMode = m_CameraView.CurrentMeasureMode;
                // A None mode is replaced by PointToPoint on the UI thread before being applied to
                // the camera.
                if (aMode == MeasureMode.None)
                {
                    aMode = MeasureMode.PointToPoint;
                    Action aAction = () =>
                    {
                        m_CameraView.CurrentMeasureMode = aMode;
                    };
                    if (m_CameraView.InvokeRequired)
                    {
                        m_CameraView.Invoke(aAction);
                    }
                    else
                    {
                        aAction();
                    }
                }

                SetMeasurementMode(aMode);
                //Set display units to those set in the user preferences.
                DisplayUnit = UserUnits.LengthUnit;
                adaptSize();
                aRes = Result.OK;
                return aRes;
            }
            finally
            {
                // The temporary "connecting" message always ends as either succeeded or failed.
                // aRes stays at its non-OK initial value on any early return or exception.
                if (aRes == Result.OK)
                {
                    m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                        this,
                        TemporaryMessageEventArgs.Type.WaitWhileConnectingCamera,
                        TemporaryMessageEventArgs.Status.Succeeded);
                }
                else
                {
                    m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                        this,
                        TemporaryMessageEventArgs.Type.WaitWhileConnectingCamera,
                        TemporaryMessageEventArgs.Status.Failed);                    
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createDialogIfNecessary(IWin32Window theWindowOwner)
        {
            if (m_CameraView == null || m_CameraView.IsDisposed)
            {
                // Continue this method on the main thread.
                Form aOwner = theWindowOwner as Form;
                if (aOwner == null || aOwner.IsDisposed)
                {
                    aOwner = m_Pritalio.Camera.CameraDialogOwner;
                }
                if (aOwner == null || aOwner.IsDisposed)
                {
                    aOwner = m_Pritalio.OcxHostingForm;
                }
                if (aOwner == null || aOwner.IsDisposed)
                {
                    aOwner = m_Pritalio.ApplicationMainForm as Form;
                }
                if (aOwner != null && !aOwner.IsDisposed && aOwner.InvokeRequired)
                {
                    // We have been called from another thread.  Invoke a delegate to run on the main thread instead, and then just quit now.
                    GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate aShowCameraDialogDelegate = initCameraDialog;
                    aOwner.Invoke(aShowCameraDialogDelegate);
                    return;
                }
                initCameraDialog(); // invoke in gui thread
            }
        }

        /// <summary>
        /// Show the camera image in the image control of the camera view
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result showImageInControl()
        {
            if (m_CameraView != null && !m_CameraView.IsDisposed && m_CameraView.InvokeRequired)
            {
                // We have been called from another thread.  Invoke a delegate to
                // run on the main thread instead, and then just quit now.
                UIHelper.ParameterlessResultFunctionDelegate d = showImageInControl;
                Object aRes = m_CameraView.Invoke(d);
                return aRes is Result ? (Result)aRes : Result.E_UNEXPECTED;
            }
            if (!m_IsCameraInitialized)
            {
                GALDELIO.Core.Client.IContracts.Enumerations.Result aRes = InitCamera();
                if (aRes != Result.OK)
                {
                    m_Pritalio.EventsAndMessages.ShowError(
                        m_Pritalio.InvokableForm,
                        String.Format(TranslationController.tr("MSG_INIT__FAILED", this), aRes));
                    return aRes;
                }
            }
            // The SetUpTool host needs the dialog shown and given 100 ms before ImageShow is
            // called on its control.
            if (m_CameraView is CameraDialog && m_Pritalio.Host == HostApplication.SetUpTool)
            {
                if (!m_CameraView.Visible)
                {
                    m_CameraView.Show(m_CameraDialogOwner);
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            int aRet = ImageShow(m_CameraView.ImageControl);
            if (aRet == 0)
            {
                m_IsImageShownHere = true;
                return Result.OK;
            }
            else
            {
                // After a failed show, the image is hidden. The service message box appears only
                // in test and setup hosts.
                ImageHide();
                if (m_Pritalio.Host == HostApplication.TestApplication ||
                    m_Pritalio.Host == HostApplication.SetUpTool)
                {
                    UIHelper.ShowServiceMessageBox(
                        SubDialogOwnerWindow,
                        String.Format(TranslationController.tr("MSG_ERROR_IMAGE_SHOW_RESULT", this), QL_LibWrapper.TranslateErrorCodeToString(aRet)),
                        TranslationController.tr("MSG_ERROR_SHOWING_CAMERA_IMAGE", this),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
                return Result.CAA_E_INTERNAL_ERROR;
            }
        }

        ///<summary>
        /// Initialize camera. Don't show image. Don't show dialog.
        ///</summary>
        ///<returns>Codes of <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result InitCamera()
        {
            // The previous flag value is restored in the finally block. This way, a nested call
            // from ShowCameraDialog, which already sets the flag, does not clear it early.
            bool aRunning = m_IsCurrentlyInitializing;
            try
            {
                m_IsCurrentlyInitializing = true;

                // The check runs after the flag is set, so callers see "initializing" even on this
                // early return.
                if (IsCameraInitialized)
                    return Result.OK;
                Result aRes = executeInitCamera();
                if (m_Pritalio != null && m_Pritalio.CameraLight != null)
                {
                    if (m_Pritalio.PritalioSettings != null &&
                        m_Pritalio.PritalioSettings.ShouldSerializeCameraLastUsedLightValue_Percent())
                    {
                        ForwardCameraLightSettings(m_Pritalio.PritalioSettings.CameraLastUsedLightValue_Percent);
                    }
                    // This subscribes on every call that reaches this point, including calls where
                    // initialization failed. Repeated calls add further handlers.
                    m_Pritalio.CameraLight.CameraLightChanged += CameraLight_CameraLightChanged;
                }
                return aRes;
            }
            finally
            {
                m_IsCurrentlyInitializing = aRunning;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CameraLight_CameraLightChanged(
            object theSender,
            CameraLightChangedEventArgs theEventArgs)
        {
            ForwardCameraLightSettings(theEventArgs.LightValue_Percent);
        }

        ///<summary>
        /// Move to focus height without offset
        ///</summary>
        ///<returns>Codes of <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveToFocusHeight()
        {
            // A zero offset means the focus height itself.
            return MoveToFocusHeight(0.0);
        }

        ///<summary>
        /// Close the camera
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Dispose()
        {
            // The window settings are stored before the view is destroyed, because they can only
            // be read from a live visible form.
            StoreWindowSettings();
            if (m_IsImageShownHere)
            {
                ImageHide();
                m_IsImageShownHere = false;
            }
            if (m_CameraView != null)
            {
                if (!m_CameraView.IsDisposed)
                {
                    m_CameraView.Destroy();
                }
                m_CameraView = null;
            }
        }

        #region public wrapper
        ///<summary>
        /// Wrapper for general geometric searching results for compatibility with 3.19 or older camera firmware.
        ///</summary>
        ///<remarks>Check out exactly which vector is transmitted by the camera modul</remarks>
        ///<param name="theIndex">Element index of the camera module's [or another] search result</param>
        ///<param name="theDistanceFromCenterX">Position x of the found item</param>
        ///<param name="theDistanceFromCenterY">Position y of the found item</param>
        ///<returns>Codes of <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSearchResult(int theIndex, ref double theDistanceFromCenterX, ref double theDistanceFromCenterY)
        {
            double aDiameter = 0.0d;
            double aAngle = 0.0d;
            double aScale = 0.0d;
            double aScore = 0.0d;
            double aSearchTime = 0.0d;
            Int32 aRes = GetSearchResult(theIndex, ref theDistanceFromCenterX, ref theDistanceFromCenterY,
                ref aDiameter, ref aAngle, ref aScale, ref aScore, ref aSearchTime);
            return (int)aRes;
        }

        /// <summary>     
        /// Use this function to implement a line width measuring.
        /// </summary>
        /// <param name="theOrientation">Preparsing of line lists</param>
        /// <param name="theNumberOfLinesToCheck">Number of lines found</param>
        /// <param name="aDistanceBestParallelLine">Place to store the line distance</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool getBestParallelLineFromLastResult(LineOrientation theOrientation, Int32 theNumberOfLinesToCheck, out double aDistanceBestParallelLine)
        {
            aDistanceBestParallelLine = -1;
            // The result is true only when GetLineDistance returns 0. Otherwise the distance is -1
            // or whatever the call wrote.
            if (GetLineDistance(ref aDistanceBestParallelLine) == 0)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReStartShowingPicture()
        {
            if (m_CameraView != null && !m_CameraView.IsDisposed)
            {
                if (m_CameraView.InvokeRequired)
                {
                    ThreadSafeAccess.ParameterlessVoidFunctionDelegate aReStartShowingPicture = ReStartShowingPicture;
                    m_CameraView.Invoke(aReStartShowingPicture);
                    return;
                }
                // The image is detached before being shown again, so ImageShow always attaches to
                // the current control.
                if (m_IsImageShownHere)
                {
                    ImageHide();
                    m_IsImageShownHere = false;
                }
                showImageInControl();
                m_CameraView.ImageControl.Refresh();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AdaptImageSize()
        {
            if (m_IsImageShownHere)
            {
                adaptSize();
                StoreWindowSettings();
            }
        }

        /// <summary>
        /// Find the best fiducial, center the camera on it and search again.
        /// </summary>
        /// <param name="isFiducialFound"></param>
        /// <returns>Codes of <see cref="Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result FindFiducialAndCenter(out bool isFiducialFound)
        {
            FiducialSearchResult aResult;
            Result aRes = m_Pritalio.Camera.FindBestFiducial(out isFiducialFound, out aResult);

            if (aRes != Result.OK)
            {
                return aRes;
            }

            if (!isFiducialFound)
            {
                return Result.OK;
            }

            // The fiducial offset is relative to the current position. The move goes first to a
            // point 1 mm off in X and Y, then to the target, so the final approach always comes
            // from the same direction.
            Point2D aCenterMachinePos = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X + aResult.PosX, m_Pritalio.Movement.CurrentPosition_mm.Y + aResult.PosY);
            aRes = m_Pritalio.Movement.MoveAbs(aCenterMachinePos + new Point2D(1, 1));
            if (aRes != Result.OK)
            {
                return aRes;
            }
            aRes = m_Pritalio.Movement.MoveAbs(aCenterMachinePos);
            if (aRes != Result.OK)
            {
                return aRes;
            }
            aRes = m_Pritalio.Camera.FindBestFiducial(out isFiducialFound, out aResult);

            return aRes;
        }

        #endregion public wrapper

        /// <summary>
        /// <see cref="AllowUserMovements"/>
        /// </summary>        
        public event EventHandler<IdAndBoolEventArgs> AllowUserMovements;

        /// <summary>
        /// <see cref="AllowUserMovements"/>
        /// </summary>
        /// <param name="theAllow"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void fireAllowUserMovements(bool theAllow)
        {
            // This is a null check on the event before raising it. The id is always 0.
            if (AllowUserMovements != null)
                AllowUserMovements(this, new IdAndBoolEventArgs(0, theAllow));
        }

        /// <summary>
        /// Measure the focus distance to the surface starting at a single point
        /// </summary>
        /// <returns>Codes of <see cref="GALDELIO.Core.Client.IContracts.Enumerations.Result"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result MeasureCurrentFocusDistanceToSurface_mm(Point2D theSearchStartPoint)
        {
            // The single point is wrapped in a list for the multi-point overload.
            List<Point2D> aSearchStartPoints = new List<Point2D>();
            aSearchStartPoints.Add(theSearchStartPoint);
            return MeasureCurrentFocusDistanceToSurface_mm(aSearchStartPoints);
        }
        #endregion public
    }
}
