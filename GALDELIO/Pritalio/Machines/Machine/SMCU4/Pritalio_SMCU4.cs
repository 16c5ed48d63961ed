/*
 * Provides the shared behaviour of Pritalio machines on the SMCU4 controller: it sets the common
 * movement limits and baud rate, creates the machine components with their SMCU4 implementations,
 * and migrates settings files written by older software versions. At run time it turns controller
 * event codes into cover, pressure, vacuum, dispenser, laser and abort actions. It recovers from
 * controller error codes by re-initializing axes, cleaning up after an abort or re-referencing a
 * second Z axis, and then restores the green status light. Parameter reads and backlash values are
 * sent to the controller as script commands through MotionIO, and parameter reads are serialized
 * by a lock. Derived machine classes supply machine-specific movement values and set-up decisions
 * through two abstract hooks, and initCommonSetUpSteps must fill the step table before
 * IsSetUpStepNecessary can answer true for any step.
 */
namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Text;

    using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
    using GALDELIO.CPro2DBase.Machines.Controller;
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.CPro2DBase.Machines.Settings;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.ID;
    using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Maths;
    using GALDELIO.Pritalio.Machines.Auxiliaries;
    using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
    using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
    using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
    using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
    using GALDELIO.Pritalio.Machines.Auxiliaries.Movements;
    using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
    using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
    using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
    using GALDELIO.Pritalio.Machines.Calibration;
    using GALDELIO.Pritalio.Machines.Common;
    using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
    using GALDELIO.Pritalio.Machines.SettingsManagement;
    using GALDELIO.Pritalio.Machines.StateControlling.Connecting;
    using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
    using GALDELIO.Pritalio.Machines.StateControlling.Messages;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using GALDELIO.Pritalio.Machines.UI;

    #endregion

    public abstract class Pritalio_SMCU4 : PritalioController
    {
        #region Abstracts

        /// <summary>
        /// Called last by initDefaultMovementValues, after the common SMCU4 limits are set, so a
        /// machine type can overwrite any of them on the new DefaultMovementValues object.
        /// </summary>
        protected abstract void initDefaultMovementValues_MachineSpecific();

        /// <summary>
        /// Decides the enabled set-up steps that IsSetUpStepNecessary does not answer itself, such
        /// as SetMachineName, TeachBacklash, WriteToMachine and MovementStressTest.
        /// </summary>
        protected abstract bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep);

        #endregion

        #region public properties

        public override GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType SystemType
        {
            get { return GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType.SMCU4; }
        }

        public override bool RequiresCalibrationWithKey
        {
            get { return false; }
        }
        #endregion

        #region inits


        /// <summary>
        /// Builds a new DefaultMovementValues on each call and replaces any earlier instance, so
        /// values set on the old object are lost. Maximum and minimum limits are filled for XY and
        /// Z, with accelerations in m/s² and velocities in mm/s, as the property names state.
        /// </summary>
        protected override void initDefaultMovementValues()
        {
            m_DefaultMovementValues = new GALDELIO.Pritalio.Machines.SettingsManagement.DefaultMovementValues();

            // max acceleration
            m_DefaultMovementValues.MaxAccelerationXY_m_s_s = 50.0;

            // max velocity
            m_DefaultMovementValues.MaxVelocityXY_mm_s = 105;

            // max acceleration
            m_DefaultMovementValues.MaxAccelerationZ_m_s_s = 50.0;

            // max velocity
            m_DefaultMovementValues.MaxVelocityZ_mm_s = 100;

            // min acceleration
            m_DefaultMovementValues.MinAccelerationXY_m_s_s = 0.01;

            // min velocity
            m_DefaultMovementValues.MinVelocityXY_mm_s = 0.01;

            // min acceleration
            m_DefaultMovementValues.MinAccelerationZ_m_s_s = 0.01;

            // min velocity
            m_DefaultMovementValues.MinVelocityZ_mm_s = 0.1;

            // machine specific movement values
            initDefaultMovementValues_MachineSpecific();
        }

        protected override void updateOutdatedSettings()
        {
            // Without loaded settings there is nothing to migrate.
            if (m_Settings == null)
            {
                return;
            }

            Version version = m_Settings.MachineSynchronization.VersionSettingsFileWritten;
            // Set by the first two version branches and applied once at the end, after all other
            // migrations.
            bool updateDimensions = false;
            Settings_Dimensions dimensions = m_Settings.Dimensions;

            if (version <= new Version(1, 1, 1, 1))
            {
                // Math.Max only raises values: a stored 0.5 becomes 1.0, while a stored 3.0 stays
                // 3.0.
                m_Settings.CurrentToolZHub_mm = Math.Max(1.0, m_Settings.CurrentToolZHub_mm);
                m_Settings.FreeDriveHeight_mm = Math.Max(1.5, m_Settings.FreeDriveHeight_mm);

                if (this is SPritalio_SMCU4)
                {
                    updateDimensions = true;
                    // The pause position Y and the soft-frame YMax are capped at 325 mm; for
                    // example, 340 becomes 325 and 300 stays unchanged.
                    dimensions.PausePosition_mm.Y = Math.Min(dimensions.PausePosition_mm.Y, 325.0);
                    dimensions.SoftFrame_mm.YMax = Math.Min(dimensions.SoftFrame_mm.YMax, 325.0);
                }
            }
            else if (version < new Version(2, 10, 418))
            {
                if (this is SPritalio_SMCU4)
                {
                    updateDimensions = true;
                }
            }

            // Two ranges qualify: everything up to 2.30.191, and 2.50.0 to 2.50.38 inclusive.
            // Versions between the two ranges and above 2.50.38 are left alone.
            if (version <= new Version(2, 30, 191) ||
                (version >= new Version(2, 50, 0) && version <= new Version(2, 50, 38)))
            {
                // This block selects by MachineType rather than by class, unlike most blocks here.
                if (MachineType == PritalioTypes.S103 ||
                    MachineType == PritalioTypes.S63 ||
                    MachineType == PritalioTypes.S43)
                {
                    m_Settings.FreeDriveHeight_mm = Math.Max(2.2, m_Settings.FreeDriveHeight_mm);
                }
            }

            if (version < new Version(2, 30, 76))
            {
                if (this is H103Pritalio || this is S104Pritalio)
                {
                    // The value is set outright rather than raised, so any user value on these
                    // types is replaced.
                    m_Settings.AdditionalMillDrillThroughDepth_mm = 1.0;
                }
            }

            if (version < new Version(2, 30, 185))
            {
                // The laser pen-down acceleration is filled only when laser support is not
                // NotAvailable and the stored value is zero or negative. The value comes from
                // DefaultMovementValues.
                if (DefaultLaserAvailability != OptionState.NotAvailable &&
                    m_Settings.AxisAccelerationPenDownLaserXY_m_s <= 0.0)
                {
                    m_Settings.AxisAccelerationPenDownLaserXY_m_s = DefaultMovementValues.AxisAccelerationXY_PenDownLaser_m_s;
                }
            }

            if (version < new Version(2, 30, 183))
            {
                // For every file older than 2.30.183 that has tool exchange settings,
                // ReferenceAfterToolOperation is reset whatever its stored value: true for H103
                // and S104, false for every other type.
                bool referenceAfterToolOperation = false;

                if (this is H103Pritalio || this is S104Pritalio)
                {
                    m_Settings.ToolExchangeVelocityXY_mm_s = 20;
                    referenceAfterToolOperation = true;
                }

                // Tool exchange settings may be absent; the velocity change above still applies in
                // that case.
                if (m_Settings.ToolExchangeSettings != null)
                {
                    m_Settings.ToolExchangeSettings.ReferenceAfterToolOperation = referenceAfterToolOperation;
                }
            }

            if (version < new Version(2, 30, 174))
            {
                // LSC is enabled with a 0.07 mm maximum deviation only for H103, S103 and S63, and
                // only when tool exchange settings exist.
                if (m_Settings.ToolExchangeSettings != null &&
                    (this is H103Pritalio || this is S103Pritalio || this is S63Pritalio))
                {
                    m_Settings.ToolExchangeSettings.EnableLSC = true;
                    m_Settings.ToolExchangeSettings.MaxLSCDeviation_mm = 0.07;
                }

                // This block runs after the 2.30.185 block, so an H103 file older than 2.30.174
                // ends with 1.0 even if that block had just filled in the default.
                if (this is H103Pritalio)
                {
                    m_Settings.AxisAccelerationPenDownLaserXY_m_s = 1.0;
                    m_Settings.AxisAccelerationPenDownXY_m_s = 0.4;
                }
            }

            if (version < new Version(2, 30, 190))
            {
                if (this is H103Pritalio)
                {
                    m_Settings.JumpSpeedXYService_mm_s = 33;
                }
            }

            if (version < new Version(2, 30, 200))
            {
                // The spindle switch-off wait becomes 20000 ms, that is 20 s, on S103, S63 and
                // S43.
                if (this is S103Pritalio || this is S63Pritalio || this is S43Pritalio)
                {
                    m_Settings.SpindleSwitchOffWait_ms = 20000.0;
                }
            }

            // Unlike the blocks around it, this check has no version bound. It runs on every call
            // while the camera option is On and the used offset teach position is not marked as
            // specified.
            if (GetOptionAvailability(Options.Camera) == OptionState.On &&
                !m_Settings.Camera.UsedOffsetTeachPosition_mmSpecified)
            {
                // H103 machines without a camera offset grid file get the fixed default teaching
                // position (180, 140), and the used offset teach position is not touched.
                if (this is H103Pritalio && string.IsNullOrEmpty(m_Settings.Calibration.FileForCameraOffsetGrid))
                {
                    m_Settings.Camera.DefaultTeachingPosition_mm = new Point2D(180, 140);
                }
                else
                {
                    // Other machines get their own Point2D for the used offset teach position, so
                    // the two settings don't share one object, and DeepCopyValues transfers the
                    // coordinates between them.
                    m_Settings.Camera.UsedOffsetTeachPosition_mm = new Point2D(-9999, -9999);
                    Point2D.DeepCopyValues(m_Settings.Camera.DefaultTeachingPosition_mm, m_Settings.Camera.UsedOffsetTeachPosition_mm);
                }
            }

            // The LSC Z positions of the tool exchange and the tool depth sensor are both set to
            // -1, wherever those settings objects exist.
            if (version < new Version(2, 30, 227))
            {
                if (m_Settings.ToolExchangeSettings != null)
                {
                    m_Settings.ToolExchangeSettings.LSCZPosition_mm = -1;
                }

                if (m_Settings.ToolDepthSensor != null)
                {
                    m_Settings.ToolDepthSensor.LSCZPosition_mm = -1;
                }
            }

            if (version < new Version(2, 30, 218))// fiducial settings
            {
                // Overwrites the tool shaft, general and tool holder fiducial parameter sets with
                // fixed filter values on the listed types. Only a camera of type Camera_IP is
                // reset to its defaults; any other camera, or none, is skipped by the as-cast and
                // the ?. call.
                if (this is S103Pritalio || this is S63Pritalio || this is S43Pritalio ||
                    this is H103Pritalio || this is E44Pritalio)
                {
                    m_Settings.FiducialSettings.ToolshaftFiducialParameters.CannyFilterThreshold = 35;
                    m_Settings.FiducialSettings.ToolshaftFiducialParameters.CannyFilterThresholdLinking = 35;
                    m_Settings.FiducialSettings.ToolshaftFiducialParameters.Dilate = 1;
                    m_Settings.FiducialSettings.ToolshaftFiducialParameters.FiducialQuality = 25;
                    m_Settings.FiducialSettings.ToolshaftFiducialParameters.MedianFilter = 41;

                    m_Settings.FiducialSettings.FiducialParameters.CannyFilterThreshold = 37;
                    m_Settings.FiducialSettings.FiducialParameters.CannyFilterThresholdLinking = 37;
                    m_Settings.FiducialSettings.FiducialParameters.Dilate = 1;
                    m_Settings.FiducialSettings.FiducialParameters.FiducialQuality = 25;
                    m_Settings.FiducialSettings.FiducialParameters.MedianFilter = 35;

                    m_Settings.FiducialSettings.ToolholderFiducialParameters.CannyFilterThreshold = 35;
                    m_Settings.FiducialSettings.ToolholderFiducialParameters.CannyFilterThresholdLinking = 35;
                    m_Settings.FiducialSettings.ToolholderFiducialParameters.Dilate = 1;
                    m_Settings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality = 25;
                    m_Settings.FiducialSettings.ToolholderFiducialParameters.MedianFilter = 41;

                    (m_Camera as GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP)?.OverwriteWithDefaultSettings();
                }
            }

            if (version < new Version(2, 30, 232))
            {
                // This type list is narrower than the 2.30.218 block's because E44 is not
                // included. A file older than 2.30.218 on S103, S63, S43 or H103 has its IP camera
                // reset by both blocks.
                if (this is S103Pritalio || this is S63Pritalio || this is S43Pritalio || this is H103Pritalio)
                {
                    (m_Camera as GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP)?.OverwriteWithDefaultSettings();
                }
            }

            if (version < new Version(2, 30, 236))
            {
                // TMC is switched off in every file older than 2.30.236 that has tool exchange
                // settings, whatever the machine type.
                if (m_Settings.ToolExchangeSettings != null)
                {
                    m_Settings.ToolExchangeSettings.EnableTMC = false;
                }
            }

            if (updateDimensions)
            {
                // Both working areas take the S63 default, whichever SPritalio_SMCU4 type set the
                // flag, and both home positions take the SPritalio_SMCU4 defaults.
                dimensions.WorkingArea_NoVacuumTable_mm = SPritalio_SMCU4.GetDefaultWorkingArea(PritalioTypes.S63);
                dimensions.WorkingArea_WithVacuumTable_mm = SPritalio_SMCU4.GetDefaultWorkingArea(PritalioTypes.S63);
                dimensions.HomePosition_NoVacuumTable_mm = SPritalio_SMCU4.DefaultHomePosition_NoVacuumTable_mm;
                dimensions.HomePosition_WithVacuumTable_mm = SPritalio_SMCU4.DefaultHomePosition_WithVacuumTable_mm;
            }
        }
        
        /// <summary>
        /// Each initMachineComponent override below creates one component bound to this controller
        /// and reports NoError without checking anything further.
        /// </summary>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Movement()
        {
            m_Movement = new Movement_NoLimitation(this);
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError;
        }

        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_ZAxis()
        {
            // The main Z axis uses the SMCU4 implementation and the second Z axis field gets
            // ZAxis_None, which matches HasAxis below reporting no Z2.
            m_ZAxis = new ZAxis_SMCU4(this);
            m_ZAxis1 = new GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes.ZAxis_None(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_FlashMemory()
        {
            m_FlashMemory = new FlashMemory_SMCU4(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_LifeTimeCounter()
        {
            m_LifeTimeCounter = new LifeTimeCounter_SMCU4(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_VacuumCleaner()
        {
            m_VacuumCleaner = new Vacuum_SMCU4(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_Dispenser()
        {
            // SupportsDispenser chooses between the SMCU4 dispenser and Dispenser_None.
            // m_Dispenser is set in both cases, so event handling calls it without a null check.
            if(this.SupportsDispenser)
            {
                m_Dispenser = new Dispenser_SMCU4(this);
            }
            else
            {
                m_Dispenser = new GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Dispenser_None(this);
            }
            
            return Result.NoError;
        }

        protected override Result initMachineComponent_Startup()
        {
            m_Startup = new Startup_SMCU4(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_DeviceInfo()
        {
            m_DeviceInfo = new DeviceInfo_SMCU4(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_Connection()
        {
            m_Connection = new Connection_SMCU4(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_Pen()
        {
            m_Pen = new Pen_SMCU4(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_ToolBox()
        {
            m_ToolBox = new GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling.ToolBox_NotMovable(this);
            return Result.NoError;
        }

        protected override Result initMachineComponent_Drilling()
        {
            SpindleType spindleType = this.SpindleMotorType;
            // The drilling component starts with the default rotation that PritalioUtility gives
            // for the configured spindle motor type.
            int spindleSpeed = PritalioUtility.GetDefaultRotationForSpindleType(spindleType);
            m_Drilling = new Drilling_SMCU4(this, spindleSpeed);
            return Result.NoError;
        }

        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Pressure()
        {
            m_Pressure = new GALDELIO.Pritalio.Machines.Auxiliaries.PressureController.Pressure_None(this);
            return Result.NoError;
        }

        public override bool SupportsRefHoleDrillingWithMillingDepthLimiter
        {
            get 
            { 
                return true;
            }
        }
        #endregion


        #region  Connection Properties
        public override int Connection_Baudrate
        {
            // Returns 38400 as the connection baud rate.
            get { return 38400; }
        }
        #endregion

        #region error handling
        /// <summary>
        /// Restores controller and software state after an abort. It waits on the machine, resends
        /// the movement values from settings, waits again, corrects the stored Z position if the
        /// pen is down, and then resynchronizes the Z values with the soft frame, whose result it
        /// returns. A failure of the movement-value sync or of the second wait returns early and
        /// skips the pen steps.
        /// </summary>
        protected override Result executeCleanUpAfterAbortExecution()
        {
            Result retValue = Result.NoError;

            // This call's result is not evaluated; the second synchronize call below is the
            // checked one.
            SynchronizeMachine(15000, 2500);

            retValue = SettingSynchronization.synchronizeMovementValues(this, m_Settings);
            if (retValue != Result.NoError)
            {
                return retValue;
            }

            retValue = SynchronizeMachine(15000, 2500);
            if (retValue != Result.NoError)
            {
                return retValue;
            }

            PenState state = PenState.Up;
            m_Pen.GetExpectedPenState(ref state);

            // The current pen-down height is read back only when the pen is down, and it is
            // written into Movement's Z coordinate so the software position matches the
            // controller. If the read fails, the Z coordinate keeps its value.
            if (m_Pen.CurrentState == PenState.Down)
            {
                double zPosition = 0;
                var result = m_Pen.GetCurrentPenDownHeight(out zPosition);

                if (result == Result.NoError)
                {
                    // set position to current value
                    Movement.CurrentPosition_mm.Z = zPosition;
                    // Raises an information event with code 0 and no arguments after the Z
                    // correction.
                    EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ModuleID.PRITALIO, 0, DateTime.Now.ToString(), InfoType.Information, 1, string.Empty, new object[0]));
                }
            }

            return m_Pen.SynchronizeZValuesSoftFrame(this, m_Settings, true);
        }

        /// <summary>
        /// Maps a controller error code to recovery steps. The tool exchange state is checked
        /// first, and a failure there is returned before anything else runs. After the switch, a
        /// NoError result turns the light green, re-reads the cover, pressure and extraction filter
        /// states and stops the spindle; any other result sets the cover state to Unknown.
        /// </summary>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result CleanUpAfterError(int theErrorCode)
        {
            Result retVal = Result.NoError;
            CoverState coverState = CoverState.Unknown;
            ExtractionFilterState extractionFilterState = default(ExtractionFilterState);
            bool pressureOK = true;
            string strErrorDescription = "";

            m_MotionIO.GetErrorDescription(theErrorCode, ref strErrorDescription);

            retVal = m_ToolController.ToolExchange.CheckToolExchangeState();
            if (retVal != Result.NoError)
            {
                return retVal;
            }

            // Codes not defined in ErrorCodes.SMCU4 still cast, fall into the default case and
            // report NoError.
            ErrorCodes.SMCU4 errorCode = (ErrorCodes.SMCU4)theErrorCode;
            
            switch (errorCode)
            {
                case ErrorCodes.SMCU4.Spindle_VoltageTooLow:
                    {
                        // Fast stop is held on, with a yellow light, while the clean-up and axis
                        // initialization run, and it is released afterward whatever their results.
                        m_Cover.SwitchFastStop(true);
                        Result cleanUpResult = executeCleanUpAfterAbortExecution();
                        m_StatusLight.SetLight(StatusLightColor.Yellow);
                        Result initResult = m_Startup.InitializizeAxes();
                        // retVal already starts as NoError and only this block could change it.
                        // A failed clean-up or axis initialization is returned as the result, so
                        // the green-light path is taken only when both succeed.
                        if (cleanUpResult == Result.NoError && initResult == Result.NoError)
                        {
                            retVal = Result.NoError;
                        }
                        else
                        {
                            retVal = cleanUpResult != Result.NoError ? cleanUpResult : initResult;
                        }
                        m_Cover.SwitchFastStop(false);
                        break;
                    }

                case ErrorCodes.SMCU4.LaserMountingPlate_TemperatureOutOfRange:
                    // The laser is marked uninitialized and disabled only when it is present and
                    // available. retVal stays NoError, so the green-light steps after the switch
                    // still run.
                    if (PritalioLaser != null && PritalioLaser.IsAvailable())
                    {
                        PritalioLaser.LaserStatus = Beam_Pritalio.LaserState.NOT_INITIALIZED;
                        PritalioLaser.EnableLaser(false, 0);
                    }
                    break;

                // reinitialize the axes
                case ErrorCodes.SMCU4.Acceleration_Min:
                // Axis, motor, temperature and referencing faults all re-initialize the axes. The
                // result of the initialization becomes the return value and decides between the
                // green path and the Unknown path below.
                case ErrorCodes.SMCU4.Acceleration_Max:
                case ErrorCodes.SMCU4.AxisNotAvailable:
                case ErrorCodes.SMCU4.AxisLimitSwitchXMin:
                case ErrorCodes.SMCU4.AxisLimitSwitchXMax:
                case ErrorCodes.SMCU4.AxisLimitSwitchYMin:
                case ErrorCodes.SMCU4.AxisLimitSwitchYMax:
                case ErrorCodes.SMCU4.AxisLimitSwitchZMin:
                case ErrorCodes.SMCU4.AxisLimitSwitchZMax:
                case ErrorCodes.SMCU4.EndPhase_Error:
                case ErrorCodes.SMCU4.WrongCommandForNonInitializedMachine:
                case ErrorCodes.SMCU4.Spindle_MotorError:
                case ErrorCodes.SMCU4.StepMotor_VoltageTooLow:
                case ErrorCodes.SMCU4.ReferencingNeeded:
                case ErrorCodes.SMCU4.Board_TemperatureTooHigh:
                case ErrorCodes.SMCU4.EndPhaseX_TemperatureTooHigh:
                case ErrorCodes.SMCU4.EndPhaseY_TemperatureTooHigh:
                case ErrorCodes.SMCU4.EndPhaseZ_TemperatureTooHigh:
                case ErrorCodes.SMCU4.EndPhaseHF_EC_TemperatureTooHigh:
                case ErrorCodes.SMCU4.EndPhaseClamp_TemperatureTooHigh:
                case ErrorCodes.SMCU4.MotorX_OverCurrent:
                case ErrorCodes.SMCU4.MotorY_OverCurrent:
                case ErrorCodes.SMCU4.MotorZ_OverCurrent:
                case ErrorCodes.SMCU4.Spindle_OverCurrent:
                case ErrorCodes.SMCU4.Clamp_OverCurrent:
                case ErrorCodes.SMCU4.Voltage24V_OverCurrent:
                case ErrorCodes.SMCU4.ReferencingX_HomingFailed:
                case ErrorCodes.SMCU4.ReferencingY_HomingFailed:
                case ErrorCodes.SMCU4.ReferencingZ_HomingFailed:
                case ErrorCodes.SMCU4.ReferencingX_ReleasingFailed:
                case ErrorCodes.SMCU4.ReferencingY_ReleasingFailed:
                case ErrorCodes.SMCU4.ReferencingZ_ReleasingFailed:
                case ErrorCodes.SMCU4.HomingSwitchDetphLimiterFailed:
                case ErrorCodes.SMCU4.ReleasingSwitchDetphLimiterFailed:
                    // Fast stop is switched on before the initialization and off after it, so it
                    // is released even when the initialization fails.
                    m_Cover.SwitchFastStop(true);
                    m_StatusLight.SetLight(StatusLightColor.Yellow);
                    retVal = m_Startup.InitializizeAxes();
                    m_Cover.SwitchFastStop(false);
                    break;

                case ErrorCodes.SMCU4.FastStop:
                case ErrorCodes.SMCU4.FastStopActivated:
                case ErrorCodes.SMCU4.SafetyCircuitNegativePressure_NotOK:
                    // The laser is marked uninitialized first. If the abort clean-up fails, an
                    // abort with reason CoverOpen is issued and its result replaces the failure,
                    // so the method still ends on the green path when that abort succeeds.
                    if (PritalioLaser != null)
                    {
                        PritalioLaser.LaserStatus = Beam_Pritalio.LaserState.NOT_INITIALIZED;
                    }
                    retVal = cleanUpAfterAbortExecution();
                    if (retVal != Result.NoError)
                    {
                        retVal = AbortExecution(AbortReason.CoverOpen);
                    }
                    break;

                case ErrorCodes.SMCU4.CompressedAir_NotOK:
                    {
                        Rect3D softFrame = PritalioSettings.Dimensions.SoftFrame_mm;
                        // The Z limits are sent as the soft frame in millimetres times 1000; for
                        // example, ZMin -3.5 and ZMax 0.5 become -3500 and 500. The clean-up
                        // result assigned next replaces this result, so only the clean-up and the
                        // fallback abort decide retVal.
                        retVal = MotionIO.SetAxisLimits(
                            ZAxis.ZAxisCode,
                            softFrame.ZMin * 1000,
                            softFrame.ZMax * 1000);
                        retVal = cleanUpAfterAbortExecution();
                        if (retVal != Result.NoError)
                        {
                            retVal = AbortExecution(AbortReason.CoverOpen);
                        }
                        break;
                    }

                //cover open
                case ErrorCodes.SMCU4.SafetyCircuitCover_NotOK:
                    // For an open cover, only the laser is marked uninitialized. retVal stays
                    // NoError, so the state refresh and the green light after the switch still
                    // follow.
                    if (PritalioLaser != null)
                    {
                        PritalioLaser.LaserStatus = Beam_Pritalio.LaserState.NOT_INITIALIZED;
                    }
                    break;

                case ErrorCodes.SMCU4.ExtensionBoardReboot:
                    // HasAxis as defined in this class answers false for Z2, so this block runs
                    // only when a derived class reports a second Z axis that is a full axis.
                    if (HasAxis(AxisID.Z2) && ZAxis1.IsFullAxis)
                    {
                        Settings_Dimensions dimensions = PritalioSettings.Dimensions;
                        // z2Result starts as UndefinedError, so a negative MaxZ2_mm skips the
                        // limit command but still makes retVal UndefinedError. With MaxZ2_mm 40,
                        // the limits 0 and 40000 are sent instead.
                        Result z2Result = Result.UndefinedError;

                        if (dimensions.MaxZ2_mm >= 0)
                        {
                            z2Result = ZAxis1.SetAxisLimitsZ(0, dimensions.MaxZ2_mm * 1000);
                        }
                        if (z2Result != Result.NoError)
                        {
                            retVal = z2Result;
                        }

                        // The second Z axis is referenced even when setting its limits failed. A
                        // referencing failure overwrites retVal; otherwise the earlier failure is
                        // kept.
                        z2Result = ZAxis1.MoveToReference();
                        SynchronizeMachine();
                        if (z2Result != Result.NoError)
                        {
                            retVal = z2Result;
                        }
                    }
                    break;

                // no preparation steps needed
                case ErrorCodes.SMCU4.NoError:
                // The listed codes, and any code not named elsewhere, need no recovery and report
                // NoError.
                case ErrorCodes.SMCU4.Voltage24V_Current:
                case ErrorCodes.SMCU4.ConnectionLost:
                case ErrorCodes.SMCU4.HardwareFPGA:
                case ErrorCodes.SMCU4.Clamp_Timeout:
                case ErrorCodes.SMCU4.ClampLimitClosed:
                case ErrorCodes.SMCU4.ClampLimitOpen:
                case ErrorCodes.SMCU4.MotorX_TemperatureTooHigh:
                case ErrorCodes.SMCU4.MotorY_TemperatureTooHigh:
                case ErrorCodes.SMCU4.Dispenser_TemperatureTooHigh:
                case ErrorCodes.SMCU4.ExtensionBoard_Timeout:
                case ErrorCodes.SMCU4.DetphLimiterCommandFailed:
                case ErrorCodes.SMCU4.LaserCalibrationFailed:
                case ErrorCodes.SMCU4.LaserCommandFailed:
                case ErrorCodes.SMCU4.LaserController_Timeout:
                case ErrorCodes.SMCU4.LaserController:
                case ErrorCodes.SMCU4.LaserPowerDelayNotReached:
                default:
                    retVal = Result.NoError;
                    break;
            }

            if (retVal == Result.NoError)
            {
                m_StatusLight.SetLight(StatusLightColor.Green);
                pressureOK = true;
                m_Cover.GetCoverState(ref coverState, true);
                Cover.GetPressureState(ref pressureOK, true);
                m_VacuumCleaner.GetExtractionFilterState(ref extractionFilterState, true);
                // Every spindle motor gets rotation 0, and only a SpindleMotor_SMCU4 additionally
                // gets forceMotorOff.
                m_SpindleMotor.SetRotation(0L);

                if (m_SpindleMotor is SpindleMotor_SMCU4)
                {
                    // force the motor in off bit, no error raised 
                    (m_SpindleMotor as SpindleMotor_SMCU4).forceMotorOff();
                }
            }
            else
            {
                Cover.CoverStateChanged(CoverState.Unknown);
            }

            return retVal;
        }
        #endregion

        #region initWarmUpDescription

        /// <summary>
        /// Stores a single warm-up entry with key 120 and value 0.5, replacing any description set
        /// before.
        /// </summary>
        protected override void initWarmUpDescription()
        {
            List<KeyValuePair<double, double>> ctrlWarmUp;

            ctrlWarmUp = new List<KeyValuePair<double, double>>();
            ctrlWarmUp.Add(new KeyValuePair<double, double>(120, 0.5));

            this.WarmUpDescription = ctrlWarmUp;
        }
        #endregion


        #region optional axes
        /// <summary>
        /// Only X, Y and Z are reported. Z2 and every other AxisID fall through to false, which
        /// gates the second-axis recovery in CleanUpAfterError.
        /// </summary>
        internal override bool HasAxis(GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID theAxis)
        {
            switch (theAxis)
            {
                case GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.X:
                case GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.Y:
                case GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID.Z:
                    return true;
            }
            return false;      
        }
        #endregion

        #region
        protected override string getConfigPath()
        {
            // Returns an empty path.
            return string.Empty;
        }
        #endregion

        #region machineparameter handling
        /// <summary>
        /// Created on first use by ReadMachineParameterValue and then used to serialize its
        /// command, wait and response sequence, so concurrent callers of that method don't read
        /// each other's responses.
        /// </summary>
        private object m_RVLock;

        /// <summary>
        /// Sends the read command for a parameter, waits for the machine and reads the script
        /// response. While the response equals the invalid-value resource text it retries up to
        /// three times, then returns the value stripped of its marker and terminator. A failing
        /// MotionIO or synchronize call is returned at once, with the empty out value set below.
        /// </summary>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadMachineParameterValue(int aParameterValueId, out string aTrimmedResponse)
        {
            Result retVal = Result.NoError;
            string strResponse;

            if (m_RVLock == null)
            {
                m_RVLock = new object();
            }

            lock (m_RVLock)
            {
                aTrimmedResponse = string.Empty;

                // The id is embedded directly; for example, id 12 sends "!RV12;".
                retVal = m_MotionIO.PutScriptCommand(String.Format("!RV{0};", aParameterValueId));
                if (retVal != Result.NoError)
                {
                    return retVal;
                }

                strResponse = string.Empty;
                retVal = SynchronizeMachine();
                if (retVal != Result.NoError)
                {
                    return retVal;
                }

                retVal = m_MotionIO.GetScriptResponse(ref strResponse);
                if (retVal != Result.NoError)
                {
                    return retVal;
                }

                // the controller may answer with an invalid value shortly after a reboot, read again
                int tryCounter = 0;
                // At most four commands are sent in total. If the last response is still the
                // invalid-value text, that text is trimmed and returned with NoError.
                while (string.Equals(strResponse, Properties.Resources.CommunicationError_InvalidValue) && tryCounter < 3)
                {
                    retVal = m_MotionIO.PutScriptCommand(String.Format("!RV{0};", aParameterValueId));
                    if (retVal != Result.NoError)
                    {
                        return retVal;
                    }

                    retVal = SynchronizeMachine();
                    if (retVal != Result.NoError)
                    {
                        return retVal;
                    }

                    retVal = m_MotionIO.GetScriptResponse(ref strResponse);
                    if (retVal != Result.NoError)
                    {
                        return retVal;
                    }

                    tryCounter++;
                }

                // Leading whitespace is removed, then every leading V or v, then trailing
                // whitespace, then every trailing semicolon. For example, " V250; " becomes "250",
                // while whitespace between the marker and the digits is kept.
                aTrimmedResponse = strResponse.TrimStart().TrimStart(new char[] { 'V', 'v' });
                aTrimmedResponse = aTrimmedResponse.TrimEnd().TrimEnd(new char[] { ';' });

                return Result.NoError;
            }
        }

        #endregion

        #region FOR HMI CONTROL

        /// <summary>
        /// Sends the X, Y and Z backlash as three script commands in that order, after checking the
        /// connection and that the firmware is newer than the named build. Millimetre values are
        /// multiplied by 1000 and formatted with Machine2D.FormatProvider, and zero or negative
        /// values send 0. For example, 0.05 mm on X sends "A_X50".
        /// </summary>
        internal override Result setBacklashValues(double theBacklashX_mm, double theBacklashY_mm, double theBacklashZ_mm)
        {
            Result returnValue = Result.NoError;
            string txt;

            if (!IsConnected)
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NotConnected;
            }

            bool fwSupportsMultiDirBacklash;
            // A failed check and an older firmware both return FirmwareNotSupported before any
            // command is sent.
            Result fwCheckRes = m_DeviceInfo.CheckFirmwareNewerThan("SMCU4_S_096b", out fwSupportsMultiDirBacklash);
            if (fwCheckRes != Result.NoError)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.FirmwareNotSupported;
            if (!fwSupportsMultiDirBacklash)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.FirmwareNotSupported;

            txt = "A_X0";
            if (theBacklashX_mm > 0)
            {
                txt = string.Format("A_X{0}", (theBacklashX_mm * 1000.0).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider));
            }
            returnValue = m_MotionIO.PutScriptCommand(txt);
            // A rejected command returns ValueOutOfRange at once. Axes already sent keep their new
            // values, and the remaining axes are not sent.
            if (returnValue != Result.NoError)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ValueOutOfRange;

            txt = "A_Y0";
            if (theBacklashY_mm > 0)
            {
                txt = string.Format("A_Y{0}", (theBacklashY_mm * 1000.0).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider));
            }
            returnValue = m_MotionIO.PutScriptCommand(txt);
            if (returnValue != Result.NoError)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ValueOutOfRange;

            txt = "A_Z0";
            if (theBacklashZ_mm > 0)
            {
                txt = string.Format("A_Z{0}", (theBacklashZ_mm * 1000.0).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider));
            }
            returnValue = m_MotionIO.PutScriptCommand(txt);
            if (returnValue != Result.NoError)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ValueOutOfRange;

            return Result.NoError; 
        }

        internal override bool IsAccelerationDiversified
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region IM#1183 UTF8 ENCODING
        /// <summary>
        /// Returns the UTF-8 bytes of the string. UTF8Encoding.GetBytes writes no byte-order mark,
        /// and a null string throws ArgumentNullException.
        /// </summary>
        private byte[] StringToUTF8ByteArray(string theXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray = encoding.GetBytes(theXmlString);
            return byteArray;
        }
        #endregion
        #region backup memory management

        #region Writing to machines memory device:=S-Controller memory
        public override bool SupportsWritingToMachineMemory
        {
            get { return true; }
        }
        #endregion

        #region reading settings from autorun program header
        public override bool SupportsUsingExternalSettingsFile
        {
            get { return false; }
        }


        #endregion


        #endregion
        #region Camera AutoFocus

        public override bool SupportsAutoFocus
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Set-Up functionality (see effectivity data)


        /// <summary>
        /// Replaces the set-up step table with the common SMCU4 entries. Until this has run,
        /// IsSetUpStepNecessary answers false for every step, and derived classes can add or change
        /// entries afterward.
        /// </summary>
        protected void initCommonSetUpSteps()
        {
            // define possible steps
            m_PossibleSetUpSteps = new Dictionary<SetUpSteps, bool>();

            // Unknown is kept in the table but disabled, so it is reported as not necessary.
            m_PossibleSetUpSteps[SetUpSteps.Unknown] = false;
            m_PossibleSetUpSteps[SetUpSteps.SetMachineName] = true;
            m_PossibleSetUpSteps[SetUpSteps.ExecuteCircleTestDrilling] = true;
            m_PossibleSetUpSteps[SetUpSteps.ExecuteCircleTestMilling] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachBacklash] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachTableHeight] = true;
            m_PossibleSetUpSteps[SetUpSteps.DrillReferenceHole] = true;

            m_PossibleSetUpSteps[SetUpSteps.CreateCalibrationFile] = true;
            m_PossibleSetUpSteps[SetUpSteps.DrillCalibrationPattern] = true;

            m_PossibleSetUpSteps[SetUpSteps.WriteToMachine] = true;
            m_PossibleSetUpSteps[SetUpSteps.MovementStressTest] = true;

        }

        /// <summary>
        /// A step must pass three gates: the table exists, contains the step, and marks it true.
        /// TeachTableHeight and the calibration, reference-hole and circle-test steps then answer
        /// true; every other enabled step, for example TeachBacklash, is decided by
        /// isSetUpStepNecessaryForMachineType.
        /// </summary>
        internal override bool IsSetUpStepNecessary(SetUpSteps theStep)
        {
            if (null == m_PossibleSetUpSteps)
            {
                return false;
            }

            if (!m_PossibleSetUpSteps.ContainsKey(theStep))
            {
                return false;
            }

            if (!m_PossibleSetUpSteps[theStep])
            {
                return false;
            }

            if (theStep == SetUpSteps.TeachTableHeight)
            {
                return true;
            }

            // DrillCalibrationPattern, CreateCalibrationFile, DrillReferenceHole, and the circle tests are valid for all machines
            switch (theStep)
            {
                case SetUpSteps.DrillCalibrationPattern:
                case SetUpSteps.CreateCalibrationFile:
                case SetUpSteps.DrillReferenceHole:
                case SetUpSteps.ExecuteCircleTestDrilling:
                case SetUpSteps.ExecuteCircleTestMilling:
                    return true;
                default:
                    {
                        return isSetUpStepNecessaryForMachineType(theStep);
                    }

            }

        }


        #endregion

        #region EventProcessing

        /// <summary>
        /// Handles a controller event code. It returns whether ClearFault succeeded for codes 0 and
        /// 231, true for the vacuum, cover, pressure, dispenser and 5000 to 5002 codes, and false
        /// for every other code.
        /// </summary>
        protected override bool handleMotionIOEvent(
           GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theEventType,
           int theEventCode,
           int theOriginalEventCode)
        {
            Result retValue = Result.NoError;
            Result clearResult = Result.NoError;

            // On H103, codes 6001 to 6099 other than 6023 and 6039 are treated as 6083 before the
            // switch; for example, 6050 aborts with MachineFault. Codes 6000 and 6100 are not
            // remapped and reach the default case.
            if (MachineType == PritalioTypes.H103 &&
                theEventCode > 6000 && theEventCode < 6100 &&
                theEventCode != 6023 && theEventCode != 6039)
            {
                theEventCode = 6083;
            }

            // HANDLE ALL EVENTS 
            switch (theEventCode)
            {
                // Clears fault 0, and a failure is shown to the user only in the Service host
                // application.
                case 0:
                    clearResult = m_MotionIO.ClearFault(0);
                    if (clearResult != Result.NoError && m_Host == HostApplication.Service)
                    {
                        UIHelper.ShowServiceInfo(ApplicationMainForm, string.Format(string.Empty, clearResult), string.Empty);
                    }
                    return clearResult == Result.NoError;

                // Only records the uncleared fast stop; nothing is cleared or aborted here.
                case 110:
                case 220:
                    HasUnclearedFastStop = true;
                    return false;

                case 185:
                    AbortExecution(AbortReason.MachineFault);
                    EventsAndMessages.fireDiodeTemperatureHighEvent();
                    return false;

                case 192:
                    // The focus distance is reset to -1 only when a focus controller exists,
                    // before the connection-lost handling runs.
                    if (Camera.FocusController != null)
                    {
                        PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
                    }
                    handleConnectionLost();
                    return false;

                case 230:
                    AbortExecution(AbortReason.MachineFault);
                    return false;

                case 231:
                    // Clears fault 220 rather than the received code, then switches the laser
                    // circuit power off when a laser is present, even if clearing failed.
                    retValue = m_MotionIO.ClearFault(220);
                    if (retValue != Result.NoError && m_Host == HostApplication.Service)
                    {
                        UIHelper.ShowServiceInfo(ApplicationMainForm, string.Format(string.Empty, retValue), string.Empty);
                    }
                    if (PritalioLaser != null)
                    {
                        PritalioLaser.SetLaserCircuitPowerStatus(false);
                    }
                    return retValue == Result.NoError;

                case 232:
                    AbortExecution(AbortReason.MachineFault);
                    return false;

                // Codes 1021 and 1022 only switch the vacuum cleaner OK flag.
                case 1021:
                    VacuumCleaner.IsVacuumCleanerOK = false;
                    return true;

                case 1022:
                    VacuumCleaner.IsVacuumCleanerOK = true;
                    return true;

                // Cover opening resets the focus distance to -1 unconditionally, unlike code 192,
                // and then reports the cover as open; code 1052 reports it closed.
                case 1051:
                    PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
                    m_Cover.CoverStateChanged(CoverState.Open);
                    return true;

                case 1052:
                    m_Cover.CoverStateChanged(CoverState.Closed);
                    return true;

                // Codes 1061 and 1062 forward the pressure state as OK or LOW.
                case 1061:
                    Cover.PressureStateChanged(PressureState.OK);
                    return true;

                case 1062:
                    Cover.PressureStateChanged(PressureState.LOW);
                    return true;

                case 2000:
                    m_Dispenser.DispenserRemoved();
                    // Dispenser removal and mounting are always forwarded, but the fault is
                    // cleared only when the event arrives as an error. The ClearFault result does
                    // not affect the returned true.
                    if (theEventType == InfoType.Error)
                    {
                        m_MotionIO.ClearFault(2000);
                    }
                    return true;

                case 2001:
                    m_Dispenser.DispenserMounted();
                    if (theEventType == InfoType.Error)
                    {
                        m_MotionIO.ClearFault(2001);
                    }
                    return true;

                case 4001:
                    m_MotionIO.ClearFault(theEventCode);
                    // The fault is cleared first, and an abort follows only while fast stop is
                    // still active.
                    if (Cover.IsFastStopActive)
                    {
                        AbortExecution(AbortReason.MachineFault);
                    }
                    return false;

                // These codes are acknowledged with true and no further action.
                case 5000:
                case 5001:
                case 5002:
                    return true;

                // Code 6023 fires the diode temperature event and aborts, while 6039 only fires
                // the event.
                case 6023:
                    EventsAndMessages.fireDiodeTemperatureHighEvent();
                    AbortExecution(AbortReason.MachineFault);
                    return false;

                case 6039:
                    EventsAndMessages.fireDiodeTemperatureHighEvent();
                    return false;

                // Reached directly or through the H103 remapping above.
                case 6083:
                    AbortExecution(AbortReason.MachineFault);
                    return false;

                default:
                    return false;
            }
        }
        #endregion


        #region  movement, structure update

        protected override TimeSpan getDepthLimiterCheckNeededTime()
        {
            // Returns a negative span of one second.
            return new TimeSpan(0, 0, -1);
        }

        #endregion
    }
}
