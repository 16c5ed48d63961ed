/*
 * Configures the E34 variant of the SMCU4 machine by overriding hooks of EPritalio_SMCU4. It
 * installs CameraLight_None as the camera light and reports a single-drive spindle, fixed names
 * and type number, and no camera by default. CheckDeviceType compares the connected device's type
 * description with the E34 value. The initialization hooks call their base versions first and then
 * replace single values: the enabled setup steps, the XY jump speed and the maximum spindle speed.
 * No setup step is ever reported as necessary for this type.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    public class E34Pritalio : EPritalio_SMCU4
    {
        #region Methods
        #region Public
        #region Constructing
        internal E34Pritalio()
        {
        }

        #region Creating / Initializing Components

        /// <summary>
        /// Always returns Ok; the only work is assigning m_CameraLight.
        /// </summary>
        protected override Result initMachineComponent_CameraLight()
        {
            m_CameraLight = new CameraLight_None(this);
            return Result.Ok;
        }

        #endregion createComponents

        #endregion Constructing

        #region Config Properties
        public override SpindleType SpindleMotorType
        {
            get
            {
                return SpindleType.SingleDriveUnit;
            }
        }

        #endregion //Config Properties

        /// <summary>
        /// The connected device must report the E34 type description; any other description gives
        /// UnexpectedPritalioType instead of Ok.
        /// </summary>
        public override Result CheckDeviceType()
        {
            return m_DeviceInfo.ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.E34 ?
                Result.Ok : Result.UnexpectedPritalioType;
        }

        #endregion //Public

        #region Config Properties

        public override string ShortMachineName
        {
            get
            {
                return "E34";
            }
        }

        public override PritalioTypes MachineType
        {
            get
            {
                return PritalioTypes.E34;
            }
        }

        /// <summary>
        /// A constant, the same for every E34 instance.
        /// </summary>
        public override int TypeNumberForSN
        {
            get
            {
                return 15;
            }
        }

        public override OptionState DefaultCameraAvailability
        {
            get { return OptionState.NotAvailable; }
        }

        public override CameraType DefaultCameraType
        {
            get { return CameraType.RS170VideoSource; }
        }

        #endregion //Config Properties

        #region Protected

        #region MachineSpecificInit

        protected override void initPossibleSetUpSteps()
        {
            //First setting everything to false! (If adding a new setup-step to the list, it must be checked, if the defaults should be false or true in this method!)
            initCommonSetUpSteps();

            // These writes run after initCommonSetUpSteps, so they override its entries: only
            // spindle calibration in X and Y is enabled, the six other steps named here are
            // disabled, and any step not named keeps the common value.
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = false;
            m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = false;
            m_PossibleSetUpSteps[SetUpSteps.CheckCameraOffset] = false;
            m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = false;
            m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = false;
            m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = false;
        }

        protected override void initDefaultMovementValues_MachineSpecific()
        {
            // The base call runs first, so the assignment below is the final value of
            // JumpSpeedXY_mm_s.
            base.initDefaultMovementValues_MachineSpecific();
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 60;
        }

        protected override void initDefaultSettingsForMachine(Settings theSettings)
        {
            base.initDefaultSettingsForMachine(theSettings);
            // A null settings object still goes to the base method but gets no rotation limit
            // here; otherwise the limit becomes 33000 rpm.
            if (theSettings != null)
            {
                theSettings.MaxRotation_rpm = 33000;
            }
        }

        protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
        {
            return false; //no setting necessary for any setting for this machine type
        }
        #endregion //MachineSpecificInit

        #endregion //Protected

        #endregion //Methods
    }
}
