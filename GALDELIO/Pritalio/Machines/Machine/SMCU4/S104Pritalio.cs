
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Types;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.Machine.SMCU4;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    /// <summary>
    /// Machine model whose type check and spindle driver both target the H103 platform, while its
    /// short name is reported as S104.
    /// </summary>
    public class S104Pritalio : SX4Pritalio_SMCU4
    {
        /// <summary>
        /// Create a new PritalioPlatform instance.
        /// </summary>
        internal S104Pritalio()
            : base()
        {
        }

        /// <summary>
        /// Gets the type of device as it was stored historically.
        /// </summary>
        /// <returns></returns>
        public override PritalioTypes MachineType
        {
            get
            {
                // Reports H103 as its stored type, so anything keyed on MachineType treats this
                // model as an H103.
                return PritalioTypes.H103;
            }
        }

        /// <summary>
        /// Gets the Shortname of this machine.
        /// </summary>
        public override string ShortMachineName
        {
            get
            {
                return "S104";
            }
        }

        /// <summary>
        /// Gets the default working area in mm.
        /// </summary>
		public static Rect2D DefaultWorkingArea_NoVacuumTable_mm
        {
            get
            {
                // Same rectangle as the vacuum-table area, so the working area does not change
                // with or without a vacuum table.
                return new Rect2D(31, 335, 34, 272);
            }
        }

        /// <summary>
        /// Gets the workingarea for H103 with VacuumTable.
        /// </summary>
        public static Rect2D DefaultWorkingArea_WithVacuumTable_mm
        {
            get
            {
                return new Rect2D(31, 335, 34, 272);
            }
        }

        /// <summary>
        /// Gets the packing position.
        /// </summary>
        /// <returns>packing position</returns>
        public override Core.Utility.Point3D PackingPosition_mm
        {
            get
            {
                return new Core.Utility.Point3D(176, 170, 0);
            }
        }

        /// <summary>
        /// Gets the type of spindle motor.
        /// </summary>
        public override SpindleType SpindleMotorType
        {
            get
            {
                // Also used by ToolControllerUtility.GetToolTask to filter tool tasks by spindle
                // type, so changing it changes which tasks match.
                return SpindleType.NMB_HP;
            }
        }

        /// <summary>
        /// Gets the maximum number of tools/ranges.
        /// </summary>
        public override int MaxToolPositions
        {
            get
            {
                // Number of tool slots this model reports.
                return 15;
            }
        }

        /// <summary>
        /// Gets the Number for typesequence in serialnumber definition.
        /// </summary>
        public override int TypeNumberForSN
        {
            get
            {
                // Type code placed in the type sequence of the serial-number definition; it must
                // stay unique among models.
                return 8;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device supports a dispenser.
        /// </summary>
        /// <returns>true / false</returns>
		public override bool SupportsDispenser
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the machine type.
        /// </summary>
        public override Result CheckDeviceType()
        {
            // Accepts only a connected device that describes itself as H103, matching the H103
            // driver set up below.
            if (m_DeviceInfo.ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.H103)
            {
                return Result.S0K;
            }

            return Result.H103_CheckDeviceType_TypeIdMissmatch;
        }
        
        /// <summary>
        /// Initializes the spindle motor driver for H103 platform.
        /// </summary>
        protected override Result initMachineComponent_SpindleMotor()
        {
            // The driver receives this machine instance and replaces whatever spindle motor the
            // base class would create.
            m_SpindleMotor = new SpindleMotor_SMCU4_H103(this);

            return Result.S0K;
        }
    }
}
