using System.Windows;

using GALDELIO.Core.Client.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.LEDs;
using GALDELIO.Machines.Pritalio.Auxiliaries.PenController;
using GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor;
using GALDELIO.Machines.Pritalio.Auxiliaries.StatusLight;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolLifeCalculation;
using GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner;
using GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureController;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Communication;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;
using GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers;


namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// Common class for all pritalios based on the SMCU2 board.
    /// This involves: S62
    /// </summary>
    public abstract class SPritalio_SMCU2 : Pritalio_SMCU2
    {
        /// <summary>
        /// Returns the config path to be used on the machine according to the machine type.
        /// </summary>
        /// <returns>The corresponding path and filename with filter information for the SMCU.</returns>
        protected override abstract string getConfigPath();


        /// <summary>
        /// Tells us whether the zAxis has an additional z hub or not.
        /// </summary>
        protected abstract bool hasZ1Axis { get; }


        /// <summary>
        /// Creates and initializes the instance of the pritalio.
        /// </summary>
        protected SPritalio_SMCU2()
        {
            
        }

        
        /// <summary>
        /// Initializes all the machine specific movement values of the machine.
        /// </summary>
        protected override void initDefaultMovementValues()
        {
            // Creates a fresh values object on every call, so nothing set by the base class
            // survives; all seven values below must be set here or they keep the defaults of
            // DefaultMovementValues.
            m_DefaultMovementValues = new DefaultMovementValues();
            // XY jumps run at 110 mm/s against 20 mm/s for Z, so Z moves are the slower part of a
            // jump.
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 110.0;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 20.0;
            m_DefaultMovementValues.AxisAccelerationXY_m_s = 2.0;
            // Acceleration with the pen down is a fifth of the free XY acceleration (0.4 against
            // 2.0 m/s²).
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 1.0;
            // Pen-down travel runs at 40 mm/s, twice the 20 mm/s pen-down velocity set next.
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 40.0;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 20.0;
        }


        /// <summary>
        /// True if calibration operation needs to be confirmed with key.
        /// </summary>
        public override bool RequiresCalibrationWithKey
        {
            get { return true; }
        }


        /// <summary>
        /// Creates the initial objects for the Pritalio.
        /// </summary>
        protected override Result initMachineComponent_ZAxis()
        {
            // Every machine on this board gets the same HX60 Z axis; a model with a different Z
            // axis has to override this method.
            m_ZAxis = new ZAxis_SMCU2_HX60_S(this);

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
            // Assumes limit switches on all axes; compare with the S43, which needs a fixed range
            // because its switches do not cover every axis.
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
            // The tool box does not move on these machines, so tool positions are fixed places in
            // the machine frame.
            m_ToolBox = new GALDELIO.Machines.Pritalio.Auxiliaries.ToolBoxControlling.ToolBox_NotMovable(this);

            return Result.OK;
        }


        /// <summary>
        /// The height difference between focus and non-focus when focusing is used.
        /// </summary>
        internal override double CameraFocusHeightDifference_mm
        {
            get { return 25.0; }
        }

        /// <summary>
        /// The type of available mirroring axis for the Pritalio.
        /// </summary>
        public override MirroringAxisType MirroringAxis
        {
            get { return MirroringAxisType.XAxis; }
        }

        /// <summary>
        /// Sets the components for the pen in the Pritalio.
        /// </summary>
        protected override Result initMachineComponent_Pen()
        {
            m_Pen = new Pen_SMCU2_S(this);

            return Result.OK;
        }


        /// <summary>
        /// Sets the components for the pressure in the Pritalio.
        /// </summary>
        protected override Result initMachineComponent_Pressure()
        {
            // No pressure controller here, which matches UsePneumaticPressure = false in the S62
            // settings.
            m_Pressure = new Pressure_None(this);

            return Result.OK;
        }


        /// <summary>
        /// The count of tool positions available on the Pritalio.
        /// </summary>
        public override int MaxToolPositions
        {
            get { return 10; }
        }


        /// <summary>
        /// Returns the current tool exchange offset of the pritalio.
        /// </summary>
        /// <param name="isOffsetValidForThisMachine">Indicates whether the offset is valid for this machine or not.</param>
        /// <param name="theOffset_mm">The offset to be applied during tool exchange.</param>
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
        {
            // Reports the offset as valid with a value of 0 mm, so tool exchange runs with no
            // shift.
            isOffsetValidForThisMachine = true;
            theOffset_mm = 0.0;
        }


        /// <summary>
        /// The type of tool exchange the Pritalio supports.
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            get { return ToolExchangeType.TOPDOWN; }
        }


        /// <summary>
        /// Whether the Pritalio has a spindle motor with an camera or not.
        /// </summary>
        public override State.OptionState DefaultCameraAvailability
        {
            // Derived models may override this; the virtual machine reports INACTIVE instead.
            get { return State.OptionState.NOT_AVAILABLE; }
        }


        /// <summary>
        /// Indicates whether the Pritalio may have the requested axis or not.
        /// </summary>
        /// <param name="theAxis">The requested axis.</param>
        /// <returns>True if the requested axis is available on the machine.</returns>
        internal override bool HasAxis(Axis theAxis)
        {
            // X, Y and Z always exist. Z1 depends on the derived class, and any other axis is
            // reported missing.
            switch (theAxis)
            {
                case Axis.X:
                case Axis.Y:
                case Axis.Z:
                    return true;
                case Axis.Z1:
                    // Each subclass must supply hasZ1Axis; the S62 returns false.
                    return hasZ1Axis;
                default:
                    return false;
            }
        }
    }
}
