/*
 * Abstract base for SMCU2 controllers, overriding PritalioController hooks with fixed choices.
 * Each init method builds one component, passing this controller in: SMCU2 variants for the life
 * time counter, device info, connection and drilling, and FlashMemory_None and Dispenser_None for
 * flash memory and the dispenser. Capability properties return constants, and several operations
 * succeed without doing anything. Motion IO events and error codes are mapped to reactions. For a
 * limit switch error, the affected axes are found by matching strings in the motion controller's
 * error text, then they are restarted, sent to reference, and the position is re-read.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing;
using GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage;
using GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Common.ErrorCodes;
using GALDELIO.Machines.Pritalio.Machine.DeviceInfoControlling;
using GALDELIO.Machines.Pritalio.Machine.Movement;
using GALDELIO.Machines.Pritalio.StateControlling.Connecting;

namespace GALDELIO.Machines.Pritalio.Machine
{
    // Valid for SMCU2 machines
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Pritalio_SMCU2 : PritalioController
    {
        #region Constructor

        protected Pritalio_SMCU2()
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Does nothing while settings are null.
        /// </summary>
        protected override void updateOutdatedSettings()
        {
            if (m_Settings == null)
            {
                return;
            }

            if (this is S62PritalioVirtual &&
                m_Settings.MachineSynchronization.VersionSettingsFileWritten <= new Version(1, 1, 1, 1))
            {
                m_Settings.CurrentToolZHub_mm = Math.Max(1.0, m_Settings.CurrentToolZHub_mm);
                m_Settings.FreeDriveHeight_mm = Math.Max(1.5, m_Settings.FreeDriveHeight_mm);
            }
        }

        #endregion

        #region Properties

        public override sealed bool NeedsSpindleWarmUp
        {
            get
            {
                return true;
            }
        }

        public override double ReferenceHoleDepth_mm
        {
            get
            {
                return 4.5;
            }
        }

        public override bool HasReferenceHoleStripes
        {
            get
            {
                return true;
            }
        }

        internal override LMVCameraTypes Default_CameraType
        {
            get
            {
                return LMVCameraTypes.IDS;
            }
        }

        protected override int SystemType
        {
            get
            {
                return 5;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Flash memory gets a placeholder component, and initialization still reports success.
        /// </summary>
        protected override Result initMachineComponent_FlashMemory()
        {
            this.m_FlashMemory = new FlashMemory_None(this);
            return Result.RESULT_SUCCESS;
        }

        protected override Result initMachineComponent_LifeTimeCounter()
        {
            this.m_LifeTimeCounter = new LifeTimeCounter_SMCU2(this);
            return Result.RESULT_SUCCESS;
        }

        protected override Result initMachineComponent_Dispenser()
        {
            this.m_Dispenser = new Dispenser_None(this);
            return Result.RESULT_SUCCESS;
        }

        protected override Result initMachineComponent_DeviceInfo()
        {
            this.m_DeviceInfo = new DeviceInfo_SMCU2(this);
            return Result.RESULT_SUCCESS;
        }

        protected override Result initMachineComponent_Connection()
        {
            this.m_Connection = new Connection_SMCU2(this);
            return Result.RESULT_SUCCESS;
        }

        protected override Result initMachineComponent_Drilling()
        {
            // The rotation comes from SpindleMotorType, so that property must be valid before
            // drilling is initialized.
            this.m_Drilling = new Drilling_SMCU2(this,
                PritalioUtility.GetDefaultRotationForSpindleType(SpindleMotorType));
            return Result.RESULT_SUCCESS;
        }

        public override bool SupportsRefHoleDrillingWithMillingDepthLimiter
        {
            get
            {
                return false;
            }
        }

        public override int Connection_Baudrate
        {
            get
            {
                return 57600;
            }
        }

        internal override bool IsAccelerationDiversified
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// This override, and the next three, report success without any action. setBacklashValues
        /// ignores all three values it is given.
        /// </summary>
        protected override Result executeCleanUpAfterAbortExecution()
        {
            return Result.RESULT_SUCCESS;
        }

        public override Result RestoreState()
        {
            return Result.RESULT_SUCCESS;
        }

        public override Result CheckDeviceType()
        {
            return Result.RESULT_SUCCESS;
        }

        internal override Result setBacklashValues(double theBacklashX_mm,
            double theBacklashY_mm, double theBacklashZ_mm)
        {
            return Result.RESULT_SUCCESS;
        }

        public override bool SupportsWritingToMachineMemory
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The height is stored only in the settings object and is not sent to the machine. With no
        /// settings, it returns RESULT_INVALID_MACHINE_SETTINGS_ERROR.
        /// </summary>
        internal override Result SetToolMagazineChangeHeight(double theChangeHeight_mm)
        {
            if (this.m_Settings != null)
            {
                this.m_Settings.ToolMagazineChangeHeight_mm = theChangeHeight_mm;
                return Result.RESULT_SUCCESS;
            }

            return Result.RESULT_INVALID_MACHINE_SETTINGS_ERROR;
        }

        internal override Result SetToolMagazineMaxChangeHeight(double theChangeHeight_mm)
        {
            if (this.m_Settings != null)
            {
                this.m_Settings.ToolMagazineMaxChangeHeight_mm = theChangeHeight_mm;
                return Result.RESULT_SUCCESS;
            }

            return Result.RESULT_INVALID_MACHINE_SETTINGS_ERROR;
        }

        public override int TypeNumberForSN
        {
            get
            {
                return -1;
            }
        }

        protected override void initPossibleSetUpSteps()
        {
            // A new dictionary replaces any earlier one, so repeated calls start from a clean map.
            m_PossibleSetUpSteps = new Dictionary<SetUpSteps, bool>();

            // Every SetUpSteps value gets an entry, so lookups on this map never miss a key.
            foreach (SetUpSteps aStep in Enum.GetValues(typeof(SetUpSteps)))
            {
                m_PossibleSetUpSteps[aStep] = false;
            }

            // TeachTableHeight is the only step marked possible.
            m_PossibleSetUpSteps[SetUpSteps.TeachTableHeight] = true;
        }

        internal override bool IsSetUpStepNecessary(SetUpSteps aStep)
        {
            // Returns false for every step, whatever m_PossibleSetUpSteps holds.
            return false;
        }

        public override bool SupportsDispenser
        {
            get
            {
                return false;
            }
        }

        /// <see cref="PritalioController.ReadMachineParameterValue"/>
        public override Result ReadMachineParameterValue(int theParameterValueId, out string theTrimmedResponse)
        {
            // The out parameter must be assigned before returning. The caller gets an empty string
            // together with RESULT_ERROR.
            theTrimmedResponse = string.Empty;
            return Result.RESULT_ERROR;
        }

        protected override bool handleMotionIOEvent(int theEventType, int theEventCode, int theOriginalEventCode)
        {
            CoverState aCoverState;
            bool aPressureState;

            // Only event code 0 returns true. Codes 28, 30 and 701 disconnect the device, code 710
            // marks an uncleared fast stop, and every other code returns false without any action.
            switch (theEventCode)
            {
                case 0:
                    m_Cover.GetCoverState(out aCoverState, true);
                    // The pressure flag is seeded with true before it is passed by ref.
                    aPressureState = true;
                    m_Cover.GetPressureState(ref aPressureState, true);
                    return true;

                case 28:
                case 30:
                case 701:
                    this.m_Connection.DisconnectDevice();
                    return false;

                case 710:
                    HasUnclearedFastStop = true;
                    return false;

                default:
                    return false;
            }
        }

        internal override Point3D SafeStateForSwitchingOffPosition
        {
            get
            {
                return new Point3D(0, 0, 0);
            }
        }

        public override Result CleanUpAfterError(int theErrorCode)
        {
            Result aResult = Result.RESULT_INVALID_MACHINE_SETTINGS_ERROR;
            // Integers with no matching SMCUII member fall through to the default branch.
            SMCUII aErrorCode = (SMCUII)theErrorCode;

            switch (aErrorCode)
            {
                case SMCUII.NoError:
                    aResult = Result.RESULT_SUCCESS;
                    break;

                case SMCUII.LimitSwitchError:
                    aResult = clearLimitSwitchError();
                    break;

                case SMCUII.FastStop:
                    // After a fast stop, recovery is only a re-read of the current position. Its
                    // result is returned.
                    aResult = m_Movement.UpdateCurrentPosition();
                    break;

                default:
                    // Unlisted error codes count as handled and return success.
                    aResult = Result.RESULT_SUCCESS;
                    string anErrorDescription = "";
                    m_MotionIO.GetErrorDescription(theErrorCode, ref anErrorDescription);
                    break;
            }

            // Cover and pressure state are refreshed after every branch, whatever the branch
            // returned.
            CoverState aCoverState;
            m_Cover.GetCoverState(out aCoverState, true);
            bool done = true;
            m_Cover.GetPressureState(ref done, true);

            return aResult;
        }

        /// <summary>
        /// For each axis whose marker string appears in the motion controller's error text, it
        /// restarts that axis and moves it to reference. The first failure returns at once.
        /// </summary>
        private Result clearLimitSwitchError()
        {
            Result aResult = Result.RESULT_SUCCESS;
            // First, get the description to see which axis triggered the limit switch error
            int aReturnValue;
            string anErrorDescription = string.Empty;
            // Error code 706 is passed to fetch the text. A negative return is converted to a
            // Result and ends the method before any axis is touched.
            aReturnValue = m_MotionIO.GetErrorDescription(706, ref anErrorDescription);
            if (aReturnValue < 0)
            {
                return MotionIOConstants.ConvertMotionIOReturnValue(aReturnValue);
            }

            // Both sides are lowercased, so the match ignores case.
            anErrorDescription = anErrorDescription.ToLowerInvariant();

            // Next, search for all descriptions
            foreach (Axis anAxis in Enum.GetValues(typeof(Axis)))
            {
                String anErrorDescriptionString = this.getErrorDescriptionString(anAxis);

                // More than one axis can match. They are handled in the Axis enum's order, and
                // axes with an empty marker are skipped.
                if (!string.IsNullOrEmpty(anErrorDescriptionString) && anErrorDescription.Contains(anErrorDescriptionString.ToLowerInvariant()))
                {
                    // Clear the error
                    aReturnValue = m_MotionIO.StartAxisProcesses((short)anAxis);
                    if (aReturnValue < 0)
                    {
                        return MotionIOConstants.ConvertMotionIOReturnValue(aReturnValue);
                    }

                    aResult = m_Movement.MoveAxisToReference(anAxis);
                    if (aResult != Result.RESULT_SUCCESS)
                    {
                        return aResult;
                    }
                }
            }

            // Update our saved position for all axes. After an error, the MCS might ignore our saved status position.
            // E.g., after an X-axis hard limit error, the Y motors might be locked in place until the next movement
            aResult = m_Movement.UpdateCurrentPosition();

            return aResult;
        }

        private string getErrorDescriptionString(Axis anAxis)
        {
            // Only X, Y, Z and Z1 have markers. Every other axis gets an empty string, so
            // clearLimitSwitchError never acts on it.
            switch (anAxis)
            {
                case Axis.X:
                    return "smcu.acx.mc";

                case Axis.Y:
                    return "smcu.acy.mc";

                case Axis.Z:
                    return "smcu.dmc0.mc";

                case Axis.Z1:
                    return "smcu.dmc1.mc";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The packing position is the origin, the same point as SafeStateForSwitchingOffPosition.
        /// </summary>
        override public Point3D PackingPosition_mm
        {
            get
            {
                return new Point3D(0, 0, 0);
            }
        }

        /// <summary>
        /// Succeeds without any action.
        /// </summary>
        internal override Result CreateSafeStateForClamp()
        {
            return Result.RESULT_SUCCESS;
        }

        #endregion // Methods
    }
}
