using System.Windows;

using GALDELIO.Core.Client.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner;
using GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.LEDs;
using GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes;
using GALDELIO.Machines.Pritalio.Communication;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.PenController;
using GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor;
using GALDELIO.Machines.Pritalio.Auxiliaries.StatusLight;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolLifeCalculation;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureController;
using GALDELIO.Machines.Pritalio.Common;


namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// Represents the Pritalio S43 machine.
    /// </summary>
    public sealed class S43Pritalio : SPritalio_SMCU4
    {
        /// <summary>
        /// Creates and initializes the instance of the pritalio.
        /// </summary>
        internal S43Pritalio()
        {
            
        }


        #region Overrides

        /// <summary>
        /// Initializes all the machine specific movement values of the machine.
        /// </summary>
        protected override void initDefaultMovementValues_MachineSpecific()
        {
            // Only changes values the base class has already created; unlike the SMCU2 family,
            // this does not replace the object.
            m_DefaultMovementValues.AxisAccelerationXY_m_s = 1.0;
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 1.0;


            // Pen-down travel at 100 mm/s is far faster than the S62's 40 mm/s.
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 105;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 30;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 30;
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 100;
        }


        /// <summary>
        /// Creates the initial objects for the Pritalio.
        /// </summary>
        protected override Result initMachineComponent_Cover()
        {
            // The second argument is false, as for the S62 cover.
            m_Cover = new Cover_SMCU4(this, false);

            return Result.OK;
        }


        protected override Result initMachineComponent_CameraLight()
        {

            m_CameraLight = new CameraLightNone(this);

            return Result.OK;
        }


        /// <summary>
        /// Creates the range axis controller for the machine.
        /// </summary>
        protected override Result initMachineComponent_AxisRanges()
        {
            // The limit switches do not cover every axis, so the range is fixed at 330 × 325 ×
            // 30.5 mm; this matches SoftFrame_mm and the pause position set in the settings.
            m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(330.0, 325.0, 30.5));

            return Result.OK;
        }

        
        /// <summary>
        /// The type of spindle for the Pritalio.
        /// </summary>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType SpindleMotorType
        {
            get { return SpindleType.S_40KRPM; }
        }


        /// <summary>
        /// Whether the Pritalio has a spindle motor with an camera or not.
        /// </summary>
        public override State.OptionState DefaultCameraAvailability
        {
            get { return State.OptionState.INACTIVE; }
        }


        /// <summary>
        /// The count of tool positions available on the Pritalio.
        /// </summary>
        public override int MaxToolPositions
        {
            // 32 positions even though tool exchange is MANUAL and there is no clamp.
            get { return 32; }
        }


        /// <summary>
        /// The type of tool exchange the Pritalio supports.
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            get { return ToolExchangeType.MANUAL; }
        }


        /// <summary>
        /// Sets the number for the serial number.
        /// </summary>
        public override int TypeNumberForSN
        {
            // The S43 uses 4 as its type number in serial numbers.
            get { return 4; }
        }


        /// <summary>
        /// Returns the machine type for this machine. Is used for loading and storing depending on the type.
        /// </summary>
        public override PritalioTypes MachineType
        {
            get { return PritalioTypes.S43; }
        }

        /// <summary>
        /// The name of the machine.
        /// </summary>
        public override string ShortMachineName
        {
            get { return "S43"; }
        }


        /// <summary>
        /// Checks whether this machine is the correct type according to machine descriptions.
        /// </summary>
        /// <returns>True if it is the correct machine type.</returns>
        public override Result CheckDeviceType()
        {
            // Only an exact S43 description is accepted; any other connected type, including other
            // SMCU4 machines, gives SmcuWrongMachineType.
            PritalioTypeDescriptionsFromMachine machineType = m_DeviceInfo.ConnectedTypeDescription;

            if (machineType == PritalioTypeDescriptionsFromMachine.S43)
            {
                return Result.OK;
            }

            return Result.SmcuWrongMachineType;
        }


        /// <summary>
        /// Returns the current tool exchange offset of the pritalio.
        /// </summary>
        /// <param name="isOffsetValidForThisMachine">Indicates whether the offset is valid for this machine or not.</param>
        /// <param name="theOffset_mm">The offset to be applied during tool exchange.</param>
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
        {
            // The offset is reported as not valid, so callers must ignore theOffset_mm here.
            isOffsetValidForThisMachine = false;
            theOffset_mm = 0.0;
        }


        /// <summary>
        /// Tries to restore the machine specific lost state of the machine based on the current status.
        /// </summary>
        /// <returns>OK if state restore was successfull or an error code.</returns>
        public override Result RestoreState()
        {
            // Nothing needs restoring on this machine, so this always reports success.
            return Result.OK;
        }


        /// <summary>
        /// True if the Pritalio has a milling width adjuster.
        /// </summary>
        internal override bool HasMillingWidthAdjuster
        {
            get { return false; }
        }


        /// <summary>
        /// Initializes all machine specific settings.
        /// </summary>
        protected override void initDefaultSettingsForMachine(Settings theSettings)
        {
            // A null settings object is ignored and left as it is.
            if (theSettings != null)
            {
                theSettings.MaxRotation_rpm = 40000;
                theSettings.UsePneumaticPressure = false;
                theSettings.HomePosition_NoVacuumTable_mm = SPritalio_SMCU4.DefaultHomePosition_NoVacuumTable_mm;
                theSettings.HomePosition_WithVacuumTable_mm = SPritalio_SMCU4.DefaultHomePosition_WithVacuumTable_mm;
                theSettings.IsVacuumTableMounted = false;
                theSettings.VacuumTableHeight_mm = 14.5;
                // Clears the synchronization data to 0 and an empty string.
                theSettings.MachineSynchronization.SetData(0, string.Empty);
                theSettings.TableHeightLevel_mm = 24.0;
                theSettings.WorkingArea_WithVacuumTable_mm = SPritalio_SMCU4.DefaultWorkingArea_WithVacuumTable_mm;
                theSettings.WorkingArea_NoVacuumTable_mm = SPritalio_SMCU4.DefaultWorkingArea_NoVacuumTable_mm;
                // Same 330 × 325 × 30.5 mm limits as the fixed axis range above; change both
                // together.
                theSettings.SoftFrame_mm = new Rect3D(0.0, 330.0, 0.0, 325.0, 0.0, 30.5);

                theSettings.FreeDriveHeight_mm = 2.0;
                theSettings.UnderlayPlateThickness_mm = 2.0;
                theSettings.MaterialThickness_mm = 1.55;
                theSettings.CurrentToolZHub_mm = 1.0;
                // The pause position is the far X/Y corner of the soft frame at Z 0.
                theSettings.PausePosition_mm = new Point3D(330.0, 325.0, 0.0);
                theSettings.ToolExchangeManualPosition_mm = new Point3D(0.0, 0.0, 0.0);
                // 10 seconds.
                theSettings.CommandTimeout_ms = 10 * 1000;
            }
        }


        /// <summary>
        /// Initializes the possible setup steps for the machine.
        /// </summary>
        protected override void initPossibleSetUpSteps()
        {
            // Starts from the common steps, then turns off the steps that need a tool clamp,
            // camera, tool holders or a milling width adjuster, none of which this model has.
            initCommonSetUpSteps();
            m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = false;
            m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = false;
            m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = false;
            m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = false;
            m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = false;
        }


        /// <summary>
        /// Checks whether the setup step is possible on current machine or not.
        /// </summary>
        /// <param name="theStep">The setup step to be checked on current machine.</param>
        /// <returns>True if the step is necessary for the machine type.</returns>
        protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
        {
            // No setup step is ever necessary on this model, whatever step is asked for.
            return false;
        }

        /// <summary>
        /// Whether the Pritalio supports dispenser option or not.
        /// </summary>
        public override bool SupportsDispenser
        {
            get { return false; }
        }


        /// <summary>
        /// Whether the Pritalio supports an automatic tool exchange.
        /// </summary>
        public override bool HasAutoToolExchange
        {
            get { return false; }
        }


        protected override Result initMachineComponent_ToolClamp()
        {
            // There is no clamp, which matches manual tool exchange and HasAutoToolExchange =
            // false.
            m_Clamp = new ToolClampNone(this);

            return Result.OK;
        }
        #endregion
    }
}
