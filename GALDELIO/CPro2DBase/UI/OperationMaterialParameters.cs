/*
 * Runs the material-parameters dialog for the 2D machine and writes the chosen material,
 * thicknesses, surface level and material rectangle into the machine settings. startOperation
 * fetches the machine logic controller and its helper, and aborts if no machine is connected. It
 * then normalises the stored thicknesses, fills the dialog through updateView and puts a temporary
 * material rectangle on the machine, so the view follows the edits. It then blocks in a polling
 * loop until the dialog result changes. The corner handlers edit that temporary rectangle, clamped
 * to the working area. onViewOk copies the dialog values into the settings and saves them, while
 * cancel and close put the backed-up rectangle back. myMaterialGUIDs and myHelper are only filled
 * in startOperation, so OK handling depends on it having run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using static GALDELIO.Core.Utility.UI.ThreadSafeAccess;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.Core.Client.IContracts.Enumerations;
using TD.SandDock;
using GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// [short] Material behandlung.
    /// [long] Die Klasse kapselt die Oberfläche für das Laden der
    /// zu bearbeitenden Materialien. Außerdem kann die Maschinenoberseite
    /// festgelegt werden. Technisch wird diese auch beim inneren Verarbeiten,
    /// sowie Umschaltung des Bildes benötigt. Die Einstellung wird in den
    /// allgemeinen Settings abgelegt.
    /// </summary>
    public partial class OperationMaterialParameters : OperationController, IParameterizable
    {
        /// <summary>
        /// Machine logic controller, fetched in startOperation or lazily in Prepare25DMode. It
        /// supplies the material rectangle, the working area, cover monitoring and the helper
        /// object.
        /// </summary>
        private MachineLogicController myMachine;
        /// <summary>
        /// Machine taken from myMachine.Machine. If it is null or not connected, startOperation
        /// aborts. Its Settings2D are the values the dialog reads and writes.
        /// </summary>
        private Machine2D myMachineController;
        /// <summary>
        /// Helper created by myMachine with this operation as argument. It does the mirroring
        /// transforms, the thickness getters and setters, and the depth-limiter and depth-mode
        /// switching.
        /// </summary>
        private OperationMaterialParametersHelper myHelper;
        /// <summary>
        /// Created in the constructor and also assigned as OperationView, so Dialog is non-null
        /// before any operation method runs.
        /// </summary>
        private FormMaterialParameters myDialog;
        private readonly GALDELIOToolLibrary myToolLibrary;
        /// <summary>
        /// Holds the parameters handed in through SetParameter. A non-null last parameter switches
        /// the dialog into production view mode at start.
        /// </summary>
        private readonly OperationParametersContainer myParameters = new OperationParametersContainer();
        /// <summary>
        /// Maps each display name shown in the dialog list to its material GUID. updateView
        /// rebuilds it, and onViewOk looks up the selected name in it.
        /// </summary>
        private Dictionary<string, string> myMaterialGUIDs;
        /// <summary>
        /// Rectangle written back to the machine on cancel and close. startOperation takes it from
        /// the machine before the temporary area replaces it.
        /// </summary>
        private Rect2D myBackUpArea = new Rect2D();
        /// <summary>
        /// Rectangle edited while the dialog is open and assigned to myMachine.MaterialRectangle.
        /// GetActualArea converts it into the coordinates the dialog shows, and TransformIfMirrored
        /// converts edited values back into it.
        /// </summary>
        private Rect2D myTempMaterialArea;
        /// <summary>
        /// Width and height of the material. The corner handlers recompute it from the temporary
        /// area, and onViewOk takes it from the dialog.
        /// </summary>
        private Point2D myMaterialSize = new Point2D(0, 0);
        /// <summary>
        /// Set to MILLING_OR_ETCHING when the machine cannot remove the depth limiter.
        /// Prepare2DMode compares against it to decide whether a switch is needed.
        /// </summary>
        private DepthProcessMode myProcessMode;
        /// <summary>
        /// Cover monitoring state saved at start and written back in stopOperation.
        /// </summary>
        private bool myOldCoverMonitoring;
        /// <summary>
        /// Reset to false on each start. The joystick handler and Prepare2DMode read it through
        /// Is25DPrepared.
        /// </summary>
        private bool myIs25DPrepared;
        /// <summary>
        /// Filled by reference in PrepareViewFramePositioning and handed back to DoStopOperation,
        /// so the mouse mover and joystick states can be restored.
        /// </summary>
        private bool myWasMouseMoverActive;
        private bool myWasJoystickActive;

        /// <summary>
        /// The base receives the MaterialParameters operation ID. The tool library comes from the
        /// UILogicController singleton and is kept for the lifetime of this object.
        /// </summary>
        public OperationMaterialParameters()
            : base((int)OperationID2DBase.MaterialParameters)
        {
            myDialog = new FormMaterialParameters();
            OperationView = myDialog;
            myToolLibrary = UILogicController.Instance.ToolLibrary;
        }

        #region Properties

        /// <summary>
        /// Parts of the GUI.
        /// </summary>
        public FormMaterialParameters Dialog
        {
            get
            {
                return myDialog;
            }
            set
            {
                myDialog = value;
            }
        }

        #endregion Properties

        #region Constants

        /// <summary>
        /// Default thickness for a material in mm.
        /// </summary>
        public static double DefaultMaterialThickness
        {
            // Static, so CreateDefaultMaterialArea-style callers can use it without an instance.
            // checkValuesDefined falls back to it when the helper reports a negative material
            // thickness.
            get
            {
                return 1.55;
            }
        }

        /// <summary>
        /// Default thickness for a surface in mm.
        /// </summary>
        public double DefaultSurfaceThickness
        {
            // checkValuesDefined uses this value when the settings mark the surface thickness as
            // not specified.
            get
            {
                return 0.018;
            }
        }

        #endregion Constants

        /// <summary>
        /// Possible to select other operations, while this one is
        /// still running?
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            // The tool magazine assignment is the only operation ID allowed here explicitly; every
            // other ID is decided by the base class.
            switch (theOtherOperationID)
            {
                // The tool magazine assignment may always run alongside this one.
                case (int)OperationID2DBase.ToolMagazinAsignment:
                    return true;

                default:
                    return base.IsValid(theOtherOperationID);
            }
        }

        /// <summary>
        /// Returns the cutting area of the map.
        /// </summary>
        private Rect3D workingArea
        {
            // Walks the chain myMachine, myMachineController, BaseHeadController and the
            // soft-frame query. At the first missing link, or at a soft-frame result other than
            // Success, it returns a fixed 0 to 305 by 0 to 226 mm rectangle with zero Z. Otherwise
            // it returns the active head soft frame from the out parameter.
            get
            {
                Rect3D aWorkingArea = null;

                //Default value
                if (myMachine == null)
                {
                    aWorkingArea = new Rect3D(0, 305.0, 0, 226.0, 0, 0);
                }
                else if (myMachineController == null)
                {
                    aWorkingArea = new Rect3D(0, 305.0, 0, 226.0, 0, 0);
                }
                else if (myMachineController.BaseHeadController == null)
                {
                    aWorkingArea = new Rect3D(0, 305.0, 0, 226.0, 0, 0);
                }
                else if (myMachineController.BaseHeadController.GetActiveHeadSoftFrame(out aWorkingArea) !=
                    Result.Success)
                {
                    aWorkingArea = new Rect3D(0, 305.0, 0, 226.0, 0, 0);
                }
                return aWorkingArea;
            }
        }

        /// <summary>
        /// Fills the dialog with the available materials and the current material settings.
        /// </summary>
        private void updateView()
        {

            // When called from a non-UI thread, the method re-invokes itself on the dialog's
            // thread and returns, so the body below only runs on the UI thread.
            if (Dialog.InvokeRequired)
            {
                ParameterlessVoidFunctionDelegate aVoidFunctionDelegate = new ParameterlessVoidFunctionDelegate(updateView);
                Dialog.Invoke(aVoidFunctionDelegate);

                return;
            }

            // A fresh map on each call, so names from an earlier material list do not remain.
            myMaterialGUIDs = new Dictionary<string, string>();

            // GUID of the material currently set. If it is null or empty, the loop below takes the
            // first material instead.
            string aCurrentMaterialGUID = myHelper.GetCurrentMaterial();

            ToolDataHandler aToolLibrary = myToolLibrary.ToolDataHandler;
            IEnumerable<Material> aMaterials = aToolLibrary.GetAvailableMaterials();

            List<string> anAvaiablesMaterialNames = new List<string>();
            string aSelectedMaterialName = string.Empty;
            foreach (Material aMaterial in aMaterials)
            {
                string aName = aMaterial.Name;
                string aMaterialGUID = aMaterial.GUID;

                // Duplicate names get the GUID appended, and then " ( 0 )" until the key is
                // unique. Example: two materials named FR4 with GUIDs A and B become FR4 and FR4 -
                // B. If FR4 - B is already taken, the second becomes FR4 - B ( 0 ). Because keys
                // stay unique, the indexer below never overwrites an entry.
                if (myMaterialGUIDs.Keys.Contains(aName))
                {
                    aName = aName + " - " + aMaterialGUID;

                    while (myMaterialGUIDs.Keys.Contains(aName))
                    {
                        aName += " ( 0 )";
                    }
                }

                myMaterialGUIDs[aName] = aMaterialGUID;
                anAvaiablesMaterialNames.Add(aName);

                //Wenn kein Material in den Settings eingestellt ist,
                //wird als Material das Erste aus der Liste genommen
                if (string.IsNullOrEmpty(aCurrentMaterialGUID))
                {
                    aCurrentMaterialGUID = aMaterialGUID;
                    myMachineController.Settings2D.Material.Material_InsertedType = aMaterialGUID;
                }

                // The display name is stored, not the raw name, so it matches the suffixed list
                // entry. If no GUID matches, the selection stays an empty string.
                if (aCurrentMaterialGUID == aMaterialGUID)
                {
                    aSelectedMaterialName = aName;
                }
            }

            Dialog.AvailableMaterials = anAvaiablesMaterialNames;
            Dialog.SelectedMaterial = aSelectedMaterialName;

            Dialog.UnderlayPlateThickness_mm = 0.0;
            Dialog.SurfaceThickness_mm = 0.0;
            Dialog.MaterialThickness_mm = 0.0;
            Dialog.MaterialSize = new Point2D(0.0, 0.0);

            Dialog.UnderlayPlateThickness_mm = myMachineController.Settings2D.Dimensions.UnderlayPlateThickness_mm;
            Dialog.SurfaceThickness_mm = myMachineController.Settings2D.Material.SurfaceThickness_mm;
            Dialog.MaterialThickness_mm = myMachineController.Settings2D.Material.MaterialThickness_mm;
            Dialog.VacuumTableMounted = myMachineController.Settings2D.IsVacuumTableMounted;

            // Passes the zero value of CurrentPosition. If GetHeadPosition does not succeed,
            // ActualPosition keeps its previous value.
            initHeadPosition(default(CurrentPosition));

            Dialog.IsPCB = myMachineController.Settings2D.Material.Material_IsPCB;
            // Uses the fixed 305 by 226 mm fallback whenever the head soft frame is not available.
            Dialog.WorkingArea = workingArea.ToRect2D();

            double zPosition = myMachineController.Settings2D.Material.Material_SurfaceLevel_mm;

            // When no surface level is defined, -1.0 is stored in the settings and used as Z for
            // both corners shown in the dialog.
            if (!UILogicController.Instance2DBase.ProcessDatas.IsSurfaceLevelDefined)
            {
                myMachineController.Settings2D.Material.Material_SurfaceLevel_mm = -1.0;
                zPosition = -1.0;
            }

            // A null or void machine rectangle is replaced by the default area. Otherwise a deep
            // copy is edited, so the machine's rectangle changes only when the copy is assigned to
            // it.
            if (myMachine.MaterialRectangle == null || myMachine.MaterialRectangle.IsVoid())
            {
                myTempMaterialArea = CreateDefaultMaterialArea();
            }
            else
            {
                myTempMaterialArea = myMachine.MaterialRectangle.DeepCopy();
            }

            // The dialog size comes from the temporary rectangle itself, while the corners come
            // from its GetActualArea form. Both corners share zPosition.
            Rect2D anActualArea = myHelper.GetActualArea(myTempMaterialArea);

            Dialog.MaterialSize = new Point2D(myTempMaterialArea.Width, myTempMaterialArea.Height);
            Dialog.MaterialLowerCorner = new Point3D(anActualArea.XMin, anActualArea.YMin, zPosition);
            Dialog.MaterialUpperCorner = new Point3D(anActualArea.XMax, anActualArea.YMax, zPosition);
        }

        /// <summary>
        /// Creates a default area with the machine settings.
        /// </summary>
        /// <returns>Rectangle area of the default material.</returns>
        public static Rect2D CreateDefaultMaterialArea()
        {
            // Builds a 305 by 229 mm default rectangle. Without a machine logic controller it sits
            // at the origin. With a connected machine it is centred between the reflexion axis
            // points; otherwise it is centred on the working area. It may then be shifted into a
            // positive working area, or recentred on valid reference holes.
            Rect2D aDefaultMaterialArea;

            double aDefaultLength = 305.0;
            double aDefaultWidth = 229.0;
            aDefaultMaterialArea = new Rect2D();
            // Read from the singleton rather than from instance fields, so this static method
            // works before any operation has started.
            MachineLogicController aMachineLogicController = UILogicController.Instance2DBase.MachineController;

            if (aMachineLogicController == null)
            {
                aDefaultMaterialArea = new Rect2D(0.0, aDefaultLength, 0.0, aDefaultWidth);
                return aDefaultMaterialArea;
            }

            // On a connected machine, the mirroring axis decides which axis is centred between the
            // two reflexion points; see centerAroundTwoPoints.
            if (aMachineLogicController.Machine != null && aMachineLogicController.Machine.IsConnected)
            {
                Point2D aRefPos1 = new Point2D(aMachineLogicController.ReflexionAxisPoint1.X, aMachineLogicController.ReflexionAxisPoint1.Y);
                Point2D aRefPos2 = new Point2D(aMachineLogicController.ReflexionAxisPoint2.X, aMachineLogicController.ReflexionAxisPoint2.Y);

                aDefaultMaterialArea = centerAroundTwoPoints(
                    aMachineLogicController.Machine.MirroringAxis, aRefPos1, aRefPos2, aDefaultLength, aDefaultWidth);
            }
            else
            {
                // Centred on the working-area centre. Example: centre (200, 150) gives X 47.5 to
                // 352.5 and Y 35.5 to 264.5.
                aDefaultMaterialArea.XMin = aMachineLogicController.WorkingArea.Center.X - aDefaultLength / 2.0;
                aDefaultMaterialArea.XMax = aMachineLogicController.WorkingArea.Center.X + aDefaultLength / 2.0;
                aDefaultMaterialArea.YMin = aMachineLogicController.WorkingArea.Center.Y - aDefaultWidth / 2.0;
                aDefaultMaterialArea.YMax = aMachineLogicController.WorkingArea.Center.Y + aDefaultWidth / 2.0;
            }

            // The shift branch runs only for a positive working area without valid reference
            // holes. It returns, so the reference-hole centring below only happens when this
            // condition fails.
            if (aMachineLogicController.WorkingArea != null && aMachineLogicController.WorkingArea.AreAllValuesPositive()
                && !hasValidReferenceHoles(aMachineLogicController))
            {
                OperationMaterialParametersHelper aHelper =
                    aMachineLogicController.OperationMaterialParametersHelperObject(null);
                Rect2D aMachineArea = new Rect2D();

                if (aHelper == null)
                {
                    aMachineArea = aDefaultMaterialArea;
                }
                else
                {
                    // With a helper, the rectangle is converted into aMachineArea by
                    // TransformIfMirrored before the bounds check. Without a helper it is checked
                    // unchanged.
                    aHelper.TransformIfMirrored(ref aMachineArea, aDefaultMaterialArea);
                }

                // If either Y edge lies outside, the rectangle is moved so its Y centre matches
                // the working area's. Example: working Y 0 to 300 (centre 150) and area Y 100 to
                // 329 (centre 214.5) give yMove 64.5, so the area becomes 35.5 to 264.5. The size
                // is kept, so an area taller than the working area still overhangs both edges.
                if (aMachineArea.YMin < aMachineLogicController.WorkingArea.YMin ||
                    aMachineArea.YMax > aMachineLogicController.WorkingArea.YMax)
                {
                    double yMove = 0.5 * (aMachineArea.YMax + aMachineArea.YMin) -
                                   0.5 * (aMachineLogicController.WorkingArea.YMax + aMachineLogicController.WorkingArea.YMin);
                    aMachineArea.YMax -= yMove;
                    aMachineArea.YMin -= yMove;
                }

                // Same centring in X, done independently of the Y step.
                if (aMachineArea.XMin < aMachineLogicController.WorkingArea.XMin ||
                    aMachineArea.XMax > aMachineLogicController.WorkingArea.XMax)
                {
                    double xMove = 0.5 * (aMachineArea.XMax + aMachineArea.XMin) -
                                   0.5 * (aMachineLogicController.WorkingArea.XMax + aMachineLogicController.WorkingArea.XMin);
                    aMachineArea.XMax -= xMove;
                    aMachineArea.XMin -= xMove;
                }

                // Converted back through the helper, so the caller receives the rectangle in the
                // same form as before the shift.
                if (aHelper == null)
                {
                    aDefaultMaterialArea = aMachineArea;
                }
                else
                {
                    aHelper.TransformIfMirrored(ref aDefaultMaterialArea, aMachineArea);
                }

                return aDefaultMaterialArea;
            }

            // Reached when the working area is missing or not all positive, or when both reference
            // holes are valid. The rectangle is then recentred on the holes, replacing the earlier
            // placement.
            if (hasValidReferenceHoles(aMachineLogicController))
            {
                aDefaultMaterialArea = centerAroundTwoPoints(aMachineLogicController.Machine.MirroringAxis,
                    aMachineLogicController.FirstReferenceHole, aMachineLogicController.SecondReferenceHole, aDefaultLength, aDefaultWidth);
            }

            return aDefaultMaterialArea;
        }

        /// <summary>
        /// Checks if the machine has valid reference holes.
        /// </summary>
        /// <param name="theMachine">the reffered Machine</param>
        /// <returns>true if the reference holes are valid, otherwise false</returns>
        private static bool hasValidReferenceHoles(object theMachine)
        {
            // The argument is cast to MachineLogicController. The result is true only when it is
            // non-null and both reference holes pass AreAllValuesPositive(false).
            return theMachine != null && (((MachineLogicController)theMachine).FirstReferenceHole.AreAllValuesPositive(false)
                                        && ((MachineLogicController)theMachine).SecondReferenceHole.AreAllValuesPositive(false));
        }

        /// <summary>
        /// Centers a rectangle around the two points given in the arguments.
        /// When mirrored, the rectangle is centered around the first point in x direction.
        /// </summary>
        /// <param name="theMirrorAxis">Axis that is mirrored, specified as a general enum type</param>
        /// <param name="theFirstPoint">one point, given as object for calling the correct methods to get the values.</param>
        /// <param name="theSecondPoint">second point, see above</param>
        /// <param name="theWidth">width of the rectangle</param>
        /// <param name="theHeight">height of the rectangle</param>
        /// <return> the rectangle</return>
        private static Rect2D centerAroundTwoPoints(MirroringAxisType theMirrorAxis, object theFirstPoint, object theSecondPoint,
                                                    double theWidth, double theHeight)
        {
            // Both arguments are cast to Point2D, so callers must pass Point2D values.
            Point2D aFirstPoint = (Point2D)theFirstPoint;
            Point2D aSecondPoint = (Point2D)theSecondPoint;
            Rect2D aReturnRectangle = new Rect2D();

            // Without mirroring, Y is centred on the first point and X on the mean of both X
            // values. Example: points (100, 80) and (200, 90) with width 305 and height 229 give Y
            // -34.5 to 194.5 and X -2.5 to 302.5.
            if (theMirrorAxis == MirroringAxisType.NoMirroring)
            {
                aReturnRectangle.YMax = aFirstPoint.Y + theHeight / 2.0;
                aReturnRectangle.YMin = aFirstPoint.Y - theHeight / 2.0;
                aReturnRectangle.XMin = (aSecondPoint.X + aFirstPoint.X - theWidth) / 2.0;
                aReturnRectangle.XMax = (aSecondPoint.X + aFirstPoint.X + theWidth) / 2.0;
            }
            else
            {
                // When mirrored, the roles swap: X is centred on the first point using theHeight,
                // and Y is centred on the mean of both Y values using theWidth.
                aReturnRectangle.XMax = aFirstPoint.X + theHeight / 2.0;
                aReturnRectangle.XMin = aFirstPoint.X - theHeight / 2.0;
                aReturnRectangle.YMin = (aSecondPoint.Y + aFirstPoint.Y - theWidth) / 2.0;
                aReturnRectangle.YMax = (aSecondPoint.Y + aFirstPoint.Y + theWidth) / 2.0;
            }
            return aReturnRectangle;
        }

        /// <summary>
        /// Starts the operation and shows the dialog until it is closed.
        /// </summary>
        protected override void startOperation()
        {
            object aLastParameter;
            TabWindow aTabWindow;

            // Machine, machine controller and helper are fetched again on each start. The welding
            // mode is set before the connection check.
            myMachine = UILogicController.Instance2DBase.MachineController;
            myMachineController = myMachine.Machine;
            myHelper = myMachine.OperationMaterialParametersHelperObject(this);
            Dialog.IsWeldingMode = myHelper.IsWeldingScenario();

            // Without a connected machine: a warning, Abort and return. Nothing else is set up and
            // the wait loop below is never entered.
            if (myMachineController == null || !myMachineController.IsConnected)
            {
                string aMessage = TranslationController.tr("MaterialParametersMachineNotConnected", this);
                string aCaption = TranslationController.tr("Warning", this);
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame, aMessage, aCaption);
                Abort();
                return;
            }

            // Machines that cannot remove the depth limiter get 2.5D disabled, the mode fixed to
            // milling or etching, and the limiter state set with the zero TripleState value.
            if (myMachineController.SupportsRemovingDepthLimiter)
            {
                Dialog.Is25DModePossible = true;
            }
            else
            {
                Dialog.Is25DModePossible = false;
                myProcessMode = DepthProcessMode.MILLING_OR_ETCHING;
                myMachineController.SetDepthLimiterMounted(default(GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState));
            }

            // Uses the dialog's current IsPCB; updateView only refreshes that value further down.
            myHelper.checkAndSetDepthLimiter(Dialog.IsPCB);

            aLastParameter = myParameters.GetLastParameter();

            // A parameter from a previous operation means production view mode. A Tooling head is
            // then switched to UVLaser, with false as the second argument.
            if (aLastParameter != null)
            {
                if (myMachineController != null &&
                    myMachineController.BaseHeadController.ActiveHead == HeadTypes.Tooling)
                {
                    myMachineController.BaseHeadController.SetActiveHead(HeadTypes.UVLaser, false);
                }
                Dialog.ProductionViewMode = true;
            }
            else
            {
                Dialog.ProductionViewMode = false;
            }

            // Normalises the stored thicknesses before updateView copies them into the dialog.
            checkValuesDefined();

            // MainFrame is cast to FormMainFrame to reach the 2D machine view tab, which is
            // activated if open and opened otherwise.
            aTabWindow = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;

            if (aTabWindow.IsOpen)
                aTabWindow.Activate();
            else
                aTabWindow.Open(WindowOpenMethod.OnScreenActivate);

            // Hooks the position handlers and records the earlier mouse mover and joystick states
            // for stopOperation.
            myHelper.PrepareViewFramePositioning(onPositionChanged, ref myWasMouseMoverActive, ref myWasJoystickActive, onPositionChangedByJoystick);

            myOldCoverMonitoring = myMachine.CoverMonitoring;

            // Taken before updateView and before the temporary area is assigned, so it holds the
            // rectangle the machine had at start.
            myBackUpArea = myMachine.MaterialRectangle;

            myIs25DPrepared = false;

            updateView();

            // Needs updateView to have run, because that is where myTempMaterialArea is created.
            myMachine.MaterialRectangle = myTempMaterialArea;

            switchTo25DIfNeeded();

            Dialog.ShowView(UILogicController.MainFrame);

            Dialog.ActionsForMaterialChange();

            // Reset to None so a result left over from an earlier run does not end the loop at
            // once.
            Dialog.DialogResult = System.Windows.Forms.DialogResult.None;

            //Work a little bit on the GUI
            while (Dialog.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                // Polls every 250 ms while processing window messages, so startOperation blocks
                // until a button or stopOperation sets a result; stopOperation sets Cancel.
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Makes sure that the material settings hold usable values.
        /// </summary>
        private void checkValuesDefined()
        {
            // A specified surface thickness is reloaded from the helper; otherwise the 0.018 mm
            // default is used.
            if (myMachineController.Settings2D.Material.SurfaceThickness_mmSpecified)
            {
                myMachineController.Settings2D.Material.SurfaceThickness_mm = myHelper.GetMaterialSurfaceThickness();
            }
            else
            {
                myMachineController.Settings2D.Material.SurfaceThickness_mm = DefaultSurfaceThickness;
            }

            // Material thickness is always reloaded from the helper; a negative value becomes 1.55
            // mm.
            myMachineController.Settings2D.Material.MaterialThickness_mm = myHelper.GetMaterialThickness();

            if (myMachineController.Settings2D.Material.MaterialThickness_mm < 0.0)
            {
                myMachineController.Settings2D.Material.MaterialThickness_mm = DefaultMaterialThickness;
            }

            // A negative underlay plate thickness becomes 2.0 mm; zero is kept.
            if (myMachineController.Settings2D.Dimensions.UnderlayPlateThickness_mm < 0.0)
            {
                myMachineController.Settings2D.Dimensions.UnderlayPlateThickness_mm = 2.0;
            }
        }

        /// <summary>
        /// Takes over the values of the dialog into the machine settings.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            UnitSystemInfo aOldUnit;

            // Reset on every OK, even when the validation below rejects the values.
            myMachineController.Settings2D.Camera.CurrentFocusDistanceToSurface_mm = -1.0;

            if (isSurfaceThicknessValid() == false)
            {
                // A millimetre unit is passed to ConvertToUserValue, because the stored limit is
                // in mm; it is shown in the user's length unit.
                aOldUnit = default(UnitSystemInfo);
                aOldUnit.LengthUnit = LengthUnits.Millimeters;

                string aMessage = TranslationController.tr("MaterialParametersInvalidSurfaceThickness", this);
                string aCaption = TranslationController.format("ViewCoordinatesNow", this,
                    new object[] {
                                UnitSystem.ConvertToUserValue(
                                    myMachineController.MaxSurfaceThickness2D_mm, MeasureType.Length, aOldUnit) ,
                                UnitSystem.GetUnitNotation(
                                    UnitSystem.UserUnits.LengthUnit)

                        }
                    );
                CProMessageBox.ShowErrorOn(UILogicController.MainFrame, aMessage, aCaption);
                // Returns before base.onViewOk and before any setting is written.
                return;
            }

            base.onViewOk(theSender, theArgs);

            // The old values are read before the helper setters overwrite them. The change flags
            // use a 0.001 mm tolerance, so 1.55 to 1.5505 does not count as changed.
            double anOldSurfaceThickness = myMachineController.Settings2D.Material.SurfaceThickness_mm;
            double anOldMaterialThickness = myMachineController.Settings2D.Material.MaterialThickness_mm;

            myMachine.HasMaterialSurfaceThicknessChanged = (Math.Abs(anOldSurfaceThickness - Dialog.SurfaceThickness_mm) > 0.001);
            myHelper.SetMaterialSurfaceThickness(Dialog.SurfaceThickness_mm);

            myMachine.HasMaterialThicknessChanged = (Math.Abs(anOldMaterialThickness - Dialog.MaterialThickness_mm) > 0.001);
            myHelper.SetMaterialThickness(Dialog.MaterialThickness_mm);

            Rect3D aWorkingArea = workingArea;
            double aSurfaceLevel = myMachineController.Settings2D.Material.Material_SurfaceLevel_mm;

            // The old material thickness is compared with the dialog value here. Any
            // difference, or a changed plate or surface thickness, marks the surface level as
            // undefined. This comparison runs before the settings below are overwritten, because
            // it needs the old values.
            if (anOldMaterialThickness != Dialog.MaterialThickness_mm
                || Dialog.UnderlayPlateThickness_mm != myMachineController.Settings2D.Dimensions.UnderlayPlateThickness_mm
                || Dialog.SurfaceThickness_mm != anOldSurfaceThickness)
            {
                UILogicController.Instance2DBase.ProcessDatas.IsSurfaceLevelDefined = false;
            }

            // Only written back when the value differs.
            if (Dialog.UnderlayPlateThickness_mm != myMachineController.Settings2D.Dimensions.UnderlayPlateThickness_mm)
            {
                myMachineController.Settings2D.Dimensions.UnderlayPlateThickness_mm = Dialog.UnderlayPlateThickness_mm;
            }

            // Runs after the surface level may have been marked undefined above, so whatever state
            // the helper sets is not overwritten by that reset.
            myHelper.SetSurfaceLevelDefinedIfDepthLimiterMounted();

            // Missing corners fall back to the working-area corners, using the surface level read
            // before any changes.
            if (Dialog.MaterialLowerCorner == null)
            {
                Dialog.MaterialLowerCorner = new Point3D(aWorkingArea.XMin, aWorkingArea.YMin, aSurfaceLevel);
            }

            if (Dialog.MaterialUpperCorner == null)
            {
                Dialog.MaterialUpperCorner = new Point3D(aWorkingArea.XMax, aWorkingArea.YMax, aSurfaceLevel);
            }

            // Looks up the selected display name in the map built by updateView. A name missing
            // from the map makes the Dictionary indexer throw KeyNotFoundException.
            myHelper.UpdateMachineSettings(GetMaterial(myMaterialGUIDs[Dialog.SelectedMaterial]));
            myMachineController.Settings2D.Material.Material_InsertedType = myMaterialGUIDs[Dialog.SelectedMaterial];

            // Any negative surface thickness is stored as -1.0.
            if (Dialog.SurfaceThickness_mm < 0.0)
            {
                myMachineController.Settings2D.Material.SurfaceThickness_mm = -1.0;
            }
            else
            {
                myMachineController.Settings2D.Material.SurfaceThickness_mm = Dialog.SurfaceThickness_mm;
            }

            myMachineController.Settings2D.Material.MaterialThickness_mm = Dialog.MaterialThickness_mm;

            myMaterialSize = Dialog.MaterialSize;

            Point3D aLowerCorner = Dialog.MaterialLowerCorner;
            Point3D anUpperCorner = Dialog.MaterialUpperCorner;

            // The rectangle from the corners' X and Y is passed through GetActualArea, as in
            // updateView, before it becomes the machine rectangle.
            myMachine.MaterialRectangle = myHelper.GetActualArea(new Rect2D(
                aLowerCorner.X, anUpperCorner.X,
                aLowerCorner.Y, anUpperCorner.Y));

            // The surface level is the lower Z of the two corners; for example, 2.1 and 1.9 give
            // 1.9.
            myMachineController.Settings2D.Material.Material_SurfaceLevel_mm = Math.Min(aLowerCorner.Z, anUpperCorner.Z);
            myMachineController.Settings2D.Material.Material_IsPCB = Dialog.IsPCB;

            // A failed save only adds a warning message. The machine update and the Finished
            // status still follow.
            if (myMachineController.Settings2D.SaveSettings() != Result.Success)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING,
                    TranslationController.tr("MaterialParametersSaveSettingsFailed", this));
            }

            myMachine.UpdateMachineSettings();

            ExecutionStatus = ExecutionStatus.Finished;
        }

        /// <summary>
        /// Checks the surface thickness of the dialog against the machine limits.
        /// </summary>
        /// <returns>true if the surface thickness is valid</returns>
        private bool isSurfaceThicknessValid()
        {
            // Valid when the surface thickness is at most the material thickness plus the machine
            // maximum, and, for a PCB, also at most the maximum itself. Example with a maximum of
            // 0.1 and a material of 1.55: 1.6 passes for non-PCB (limit 1.65) but fails for PCB.
            return Dialog.SurfaceThickness_mm <= Dialog.MaterialThickness_mm + myMachineController.MaxSurfaceThickness2D_mm &&
                   !(Dialog.IsPCB && (Dialog.SurfaceThickness_mm > myMachineController.MaxSurfaceThickness2D_mm));
        }

        /// <summary>
        /// Cancels the dialog and restores the former material area.
        /// </summary>
        protected override void onViewCancel(object theSender, EventArgs theArgs)
        {
            // In production view mode, cancelling goes through the base OK handling; otherwise
            // through the base cancel handling.
            if (Dialog.ProductionViewMode)
            {
                base.onViewOk(theSender, theArgs);
            }
            else
            {
                base.onViewCancel(theSender, theArgs);
            }

            // Both paths then reset the depth limiter and the PCB settings, and put back the
            // rectangle saved at start, discarding the edits to the temporary area.
            myHelper.checkAndSetDepthLimiter(Dialog.IsPCB);

            myHelper.UpdatePCBSettings(Dialog);
            myMachine.MaterialRectangle = myBackUpArea;
        }

        /// <summary>
        /// Closes the dialog and restores the former material area.
        /// </summary>
        protected override void onViewClose(object theSender, EventArgs theArgs)
        {
            // Here the helper calls run before the base close handling, and the rectangle saved at
            // start is restored afterwards.
            myHelper.checkAndSetDepthLimiter(Dialog.IsPCB);
            myHelper.UpdatePCBSettings(Dialog);
            base.onViewClose(theSender, theArgs);

            myMachine.MaterialRectangle = myBackUpArea;
        }

        /// <summary>
        /// Gets the material of the choosed GUID.
        /// </summary>
        /// <param name="theMaterialGUID">
        ///     GUID of Material to be chosen. null and empty string is not
        ///     allowed, Steel will be returned as default.
        /// </param>
        /// <returns>Material on success, else the first available material</returns>
        private Material GetMaterial(string theMaterialGUID)
        {
            // Tries the given GUID, or the Steel GUID when it is null or empty, with a linear
            // search that stops at the first match. If nothing matches, the first available
            // material is returned; First throws InvalidOperationException if the list is empty.
            ToolDataHandler aToolDataHandler = this.myToolLibrary.ToolDataHandler;
            IEnumerable<Material> aMaterials = aToolDataHandler.GetAvailableMaterials();

            if (string.IsNullOrEmpty(theMaterialGUID))
            {
                theMaterialGUID = GALDELIO.Core.ToolLibrary.Enumerations.GUIDAttribute.GetGUID(GALDELIO.Core.ToolLibrary.Enumerations.StandardMaterials.Steel);
            }

            Material aFoundMaterial = null;
            foreach (Material aMaterial in aMaterials)
            {
                if (aMaterial.GUID == theMaterialGUID)
                {
                    aFoundMaterial = aMaterial;
                    break;
                }
            }

            return aFoundMaterial != null ? aFoundMaterial : aMaterials.First<Material>();
        }

        /// <summary>
        /// Stops the operation.
        /// </summary>
        protected override void stopOperation()
        {
            // Only a connected machine is cleaned up. That cleanup unhooks the position handlers,
            // restores the mouse and joystick states and cover monitoring, and sets Cancel, which
            // ends the wait loop in startOperation.
            if (myMachineController != null && myMachineController.IsConnected)
            {
                myHelper.DoStopOperation(onPositionChanged, onPositionChangedByJoystick, myWasMouseMoverActive, myWasJoystickActive);

                Dialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                myMachine.CoverMonitoring = myOldCoverMonitoring;
            }
        }

        /// <summary>
        /// Shows the current head position in the dialog.
        /// </summary>
        private void initHeadPosition(CurrentPosition thePosition)
        {
            Point3D aPosition;
            // Point4D is built from three coordinates. If the position query fails, the displayed
            // position is left unchanged.
            if (myMachineController.BaseHeadController.GetHeadPosition(thePosition, out aPosition) == Result.Success)
            {
                Dialog.ActualPosition = new Point4D(aPosition.X, aPosition.Y, aPosition.Z);
            }
        }

        /// <summary>
        /// Takes over the head position moved by the joystick.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onPositionChangedByJoystick(object theSender, Point4DEventArgs theArgs)
        {
            // Shows the absolute head position. Once 2.5D is prepared, the event's Z replaces the
            // Z of both material corners while their X and Y are kept.
            initHeadPosition(CurrentPosition.Absolut);

            if (Is25DPrepared)
            {
                Dialog.MaterialLowerCorner = new Point3D(
                        Dialog.MaterialLowerCorner.X, Dialog.MaterialLowerCorner.Y, theArgs.Z);
                Dialog.MaterialUpperCorner = new Point3D(
                    Dialog.MaterialUpperCorner.X, Dialog.MaterialUpperCorner.Y, theArgs.Z);
            }
        }

        /// <summary>
        /// Takes over the changed head position.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onPositionChanged(object theSender, Point4DEventArgs theArgs)
        {
            // The fourth coordinate is set to 0.0. The 2.5D check runs on every position event.
            Dialog.ActualPosition = new Point4D(theArgs.X, theArgs.Y, theArgs.Z, 0.0);
            switchTo25DIfNeeded();
        }

        /// <summary>
        /// Switches the depth process mode according to the material type.
        /// </summary>
        private void onApplicationModeChanged(object theSender, EventArgs theArgs)
        {
            // Mode changes are disabled in the dialog while switching and enabled again
            // afterwards, each time only if the dialog is not disposed.
            if (Dialog != null && !Dialog.IsDisposed)
            {
                Dialog.EnableModeChange = false;
            }

            initHeadPosition(CurrentPosition.Absolut);

            // Non-PCB material selects cutting or pot isolation, and PCB material selects milling
            // or etching; both are called with true.
            if (!Dialog.IsPCB)
            {
                myHelper.switchDepthProcessMode(DepthProcessMode.CUTTING_OR_POT_ISOLATION, true);
            }
            else
            {
                myHelper.switchDepthProcessMode(DepthProcessMode.MILLING_OR_ETCHING, true);
            }

            if (Dialog != null && !Dialog.IsDisposed)
            {
                Dialog.EnableModeChange = true;
            }
        }

        /// <summary>
        /// Takes over a new lower left corner of the material.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onLowerLeftChanged(object theSender, Point4DEventArgs theArgs)
        {
            Rect2D aNewLowerLeftArea;
            double aZPosition;

            // Works on the current area in dialog coordinates. A lower-left corner to the right
            // of, or above, the current upper-right corner is rejected with a warning.
            aNewLowerLeftArea = myHelper.GetActualArea(myTempMaterialArea);

            if (theArgs.X > aNewLowerLeftArea.XMax || theArgs.Y > aNewLowerLeftArea.YMax)
            {
                string aMessage = TranslationController.tr("MaterialPositionOutsideMachine", this);
                string aCaption = TranslationController.tr("Warning", this);
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame, aMessage, aCaption);
                return;
            }

            // If the helper rejects the corner values, this handler returns without a message of
            // its own.
            if (myHelper.checkNewCornerValues(theArgs.X, theArgs.Y, theArgs.Z) != Result.Success)
            {
                return;
            }

            aNewLowerLeftArea.XMin = theArgs.X;
            aNewLowerLeftArea.YMin = theArgs.Y;

            // Clamps the upper-right corner to the working area in place; the return value is not
            // needed. Example: working X 0 to 300 and area X 50 to 320 with a new lower-left X of
            // 100 give X 100 to 300.
            cutFittingUpperRightCorner(aNewLowerLeftArea);

            if (checkAreaInsideMachine(aNewLowerLeftArea))
            {
                // Converts the accepted area back into the temporary rectangle and applies it to
                // the machine. The size and both corners are then refreshed, with the event's Z.
                myHelper.TransformIfMirrored(ref myTempMaterialArea, aNewLowerLeftArea);
                myMachine.MaterialRectangle = myTempMaterialArea;

                myMaterialSize.X = myTempMaterialArea.XMax - myTempMaterialArea.XMin;
                myMaterialSize.Y = myTempMaterialArea.YMax - myTempMaterialArea.YMin;
                Dialog.MaterialSize = myMaterialSize;

                aZPosition = theArgs.Z;
                Dialog.MaterialLowerCorner = new Point3D(theArgs.X, theArgs.Y, aZPosition);
                Dialog.MaterialUpperCorner = new Point3D(aNewLowerLeftArea.XMax, aNewLowerLeftArea.YMax, aZPosition);
            }
            else
            {
                string aMessage = TranslationController.tr("MaterialPositionOutsideMachine", this);
                string aCaption = TranslationController.tr("Warning", this);
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame, aMessage, aCaption);
            }
        }

        /// <summary>
        /// Clamps the lower left corner of a rectangle to the working area of the machine.
        /// </summary>
        /// <param name="theRect">Rectangle, changed in place.</param>
        /// <returns>changed rectangle as return value</returns>
        private Rect2D cutFittingLowerLeftCorner(Rect2D theRect)
        {
            if (theRect.XMin <= myMachine.WorkingArea.XMin)
            {
                theRect.XMin = myMachine.WorkingArea.XMin;
            }
            if (theRect.YMin <= myMachine.WorkingArea.YMin)
            {
                theRect.YMin = myMachine.WorkingArea.YMin;
            }
            return theRect;
        }

        /// <summary>
        /// Takes over a new upper right corner of the material.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onUpperRightChanged(object theSender, Point4DEventArgs theArgs)
        {
            Rect2D aNewUpperLeftArea;
            double aZPosition;

            // Mirrors onLowerLeftChanged. An upper-right corner left of, or below, the current
            // lower-left corner is rejected with a warning.
            aNewUpperLeftArea = myHelper.GetActualArea(myTempMaterialArea);

            if (theArgs.X < aNewUpperLeftArea.XMin || theArgs.Y < aNewUpperLeftArea.YMin)
            {
                string aMessage = TranslationController.tr("MaterialPositionOutsideMachine", this);
                string aCaption = TranslationController.tr("Warning", this);
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame, aMessage, aCaption);
                return;
            }

            if (myHelper.checkNewCornerValues(theArgs.X, theArgs.Y, theArgs.Z) != Result.Success)
            {
                return;
            }

            aNewUpperLeftArea.XMax = theArgs.X;
            aNewUpperLeftArea.YMax = theArgs.Y;

            // Clamps the lower-left corner to the working area in place; a corner on or below the
            // working-area minimum is set to that minimum.
            cutFittingLowerLeftCorner(aNewUpperLeftArea);

            if (checkAreaInsideMachine(aNewUpperLeftArea))
            {
                // The accepted area becomes the temporary rectangle and the machine rectangle.
                // Size and corners are then refreshed with the event's Z.
                myHelper.TransformIfMirrored(ref myTempMaterialArea, aNewUpperLeftArea);
                myMachine.MaterialRectangle = myTempMaterialArea;

                myMaterialSize.X = myTempMaterialArea.XMax - myTempMaterialArea.XMin;
                myMaterialSize.Y = myTempMaterialArea.YMax - myTempMaterialArea.YMin;
                Dialog.MaterialSize = myMaterialSize;

                aZPosition = theArgs.Z;
                Dialog.MaterialUpperCorner = new Point3D(theArgs.X, theArgs.Y, aZPosition);
                Dialog.MaterialLowerCorner = new Point3D(aNewUpperLeftArea.XMin, aNewUpperLeftArea.YMin, aZPosition);
            }
            else
            {
                string aMessage = TranslationController.tr("MaterialPositionOutsideMachine", this);
                string aCaption = TranslationController.tr("Warning", this);
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame, aMessage, aCaption);
            }
        }

        /// <summary>
        /// Checks whether the requested area lies inside the working area of the machine.
        /// </summary>
        /// <returns>true if the area is inside or no machine is known</returns>
        private bool checkAreaInsideMachine(Rect2D theRequestedMaterialArea)
        {
            bool aReturnValue = true;
            // With no machine or no working area, any area counts as inside.
            if (myMachine != null && myMachine.WorkingArea != null)
            {

                aReturnValue = myMachine.WorkingArea.IsInside(theRequestedMaterialArea);
            }

            return aReturnValue;
        }

        /// <summary>
        /// Prepares the 2.5D mode.
        /// </summary>
        /// <returns>true if the 2.5D mode is prepared</returns>
        public bool Prepare25DMode()
        {
            bool isPrepared = false;

            // Can run before startOperation, so the controller and helper are created on demand.
            // myMachineController stays unset here.
            if (myHelper == null)
            {
                myMachine = UILogicController.Instance2DBase.MachineController;
                myHelper = myMachine.OperationMaterialParametersHelperObject(this);
            }
            isPrepared = myHelper.Prepare25DMode();

            return isPrepared;
        }

        /// <summary>
        /// Clamps the upper right corner of a rectangle to the working area of the machine.
        /// </summary>
        /// <param name="theRect">Rectangle, changed in place.</param>
        /// <returns>changed rectangle as return value</returns>
        private Rect2D cutFittingUpperRightCorner(Rect2D theRect)
        {
            // Edges on or beyond the working-area maximum are set to that maximum.
            if (theRect.XMax >= myMachine.WorkingArea.XMax)
            {
                theRect.XMax = myMachine.WorkingArea.XMax;
            }
            if (theRect.YMax >= myMachine.WorkingArea.YMax)
            {
                theRect.YMax = myMachine.WorkingArea.YMax;
            }
            return theRect;
        }

        /// <summary>
        /// Public accessors over the fields. startOperation resets Is25DPrepared to false on each
        /// start.
        /// </summary>
        public bool OldCoverMonitoring { get => myOldCoverMonitoring; set => myOldCoverMonitoring = value; }
        public DepthProcessMode ProcessMode { get => myProcessMode; set => myProcessMode = value; }
        public bool Is25DPrepared { get => myIs25DPrepared; set => myIs25DPrepared = value; }

        /// <summary>
        /// Sets the parameter of the previous operation.
        /// </summary>
        /// <param name="theParameter">The parameter to be set.</param>
        public void SetParameter(object theParameter)
        {
            // The stored parameter is what startOperation reads back to decide production view
            // mode.
            myParameters.AddParameter(theParameter);
        }

        /// <summary>
        /// Switches to the 2.5D mode if needed.
        /// </summary>
        private void switchTo25DIfNeeded()
        {
            // Passes true and the position handler to the helper on each call.
            myHelper.SwitchTo25DIfNeeded(true, onPositionChanged);
        }

        /// <summary>
        /// Prepares the 2D mode.
        /// </summary>
        /// <returns>true if the 2.5D mode is not prepared</returns>
        public bool Prepare2DMode()
        {
            // Switches to milling or etching only when the mode differs. The method returns the
            // negated 2.5D-prepared flag.
            if (myProcessMode != DepthProcessMode.MILLING_OR_ETCHING)
                myHelper.switchDepthProcessMode(DepthProcessMode.MILLING_OR_ETCHING, false);
            return !myIs25DPrepared;
        }

        /// <summary>
        /// These lifecycle hooks do nothing in this class; stop cleanup lives in stopOperation.
        /// </summary>
        protected override void suspendOperation() { }

        protected override void abortOperation() { }

        protected override void commitOperation() { }

        protected override void resumeOperation() { }
    }
}
