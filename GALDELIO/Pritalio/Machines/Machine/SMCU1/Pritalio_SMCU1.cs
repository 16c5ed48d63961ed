/*
 * Defines the fixed configuration of machines running on the SMCU1 motion system, for concrete
 * machine classes that derive from it. Capability properties report no dispenser, no autofocus and
 * no writing to machine memory, but do allow an external settings file. A group of
 * initMachineComponent_ overrides each stores one component object, built with this controller, in
 * an inherited field and returns OK; several of these are the "_None" or file-based variants. Many
 * other overrides are deliberate no-ops that return OK, false or a not-supported result. The
 * exception is error cleanup, which passes one error code on to the limit-switch handling.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Auxiliaries.Movements;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.StateControlling.Connecting;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU1
{
    /// <summary>
    /// Abstract, so it is never created directly; derived machine classes take over these values
    /// and component choices and supply whatever PritalioController still leaves open.
    /// </summary>
    public abstract class Pritalio_SMCU1 : PritalioController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Pritalio_SMCU1()
        {
        }

        /// <summary>
        /// The camera-carrying Z axis is reported as AS rather than a separate Z identifier.
        /// </summary>
        public override AxisID ZAxisWithCamera
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AxisID.AS;
            }
        }

        /// <summary>
        /// Empty override: no stored settings are migrated or rewritten for this system.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void updateOutdatedSettings()
        {
        }

        public override bool SupportsDispenser
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public override bool SupportsAutoFocus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public override bool SupportsWritingToMachineMemory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The only capability flag here that is true, so configuration can come from an external
        /// settings file.
        /// </summary>
        public override bool SupportsUsingExternalSettingsFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The switch-off safe state is the origin, built with only three coordinates.
        /// </summary>
        internal override Point4D SafeStateForSwitchingOffPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Point4D(0, 0, 0);
            }
        }

        /// <summary>
        /// Fixed serial line speed in baud; the connection component created in
        /// initMachineComponent_Connection receives this controller and can read it there.
        /// </summary>
        public override int Connection_Baudrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 9600;
            }
        }

        public override MotionIOConstants.SystemType SystemType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MotionIOConstants.SystemType.SMCU1;
            }
        }


        /// <summary>
        /// Mirroring is applied along the y axis.
        /// </summary>
        public override MirroringAxisType MirroringAxis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MirroringAxisType.yAxis;
            }
        }

        /// <summary>
        /// No default soft frame exists for this system, so callers reading this property receive
        /// null and must handle that case.
        /// </summary>
        internal override Rect3D DefaultSoftFrame_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string getConfigPath()
        {
            // Starts from the general configuration data path.
            string aResult = m_ConfigurationDataPath;

            // aResult is passed by ref, so AddPathInformation may change it using the
            // SMCU-specific path. The returned string is whatever that call leaves in aResult.
            AddPathInformation(ref aResult, m_SmcuConfigurationDataPath);

            return aResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
        {
            // Always reports that no tool-exchange offset applies, and resets the offset to 0 so
            // that callers never read a leftover value.
            isOffsetValidForThisMachine = false;
            theOffset_mm = 0;
        }

        public override bool NeedsSpindleWarmUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public override bool SupportsRefHoleDrillingWithMillingDepthLimiter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public override Point3D PackingPosition_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Point3D(0, 0, 0);
            }
        }

        /// <summary>
        /// -1 is returned as the type number used for serial numbers.
        /// </summary>
        public override int TypeNumberForSN
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// Every set-up step, whatever its value, is reported as not necessary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool IsSetUpStepNecessary(SetUpSteps aStep)
        {
            return false;
        }

#region Communication

        /// <summary>
        /// No device-type query is sent; the check succeeds unconditionally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CheckDeviceType()
        {
            Result aResult = Result.OK;
            return aResult;
        }

#region AxisParameters
        /// <summary>
        /// Kontrolliert, ob die angegebene Achse von diesem Gerät unterstützt wird.
        /// </summary>
        /// <param name="theAxis">Zu überprüfende Achse</param>
        /// <returns>Wahr, wenn das Gerät die Achse unterstützt</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool HasAxis(AxisID theAxis)
        {
            // Only X and Y count as supported; every other AxisID, AS included, falls to the
            // default branch and returns false.
            switch (theAxis)
            {
                case AxisID.X:
                case AxisID.Y:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The backlash values for all three axes are ignored and success is reported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Result setBacklashValues(double theBacklashX_mm, double theBacklashY_mm, double theBacklashZ_mm)
        {
            return Result.OK;
        }
#endregion AxisParameters

#endregion Communication

        internal override bool IsAccelerationDiversified
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false for every MotionIO event, whatever its type, code or original code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool handleMotionIOEvent(InfoType theEventType, int theEventCode, int theOriginalEventCode)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CleanUpAfterError(int theErrorCode)
        {
            // Only this one error code leads to any action, and the result of the limit-switch
            // clearing is passed back unchanged. Every other code returns OK without doing
            // anything.
            if (theErrorCode == 109)
            {
                Result aResult = clearSimpleLimitSwitchError();
                
                return aResult;
            }
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result ReadMachineParameterValue(int theParameterValueId, out string theTrimmedResponse)
        {
            // The out parameter is set to an empty string before returning, because C# requires it
            // to be assigned, and callers then get an empty string rather than null.
            theTrimmedResponse = string.Empty;
            return Result.ERR_FUNCTIONNOTSUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void initPossibleSetUpSteps()
        {
            // A new dictionary replaces any earlier one each time this runs.
            m_PossibleSetUpSteps = new Dictionary<SetUpSteps, bool>();
            m_PossibleSetUpSteps[SetUpSteps.TeachTableHeight] = true;

            // Enum.GetValues walks every defined SetUpSteps value and writes false under each key.
            foreach (SetUpSteps aStep in Enum.GetValues(typeof(SetUpSteps)))
            {
                m_PossibleSetUpSteps[aStep] = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeCleanUpAfterAbortExecution()
        {
            // No clean-up is needed after an aborted execution, so success is returned directly.
            Result aResult = Result.OK;

            return aResult;
        }

        /// <summary>
        /// Pattern for the component initializers below: each creates one object, passes this
        /// controller to its constructor, stores it in the inherited field and returns OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_StatusLight()
        {
            m_StatusLight = new StatusLight_None(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Movement()
        {
            m_Movement = new Movement_SMCU1(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Cover()
        {
            // The second argument to the cover placeholder is false.
            m_Cover = new Cover_None(this, false);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_SpindleMotor()
        {
            m_SpindleMotor = new SpindleMotor_SMCU1(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Drilling()
        {
            // The spindle motor type selects the default rotation, which is then handed to the
            // drilling component.
            int aDefaultRotation = PritalioUtility.GetDefaultRotationForSpindleType(SpindleMotorType);
            m_Drilling = new Drilling_SMCU2(this, aDefaultRotation);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Connection()
        {
            m_Connection = new Connection_SMCU1(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Startup()
        {
            m_Startup = new Startup_SMCU1(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_DeviceInfo()
        {
            m_DeviceInfo = new DeviceInfo_SMCU2(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_FlashMemory()
        {
            // Flash memory is backed by a file component rather than machine memory, which fits
            // SupportsWritingToMachineMemory being false.
            m_FlashMemory = new FlashMemory_File(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_LifeTimeCounter()
        {
            m_LifeTimeCounter = new LifeTimeCounter_None(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_CameraLight()
        {
            m_CameraLight = new CameraLight_None(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_Dispenser()
        {
            m_Dispenser = new Dispenser_None(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_ToolBox()
        {
            // The tool box is the non-movable variant.
            m_ToolBox = new ToolBox_NotMovable(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result initMachineComponent_AxisRanges()
        {
            m_AxisRanges = new AxisRanges_SMCU1(this);
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override TimeSpan getInitialWarmUpNeededTime()
        {
            // The three-argument TimeSpan constructor takes hours, minutes and seconds, so this is
            // a negative span of one second.
            return new TimeSpan(0, 0, -1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override TimeSpan getDepthLimiterCheckNeededTime()
        {
            // Same negative one-second span as the warm-up time above.
            return new TimeSpan(0, 0, -1);
        }
    }
}
