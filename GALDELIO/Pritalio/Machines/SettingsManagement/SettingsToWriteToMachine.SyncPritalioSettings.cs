/*
 * Copies the values carried by this partial class into the live settings object held by
 * m_Pritalio, one member at a time, in a single pass. The three backlash values are always
 * written, while every other value first passes a test through its Specified flag or
 * ShouldSerialize method, so a value that is not present leaves the machine's current setting
 * alone. Camera calibration is the only part with cross-step logic: a single scalar factor is
 * expanded into an X/Y pair, and then the factors and the angle are routed to the calibration
 * container chosen by the incoming lens type.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.Utility;
using System;
using GALDELIO.CPro2DBase.Machines;
using static GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public partial class SettingsToWriteToMachine
    {
        /// <summary>
        /// Writes each present value into m_Pritalio.Settings and leaves every value that is not
        /// present as it was. Calibration containers are created on demand, but CFDTS is not. The
        /// result is always default(Result), so the caller cannot tell which values were applied.
        /// </summary>
        private Result syncPritalioSettings()
        {
            // The backlash values have no presence test, so whatever this object holds, including
            // a zero from an unset value, overwrites the machine's backlash on every call.
            m_Pritalio.Settings.BacklashX_mm = BlX_mm;
            m_Pritalio.Settings.BacklashY_mm = BlY_mm;
            m_Pritalio.Settings.BacklashZ_mm = BlZ_mm;
            if (THL_mmSpecified)
            {
                m_Pritalio.Settings.TableHeightLevel_mm = THL_mm;
            }
            if (this.ShouldSerializeVTBT_mm())
            {
                m_Pritalio.Settings.Dimensions.VacuumTableBaseThickness_mm = VTBT_mm;
            }
            if (MaxRotation_rpmSpecified)
            {
                m_Pritalio.Settings.MaxRotation_rpm = MaxRotation_rpm;
            }
            if (this.ShouldSerializeWorkingArea_NoVacuumTable_mm())
            {
                m_Pritalio.Settings.Dimensions.WorkingArea_NoVacuumTable_mm = WorkingArea_NoVacuumTable_mm;
            }
            if (this.ShouldSerializeWorkingArea_WithVacuumTable_mm())
            {
                m_Pritalio.Settings.Dimensions.WorkingArea_WithVacuumTable_mm = WorkingArea_WithVacuumTable_mm;
            }
            if (this.ShouldSerializeMaxZ2_mm())
            {
                m_Pritalio.Settings.Dimensions.MaxZ2_mm = MaxZ2_mm;
            }
            if (UsePneumaticPressureSpecified)
            {
                m_Pritalio.Settings.UsePneumaticPressure = UsePneumaticPressure;
            }
            // The null test goes with the flag, so an offset that is flagged but null leaves the
            // machine's camera offset in place instead of clearing it.
            if (CameraOffset_mmSpecified && CameraOffset_mm != null)
            {
                m_Pritalio.Settings.Camera.Offset_mm = CameraOffset_mm;
            }
            if (this.ShouldSerializeUsedCameraTeachPosition())
            {
                m_Pritalio.Settings.Camera.UsedOffsetTeachPosition_mm = UsedCameraTeachPosition;
            }
            // As with the camera offset, a flagged but null laser offset is skipped, not written
            // as null.
            if (LaserOffset_mmSpecified && LaserOffset_mm != null)
            {
                m_Pritalio.Settings.Laser.OffsetXY_mm = LaserOffset_mm;
            }
            if (FocusHeight_mmSpecified)
            {
                m_Pritalio.Settings.Laser.FocusHeight_mm = FocusHeight_mm;
            }
            if (FocusRadius_mmSpecified)
            {
                m_Pritalio.Settings.Laser.FocusRadius_mm = FocusRadius_mm;
            }
            if (PowerCalibrationInterval_sSpecified)
            {
                m_Pritalio.Settings.Laser.PowerCalibrationInterval_s = PowerCalibrationInterval_s;
            }
            if (SVEOStandbyTimer_sSpecified)
            {
                m_Pritalio.Settings.Laser.SVEOStandbyTimer_s = SVEOStandbyTimer_s;
            }
            if (this.ShouldSerializePowerMap())
            {
                m_Pritalio.Settings.Laser.PowerMap = PowerMap;
            }
            if (this.ShouldSerializeLaserMillingTimes_ms())
            {
                // Copies element by element into the array that already exists on the machine
                // settings, so any code holding that array sees the new times. The count is taken
                // from the destination, so the source must hold at least that many elements; extra
                // source elements are ignored.
                Array.Copy(MillingTimesLaser_ms, m_Pritalio.Settings.MillingTimesLaser_ms, m_Pritalio.Settings.MillingTimesLaser_ms.Length);
            }
            if (this.ShouldSerializeTimeToStabilize_ms())
            {
                m_Pritalio.Settings.TimeToStabilize_ms = TimeToStabilize_ms;
            }
            if (this.ShouldSerializeTimeToStabilizeLaser_ms())
            {
                m_Pritalio.Settings.TimeToStabilizeLaser_ms = TimeToStabilizeLaser_ms;
            }
            if (this.ShouldSerializeLSCPosition_mm())
            {
                // The source is named LSCPosition_mm but the target is LSCZPosition_mm, so a
                // search by one name will not find the other.
                m_Pritalio.Settings.ToolExchangeSettings.LSCZPosition_mm = LSCPosition_mm;
            }
            if (this.ShouldSerializeMaxLSCDeviation_mm())
            {
                m_Pritalio.Settings.ToolExchangeSettings.MaxLSCDeviation_mm = MaxLSCDeviation_mm;
            }
            if (this.ShouldSerializeEnableLSC())
            {
                m_Pritalio.Settings.ToolExchangeSettings.EnableLSC = EnableLSC;
            }
            // When the machine has no material settings, the value is dropped rather than a container
            // being created.
            if (this.ShouldSerializeCFDTS25D() && m_Pritalio.Settings.Material != null)
            {
                m_Pritalio.Settings.Material.Offset25DMaterialToCamera_mm = CFDTS25D;
            }
            if (this.ShouldSerializeLensType())
            {
                m_Pritalio.Settings.Camera.LensType = LensType;
            }
            if (this.ShouldSerializeCamType())
            {
                m_Pritalio.Settings.Camera.Type = CamType;
            }
            // Expands a single scalar factor into an X/Y pair when no pair is set, for example
            // 0.02 becomes (0.02, 0.02). A factor of zero or below is ignored. The factor block
            // below reads m_CalibrationFactorXY_mm_px, so this step has to run before it.
            if (!this.ShouldSerializeCalibrationFactorXY_mm_px() && this.m_CalibrationFactor_mm_px > 0d)
            {
                this.m_CalibrationFactorXY_mm_px = new Point2D(this.m_CalibrationFactor_mm_px, this.m_CalibrationFactor_mm_px);
            }

            // Factors go into the container for the incoming LensType value, not for the lens the
            // machine currently uses. This happens even when LensType itself was not written to
            // the camera settings above.
            if (this.ShouldSerializeCalibrationFactorXY_mm_px())
            {
                switch (LensType)
                {
                    // Each branch creates its container only when it is missing, so a container
                    // that already exists keeps its other fields, such as the angle, when the
                    // factors are replaced.
                    case CameraLensType.Telecentric:
                        if (m_Pritalio.Settings.Camera.TelecentricLensCalibration == null)
                        {
                            m_Pritalio.Settings.Camera.TelecentricLensCalibration = new CameraCalibrationSettings();
                        }
                        m_Pritalio.Settings.Camera.TelecentricLensCalibration.FactorX_mm_px = this.m_CalibrationFactorXY_mm_px.X;
                        m_Pritalio.Settings.Camera.TelecentricLensCalibration.FactorY_mm_px = this.m_CalibrationFactorXY_mm_px.Y;
                        break;
                    case CameraLensType.Zoom:
                        if (m_Pritalio.Settings.Camera.ZoomLensCalibration == null)
                        {
                            m_Pritalio.Settings.Camera.ZoomLensCalibration = new CameraCalibrationSettings();
                        }
                        m_Pritalio.Settings.Camera.ZoomLensCalibration.FactorX_mm_px = this.m_CalibrationFactorXY_mm_px.X;
                        m_Pritalio.Settings.Camera.ZoomLensCalibration.FactorY_mm_px = this.m_CalibrationFactorXY_mm_px.Y;
                        break;
                    case CameraLensType.Fixed:
                        if (m_Pritalio.Settings.Camera.FixedLensCalibration == null)
                        {
                            m_Pritalio.Settings.Camera.FixedLensCalibration = new CameraCalibrationSettings();
                        }
                        m_Pritalio.Settings.Camera.FixedLensCalibration.FactorX_mm_px = this.m_CalibrationFactorXY_mm_px.X;
                        m_Pritalio.Settings.Camera.FixedLensCalibration.FactorY_mm_px = this.m_CalibrationFactorXY_mm_px.Y;
                        break;
                    // Any lens type other than Telecentric, Zoom and Fixed falls through to
                    // DefaultCalibration, so a new enumeration member lands here until it gets its
                    // own case.
                    default:
                        if (m_Pritalio.Settings.Camera.DefaultCalibration == null)
                        {
                            m_Pritalio.Settings.Camera.DefaultCalibration = new CameraCalibrationSettings();
                        }
                        m_Pritalio.Settings.Camera.DefaultCalibration.FactorX_mm_px = this.m_CalibrationFactorXY_mm_px.X;
                        m_Pritalio.Settings.Camera.DefaultCalibration.FactorY_mm_px = this.m_CalibrationFactorXY_mm_px.Y;
                        break;
                }
                // An initialized camera hands the new factors to its image chains. Another camera
                // picks them up with the next settings synchronization. This happens
                // for factor changes only; an angle change alone does not trigger it.
                if (m_Pritalio.Camera.IsCameraInitialized)
                {
                    m_Pritalio.Camera.UpdateCalibrationFactorForAll();
                }
            }

            // Writes the angle to the same lens-type container that the factor block uses. When
            // that container does not exist yet, it is created here and receives only the angle,
            // so its factor fields keep whatever values the new object starts with.
            if (this.ShouldSerializeCameraCalibAngle())
            {
                switch (LensType)
                {
                    case CameraLensType.Telecentric:
                        if (m_Pritalio.Settings.Camera.TelecentricLensCalibration == null)
                        {
                            m_Pritalio.Settings.Camera.TelecentricLensCalibration = new CameraCalibrationSettings();
                        }
                        m_Pritalio.Settings.Camera.TelecentricLensCalibration.Angle = CameraCalibAngle;
                        break;
                    case CameraLensType.Zoom:
                        if (m_Pritalio.Settings.Camera.ZoomLensCalibration == null)
                        {
                            m_Pritalio.Settings.Camera.ZoomLensCalibration = new CameraCalibrationSettings();
                        }
                        m_Pritalio.Settings.Camera.ZoomLensCalibration.Angle = CameraCalibAngle;
                        break;
                    case CameraLensType.Fixed:
                        if (m_Pritalio.Settings.Camera.FixedLensCalibration == null)
                        {
                            m_Pritalio.Settings.Camera.FixedLensCalibration = new CameraCalibrationSettings();
                        }
                        m_Pritalio.Settings.Camera.FixedLensCalibration.Angle = CameraCalibAngle;
                        break;
                    // As in the factor switch, any unlisted lens type writes its angle into
                    // DefaultCalibration.
                    default:
                        if (m_Pritalio.Settings.Camera.DefaultCalibration == null)
                        {
                            m_Pritalio.Settings.Camera.DefaultCalibration = new CameraCalibrationSettings();
                        }
                        m_Pritalio.Settings.Camera.DefaultCalibration.Angle = CameraCalibAngle;
                        break;
                }
            }
            // The source members have no _mm suffix, but the targets are
            // ToolMagazineChangeHeight_mm and ToolMagazineMaxChangeHeight_mm, so the values are
            // passed through as they are, with no unit conversion.
            if (ToolMagazineChangeHeightSpecified)
            {
                m_Pritalio.Settings.ToolMagazineChangeHeight_mm = ToolMagazineChangeHeight;
            }
            if (ToolMagazineMaxChangeHeightSpecified)
            {
                m_Pritalio.Settings.ToolMagazineMaxChangeHeight_mm = ToolMagazineMaxChangeHeight;
            }
            if (SoftFrame_mmSpecified)
            {
                m_Pritalio.Settings.Dimensions.SoftFrame_mm = SoftFrame_mm;
            }
            if (PausePosition_mmSpecified)
            {
                m_Pritalio.Settings.Dimensions.PausePosition_mm = PausePosition_mm;
            }
            if (MaxAxisAccelerationXY_m_sSpecified)
            {
                m_Pritalio.Settings.MaxAxisAccelerationXY_m_s = MaxAxisAccelerationXY_m_s;
            }
            if (MaxAxisAccelerationZ_m_sSpecified)
            {
                m_Pritalio.Settings.MaxAxisAccelerationZ_m_s = MaxAxisAccelerationZ_m_s;
            }
            if (MillingDepthAdjustingVelocityZ_mm_sSpecified)
            {
                m_Pritalio.Settings.MillingDepthAdjustingVelocityZ_mm_s = MillingDepthAdjustingVelocityZ_mm_s;
            }
            // The source names say Offset and the targets say PickUpOffset. The four drilling-tool
            // and reference-hole offsets each map one to one onto their machine fields, with no
            // conversion.
            if (ToolExchangeOffsetForDrillingTools_mmSpecified)
            {
                m_Pritalio.Settings.ToolExchangePickUpOffsetForDrillingTools_mm = ToolExchangeOffsetForDrillingTools_mm;
            }
            if (ToolExchangeWithAdjustment_OffsetForDrillingTools_mmSpecified)
            {
                m_Pritalio.Settings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = ToolExchangeWithAdjustment_OffsetForDrillingTools_mm;
            }
            // The presence test here reads the backing field
            // m_ToolExchangeOffsetForRefHoleTools_mmSpecified, while the value is read through the
            // property ToolExchangeOffsetForRefHoleTools_mm.
            if (m_ToolExchangeOffsetForRefHoleTools_mmSpecified)
            {
                m_Pritalio.Settings.ToolExchangePickUpOffsetForRefHole_mm = ToolExchangeOffsetForRefHoleTools_mm;
            }
            if (ToolExchangeWithAdjustment_OffsetForRefHoleTools_mmSpecified)
            {
                m_Pritalio.Settings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = ToolExchangeWithAdjustment_OffsetForRefHoleTools_mm;
            }
            // The last step depends on no earlier step, so new settings can be added after it
            // without changing the camera calibration order above.
            if (UseSpindleSwitchOffWaitSpecified)
            {
                m_Pritalio.Settings.UseSpindleSwitchOffWait = UseSpindleSwitchOffWait;
            }

            return default(Result);
        }
    }
}
