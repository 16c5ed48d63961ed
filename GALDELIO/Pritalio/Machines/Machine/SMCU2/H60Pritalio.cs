using System.Collections.Generic;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine.SMCU2;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
    /// <summary>
    ///  The H60Pritalio that is configurable
    /// </summary>
    public class H60Pritalio : HPritalio_SMCU2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="H60Pritalio"/> class.
        /// </summary>
        public H60Pritalio()
            : base()
        {
            // nothing to do in addition
        }

        /// <summary>
        /// Initializes the warm up description.
        /// </summary>
        protected override void initWarmUpDescription()
        {
            // Each pair is read by the base class; neither the units of the numbers nor their
            // order is checked here.
            List<KeyValuePair<double, double>> warmUpPlan =
                new List<KeyValuePair<double, double>>();
            // Steps are added in ascending order of the first value, 60 then 120, with the second
            // value rising from 0.25 to 0.5.
            warmUpPlan.Add(new KeyValuePair<double, double>(60, 0.25));
            warmUpPlan.Add(new KeyValuePair<double, double>(120, 0.5));

            // Replaces any plan the base class set, so this model uses only these two steps.
            WarmUpDescription = warmUpPlan;
        }

        /// <summary>
        /// Gets a value indicating whether [supports standby].
        /// </summary>
        /// <value>
        /// <c>true</c> if [supports standby]; otherwise, <c>false</c>.
        /// </value>
        public override bool SupportsStandby
        {
            get
            {
                // With false here, standby is not offered for this model.
                return false;
            }
        }

        /// <summary>
        /// Gets the value if machine has Z1axis.
        /// </summary>
        /// <value> If Machine has Z1axis -> true.
        /// otherwise -> false.
        /// </value>
        protected override bool hasZ1Axis
        {
            get
            {
                // Must stay false to match the ZAxis_None objects created for both axes below.
                return false;
            }
        }

        /// <summary>
        /// Keep a machine awake for a certian amount of time.
        /// Used just in laydown mode
        /// </summary>
        /// <param name="theSwitch">If true then alive.</param>
        /// <returns>Result of operation</returns>
        public override Result KeepAliveSwitch(bool theSwitch)
        {
            // Returns Ok without doing anything, so callers in laydown mode see success although
            // nothing is switched.
            return Result.Ok;
        }

        /// <summary>
        /// Gets the type of the spindle motor.
        /// </summary>
        /// <value>
        /// The type of the spindle motor.
        /// </value>
        public override Core.Client.IContracts.Enumerations.Mode.SpindleType
            SpindleMotorType
        {
            get
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Mode.
                    SpindleType.PRITALIO_H60;
            }
        }

        /// <summary>
        /// Gets the type of the machine.
        /// </summary>
        /// <value>The type of the machine.</value>
        public override PritalioTypes MachineType
        {
            get
            {
                return PritalioTypes.H60;
            }
        }

        /// <summary>
        /// Gets the short name for Machine.
        /// </summary>
        /// <value>The short name for Machine.</value>
        public override string ShortMachineName
        {
            get
            {
                // This short name is fixed for this model, and code that looks up the machine by
                // short name must use the same string.
                return "lvp205032";
            }
        }

        /// <summary>
        /// initializes the object reference
        /// for the Z1Axis
        /// </summary>
        /// <returns>
        /// initialization result
        /// </returns>
        protected override Result initMachineComponent_ZAxis()
        {
            m_ZAxis = new ZAxis_None(this);
            // Both Z references get a ZAxis_None object instead of null, so shared code can call
            // them without a null check even though hasZ1Axis is false.
            m_ZAxis1 = new ZAxis_None(this);
            return Result.Ok;
        }

        /// <summary>
        /// initializes the object reference
        /// for the Startup
        /// </summary>
        /// <returns>
        /// initialization result
        /// </returns>
        protected override Result initMachineComponent_Startup()
        {
            // The HX60 startup sequence is used for this model.
            m_Startup = new Startup_SMCU2_HX60(this);
            return Result.Ok;
        }

        /// <summary>
        /// Camera availability for this Pritalio
        /// </summary>
        /// <value>The default camera.</value>
        public override Core.Client.IContracts.Enumerations.State.OptionState
            DefaultCameraAvailability
        {
            get
            {
                // The camera is reported as available by default for this model.
                return Core.Client.IContracts.Enumerations.State.OptionState.
                    Available;
            }
        }
    }
}
