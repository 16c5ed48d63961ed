/*
 * Defines the H100 machine on the SMCU2 controller family through overrides that return fixed
 * identity values: type, short name, spindle type and camera defaults. The init overrides fill the
 * inherited fields m_ZAxis1, m_ZAxis, m_Startup and m_PossibleSetUpSteps with H100-specific
 * objects, and they set the warm-up table and default settings. Keep-alive and standby are not
 * supported: the keep-alive switch does nothing and standby is reported as false.
 */
using System.Collections.Generic;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
using Mode = GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
    public sealed class H100Pritalio : HPritalio_SMCU2
    {
        /// <summary>
        /// The internal constructor means instances can only be created inside this assembly.
        /// </summary>
        internal H100Pritalio() { }

        protected override void initWarmUpDescription()
        {
            // Two entries ordered by key; the value doubles as the key doubles (60 gives 0.15, 120
            // gives 0.3).
            List<KeyValuePair<double, double>> theWarmUpTimes = new List<KeyValuePair<double, double>>();

            theWarmUpTimes.Add(new KeyValuePair<double, double>(60, 0.15));
            theWarmUpTimes.Add(new KeyValuePair<double, double>(120, 0.3));
            WarmUpDescription = theWarmUpTimes;
        }

        public override Result KeepAliveSwitch(bool theSwitch)
        {
            // The switch value is ignored and Okay is returned for both true and false.
            return Result.Okay;
        }

        public override bool SupportsStandby
        {
            get
            {
                return false;
            }
        }

        protected override bool hasZ1Axis
        {
            get { return true; }
        }

        protected override Result initMachineComponent_ZAxis()
        {
            // The dedicated Z1 axis gets the H100 implementation, matching hasZ1Axis returning
            // true, while the main Z axis is a ZAxis_None placeholder.
            m_ZAxis1 = new ZAxis_SMCU2_H100(this);
            m_ZAxis = new ZAxis_None(this);

            return Result.Okay;
        }

        public override Mode.SpindleType SpindleMotorType
        {
            get { return Mode.SpindleType.Unknown; }
        }

        public override PritalioTypes MachineType
        {
            get
            {
                return PritalioTypes.H100;
            }
        }

        public override string ShortMachineName
        {
            get { return "H100"; }
        }

        protected override string DefaultTlsFileName
        {
            get { return "H100.dll"; }
        }

        public override State.OptionState DefaultCameraAvailability
        {
            get
            {
                return State.OptionState.Available;
            }
        }

        protected override Result initMachineComponent_Startup()
        {
            m_Startup = new Startup_SMCU2_H100(this);
            return Result.Okay;
        }

        protected override void initPossibleSetUpSteps()
        {
            // A new dictionary is built on each call, so any earlier entries are discarded; a step
            // that has no entry makes an indexer lookup throw KeyNotFoundException.
            m_PossibleSetUpSteps = new Dictionary<SetUpSteps, bool>();
            m_PossibleSetUpSteps[SetUpSteps.Unknown] = false;
            m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachH100ToolSensor] = true;
        }

        protected override void initDefaultSettingsForMachine(Settings theSettings)
        {
            // A null settings object is skipped without error; only these six values are
            // overwritten and every other setting is left unchanged.
            if (theSettings != null)
            {
                theSettings.Material.MaterialThickness_mm = 1.55;
                theSettings.Dimensions.MaxZ2_mm = 1.8;
                theSettings.Camera.DefaultTeachingPosition_mm = new Core.Utility.Point2D(200, 200);
                theSettings.Material.SurfaceThickness_mm = 0.018;
                theSettings.Dimensions.PausePosition_mm = new Core.Utility.Point3D(150, 150, 0);
                theSettings.ToolExchange_UseAdjustmentForLongTools = true;
            }
        }

        public override CameraType DefaultCameraType
        {
            get
            {
                // The camera is available by default, but its type stays Undefined here, so the
                // actual type has to be set elsewhere.
                return CameraType.Undefined;
            }
        }
    }
}
