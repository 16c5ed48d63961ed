/*
 * Saves these settings through a reader/writer, decides whether the connected device can be read
 * right now, and copies all the setting values of one Settings instance into another. DeepCopy is
 * the clone path. Plain values are assigned directly, arrays and Point3D values get fresh copies,
 * and each nested settings group goes through its own static DeepCopy helper. A helper either
 * receives the output's current object by ref or supplies a new one through out, and the result is
 * written back to the output field. The IsCurrentlySynchronizing flag is one of the conditions
 * isSettingsReadable checks before it reports the device as readable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.ComponentModel;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
  public partial class Settings : MachineSettings
  {
    /// <summary>
    /// The writing is done by SettingsReaderWriter with this instance, and its Result is returned
    /// to the caller unchanged.
    /// </summary>
    public override Result SaveSettings()
    {
      return SettingsReaderWriter.SaveSettings(this);
    }

    /// <summary>
    /// XmlIgnore keeps this flag out of XML serialization and Browsable(false) hides it from
    /// property grids, so it acts only as runtime state. While it is true, isSettingsReadable
    /// returns false. DeepCopy does not copy m_IsCurrentlySynchronizing, so a clone keeps its own
    /// value.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public bool IsCurrentlySynchronizing
    {
      get { return m_IsCurrentlySynchronizing; }
      set { m_IsCurrentlySynchronizing = value; }
    }


    /// <summary>
    /// The checks run in a fixed order and the first failing one returns false. The null check on
    /// m_Pritalio must come before IsConnected, otherwise a missing machine object would throw a
    /// NullReferenceException instead of reporting "not readable".
    /// </summary>
    private bool isSettingsReadable()
    {
      if (m_IsCurrentlySynchronizing)
        return false;
      if (m_Pritalio == null)
        return false;
      if (!m_Pritalio.IsConnected)
        return false;

      // The MotionIO getter is guarded because reading it can throw. Any exception here
      // counts as "not readable" rather than reaching the caller.
      try
      {
        if (m_Pritalio.MotionIO == null)
          return false;
      }
      catch (Exception)
      {
        return false;
      }


      // Reached only when the device is not synchronizing, the machine object exists, it reports a
      // connection, and MotionIO could be read and is non-null.
      return true;
    }

    /// <summary>
    /// ReadOnly(true) only makes property grids show the value as read-only. The setter stays
    /// public, and DeepCopy writes the backing field directly.
    /// </summary>
    [ReadOnly(true)]
    public string SerialNumber
    {
      get { return m_SerialNumber; }
      set { m_SerialNumber = value; }
    }
    #region CLONE

    /// <summary>
    /// Copies input values into an existing output object and overwrites the matching output
    /// fields. Neither argument is null-checked, so both must be non-null instances. NoInlining
    /// keeps this method as its own frame at run time.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeepCopy(Settings theInput, Settings theOutput)
    {
      // This property is assigned only when the output has none yet. The m_ConnectionInfo field is
      // assigned again further down regardless of what the output held.
      if (theOutput.ConnectionInfo == null)
      {
        theOutput.ConnectionInfo = theInput.ConnectionInfo;
      }
      // The axis speeds, accelerations, backlash and related motion values are copied first by the
      // helper below.
      deepCopyMovementValues(theInput, theOutput);
      theOutput.m_UsePneumaticPressure = theInput.m_UsePneumaticPressure;
      theOutput.m_SpindleSwitchOnWait_ms = theInput.m_SpindleSwitchOnWait_ms;
      theOutput.m_SpindleSwitchOffWait_ms = theInput.m_SpindleSwitchOffWait_ms;
      theOutput.m_UseSpindleSwitchOffWait = theInput.m_UseSpindleSwitchOffWait;
      theOutput.m_DisableSpindle = theInput.m_DisableSpindle;
      theOutput.m_DispenseStopTime_ms = theInput.m_DispenseStopTime_ms;
      theOutput.m_MaxDepthPocketing_MoveableZAxis_mm = theInput.m_MaxDepthPocketing_MoveableZAxis_mm;
      theOutput.m_MaxDepth25D_MovableZAxis_mm = theInput.m_MaxDepth25D_MovableZAxis_mm;
      theOutput.m_MaxDepth25D_RemovableDepthLimiter_mm = theInput.m_MaxDepth25D_RemovableDepthLimiter_mm;
      theOutput.m_MaxDepthPocketing_Ramp_mm = theInput.m_MaxDepthPocketing_Ramp_mm;
      // Each timing array follows the same rule: the output is reset to null, and a new array is
      // created only for a non-null, non-empty input. An input of length 0 therefore becomes null,
      // not an empty array. An input of length 3 becomes a new double[3] with the same values that
      // can change without affecting the input.
      theOutput.m_LaserMillingTimes_ms = null;
      if (theInput.m_LaserMillingTimes_ms != null)
        if (theInput.m_LaserMillingTimes_ms.Length > 0)
        {
          theOutput.m_LaserMillingTimes_ms = new double[theInput.m_LaserMillingTimes_ms.Length];
          Array.Copy(theInput.m_LaserMillingTimes_ms, theOutput.m_LaserMillingTimes_ms, theInput.m_LaserMillingTimes_ms.Length);
        }
      theOutput.m_DrillingTimes_ms = null;
      if (theInput.m_DrillingTimes_ms != null)
        if (theInput.m_DrillingTimes_ms.Length > 0)
        {
          theOutput.m_DrillingTimes_ms = new double[theInput.m_DrillingTimes_ms.Length];
          Array.Copy(theInput.m_DrillingTimes_ms, theOutput.m_DrillingTimes_ms, theInput.m_DrillingTimes_ms.Length);
        }

      theOutput.m_MillingTimes_ms = null;
      if (theInput.m_MillingTimes_ms != null)
        if (theInput.m_MillingTimes_ms.Length > 0)
        {
          theOutput.m_MillingTimes_ms = new double[theInput.m_MillingTimes_ms.Length];
          Array.Copy(theInput.m_MillingTimes_ms, theOutput.m_MillingTimes_ms, theInput.m_MillingTimes_ms.Length);
        }
      // This field is assigned directly, with no DeepCopy call, unlike the Point3D and nested
      // settings fields.
      theOutput.m_ConnectionInfo = theInput.m_ConnectionInfo;
      theOutput.m_Language = theInput.m_Language;
      theOutput.m_CameraFocusDistanceToSurface_mm = theInput.m_CameraFocusDistanceToSurface_mm;
      // A null input stays null in the output. Otherwise the value returned by Point3D.DeepCopy is
      // cast back to Point3D and stored.
      theOutput.m_ScaledResolution_mm = null;
      if (theInput.m_ScaledResolution_mm != null)
        theOutput.m_ScaledResolution_mm = (Point3D) theInput.m_ScaledResolution_mm.DeepCopy();

      theOutput.m_TimeToStabilizeLaser_ms = theInput.m_TimeToStabilizeLaser_ms;
      theOutput.m_AdditionalMillDrillThroughDepth_mm = theInput.m_AdditionalMillDrillThroughDepth_mm;
      // These locals only pass the input value through to the output field; nothing is converted.
      var timeToStabilize_ms = theInput.m_TimeToStabilize_ms;
      theOutput.m_TimeToStabilize_ms = timeToStabilize_ms;
      theOutput.m_MaxRotation_rpm = theInput.m_MaxRotation_rpm;
      var defaultMotorRotationDrill_rpm = theInput.m_DefaultMotorRotationDrill_rpm;
      theOutput.m_DefaultMotorRotationDrill_rpm = defaultMotorRotationDrill_rpm;
      var defaultMotorRotationMill_rpm = theInput.m_DefaultMotorRotationMill_rpm;
      theOutput.m_DefaultMotorRotationMill_rpm = defaultMotorRotationMill_rpm;
      theOutput.m_DefaultRotationForCurrentTool_rpm = theInput.m_DefaultRotationForCurrentTool_rpm;
      theOutput.m_ExecutedSetUpSteps = theInput.m_ExecutedSetUpSteps;
      theOutput.m_SerialNumber = theInput.m_SerialNumber;
      // The load-success flag is copied as well, so a clone reports the same loaded-from-file
      // state as its source.
      theOutput.m_HasBeenSuccesfullyLoadedFromFile = theInput.m_HasBeenSuccesfullyLoadedFromFile;
      theOutput.m_FreeDriveHeight_mm = theInput.m_FreeDriveHeight_mm;
      theOutput.m_TableHeightLevel_mm = theInput.m_TableHeightLevel_mm;
      theOutput.m_ReferenceHole_LastDrilled1stHole_mm = theInput.m_ReferenceHole_LastDrilled1stHole_mm;
      theOutput.m_ReferenceHole_LastDrilled2ndHole_mm = theInput.m_ReferenceHole_LastDrilled2ndHole_mm;
      theOutput.m_ToolMagazineChangeHeight_mm = theInput.m_ToolMagazineChangeHeight_mm;
      theOutput.m_ToolMagazineMaxChangeHeight_mm = theInput.m_ToolMagazineMaxChangeHeight_mm;
      theOutput.m_CurrentToolZHub_mm = theInput.m_CurrentToolZHub_mm;
      theOutput.m_IsDepthLimiterMounted = theInput.m_IsDepthLimiterMounted;
      theOutput.m_PenDownVelocity_mm = theInput.m_PenDownVelocity_mm;
      theOutput.m_ToolExchangeDropAdditionalHeight = theInput.m_ToolExchangeDropAdditionalHeight;
      theOutput.m_ToolExchangeAdditionalDownward_mm = theInput.m_ToolExchangeAdditionalDownward_mm;
      theOutput.m_ToolExchange_UseAdjustmentForLongTools = theInput.m_ToolExchange_UseAdjustmentForLongTools;
      theOutput.m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = theInput.m_ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
      theOutput.m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = theInput.m_ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
      theOutput.m_ToolExchangePickUpOffsetForRefHole_mm = theInput.m_ToolExchangePickUpOffsetForRefHole_mm;
      theOutput.m_ToolExchangePickUpOffsetForDrillingTools_mm = theInput.m_ToolExchangePickUpOffsetForDrillingTools_mm;
      theOutput.m_Manual60DegAdjustment = theInput.m_Manual60DegAdjustment;
      theOutput.m_DispenseTime_ms = theInput.m_DispenseTime_ms;
      theOutput.m_DispenseWaitTimeBeforePenUp_ms = theInput.m_DispenseWaitTimeBeforePenUp_ms;
      theOutput.m_KeepAliveSendIntervall_s = theInput.m_KeepAliveSendIntervall_s;
      theOutput.m_KeepAliveTime_s = theInput.m_KeepAliveTime_s;
      theOutput.m_CommandTimeout_ms = theInput.m_CommandTimeout_ms;
      // The memory address and init string are copied as they are; nothing here interprets or
      // checks them.
      theOutput.m_MemoryAddressForToolState = theInput.m_MemoryAddressForToolState;
      theOutput.m_InitString = theInput.m_InitString;
      theOutput.m_ToolExchangeManualPosition_mm = null;
      if (theInput.m_ToolExchangeManualPosition_mm != null)
        theOutput.m_ToolExchangeManualPosition_mm = (Point3D) theInput.m_ToolExchangeManualPosition_mm.DeepCopy();

      // The ref pattern: the output's current object goes to the helper by ref, the helper may
      // fill or replace it, and whatever comes back is stored in the output field.
      Auxiliaries.LifeTimeCounting.LifeTimeCountingData ldata = theOutput.m_LifeTimeData;
      LifeTimeCountingData.DeepCopy(theInput.m_LifeTimeData, ref ldata);
      theOutput.m_LifeTimeData = ldata;

      GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting.LifeTimeCountingData data = theOutput.m_LifeTimeData;
      LifeTimeCountingData.DeepCopy(theInput.m_LifeTimeData, ref data);
      theOutput.m_LifeTimeData = data;
      // The depth limiter, dispenser, machine synchronization, warm-up and laser groups below use
      // the same ref pattern as the lifetime data.
      PritalioSettings_DepthLimiter depthlimits = theOutput.m_DepthLimiterSettings;
      PritalioSettings_DepthLimiter.DeepCopy(theInput.m_DepthLimiterSettings, ref depthlimits);
      theOutput.m_DepthLimiterSettings = depthlimits;
      // These two values are read through the input's SettingsFile and TLSFile properties and
      // written to the output's backing fields.
      theOutput.m_SettingsFile = theInput.SettingsFile;
      theOutput.m_TLSFile = theInput.TLSFile;

      PritalioSettings_Dispenser dispenser = theOutput.m_DispenserSettings;
      PritalioSettings_Dispenser.DeepCopy(theInput.m_DispenserSettings, ref dispenser);
      theOutput.m_DispenserSettings = dispenser;
      PritalioSettings_ToolExchange toolexchange = theOutput.m_ToolExchangeSettings;
      PritalioSettings_ToolExchange.DeepCopy(theInput.m_ToolExchangeSettings, ref toolexchange);
      theOutput.m_ToolExchangeSettings = toolexchange;
      // The out pattern: the output's existing magazine is not passed in. The helper supplies the
      // value that replaces it, and the milling width adjuster ramp below is handled the same way.
      ToolHolderMagazine magazine;
      ToolHolderMagazine.DeepCopy(theInput.m_ToolHolderMagazine, out magazine);
      theOutput.m_ToolHolderMagazine = magazine;
      PritalioSettings_AdjusterRamp ramp;
      PritalioSettings_AdjusterRamp.DeepCopy(theInput.m_MillingWidthAdjusterConfig, out ramp);
      theOutput.m_MillingWidthAdjusterConfig = ramp;
      PritalioSettings_MachineSynchronization synchronization = theOutput.m_MachineSynchronization;
      PritalioSettings_MachineSynchronization.DeepCopy(theInput.m_MachineSynchronization, ref synchronization);
      theOutput.m_MachineSynchronization = synchronization;
      PritalioSettings_WarmUpInfo warmUp = theOutput.m_WarmUpInfo;
      PritalioSettings_WarmUpInfo.DeepCopy(theInput.m_WarmUpInfo, ref warmUp);
      theOutput.m_WarmUpInfo = warmUp;
      PritalioSettings_Laser laser = theOutput.m_LaserSettings;
      PritalioSettings_Laser.DeepCopy(theInput.m_LaserSettings, ref laser);
      theOutput.m_LaserSettings = laser;
    }

    /// <summary>
    /// The parameters are typed as object and each assignment casts both to Settings. A
    /// non-Settings argument throws InvalidCastException on the first line, before any field is
    /// copied. Travel speeds, accelerations and their limits, tool exchange velocities, the
    /// pen-down trajectory velocity, per-axis backlash, the minimum corner angle and the Z
    /// depth-adjusting velocity are copied as plain values.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void deepCopyMovementValues(object theInput, object theOutput)
    {
      ((Settings) theOutput).m_JumpSpeedXY_mm_s = ((Settings) theInput).m_JumpSpeedXY_mm_s;
      ((Settings) theOutput).m_JumpSpeedZ_mm_s = ((Settings) theInput).m_JumpSpeedZ_mm_s;
      ((Settings) theOutput).m_JumpSpeedZ2_mm_s = ((Settings) theInput).m_JumpSpeedZ2_mm_s;
      ((Settings) theOutput).m_AxisAccelerationXY_m_s = ((Settings) theInput).m_AxisAccelerationXY_m_s;
      ((Settings) theOutput).m_AxisAccelerationZ_m_s = ((Settings) theInput).m_AxisAccelerationZ_m_s;
      ((Settings) theOutput).m_AxisAccelerationZ2_m_s = ((Settings) theInput).m_AxisAccelerationZ2_m_s;
      ((Settings) theOutput).m_AxisAccelerationPenDownXY_m_s = ((Settings) theInput).m_AxisAccelerationPenDownXY_m_s;
      ((Settings) theOutput).m_AxisAccelerationPenDownLaserXY_m_s = ((Settings) theInput).m_AxisAccelerationPenDownLaserXY_m_s;
      ((Settings) theOutput).m_MaxAxisAccelerationXY_m_s = ((Settings) theInput).m_MaxAxisAccelerationXY_m_s;
      ((Settings) theOutput).m_MaxAxisAccelerationZ_m_s = ((Settings) theInput).m_MaxAxisAccelerationZ_m_s;
      ((Settings) theOutput).m_ToolExchangeVelocityXY_mm_s = ((Settings) theInput).m_ToolExchangeVelocityXY_mm_s;
      ((Settings) theOutput).m_ToolExchangeVelocityZ_mm_s = ((Settings) theInput).m_ToolExchangeVelocityZ_mm_s;

      ((Settings) theOutput).m_TrajectoryVelocity_PenDown_mm_s = ((Settings) theInput).m_TrajectoryVelocity_PenDown_mm_s;
      ((Settings) theOutput).m_BacklashX_mm = ((Settings) theInput).m_BacklashX_mm;
      ((Settings) theOutput).m_BacklashY_mm = ((Settings) theInput).m_BacklashY_mm;
      ((Settings) theOutput).m_BacklashZ_mm = ((Settings) theInput).m_BacklashZ_mm;
      ((Settings) theOutput).m_MinAngleForCorneredMovements_deg = ((Settings) theInput).m_MinAngleForCorneredMovements_deg;
      ((Settings) theOutput).m_MillingDepthAdjustingVelocityZ_mm_s = ((Settings) theInput).m_MillingDepthAdjustingVelocityZ_mm_s;
    }
    #endregion
  }
}
