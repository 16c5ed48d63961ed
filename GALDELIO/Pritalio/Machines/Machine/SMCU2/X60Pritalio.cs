using System.Collections.Generic;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
using GALDELIO.CPro2DBase.Machines.Settings;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2
{
    /// <summary>
    /// Machine of the type X60 Pritalio V2.
    /// This machine has no spindle, no tool and no camera.
    /// </summary>
    public class X60Pritalio
        : HXPritalio_SMCU2
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public X60Pritalio()
            : base()
        {
        }

        /// <summary>
        /// initializes the warmup description
        /// </summary>
        protected override void initWarmUpDescription()
        {
            List<KeyValuePair<double, double>> list;

            list = new List<KeyValuePair<double, double>>();
            // Each pair is (first value, second value) for one warm-up stage; the base class reads
            // the stages in list order, so 60 must stay ahead of 120.
            list.Add(new KeyValuePair<double, double>(60, 0.25d));
            list.Add(new KeyValuePair<double, double>(120, 0.5d));

            // The list is assigned once it is complete, so the property never holds a half-built
            // warm-up profile.
            WarmUpDescription = list;
        }

        #region ICp1000MachineClient Members

        /// <summary>
        /// Implementation of the interface demand to use the keep alive method on the miro mot
        /// 
        /// This method behavior depends on the machine type.
        /// 
        /// Miro-Mot does not support keep alive command -> no implementation needed
        /// </summary>
        public override Result KeepAliveSwitch(bool theSwitch)
        {
            // The controller on this machine has no keep-alive command, so the switch is accepted
            // and reported as success without sending anything.
            return Result.RESULT_OK;
        }

        #endregion

        /// <summary>
        /// not implemented in miro-mot
        /// </summary>
        public override bool SupportsStandby
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// hasZ1Axis
        /// </summary>
        protected override bool hasZ1Axis
        {
            // Without a Z1 axis the base class must not address a second Z axis; this matches the
            // ZAxis_None placed in m_ZAxis1 below.
            get { return false; }
        }

        /// <summary>
        /// The type of the Pritalio machine
        /// </summary>
        public override PritalioTypes MachineType
        {
            get { return PritalioTypes.X60; }
        }

        /// <summary>
        /// The short machine name like V1,V2
        /// </summary>
        public override string ShortMachineName
        {
            get
            {
                return "X60";
            }
        }

        /// <summary>
        /// no spindle
        /// </summary>
        public override int MaxToolPositions
        {
            get
            {
                // Zero positions, because with no spindle there is nothing to hold a tool.
                return 0;
            }
        }

        /// <summary>
        /// no spindle
        /// </summary>
        public override SpindleType SpindleMotorType
        {
            get
            {
                return SpindleType.SPINDLE_NONE;
            }
        }

        /// <summary>
        /// This machine has no automatic tool exchange
        /// </summary>
        public override ToolExchangeType TypeOfToolExchange
        {
            get { return ToolExchangeType.MANUAL; }
        }

        /// <summary>
        /// This machine has no automatic tool exchange
        /// </summary>
        public override bool HasAutoToolExchange
        {
            get { return false; }
        }

        #region Create Machine Components

        /// <summary>
        /// This machine has no autotool exchange, therfore a ToolBoxNonMovable is correct
        /// </summary>
        protected override Result initMachineComponent_ToolBox()
        {
            // A non-movable tool box fits the manual tool exchange reported above; a movable one
            // would expect an automatic changer.
            this.m_ToolBox = new ToolBox_NotMovable( this );
            return Result.RESULT_OK;
        }

        /// <summary>
        /// This machine has no z axes
        /// </summary>
        protected override Result initMachineComponent_ZAxis()
        {
            this.m_ZAxis = new ZAxis_None( this );
            // Both axis fields are filled with a ZAxis_None object rather than left null, so
            // callers can use either field without a null check.
            this.m_ZAxis1 = new ZAxis_None( this );
            return Result.RESULT_OK;
        }

        /// <summary>
        /// The miro mot has an optimized intitall process
        /// </summary>
        protected override Result initMachineComponent_Startup()
        {
            // This startup class replaces the default initialization sequence for this model.
            this.m_Startup = new Startup_SMCU2_HX60(this);
            return Result.RESULT_OK;
        }

        #endregion

        /// <summary>
        /// The camera can not be deactivated since no teach in spots are provided
        /// </summary>
        public override OptionState DefaultCameraAvailability
        {
            get
            {
                // This stays activated even though DefaultCameraType is CAMERA_NONE; the summary
                // gives the reason, which is that no teach-in spots exist for the camera option to
                // switch off.
                return OptionState.ACTIVATED;
            }
        }

        /// <summary>
        /// initializes the default material thickness and teaching position of this machine
        /// </summary>
        protected override void initDefaultSettingsForMachine( SettingsManagement.Settings theSettings )
        {
            // When settings are null, nothing is changed and the caller keeps whatever defaults it
            // already has.
            if ( theSettings != null )
            {
                theSettings.Material.MaterialThickness_mm = 1.55;
                // The teaching position is given in millimetres, here 200 mm on each axis.
                theSettings.Camera.DefaultTeachingPosition_mm = new Point2D( 200, 200 );
            }
        }

        /// <summary>
        /// No cam is available, no camera will be intiated
        /// </summary>
        public override CameraType DefaultCameraType
        {
            get
            {
                return CameraType.CAMERA_NONE;
            }
        }
    }
}
