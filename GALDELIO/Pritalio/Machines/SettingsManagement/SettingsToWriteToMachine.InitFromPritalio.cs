/*
 * Fills this object's fields from the settings of `m_Pritalio`, mostly by direct copying, but
 * replacing absent or unusable values with -1 or null and setting each `...Specified` flag that
 * tells XML serialization whether to write the matching value. The order of work is fixed: all
 * settings fields are copied first, then `getSecureChecksum()` is called, then the calibration,
 * camera offset and laser offset files are read. After that, tool controller values are loaded, or
 * defaults if there is no controller, and finally the software version string is set.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Xml.Serialization;
    using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
    using GALDELIO.CPro2DBase.Machines.Settings;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using DeviceError;
    using Infrastructure;
    using GALDELIO.Core.MotionIO;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Maths;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using static GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using Laser;

    public partial class SettingsToWriteToMachine
    {
		/// <summary>
		/// NoInlining keeps this method as its own frame on the call stack rather than letting the
		/// JIT merge it into callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initValuesFromPritalio()
		{
            this.m_BacklashX_mm = this.m_Pritalio.Settings.BacklashX_mm;
            this.m_BacklashY_mm = this.m_Pritalio.Settings.BacklashY_mm;
            this.m_BacklashZ_mm = this.m_Pritalio.Settings.BacklashZ_mm;
            this.m_TableHeightLevel_mm = this.m_Pritalio.Settings.TableHeightLevel_mm;

			// A zero base thickness on an S103, S63 or S43 always gives -1, even on an S103.
			// Otherwise an S103 keeps its thickness whether or not a table is mounted, and other
			// types keep it only when a vacuum table is mounted. For example, an S63 with
			// thickness 5 and no mounted table gets -1.
			if (this.m_Pritalio.Settings.Dimensions.VacuumTableBaseThickness_mm == 0 &&
				(this.m_Pritalio.MachineType == PritalioTypes.S103 ||
				 this.m_Pritalio.MachineType == PritalioTypes.S63 ||
				 this.m_Pritalio.MachineType == PritalioTypes.S43))
			{
				this.m_VacuumTableBaseThickness_mm = -1;
			}
			else if (this.m_Pritalio.Settings.IsVacuumTableMounted || this.m_Pritalio.MachineType == PritalioTypes.S103)
			{
				this.m_VacuumTableBaseThickness_mm = this.m_Pritalio.Settings.Dimensions.VacuumTableBaseThickness_mm;
			}
			else
			{
				this.m_VacuumTableBaseThickness_mm = -1;
			}

            this.m_MaxRotation_rpm = this.m_Pritalio.Settings.MaxRotation_rpm;
			this.m_WorkingArea_WithVacuumTable_mm = this.m_Pritalio.Settings.Dimensions.WorkingArea_WithVacuumTable_mm;
			this.m_WorkingArea_NoVacuumTable_mm = this.m_Pritalio.Settings.Dimensions.WorkingArea_NoVacuumTable_mm;
			this.m_UsePneumaticPressure = this.m_Pritalio.Settings.UsePneumaticPressure;
            // Unlike some later flags, this one is forced true, so the pneumatic value is always
            // marked for serialization.
            this.m_UsePneumaticPressureSpecified = true;

			Point2D cameraOffset = this.m_Pritalio.Settings.Camera.Offset_mm;
			if (cameraOffset != null)
			{
				// The existing target instance is reused when present; `CopyValuesTo` fills it by
				// ref, so it must exist first.
				if (this.m_CameraOffset_mm == null)
				{
					this.m_CameraOffset_mm = new Point2D();
				}
				cameraOffset.CopyValuesTo(ref this.m_CameraOffset_mm);
				// The flag mirrors the source's own `ShouldSerializeOffset_mm()` decision rather
				// than just checking for null.
				this.m_CameraOffset_mmSpecified = this.m_Pritalio.Settings.Camera.ShouldSerializeOffset_mm();
			}
			else
			{
				this.m_CameraOffset_mm = null;
				this.m_CameraOffset_mmSpecified = false;
			}

			Point2D teachPosition = this.m_Pritalio.Settings.Camera.UsedOffsetTeachPosition_mm;
			if (teachPosition != null)
			{
				// A new `Point2D` is built from the teach position instead of storing the settings
				// object itself.
				this.m_UsedCameraTeachPosition_mm = new Point2D(teachPosition);
			}
			else
			{
				this.m_UsedCameraTeachPosition_mm = null;
			}

			Point2D laserOffset = this.m_Pritalio.Settings.Laser.OffsetXY_mm;
			if (laserOffset != null)
			{
				if (this.m_LaserOffset_mm == null)
				{
					this.m_LaserOffset_mm = new Point2D();
				}
				laserOffset.CopyValuesTo(ref this.m_LaserOffset_mm);
				// The offset is marked for serialization only when its distance from
				// `Point2D.Zero` is at most 9999; an offset of (3, 4) has distance 5 and is kept.
				this.m_LaserOffset_mmSpecified = laserOffset.DistanceTo(Point2D.Zero) <= 9999;
			}
			else
			{
				this.m_LaserOffset_mm = null;
				this.m_LaserOffset_mmSpecified = false;
			}

			this.m_FocusHeight_mm = this.m_Pritalio.Settings.Laser.FocusHeight_mm;
			this.m_FocusRadius_mm = this.m_Pritalio.Settings.Laser.FocusRadius_mm;
			this.m_PowerCalibrationInterval_s = this.m_Pritalio.Settings.Laser.PowerCalibrationInterval_s;
			this.m_SVEOStandbyTimer_s = this.m_Pritalio.Settings.Laser.SVEOStandbyTimer_s;
			this.m_PowerMap = this.m_Pritalio.Settings.Laser.PowerMap;
			this.m_LaserMillingTimes_ms = this.m_Pritalio.Settings.MillingTimesLaser_ms;
			this.m_TimeToStabilize_ms = this.m_Pritalio.Settings.TimeToStabilize_ms;
			this.m_TimeToStabilizeLaser_ms = this.m_Pritalio.Settings.TimeToStabilizeLaser_ms;

            this.m_LSCYPosition_mm = this.m_Pritalio.Settings.ToolExchangeSettings.LSCZPosition_mm;
            this.m_MaxLSCDeviation_mm = this.m_Pritalio.Settings.ToolExchangeSettings.MaxLSCDeviation_mm;
            this.m_EnableLSC = this.m_Pritalio.Settings.ToolExchangeSettings.EnableLSC;

			if (this.m_Pritalio.Settings.Material != null)
			{
				this.m_CameraFocusDistanceToSurface25D_mm = this.m_Pritalio.Settings.Material.Offset25DMaterialToCamera_mm;
			}
			else
			{
				// Without material settings, the focus distance falls back to 0.
				this.m_CameraFocusDistanceToSurface25D_mm = 0;
			}

			// Any `HasCamera` state other than True clears all camera fields, using -1 for the
			// averaged factor and null for the rest.
			if (this.m_Pritalio.Settings.Camera.HasCamera != State.TripleState.True)
			{
				this.m_CamType = CameraType.None;
				this.m_LensType = CameraLensType.None;
				this.m_CalibrationFactorXY_mm_px = null;
				this.m_CalibrationFactor_mm_px = -1;
				this.m_CameraCalibAngle = null;
			}
			else
			{
				this.m_LensType = this.m_Pritalio.Settings.Camera.LensType;

				// The lens type picks the calibration set.
				CameraCalibrationSettings calibration = this.m_Pritalio.Settings.Camera.GetActiveCameraCalibrationSettings();

				if (calibration != null)
				{
                    this.m_CameraCalibAngle = calibration.Angle;
					this.m_CalibrationFactorXY_mm_px = new Point2D(
						calibration.FactorX_mm_px,
						calibration.FactorY_mm_px);
					// The single factor is the mean of the X and Y factors; for example, 0.02 and
					// 0.03 give 0.025.
					this.m_CalibrationFactor_mm_px = 0.5 * (calibration.FactorX_mm_px + calibration.FactorY_mm_px);
				}
				else
				{
					this.m_CalibrationFactorXY_mm_px = null;
					this.m_CalibrationFactor_mm_px = -1;
					this.m_CameraCalibAngle = null;
				}
	            // The camera type is taken even when no calibration set was found.
	            this.m_CamType = this.m_Pritalio.Settings.Camera.Type;
			}

			// These two pick-up offsets are always marked specified, while the two with-adjustment
			// offsets below follow the source's `ShouldSerialize` methods.
			this.m_ToolExchangeOffsetForRefHoleTools_mm = this.m_Pritalio.Settings.ToolExchangePickUpOffsetForRefHole_mm;
            this.m_ToolExchangeOffsetForRefHoleTools_mmSpecified = true;
			this.m_ToolExchangeOffsetForDrillingTools_mm = this.m_Pritalio.Settings.ToolExchangePickUpOffsetForDrillingTools_mm;
            this.m_ToolExchangeOffsetForDrillingTools_mmSpecified = true;
			this.m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mm = this.m_Pritalio.Settings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
			this.m_ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified = this.m_Pritalio.Settings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm();
			this.m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm = this.m_Pritalio.Settings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
			this.m_ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified = this.m_Pritalio.Settings.ShouldSerializeToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm();
			this.m_ToolMagazineChangeHeight = this.m_Pritalio.Settings.ToolMagazineChangeHeight_mm;
			this.m_ToolMagazineMaxChangeHeight = this.m_Pritalio.Settings.ToolMagazineMaxChangeHeight_mm;
			this.m_SoftFrame_mm = this.m_Pritalio.Settings.Dimensions.SoftFrame_mm;
			this.m_PausePosition_mm = this.m_Pritalio.Settings.Dimensions.PausePosition_mm;
			this.m_MaxAxisAccelerationXY_m_s = this.m_Pritalio.Settings.MaxAxisAccelerationXY_m_s;
			this.m_MaxAxisAccelerationZ_m_s = this.m_Pritalio.Settings.MaxAxisAccelerationZ_m_s;
			this.m_MillingDepthAdjustingVelocityZ_mm_s = this.m_Pritalio.Settings.MillingDepthAdjustingVelocityZ_mm_s;
			this.m_UseSpindleSwitchOffWait = this.m_Pritalio.Settings.UseSpindleSwitchOffWait;

			// Clamp positions are carried only for the `FROMSIDE_WITHHELPER` exchange type; every
			// other type sends null for both.
			if (this.m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER)
			{
				this.m_ToolExchangePositionForAuxiliaryClamp_mm = this.m_Pritalio.Settings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm;
				this.m_ToolExchangePositionForMainClamp_mm = this.m_Pritalio.Settings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm;
			}
			else
			{
				this.m_ToolExchangePositionForMainClamp_mm = null;
				this.m_ToolExchangePositionForAuxiliaryClamp_mm = null;
			}

			// A Z2 limit of zero or below is replaced by -1; for example, 0 becomes -1 and 120
			// stays 120.
			if (this.m_Pritalio.Settings.Dimensions.MaxZ2_mm > 0)
			{
				this.m_MaxZ2_mm = this.m_Pritalio.Settings.Dimensions.MaxZ2_mm;
			}
			else
			{
				this.m_MaxZ2_mm = -1;
			}

			// The checksum is taken after all settings fields above are assigned and before the
			// file reads and tool controller values below.
			this.m_Checksum = getSecureChecksum();
            this.readCalibrationFileContent();
            this.readCameraOffsetFile();
            this.readLaserOffsetFile();

            // Without a tool controller, the tool fields get default values, so they are set on
            // both paths.
            ToolController toolController = this.m_Pritalio.ToolController;
            if (toolController != null)
            {
                this.initValuesFromToolController(toolController);
            }
            else
            {
                this.initToolControllerValuesWithDefaultValues();
            }

            // Any exception while reading the assembly version, such as a null `Version`, leaves
            // the placeholder text instead of failing the whole initialisation.
            try
            {
                Assembly settingsAssembly = this.GetType().Assembly;
                this.m_SoftwareVersion = settingsAssembly.GetName().Version.ToString();
            }
            catch (Exception)
            {
                this.m_SoftwareVersion = "<unreadable>";
            }
        }
    }
}
