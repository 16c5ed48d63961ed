/*
 * Gives the material-placement operation a fixed short class-name tag and a set of internal static
 * helpers, most of which forward one call to one property, event, method or Math function. The
 * helpers keep no state of their own: each reads or writes the argument passed in, or a static
 * member, at the moment it is called. Many return object, so a caller must cast the result to the
 * concrete type before passing it to the next helper. For example, GetToolController's result is
 * cast to ToolController for GetToolHolderMagazine, whose result is cast again for
 * GetMagazineSpot. The settings setters only change values in memory; SaveMachineSettings is a
 * separate call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Device;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.UI
{
    public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable 
    {
        /// <summary>
        /// Overrides the base class's short name with a fixed constant, so every instance reports
        /// the same tag.
        /// </summary>
        protected override string ClassNameShortString 
        {
            get 
            {
                return "MATPLAC";
            }
        }

        #region Helpers

        /// <summary>
        /// Subscribes with +=, so calling this twice with the same handler registers it twice and
        /// it then runs twice per key press.
        /// </summary>
        internal static void AddKeyDownHandler(Control control, KeyEventHandler handler)
        {
            control.KeyDown += handler;
        }

        /// <summary>
        /// Assigns the view as given with no null check, so passing null clears the controller's
        /// view reference.
        /// </summary>
        internal static void SetOperationView(GALDELIO.Core.UI.Common.OperationController controller, GALDELIO.Core.IContracts.IOperationView view)
        {
            controller.OperationView = view;
        }

        /// <summary>
        /// Like the other form-event helpers below, this adds a subscription and never removes one;
        /// repeated calls stack duplicate handlers.
        /// </summary>
        internal static void AddLowerLeftRequestedHandler(FormMaterialPlacement form, EventHandler handler)
        {
            form.LowerLeftRequested += handler;
        }

        internal static void AddUpperRightRequestedHandler(FormMaterialPlacement form, EventHandler handler)
        {
            form.UpperRightRequested += handler;
        }

        internal static void AddSurfaceLevelRequestedHandler(FormMaterialPlacement form, EventHandler handler)
        {
            form.SurfaceLevelRequested += handler;
        }

        internal static void AddTeachZOffsetRequestedHandler(FormMaterialPlacement form, EventHandler handler)
        {
            form.TeachZOffsetRequested += handler;
        }

        /// <summary>
        /// Reads the static UILogicController.InstanceRP at call time, so a later reassignment of
        /// that member is seen by the next call.
        /// </summary>
        internal static object GetInstanceRP()
        {
            return UILogicController.InstanceRP;
        }

        internal static object GetToolLibrary(GALDELIO.Core.UI.UILogicController controller)
        {
            return controller.ToolLibrary;
        }

        /// <summary>
        /// AlwaysTrue and AlwaysFalse take no input and return constants, so either can be passed
        /// as a method group wherever a Func&lt;bool&gt; is expected.
        /// </summary>
        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Returns the controller's Head as object; the caller must cast it before use.
        /// </summary>
        internal static object GetHead(GALDELIO.Pritalio.Machines.Machine.PritalioController controller)
        {
            return controller.Head;
        }

        internal static GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes GetActiveHead(GALDELIO.CPro2DBase.Machines.Auxiliaries.HeadController headController)
        {
            return headController.ActiveHead;
        }

        /// <summary>
        /// Overwrites Cancel unconditionally, so passing false clears a cancel that an earlier
        /// handler of the same event had set.
        /// </summary>
        internal static void SetCancel(CancelEventArgs args, bool cancel)
        {
            args.Cancel = cancel;
        }

        internal static object GetPritalioSettings(GALDELIO.Pritalio.Machines.Machine.PritalioController controller)
        {
            return controller.PritalioSettings;
        }

        /// <summary>
        /// Returns a TripleState rather than a bool, so a caller must handle the third state as
        /// well as mounted and not mounted.
        /// </summary>
        internal static GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState GetIsDepthLimiterMounted(GALDELIO.Pritalio.Machines.SettingsManagement.Settings settings)
        {
            return settings.IsDepthLimiterMounted;
        }

        /// <summary>
        /// The isAllowAbort flag is passed straight through to
        /// OperationMaterialParametersHelperPritalio, which decides how it is used.
        /// </summary>
        internal static bool DepthLimiterDismountOrZMove(bool isAllowAbort)
        {
            // The flag is forwarded unchanged to a static method, so the result depends on nothing
            // held by this class.
            return GALDELIO.Pritalio.OperationMaterialParametersHelperPritalio.DepthLimiterDismountOrZMove(isAllowAbort);
        }

        internal static object GetToolController(GALDELIO.Pritalio.Machines.Machine.PritalioController controller)
        {
            return controller.ToolController;
        }

        /// <summary>
        /// Reads CurrentlyLoadedTool from the tool controller passed in, so the answer reflects
        /// that controller's state at this moment.
        /// </summary>
        internal static object GetCurrentlyLoadedTool(GALDELIO.Pritalio.Machines.ToolControlling.ToolController toolController)
        {
            return toolController.CurrentlyLoadedTool;
        }

        internal static object GetToolDataHandler(GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary toolLibrary)
        {
            return toolLibrary.ToolDataHandler;
        }

        internal static object GetToolHolderMagazine(GALDELIO.Pritalio.Machines.ToolControlling.ToolController toolController)
        {
            return toolController.ToolHolderMagazine;
        }

        /// <summary>
        /// The index goes unchecked to the magazine's indexer; GetMagazineCount returns the same
        /// magazine's Count for bounding a loop over its spots.
        /// </summary>
        internal static object GetMagazineSpot(GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazine magazine, int index)
        {
            return magazine[index];
        }

        internal static object GetToolInstanceGuid(GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot spot)
        {
            return spot.ToolInstance_GUID;
        }

        /// <summary>
        /// The guid string is passed through unchanged and the matches come back as object, so the
        /// caller casts to the collection type FindToolInstancesByGUID returns.
        /// </summary>
        internal static object FindToolInstancesByGuid(GALDELIO.Core.ToolLibrary.ToolDataHandler toolDataHandler, string guid)
        {
            return toolDataHandler.FindToolInstancesByGUID(guid);
        }

        /// <summary>
        /// The spot number is forwarded unchanged to the static OperationToolMagazin.PickTool,
        /// which produces the Result.
        /// </summary>
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result PickToolFromSpot(int theSpotNumber)
        {
            return OperationToolMagazin.PickTool(theSpotNumber);
        }

        /// <summary>
        /// Both the target point and the head-up flag go unchanged to MoveToAbsPos, and that
        /// method's Result is returned as is.
        /// </summary>
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result MoveToAbsolutePosition(MachineLogicController controller, GALDELIO.Core.Utility.Point4D position, bool theHeadUpWhileMove)
        {
            return controller.MoveToAbsPos(position, theHeadUpWhileMove);
        }

        internal static int GetMagazineCount(GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazine magazine)
        {
            return magazine.Count;
        }

        /// <summary>
        /// With SetCoverMonitoring below, this lets a caller read the current flag, change it for a
        /// step and later write the saved value back.
        /// </summary>
        internal static bool GetCoverMonitoring(GALDELIO.CPro2DBase.UI.MachineLogicController controller)
        {
            return controller.CoverMonitoring;
        }

        internal static void SetCoverMonitoring(GALDELIO.CPro2DBase.UI.MachineLogicController controller, bool coverMonitoring)
        {
            controller.CoverMonitoring = coverMonitoring;
        }

        /// <summary>
        /// Returns the Result from RemoveTool directly, so the caller must check it to know whether
        /// the tool came off.
        /// </summary>
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result RemoveTool(GALDELIO.Pritalio.Machines.ToolControlling.ToolController toolController)
        {
            return toolController.RemoveTool();
        }

        internal static object GetMainFrame()
        {
            return GALDELIO.Core.UI.UILogicController.MainFrame;
        }

        /// <summary>
        /// Both the text and the context object go unchanged to TranslationController.tr; its
        /// result is returned typed as object.
        /// </summary>
        internal static object Translate(string text, object context)
        {
            return GALDELIO.Core.Utility.TranslationController.tr(text, context);
        }

        /// <summary>
        /// Returns the DialogResult of the error box, so a caller can tell which button closed it.
        /// </summary>
        internal static DialogResult ShowErrorOn(Control owner, string text, string caption)
        {
            return GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowErrorOn(owner, text, caption);
        }

        internal static object GetCurrentToolTask(GALDELIO.Core.ToolLibrary.ToolInstance toolInstance)
        {
            return toolInstance.CurrentToolTask;
        }

        internal static object GetProcessTools(UILogicController controller)
        {
            return controller.ProcessTools;
        }

        internal static object GetToolClass(GALDELIO.Core.ToolLibrary.ToolInstance toolInstance)
        {
            return toolInstance.ToolClass;
        }

        /// <summary>
        /// The tool class comes from GetToolClass on a ToolInstance and is matched against the
        /// machine's process tools; the result is object and needs a cast to ToolTask for
        /// IsToolTaskAvailable.
        /// </summary>
        internal static object FindMachineToolTask(MachineProcessTools processTools, GALDELIO.Core.ToolLibrary.ToolClass toolClass)
        {
            return processTools.FindMachineToolTask(toolClass);
        }

        /// <summary>
        /// Calls the static ToolTask.IsAvailable with the task as an argument instead of calling an
        /// instance member on it.
        /// </summary>
        internal static bool IsToolTaskAvailable(GALDELIO.Core.ToolLibrary.ToolTask toolTask)
        {
            return GALDELIO.Core.ToolLibrary.ToolTask.IsAvailable(toolTask);
        }

        internal static GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType GetToolType(GALDELIO.Core.ToolLibrary.ToolClass toolClass)
        {
            return toolClass.Type;
        }

        internal static bool IsLongTool(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType toolType)
        {
            // Calls the IsLongTool extension in static form, which is the same call as
            // toolType.IsLongTool().
            return GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsLongTool(toolType);
        }

        internal static object GetDefaultParameterSet(GALDELIO.Core.ToolLibrary.ToolClass toolClass)
        {
            return toolClass.DefaultParameterSet;
        }

        /// <summary>
        /// Diameter comes from the parameter set that GetDefaultParameterSet returns for a tool
        /// class, after a cast to ParameterSet.
        /// </summary>
        internal static double GetDiameter(GALDELIO.Core.ToolLibrary.ParameterSet parameterSet)
        {
            return parameterSet.Diameter;
        }

        internal static int GetInfoCode(GALDELIO.Core.Client.InfoEventArgs args)
        {
            return args.InfoCode;
        }

        internal static void HideControl(Control control)
        {
            control.Hide();
        }

        internal static object GetOperationStack()
        {
            return GALDELIO.Core.UI.UILogicController.OperationStack;
        }

        /// <summary>
        /// Passes the operation id and parameter straight through; the bool result comes from the
        /// stack's StartOperation.
        /// </summary>
        internal static bool StartOperation(GALDELIO.Core.UI.OperationStack operationStack, int operationId, object parameter)
        {
            return operationStack.StartOperation(operationId, parameter);
        }

        internal static void ShowControl(Control control)
        {
            control.Show();
        }

        /// <summary>
        /// A static check on the id alone; it does not need an OperationCamera instance.
        /// </summary>
        internal static bool IsCameraOperation(int operationId)
        {
            return GALDELIO.CPro2DBase.UI.OperationCamera.IsCameraOperation(operationId);
        }

        internal static bool IsValidOperation(GALDELIO.Core.UI.Common.OperationController controller, int operationId)
        {
            return controller.IsValid(operationId);
        }

        /// <summary>
        /// Lets a caller test IsDisposed before using InvokeIfRequired, because a disposed WinForms
        /// control can no longer marshal calls.
        /// </summary>
        internal static bool IsControlDisposed(Control control)
        {
            return control.IsDisposed;
        }

        /// <summary>
        /// The control and action are handed to ThreadSafeAccess.InvokeIfRequired, which decides
        /// how the action runs.
        /// </summary>
        internal static void InvokeIfRequired(Control control, Action action)
        {
            GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(control, action);
        }

        internal static object GetMaterialSettings(GALDELIO.CPro2DBase.Machines.Settings.MachineSettings settings)
        {
            return settings.Material;
        }

        /// <summary>
        /// The Specified flag is separate from the value: SetSurfaceThickness below writes only
        /// SurfaceThickness_mm and leaves this flag as it was.
        /// </summary>
        internal static bool IsSurfaceThicknessSpecified(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material)
        {
            return material.SurfaceThickness_mmSpecified;
        }

        internal static void SetSurfaceThickness(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material, double thickness)
        {
            material.SurfaceThickness_mm = thickness;
        }

        internal static double GetMaterialThickness(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material)
        {
            return material.MaterialThickness_mm;
        }

        internal static void SetMaterialThickness(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material, double thickness)
        {
            material.MaterialThickness_mm = thickness;
        }

        internal static object GetDimensionSettings(GALDELIO.CPro2DBase.Machines.Settings.MachineSettings settings)
        {
            return settings.Dimensions;
        }

        /// <summary>
        /// With the setter below, the underlay plate thickness is read from and written to the
        /// Dimensions settings, not the Material settings that hold the other thicknesses.
        /// </summary>
        internal static double GetUnderlayPlateThickness(GALDELIO.CPro2DBase.Machines.Settings.Settings_Dimensions dimensions)
        {
            return dimensions.UnderlayPlateThickness_mm;
        }

        internal static void SetUnderlayPlateThickness(GALDELIO.CPro2DBase.Machines.Settings.Settings_Dimensions dimensions, double thickness)
        {
            dimensions.UnderlayPlateThickness_mm = thickness;
        }

        internal static void CallViewOk(GALDELIO.Core.UI.Common.OperationController controller, object sender, EventArgs args)
        {
            // Calls the controller's onViewOk handler directly with the given sender and args, as
            // though the view had raised OK.
            controller.onViewOk(sender, args);
        }

        internal static double GetMaterialSurfaceLevel(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material)
        {
            return material.Material_SurfaceLevel_mm;
        }

        /// <summary>
        /// The level typed in the form can be compared with the stored Material_SurfaceLevel_mm
        /// from GetMaterialSurfaceLevel using Absolute below.
        /// </summary>
        internal static double GetFormMaterialSurfaceLevel(FormMaterialPlacement form)
        {
            return form.MaterialSurfaceLevel;
        }

        /// <summary>
        /// Math.Abs on the raw value; for a form level of 12.0 and a stored level of 12.5,
        /// Absolute(12.0 - 12.5) gives 0.5.
        /// </summary>
        internal static double Absolute(double value)
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// Sets the controller's changed flag; nothing here resets it afterwards.
        /// </summary>
        internal static void SetHasMaterialSurfaceThicknessChanged(GALDELIO.CPro2DBase.UI.MachineLogicController controller, bool hasChanged)
        {
            controller.HasMaterialSurfaceThicknessChanged = hasChanged;
        }

        internal static void SetMaterialSurfaceLevel(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material, double surfaceLevel)
        {
            material.Material_SurfaceLevel_mm = surfaceLevel;
        }

        internal static object GetCameraSettings(GALDELIO.CPro2DBase.Machines.Settings.MachineSettings settings)
        {
            return settings.Camera;
        }

        /// <summary>
        /// Writes the camera focus distance, which lives in the Camera settings rather than the
        /// Material settings.
        /// </summary>
        internal static void SetCurrentFocusDistanceToSurface(GALDELIO.CPro2DBase.Machines.Settings.Settings_Camera camera, double distance)
        {
            camera.CurrentFocusDistanceToSurface_mm = distance;
        }

        /// <summary>
        /// Reads from the Pritalio Settings type, not from MachineSettings as the other thickness
        /// and level helpers do.
        /// </summary>
        internal static double GetSurfaceHeight(GALDELIO.Pritalio.Machines.SettingsManagement.Settings settings)
        {
            return settings.SurfaceHeight_mm;
        }

        internal static bool IsPure25DMode(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material)
        {
            return material.IsPure25DMode;
        }

        internal static object GetMillingDepthAdjuster(GALDELIO.Pritalio.Machines.ToolControlling.ToolController toolController)
        {
            return toolController.MillingDepthAdjuster;
        }

        /// <summary>
        /// The adjuster comes from GetMillingDepthAdjuster, cast to MillingDepthAdjuster.
        /// </summary>
        internal static bool HasToolSensor(GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting.MillingDepthAdjuster adjuster)
        {
            return adjuster.HasToolSensor;
        }

        internal static double GetFixture25DPlateThickness(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material)
        {
            return material.Fixture25DPlateThickness_mm;
        }

        internal static void SetFixture25DPlateThickness(GALDELIO.CPro2DBase.Machines.Settings.Settings_Material material, double thickness)
        {
            material.Fixture25DPlateThickness_mm = thickness;
        }

        internal static object GetProcessDatas(GALDELIO.CPro2DBase.UI.UILogicController controller)
        {
            return controller.ProcessDatas;
        }

        /// <summary>
        /// Sets the process-data flag only; the stored level is written separately through
        /// SetMaterialSurfaceLevel.
        /// </summary>
        internal static void SetIsSurfaceLevelDefined(GALDELIO.CPro2DBase.UI.MachineProcessDatas processDatas, bool isDefined)
        {
            processDatas.IsSurfaceLevelDefined = isDefined;
        }

        /// <summary>
        /// SaveSettings returns a Result, so a failed save shows up here rather than as an
        /// exception from this helper.
        /// </summary>
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SaveMachineSettings(GALDELIO.CPro2DBase.Machines.Settings.MachineSettings settings)
        {
            return settings.SaveSettings();
        }

        internal static object GetMessageController()
        {
            return GALDELIO.Core.UI.UILogicController.MessageController;
        }

        /// <summary>
        /// Both the message type and the text go unchanged to the controller from
        /// GetMessageController, after a cast to IMessageController.
        /// </summary>
        internal static void AddMessage(GALDELIO.Core.IContracts.IMessageController messageController, GALDELIO.Core.IContracts.MSG_TYPE messageType, string message)
        {
            messageController.AddMessage(messageType, message);
        }

        internal static void UpdateMachineSettings(GALDELIO.CPro2DBase.UI.MachineLogicController controller)
        {
            controller.UpdateMachineSettings();
        }

        /// <summary>
        /// Overwrites the status on the controller passed in with no check of its previous value.
        /// </summary>
        internal static void SetExecutionStatus(GALDELIO.Core.UI.Common.OperationController controller, GALDELIO.Core.IContracts.ExecutionStatus status)
        {
            controller.ExecutionStatus = status;
        }

        /// <summary>
        /// Counterpart of CommitTransaction below; both call into the OperationTransaction passed
        /// in, not into this instance.
        /// </summary>
        internal static void OpenTransaction(GALDELIO.Core.UI.OperationTransaction transaction)
        {
            transaction.openTransaction();
        }

        internal static object GetControllerMaterialRegion(GALDELIO.CPro2DBase.UI.MachineLogicController controller)
        {
            return controller.MaterialRegion;
        }

        internal static bool CallSaveMaterialPosition(GALDELIO.Core.Utility.Point2D lowerLeft, GALDELIO.Core.Utility.Point2D upperRight)
        {
            // Being static, this helper can call SaveMaterialPosition without an instance, so that
            // method must itself be static and reachable from this class.
            return SaveMaterialPosition(lowerLeft, upperRight);
        }

        internal static void CallUpdateProjectPlacement()
        {
            // Calls the parameterless static UpdateProjectPlacement, which is a different member
            // from the two-argument updateProjectPlacement used below because C# names are
            // case-sensitive.
            UpdateProjectPlacement();
        }

        /// <summary>
        /// Returns commitTransaction's bool unchanged, so a false result has to be handled by the
        /// caller.
        /// </summary>
        internal static bool CommitTransaction(GALDELIO.Core.UI.OperationTransaction transaction)
        {
            return transaction.commitTransaction();
        }

        internal static object GetMachiningDisplay(UILogicController controller)
        {
            return controller.MachiningDisplay;
        }

        internal static void UpdateProcessedPresentation(MachineViewDisplayer displayer, bool isNeedRecomputePlacement)
        {
            // The flag tells the displayer whether the placement must be recomputed before the
            // view is refreshed.
            displayer.UpdateProcessedPresentation(isNeedRecomputePlacement);
        }

        internal static object CallGetMaterialRegion()
        {
            // Calls a static GetMaterialRegion reachable from this class; it is separate from
            // GetControllerMaterialRegion, which reads the controller's MaterialRegion property.
            return GetMaterialRegion();
        }

        internal static bool IsPolylineEmpty(GALDELIO.Core.Utility.Maths.Polyline2D polyline)
        {
            return polyline.IsEmpty;
        }

        /// <summary>
        /// Width and height come from a RectangleBase, so the region from CallGetMaterialRegion
        /// must be cast to that type first.
        /// </summary>
        internal static double GetRectangleWidth(GALDELIO.Core.Utility.Maths.RectangleBase rectangle)
        {
            return rectangle.Width;
        }

        internal static double GetRectangleHeight(GALDELIO.Core.Utility.Maths.RectangleBase rectangle)
        {
            return rectangle.Height;
        }

        internal static void CallUpdateProjectPlacementWith(object first, object second)
        {
            // Forwards both arguments, typed object, unchanged to the static lower-case
            // updateProjectPlacement.
            updateProjectPlacement(first, second);
        }

        internal static object GetPlacementController(GALDELIO.CPro2DBase.UI.UILogicController controller)
        {
            return controller.PlacementController;
        }

        /// <summary>
        /// Returns the end point as object; it must be cast to Point2D before GetX or GetY can read
        /// it.
        /// </summary>
        internal static object GetEndPoint(GALDELIO.Core.Utility.Maths.Polyline2D polyline)
        {
            return polyline.EndPoint;
        }

        internal static double GetY(GALDELIO.Core.Utility.Point2D point)
        {
            return point.Y;
        }

        internal static object GetStartPoint(GALDELIO.Core.Utility.Maths.Polyline2D polyline)
        {
            return polyline.StartPoint;
        }

        internal static double GetX(GALDELIO.Core.Utility.Point2D point)
        {
            return point.X;
        }

        /// <summary>
        /// Math.Asin returns radians in the range -π/2 to π/2 and returns NaN for inputs outside -1
        /// to 1; for example ArcSine(0.5) is about 0.5236, or 30 degrees.
        /// </summary>
        internal static double ArcSine(double value)
        {
            return Math.Asin(value);
        }

        /// <summary>
        /// The project index goes unchanged to GetProjectGeomBox; the box comes back as object and
        /// is cast to Rect2D for GetRectangleCenter.
        /// </summary>
        internal static object GetProjectGeomBox(GALDELIO.CPro2DBase.UI.PlacementController placementController, int projectIndex)
        {
            return placementController.GetProjectGeomBox(projectIndex);
        }

        internal static object GetRectangleCenter(GALDELIO.Core.Utility.Maths.Rect2D rectangle)
        {
            return rectangle.Center;
        }

        /// <summary>
        /// Takes radians, so the output of ArcSine can be used directly; Cosine(0.5236) is about
        /// 0.866.
        /// </summary>
        internal static double Cosine(double angle)
        {
            return Math.Cos(angle);
        }

        /// <summary>
        /// Also in radians; Sine(ArcSine(0.5)) gives back about 0.5.
        /// </summary>
        internal static double Sine(double angle)
        {
            return Math.Sin(angle);
        }

        /// <summary>
        /// Returns SetCurrentPlacement's bool, so the caller can tell whether the placement for
        /// that project index was accepted.
        /// </summary>
        internal static bool SetCurrentPlacement(GALDELIO.CPro2DBase.UI.PlacementController placementController, int projectIndex, GALDELIO.CPro2DBase.UI.PlacementData placementData)
        {
            return placementController.SetCurrentPlacement(projectIndex, placementData);
        }

        /// <summary>
        /// Reads the form's ProductionViewMode at call time, so the result follows any later change
        /// to that mode on the form.
        /// </summary>
        internal static bool IsProductionViewMode(FormMaterialPlacement form)
        {
            return form.ProductionViewMode;
        }

        #endregion
    }
}
