/*
 * Static helpers that take machines, controllers, settings sections, geometry values and devices
 * as plain object references, cast each to its concrete type, and read, write or forward one
 * member. Because the parameters are typed object, the type is checked only at run time: a wrong
 * type throws InvalidCastException at the cast, and a null target fails on the member access.
 * Several helpers return a part of an object as object, and that result is then passed into a
 * sibling helper that casts it back. The helpers keep no state and need no call order. Two public
 * auto-properties at the end hold machine options and are false until set.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.ToolControlling;
using BaseSettings = GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// The Pritalio Settings, derived from MachineSettings
    /// </summary> 
    public partial class Settings : MachineSettings
    {
        /// <summary>
        /// The argument must be a Machine2D or a subclass of it; any other object throws
        /// InvalidCastException before the property is read.
        /// </summary>
        internal static MirroringAxisType GetMirroringAxis(object machine)
        {
            return ((Machine2D)machine).MirroringAxis;
        }

        /// <summary>
        /// The four rectangle readers (XMin, XMax, YMin, YMax) accept any RectangleBase, so derived
        /// rectangle types pass the cast as well; they return the stored bound without checking
        /// that the minimum is at most the maximum.
        /// </summary>
        internal static double GetXMin(object rectangle)
        {
            return ((RectangleBase)rectangle).XMin;
        }

        internal static double GetXMax(object rectangle)
        {
            return ((RectangleBase)rectangle).XMax;
        }

        /// <summary>
        /// The point readers and writers here and below cast to Point3D, so a Point2D is accepted
        /// only if it derives from Point3D.
        /// </summary>
        internal static double GetPointY(object point)
        {
            return ((Point3D)point).Y;
        }

        /// <summary>
        /// Reads a millimetre value from the controller as it stands; no range or sign check is
        /// made here.
        /// </summary>
        internal static double GetReferenceHoleStripThickness(object pritalio)
        {
            return ((PritalioController)pritalio).ReferenceHoleStripThickness_mm;
        }

        internal static double GetPointX(object point)
        {
            return ((Point3D)point).X;
        }

        internal static double GetYMin(object rectangle)
        {
            return ((RectangleBase)rectangle).YMin;
        }

        internal static double GetYMax(object rectangle)
        {
            return ((RectangleBase)rectangle).YMax;
        }

        /// <summary>
        /// Passes the flag through unchanged to Point2D.AreAllValuesPositive and returns its
        /// answer. Unlike the coordinate helpers, this one casts to Point2D.
        /// </summary>
        internal static bool AreAllValuesPositive(object point, bool value)
        {
            return ((Point2D)point).AreAllValuesPositive(value);
        }

        internal static PritalioTypes GetMachineType(object pritalio)
        {
            return ((PritalioController)pritalio).MachineType;
        }

        internal static ToolExchangeType GetTypeOfToolExchange(object pritalio)
        {
            return ((PritalioController)pritalio).TypeOfToolExchange;
        }

        internal static int GetMagazineCount(object magazine)
        {
            return ((ToolHolderMagazine)magazine).Count;
        }

        /// <summary>
        /// The tool controller comes back as object; SetActiveToolAdjustedHeightSpecified takes
        /// that result and casts it back to ToolController.
        /// </summary>
        internal static object GetToolController(object pritalio)
        {
            return ((PritalioController)pritalio).ToolController;
        }

        internal static void SetActiveToolAdjustedHeightSpecified(object toolController, bool value)
        {
            ((ToolController)toolController).ActiveToolAdjustedHeightSpecified = value;
        }

        /// <summary>
        /// Home and pause positions are read as object and written from object. The setters cast
        /// value to Point3D, so null is stored as null, while any other type throws before the
        /// property setter runs.
        /// </summary>
        internal static object GetHomePositionWithVacuumTable(object dimensions)
        {
            return ((BaseSettings.Settings_Dimensions)dimensions).HomePosition_WithVacuumTable_mm;
        }

        internal static void SetHomePositionWithVacuumTable(object dimensions, object value)
        {
            ((BaseSettings.Settings_Dimensions)dimensions).HomePosition_WithVacuumTable_mm = (Point3D)value;
        }

        internal static object GetHomePositionNoVacuumTable(object dimensions)
        {
            return ((BaseSettings.Settings_Dimensions)dimensions).HomePosition_NoVacuumTable_mm;
        }

        internal static void SetHomePositionNoVacuumTable(object dimensions, object value)
        {
            ((BaseSettings.Settings_Dimensions)dimensions).HomePosition_NoVacuumTable_mm = (Point3D)value;
        }

        internal static object GetPausePosition(object dimensions)
        {
            return ((BaseSettings.Settings_Dimensions)dimensions).PausePosition_mm;
        }

        internal static void SetPausePosition(object dimensions, object value)
        {
            ((BaseSettings.Settings_Dimensions)dimensions).PausePosition_mm = (Point3D)value;
        }

        /// <summary>
        /// Returns the smaller of the two values, and the shared value when they are equal. For
        /// example, Min(5, -3) gives -3, and Min(7, 7) gives 7.
        /// </summary>
        internal static long Min(long first, long second)
        {
            return Math.Min(first, second);
        }

        /// <summary>
        /// The calibration file, key and expected-key setters cast value to string. A null value is
        /// stored as null, and a non-string value throws InvalidCastException without changing the
        /// section.
        /// </summary>
        internal static object GetCalibrationFile(object calibration)
        {
            return ((BaseSettings.Settings_Calibration)calibration).CalibrationFile;
        }

        internal static void SetCalibrationFile(object calibration, object value)
        {
            ((BaseSettings.Settings_Calibration)calibration).CalibrationFile = (string)value;
        }

        internal static object GetCalibrationKey(object calibration)
        {
            return ((BaseSettings.Settings_Calibration)calibration).CalibrationKey;
        }

        internal static void SetCalibrationKey(object calibration, object value)
        {
            ((BaseSettings.Settings_Calibration)calibration).CalibrationKey = (string)value;
        }

        internal static object GetExpectedCalibrationKey(object calibration)
        {
            return ((BaseSettings.Settings_Calibration)calibration).Calibration_ExpectedKey;
        }

        internal static void SetExpectedCalibrationKey(object calibration, object value)
        {
            ((BaseSettings.Settings_Calibration)calibration).Calibration_ExpectedKey = (string)value;
        }

        /// <summary>
        /// The read state and the use-from-file flag are typed directly, so the only run-time check
        /// is the cast of the section.
        /// </summary>
        internal static CalibrationReadState GetCalibrationRead(object calibration)
        {
            return ((BaseSettings.Settings_Calibration)calibration).CalibrationRead;
        }

        internal static void SetCalibrationRead(object calibration, CalibrationReadState value)
        {
            ((BaseSettings.Settings_Calibration)calibration).CalibrationRead = value;
        }

        internal static bool GetUseCalibrationFromFile(object calibration)
        {
            return ((BaseSettings.Settings_Calibration)calibration).UseCalibrationFromFile;
        }

        internal static void SetUseCalibrationFromFile(object calibration, bool value)
        {
            ((BaseSettings.Settings_Calibration)calibration).UseCalibrationFromFile = value;
        }

        /// <summary>
        /// System.Drawing.Point is a struct, so the caller gets a copy. Changing that copy does not
        /// move the stored location until it is written back through SetCameraWindowLocation.
        /// </summary>
        internal static System.Drawing.Point GetCameraWindowLocation(object camera)
        {
            return ((BaseSettings.Settings_Camera)camera).WindowLocation;
        }

        internal static void SetCameraWindowLocation(object camera, System.Drawing.Point value)
        {
            ((BaseSettings.Settings_Camera)camera).WindowLocation = value;
        }

        internal static bool GetSupportsDispenser(object pritalio)
        {
            return ((PritalioController)pritalio).SupportsDispenser;
        }

        internal static OptionState GetDefaultLaserAvailability(object machine)
        {
            return ((Machine2D)machine).DefaultLaserAvailability;
        }

        /// <summary>
        /// The window size is a System.Drawing.Size struct and behaves like the location above: it
        /// is copied out here and takes effect only through SetCameraWindowSize.
        /// </summary>
        internal static System.Drawing.Size GetCameraWindowSize(object camera)
        {
            return ((BaseSettings.Settings_Camera)camera).WindowSize;
        }

        internal static void SetCameraWindowSize(object camera, System.Drawing.Size value)
        {
            ((BaseSettings.Settings_Camera)camera).WindowSize = value;
        }

        /// <summary>
        /// The connection type and port id are read from and written to the ConnectionDescription
        /// passed in. The port setter stores any int, including zero or a negative value, without
        /// checking it.
        /// </summary>
        internal static ConnectionType GetDescriptionConnectionType(object description)
        {
            return ((ConnectionDescription)description).TypeOfConnection;
        }

        internal static void SetDescriptionConnectionType(object description, ConnectionType value)
        {
            ((ConnectionDescription)description).TypeOfConnection = value;
        }

        internal static int GetPortId(object description)
        {
            return ((ConnectionDescription)description).PortId;
        }

        internal static void SetPortId(object description, int value)
        {
            ((ConnectionDescription)description).PortId = value;
        }

        /// <summary>
        /// Returns DeviceInfo as object. Passing that object to GetDeviceFirmwareVersion, which
        /// casts it to DeviceInfo, gives the controller's firmware version in two calls.
        /// </summary>
        internal static object GetDeviceInfo(object pritalio)
        {
            return ((PritalioController)pritalio).DeviceInfo;
        }

        internal static object GetDeviceFirmwareVersion(object deviceInfo)
        {
            return ((DeviceInfo)deviceInfo).FirmwareVersion;
        }

        internal static object GetSoftFrame(object dimensions)
        {
            return ((BaseSettings.Settings_Dimensions)dimensions).SoftFrame_mm;
        }

        /// <summary>
        /// The getter returns the soft frame as object, while the setter requires a Rect3D; a value
        /// of any other type throws before the stored frame changes.
        /// </summary>
        internal static void SetSoftFrame(object dimensions, object value)
        {
            ((BaseSettings.Settings_Dimensions)dimensions).SoftFrame_mm = (Rect3D)value;
        }

        internal static bool GetIsAccelerationDiversified(object pritalio)
        {
            return ((PritalioController)pritalio).IsAccelerationDiversified;
        }

        /// <summary>
        /// GetZAxis and GetZAxis1 each return an axis from Machine2D as object. GetZAxisCode and
        /// GetIsMoveableAxis take such an object and need it to be a ZAxis2DBase.
        /// </summary>
        internal static object GetZAxis(object machine)
        {
            return ((Machine2D)machine).ZAxis;
        }

        internal static AxisID GetZAxisCode(object zAxis)
        {
            return ((ZAxis2DBase)zAxis).ZAxisCode;
        }

        internal static object GetZAxis1(object machine)
        {
            return ((Machine2D)machine).ZAxis1;
        }

        /// <summary>
        /// Returns the movement object; GetUsesCorneredMovements needs it to be a
        /// Movement2DMachines.
        /// </summary>
        internal static object GetMovement(object machine)
        {
            return ((Machine2D)machine).Movement;
        }

        internal static bool GetUsesCorneredMovements(object movement)
        {
            return ((Movement2DMachines)movement).UsesCorneredMovements;
        }

        internal static MotionIOConstants.SystemType GetSystemType(object machine)
        {
            return ((Machine2D)machine).SystemType;
        }

        /// <summary>
        /// Writes into the Point3D instance passed in. The assignment goes through a cast from
        /// object, so Point3D must be a reference type for this to compile. Every holder of that
        /// instance therefore sees the new X, including a position earlier returned by
        /// GetHomePositionWithVacuumTable.
        /// </summary>
        internal static void SetPointX(object point, double value)
        {
            ((Point3D)point).X = value;
        }

        internal static void SetPointY(object point, double value)
        {
            ((Point3D)point).Y = value;
        }

        /// <summary>
        /// Reads Z from the same Point3D instance that SetPointZ below writes to.
        /// </summary>
        internal static double GetPointZ(object point)
        {
            return ((Point3D)point).Z;
        }

        internal static bool GetIsMoveableAxis(object zAxis)
        {
            return ((ZAxis2DBase)zAxis).IsMoveableAxis;
        }

        internal static void SetPointZ(object point, double value)
        {
            ((Point3D)point).Z = value;
        }

        /// <summary>
        /// Delegates to the pen's own SetPenDownVelocity and returns its Result unchanged; theValue
        /// is not range-checked here.
        /// </summary>
        internal static Result SetPenDownVelocity(object pen, double theValue)
        {
            return ((Auxiliaries.PenController.Pen)pen).SetPenDownVelocity(theValue);
        }

        /// <summary>
        /// The camera offset is read as object and written as Point2D; a null value is stored as
        /// null. The separate Z offset is a plain double.
        /// </summary>
        internal static object GetCameraOffset(object camera)
        {
            return ((BaseSettings.Settings_Camera)camera).Offset_mm;
        }

        internal static void SetCameraOffset(object camera, object value)
        {
            ((BaseSettings.Settings_Camera)camera).Offset_mm = (Point2D)value;
        }

        internal static double GetCameraOffsetZ(object camera)
        {
            return ((BaseSettings.Settings_Camera)camera).OffsetZ_mm;
        }

        internal static void SetCameraOffsetZ(object camera, double value)
        {
            ((BaseSettings.Settings_Camera)camera).OffsetZ_mm = value;
        }

        /// <summary>
        /// The light value is stored as given; no clamping to a percentage range is done here.
        /// </summary>
        internal static double GetLastUsedLightValue(object camera)
        {
            return ((BaseSettings.Settings_Camera)camera).LastUsedLightValue_Percent;
        }

        internal static void SetLastUsedLightValue(object camera, double value)
        {
            ((BaseSettings.Settings_Camera)camera).LastUsedLightValue_Percent = value;
        }

        /// <summary>
        /// Returns whatever Machine2D.Camera holds, as object and without conversion. The camera
        /// helpers above instead cast their argument to Settings_Camera.
        /// </summary>
        internal static object GetMachineCamera(object machine)
        {
            return ((Machine2D)machine).Camera;
        }

        /// <summary>
        /// The dispenser helpers cast to PritalioSettings_Dispenser. The XY offset setter requires
        /// a Point2D, and the numeric setters store zero or negative values as given.
        /// </summary>
        internal static object GetDispenserCurrentOffsetXY(object dispenser)
        {
            return ((PritalioSettings_Dispenser)dispenser).CurrentOffsetXY_mm;
        }

        internal static void SetDispenserCurrentOffsetXY(object dispenser, object value)
        {
            ((PritalioSettings_Dispenser)dispenser).CurrentOffsetXY_mm = (Point2D)value;
        }

        internal static double GetDispenserOffsetZ(object dispenser)
        {
            return ((PritalioSettings_Dispenser)dispenser).OffsetZ_mm;
        }

        internal static void SetDispenserOffsetZ(object dispenser, double value)
        {
            ((PritalioSettings_Dispenser)dispenser).OffsetZ_mm = value;
        }

        internal static double GetNeedleDistanceToMaterial(object dispenser)
        {
            return ((PritalioSettings_Dispenser)dispenser).NeedleDistanceToMaterial_mm;
        }

        internal static void SetNeedleDistanceToMaterial(object dispenser, double value)
        {
            ((PritalioSettings_Dispenser)dispenser).NeedleDistanceToMaterial_mm = value;
        }

        internal static double GetDispenserPenDownHub(object dispenser)
        {
            return ((PritalioSettings_Dispenser)dispenser).PenDownHub_mm;
        }

        internal static void SetDispenserPenDownHub(object dispenser, double value)
        {
            ((PritalioSettings_Dispenser)dispenser).PenDownHub_mm = value;
        }

        /// <summary>
        /// The cleaning time is a double in milliseconds, going by the property suffix, and is
        /// passed through without rounding.
        /// </summary>
        internal static double GetDispenserCleaningTime(object dispenser)
        {
            return ((PritalioSettings_Dispenser)dispenser).DispenserCleaningTime_ms;
        }

        internal static void SetDispenserCleaningTime(object dispenser, double value)
        {
            ((PritalioSettings_Dispenser)dispenser).DispenserCleaningTime_ms = value;
        }

        internal static bool GetDispenserLogging(object dispenser)
        {
            return ((PritalioSettings_Dispenser)dispenser).DispenserLogging;
        }

        internal static void SetDispenserLogging(object dispenser, bool value)
        {
            ((PritalioSettings_Dispenser)dispenser).DispenserLogging = value;
        }

        /// <summary>
        /// The soft switch-off time for the vacuum table sits in the timing section, not the
        /// dimensions section, and its setter stores the value unvalidated.
        /// </summary>
        internal static double GetVacuumTableSoftSwitchOffTime(object timing)
        {
            return ((BaseSettings.Settings_Timing)timing).VacuumTable_SoftSwitchOffTime_s;
        }

        internal static void SetVacuumTableSoftSwitchOffTime(object timing, double value)
        {
            ((BaseSettings.Settings_Timing)timing).VacuumTable_SoftSwitchOffTime_s = value;
        }


    #region machine options the machine panel's home and pause moves read
    /// <summary>Whether the machine runs as a chipless (router) machine; off on machines without that option.</summary>
    public bool UseChiplessMachine { get; set; }
    /// <summary>Whether a fiducial camera is used for the corrected home position; off on machines without that option.</summary>
    public bool UseFiducialCamera { get; set; }
    #endregion
    }
}
