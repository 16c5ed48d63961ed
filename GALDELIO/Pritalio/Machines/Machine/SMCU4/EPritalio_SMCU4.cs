using System;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using static GALDELIO.Core.Client.IContracts.Enumerations.Result;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    public abstract class EPritalio_SMCU4 : Pritalio_SMCU4
    {
        #region constructor

        /// <summary>
        ///     Internal ctor.
        /// </summary>
        internal EPritalio_SMCU4()
        {
        }

        #endregion constructor

        #region override PM3 methods specific

        /// <summary>
        ///     True = Device offers a standby mode (spindle tacho OFF)
        /// </summary>
        public override bool SupportsStandby
        {
            get { return false; }
        }

        /// <summary>
        ///     EPritalio does not support a keep alive switch
        /// </summary>
        public override Result KeepAliveSwitch(bool theSwitch)
        {
            // No keep alive switch; the request is accepted as a success so callers continue.
            return Result.Ok;
        }

        /// <summary>
        ///     Z-Position for milling the reference hole (in mm).
        /// </summary>
        public override double ReferenceHoleDepth_mm
        {
            // The reference hole is milled to a depth of 4.5 mm.
            get { return 4.5; }
        }

        /// <summary>
        ///     Radius of the head collar (position of second Z-axis limit switch).
        ///     -1 means that there is no head collar. Radius is in mm.
        /// </summary>
        public override double HeadRadius_mm
        {
            // Head collar radius of 15 mm, which places the second Z limit switch.
            get { return 15; }
        }

        /// <summary>
        ///     True if the machine can shutter the laser beam with a shutter which looks like horizontal stripes.
        /// </summary>
        public override bool HasReferenceHoleStripes
        {
            get { return false; }
        }

        /// <summary>
        ///     initializes the milling spindle
        /// </summary>
        protected override Result initMachineComponent_SpindleMotor()
        {
            m_SpindleMotor = new SpindleMotor_SMCU4(this);
            return Result.Ok;
        }

        /// <summary>
        ///     initializes the status light feedback channel
        /// </summary>
        protected override Result initMachineComponent_StatusLight()
        {
            // No status light exists, so a placeholder keeps the light channel non-null.
            m_StatusLight = new StatusLight_None(this);
            return Result.Ok;
        }

        /// <summary>
        ///     True = There is a camera mounted on a z-axis
        /// </summary>
        public override AxisID ZAxisWithCamera
        {
            // The camera sits on the second Z axis.
            get { return AxisID.Z2; }
        }

        /// <summary>
        ///     initialize the default movement values (needed for jogging and default trajectory settings)
        /// </summary>
        protected override void initDefaultMovementValues_MachineSpecific()
        {
            m_DefaultMovementValues.AxisAccelerationXY_m_s = 1;
            // XY acceleration is reduced to 0.4 with the pen down, against 1 for free moves.
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 1;
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 50;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 20;
            // -1 is set for the Z depth-adjust and tool exchange velocities, which this machine
            // gives no value for.
            m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s = -1;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 20;
            m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s = -1;
            m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s = -1;
            // Pen-down trajectory velocity (40 mm/s) is twice the pen-down plunge velocity (20
            // mm/s).
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 40;
        }

        protected override Result initMachineComponent_Cover()
        {
            // The machine has no cover switch, so a placeholder cover is installed.
            m_Cover = new Cover_None(this, false);
            return Result.Ok;
        }

        /// <summary>
        ///     initializes the tool clamp controller
        /// </summary>
        /// <returns></returns>
        protected override Result initMachineComponent_ToolClamp()
        {
            // Manual tool exchange, so no clamp hardware is driven.
            m_Clamp = new ToolClampNone(this);
            return Result.Ok;
        }

        /// <summary>
        ///     initializes the range controller
        /// </summary>
        protected override Result initMachineComponent_AxisRanges()
        {
            // Axis range limits of 300 x 315 x 9 mm; the XY values cover the 230 x 315 mm working
            // area and the 300 mm pause Y.
            m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this,

                new Point3D(
                    300,
                    315,
                    9)
                );
            return Result.Ok;
        }

        /// <summary>
        ///     Get the frame of the substrate raw size in the Xpert coordinate system in mm
        /// </summary>
        internal override Rect3D DefaultSoftFrame_mm
        {
            // Default substrate frame of 230 x 315 mm in XY with 10 mm height; it matches the
            // working area without vacuum table set below.
            get { return new Rect3D(0, 230, 0, 315, 0, 10); }
        }

        /// <summary>
        ///     initializes the settings for this device with default values
        /// </summary>
        /// <param name="theSettings"></param>
        protected override void initDefaultSettingsForMachine(
            Settings theSettings
            )
        {
            // Null settings are skipped so the defaults are only applied to an existing object.
            if (theSettings == null)
                return;

            theSettings.UsePneumaticPressure = false;
            // Pause position at X 0, Y 300, Z 0; SafeStateForSwitchingOffPosition returns it when
            // set.
            theSettings.Dimensions.PausePosition_mm = new Point3D(0, 300, 0);
            theSettings.ToolExchangeManualPosition_mm = new Point3D(0, 0, 0);
            theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(0, 230, 0, 315);
            // All -1 because IsVacuumTableMounted is set to false just below.
            theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(-1, -1, -1, -1);
            theSettings.IsVacuumTableMounted = false;
            // Command timeout of 10000 ms, i.e. 10 seconds.
            theSettings.CommandTimeout_ms = 10000;
        }

        /// <summary>
        ///     True = Device has a dispenser
        /// </summary>
        public override bool SupportsDispenser
        {
            get { return false; }
        }

        /// <summary>
        ///     Whether an axis has to be mirrored in PCB_MOVE processing or mirror can be done by negative numbers in function
        /// TOOL_IN or TOOL_OUT
        /// </summary>
        public override MirroringAxisType MirroringAxis
        {
            // Mirroring is done on the Y axis.
            get { return MirroringAxisType.YAxis; }
        }

        /// <summary>
        ///     Maximum number of toolpositions
        /// </summary>
        public override int MaxToolPositions
        {
            // Up to 32 tool positions.
            get { return 32; }
        }

        /// <summary>
        ///     Size of the tool exchange offset between milling tool and laser tool. The value is in mm.
        ///     Has to be 0 for machines without circular tool exchange.
        /// </summary>
        public override void GetToolExchangeOffset(
            ref bool isOffsetValidForThisMachine,
            ref double theOffset_mm
            )
        {
            // Reported as invalid with a zero offset, because tool exchange is manual.
            isOffsetValidForThisMachine = false;
            theOffset_mm = 0;
        }

        /// <summary>
        ///     Information whether this machine does a manual or automatic tool exchange.
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            get { return ToolExchangeType.MANUAL; }
        }

        /// <summary>
        ///     True = the spindle has to warmed up
        /// </summary>
        public override bool NeedsSpindleWarmUp
        {
            get { return false; }
        }

        internal override Point4D SafeStateForSwitchingOffPosition
        {
            get
            {
                // Without settings there is no pause position or frame to read, so the origin is
                // returned.
                if (m_Settings == null)
                    return new Point4D(0, 0, 0);

                // Fallback order is pause position, then the far XY corner of the soft frame at Z
                // 0, then the origin; the first non-null source wins.
                if (m_Settings.Dimensions.PausePosition_mm != null)
                    return new Point4D(m_Settings.Dimensions.PausePosition_mm.X, m_Settings.Dimensions.PausePosition_mm.Y, m_Settings.Dimensions.PausePosition_mm.Z);

                // Uses the soft frame's XMax and YMax, e.g. the default frame gives (230, 315, 0).
                if (m_Settings.Dimensions.SoftFrame_mm != null)
                    return new Point4D(m_Settings.Dimensions.SoftFrame_mm.XMax,
                        m_Settings.Dimensions.SoftFrame_mm.YMax,
                        0);

                return new Point4D(0, 0, 0);
            }
        }

        /// <summary>
        ///     Returns true, if the machine has an automatic tool exchange.
        /// </summary>
        public override bool HasAutoToolExchange
        {
            get { return false; }
        }

        /// <summary>
        ///     Returns the packing position of the head in external coordinates (mm)
        ///     Wenn (-1,-1,-1) wird das Packing übersprungen
        /// </summary>
        public override Point3D PackingPosition_mm
        {
            get
            {
                if (m_Settings != null
                    && m_Settings.Dimensions.SoftFrame_mm != null
                    && m_Settings.Dimensions.SoftFrame_mm.XMax > 0
                    && m_Settings.Dimensions.SoftFrame_mm.YMax > 0)
                {
                    // Packing parks the head at the centre of the soft frame at Z 0, e.g. a 230 x
                    // 315 frame gives (115, 157.5, 0).
                    return new Point3D(
                        m_Settings.Dimensions.SoftFrame_mm.XMax / 2d,
                        m_Settings.Dimensions.SoftFrame_mm.YMax / 2d,
                        0);
                }

                // Sentinel (-1,-1,-1) tells callers to skip packing; returned when there are no
                // settings, no soft frame, or a frame whose XMax or YMax is not positive.
                return new Point3D(-1, -1, -1);
            }
        }

        /// <summary>
        ///     Returns the later given initial warm up needed time of the spindle motor.
        /// </summary>
        protected override TimeSpan getInitialWarmUpNeededTime()
        {
            // A negative duration of one second, consistent with NeedsSpindleWarmUp returning
            // false.
            return new TimeSpan(0, 0, -1);
        }

        #endregion override PM3 methods specific
    }
}
