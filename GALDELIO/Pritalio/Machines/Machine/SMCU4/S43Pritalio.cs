using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Device;
using DeviceError;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
  /// <summary>
  ///   Class of a Pritalio S43.
  /// </summary>
  [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1516:ElementsMustBeSeparatedByBlankLine", Justification = "Reviewed. Suppression is OK here.")]
  public sealed class S43Pritalio : SPritalio_SMCU4
  {
    /// <summary>
    ///   Initializes a new instance of the S43Pritalio class
    /// </summary>
    internal S43Pritalio()
    {
    }

    /// <summary>
    ///   Initializes the default movement values. It depends on the specific machine type.
    /// </summary>
    protected override void initDefaultMovementValues_MachineSpecific()
    {
      // Must be constant, because of parser backcompatibility
      m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 100;
      // The pen-down plunge speed (30 mm/s) is lower than the pen-down trajectory speed (100
      // mm/s). It equals the Z jump speed.
      m_DefaultMovementValues.PenDownVelocity_mm_s = 30;

      // Pen-down XY acceleration is 0.4, below the 1 used for free XY and Z moves, going by the
      // member names' units.
      m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
      m_DefaultMovementValues.AxisAccelerationXY_m_s = 1;
      m_DefaultMovementValues.AxisAccelerationZ_m_s = 1;
      m_DefaultMovementValues.JumpSpeedXY_mm_s = 105;
      m_DefaultMovementValues.JumpSpeedZ_mm_s = 30;
    }

    /// <summary>
    ///   Initializes the machine accepted components.
    /// </summary>
    /// <returns>Returns a result code indicating the success of the method call.</returns>
    protected override Result initMachineComponent_Cover()
    {
      m_Cover = new Auxiliaries.CoverSwitches.Cover_SMCU4(((PritalioController)this), false);
      return Result.SUCCESS;
    }

    /// <summary>
    ///   Turns the power switch on or off.
    /// </summary>
    /// <param name="theSwitch">False == Activate switch; True == Deactivate switch. </param>
    /// <returns><see cref="Result.SUCCESS" /> if the activation of the switch is successful.</returns>
    public override Result KeepAliveSwitch(bool theSwitch)
    {
      // The argument is ignored and no switch is touched. The call always reports success.
      return Result.SUCCESS;
    }

    /// <summary>
    ///   Gets a value indicating whether the device supports switching into standby mode.
    /// </summary>
    public override bool SupportsStandby
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    ///   Initializes the machine accepted components.
    /// </summary>
    /// <returns>Returns a result code indicating the success of the method call. </returns>
    protected override Result initMachineComponent_CameraLight()
    {
      m_CameraLight = new CameraLight_SMCU4(this);
      return Result.SUCCESS;
    }

    /// <summary>
    ///   Inits the machine component containing the axis range.
    /// </summary>
    /// <returns>Returns a result code indicating the success of the method call.</returns>
    protected override Result initMachineComponent_AxisRanges()
    {
      // The Z of 30.5 is the same as the soft frame's Z value. X and Y are both 330 here, while
      // the soft frame and the pause position use 325 for Y.
      m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(330.0, 330.0, 30.5));
      return Result.SUCCESS;
    }

    /// <summary>
    ///   Type of the spindle motor: this is unknown if type can changed between boards
    /// </summary>
    public override SpindleType SpindleMotorType
    {
      get
      {
        return SpindleType.SKM65_24;
      }
    }

    /// <summary>
    ///   Gets a value indicating whether the machine has a camera available.
    /// </summary>
    /// <value><c>true</c> if this instance has camera available; otherwise, <c>false</c>.</value>
    public override OptionState DefaultCameraAvailability
    {
      get
      {
        return OptionState.FORCEDMISSING;
      }
    }

    /// <summary>
    ///   Gets the maximum number of tools.
    /// </summary>
    /// <value>Count of tools.</value>
    public override int MaxToolPositions
    {
      get
      {
        // 32 tool positions are reported even though tool exchange is manual and no tool clamp is
        // present.
        return 32;
      }
    }

    /// <summary>
    ///   Gets the type of the tool exchange.
    /// </summary>
    /// <value>
    ///   There is a manual tool exchange for the Pritalio E25, Pritalio E33, Pritalio S43 and Pritalio S63.
    ///   There is a auto tool exchange for the Pritalio S103 and Pritalio S104.
    /// </value>
    public override ToolExchangeType TypeOfToolExchange
    {
      get
      {
        return ToolExchangeType.MANUAL;
      }
    }

    /// <summary>
    ///   Gets the pritalio s43 as a value for the SN.
    /// </summary>
    public override int TypeNumberForSN
    {
      get
      {
        return 4;
      }
    }

    /// <summary>
    ///   Gets the machine type.
    /// </summary>
    public override PritalioTypes MachineType
    {
      get
      {
        return PritalioTypes.S43;
      }
    }

    /// <summary>
    ///   Gets the short name of the machine.
    /// </summary>
    public override string ShortMachineName
    {
      get
      {
        return "S43";
      }
    }

    /// <summary>
    ///   Checks the device type.
    /// </summary>
    /// <returns><see cref="Result.SUCCESS" /> is successful. <see cref="Result.DEVICEPRODUCTMISMATCH" /> if it is an other
    ///   machine.</returns>
    public override Result CheckDeviceType()
    {
      // Pritalio 43/45
      if (m_DeviceInfo.ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.S43)
      {
        // Only an exact match with the S43 description is accepted. Every other connected type is
        // a mismatch.
        return Result.SUCCESS;
      }
      else
      {
        return Result.DEVICEPRODUCTMISMATCH;
      }
    }

    /// <summary>
    ///   Gets the tool exchange offset.
    /// </summary>
    /// <param name="isOffsetValidForThisMachine">if set to <c>true</c> [is offset valid for this machine].</param>
    /// <param name="theOffset_mm">The offset_mm.</param>
    public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
    {
      // Always marks the offset as not valid for this machine. The zero is only returned so that
      // the ref value is defined.
      isOffsetValidForThisMachine = false;
      theOffset_mm = 0.00;
    }

    #region default values

    /// <summary>
    ///   Gets the default soft frame for HW version G11.
    /// </summary>
    internal override Rect3D DefaultSoftFrame_mm
    {
      get
      {
        // These X and Y values match the pause position's X and Y (330, 325). The Z value of 30.5
        // matches the Z range given to the axis range component. Change them together.
        return new Rect3D(0.0, 330.0, 0.0, 325.0, 0.0, 30.5);
      }
    }

    /// <summary>
    ///   Initializes the default settings for execution.
    /// </summary>
    /// <remarks>Only sets values, that depends on machine type; others are set in base method</remarks>
    /// <param name="theSettings"> The settings. </param>
    protected override void initDefaultSettingsForMachine(Settings theSettings)
    {
      // A null settings object is ignored without error, and no machine defaults are applied.
      if (theSettings == null)
      {
        return;
      }

      // The same default area is used with and without a vacuum table, so mounting the table does
      // not change the working area on this model.
      theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = GetDefaultWorkingArea(PritalioTypes.S43);
      theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = GetDefaultWorkingArea(PritalioTypes.S43);
      // Sits on the X and Y values of the soft frame at Z 0. If the frame shrinks, this point must
      // stay inside it.
      theSettings.Dimensions.PausePosition_mm = new Point3D(330, 325, 0);
      theSettings.FreeDriveHeight_mm = 2.0;
      theSettings.Material.MaterialThickness_mm = 1.55;

      theSettings.Dimensions.UnderlayPlateThickness_mm = 2.0;
      theSettings.Dimensions.SinterPlateThickness_mm = 5.0;
      theSettings.Dimensions.VacuumTableBaseThickness_mm = -1.0;

      theSettings.Dimensions.HomePosition_NoVacuumTable_mm = DefaultHomePosition_NoVacuumTable_mm;
      theSettings.Dimensions.HomePosition_WithVacuumTable_mm = DefaultHomePosition_WithVacuumTable_mm;
      // Defaults assume no vacuum table, so the no-table home position and working area apply
      // first.
      theSettings.IsVacuumTableMounted = false;

      theSettings.MaxRotation_rpm = 40000; // Max. of 40000 for the S43
      theSettings.TableHeightLevel_mm = 24.0;
      // Default Z hub of the current tool is 1.0 mm, as the member name gives.
      theSettings.CurrentToolZHub_mm = 1.0;

      // This model runs without pneumatic pressure by default.
      theSettings.UsePneumaticPressure = false;

      // Resets the synchronization data to zero and empty strings, so no synchronization is set by
      // default.
      theSettings.MachineSynchronization.SetData(0, string.Empty, string.Empty);

      // 10000 ms gives a 10 s command timeout.
      theSettings.CommandTimeout_ms = 10000;
      // 20000 ms gives a 20 s wait after switching the spindle off.
      theSettings.SpindleSwitchOffWait_ms = 20000;

      // Manual tool exchange happens at the machine origin.
      theSettings.ToolExchangeManualPosition_mm = new Point3D(0.0, 0.0, 0.0);
    }

    /// <summary>
    ///   Initializes the possible initial positioning/set up steps.
    /// </summary>
    protected override void initPossibleSetUpSteps()
    {
      // step "Begin" is set from base class, here only machine specific steps
      initCommonSetUpSteps();
      // These assignments come after initCommonSetUpSteps so that they override whatever it set
      // for the same steps. Calling it afterwards would undo them.
      m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = false;
      m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = false;

      // Calibration steps
      m_PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
      m_PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;

      m_PossibleSetUpSteps[SetUpSteps.CheckCameraOffset] = true;
      m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = true;
      m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = false;
      m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = false;
    }

    /// <summary>
    ///   Determines whether a setup step is necessary for the machine type(device).
    /// </summary>
    /// <param name="theStep">The setup step.</param>
    /// <returns>
    ///   <c>true</c> if the machine type necessary the specified setup step; otherwise, <c>false</c>.
    /// </returns>
    protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
    {
      // Always false for every step, whatever is passed. The steps a machine needs are decided in
      // the base class.
      return false; // no necessary step, initialized in Pritalio base class
    }


    /// <summary>
    ///   Gets a value indicating whether [supports dispenser].
    /// </summary>
    public override bool SupportsDispenser
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    ///   Gets a value indicating whether this instance has automatic tool exchange.
    /// </summary>
    /// <value><c>true</c> if this instance has automatic tool exchange; otherwise, <c>false</c>.</value>
    public override bool HasAutoToolExchange
    {
      get
      {
        return false;
      }
    }
    #endregion

    /// <summary>
    ///   Inits the machine component for the tool clamp.
    /// </summary>
    /// <returns>Returns a result code indicating the success of the method call.</returns>
    protected override Result initMachineComponent_ToolClamp()
    {
      // This model has no tool clamp. ToolClampNone stands in so that the clamp reference is still
      // set.
      m_Clamp = new ToolClampNone(this);
      return Result.SUCCESS;
    }

    /// <summary>
    ///   Gets the warm up needed time for initial boot process
    /// </summary>
    protected override TimeSpan getInitialWarmUpNeededTime()
    {
      // The constructor takes days, hours, minutes and seconds, so this is a warm-up time of 92
      // days.
      return new TimeSpan(92, 0, 0, 0);
    }
  }
}
