/*
 * Sets the H60 model's fixed values on top of the SMCU2 tool-exchange base: a 60K spindle type, no
 * Z1 axis, no camera by default and a two-entry warm-up list. Its two init overrides fill
 * inherited component fields, m_ZAxis with a ZAxis_None and m_Startup with a Startup_SMCU2_HX60,
 * and each returns NO_ERROR without any step that can fail.
 */
using System.Collections.Generic;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes;



namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// this class defines the interface for the pritalio H60
    /// </summary>
    public class H60Pritalio : HPritalio_SMCU2
    {
        public H60Pritalio()
        {
        }

        /// <summary>
        /// initialize the WarmUp description
        /// </summary>
        protected override void initWarmUpDescription()
        {
            // A new list is built on every call, so repeated initialisation replaces the previous
            // description rather than adding to it.
            List<KeyValuePair<double, double>> theList
                = new List<KeyValuePair<double, double>>();

            theList.Add(new KeyValuePair<double, double>(60, 0.25));
            theList.Add(new KeyValuePair<double, double>(120, 0.5));


            // The two pairs reach WarmUpDescription in the order added, with key 60 before key
            // 120.
            this.WarmUpDescription = theList;
        }

        #region ZAxisMember
        
        protected override bool hasZ1Axis
        {
            get
            {
                return false;
            }
        }
        #endregion


        #region SpindleType

        /// <summary>
        /// Returns the type of the spindle motor.
        /// </summary>
        public override SpindleType SpindleMotorType
        {
            get
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.SPINDLE_TYPE_60K;
            }
        }

        #endregion

        #region override of Base


        public override PritalioTypes MachineType
        {
            get { return PritalioTypes.H60; }
        }

        public override string ShortMachineName
        {
            get { return "H60"; }
        }

        /// <summary>
        /// returns the focus height difference of the camera
        /// [mm]
        /// </summary>
        internal override double CameraFocusHeightDifference_mm
        {
            get
            {
                return -9999.0;
            }
        }

        #endregion


        #region Init component members

        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_ZAxis()
        {
            // Both ZAxis_None and Startup_SMCU2_HX60 get this machine as their owner, so they can
            // read its overridden values.
            m_ZAxis = new ZAxis_None(this);

            return Result.NO_ERROR;
        }

        protected override Result initMachineComponent_Startup()
        {
            m_Startup = new Startup_SMCU2_HX60(this);

            return Result.NO_ERROR;
        }

        /// <summary>
        /// This model reports the camera option as NOT_SUPPORTED rather than as simply switched
        /// off.
        /// </summary>
        public override OptionState DefaultCameraAvailability
        {
            get { return OptionState.NOT_SUPPORTED; }
        }

        #endregion
    }
}
