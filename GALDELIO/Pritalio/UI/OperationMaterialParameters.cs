/*
 * Runs the material setup dialog for the connected machine. It loads the available materials, the
 * thicknesses and the material rectangle from the machine settings into the dialog, and keeps the
 * corner and size fields in step with mouse clicks, joystick moves and typed corners. When the
 * user confirms, it writes the values back and saves the settings. It also switches between 2D
 * milling (depth-limiter state Off, PCB flag set) and 2.5D milling (state On). For 2.5D it removes
 * the loaded tool, prompts for the depth-limiter exchange, then picks and loads a suitable long
 * tool and may start the spindle. startOperation has to run first: it resolves myMachine and
 * myPritalio, hooks the position events and blocks until DialogResult leaves None, while
 * stopOperation unhooks the events and restores the states it captured.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;

using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.ProcessData;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.ToolLibrary;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;

using Point3D = GALDELIO.Core.Utility.Point3D;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// The material rectangle is edited on a working copy (myTempMaterialArea) that is pushed to
    /// the machine live; the rectangle held at start is put back on cancel and close. A parameter
    /// passed through IParameterizable switches the dialog into production view mode.
    /// </summary>
    public class OperationMaterialParameters : OperationController, IParameterizable
    {
        #region Variables
        internal const double MaxMaterialThickness2D_mm = 3.5;

        /// <summary>
        /// checkValuesDefined writes these defaults into the settings when the stored surface
        /// thickness is unspecified or a stored thickness is negative, so updateView never shows
        /// those unset values.
        /// </summary>
        private const double myDefaultSurfaceThickness_mm = 0.018;        // 18 um Cu cladding thickness @ 35 um copper foil
        private const double myDefaultUnderlayPlateThickness_mm = 2.0;    // 2 mm MDF underlay plate
        private const double myDefaultMaterialThickness_mm = 1.55;        // 1.55 mm carrier thickness
        private const double myDefaultMKHPThickness_mm = 6.0;             // 6 mm MKHP step height

        /// <summary>
        /// getToolSpotFor25D accepts a tool only if its DiameterMax is strictly greater than the
        /// limit for the teaching mode in use: 0.4 mm with the spindle running, otherwise 0.8 mm.
        /// The same limit is quoted to the user in the no-tool message.
        /// </summary>
        internal const double MinToolDiameterForTeachingWithSheet_mm = 0.8;
        internal const double MinToolDiameterForTeachingWithSpindleOn_mm = 0.4;

        /// <summary>
        /// Both machine references stay null until startOperation or switchDepthProcessMode
        /// resolves them from UILogicController, so methods that read them depend on one of those
        /// having run.
        /// </summary>
        private MachineLogicController myMachine;
        private PritalioController myPritalio;
        private FormMaterialParameters myDialog;
        private GALDELIOToolLibrary myToolLibrary;
        /// <summary>
        /// Maps each display name shown in the dialog to its material GUID. updateView rebuilds it
        /// and onViewOk resolves the selected name through it.
        /// </summary>
        private Dictionary<string, string> myMaterialGUIDs;
        /// <summary>
        /// Material rectangle taken from the machine at start; onViewCancel and onViewClose put it
        /// back on the machine.
        /// </summary>
        private Rect2D myBackUpArea;
        /// <summary>
        /// The mouse-mover and joystick states from before the dialog opened. stopOperation
        /// restores them, and turns the mouse mover off only if it was off before.
        /// </summary>
        private bool myWasMouseMoverActive;
        private bool myWasJoystickActive;
        private Point2D myMaterialSize;
        /// <summary>对话框中显示的材料区域</summary>
        private Rect2D myTempMaterialArea;
        /// <summary>
        /// While true (only inside Prepare25DMode) the dialog stays visible during the
        /// tool-magazine assignment in insertToolFor25DMode.
        /// </summary>
        private bool myIsSilentSwitching;
        /// <summary>
        /// Cover-monitoring state captured in startOperation, restored in stopOperation and after a
        /// failed spindle start.
        /// </summary>
        private bool myOldCoverMonitoring;
        /// <summary>
        /// Current depth mode; it stays Inapplicable until startOperation or a mode switch sets it,
        /// so the first switch to either 2D or 2.5D always does its work.
        /// </summary>
        private DepthProcessMode myProcessMode;
        /// <summary>
        /// True once a tool is prepared for 2.5D. SwitchTo25DIfNeeded runs the preparation only
        /// while this is false, and the 2D path clears it.
        /// </summary>
        private bool myIs25DPrepared;
        /// <summary>
        /// Holds the parameters given through SetParameter; a non-null last parameter puts the
        /// dialog into production view mode.
        /// </summary>
        private OperationParametersContainer myParameters;
        #endregion

        #region Constructors

        /// <summary>
        /// Wires the dialog's corner, position and mode events to this class. myPritalio is still
        /// null here, so workingArea returns its fallback frame and that frame becomes the first
        /// temporary material area.
        /// </summary>
        public OperationMaterialParameters() : base(1059)
        {
            myBackUpArea = new Rect2D();
            myDialog = new FormMaterialParameters();
            OperationView = myDialog;
            myDialog.LowerLeftChanged += onLowerLeftChanged;
            myDialog.UpperRightChanged += onUpperRightChanged;
            myDialog.PositionChanged += onPositionChanged;
            myDialog.ApplicationModeChanged += onApplicationModeChanged;
            // Stays null until updateView builds the name-to-GUID map.
            myMaterialGUIDs = null;

            myParameters = new OperationParametersContainer();

            myToolLibrary = UILogicController.InstanceRP.ToolLibrary;
            Rect3D area = workingArea;
            myDialog.WorkingArea = area;
            myMaterialSize = new Point2D(0, 0);
            myTempMaterialArea = area;
            myOldCoverMonitoring = false;
            myProcessMode = DepthProcessMode.Inapplicable;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Operation 1051 is accepted at once; every other id goes to the base class check.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            // really nasty hack but otherwise the whole pulling of depth limiter would require a huge refactoring
            if (theOtherOperationID == 1051)
            {
                return true;
            }

            return base.IsValid(theOtherOperationID);
        }

        /// <summary>
        /// Active soft frame。 Dummy Soft frame if the head does not define a frame.
        /// </summary>
        private Rect3D workingArea
        {
            get
            {
                Rect3D activeFrame;
                // Any missing controller or head, or any result other than Ok from the head, gives
                // the fallback frame 0..305 in X and 0..226 in Y with zero Z, by the same min/max
                // argument order that Rect2D uses in this class.
                if (myPritalio == null || myPritalio.Head == null || myPritalio.Head.GetActiveHeadSoftFrame(out activeFrame) != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
                {
                    activeFrame = new Rect3D(0, 305, 0, 226, 0, 0);
                }
                return activeFrame;
            }
        }
        #endregion

        #region private methods

        private void updateView()
        {
            // Called from a worker thread, the method re-enters itself on the dialog's UI thread
            // through Invoke and returns, so the body below only runs on the UI thread.
            if (myDialog.InvokeRequired)
            {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate del = updateView;
                myDialog.Invoke(del);
                return;
            }

            // The map is rebuilt on every call, so names of materials removed from the library
            // drop out.
            myMaterialGUIDs = new Dictionary<string, string>();
            string selectedMaterialGUID = myPritalio.PritalioSettings.MaterialSettings.Material_InsertedType;

            ToolDataHandler toolDataHandler = myToolLibrary.ToolDataHandler;
            IEnumerable<Material> materials = toolDataHandler.GetAvailableMaterials();
            List<string> lMaterials = new List<string>();
            string selectedMaterialName = string.Empty;
            // Duplicate names get the GUID appended, plus '*' until unique: a second "FR4" becomes
            // "FR4_" plus its GUID, and a third with the same result gets an extra '*'. The dialog
            // list and the map keys therefore always match one-to-one.
            foreach (Material material in materials)
            {
                string materialName = material.Name;
                string materialGUID = material.GUID;
                if (myMaterialGUIDs.Keys.Contains(materialName))
                {
                    materialName = materialName + "_" + materialGUID;
                    while (myMaterialGUIDs.Keys.Contains(materialName))
                    {
                        materialName += "*";
                    }
                }

                myMaterialGUIDs[materialName] = materialGUID;
                lMaterials.Add(materialName);

                // With no material stored in the settings, the first material in the library
                // becomes the selected one and is written back to the settings; with an empty
                // library nothing is selected and the name stays empty.
                if (selectedMaterialGUID == null || selectedMaterialGUID == string.Empty)
                {
                    selectedMaterialGUID = materialGUID;
                    myPritalio.PritalioSettings.MaterialSettings.Material_InsertedType = materialGUID;
                }

                // The selection is matched by GUID, so it still finds a material whose display
                // name was disambiguated above.
                if (selectedMaterialGUID == materialGUID)
                {
                    selectedMaterialName = materialName;
                }
            }
            myDialog.AvailableMaterials = lMaterials;
            myDialog.SelectedMaterial = selectedMaterialName;

            myDialog.UnderlayPlateThickness_mm = 0;
            myDialog.SurfaceThickness_mm = 0;
            myDialog.MaterialThickness_mm = 0;
            myDialog.MaterialSize = new Point2D(0.0, 0.0);

            // The real stored values replace the zeroed fields; the vacuum-table flag is only
            // shown here and never written back by onViewOk.
            myDialog.UnderlayPlateThickness_mm = myPritalio.PritalioSettings.UnderlayPlateThickness_mm;
            myDialog.SurfaceThickness_mm = myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm;
            myDialog.MaterialThickness_mm = myPritalio.PritalioSettings.MaterialThickness_mm;
            myDialog.VacuumTableMounted = myPritalio.PritalioSettings.IsVacuumTableMounted;

            // Shows the machine's current head position; if the head query fails, the previous
            // position stays in the dialog.
            initHeadPosition(CurrentPosition.MachineCurrentPosition);

            myDialog.IsPCB = myPritalio.PritalioSettings.MaterialSettings.Material_IsPCB;

            Rect3D area = workingArea;
            myDialog.WorkingArea = area;

            double surfaceLevelMaterial = myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm;
            // Without a defined surface level in the process data, the stored level is overwritten
            // with -1 in the settings, and both corners below are shown with Z = -1.
            if (!UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined)
            {
                myMachine.Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm = -1;
                surfaceLevelMaterial = -1;
            }
            // A non-void machine rectangle is taken through DeepCopy; a null or void one is
            // replaced by the default area centred on the machine.
            if (myMachine.MaterialRectangle != null && !myMachine.MaterialRectangle.IsVoid())
            {
                myTempMaterialArea = myMachine.MaterialRectangle.DeepCopy();
            }
            else
            {
                myTempMaterialArea = CreateDefaultMaterialArea();
            }
            // Size and both corners come from the same rectangle and share the surface level as Z,
            // so the dialog starts in a consistent state.
            myDialog.MaterialSize = new Point2D(myTempMaterialArea.Width, myTempMaterialArea.Height);
            myDialog.MaterialLowerCorner = new Point3D(myTempMaterialArea.XMin, myTempMaterialArea.YMin, surfaceLevelMaterial);
            myDialog.MaterialUpperCorner = new Point3D(myTempMaterialArea.XMax, myTempMaterialArea.YMax, surfaceLevelMaterial);
        }

        /// <summary>
        /// Creating default material rectangle (12" x 9" - so the default height is 9" = 229 mm)
        /// </summary>
        /// <returns>The default material area</returns>
        public static Rect2D CreateDefaultMaterialArea()
        {
            // Millimetre values: 305 wide by 229 high, used as the nominal size before clipping.
            double defaultMaterialWidth = 305;
            double defaultMaterialHeight = 229;
            Rect2D retVal = new Rect2D();
            MachineLogicController machineController = UILogicController.InstanceRP.MachineController;

            // With no machine controller the rectangle is anchored at the origin (last branch);
            // otherwise it is centred first and then clipped.
            if (machineController != null)
            {
                PritalioController pritalioController = machineController.Pritalio;
                if (pritalioController != null && pritalioController.IsConnected)
                {
                    // With a vertical mirroring axis the height is centred on
                    // ReflexionAxisPoint1.Y and the width on the midpoint of the two points' X.
                    // Example: X of 0 and 400 with Y 150 gives X 47.5..352.5 and Y 35.5..264.5.
                    if (pritalioController.MirroringAxis == MirroringAxisType.VerticalAxis)
                    {
                        retVal.YMax = machineController.ReflexionAxisPoint1.Y + defaultMaterialHeight / 2;
                        retVal.YMin = machineController.ReflexionAxisPoint1.Y - defaultMaterialHeight / 2;
                        retVal.XMin = (machineController.ReflexionAxisPoint2.X + machineController.ReflexionAxisPoint1.X - defaultMaterialWidth) / 2;
                        retVal.XMax = (machineController.ReflexionAxisPoint2.X + machineController.ReflexionAxisPoint1.X + defaultMaterialWidth) / 2;
                    }
                    else
                    {
                        // Any other mirroring axis swaps the roles: the 229 mm side is centred on
                        // ReflexionAxisPoint1.X along X, and the 305 mm side is centred on the
                        // midpoint of the two points' Y.
                        retVal.XMax = machineController.ReflexionAxisPoint1.X + defaultMaterialHeight / 2;
                        retVal.XMin = machineController.ReflexionAxisPoint1.X - defaultMaterialHeight / 2;
                        retVal.YMin = (machineController.ReflexionAxisPoint2.Y + machineController.ReflexionAxisPoint1.Y - defaultMaterialWidth) / 2;
                        retVal.YMax = (machineController.ReflexionAxisPoint2.Y + machineController.ReflexionAxisPoint1.Y + defaultMaterialWidth) / 2;
                    }
                }
                else
                {
                    // A disconnected machine centres the 305 x 229 rectangle on the working area's
                    // centre.
                    retVal.XMin = machineController.WorkingArea.Center.X - defaultMaterialWidth / 2;
                    retVal.XMax = machineController.WorkingArea.Center.X + defaultMaterialWidth / 2;
                    retVal.YMin = machineController.WorkingArea.Center.Y - defaultMaterialHeight / 2;
                    retVal.YMax = machineController.WorkingArea.Center.Y + defaultMaterialHeight / 2;
                }

                // Clipping only happens when every working-area value is positive. Example: with a
                // working area XMax of 300, the 352.5 above becomes 300, so the default can be
                // smaller than 305 x 229.
                if ((machineController.WorkingArea != null) && (machineController.WorkingArea.AreAllValuesPositive() == true))
                {
                    retVal.YMax = Math.Min(retVal.YMax, machineController.WorkingArea.YMax);
                    retVal.YMin = Math.Max(retVal.YMin, machineController.WorkingArea.YMin);
                    retVal.XMax = Math.Min(retVal.XMax, machineController.WorkingArea.XMax);
                    retVal.XMin = Math.Max(retVal.XMin, machineController.WorkingArea.XMin);
                }
            }
            else
            {
                // Fixed rectangle 0..305 by 0..229 when no machine controller exists.
                retVal = new Rect2D(0, defaultMaterialWidth, 0, defaultMaterialHeight);
            }

            return retVal;
        }


        /// <summary>
        /// Sets up the whole dialog session and then blocks in a message-pumping wait until a view
        /// handler or stopOperation sets a DialogResult.
        /// </summary>
        protected override void startOperation()
        {
            myMachine = UILogicController.InstanceRP.MachineController;
            myPritalio = UILogicController.InstanceRP.MachineController.Pritalio;
            // Without a connected machine the operation warns and aborts before any event is
            // hooked, so stopOperation has nothing to undo.
            if (myPritalio == null || myPritalio.IsConnected == false)
            {
                ShowWarningOn(UILogicController.MainFrame,
                              tr("MSG_CANT_RUN_OPERATION"),
                              tr("MSG_CANT_RUN_OPERATION_INFO"));
                Abort();
                return;
            }

            // check if we can switch to 2.5D mode
            if (myPritalio.Pen.SupportsRemovingDepthLimiter == false)
            {
                // A pen whose depth limiter cannot be removed can only mill 2D: 2.5D is disabled
                // in the dialog, the mode is fixed to 2D and the limiter state is forced Off.
                myDialog.Is25DModePossible = false;
                myProcessMode = DepthProcessMode.Milling2DDynamic;
                myPritalio.Pen.IsDepthLimiterMounted = State.TripleState.Off;
                UILogicController.InstanceRP.MachineController.UpdateDepthLimiterStatus();
            }
            else myDialog.Is25DModePossible = true;

            // Brings the limiter state in line with the PCB flag before the dialog is shown; this
            // may stop the spindle, unload the tool and prompt for a limiter exchange.
            checkAndSetDepthLimiter();

            // init dialog
            object param = myParameters.GetLastParameter();
            // Only the last queued parameter is looked at. No parameter means the normal dialog;
            // any parameter means production view, where cancel also counts as OK.
            if (param == null)
            {
                myDialog.ProductionViewMode = false;
            }
            else
            {
                // if probe is loaded -> unload the probe
                if (myMachine.Pritalio != null && myMachine.Pritalio.Head.ActiveHead == HeadTypes.Engraver)
                {
                    // Switches the active head to the plotter without further confirmation (false
                    // flag).
                    myMachine.Pritalio.Head.SetActiveHead(HeadTypes.Plotter, false);
                }
                myDialog.ProductionViewMode = true;
            }
            // Defaults must be in the settings before updateView copies them into the dialog.
            checkValuesDefined();

            // "Front" for material dialog
            TabWindow machineView = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;
            // Opens the 2D machine view if it is closed, otherwise brings it to the front, so the
            // material rectangle is visible while editing.
            if (!machineView.IsOpen)
            {
                machineView.Open(TD.SandDock.WindowOpenMethod.OnScreenActivate);
            }
            else
            {
                machineView.Activate();
            }

            ViewFramePositioning positioningViewFrame = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;

            // Both states are captured before they are changed below, so stopOperation can put
            // them back exactly.
            myWasJoystickActive = positioningViewFrame.IsManualMoveActive;
            myWasMouseMoverActive = myMachine.MouseMoverActive;

            // The mouse mover is needed so clicks in the machine view report positions; it is
            // started only if it was not already running.
            if (!myWasMouseMoverActive)
            {
                // Start MouseMover
                myMachine.MouseMoverActive = true;
            }

            // Clicks go to onPositionChanged, which may also start 2.5D preparation; joystick
            // moves only refresh the shown position. stopOperation removes both handlers.
            myMachine.MachiningPointClicked += onPositionChanged;
            positioningViewFrame.PositionChanged += onPositionChangedByJoystick;

            // The joystick is enabled for the whole session, whatever its state was before.
            positioningViewFrame.IsManualMoveActive = true;

            myOldCoverMonitoring = myMachine.CoverMonitoring;

            // The backup has to be taken before updateView replaces myTempMaterialArea and before
            // that area is pushed to the machine on the next lines.
            myBackUpArea = myMachine.MaterialRectangle;
            myIs25DPrepared = false;
            updateView();
            myMachine.MaterialRectangle = myTempMaterialArea;
            // If the mode is 2.5D and no tool is prepared yet, this loads one and starts the
            // spindle before the dialog appears.
            switchTo25DIfNeeded();

            // ActionsForMaterialChange runs after ShowView, so the dialog reacts to the selected
            // material once it is on screen.
            myDialog.ShowView(UILogicController.MainFrame);
            myDialog.ActionsForMaterialChange();
            myDialog.DialogResult = DialogResult.None;
            // Pumps UI messages every 250 ms until a handler sets a result; stopOperation sets
            // Cancel, which also ends this loop.
            while (myDialog.DialogResult == DialogResult.None)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
            }
        }

        private void checkValuesDefined()
        {
            // Surface thickness is checked through its Specified flag, while the two thicknesses
            // below count as unset only when negative. Example: a stored material thickness of -1
            // becomes 1.55, while 0 is kept.
            if (myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mmSpecified == false)
            {
                myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm = myDefaultSurfaceThickness_mm;
            }

            if (myPritalio.PritalioSettings.MaterialThickness_mm < 0)
            {
                myPritalio.PritalioSettings.MaterialThickness_mm = myDefaultMaterialThickness_mm;
            }

            if (myPritalio.PritalioSettings.UnderlayPlateThickness_mm < 0)
            {
                myPritalio.PritalioSettings.UnderlayPlateThickness_mm = myDefaultUnderlayPlateThickness_mm;
            }
        }

        /// <summary>
        /// 确认之后，将所有新的材料数据写进去
        /// </summary>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            // check surface thickness
            if (!isSurfaceThicknessValid())
            {
                // Failed validation: shows the 2D surface-thickness limit converted from
                // millimetres to the user's length unit, and returns before base.onViewOk, so the
                // dialog stays open and nothing is saved.
                UnitSystemInfo unitInfo = new UnitSystemInfo();
                unitInfo.LengthUnit = LengthUnits.Millimeter;

                string strTitle = tr("FRM_MATERIAL_SETTINGS");
                string strErrorMessage = string.Format(tr("MSG_MAX_SURFACE_THICKNESS_{0}_{1}_"),
                    UnitSystem.ConvertToUserValue(myPritalio.MaxSurfaceThickness2D_mm, MeasureType.Length, unitInfo),
                    UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit));

                ShowErrorOn(UILogicController.MainFrame, strTitle, strErrorMessage);
                
               return;
            }

            // The base OK handling runs only after validation passes; the settings are written
            // after it.
            base.onViewOk(theSender, theArgs);

            // get current data
            double oldSurfaceThickness_mm = myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm;
            // Old values must be read before the settings are overwritten further down, or the
            // change flags would always be false.
            double oldMaterialThickness_mm = myPritalio.PritalioSettings.MaterialThickness_mm;

            // Changes count only above 0.001 mm: 1.55 to 1.5505 is not a change, while 1.55 to 1.6
            // is.
            myMachine.HasMaterialSurfaceTicknesChanged = (Math.Abs(oldSurfaceThickness_mm - myDialog.SurfaceThickness_mm) > 0.001);
            myMachine.HasMaterialTicknesChanged = (Math.Abs(oldMaterialThickness_mm - myDialog.MaterialThickness_mm) > 0.001);

            Rect3D machineArea = workingArea;

            // Get material rectangular
            double surfaceLevelMaterial = myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm;

            if ((surfaceLevelMaterial != myDialog.MaterialThickness_mm) ||
                (myDialog.UnderlayPlateThickness_mm != myPritalio.PritalioSettings.UnderlayPlateThickness_mm) ||
                (myDialog.SurfaceThickness_mm != myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm))
            {
                UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = false;
            }

            // With the depth limiter in state On in the settings, the surface level counts as
            // defined whatever the checks above decided.
            if (myPritalio.PritalioSettings.IsDepthLimiterMounted == State.TripleState.On)
            {
                UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = true;
            }

            // Missing corners fall back to the working-area corners at the stored surface level,
            // so the rectangle below is never built from null points.
            if (myDialog.MaterialLowerCorner == null)
            {
                myDialog.MaterialLowerCorner = new Point3D(machineArea.XMin, machineArea.YMin, surfaceLevelMaterial);
            }
            if (myDialog.MaterialUpperCorner == null)
            {
                myDialog.MaterialUpperCorner = new Point3D(machineArea.XMax, machineArea.YMax, surfaceLevelMaterial);
            }

            // An empty or unknown selected name keeps the previously stored material GUID.
            if (!string.IsNullOrEmpty(myDialog.SelectedMaterial) && myMaterialGUIDs.Keys.Contains(myDialog.SelectedMaterial))
            {
                myPritalio.PritalioSettings.MaterialSettings.Material_InsertedType = myMaterialGUIDs[myDialog.SelectedMaterial];
            }
            // Any negative surface thickness is stored as exactly -1.
            if (myDialog.SurfaceThickness_mm < 0)
            {
                myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm = -1;
            }
            else
            {
                myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm = myDialog.SurfaceThickness_mm;
            }
            // The material thickness is written unchanged; only the surface thickness is
            // normalised above.
            myPritalio.PritalioSettings.MaterialThickness_mm = myDialog.MaterialThickness_mm;
            checkMaxMaterialThickness();

            // The dialog's size is kept in this operation; the machine rectangle below is rebuilt
            // from the corners, not from this size.
            myMaterialSize = myDialog.MaterialSize;

            Point3D lowPoint = myDialog.MaterialLowerCorner;
            Point3D highPoint = myDialog.MaterialUpperCorner;
            // The rectangle is built from the corner X and Y values (min X, max X, min Y, max Y
            // order) and passed through GetActualArea, the same call the corner handlers use on
            // the displayed rectangle.
            myMachine.MaterialRectangle = UILogicController.InstanceRP.MachiningDisplay.GetActualArea(new Rect2D(lowPoint.X, highPoint.X, lowPoint.Y, highPoint.Y));

            // When the two corners carry different Z values, the lower one becomes the surface
            // level. Example: Z 1.2 and 1.0 store 1.0.
            myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm = Math.Min(lowPoint.Z, highPoint.Z);
            myPritalio.PritalioSettings.MaterialSettings.Material_IsPCB = myDialog.IsPCB;

            // Save Settings
            if (myPritalio.PritalioSettings.SaveSettings() != Result.Ok)
            {
                // A failed save is only reported in the message list; the rest of the confirmation
                // still runs and the operation still finishes.
                UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
                    tr("MSG_CANT_SAVE_MATERIAL_SETTINGS"));
            }
            
            // Pushes the changed settings into the machine controller; the tool list is then given
            // the material found by GUID, or null if the library has no match.
            myMachine.UpdateMachineSettings();

            // update tool list
            UILogicController.InstanceRP.ProcessTools.ActualMaterial = actualMaterial;

            // Marks the operation finished; the tool info refresh after it picks up the new
            // material and thickness.
            ExecutionStatus = GALDELIO.Core.IContracts.ExecutionStatus.Finished;

            UILogicController.InstanceRP.MachineController.UpdateToolInfo();
        }

        private bool isSurfaceThicknessValid()
        {
            // Two limits must hold: the surface thickness may not exceed material thickness plus
            // the 2D maximum, and for PCB it may not exceed the 2D maximum alone. Example with a
            // maximum of 0.2: material 1.55 and surface 0.5 pass as non-PCB (0.5 <= 1.75) but fail
            // as PCB (0.5 > 0.2).
            return (myDialog.SurfaceThickness_mm <= myDialog.MaterialThickness_mm + myPritalio.MaxSurfaceThickness2D_mm) &&
                   (!myDialog.IsPCB || myDialog.SurfaceThickness_mm <= myPritalio.MaxSurfaceThickness2D_mm);
        }

        protected override void onViewCancel(object theSender, EventArgs theArgs)
        {
            // In production view mode cancel goes through the base OK handling (not this class's
            // override, so nothing is validated or saved here). After that, the limiter state is
            // synced and the PCB flag is re-derived from it: state Off means PCB.
            if (myDialog.ProductionViewMode == false)
                base.onViewCancel(theSender, theArgs);
            else
                base.onViewOk(theSender, theArgs);

            // Restore DepthLimiter (only when it was previously changed by user interaction)
            checkAndSetDepthLimiter();
            // restore view for depth limiter even no change was done
            myDialog.IsPCB = myPritalio.Pen.IsDepthLimiterMounted == State.TripleState.Off;

            // The rectangle from before the dialog goes back to the machine, discarding every live
            // corner edit, and the tool holder view is refreshed.
            myMachine.MaterialRectangle = myBackUpArea;
            myMachine.UpdateToolHolderView();
        }

        protected override void onViewClose(object theSender, EventArgs theArgs)
        {
            // Restore DepthLimiter (only when it was previously changed by user interaction)
            checkAndSetDepthLimiter();
            // restore view for depth limiter even no change was done
            myDialog.IsPCB = myPritalio.Pen.IsDepthLimiterMounted == State.TripleState.Off;

            // The depth limiter is synced and the PCB flag reset before the base close runs,
            // matching the order in onViewCancel.
            base.onViewClose(theSender, theArgs);

            // As on cancel, the rectangle captured in startOperation is put back on the machine.
            myMachine.MaterialRectangle = myBackUpArea;
            myMachine.UpdateToolHolderView();
        }

        private void checkAndSetDepthLimiter()
        {
            // Acts when the limiter state disagrees with the dialog's PCB flag (state Off should
            // match PCB) or is Unknown. Because == binds before !=, this reads (state == Off) !=
            // IsPCB. Example: state On with IsPCB true gives false != true, so it acts.
            if (myPritalio.Pen.IsDepthLimiterMounted == State.TripleState.Off != myDialog.IsPCB
                || myPritalio.Pen.IsDepthLimiterMounted == State.TripleState.Unknown)
            {
                // A loaded tool is removed with the spindle stopped before any limiter exchange;
                // without a tool controller or loaded tool this part is skipped.
                if (myPritalio.ToolController != null && myPritalio.ToolController.CurrentlyLoadedTool != null)
                {
                    // deactivate cover monitoring
                    bool activeState = myMachine.CoverMonitoring;
                    // Cover monitoring is held at true while the spindle is stopped and the tool
                    // removed; the previous value goes back right after.
                    myMachine.CoverMonitoring = true;

                    myPritalio.SpindleMotor.SwitchOff(true, true);

                    // remove tool
                    myPritalio.ToolController.RemoveTool();

                    // re-activate cover monitoring
                    myMachine.CoverMonitoring = activeState;
                }

                // Which way to switch comes from the stored PCB flag in the settings, not from the
                // dialog: PCB drives the limiter to state Off (2D), otherwise to On (2.5D). The
                // user gets no abort option in either case.
                if (myPritalio.PritalioSettings.MaterialSettings.Material_IsPCB)
                {
                    myProcessMode = DepthProcessMode.Milling2DDynamic;
                    MountDepthLimiter(false);
                }
                else
                {
                    myProcessMode = DepthProcessMode.Milling25DDynamic;
                    DismountDepthLimiter(false);
                }
                // Refreshes the tool holder view so it shows the changed tool and limiter state.
                myMachine.UpdateToolHolderView();
            }
        }

        private GALDELIO.Core.ToolLibrary.Material actualMaterial
        {
            get
            {
                // Linear search of the library by the stored GUID; returns the first match, or
                // null when nothing matches or the library is empty.
                ToolDataHandler toolDataHandler = myToolLibrary.ToolDataHandler;
                IEnumerable<Material> materials = toolDataHandler.GetAvailableMaterials();
                foreach (Material materialData in materials)
                {
                    if (materialData.GUID == myPritalio.PritalioSettings.MaterialSettings.Material_InsertedType)
                    {
                        return materialData;
                    }
                }
                return null;
            }
        }

        protected override void stopOperation()
        {
            // Cleanup runs only for a connected machine, which is also the only case in which
            // startOperation hooked anything.
            if (myPritalio != null && myPritalio.IsConnected)
            {
                // Only switches the mouse mover off if startOperation had turned it on.
                if (myWasMouseMoverActive == false)
                {
                    // Stop MouseMover
                    myMachine.MouseMoverActive = false;
                }
                // Removes the same two handlers startOperation added, so a later run does not
                // receive double events.
                myMachine.MachiningPointClicked -= onPositionChanged;
                ViewFramePositioning positioningViewFrame = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
                positioningViewFrame.PositionChanged -= onPositionChangedByJoystick;

                // The joystick goes back to the state it had before the dialog, not simply off.
                positioningViewFrame.IsManualMoveActive = myWasJoystickActive;

                // Setting Cancel ends the wait loop in startOperation if it is still running.
                myDialog.DialogResult = DialogResult.Cancel;
                // Restores cover monitoring and always stops the spindle, which 2.5D preparation
                // may have started.
                myMachine.CoverMonitoring = myOldCoverMonitoring;
                myPritalio.SpindleMotor.SwitchOff(true, true);
            }
        }

        private void initHeadPosition(CurrentPosition thePosition)
        {
            Point3D pos;
            // Asks the head for the requested position (current or target); the dialog is updated
            // only on Ok.
            Result result = myPritalio.Head.GetHeadPosition(thePosition, out pos);
            if (result == Result.Ok)
            {
                myDialog.ActualPosition = pos;
            }
        }

        private void onPositionChangedByJoystick(object theSender, Point3DEventArgs theArgs)
        {
            // The joystick event's own coordinates are ignored; the head's target position is
            // queried instead.
            initHeadPosition(CurrentPosition.TargetPosition);
        }


        private void onPositionChanged(object theSender, Point3DEventArgs theArgs)
        {
            // A clicked point is shown directly from the event arguments.
            myDialog.ActualPosition = new Point3D(theArgs.X, theArgs.Y, theArgs.Z);

            // Every click can start 2.5D preparation if the mode is 2.5D and no tool is prepared
            // yet.
            switchTo25DIfNeeded();
        }

        private void onApplicationModeChanged(object theSender, EventArgs theArgs)
        {
            // Mode change is disabled in the dialog while switching, so the user cannot request a
            // second switch mid-way; it is enabled again at the end.
            if (myDialog != null && !myDialog.IsDisposed)
            {
                myDialog.EnableModeChange = false;
            }
            // The target position is shown before switching, since the switch may move the
            // machine.
            initHeadPosition(CurrentPosition.TargetPosition);
            // The dialog's PCB flag picks the mode: PCB means 2D, otherwise 2.5D with the spindle
            // started after the tool is loaded.
            if (myDialog.IsPCB)
            {
                switchDepthProcessMode(DepthProcessMode.Milling2DDynamic, true);
            }
            else
            {
                switchDepthProcessMode(DepthProcessMode.Milling25DDynamic, true);
            }
            if (myDialog != null && !myDialog.IsDisposed)
            {
                myDialog.EnableModeChange = true;
            }
        }

        private void onLowerLeftChanged(object theSender, Point3DEventArgs theArgs)
        {
            // Corner checks work on the displayed rectangle from GetActualArea, since the dialog's
            // corners are in display terms.
            MachineViewDisplayer machineDisplay = UILogicController.InstanceRP.MachiningDisplay;
            Rect2D machineArea = machineDisplay.GetActualArea(myTempMaterialArea);

            // prevent lower corner is right or above of upper corner
            if (theArgs.X > machineArea.XMax || theArgs.Y > machineArea.YMax)
            {
                // Rejected if the new lower-left lies strictly right of or above the upper-right;
                // equal values pass and give zero width or height.
                ShowWarningOn(UILogicController.MainFrame, tr("TITLE_INVALID_AREA"), tr("MSG_LOWER_LEFT_INVALID"));
                return;
            }

            // checkNewCornerValues shows its own error; in 2.5D it may already have moved the
            // machine to the new corner.
            if (checkNewCornerValues(theArgs.X, theArgs.Y, theArgs.Z) != Result.Ok)
            {
                return;
            }

            // Example: rectangle 10..110 by 20..80 with a new lower-left (30, 25) becomes 30..110
            // by 25..80.
            machineArea.XMin = theArgs.X;
            machineArea.YMin = theArgs.Y;
            // Rejected if the rectangle leaves the machine working area; the stored area and the
            // dialog stay as they were.
            if (!checkAreaInsideMachine(machineArea))
            {
                ShowWarningOn(UILogicController.MainFrame, tr("TITLE_INVALID_AREA"), tr("MSG_AREA_OUTSIDE_MACHINE"));
                return;
            }

            // On a mirrored display the rectangle is stored after GetMirroredArea, otherwise as
            // displayed.
            if (machineDisplay.MirrorState == MirrorState.Mirrored)
            {
                myTempMaterialArea = machineDisplay.GetMirroredArea(machineArea);
            }
            else
            {
                myTempMaterialArea = machineArea;
            }

            // The new rectangle goes to the machine at once so the view follows the edit; cancel
            // or close restores the backup.
            myMachine.MaterialRectangle = myTempMaterialArea;

            // Size follows the stored rectangle. In the example above this gives 80 by 55.
            myMaterialSize.X = myTempMaterialArea.XMax - myTempMaterialArea.XMin;
            myMaterialSize.Y = myTempMaterialArea.YMax - myTempMaterialArea.YMin;
            myDialog.MaterialSize = myMaterialSize;

            double zCoordinate = theArgs.Z;
            ToolInstance currentDisplayedTool = myMachine.Pritalio.ToolController.CurrentlyLoadedTool;
            // The corner keeps the Z from the event, which onViewOk later uses for the surface
            // level.
            myDialog.MaterialLowerCorner = new Point3D(theArgs.X, theArgs.Y, zCoordinate);
        }

        private void onUpperRightChanged(object theSender, Point3DEventArgs theArgs)
        {
            // Same flow as onLowerLeftChanged with the roles of minimum and maximum swapped.
            MachineViewDisplayer machineDisplay = UILogicController.InstanceRP.MachiningDisplay;
            Rect2D machineArea = machineDisplay.GetActualArea(myTempMaterialArea);

            // prevent lower corner is right or above of upper corner
            if (theArgs.X < machineArea.XMin || theArgs.Y < machineArea.YMin)
            {
                // Rejected if the new upper-right lies strictly left of or below the lower-left;
                // equal values pass.
                ShowWarningOn(UILogicController.MainFrame, tr("TITLE_INVALID_AREA"), tr("MSG_UPPER_RIGHT_INVALID"));
                return;
            }

            // Same corner check as for the lower-left, including the possible machine move in
            // 2.5D.
            if (checkNewCornerValues(theArgs.X, theArgs.Y, theArgs.Z) != Result.Ok)
            {
                return;
            }

            // Example: rectangle 10..110 by 20..80 with a new upper-right (90, 70) becomes 10..90
            // by 20..70, size 80 by 50.
            machineArea.XMax = theArgs.X;
            machineArea.YMax = theArgs.Y;
            // Same working-area check as for the lower-left corner.
            if (!checkAreaInsideMachine(machineArea))
            {
                ShowWarningOn(UILogicController.MainFrame, tr("TITLE_INVALID_AREA"), tr("MSG_AREA_OUTSIDE_MACHINE"));
                return;
            }

            // Mirroring is handled as for the lower-left corner before the area is stored.
            if (machineDisplay.MirrorState == MirrorState.Mirrored)
            {
                myTempMaterialArea = machineDisplay.GetMirroredArea(machineArea);
            }
            else
            {
                myTempMaterialArea = machineArea;
            }

            // As for the lower-left, the machine shows the new rectangle immediately.
            myMachine.MaterialRectangle = myTempMaterialArea;

            myMaterialSize.X = myTempMaterialArea.XMax - myTempMaterialArea.XMin;
            myMaterialSize.Y = myTempMaterialArea.YMax - myTempMaterialArea.YMin;
            myDialog.MaterialSize = myMaterialSize;

            double zCoordinate = theArgs.Z;
            ToolInstance currentDisplayedTool = myMachine.Pritalio.ToolController.CurrentlyLoadedTool;
            // Stores the upper-right corner with the event's Z.
            myDialog.MaterialUpperCorner = new Point3D(theArgs.X, theArgs.Y, zCoordinate);
        }

        /// <summary>
        /// returns whether the specified <c>theRequestedMaterialArea</c> is completely inside
        /// of the working area of the machine.
        /// </summary>
        /// <param name="theRequestedMaterialArea">The material area that is requested.</param>
        /// <returns><c>true</c> if the requested material area lies inside the machine area.</returns>
        private bool checkAreaInsideMachine(Rect2D theRequestedMaterialArea)
        {
            bool retVal = true;

            // With no machine or no working area every rectangle is accepted.
            if ((myMachine != null) && (myMachine.WorkingArea != null))
            {
                retVal = myMachine.WorkingArea.IsInside(theRequestedMaterialArea);
            }
            return retVal;
        }

        private Result checkNewCornerValues(double theX, double theY, double theZ)
        {
            // Working height of the pen for the dialog's material thickness; below 1 the material
            // is reported as too thick and the corner is rejected.
            double newPenWorkingHeight = myMachine.Pritalio.Pen.GetSurfaceHeight(myDialog.MaterialThickness_mm);

            if (newPenWorkingHeight < 1)
            {
                ShowErrorOn(myDialog,
                    tr("FRM_MATERIAL_SETTINGS"),
                    string.Format(tr("MSG_THICKNESS_{0}_TOO_BIG"),
                    myDialog.MaterialThickness_mm));
                return Result.InvalidArgument;
            }

            // Only 2.5D mode checks heights and moves the machine; in 2D any Z passes.
            if (myProcessMode == DepthProcessMode.Milling25DDynamic)
            {
                double freeDriveHeight = myPritalio.PritalioSettings.FreeDriveHeight_mm;
                // Z must exceed the free-drive height by at least 0.001. Example: Z 10 with
                // free-drive height 2 passes and moves to Z 8, while Z 2.0005 is rejected.
                if (theZ - freeDriveHeight < 0.001)
                {
                    ShowErrorOn(myDialog,
                                tr("FRM_MATERIAL_SETTINGS"),
                                tr("MSG_FAULTY_HEIGHT"));
                    return Result.InvalidArgument;
                }

                // Moves the head to the new corner, lowered by the free-drive height, so the user
                // can see the corner on the material.
                myMachine.MoveToAbsPos(new Point3D(theX, theY, theZ - freeDriveHeight));
            }
            return Result.Ok;
        }

        public bool Prepare2DMode()
        {
            // Switches without starting the spindle, and only if not already in 2D.
            if (myProcessMode != DepthProcessMode.Milling2DDynamic)
            {
                switchDepthProcessMode(DepthProcessMode.Milling2DDynamic, false);
            }
            // A completed 2D switch clears myIs25DPrepared, so this returns true; when already in
            // 2D it reports whether no 2.5D preparation is left over.
            return !myIs25DPrepared;
        }

        public bool Prepare25DMode()
        {
            // Silent switching keeps the dialog visible if a tool-magazine assignment is needed;
            // the flag is cleared again before returning.
            myIsSilentSwitching = true;
            bool success;
            // Coming from another mode, success is whether the switch really ended prepared, since
            // it may fall back to 2D.
            if (myProcessMode != DepthProcessMode.Milling25DDynamic)
            {
                switchDepthProcessMode(DepthProcessMode.Milling25DDynamic, false);
                success = myIs25DPrepared;
            }
            else
            {
                // Already in 2.5D: only a long tool is loaded, without starting the spindle.
                success = insertToolFor25DMode(false);
            }
            myIsSilentSwitching = false;
            return success;
        }

        private void switchDepthProcessMode(DepthProcessMode theProcessMode, bool theStartSpindle)
        {
            // Lets this run before startOperation (for example through Prepare2DMode or
            // Prepare25DMode) by resolving the machine references here.
            if (myMachine == null || myPritalio == null)
            {
                myMachine = UILogicController.InstanceRP.MachineController;
                myPritalio = UILogicController.InstanceRP.MachineController.Pritalio;
            }
            // Nothing is switched when the requested mode is the current one.
            if (theProcessMode != myProcessMode)
            {
                // A disposed dialog is recreated on the main frame's UI thread, so later PCB and
                // visibility updates have a live form.
                if (myDialog == null || myDialog.IsDisposed)
                {
                    UILogicController.MainFrame.InvokeIfRequired(new Action(() => { myDialog = new FormMaterialParameters(); }));
                }

                // The spindle is always stopped before a mode switch.
                myPritalio.SpindleMotor.SwitchOff(true, true);

                switch (theProcessMode)
                {
                    case DepthProcessMode.Milling2DDynamic:
                        // The tool is removed before the limiter goes to state Off, with cover
                        // monitoring set true; the exchange is skipped if the state is already
                        // Off.
                        if (myMachine.Pritalio.Pen.IsDepthLimiterMounted != State.TripleState.Off)
                        {
                            if (myPritalio.ToolController != null && myPritalio.ToolController.CurrentlyLoadedTool != null)
                            {
                                UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
                                myPritalio.ToolController.RemoveTool();
                            }

                            // No abort option: the limiter state ends up Off, unless the user had
                            // no choice to make because it was already Off.
                            MountDepthLimiter(false);
                        }

                        myIs25DPrepared = false;
                        break;
                    case DepthProcessMode.Milling25DDynamic:
                        // Same tool removal before driving the limiter to state On.
                        if (myMachine.Pritalio.Pen.IsDepthLimiterMounted != State.TripleState.On)
                        {
                            if (myPritalio.ToolController != null && myPritalio.ToolController.CurrentlyLoadedTool != null)
                            {
                                UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
                                myPritalio.ToolController.RemoveTool();
                            }

                            DismountDepthLimiter(false);
                        }

                        // With the spindle to be started, the machine is first sent to its zero
                        // position.
                        if (theStartSpindle)
                        {
                            myMachine.MoveToZero();
                        }

                        // Set before insertToolFor25DMode, so a failed insert below is what clears
                        // it again.
                        myIs25DPrepared = true;
                        // On failure, any loaded tool (also when only an active tool id of 0 or
                        // more is set) is removed, the limiter goes back to Off and the mode falls
                        // back to 2D.
                        if (!insertToolFor25DMode(theStartSpindle))
                        {
                            if (myPritalio.ToolController != null)
                            {
                                if (myPritalio.ToolController.CurrentlyLoadedTool != null || myPritalio.ToolController.ActiveToolId >= 0)
                                {
                                    UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
                                    myPritalio.ToolController.RemoveTool();
                                }
                            }

                            MountDepthLimiter(false);
                            theProcessMode = DepthProcessMode.Milling2DDynamic;
                            myIs25DPrepared = false;
                        }
                        break;
                }

                // Stores the mode actually reached, which can be 2D even though 2.5D was
                // requested.
                myProcessMode = theProcessMode;
            }

            checkMaxMaterialThickness();
        }

        public static bool MountDepthLimiter(bool isAllowAbort)
        {
            // Does nothing and returns false if there is no controller or the limiter state is
            // already Off.
            if (UILogicController.InstanceRP.MachineController.Pritalio != null &&
                UILogicController.InstanceRP.MachineController.Pritalio.Pen.IsDepthLimiterMounted != State.TripleState.Off)
            {
                // A pen without a removable limiter only has its state set to Off, with no prompt
                // or machine move.
                if (UILogicController.InstanceRP.MachineController.Pritalio.Pen.SupportsRemovingDepthLimiter == false)
                {
                    UILogicController.InstanceRP.MachineController.Pritalio.Pen.IsDepthLimiterMounted = State.TripleState.Off;
                    UILogicController.InstanceRP.MachineController.UpdateDepthLimiterStatus();
                    return true;
                }

                // Moves to the exchange position and switches cover monitoring off while the user
                // handles the limiter; the old value goes back after the prompt.
                UILogicController.InstanceRP.MachineController.MoveToDepthLimiterExchangePosition();
                bool oldCoverMonitoring = UILogicController.InstanceRP.MachineController.CoverMonitoring;
                UILogicController.InstanceRP.MachineController.CoverMonitoring = false;

                string title = tr("FRM_MOUNT_DLIMITER", typeof(OperationMaterialParameters));
                string message = tr("MSG_MOUNT_DLIMITER", typeof(OperationMaterialParameters));
                DialogResult result = DialogResult.OK;

                // Without abort the user only gets an information box and the result stays OK;
                // with abort, Continue or Abort decides.
                if (isAllowAbort == false)
                {
                    ShowInformationOn(UILogicController.MainFrame, title, message);
                }
                else
                {
                    result = ShowDialogOn(UILogicController.MainFrame, title, message,
                        tr("BTN_CONTINUE"), tr("BTN_ABORT"), MessageBoxIcon.Warning);
                }

                UILogicController.InstanceRP.MachineController.CoverMonitoring = oldCoverMonitoring;
                // Only a confirmed exchange sets the state Off and refreshes the limiter status;
                // an abort leaves the state as it was and returns false.
                if (result == DialogResult.OK)
                {
                    UILogicController.InstanceRP.MachineController.Pritalio.Pen.IsDepthLimiterMounted = State.TripleState.Off;
                    UILogicController.InstanceRP.MachineController.UpdateDepthLimiterStatus();
                    return true;
                }
            }

            return false;
        }

        public static bool DismountDepthLimiter(bool isAllowAbort)
        {
            // Mirrors MountDepthLimiter with target state On: already On means no action and
            // false.
            if (UILogicController.InstanceRP.MachineController.Pritalio != null &&
                UILogicController.InstanceRP.MachineController.Pritalio.Pen.IsDepthLimiterMounted != State.TripleState.On)
            {
                // A pen without a removable limiter cannot reach state On: the state is forced Off
                // and false is returned.
                if (UILogicController.InstanceRP.MachineController.Pritalio.Pen.SupportsRemovingDepthLimiter == false)
                {
                    UILogicController.InstanceRP.MachineController.Pritalio.Pen.IsDepthLimiterMounted = State.TripleState.Off;
                    UILogicController.InstanceRP.MachineController.UpdateDepthLimiterStatus();
                    // Callers get false here even though the state was changed.
                    return false;
                }

                UILogicController.InstanceRP.MachineController.MoveToDepthLimiterExchangePosition();
                bool oldCoverMonitoring = UILogicController.InstanceRP.MachineController.CoverMonitoring;
                UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
                string title = tr("FRM_DISMOUNT_DLIMITER", typeof(OperationMaterialParameters));
                string message = tr("MSG_DISMOUNT_DLIMITER", typeof(OperationMaterialParameters));
                DialogResult result = DialogResult.OK;

                if (isAllowAbort == false)
                {
                    ShowInformationOn(UILogicController.MainFrame, title, message);
                }
                else
                {
                    result = ShowDialogOn(UILogicController.MainFrame, title, message,
                        tr("BTN_CONTINUE"), tr("BTN_ABORT"), MessageBoxIcon.Warning);
                }

                // As in MountDepthLimiter, cover monitoring goes back after the prompt, and only
                // OK sets state On and returns true.
                UILogicController.InstanceRP.MachineController.CoverMonitoring = oldCoverMonitoring;
                if (result == DialogResult.OK)
                {
                    UILogicController.InstanceRP.MachineController.Pritalio.Pen.IsDepthLimiterMounted = State.TripleState.On;
                    UILogicController.InstanceRP.MachineController.UpdateDepthLimiterStatus();
                    return true;
                }
            }

            return false;
        }

        internal void checkMaxMaterialThickness()
        {
        }

        private void switchTo25DIfNeeded()
        {
            // From inside the dialog the spindle is always started after the tool is loaded.
            SwitchTo25DIfNeeded(true);
        }

        internal void SwitchTo25DIfNeeded(bool theStartSpindle)
        {
            GALDELIO.Core.UI.Common.CoreResources.Forms.CProDialogBox switchDialog;
            // Only a 2.5D mode without a prepared tool triggers work; repeated calls after success
            // do nothing.
            if (myProcessMode == DepthProcessMode.Milling25DDynamic && !myIs25DPrepared)
            {
                if (myDialog == null || myDialog.IsDisposed)
                {
                    UILogicController.MainFrame.InvokeIfRequired(new Action(() => { myDialog = new FormMaterialParameters(); }));
                }
                // PositionChanged is detached while preparing so position events during the tool
                // change do not start a second preparation.
                myDialog.PositionChanged -= onPositionChanged;
                switchDialog = new CProDialogBox();
                switchDialog.Text = tr("FRM_MATERIAL_SETTINGS");
                switchDialog.InfoText = tr("MSG_PREPARE_25D_MODE");
                switchDialog.UpdateButtons(CProStdButton.None);
                // An information box without buttons stays up during the tool change; it is closed
                // and disposed right after.
                switchDialog.Show(UILogicController.MainFrame);
                // The prepared flag is set only on success; on failure the next click or call
                // tries again.
                if (insertToolFor25DMode(theStartSpindle))
                {
                    myIs25DPrepared = true;
                }
                switchDialog.Close();
                switchDialog.Dispose();
                // Reattaches the handler removed above; it is detached and reattached once per
                // call, so it is never added twice.
                myDialog.PositionChanged += onPositionChanged;
            }
        }

        private bool insertToolFor25DMode(bool theStartSpindle)
        {
            ToolInstance oldTool = myPritalio.ToolController.CurrentlyLoadedTool;
            // A long tool already loaded is reused. Without a spindle start, or without a tool
            // task, this succeeds at once.
            if (oldTool != null && oldTool.ToolClass.Type.IsLongTool())
            {
                // With a tool task, cover monitoring goes on, the head moves to 1 mm inside the
                // working area's minimum corner at Z 0, and the spindle starts at the task's
                // rotation speed.
                if (theStartSpindle && oldTool.CurrentToolTask != null)
                {
                    myMachine.CoverMonitoring = true;
                    myMachine.MoveToAbsPos(new Point3D(myPritalio.PritalioSettings.WorkingArea_mm.XMin + 1,
                        myPritalio.PritalioSettings.WorkingArea_mm.YMin + 1, 0));
                    if (myPritalio.SpindleMotor.SetRotation(oldTool.CurrentToolTask.RotationSpeed) == Result.Ok)
                    {
                        return true;
                    }
                    // A failed spindle start restores cover monitoring and continues with the spot
                    // search below instead of returning.
                    myMachine.CoverMonitoring = myOldCoverMonitoring;
                }
                else return true;
            }
            int toolSpot;
            Result result;
            // Loops until a usable tool spot exists or the user aborts; each pass may open the
            // tool-magazine assignment so the user can add a tool.
            while (true)
            {
                result = getToolSpotFor25D(out toolSpot, theStartSpindle);
                // A spot counts only with an Ok result and an index of 0 or more.
                if (result == Result.Ok && toolSpot >= 0) break;
                string text = tr("MSG_NO_TOOL");
                text += Environment.NewLine + Environment.NewLine;
                double minToolDiameter;
                // The minimum diameter in the message follows the teaching mode: 0.4 mm with the
                // spindle on, otherwise 0.8 mm, shown in the user's length unit.
                if (theStartSpindle)
                {
                    minToolDiameter = MinToolDiameterForTeachingWithSpindleOn_mm;
                }
                else
                {
                    minToolDiameter = MinToolDiameterForTeachingWithSheet_mm;
                }
                UnitSystemInfo unitInfo = new UnitSystemInfo();
                unitInfo.LengthUnit = LengthUnits.Millimeter;

                string strToolDiameter = string.Format(tr("MSG_MIN_DIAMETER_{0}_{1}_"),
                    UnitSystem.ConvertToUserValue(minToolDiameter, MeasureType.Length, unitInfo),
                    UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit));
                text += strToolDiameter;
                // Abort sets the PCB flag in the dialog and returns false, which callers treat as
                // a fall back to 2D.
                if (ShowDialogOn(UILogicController.MainFrame, tr("FRM_NO_TOOL"), text, tr("BTN_INSERT"), tr("BTN_ABORT"), MessageBoxIcon.None) != DialogResult.OK)
                {
                    myDialog.IsPCB = true;
                    return false;
                }

                // The dialog is hidden during the magazine assignment unless switching silently.
                if (!myIsSilentSwitching)
                {
                    myDialog.Visible = false;
                }
                string title = tr("MSG_INSERT_LONG_TOOL");
                // After the assignment the loop searches again, so newly assigned tools are found.
                OperationToolMagazin.ExecuteToolMagazineAssignment(title);
                if (!myIsSilentSwitching)
                {
                    myDialog.Visible = true;
                }
            }

            // Picks the tool from the found spot; any failure sets the PCB flag and returns false,
            // as an abort does.
            result = insert25DModeTool(toolSpot, theStartSpindle);
            if (result == Result.Ok)
            {
                return true;
            }
            myDialog.IsPCB = true;
            return false;
        }

        private Result getToolSpotFor25D(out int theSpot, bool isTeachingWithSpindleOn)
        {
            // The spot is -1 until a tool with a spot is found, so every failure path returns
            // GeneralError with -1.
            theSpot = -1;
            IList<ToolInstance> toolInstances = null;

            IList<int> toolpathList = UILogicController.InstanceRP.ProcessDatas.Get3DToolpaths();
            bool isToolpath3DToolsUsed = false;
            // Tools of the first 3D toolpath are preferred; if there is none or it has no tools,
            // every engraver tool in a spot is used.
            if (toolpathList != null && toolpathList.Count > 0)
            {
                toolInstances = UILogicController.InstanceRP.ProcessTools.GetToolInstancesOfToolpath(toolpathList[0]);
            }
            // isToolpath3DToolsUsed records whether the toolpath list is in use, so it can fall
            // back to all engraver tools once.
            if (toolInstances == null || toolInstances.Count <= 0)
            {
                toolInstances = UILogicController.InstanceRP.ProcessTools.GetAllToolInstancesOfSpots(ToolType.Engraver);
            }
            else
            {
                isToolpath3DToolsUsed = true;
            }

            // Each pass either finds a spot, drops the picked tool, or falls back once to all
            // engraver tools, so the list shrinks or changes every time and the loop ends.
            while (toolInstances != null && toolInstances.Count > 0 && theSpot < 0)
            {
                ToolInstance pickedInstance = null;
                bool isCondition;
                foreach (ToolInstance toolInstance in toolInstances)
                {
                    // A candidate needs a tool class and a valid tool task from the magazine
                    // operation.
                    isCondition = (toolInstance != null && toolInstance.ToolClass != null && OperationToolMagazin.HasValidToolTask(toolInstance));
                    // Only one of the two diameter lines applies: without spindle DiameterMax must
                    // exceed 0.8 mm, with spindle 0.4 mm.
                    isCondition = isCondition && (isTeachingWithSpindleOn || (toolInstance.ToolClass.DiameterMax > MinToolDiameterForTeachingWithSheet_mm));
                    isCondition = isCondition && (!isTeachingWithSpindleOn || (toolInstance.ToolClass.DiameterMax > MinToolDiameterForTeachingWithSpindleOn_mm));
                    if (isCondition)
                    {
                        // The first valid tool is kept unless a long tool turns up. A long tool
                        // replaces a non-long pick, and among long tools sheet teaching takes the
                        // larger and spindle teaching the smaller DiameterMax.
                        if (pickedInstance == null)
                        {
                            pickedInstance = toolInstance;
                        }
                        else if (toolInstance.ToolClass.Type.IsLongTool())
                        {
                            // Example: long tools of 1.0 and 2.0 mm both valid; without spindle
                            // 2.0 is picked, with spindle 1.0.
                            if (!pickedInstance.ToolClass.Type.IsLongTool()
                                || (!isTeachingWithSpindleOn && toolInstance.ToolClass.DiameterMax > pickedInstance.ToolClass.DiameterMax)
                                || (isTeachingWithSpindleOn && toolInstance.ToolClass.DiameterMax < pickedInstance.ToolClass.DiameterMax))
                            {
                                pickedInstance = toolInstance;
                            }
                        }
                    }
                }
                // If nothing passes the filter, the toolpath list falls back to all engraver tools
                // once; if that list already failed, the search stops with -1.
                if (pickedInstance == null)
                {
                    theSpot = -1;
                    if (isToolpath3DToolsUsed == false)
                    {
                        break;
                    }
                    toolInstances = UILogicController.InstanceRP.ProcessTools.GetAllToolInstancesOfSpots(ToolType.Engraver);
                    isToolpath3DToolsUsed = false;
                }
                else
                {
                    // A picked tool without a spot is dropped from the list and the search repeats
                    // with the rest.
                    theSpot = UILogicController.InstanceRP.ProcessTools.GetSpotOfToolInstance(pickedInstance);
                    if (theSpot < 0)
                    {
                        toolInstances = toolInstances.Where(t => t != pickedInstance).ToList();
                        // Once the toolpath list runs out this way, the search falls back to all
                        // engraver tools as well.
                        if (toolInstances.Count == 0 && isToolpath3DToolsUsed)
                        {
                            toolInstances = UILogicController.InstanceRP.ProcessTools.GetAllToolInstancesOfSpots(ToolType.Engraver);
                            isToolpath3DToolsUsed = false;
                        }
                    }
                }
            }

            // The result only reflects whether a spot index of 0 or more was found.
            if (theSpot >= 0)
            {
                return Result.Ok;
            }
            else
            {
                return Result.GeneralError;
            }
        }

        private Result insert25DModeTool(int theSpot, bool theStartSpindle)
        {
            // The loaded tool is checked after the pick rather than relying on the pick result
            // alone.
            Result result = OperationToolMagazin.PickTool(theSpot);

            ToolInstance tool = myPritalio.ToolController.CurrentlyLoadedTool;
            // Success needs an Ok pick, a loaded tool and a tool task; anything else ends in
            // CannotSki.
            if (result == Result.Ok && tool != null && tool.CurrentToolTask != null)
            {
                // Without the spindle start, loading the tool is enough.
                if (!theStartSpindle)
                {
                    return Result.Ok;
                }
                // The head moves to 1 mm inside the working area's minimum corner at Z 0, with
                // cover monitoring on, before the spindle starts at the task's speed.
                Point3D unloadPosition = new Point3D(myPritalio.PritalioSettings.WorkingArea_mm.XMin + 1,
                    myPritalio.PritalioSettings.WorkingArea_mm.YMin + 1, 0);
                myMachine.CoverMonitoring = true;
                myMachine.MoveToAbsPos(unloadPosition);
                result = myPritalio.SpindleMotor.SetRotation(tool.CurrentToolTask.RotationSpeed);
                if (result == Result.Ok)
                {
                    return Result.Ok;
                }
                // These two spindle errors restore cover monitoring and are passed on; other
                // spindle failures fall through to CannotSki.
                if (result == Result.RackHasNoMagazine || result == Result.DepthLimiterIsMounted)
                {
                    myMachine.CoverMonitoring = myOldCoverMonitoring;
                    return result;
                }
            }
            return Result.CannotSki;
        }

        #endregion

        #region IParameterizable interface

        public void SetParameter(object theParameter)
        {
            // Parameters pile up in the container; startOperation reads only the last one to
            // decide on production view mode.
            myParameters.AddParameter(theParameter);
        }
        #endregion

        protected override void suspendOperation()
        {
        }

        protected override void abortOperation()
        {
        }

        protected override void commitOperation()
        {
        }

        protected override void resumeOperation()
        {
        }
    }
}
