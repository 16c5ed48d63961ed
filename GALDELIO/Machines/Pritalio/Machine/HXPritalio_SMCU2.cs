/*
 * Supplies the HX variant of the SMCU2 Pritalio controller plus the concrete X60 machine. The
 * abstract class overrides the base class's initialization hooks: each initMachineComponent_*
 * builds the HX/SMCU2 version of a component, passes this machine as its owner, stores it in an
 * inherited field and returns Ok. Default settings, movement values and the config file name are
 * fixed here as well. X60Pritalio then adds the machine-specific answers: no Z1 axis, no Z axis
 * object, manual tool exchange with zero tool positions, and a non-movable tool box. GetPortStates
 * is a static helper that reads a port command's response and reduces it to one byte.
 */
namespace GALDELIO.Machines.Pritalio.Machine {
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using GALDELIO.Core.Action;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers;
    using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
    using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
    using GALDELIO.Machines.Pritalio.Auxiliaries.PenController;
    using GALDELIO.Machines.Pritalio.Auxiliaries.PressureController;
    using GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor;
    using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
    using GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner;
    using GALDELIO.Machines.Pritalio.Calibration;
    using GALDELIO.Machines.Pritalio.Common;
    using GALDELIO.Machines.Pritalio.SettingsManagement;
    using GALDELIO.Machines.Pritalio.StateControlling.Initializing;
    using GALDELIO.Machines.Pritalio.WarmUp;
    using Point2D = GALDELIO.Core.Utility.Point2D;
    using Thread = System.Threading.Thread;
    using Timer = System.Timers.Timer;

    /// <summary>The X60 machine controller</summary>
    public abstract class HXPritalio_SMCU2 : Pritalio_SMCU2 {
        /// <summary>
        /// Read by HasAxis for Axis.Z1; X60Pritalio returns false.
        /// </summary>
        protected abstract bool hasZ1Axis { get; }

        /// <summary>Helper method to read the binary port mask from the controller and convert it to a byte</summary>
        /// <param name="theController">the controller</param>
        /// <param name="thePortCommand">the out port or in port command</param>
        /// <param name="theValue">the returned value</param>
        /// <returns>processing state</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result GetPortStates(PritalioController theController, string thePortCommand, out uint theValue) {
            string PortString;
            // Any non-Ok result from the controller is returned unchanged, with theValue set to 0.
            Result Result = theController.SendAndGetResponse(thePortCommand, out PortString);
            if (Result != Result.Ok) {
                theValue = 0;
                return Result;
            }

            // A null or empty reply counts as InvalidResponse, not as a parse failure.
            if (string.IsNullOrEmpty(PortString)) {
                theValue = 0;
                return Result.InvalidResponse;
            }

            uint value;
            try {
                // Integer text is tried first, and the mask keeps only the low 8 bits, e.g. "300"
                // gives 300 & 0xFF = 44.
                if (uint.TryParse(PortString, out value)) {
                    theValue = value & 0xFF;
                    return Result.Ok;
                }
            } catch {}

            double doubleValue;
            try {
                // Fallback for replies written as decimals, e.g. "5.0" gives 5. Convert.ToUInt32
                // rounds to even ("2.5" gives 2), and it throws for negative or too-large values;
                // the empty catch turns that into DataMappingProblem below.
                if (double.TryParse(PortString, out doubleValue)) {
                    theValue = Convert.ToUInt32(doubleValue) & 0xFF;
                    return Result.Ok;
                }
            } catch {}

            // Reached only when both integer and double parsing fail, including when the
            // conversion threw.
            theValue = 0;
            return Result.DataMappingProblem;
        }

        #region Construction
        /// <summary>
        /// Internal, so only code in this assembly can derive from this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal HXPritalio_SMCU2() {
        }
        #endregion

        #region Initialization

        /// <summary>Flag indicating whether machine calibration requires a key to be pressed by the user</summary>
        public override bool RequiresCalibrationWithKey {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Calibration on these machines proceeds without waiting for the user to press a
                // key.
                return false;
            }
        }

        /// <summary>Flag indicating the type of mirroring for scenarios</summary>
        public override MirroringAxisType MirroringAxis {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return MirroringAxisType.XAxis;
            }
        }

        /// <summary>Flag indicating whether a machine has a given axis</summary>
        /// <param name="theAxis">the axis</param>
        /// <returns>flag indicating whether a machine has a given axis</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool HasAxis(Axis theAxis) {
            // X, Y and Z are always reported; Z1 depends on the subclass; any other axis is
            // reported as absent.
            switch (theAxis) {
            case Axis.X:
            case Axis.Y:
            case Axis.Z:
                return true;
            case Axis.Z1:
                return hasZ1Axis;
            default:
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_SpindleMotor() {
            m_SpindleMotor = new SpindleMotor_SMCU2_HX(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Pen() {
            m_Pen = new Pen_SMCU2_HX(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_CameraLight() {
            m_CameraLight = new CameraLight_SMCU2_NonDimmable(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void initDefaultMovementValues() {
            // XY acceleration is 0.4 whether the pen is up or down.
            m_DefaultMovementValues = new DefaultMovementValues() {
                AxisAccelerationZ_m_s = -1,
                AxisAccelerationXY_m_s = 0.4,
                AxisAccelerationXY_PenDown_m_s = 0.4
            };
        }

        /// <summary>Helper method to determine the tool exchange offset depending on the machine type</summary>
        /// <param name="isOffsetValidForThisMachine">ref. flag indicating whether the toolexchange offset is presently valid for this machine type</param>
        /// <param name="theOffset_mm">ref. the tool exchange offset</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm) {
            // Only the flag is written; theOffset_mm keeps whatever the caller passed in, so
            // callers should read it only when the flag is true.
            isOffsetValidForThisMachine = false;
        }

        /// <summary>Method to initialize the default settings depending on the machine type</summary>
        /// <param name="theSettings">the settings instance to initialize</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void initDefaultSettingsForMachine(Settings theSettings) {
            // The same rectangle is used with and without the vacuum table, so the usable area
            // does not change with that option.
            theSettings.WorkingArea_NoVacuumTable_mm = new Core.Client.IContracts.Types.Parameter.Helper.Rect2D(0, 382, 0, 366);
            theSettings.WorkingArea_WithVacuumTable_mm = new Core.Client.IContracts.Types.Parameter.Helper.Rect2D(0, 382, 0, 366);
            // Calibration is not loaded from a file on this machine type.
            theSettings.UseCalibrationFromFile = false;
        }

        /// <summary>Helper method to determine the configuration file path for this machine type (including resource assembly prefix)</summary>
        /// <returns>the configuration file path</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string getConfigPath() {
            // AddPathInformation receives the bare file name by ref and adds the SMCU2
            // configuration data path to it.
            string Result = "cfg_smcu2_fw279.ini";
            AddPathInformation(ref Result, m_SmcuConfigurationDataPath);
            return Result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_StatusLight() {
            m_StatusLight = new Auxiliaries.StatusLight_SMCU2(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_AxisRanges() {
            m_AxisRanges = new AxisRanges_H100(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_ToolClamp() {
            m_Clamp = new ToolClamp_SMCU2_HX(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Cover() {
            // The second argument is passed as true for HX machines; the cover class decides what
            // it means.
            m_Cover = new Cover_SMCU2_HX(this, true);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_VacuumCleaner() {
            m_VacuumCleaner = new Vacuum_SMCU2_S(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Pressure() {
            m_Pressure = new Pressure_SMCU2_HX(this);
            return Result.Ok;
        }
        #endregion
    }

    /// <summary>Specific X60 pritalio class</summary>
    public class X60Pritalio : HXPritalio_SMCU2 {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public X60Pritalio() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void initWarmUpDescription() {
            // The pairs are added in ascending order of their first value, and the finished list
            // is assigned to WarmUpDescription in one step.
            var NewWarmUpDescription = new List<KeyValuePair<double, double>>();
            NewWarmUpDescription.Add(new KeyValuePair<double, double>(60.0, 0.25));
            NewWarmUpDescription.Add(new KeyValuePair<double, double>(120.0, 0.5));
            WarmUpDescription = NewWarmUpDescription;
        }

        protected override bool hasZ1Axis {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return false;
            }
        }

        public override PritalioTypes MachineType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return PritalioTypes.X60;
            }
        }

        public override string ShortMachineName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return "X60";
            }
        }

        internal override double CameraFocusHeightDifference_mm {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return -9999;
            }
        }

        public override int MaxToolPositions {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Zero tool positions goes with manual tool exchange and the non-movable tool box
                // created below.
                return 0;
            }
        }

        public override SpindleType SpindleMotorType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return SpindleType.SMTYPNONE;
            }
        }

        public override ToolExchangeType TypeOfToolExchange {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ToolExchangeType.MANUAL;
            }
        }

        public override bool HasAutoToolExchange {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_ToolBox() {
            m_ToolBox = new Auxiliaries.ToolBoxControlling.ToolBox_NotMovable(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_ZAxis() {
            // Z movement is handled by a ZAxis_None object on this machine.
            m_ZAxis = new Auxiliaries.ZAxes.ZAxis_None(this);
            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Startup() {
            // Startup is the X60-specific SMCU2 variant, unlike the other components, which are
            // shared HX classes.
            m_Startup = new Startup_SMCU2_HX60(this);
            return Result.Ok;
        }

        public override OptionState DefaultCameraAvailability {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // The camera option defaults to In, meaning present, for the X60.
                return OptionState.In;
            }
        }
    }
}
