/*
 * Wraps single reads, writes and calls on machine, laser, tool-exchange, camera, dimension and
 * calibration settings objects, on the controller and tool magazine, and on a few framework types,
 * as internal static methods. Every method is one statement: a getter returns one member, a setter
 * assigns one member of the object passed in, and the rest forward their arguments to another
 * method and return its result unchanged. No method checks its arguments, keeps state of its own
 * or calls another method of this file. Many getters return object rather than the member's own
 * type, so a caller walks a chain by casting each result before handing it to the next helper, for
 * example GetToolController, GetToolHolderMagazine, GetToolHolderSpot, then GetSpotPosition.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine.SMCU4;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public partial class SettingsToWriteToMachine
    {
        #region Laser settings helpers

        /// <summary>
        /// Returns the member ending in _s unchanged; the helper name drops that suffix, so the
        /// caller has to keep track of it.
        /// </summary>
        internal static int GetPowerCalibrationInterval(PritalioSettings_Laser laserSettings)
        {
            return laserSettings.PowerCalibrationInterval_s;
        }

        internal static double GetSVEOStandbyTimer(PritalioSettings_Laser laserSettings)
        {
            return laserSettings.SVEOStandbyTimer_s;
        }

        internal static bool GetUseLaserOffsetGrid(PritalioSettings_Laser laserSettings)
        {
            return laserSettings.UseLaserOffsetGrid;
        }

        /// <summary>
        /// Returned as object, so a caller must cast it to the member's real type before using it;
        /// the same holds for every getter in this file typed as object.
        /// </summary>
        internal static object GetFileForLaserOffsetGrid(PritalioSettings_Laser laserSettings)
        {
            return laserSettings.FileForLaserOffsetGrid;
        }

        /// <summary>
        /// The laser setters here do no range checks of their own; any limit on the value is left
        /// to the property setter.
        /// </summary>
        internal static void SetLaserOffsetXY(PritalioSettings_Laser laserSettings, Point2D offset)
        {
            laserSettings.OffsetXY_mm = offset;
        }

        internal static void SetFocusHeight(PritalioSettings_Laser laserSettings, double value)
        {
            laserSettings.FocusHeight_mm = value;
        }

        internal static void SetFocusRadius(PritalioSettings_Laser laserSettings, double value)
        {
            laserSettings.FocusRadius_mm = value;
        }

        internal static void SetPowerCalibrationInterval(PritalioSettings_Laser laserSettings, int value)
        {
            laserSettings.PowerCalibrationInterval_s = value;
        }

        #endregion

        #region Machine settings helpers

        internal static object GetMillingTimesLaser(Settings settings)
        {
            return settings.MillingTimesLaser_ms;
        }

        /// <summary>
        /// TimeToStabilize and TimeToStabilizeLaser read two separate members, both ending in _ms,
        /// and return them as int without conversion.
        /// </summary>
        internal static int GetTimeToStabilize(Settings settings)
        {
            return settings.TimeToStabilize_ms;
        }

        internal static int GetTimeToStabilizeLaser(Settings settings)
        {
            return settings.TimeToStabilizeLaser_ms;
        }

        internal static object GetToolExchangeSettings(Settings settings)
        {
            return settings.ToolExchangeSettings;
        }

        internal static double GetPickUpOffsetForRefHole(Settings settings)
        {
            return settings.ToolExchangePickUpOffsetForRefHole_mm;
        }

        internal static double GetPickUpOffsetForDrillingTools(Settings settings)
        {
            return settings.ToolExchangePickUpOffsetForDrillingTools_mm;
        }

        internal static double GetAdjustmentPickUpOffsetForDrillingTools(Settings settings)
        {
            return settings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
        }

        /// <summary>
        /// Forwards the settings' own ShouldSerialize method for the member read by
        /// GetAdjustmentPickUpOffsetForDrillingTools; in .NET this ShouldSerialize pattern is what
        /// serializers consult to decide whether a property is written.
        /// </summary>
        internal static bool ShouldSerializeAdjustmentPickUpOffsetForDrillingTools(Settings settings)
        {
            return settings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm();
        }

        internal static double GetAdjustmentPickUpOffsetForRefHoleTools(Settings settings)
        {
            return settings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
        }

        /// <summary>
        /// Same check as above, paired with GetAdjustmentPickUpOffsetForRefHoleTools.
        /// </summary>
        internal static bool ShouldSerializeAdjustmentPickUpOffsetForRefHoleTools(Settings settings)
        {
            return settings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm();
        }

        internal static double GetToolMagazineChangeHeight(Settings settings)
        {
            return settings.ToolMagazineChangeHeight_mm;
        }

        internal static double GetToolMagazineMaxChangeHeight(Settings settings)
        {
            return settings.ToolMagazineMaxChangeHeight_mm;
        }

        /// <summary>
        /// XY and Z limits are separate members read by separate getters, so changing one leaves
        /// the other alone.
        /// </summary>
        internal static double GetMaxAxisAccelerationXY(Settings settings)
        {
            return settings.MaxAxisAccelerationXY_m_s;
        }

        internal static double GetMaxAxisAccelerationZ(Settings settings)
        {
            return settings.MaxAxisAccelerationZ_m_s;
        }

        internal static double GetMillingDepthAdjustingVelocityZ(Settings settings)
        {
            return settings.MillingDepthAdjustingVelocityZ_mm_s;
        }

        internal static bool GetUseSpindleSwitchOffWait(Settings settings)
        {
            return settings.UseSpindleSwitchOffWait;
        }

        internal static object GetMillingWidthAdjusterConfig(Settings settings)
        {
            return settings.MillingWidthAdjusterConfig;
        }

        internal static object GetToolDepthSensor(Settings settings)
        {
            return settings.ToolDepthSensor;
        }

        /// <summary>
        /// Assigns only the file name string; null or any text is passed through as given.
        /// </summary>
        internal static void SetSettingsFile(Settings settings, string fileName)
        {
            settings.SettingsFile = fileName;
        }

        /// <summary>
        /// Each backlash setter writes one axis, so updating X, Y and Z takes three calls.
        /// </summary>
        internal static void SetBacklashX(Settings settings, double value)
        {
            settings.BacklashX_mm = value;
        }

        internal static void SetBacklashY(Settings settings, double value)
        {
            settings.BacklashY_mm = value;
        }

        internal static void SetBacklashZ(Settings settings, double value)
        {
            settings.BacklashZ_mm = value;
        }

        internal static void SetTableHeightLevel(Settings settings, double value)
        {
            settings.TableHeightLevel_mm = value;
        }

        /// <summary>
        /// Takes a long; an int argument widens to it implicitly.
        /// </summary>
        internal static void SetMaxRotation(Settings settings, long value)
        {
            settings.MaxRotation_rpm = value;
        }

        internal static void SetUsePneumaticPressure(Settings settings, bool value)
        {
            settings.UsePneumaticPressure = value;
        }

        #endregion

        #region Tool exchange settings helpers

        internal static double GetLSCZPosition(PritalioSettings_ToolExchange toolExchangeSettings)
        {
            return toolExchangeSettings.LSCZPosition_mm;
        }

        internal static double GetMaxLSCDeviation(PritalioSettings_ToolExchange toolExchangeSettings)
        {
            return toolExchangeSettings.MaxLSCDeviation_mm;
        }

        internal static bool GetEnableLSC(PritalioSettings_ToolExchange toolExchangeSettings)
        {
            return toolExchangeSettings.EnableLSC;
        }

        /// <summary>
        /// The auxiliary-clamp and main-clamp positions are separate members, each returned as
        /// object.
        /// </summary>
        internal static object GetToolExchangePositionForAuxiliaryClamp(PritalioSettings_ToolExchange toolExchangeSettings)
        {
            return toolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm;
        }

        internal static object GetToolExchangePositionForMainClamp(PritalioSettings_ToolExchange toolExchangeSettings)
        {
            return toolExchangeSettings.ToolExchangePositionForMainClamp_mm;
        }

        #endregion

        #region Material, camera and dimension settings helpers

        /// <summary>
        /// The result must be cast to Settings_Material before GetOffset25DMaterialToCamera, which
        /// is typed on it, can take it.
        /// </summary>
        internal static object GetMaterialSettings(MachineSettings machineSettings)
        {
            return machineSettings.Material;
        }

        internal static double GetOffset25DMaterialToCamera(Settings_Material materialSettings)
        {
            return materialSettings.Offset25DMaterialToCamera_mm;
        }

        /// <summary>
        /// Returns the TripleState as is instead of reducing it to bool, so a caller handles each
        /// of its values itself.
        /// </summary>
        internal static TripleState GetHasCamera(Settings_Camera cameraSettings)
        {
            return cameraSettings.HasCamera;
        }

        internal static CameraLensType GetLensType(Settings_Camera cameraSettings)
        {
            return cameraSettings.LensType;
        }

        /// <summary>
        /// The three calibration getters each return one member as object; a result must be cast to
        /// CameraCalibrationSettings before GetFactorX or GetFactorY can take it.
        /// </summary>
        internal static object GetCalibrationSV3518V(Settings_Camera cameraSettings)
        {
            return cameraSettings.Calibration_SV_3518V;
        }

        internal static object GetCalibrationB3M35025(Settings_Camera cameraSettings)
        {
            return cameraSettings.Calibration_B3M35025;
        }

        internal static object GetCalibrationLSV3519(Settings_Camera cameraSettings)
        {
            return cameraSettings.Calibration_L_SV_3519;
        }

        /// <summary>
        /// X and Y factors are separate members read separately, so one is never derived from the
        /// other here.
        /// </summary>
        internal static double GetFactorX(CameraCalibrationSettings calibrationSettings)
        {
            return calibrationSettings.FactorX_mm_px;
        }

        internal static double GetFactorY(CameraCalibrationSettings calibrationSettings)
        {
            return calibrationSettings.FactorY_mm_px;
        }

        internal static CameraType GetCameraType(Settings_Camera cameraSettings)
        {
            return cameraSettings.Type;
        }

        /// <summary>
        /// SetCameraOffset and SetUsedOffsetTeachPosition write two different Point2D members;
        /// setting one leaves the other as it was.
        /// </summary>
        internal static void SetCameraOffset(Settings_Camera cameraSettings, Point2D offset)
        {
            cameraSettings.Offset_mm = offset;
        }

        internal static void SetUsedOffsetTeachPosition(Settings_Camera cameraSettings, Point2D position)
        {
            cameraSettings.UsedOffsetTeachPosition_mm = position;
        }

        internal static object GetSoftFrame(Settings_Dimensions dimensions)
        {
            return dimensions.SoftFrame_mm;
        }

        internal static object GetPausePosition(Settings_Dimensions dimensions)
        {
            return dimensions.PausePosition_mm;
        }

        /// <summary>
        /// Reads the member that SetMaxZ2 writes.
        /// </summary>
        internal static double GetMaxZ2(Settings_Dimensions dimensions)
        {
            return dimensions.MaxZ2_mm;
        }

        internal static void SetVacuumTableBaseThickness(Settings_Dimensions dimensions, double value)
        {
            dimensions.VacuumTableBaseThickness_mm = value;
        }

        /// <summary>
        /// The working area is kept in two members, one without and one with the vacuum table; each
        /// setter replaces only its own Rect2D.
        /// </summary>
        internal static void SetWorkingAreaNoVacuumTable(Settings_Dimensions dimensions, Rect2D area)
        {
            dimensions.WorkingArea_NoVacuumTable_mm = area;
        }

        internal static void SetWorkingAreaWithVacuumTable(Settings_Dimensions dimensions, Rect2D area)
        {
            dimensions.WorkingArea_WithVacuumTable_mm = area;
        }

        internal static void SetMaxZ2(Settings_Dimensions dimensions, double value)
        {
            dimensions.MaxZ2_mm = value;
        }

        #endregion

        #region Calibration settings helpers

        /// <summary>
        /// The result must be cast to Settings_Calibration before the calibration getters below can
        /// take it.
        /// </summary>
        internal static object GetCalibrationSettings(MachineSettings machineSettings)
        {
            return machineSettings.Calibration;
        }

        /// <summary>
        /// Each Use flag pairs with a file getter (camera offset grid, calibration file, adjusted
        /// correction, spindle X, spindle Y); flag and file are read separately and nothing here
        /// ties them together.
        /// </summary>
        internal static bool GetUseCameraOffsetGrid(Settings_Calibration calibration)
        {
            return calibration.UseCameraOffsetGrid;
        }

        internal static object GetFileForCameraOffsetGrid(Settings_Calibration calibration)
        {
            return calibration.FileForCameraOffsetGrid;
        }

        internal static bool GetUseCalibrationFromFile(Settings_Calibration calibration)
        {
            return calibration.UseCalibrationFromFile;
        }

        internal static object GetCalibrationFile(Settings_Calibration calibration)
        {
            return calibration.CalibrationFile;
        }

        internal static bool GetUseAdjustedCorrection(Settings_Calibration calibration)
        {
            return calibration.UseAdjustedCorrection;
        }

        internal static object GetFileNameAdjustedCorrection(Settings_Calibration calibration)
        {
            return calibration.FileName_AdjustedCorrection;
        }

        internal static bool GetUseSpindleCalibrationX(Settings_Calibration calibration)
        {
            return calibration.UseSpindleCalibrationX;
        }

        internal static object GetFileNameSpindleX(Settings_Calibration calibration)
        {
            return calibration.FileName_SpindleX;
        }

        internal static bool GetUseSpindleCalibrationY(Settings_Calibration calibration)
        {
            return calibration.UseSpindleCalibrationY;
        }

        internal static object GetFileNameSpindleY(Settings_Calibration calibration)
        {
            return calibration.FileName_SpindleY;
        }

        /// <summary>
        /// Unlike the other calibration file getters, this one has no matching Use flag among these
        /// helpers.
        /// </summary>
        internal static object GetFileNameReferenceGMCalibration(Settings_Calibration calibration)
        {
            return calibration.FileName_ReferenceGMCalibration;
        }

        /// <summary>
        /// Passes all three arguments unchanged to the static Settings_Calibration method and
        /// returns its Result without inspecting it; isForceReload is only passed through.
        /// </summary>
        internal static Result SynchronizeCameraOffset(Machine2D machine, MachineSettings machineSettings, bool isForceReload)
        {
            return Settings_Calibration.SynchronizeCameraOffset(machine, machineSettings, isForceReload);
        }

        /// <summary>
        /// Same pattern as the camera offset, but the laser offset is synchronized through
        /// PritalioSettings_Laser and the controller.
        /// </summary>
        internal static Result SynchronizeLaserOffset(PritalioController pritalio, PritalioSettings_Laser laserSettings, bool isForceReload)
        {
            return PritalioSettings_Laser.SynchronizeLaserOffset(pritalio, laserSettings, isForceReload);
        }

        /// <summary>
        /// Returns the Result from SaveSettings as is, so the caller must check it; no exception
        /// handling wraps the call, so any exception reaches the caller.
        /// </summary>
        internal static Result SaveSettings(MachineSettings machineSettings)
        {
            return machineSettings.SaveSettings();
        }

        #endregion

        #region Machine and tool controller helpers

        /// <summary>
        /// Returned as the ToolExchangeType enum rather than object, so a caller can switch on it
        /// without a cast.
        /// </summary>
        internal static ToolExchangeType GetTypeOfToolExchange(PritalioController pritalio)
        {
            return pritalio.TypeOfToolExchange;
        }

        internal static object GetToolController(PritalioController pritalio)
        {
            return pritalio.ToolController;
        }

        internal static object GetShortMachineName(PritalioController pritalio)
        {
            return pritalio.ShortMachineName;
        }

        /// <summary>
        /// Replaces, rather than merges into, the controller's PritalioSettings member with the
        /// object passed in.
        /// </summary>
        internal static void SetPritalioSettings(PritalioController pritalio, Settings settings)
        {
            pritalio.PritalioSettings = settings;
        }

        internal static object GetDefaultSettingsFileName(PritalioController pritalio)
        {
            return pritalio.defaultSettingsFileName;
        }

        /// <summary>
        /// Cast the result to MillingDepthAdjuster to pass it to GetHasAdjusterRamp or
        /// GetHasToolSensor.
        /// </summary>
        internal static object GetMillingDepthAdjuster(ToolController toolController)
        {
            return toolController.MillingDepthAdjuster;
        }

        internal static bool GetHasAdjusterRamp(MillingDepthAdjuster adjuster)
        {
            return adjuster.HasAdjusterRamp;
        }

        internal static bool GetHasToolSensor(MillingDepthAdjuster adjuster)
        {
            return adjuster.HasToolSensor;
        }

        /// <summary>
        /// The member named Pritalio comes back as object and must be cast before any helper typed
        /// on PritalioController can take it.
        /// </summary>
        internal static object GetPritalioOfToolController(ToolController toolController)
        {
            return toolController.Pritalio;
        }

        internal static object GetToolHolderMagazine(ToolController toolController)
        {
            return toolController.ToolHolderMagazine;
        }

        /// <summary>
        /// Count of the magazine; this helper does not relate the count to the ids
        /// GetToolHolderSpot accepts.
        /// </summary>
        internal static int GetToolHolderCount(ToolHolderMagazine magazine)
        {
            return magazine.Count;
        }

        internal static int GetPointCount(List<Point2D> points)
        {
            return points.Count;
        }

        /// <summary>
        /// The id goes to the magazine's indexer unchanged, so whether ids start at zero or one,
        /// and what happens out of range, is decided by that indexer.
        /// </summary>
        internal static object GetToolHolderSpot(ToolHolderMagazine magazine, int theToolHolderId)
        {
            return magazine[theToolHolderId];
        }

        /// <summary>
        /// The spot from GetToolHolderSpot must be cast to ToolHolderMagazineSpot before it can be
        /// passed here.
        /// </summary>
        internal static object GetSpotPosition(ToolHolderMagazineSpot spot)
        {
            return spot.Position;
        }

        /// <summary>
        /// Reads the default working area for the given machine type from SPritalio_SMCU4 instead
        /// of from the stored settings.
        /// </summary>
        internal static object GetDefaultWorkingArea(PritalioTypes theType)
        {
            return SPritalio_SMCU4.GetDefaultWorkingArea(theType);
        }

        #endregion

        #region General helpers

        /// <summary>
        /// The checksum is derived by PritalioUtility from the date and time, so calls at different
        /// times can return different values.
        /// </summary>
        internal static ulong GetChecksumFromDateTime()
        {
            return PritalioUtility.GetChecksumFromDateTime();
        }

        internal static Type GetObjectType(object value)
        {
            // GetType on null throws NullReferenceException; the result is the runtime type, so a
            // string passed as object gives System.String.
            return value.GetType();
        }

        internal static object GetAssemblyOfType(Type type)
        {
            // Assembly.GetAssembly returns the assembly defining the type and throws
            // ArgumentNullException on null; the chain GetObjectType, GetAssemblyOfType,
            // GetAssemblyName, GetAssemblyVersion needs a cast to Assembly and AssemblyName
            // between steps, and the version can then go to IsOlderVersion.
            return Assembly.GetAssembly(type);
        }

        internal static object GetAssemblyName(Assembly assembly)
        {
            // Assembly.GetName builds a new AssemblyName on each call.
            return assembly.GetName();
        }

        internal static object GetAssemblyVersion(AssemblyName assemblyName)
        {
            return assemblyName.Version;
        }

        internal static object ReadToEnd(TextReader reader)
        {
            // Reads from the reader's current position to the end, so text already consumed is not
            // included; it must run before CloseReader on the same reader.
            return reader.ReadToEnd();
        }

        internal static object AppendText(StringBuilder builder, string text)
        {
            // StringBuilder.Append changes the builder in place and returns that same builder,
            // here typed as object; a null text appends nothing.
            return builder.Append(text);
        }

        internal static object GetFileExtension(string path)
        {
            // Path.GetExtension keeps the leading period and takes only the last extension:
            // "machine.cfg" gives ".cfg", "a.tar.gz" gives ".gz".
            return Path.GetExtension(path);
        }

        internal static void CloseReader(TextReader reader)
        {
            // After Close the reader cannot be read again.
            reader.Close();
        }

        internal static object ConcatStrings(string first, string second, string third)
        {
            // string.Concat treats a null argument as empty, so ("set", null, ".xml") gives
            // "set.xml".
            return string.Concat(first, second, third);
        }

        /// <summary>
        /// GetYMax, Minimum and SetYMax read, compare and write plain doubles; together they can
        /// cap a bound, e.g. YMax 310 and limit 300 give Minimum(310, 300) = 300, which SetYMax
        /// stores.
        /// </summary>
        internal static double GetYMax(RectangleBase rectangle)
        {
            return rectangle.YMax;
        }

        /// <summary>
        /// Math.Min returns NaN if either argument is NaN; otherwise Minimum(250.0, 180.5) is
        /// 180.5.
        /// </summary>
        internal static double Minimum(double first, double second)
        {
            return Math.Min(first, second);
        }

        internal static void SetYMax(RectangleBase rectangle, double value)
        {
            rectangle.YMax = value;
        }

        internal static void SetY(Point3D point, double value)
        {
            point.Y = value;
        }

        internal static bool IsOlderVersion(System.Version version, System.Version other)
        {
            return version < other;
        }

        #endregion
    }
}
