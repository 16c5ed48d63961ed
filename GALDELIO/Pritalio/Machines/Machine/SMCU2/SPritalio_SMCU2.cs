/*
 * Shared base for S-variant machines on the SMCU2 controller. It writes fixed default movement
 * values and installs the Z axis, vacuum cleaner, status light, axis ranges, startup, tool box,
 * pen and pressure components through its initMachineComponent overrides. It also answers
 * capability queries such as the number of tool positions and the tool exchange type. Concrete
 * subclasses must supply getConfigPath and hasZ1Axis, and HasAxis reads the latter.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
    public abstract class SPritalio_SMCU2 : Pritalio_SMCU2
    {
        public override bool RequiresCalibrationWithKey
        {
            get { return true; }
        }

        protected override void initDefaultMovementValues()
        {
            // A new values object is created on each call, so earlier movement values are
            // discarded before the fixed defaults are written.
            m_DefaultMovementValues = new DefaultMovementValues();
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 110;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 20;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 1;
            m_DefaultMovementValues.AxisAccelerationXY_m_s = 2;
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 40;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 20;

            // The is check matches S62PritalioVirtual and any class derived from it. Every other
            // machine leaves MinVelocityXY_mm_s at whatever the DefaultMovementValues constructor
            // sets.
            if (this is S62PritalioVirtual)
            {
                m_DefaultMovementValues.MinVelocityXY_mm_s = 0.01;
            }
        }

        protected override Result initMachineComponent_ZAxis()
        {
            // Both Z slots are filled: the main axis gets the HX60 S object and the second gets
            // ZAxis_None, so m_ZAxis1 holds an object even when hasZ1Axis is false.
            m_ZAxis = new ZAxis_SMCU2_HX60_S(this);
            m_ZAxis1 = new ZAxis_None(this);
            return Result.OK;
        }

        protected override Result initMachineComponent_VacuumCleaner()
        {
            m_VacuumCleaner = new Vacuum_SMCU2_S(this);
            return Result.OK;
        }

        protected override Result initMachineComponent_StatusLight()
        {
            m_StatusLight = new StatusLight_SMCU2(this);
            return Result.OK;
        }

        protected override Result initMachineComponent_AxisRanges()
        {
            m_AxisRanges = new AxisRanges_LimitSwitchesForAllAxes_SMCU2(this);
            return Result.OK;
        }

        protected override Result initMachineComponent_Startup()
        {
            m_Startup = new Startup_SMCU2_S(this);
            return Result.OK;
        }

        protected override Result initMachineComponent_ToolBox()
        {
            m_ToolBox = new ToolBox_NotMovable(this);
            return Result.OK;
        }

        public override MirroringAxisType MirroringAxis
        {
            get { return MirroringAxisType.NONE; }
        }

        protected override Result initMachineComponent_Pen()
        {
            m_Pen = new Pen_SMCU2_S(this);
            return Result.OK;
        }

        protected override Result initMachineComponent_Pressure()
        {
            // Uses the none pressure component, which is consistent with S62's default settings
            // turning UsePneumaticPressure off.
            m_Pressure = new Pressure_None(this);	
            return Result.OK;
        }

        public override bool SupportsRefHoleDrillingWithMillingDepthLimiter
        {
            get { return false; }
        }


        public override int MaxToolPositions
        {
            get { return 10; }
        }

        /// <summary>
        /// Overwrites both ref arguments whatever the caller passed in, marking the offset valid
        /// and setting it to 0 mm for every machine of this family.
        /// </summary>
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
        {
            isOffsetValidForThisMachine = true;
            theOffset_mm = 0;
        }

        public override ToolExchangeType TypeOfToolExchange
        {
            get { return ToolExchangeType.TOPDOWN; }
        }

        public override OptionState DefaultCameraAvailability
        {
            get { return OptionState.NotAvailable; }
        }

        /// <summary>
        /// X, Y and Z always count as present, and Z1 is delegated to the subclass's hasZ1Axis
        /// (false for S62). Any other axis ID falls out of the switch and returns false.
        /// </summary>
        internal override bool HasAxis(GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID theAxis)
        {
            switch (theAxis)
            {
                case GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.X:
                case GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.Y:
                case GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.Z:
                    return true;
                case GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.Z1:
                    return hasZ1Axis;
            }
            return false;
        }

        /// <summary>
        /// Redeclaring getConfigPath as abstract forces every concrete subclass, such as
        /// S62Pritalio, to supply its own configuration path.
        /// </summary>
        protected abstract override string getConfigPath();
        protected abstract bool hasZ1Axis { get; }
    }
}
