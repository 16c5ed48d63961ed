/*
 * Defines one concrete SMCU4 machine variant on top of Pritalio_SMCU4. Most members fix hardware
 * facts as constant overrides: axes, camera, no laser, standby support and top-down tool exchange.
 * The initMachineComponent_ overrides each build one variant-specific component object and store
 * it in an inherited field. initDefaultSettingsForMachine and
 * initDefaultMovementValues_MachineSpecific fill in default values, and the keep-alive interval
 * and time they set are later read from PritalioSettings by KeepAliveSwitch and sendKeepAlive. The
 * abort cleanup and the switch-off position read the shared tool controller state.
 */
using System;
using System.Timers;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.Movements;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.Pritalio.Machines.Auxiliaries.StatusLight;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Connecting;
using GALDELIO.Pritalio.Machines.ToolControlling;
using static GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange;
using Timer = System.Timers.Timer;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    public abstract class SX4Pritalio_SMCU4 : Pritalio_SMCU4
    {
        #region Fields

        /// <summary>
        /// Keep-alive timer; stays null until KeepAliveSwitch(true) first runs, and each later
        /// switch-on replaces it with a new instance.
        /// </summary>
        private Timer m_KAtimer;

        #endregion //Fields

        #region Constructors
        
        /// <summary>
        /// Internal and on an abstract class, so only derived types in this assembly can create an
        /// instance.
        /// </summary>
        internal SX4Pritalio_SMCU4() 
            : base()
        {
        }
        
        #endregion //Constructors         
        
        #region Properties

        /// <summary>
        /// identifies if this device has a standby mode
        /// </summary>
        public override bool SupportsStandby
        {
            get 
            {
                // Paired with the standby-capable connection object created in
                // initMachineComponent_Connection.
                return true;
            }
        }
        
        /// <summary>
        /// Matches initMachineComponent_LaserBeam, which installs Beam_None instead of a real beam.
        /// </summary>
        public override OptionState DefaultLaserAvailability
        {
            get 
            {
                return OptionState.NotAvailable;
            }
        }

        public override OptionState DefaultCameraAvailability
        {
            get
            {
                return OptionState.Available;
            }
        }

        public override CameraType DefaultCameraType
        {
            get
            {
                return CameraType.ProGALDELIOColor;
            }
        }

        /// <summary>
        /// The camera sits on the second Z axis, which HasAxis also reports as present.
        /// </summary>
        public override AxisID ZAxisWithCamera
        {
            get
            {
                return AxisID.AxisZ2;
            }
        }

        
        /// <summary>
        /// Reports X, Y, Z and Z2 as present; any other AxisID, including ones added later, falls
        /// through to false.
        /// </summary>
        internal override bool HasAxis(AxisID theAxis)
        {
            switch (theAxis)
            {
                case AxisID.AxisX:
                case AxisID.AxisY:
                case AxisID.AxisZ:
                case AxisID.AxisZ2:
                    return true;
            }
            return false;
        }

        public override MirroringAxisType MirroringAxis
        {
            get 
            { 
                return MirroringAxisType.NoMirroring; 
            }
        }
        
        public override AxisID InvertedAxis
        {
            get 
            {
                return AxisID.AxisX; 
            }
        }

        public override ToolExchangeType TypeOfToolExchange
        {
            get
            {
                return ToolExchangeType.TOPDOWN;
            }
        }

        public override double ReferenceHoleDepth_mm
        {
            get
            {
                return 3;
            }
        }

        public override double HeadRadius_mm
        {
            get
            {
                return 38;
            }
        }

        /// <summary>
        /// identifies if this device supports automatic tool exchange
        /// </summary>
        public override bool HasAutoToolExchange
        {
            get
            {
                return true;
            }
        }

        public override bool HasReferenceHoleStripes
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// identifies if this Pritalio machine supports spindle warm up
        /// </summary>
        public override bool NeedsSpindleWarmUp
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// identifies the time that is needed initially after the machine is powered on before warm up
        /// </summary>
        protected override TimeSpan getInitialWarmUpNeededTime()
        {
            // 92 days               
            return new TimeSpan(92, 0, 0, 0);
        }


        public override bool SupportsDispenser
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Picks where the head should go before power-off: above the holder spot of the active
        /// tool if one can be found, otherwise the pause position at the top of the soft frame.
        /// </summary>
        internal override Point4D SafeStateForSwitchingOffPosition
        {
            get
            {
                // get the current position of the selected tool holder

                Point2D toolHolderSpotXY = null;
                // The holder spot is only looked up when auto exchange is on, a tool id above zero
                // is active, the magazine exists and its Count is at least that id; failing any
                // check leaves toolHolderSpotXY null.
                if (this.HasAutoToolExchange && (this.ToolController.ActiveToolId > 0) &&
                    (this.ToolController.ToolHolderMagazine != null) &&
                    (this.ToolController.ToolHolderMagazine.Count >= this.ToolController.ActiveToolId))
                {
                    ToolHolderMagazineSpot theHolderSpot = this.ToolController.ToolHolderMagazine[this.ToolController.ActiveToolId];
                    // A missing spot in the magazine also leaves toolHolderSpotXY null, so the
                    // fallback below is used.
                    if (theHolderSpot != null)
                    {
                        toolHolderSpotXY = theHolderSpot.Position;
                    }
                }

                if (toolHolderSpotXY == null)
                {
                    // With the defaults from initDefaultSettingsForMachine this yields (350, 340,
                    // 43.5, 5), since PausePosition_mm is (350, 340) and SoftFrame_mm ZMax is
                    // 43.5.
                    return new Point4D(m_Settings.Dimensions.PausePosition_mm.X, m_Settings.Dimensions.PausePosition_mm.Y, m_Settings.Dimensions.SoftFrame_mm.ZMax, 5);
                }
                // Above a holder the Z value is 0 rather than the soft-frame top; the fourth value
                // is 5 in both branches.
                return new Point4D(toolHolderSpotXY.X, toolHolderSpotXY.Y, 0, 5);
            }
        }
        #endregion

        #region Initialization
        
        #region ** Initialization/Montage Methods **

        
        #region Methods for checking the machine type and control version
        /// <summary>
        /// method that checks the machine type (only used during initialization)
        /// </summary>
        public override Result CheckDeviceType()
        {
            // Any connected type other than H103 is rejected with the machine-type error, so only
            // H103 hardware passes initialization with this class.
            if (m_DeviceInfo.ConnectedTypeDescription != PritalioTypeDescriptionsFromMachine.H103)
            {
                return Result.PRITALIO_ERROR_PRITALIO_MACHINE_TYPE;
            }
            return Result.SUCCESSFUL;
        }

        /// <summary>
        /// Always marks the offset as valid and sets it to zero; the incoming values are ignored.
        /// </summary>
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine,
                                                             ref double theOffset_mm)
        {
            isOffsetValidForThisMachine = true;
            theOffset_mm = 0;
        }
        #endregion Methods for checking the machine type and control version

        public override double MaxMaterialThickness2D_mm
        {
            get
            {
                return 5;
            }
        }

        #region initMachineComponent_ Methods

        /// <summary>
        /// A placeholder beam object, so code that uses m_Laser still finds an object on this
        /// laser-less machine.
        /// </summary>
        protected override Result initMachineComponent_LaserBeam()
        {
            m_Laser = new Beam_None();
            return Result.SUCCESSFUL;
        }

        protected override Result initMachineComponent_DeviceInfo()
        {
            // The device info object is created here and later read by CheckDeviceType through
            // ConnectedTypeDescription.
            m_DeviceInfo = new DeviceInfo_SMCU4_ExtensionBoard(this);
            return Result.SUCCESSFUL;
        }
        protected override Result initMachineComponent_FlashMemory()
        {
            m_FlashMemory = new FlashMemory_SMCU4_Compressed(this);
            return Result.SUCCESSFUL;
        }

        /// <summary>
        /// Switch the keep alive function on/off
        /// </summary>
        public override Result KeepAliveSwitch(bool theSwitch)
        {
            // Switching on disposes any earlier timer first, so repeated calls leave a single
            // timer sending keep-alives instead of several.
            if (theSwitch)
            {
                if (m_KAtimer != null)
                {
                    m_KAtimer.Dispose();
                }
                m_KAtimer = new Timer();
                // Converts seconds to the milliseconds that Timer.Interval expects; the default of
                // 30 s gives 30000 ms.
                m_KAtimer.Interval = PritalioSettings.KeepAliveSendIntervall_s * 1000;
                // System.Timers raises Elapsed on a thread-pool thread when no SynchronizingObject
                // is set, so sendKeepAlive runs off the caller's thread.
                m_KAtimer.Elapsed += new ElapsedEventHandler(sendKeepAlive);
                m_KAtimer.Start();
            }
            else
            {
                // Switching off when no timer was ever created does nothing; the method reports
                // SUCCESSFUL either way.
                if (m_KAtimer != null)
                {
                    // Removing a newly built delegate works because delegate equality compares the
                    // target method and instance.
                    m_KAtimer.Elapsed -= new ElapsedEventHandler(sendKeepAlive);
                    m_KAtimer.Stop();
                    m_KAtimer.Dispose();
                }
            }
            return Result.SUCCESSFUL;
        }

        private void sendKeepAlive(object sender, EventArgs e)
        {
            // Sends "I" followed by KeepAliveTime_s; with the default of 1200 the script command
            // is "I1200".
            MotionIO.PutScriptCommand(string.Format("I{0}", PritalioSettings.KeepAliveTime_s));
        }


        protected override Result initMachineComponent_Cover()
        {
            m_Cover = new Cover_SMCU4(this, true, true);
            return Result.SUCCESSFUL;
        }
        
        protected override Result initMachineComponent_Movement()
        {
            m_Movement = new Movement_SMCUIV_H103(this);
            return Result.SUCCESSFUL;
        }
        protected override Result initMachineComponent_ZAxis()
        {
            m_ZAxis = new ZAxis_SMCU4(this);
            // Two Z axis objects of different classes are set up: m_ZAxis and m_ZAxis1.
            m_ZAxis1 = new ZAxis_SMCU4_H103(this);            
            return Result.SUCCESSFUL;
        }

        protected override Result initMachineComponent_AxisRanges()
        {
            // The Z limit 43.5 matches the soft frame ZMax and ToolMagazineMaxChangeHeight_mm set
            // in the defaults.
            m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(330, 330, 43.5));

            return Result.SUCCESSFUL;
        }

        protected override Result initMachineComponent_CameraLight()
        {
            m_CameraLight = new GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling.CameraLight_SMCU4(this);
            return Result.SUCCESSFUL;
        }
        protected override Result initMachineComponent_ToolClamp()
        {
            m_Clamp = new ToolClamp_SMCU4_H103(this);
            return Result.SUCCESSFUL;
        }

        protected override Result initMachineComponent_StatusLight()
        {
            m_StatusLight = new StatusLight_H103(this);
            return Result.SUCCESSFUL;
        }

        protected override Result initMachineComponent_Pressure()
        {
            m_Pressure = new Pressure_H103(this);
            return Result.SUCCESSFUL;
        }


        protected override Result initMachineComponent_Connection() // NOTE: Hardware if with Standby
        {
            m_Connection = new Connection_SMCU4_Standby(this);
            return Result.SUCCESSFUL;
        }

        /// <summary>
        /// Holds the same box as SoftFrame_mm in initDefaultSettingsForMachine; change both
        /// together so they stay in step.
        /// </summary>
        internal override Rect3D DefaultSoftFrame_mm
        {
            get
            {
                return new Rect3D(0, 352, 0, 340, 0, 43.5);
            }
        }
        #endregion  //initMachineComponent_ Methods

        protected override void initPossibleSetUpSteps()
        {
            // Runs first, so the entries below are written after it and win over any value it sets
            // for the same steps.
            initCommonSetUpSteps();
            m_PossibleSetUpSteps[SetUpSteps.TeachLaserFocusHeight] = true;
            m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = true;
            m_PossibleSetUpSteps[SetUpSteps.CheckCameraOffset] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = true;
            m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = true;
            m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachLSCToolSensorPosition] = true;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibX] = true;
            m_PossibleSetUpSteps[SetUpSteps.SpindleCalibY] = true;
        }

        /// <summary>
        /// Only a subset of the possible steps is necessary: CheckCameraOffset, AdjustToolClamp and
        /// TeachLSCToolSensorPosition are enabled above but return false here, like any step not
        /// listed.
        /// </summary>
        protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
        {
            switch (theStep)
            {
                case SetUpSteps.TeachLaserFocusHeight:
                case SetUpSteps.SetUpCamera:
                case SetUpSteps.TeachToolHolderPositions:
                case SetUpSteps.CheckToolHolderPositions:
                case SetUpSteps.TeachMillingWidthAdjuster:
                case SetUpSteps.SpindleCalibX:
                case SetUpSteps.SpindleCalibY:
                    return true;
                default:
                    return false;
            }
        }

        protected override void initDefaultSettingsForMachine(Settings theSettings)
        {
            // A null settings object is left alone with no error reported.
            if (theSettings == null)
            {
                return;
            }
            theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(34, 342, 37, 261);
            theSettings.IsVacuumTableMounted = true;
            theSettings.Dimensions.MaxZ2_mm = 9;
            // An existing tool depth sensor block is kept; a new one is created only when none is
            // present.
            if (theSettings.ToolDepthSensor == null)
            {
                theSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();
            }
            theSettings.Dimensions.SoftFrame_mm = new Rect3D(0, 352, 0, 340, 0, 43.5);
            theSettings.ToolExchangePickUpOffsetForDrillingTools_mm = 1.5;
            theSettings.ToolExchangePickUpOffsetForRefHole_mm = -0.5;
            theSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = 0;
            theSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = -2.5;
            theSettings.ToolExchange_UseAdjustmentForLongTools = true;
            theSettings.Camera.DefaultTeachingPosition_mm = new Point2D(100, 100);
            theSettings.Camera.AutoFocusRefineInterval_mm = 0.5;
            theSettings.Camera.AutoFocusStartInterval_mm = 0.75;
            theSettings.TableHeightLevel_mm = 37;
            theSettings.Dimensions.SinterPlateThickness_mm = 5;
            theSettings.Dimensions.HomePosition_WithVacuumTable_mm = new Point3D(40.5, 154, 0);
            // Only the vacuum-table variant gets usable values; the no-vacuum-table entries get -1
            // coordinates and an all-zero working area, while IsVacuumTableMounted is set true.
            theSettings.Dimensions.HomePosition_NoVacuumTable_mm = new Point3D(-1, -1, -1);
            theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(0, 0, 0, 0);
            theSettings.Dimensions.PausePosition_mm = new Point3D(350, 340, 0);
            theSettings.Dimensions.VacuumTableBaseThickness_mm = 0;
            theSettings.ToolMagazineChangeHeight_mm = 39;
            theSettings.ToolMagazineMaxChangeHeight_mm = 43.5;
            theSettings.MaxRotation_rpm = 100000;
            theSettings.UsePneumaticPressure = true;
            theSettings.Material.SurfaceThickness_mm = 0.018;
            theSettings.Material.MaterialThickness_mm = 1.55;
            theSettings.AdditionalMillDrillThroughDepth_mm = 1;
            theSettings.CurrentToolZHub_mm = 1;
            theSettings.FreeDriveHeight_mm = 2;
            theSettings.Dimensions.UnderlayPlateThickness_mm = 2;
            // These two values drive the keep-alive: the timer fires every 30 s, and each command
            // carries 1200 as its time value.
            theSettings.KeepAliveSendIntervall_s = 30;
            theSettings.KeepAliveTime_s = 1200;
            theSettings.CommandTimeout_ms = 10000;
            theSettings.MachineSynchronization.SetData(0, string.Empty, string.Empty);
        }

        #region ** Methods for settings of defaultMovement values (also used if settings loaded) **

        /// <summary>
        /// Machine-specific speeds and accelerations; the Z2 values are much lower than the Z
        /// values, for example 1.5 mm/s jump speed against 25 mm/s.
        /// </summary>
        protected override void initDefaultMovementValues_MachineSpecific()
        
        {
            m_DefaultMovementValues.AxisAccelerationXY_m_s = 0.5;
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 0.5;
            m_DefaultMovementValues.AxisAccelerationZ2_m_s = 0.02;
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 65;
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 25;
            m_DefaultMovementValues.JumpSpeedZ2_mm_s = 1.5;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 40;  
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 65;    
            m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s = 65;
            m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s = -1;
            m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s = 10;
        }
        #endregion  ** Methods for settings of defaultMovement values (also used if settings loaded) **


        #endregion **Initialization/Montage Methods **

        #endregion Initialization

        #region ** Overridden Methods **

        protected override Result executeCleanUpAfterAbortExecution()
        {
            // Does extra cleanup only when the milling depth adjustment was aborted: base cleanup,
            // then Z moved to 0, then the tool removed; each step returns its error at once and
            // skips the rest.
            Result theResult;

            // bring tool back to its tool holder position
            if (this.m_ToolController.MillingDepthAdjuster.AdjustAbortState == AbortState.Aborted)
            {
                // The base cleanup must succeed before the Z move; on failure its result is
                // returned and the tool stays in place.
                theResult = base.executeCleanUpAfterAbortExecution();
                if (theResult != Result.SUCCESSFUL)
                {
                    return theResult;
                }

                // perform z axis positioning move
                theResult = m_ZAxis.MoveAbsZ(0);
                if (theResult != Result.SUCCESSFUL)
                {
                    return theResult;
                }

                // The result of removing the tool becomes the result of the whole cleanup.
                return this.m_ToolController.RemoveTool();
            }

            // Without an aborted adjustment the base cleanup runs alone, with no Z move and no
            // tool removal.
            return base.executeCleanUpAfterAbortExecution();
        }

        #endregion


    }
}
