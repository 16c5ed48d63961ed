using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Machine.Resources;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.Communication;
using GALDELIO.Core.Client.IContracts.Connection;
using GALDELIO.Core.Client.Script;
using GALDELIO.Core.Client.Script.ScriptCommands.ConfigurationCommands;
using GALDELIO.Machines.Pritalio.Connection.Devices;

namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// Abstract basic class for machines based on SMCU4 hardware technology.
    /// </summary>
    public abstract class SPritalio_SMCU4 : Pritalio_SMCU4
    {
        internal SPritalio_SMCU4()
            : base()
        {

        }

        #region OVERRIDEN PROPERTIES

        /// <summary>
        /// This is true, because all derived machines do support ReferenceHole-Stripes.
        /// </summary>
        public override bool HasReferenceHoleStripes { get { return true; } }

        public override bool NeedsSpindleWarmUp { get { return true; } }

        public override double ReferenceHoleDepth_mm { get { return 3.0; } }

        public override MirroringAxisType MirroringAxis { get { return MirroringAxisType.XAxis; } }

        internal override double CameraFocusHeightDifference_mm { get { return 23.5; } }

        internal override Point3D SafeStateForSwitchingOffPosition
        {
            get
            {
                bool firmwareSupportsComplexSafeState;
                Result getFirmwareSupportResult = m_DeviceInfo.CheckFirmwareNewerThan("1.0.0.8", out firmwareSupportsComplexSafeState);

                bool shouldUseSafeStateAtXYZero;
                // A failed version query is treated like old firmware, so the fallback never
                // depends on the out value of an unsuccessful call.
                if (getFirmwareSupportResult == Result.Ok)
                {
                    shouldUseSafeStateAtXYZero = firmwareSupportsComplexSafeState;
                }
                else
                {
                    shouldUseSafeStateAtXYZero = false;
                }

                if (shouldUseSafeStateAtXYZero == true)
                {
                    return new Point3D(0.0, 0.0, 0.0);
                }
                else
                {
                    // With the defaults from initCommonSettingsForMachine, X and Y come out as 330
                    // and 325, and Z follows SoftFrame_mm.ZMax.
                    return new Point3D(m_Settings.PausePosition_mm.X, m_Settings.PausePosition_mm.Y, m_Settings.SoftFrame_mm.ZMax);
                }
            }
        }

        /// <summary>
        /// Each static default builds a new Rect2D or Point3D on every read, so a caller changing a
        /// returned value cannot alter the default itself.
        /// </summary>
        public static Rect2D DefaultWorkingArea_NoVacuumTable_mm { get { return new Rect2D(0.0, 330.0, 3.0, 233.0); } }

        public static Rect2D DefaultWorkingArea_WithVacuumTable_mm { get { return new Rect2D(0.0, 330.0, 0.0, 230.0); } }

        /// <summary>
        /// The two home defaults differ only in Y: 115 with the vacuum table and 118 without it.
        /// </summary>
        public static Point3D DefaultHomePosition_WithVacuumTable_mm { get { return new Point3D(20.0, 115.0, 0.0); } }

        public static Point3D DefaultHomePosition_NoVacuumTable_mm { get { return new Point3D(20.0, 118.0, 0.0); } }

        public override Point3D PackingPosition_mm { get { return new Point3D(200.0, 30.0, 0.0); } }

        #endregion

        #region RESOURCE ACCESS
        #region STATUS LIGHT

        /// <summary>
        /// Creates the SMCU4 status light bound to this machine and always reports success.
        /// </summary>
        protected override Result initMachineComponent_StatusLight()
        {
            m_StatusLight = new StatusLight_SMCU4(this);

            return Result.Ok;
        }
        #endregion
        #endregion
    }
}
