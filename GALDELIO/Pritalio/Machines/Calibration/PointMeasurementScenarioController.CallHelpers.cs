/*
 * Gives the point-measurement controller a flat set of static accessors that take loosely typed
 * object arguments. Each one casts its arguments to the concrete machine, scenario, settings,
 * camera, tool or geometry type it expects, then forwards to a single property, setter or method
 * of that type. The helpers keep no state and never call one another, so they can be used in any
 * order; any order that matters lives in the objects they reach. Results come back either typed,
 * as Result, bool, double or DialogResult, or boxed as object so they can feed the next helper, as
 * GetToolController feeds GetActiveToolId. Every cast is checked at runtime, so an argument of the
 * wrong type throws InvalidCastException.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Emgu.CV;

    using Emgu.CV.UI;

    using GALDELIO.Core;
    using GALDELIO.Core.CAAManager;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using DeviceError;
    using Infrastructure;
    using GALDELIO.Core.Device.SyreDex;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Maths;
    using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
    using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
    using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
    using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
    using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
    using GALDELIO.Pritalio.Machines.Common;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using GALDELIO.Pritalio.Machines.UI;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
    using GALDELIO.CPro2DBase.Machines.Controller;
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.CPro2DBase.Machines.Settings;

    /// <summary>
    /// A controller for measuring a pattern of points 
    /// </summary>
    public partial class PointMeasurementScenarioController : SetUpStepController
    {
        #region Helpers

        /// <summary>
        /// Returns the grid's lower-left point boxed as object, so the caller can hand it on to
        /// other helpers without naming its type.
        /// </summary>
        internal static object GetLowerLeftPoint(object theGrid)
        {
            return ((GridDefinition)theGrid).LowerLeftPoint;
        }

        /// <summary>
        /// The argument must be a List&lt;SinglePointToMeasure&gt; or a subclass. An array or other
        /// IList holding the same items fails the cast with InvalidCastException. An empty list
        /// gives 0.
        /// </summary>
        internal static int GetPointsToMeasureCount(object thePoints)
        {
            return ((List<SinglePointToMeasure>)thePoints).Count;
        }

        /// <summary>
        /// Returns the axis as object; MoveAbsZ, IsFullAxis and IsMoveableAxis accept it, because
        /// they cast to ZAxis2DBase.
        /// </summary>
        internal static object GetZAxis(object theMachine)
        {
            return ((Machine2D)theMachine).ZAxis;
        }

        internal static double GetZDepth(object theScenario)
        {
            return ((PointMeasurementScenario)theScenario).ZDepth_mm;
        }

        internal static PritalioTypes GetMachineType(object theController)
        {
            return ((PritalioController)theController).MachineType;
        }

        /// <summary>
        /// Passes the axis's Result back unchanged and does not check it, so the caller must
        /// inspect the Result to learn whether the move succeeded.
        /// </summary>
        internal static Result MoveAbsZ(object theZAxis, double thePosition)
        {
            return ((ZAxis2DBase)theZAxis).MoveAbsZ(thePosition);
        }

        internal static object GetPritalioSettings(object theController)
        {
            return ((PritalioController)theController).PritalioSettings;
        }

        /// <summary>
        /// Expects the settings object that GetPritalioSettings returns; a settings object of any
        /// other type fails the cast.
        /// </summary>
        internal static double GetPenUpHeight(object theSettings)
        {
            return ((SettingsManagement.Settings)theSettings).PenUpHeight_mm;
        }

        /// <summary>
        /// Lets a caller test a form or control before using it, since many members of a disposed
        /// Control throw ObjectDisposedException.
        /// </summary>
        internal static bool IsControlDisposed(object theControl)
        {
            return ((Control)theControl).IsDisposed;
        }

        /// <summary>
        /// The text is cast, not converted. A null text reaches the form as a null string, while a
        /// non-string argument throws InvalidCastException instead of going through ToString.
        /// </summary>
        internal static void SetStateText(object theForm, object theText)
        {
            ((CalibrationScenarioForm)theForm).SetStateText((string)theText);
        }

        internal static bool GetUseAlignmentForCircleTest(object theScenario)
        {
            return ((PointMeasurementScenario)theScenario).UseAlignmentForCircleTest;
        }

        /// <summary>
        /// Owner and control are cast separately, so a null owner reaches UIHelper as null. The
        /// caller learns which button was pressed only from the returned DialogResult.
        /// </summary>
        internal static DialogResult ShowServiceMessageBox(object theControl, object theOwner, object theText, object theCaption, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
        {
            return UIHelper.ShowServiceMessageBox((Control)theControl, (IWin32Window)theOwner, (string)theText, (string)theCaption, theButtons, theIcon);
        }

        /// <summary>
        /// Casts to the SetUpStepController base type, so any derived controller works, this class
        /// included.
        /// </summary>
        internal static SetUpSteps GetStepOfController(object theController)
        {
            return ((SetUpStepController)theController).StepOfController;
        }

        /// <summary>
        /// Overwrites the point's target in place. A cast from object applies no user-defined
        /// conversion, so the value must already be a Point2D.
        /// </summary>
        internal static void SetPointToMeasure(object thePoint, object theValue)
        {
            ((SinglePointToMeasure)thePoint).PointToMeasure_mm = (Point2D)theValue;
        }

        /// <summary>
        /// Passes the builder's bool back unchanged; this helper does nothing extra when the
        /// transform returns false.
        /// </summary>
        internal static bool TransformPoint(object theBuilder, object thePoint)
        {
            return ((CAATransformationBuilder)theBuilder).Transform((Point2D)thePoint);
        }

        internal static double GetDeltaX(object theDataPoint)
        {
            return ((CAADataPoint)theDataPoint).DeltaX_mm;
        }

        /// <summary>
        /// Wraps Math.Min, which yields NaN if either value is NaN: Min(0.4, NaN) gives NaN, not
        /// 0.4.
        /// </summary>
        internal static double Min(double theFirst, double theSecond)
        {
            return Math.Min(theFirst, theSecond);
        }

        internal static double GetDeltaY(object theDataPoint)
        {
            return ((CAADataPoint)theDataPoint).DeltaY_mm;
        }

        /// <summary>
        /// Same rule as the point list: only a List&lt;CAADataPoint&gt; passes the cast, and an
        /// empty list gives 0.
        /// </summary>
        internal static int GetDataPointsCount(object theDataPoints)
        {
            return ((List<CAADataPoint>)theDataPoints).Count;
        }

        /// <summary>
        /// Later entries shift down by one: with five data points, removing index 2 moves the old
        /// index 3 to 2, so a forward loop that removes must not advance its index. An index below
        /// 0, or at or above the count, throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void RemoveDataPointAt(object theDataPoints, int theIndex)
        {
            ((List<CAADataPoint>)theDataPoints).RemoveAt(theIndex);
        }

        internal static double DistanceTo(object theFrom, object theTo)
        {
            return ((Point2D)theFrom).DistanceTo((Point2D)theTo);
        }

        /// <summary>
        /// Empties the list in place, so every holder of the same list reference then sees it
        /// empty.
        /// </summary>
        internal static void ClearPoints(object thePoints)
        {
            ((List<Point2D>)thePoints).Clear();
        }

        /// <summary>
        /// Adds the points with the Point2D + operator and returns the sum as object; both operands
        /// must pass the Point2D cast.
        /// </summary>
        internal static object AddPoints(object theFirst, object theSecond)
        {
            return (Point2D)theFirst + (Point2D)theSecond;
        }

        internal static int GetNumberOfMeasurements(object theScenario)
        {
            return ((PointMeasurementScenario)theScenario).NumberOfMeasurements;
        }

        internal static object GetPen(object theController)
        {
            return ((PritalioController)theController).Pen;
        }

        internal static PritalioToolType GetCurrentToolType(object thePen)
        {
            return ((Auxiliaries.PenController.Pen)thePen).CurrentToolType;
        }

        /// <summary>
        /// The tool-holder number is a plain int taken from the scenario. It is returned unchanged
        /// and fits the int tool parameter of ExchangeTool.
        /// </summary>
        internal static int GetToolHolderMillingTool(object theScenario)
        {
            return ((PointMeasurementScenario)theScenario).ToolHolder_MillingTool;
        }

        internal static int GetToolHolderSpiralDrill(object theScenario)
        {
            return ((PointMeasurementScenario)theScenario).ToolHolder_SpiralDrill1_0;
        }

        internal static object GetToolController(object theController)
        {
            return ((PritalioController)theController).ToolController;
        }

        internal static int GetActiveToolId(object theToolController)
        {
            return ((ToolController)theToolController).ActiveToolId;
        }

        /// <summary>
        /// Returns the platform's line separator as object so it can be joined with other
        /// object-typed text; on Windows it is "\r\n".
        /// </summary>
        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }

        /// <summary>
        /// Tool number and tool type go straight to the tool controller, and the returned Result is
        /// the only report of whether the exchange took place.
        /// </summary>
        internal static Result ExchangeTool(object theToolController, int theTool, PritalioToolType theToolType)
        {
            return ((ToolController)theToolController).ExchangeTool(theTool, theToolType);
        }

        internal static object GetMillingDepthAdjuster(object theToolController)
        {
            return ((ToolController)theToolController).MillingDepthAdjuster;
        }

        internal static Result AdjustDepth(object theAdjuster, double theDepth_mm)
        {
            return ((MillingDepthAdjuster)theAdjuster).AdjustDepth(theDepth_mm);
        }

        internal static Result AdjustWidth(object theAdjuster, double theWidth_mm, ToolShapeType theAngle)
        {
            return ((MillingDepthAdjuster)theAdjuster).AdjustWidth(theWidth_mm, theAngle);
        }

        /// <summary>
        /// The format gets exactly one argument, so it may only use {0}. FormatString("Tool {0}",
        /// 3) gives "Tool 3". A format containing {1} throws FormatException, and a null format
        /// throws ArgumentNullException.
        /// </summary>
        internal static object FormatString(object theFormat, object theArgument)
        {
            return string.Format((string)theFormat, theArgument);
        }

        internal static Result LoadCameraParameters(object theCamera, CameraParameterSetTypes theParameterSet)
        {
            return ((CameraController)theCamera).LoadCameraParameters(theParameterSet);
        }

        internal static object GetFileToSaveToWhenDone(object theScenario)
        {
            return ((PointMeasurementScenario)theScenario).FileToSaveToWhenDone;
        }

        /// <summary>
        /// A null argument sets the stored data to null, and a non-string argument throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetLastStoredData(object theScenario, object theData)
        {
            ((PointMeasurementScenario)theScenario).LastStoredData = (string)theData;
        }

        /// <summary>
        /// Requires a CreateCalibrationDataController, not a PritalioController as most of the
        /// other controller helpers do.
        /// </summary>
        internal static object GetCalibrationDataConfiguration(object theController)
        {
            return ((CreateCalibrationDataController)theController).Configuration;
        }

        internal static void SetInputFileName(object theParameters, object theFileName)
        {
            ((CreateCalibrationDataParameters)theParameters).InputFileName = (string)theFileName;
        }

        /// <summary>
        /// The switch flag and the int mode are passed to the beam unchanged; this helper does not
        /// check the mode.
        /// </summary>
        internal static Result EnableLaser(object theBeam, bool theSwitch, int theMode)
        {
            return ((Beam_Pritalio)theBeam).EnableLaser(theSwitch, theMode);
        }

        internal static object GetSpindleMotor(object theController)
        {
            return ((PritalioController)theController).SpindleMotor;
        }

        internal static Result SwitchOffSpindleMotor(object theSpindleMotor, bool isForceAsynchronous, bool isSwitchOffVacuum)
        {
            return ((SpindleMotor)theSpindleMotor).SwitchOff(isForceAsynchronous, isSwitchOffVacuum);
        }

        internal static object GetPressure(object theController)
        {
            return ((PritalioController)theController).Pressure;
        }

        internal static Result SwitchAirCushion(object thePressure, SwitchState theState)
        {
            return ((Pressure)thePressure).SwitchAirCushion(theState);
        }

        /// <summary>
        /// A shorter form of ShowServiceMessageBox that leaves caption, buttons and icon to
        /// UIHelper.
        /// </summary>
        internal static DialogResult ShowServiceInfo(object theControl, object theOwner, object theText)
        {
            return UIHelper.ShowServiceInfo((Control)theControl, (IWin32Window)theOwner, (string)theText);
        }

        internal static Result SwitchAirSealing(object thePressure, SwitchState theState)
        {
            return ((Pressure)thePressure).SwitchAirSealing(theState);
        }

        /// <summary>
        /// Reports only through the Result; the caller must check it before assuming the machine
        /// has reached its pause position.
        /// </summary>
        internal static Result MoveToPause(object theMovement)
        {
            return ((Movement2DMachines)theMovement).MoveToPause();
        }

        internal static object GetROIForMeasuring(object theScenario)
        {
            return ((PointMeasurementScenario)theScenario).ROIForMeasuring;
        }

        /// <summary>
        /// Replaces the configuration's search region with the cast Rect2D; a region of another
        /// type fails the cast.
        /// </summary>
        internal static void SetSearchROI(object theSearchConfiguration, object theROI)
        {
            ((FiducialSearchConfiguration)theSearchConfiguration).SearchROI = (Rect2D)theROI;
        }

        internal static object GetImageSettings(object theCamera)
        {
            return ((CameraController)theCamera).ImageSettings;
        }

        internal static Result ForwardSearchROI(object theImageSettings)
        {
            return ((ImageSettingsController)theImageSettings).ForwardSearchROI();
        }

        internal static CreateCalibrationDataParameters.CalibrationSpecialType GetCalibrationMode(object theParameters)
        {
            return ((CreateCalibrationDataParameters)theParameters).CalibrationMode;
        }

        internal static void SetLowerLeftPointCoordinates(object theParameters, object thePoint)
        {
            ((CreateCalibrationDataParameters)theParameters).LowerLeftPointCoordinates = (Point2D)thePoint;
        }

        internal static void SetMeasurementOrigin(object theParameters, object thePoint)
        {
            ((CreateCalibrationDataParameters)theParameters).MeasurementOrigin = (Point2D)thePoint;
        }

        /// <summary>
        /// Assigns the mode through the property setter and returns nothing, so unlike the
        /// Result-returning helpers it gives the caller no status to check.
        /// </summary>
        internal static void SetProcessingMode(object theMachine, ProcessingMode theMode)
        {
            ((Machine2D)theMachine).ProcessingMode = theMode;
        }

        internal static object GetCameraSettings(object theSettings)
        {
            return ((MachineSettings)theSettings).Camera;
        }

        internal static double GetCurrentFocusDistanceToSurface(object theCameraSettings)
        {
            return ((Settings_Camera)theCameraSettings).CurrentFocusDistanceToSurface_mm;
        }

        internal static object GetFocusController(object theCamera)
        {
            return ((CameraController)theCamera).FocusController;
        }

        /// <summary>
        /// The point is cast to Point2D and handed to the focus controller. This helper returns
        /// only the Result, not a measured distance.
        /// </summary>
        internal static Result MeasureCurrentFocusDistanceToSurface(object theFocus, object thePoint)
        {
            return ((Focus)theFocus).MeasureCurrentFocusDistanceToSurface_mm((Point2D)thePoint);
        }

        /// <summary>
        /// The bound accessors read or write one edge at a time and do not check it against the
        /// opposite edge here. To widen a region, combine them with Min and Max: with XMin 10 and a
        /// new x of 4, SetXMin(r, Min(GetXMin(r), 4)) leaves XMin at 4.
        /// </summary>
        internal static double GetXMin(object theRectangle)
        {
            return ((RectangleBase)theRectangle).XMin;
        }

        internal static void SetXMin(object theRectangle, double theValue)
        {
            ((RectangleBase)theRectangle).XMin = theValue;
        }

        internal static double GetYMin(object theRectangle)
        {
            return ((RectangleBase)theRectangle).YMin;
        }

        internal static void SetYMin(object theRectangle, double theValue)
        {
            ((RectangleBase)theRectangle).YMin = theValue;
        }

        internal static double GetXMax(object theRectangle)
        {
            return ((RectangleBase)theRectangle).XMax;
        }

        /// <summary>
        /// Wraps Math.Max: Max(2.5, -1.0) gives 2.5, and a NaN argument gives NaN.
        /// </summary>
        internal static double Max(double theFirst, double theSecond)
        {
            return Math.Max(theFirst, theSecond);
        }

        internal static void SetXMax(object theRectangle, double theValue)
        {
            ((RectangleBase)theRectangle).XMax = theValue;
        }

        internal static double GetYMax(object theRectangle)
        {
            return ((RectangleBase)theRectangle).YMax;
        }

        internal static void SetYMax(object theRectangle, double theValue)
        {
            ((RectangleBase)theRectangle).YMax = theValue;
        }

        /// <summary>
        /// Unlike the bound accessors, which accept any RectangleBase, this casts to Rect2D. A
        /// rectangle that is only a RectangleBase fails here.
        /// </summary>
        internal static object GetCenter(object theRectangle)
        {
            return ((Rect2D)theRectangle).Center;
        }

        internal static double GetSurfaceHeight(object theSettings)
        {
            return ((SettingsManagement.Settings)theSettings).SurfaceHeight_mm;
        }

        internal static Result AutoFocus(object theFocus)
        {
            return ((Focus)theFocus).AutoFocus();
        }

        /// <summary>
        /// Casts to MachineSettings, while the pen-up, surface and rotation helpers cast to
        /// SettingsManagement.Settings. Each call therefore needs the settings object of its own
        /// type, or the cast fails.
        /// </summary>
        internal static bool IsVacuumTableMounted(object theSettings)
        {
            return ((MachineSettings)theSettings).IsVacuumTableMounted;
        }

        internal static object GetVacuumCleaner(object theMachine)
        {
            return ((Machine2D)theMachine).VacuumCleaner;
        }

        /// <summary>
        /// The ExhaustState chooses the vacuum state, and the Result reports the outcome.
        /// </summary>
        internal static Result SetVacuumStatus(object theVacuum, ExhaustState theState)
        {
            return ((Vacuum)theVacuum).SetVacuumStatus(theState);
        }

        /// <summary>
        /// GetCurrentlyLoadedTool, GetCurrentToolTask, GetToolClassOfTask and GetToolClassType form
        /// a chain from tool controller to ToolType, each step taking the previous result as
        /// object. The final type can then be tested with IsLaserTool.
        /// </summary>
        internal static object GetCurrentlyLoadedTool(object theToolController)
        {
            return ((ToolController)theToolController).CurrentlyLoadedTool;
        }

        internal static object GetCurrentToolTask(object theToolInstance)
        {
            return ((ToolInstance)theToolInstance).CurrentToolTask;
        }

        internal static object GetToolClassOfTask(object theToolTask)
        {
            return ((ToolTask)theToolTask).ToolClass;
        }

        internal static ToolType GetToolClassType(object theToolClass)
        {
            return ((ToolClass)theToolClass).Type;
        }

        /// <summary>
        /// Calls the extension method in plain static form; the ToolType arrives typed, so no cast
        /// is needed.
        /// </summary>
        internal static bool IsLaserTool(ToolType theToolType)
        {
            return ToolTypeExtensions.IsLaserTool(theToolType);
        }

        internal static double GetExpectedMotorRotation(object theSpindleMotor)
        {
            return ((SpindleMotor)theSpindleMotor).ExpectedMotorRotation;
        }

        internal static object GetWorkingArea(object theSettings)
        {
            return ((MachineSettings)theSettings).WorkingArea_mm;
        }

        /// <summary>
        /// The point must be a Point3D, unlike the Point2D helpers around it. A cast from object
        /// applies no conversion, so a point of another type throws InvalidCastException unless it
        /// derives from Point3D.
        /// </summary>
        internal static bool IsInside(object theRectangle, object thePoint)
        {
            return ((RectangleBase)theRectangle).IsInside((Point3D)thePoint);
        }

        internal static Result MoveAbs(object theMovement, object thePoint)
        {
            return ((Movement2DMachines)theMovement).MoveAbs((Point2D)thePoint);
        }

        /// <summary>
        /// Rotation speeds are long here, matching SetRotation's parameter, so a value can pass
        /// from settings to spindle motor without conversion.
        /// </summary>
        internal static long GetDefaultRotationForCurrentTool(object theSettings)
        {
            return ((SettingsManagement.Settings)theSettings).DefaultRotationForCurrentTool_rpm;
        }

        internal static Result SetRotation(object theSpindleMotor, long theRotation)
        {
            return ((SpindleMotor)theSpindleMotor).SetRotation(theRotation);
        }

        internal static long GetDefaultMotorRotationDrill(object theSettings)
        {
            return ((SettingsManagement.Settings)theSettings).DefaultMotorRotationDrill_rpm;
        }

        /// <summary>
        /// Reads the tool class straight from the instance, a different route from
        /// GetCurrentToolTask followed by GetToolClassOfTask.
        /// </summary>
        internal static object GetToolClassOfInstance(object theToolInstance)
        {
            return ((ToolInstance)theToolInstance).ToolClass;
        }

        /// <summary>
        /// Reads ZAxis1 rather than ZAxis. Both come back as object and work with the same
        /// ZAxis2DBase helpers.
        /// </summary>
        internal static object GetZAxis1(object theMachine)
        {
            return ((Machine2D)theMachine).ZAxis1;
        }

        internal static bool IsFullAxis(object theZAxis)
        {
            return ((ZAxis2DBase)theZAxis).IsFullAxis;
        }

        internal static bool IsMoveableAxis(object theZAxis)
        {
            return ((ZAxis2DBase)theZAxis).IsMoveableAxis;
        }

        internal static object GetLaserSettings(object theSettings)
        {
            return ((SettingsManagement.Settings)theSettings).Laser;
        }

        /// <summary>
        /// Last link of GetPritalioSettings, then GetLaserSettings, then this helper. The laser
        /// settings must be SettingsManagement.PritalioSettings_Laser, and the focus height is
        /// returned without any range check.
        /// </summary>
        internal static double GetLaserFocusHeight(object theLaserSettings)
        {
            return ((SettingsManagement.PritalioSettings_Laser)theLaserSettings).FocusHeight_mm;
        }

        #endregion
    }
}
