/*
 * Describes the E33 machine variant by overriding members of Pritalio_SMCU4 with fixed values:
 * capability flags, names, default movement values, default settings and the set of allowed set-up
 * steps. The cover, tool clamp, camera light and status light factories each attach a "None"
 * implementation bound to this machine, while the axis range factory attaches an SMCU4 range
 * controller. Only the switch-off and packing positions are computed at run time; they read
 * m_Settings and fall back to fixed points when the pause position or soft frame is missing.
 * CheckDeviceType accepts the machine only when m_DeviceInfo reports the E33 type description.
 */
#region Using-Directives

using GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Core.Client;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using System.Runtime.CompilerServices;

#endregion

namespace GALDELIO.Machines.Pritalio.Machine
{
   [System.Runtime.InteropServices.ComVisible(false)]
   public sealed class E33Pritalio : Pritalio_SMCU4
   {
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal E33Pritalio()
         : base()
      {
      }

      public override double ReferenceHoleDepth_mm
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 4.5; }
      }
      public override bool HasReferenceHoleStripes
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return false; }
      }

      /// <summary>
      /// Inits additional FastPlot values that used only for the E33 machine
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override void initDefaultMovementValues_MachineSpecific()
      {
         // XY acceleration with the pen down (0.4) is set lower than free XY acceleration (1.0),
         // and the pen-down trajectory velocity (40) is twice the pen-down velocity (20).
         this.m_DefaultMovementValues.AxisAccelerationXY_m_s = 1.0;
         this.m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
         this.m_DefaultMovementValues.AxisAccelerationZ_m_s = 1.0;

         this.m_DefaultMovementValues.JumpSpeedXY_mm_s = 50.0;
         this.m_DefaultMovementValues.JumpSpeedZ_mm_s = 20.0;

         this.m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s = (-1.0);
         this.m_DefaultMovementValues.PenDownVelocity_mm_s = 20.0;
         this.m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s = (-1.0);
         this.m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s = (-1.0);
         this.m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 40.0;
      }

      /// <summary>
      /// Inits the Cover object accordingly to the Pritalio type
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override Result initMachineComponent_Cover()
      {
         // Each component factory in this class returns OK unconditionally, because building a
         // "None" or range object here involves no device query that could fail.
         this.m_Cover = new Cover_None(this);
         return Result.OK;
      }

      /// <summary>
      /// Inits the mill clamp object accordingly to the Pritalio type
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override Result initMachineComponent_ToolClamp()
      {
         this.m_Clamp = new ToolClampNone(this);
         return Result.OK;
      }

      /// <summary>
      /// Inits the AxisRange object accordingly to the Pritalio type
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override Result initMachineComponent_AxisRanges()
      {
         this.m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(300, 300, 9));
         return Result.OK;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override Result initMachineComponent_CameraLight()
      {
         this.m_CameraLight = new CameraLightNone(this);
         return Result.OK;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override Result initMachineComponent_StatusLight()
      {
         this.m_StatusLight = new Auxiliaries.StatusLight_None(this);
         return Result.OK;
      }


      public override GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType SpindleMotorType
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.E33; }
      }

      internal override double CameraFocusHeightDifference_mm
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 0.0; }
      }

      /// <summary>
      /// Inits the default settings for the used Pritalio type
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override void initDefaultSettingsForMachine(Settings theSettings)
      {
         // A null settings object is ignored silently: nothing is initialised and no error is
         // reported to the caller.
         if (theSettings != null)
         {
            //Initialise the default settings for a new machine here ...
            theSettings.MaxRotation_rpm = 33000;

            theSettings.UsePneumaticPressure = false;
            // SafeStateForSwitchingOffPosition returns this pause position as long as it is left
            // non-null.
            theSettings.PausePosition_mm = new Point3D(0, 300, 0);
            theSettings.ToolExchangeManualPosition_mm = new Point3D(0, 0, 0);
            theSettings.WorkingArea_NoVacuumTable_mm = new Rect2D(0, 230, 0, 315);

            // The vacuum-table working area is filled with -1 in every field, which matches
            // IsVacuumTableMounted being set to false below.
            theSettings.WorkingArea_WithVacuumTable_mm = new Rect2D(-1, -1, -1, -1);
            // The first four values repeat the no-vacuum-table working area, and the last pair (0,
            // 10) adds the third dimension; PackingPosition_mm and
            // SafeStateForSwitchingOffPosition read XMax and YMax from this rectangle.
            theSettings.SoftFrame_mm = new Rect3D(0, 230, 0, 315, 0, 10);

            theSettings.IsVacuumTableMounted = false;
            theSettings.CommandTimeout_ms = 10000;
         }
      }

      public override bool SupportsDispenser
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return false; }
      }

      internal override bool HasMillingWidthAdjuster
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return false; }
      }
      public override MirroringAxisType MirroringAxis
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return MirroringAxisType.YAxis; }
      }

      /// <summary>
      /// Restores machine state.
      /// </summary>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override Result RestoreState()
      {
         // Nothing is restored for this machine; the method always reports OK.
         return Result.OK;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override Result CheckDeviceType()
      {
         // Any other reported description, whatever it is, yields InvalidDevice.
         if (m_DeviceInfo.ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.E33)
            return Result.OK;
         else
            return Result.InvalidDevice;
      }

      public override int MaxToolPositions
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 32; }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
      {
         // Because the flag is false, callers can disregard theOffset_mm; it is still set to 0.0
         // because ref parameters would otherwise keep whatever value the caller passed in.
         isOffsetValidForThisMachine = false;
         theOffset_mm = 0.0;
      }

      public override string ShortMachineName
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return "E33"; }
      }

      public override ToolExchangeType TypeOfToolExchange
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return ToolExchangeType.MANUAL; }
      }
      public override PritalioTypes MachineType
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return PritalioTypes.E33; }
      }
      public override int TypeNumberForSN
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return 3; }
      }


      public override GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState DefaultCameraAvailability
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable; }
      }

      public override bool NeedsSpindleWarmUp
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return false; }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override void initPossibleSetUpSteps()
      {
         // The common steps must be set first: the assignments below overwrite those entries, and
         // calling initCommonSetUpSteps after them could switch the steps back on.
         initCommonSetUpSteps();

         m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = false;
         m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = false;
         m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = false;
         m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = false;
         m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = false;

      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
      {
         // Returns false for every step, so no set-up step is ever reported as necessary for this
         // machine type.
         return false;
      }

      internal override Point3D SafeStateForSwitchingOffPosition
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            // With the default settings, the pause position (0, 300, 0) is returned. If the pause
            // position is null but the soft frame exists, its top corner (XMax, YMax, 0) is used
            // instead. If settings are null, or both values are null, the origin is returned.
            if (null == m_Settings || (null == m_Settings.PausePosition_mm && null == m_Settings.SoftFrame_mm))
               return new Point3D(0, 0, 0);
            else if (null == m_Settings.PausePosition_mm)
               return new Point3D(m_Settings.SoftFrame_mm.XMax, m_Settings.SoftFrame_mm.YMax, 0);
            else
               return m_Settings.PausePosition_mm;
         }
      }

      public override bool HasAutoToolExchange
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return false; }
      }

      public override Point3D PackingPosition_mm
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            //middle of working area
            if (null != m_Settings && null != m_Settings.SoftFrame_mm && m_Settings.SoftFrame_mm.XMax > 0 &&
                m_Settings.SoftFrame_mm.YMax > 0)
            {
               // Places the packing position at the centre of the soft frame at height 0; for
               // example, XMax 200 and YMax 300 give (100, 150, 0).
               return new Point3D(m_Settings.SoftFrame_mm.XMax / 2, m_Settings.SoftFrame_mm.YMax / 2, 0);
            }
            else
            {
               // This point is returned whenever settings or the soft frame are null, or when
               // either maximum is zero or negative, so callers must tell it apart from a real
               // position.
               return new Point3D(-1, -1, -1);
            }
         }
      }
   }
}
