using System;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Device.SyreDex;
using DeviceError;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;

using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;

using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;

using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;





namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    /// <summary>
    /// base class for machines that have an automatic tool exchange.
    /// </summary>
    public abstract class SPritalio_SMCU4_AutoToolExchange : SPritalio_SMCU4
    {
        #region construction / destruction

        /// <summary>
        /// Holds no state of its own; all setup runs through the overridden init methods and
        /// property getters below.
        /// </summary>
        public SPritalio_SMCU4_AutoToolExchange ()
        {
        }

        #endregion


        #region initialization of machine component axis

        protected override Result initMachineComponent_AxisRanges ()
        {
            // The Z limit of 43.5 matches the soft frame height and
            // ToolMagazineMaxChangeHeight_mm, so these three values should be changed together.
            m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4 (this, new Point3D (330.0, 330.0, 43.5));

            return Result.OK;
        }

        #endregion


        #region initialization of machine component light

        protected override Result initMachineComponent_CameraLight ()
        {
            m_CameraLight = new CPro2DBase.Machines.Auxiliaries.CameraLightControlling.CameraLight_SMCU4 (this);

            return Result.OK;
        }

        #endregion


        internal override Rect3D DefaultSoftFrame_mm
        {
            get
            {
                // The Y range ends at 325.0 while the axis range allows 330.0, so the default soft
                // frame is 5 mm shorter in Y than the axis range.
                return (new Rect3D (00.0, 330.0,
                                    0.0, 325.0,
                                    0.0, 43.5));
            }
        }

        #region settings

        /// <summary>
        /// Does nothing when the settings object is null, so callers may pass a not yet loaded
        /// settings object without a check.
        /// </summary>
        protected void initCommonSettingsForMachine (Settings theSettings)
        {
            if (theSettings == null)
                return;

            theSettings.Material.MaterialThickness_mm               = 1.55;
            theSettings.Material.SurfaceThickness_mm                = 0.018;

            theSettings.ToolMagazineChangeHeight_mm                 = 37.0;
            theSettings.ToolMagazineMaxChangeHeight_mm              = 43.5;
            theSettings.TableHeightLevel_mm                         = 37.0;
            theSettings.CommandTimeout_ms                           = 10000;
            // The tool hub of 1.0 mm is only the default taken when the hub position is not fixed
            // for a machine.
            theSettings.CurrentToolZHub_mm                          = 1.0;                      // if the hub position is not fixed for a machine, the default position of the files is this.
            theSettings.FreeDriveHeight_mm                          = 2.0;
            theSettings.ToolExchangePickUpOffsetForDrillingTools_mm = 1.5;
            // A negative pick-up offset moves the approach the other way from the positive offset
            // used for drilling tools.
            theSettings.ToolExchangePickUpOffsetForRefHole_mm       = -0.5;
            theSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = 0.0;
            // These adjustment offsets apply when long tools are exchanged with adjustment, which
            // is switched on just below.
            theSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = -2.5;

            theSettings.ToolExchange_UseAdjustmentForLongTools      = true;

            theSettings.Dimensions.UnderlayPlateThickness_mm          = 2.0;
            // Home positions come from the shared SMCU4 defaults, so changing them there also
            // changes them for this machine class.
            theSettings.Dimensions.HomePosition_NoVacuumTable_mm      = SPritalio_SMCU4.DefaultHomePosition_NoVacuumTable_mm;
            theSettings.Dimensions.HomePosition_WithVacuumTable_mm    = SPritalio_SMCU4.DefaultHomePosition_WithVacuumTable_mm;

            // The pause position lies at the far X/Y corner of the axis range, 330 by 325, with Z
            // at 0.
            theSettings.Dimensions.PausePosition_mm                   = new Point3D (330.0, 325.0, 0.0);
            // Resets synchronization data to zero and empty strings for a fresh settings object.
            theSettings.MachineSynchronization.SetData (0, string.Empty, "");
        }

        protected override void initDefaultMovementValues_MachineSpecific ()
        {
            //fine milling machine
            m_DefaultMovementValues.AxisAccelerationXY_m_s                  = 1.0;
            // The pen-down acceleration has to stay well below the 1.0 m/s used for free moves, as
            // the existing note explains.
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s          = 0.4;                  //has to be high, since the difference between the graded and the movementsspeed has to be high!

            m_DefaultMovementValues.AxisAccelerationZ_m_s                   = 1.0;
            m_DefaultMovementValues.JumpSpeedXY_mm_s                        = 105.0;
            m_DefaultMovementValues.JumpSpeedZ_mm_s                         = 40.0;
            m_DefaultMovementValues.PenDownVelocity_mm_s                    = 40.0;
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s         =100.0;
            m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s             = 80.0;
            // The negative Z tool exchange velocity is kept as set; the Z speed during exchange is
            // not given by a positive value here.
            m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s              = -1.0;
            m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s     = 10.0;
        }

        #endregion


        #region tool exchange offset

        /// <summary>
        /// This method returns the the offset that is needed when approaching the spindle during a tool exchange.
        /// For automatic tool exchange the relative offset has to be calculated during the tool exchange routine itself
        /// (This is really not beautiful, but in this case we cannot do it otherwise.
        /// Since the values are required twice in the tool exchange routine -> only calculate them once, to avoid
        /// wrong value when moving the hub in between and leaving the tool exchange routine in an illegal way).
        /// </summary>
        public override void GetToolExchangeOffset (ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
        {
            // The offset is reported valid but zero, since for automatic exchange the relative
            // offset is worked out inside the exchange routine itself, once, so that moving the
            // hub in between cannot give a wrong second value.
            isOffsetValidForThisMachine = true;

            theOffset_mm = 0.0;
        }

        #endregion


        /// <summary>
        /// returns the maximum amount of tool positions available
        /// </summary>
        public override Int32 MaxToolPositions  {get {return 15;}}

        /// <summary>
        /// this machine performs the tool exchange from the side
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange {get {return ToolExchangeType.FROMSIDE;}}

        #region set up steps

        /// <summary>
        /// add the set up steps to the possible set up steps
        /// </summary>
        protected override void initPossibleSetUpSteps ()
        {
            //first add the common set up steps
            this.initCommonSetUpSteps ();

            // These flags only mark steps as possible; isSetUpStepNecessaryForMachineType decides
            // separately whether each is needed.
            m_PossibleSetUpSteps[SetUpSteps.SetUpCamera               ]= true;          //necessary when switching off the camera in the S 103
            m_PossibleSetUpSteps[SetUpSteps.CheckCameraOffset         ]= true;          //necessary when there is a camera offset
            m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions  ]= true;          //necessary to teach the tool holder positions for the S 42... finestmillingmachine
            m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions  ]= true;          //necessary to check the tool holder positions for the S 42... finestmillingmachine

            m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster ]= true;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;
            // AdjustToolClamp and CheckCameraOffset are possible here but not listed as necessary
            // below, so they are offered without being required.
            m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = true;
        }

        /// <summary>
        /// returns true if the desired set up step is supported by the used machine.
        /// overriding methods have to check, if the set up step is available for the machine class they support.
        /// </summary>
        protected override bool isSetUpStepNecessaryForMachineType (SetUpSteps theStep)
        {
            // Any step not listed falls through to the default and returns false, so a new
            // required step must be added as a case here.
            switch (theStep)
            {
                case SetUpSteps.SetUpCamera:
                case SetUpSteps.TeachToolHolderPositions:
                case SetUpSteps.CheckToolHolderPositions:
                case SetUpSteps.TeachMillingWidthAdjuster:
                case SetUpSteps.SpindleCalibX:
                case SetUpSteps.SpindleCalibY:
                    return (true);

                default:
                    break;

            }
            return (false);
        }

        #endregion


        #region capabilities

        /// <summary>
        /// returns true if a dispenser is supported
        /// </summary>
        public override bool SupportsDispenser   {get {return (true);}}


        /// <summary>
        /// returns that the camera is optional
        /// </summary>
        public override OptionState DefaultCameraAvailability  {get { return (OptionState.OPTIONAL); }}


        /// <summary>
        /// returns true, since the machine has an automatic tool exchanger.
        /// </summary>
        public override Boolean HasAutoToolExchange {get{ return (true);}}


        #endregion


        #region initialization of machine components

        protected override Result initMachineComponent_ToolClamp ()
        {
            // The clamp is the SMCU4 tool clamp, which the automatic exchange of this class relies
            // on.
            m_Clamp = new ToolClamp_SMCU4 (this);

            return Result.OK;
        }

        #endregion

    
        protected override TimeSpan getInitialWarmUpNeededTime ()
        {
            // Gives a warm-up span of 92 days, using the TimeSpan constructor that takes days,
            // hours, minutes and seconds.
            return (new TimeSpan (92, 0, 0, 0));
        }

    }
}
