/*
 * An abstract machine profile under Pritalio_SMCU4 that fixes this family's constants, such as
 * reference hole depth, head radius, default working areas, home and packing positions, camera
 * type, mirroring axis and depth-limiter check interval. Its init overrides each build one
 * concrete component bound to this machine, store it in the base class field and report ERR_NONE.
 * The switching-off position is worked out on each read from the tool changer state, the firmware
 * version and the settings.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.ToolControlling;
using System;
using System.Diagnostics.CodeAnalysis;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU4
{
    public abstract class SPritalio_SMCU4 : Pritalio_SMCU4
    {
        /// <summary>
        /// Ctor
        /// </summary>
        internal SPritalio_SMCU4()
        {
        }

        #region Overrides

        public override double ReferenceHoleDepth_mm
        {
            get { return 3.0; }
        }

        public override double HeadRadius_mm
        {
            get
            {
                return 15;
            }
        }

        /// <summary>
        /// S103 gets 230 as the last Rect2D argument and every other type gets 233, with the first
        /// three arguments the same for all types.
        /// </summary>
        public static Rect2D GetDefaultWorkingArea(PritalioTypes theType)
        {
            if (theType == PritalioTypes.S103)
            {
                return new Rect2D(0, 330, 1, 230);
            }
            return new Rect2D(0, 330, 1, 233);
        }

        /// <summary>
        /// Returns the same point as DefaultHomePosition_NoVacuumTable_mm, so having a vacuum table
        /// does not change the default home.
        /// </summary>
        public static Point3D DefaultHomePosition_WithVacuumTable_mm
        {
            get
            {
                return new Point3D(20, 117, 0);
            }
        }

        public static Point3D DefaultHomePosition_NoVacuumTable_mm
        {
            get
            {
                return new Point3D(20, 117, 0);
            }
        }

        public override bool HasReferenceHoleStripes
        {
            get
            {
                return true;
            }
        }

        public override AxisID ZAxisWithCamera
        {
            get
            {
                return AxisID.Z_Cam;
            }
        }

        public override bool NeedsSpindleWarmUp
        {
            get { return true; }
        }

        protected override Result initMachineComponent_StatusLight()
        {
            StatusLight_SMCU4 laStatusLight = new StatusLight_SMCU4(this);
            m_StatusLight = laStatusLight;
            return Result.ERR_NONE;
        }

        protected override Result initMachineComponent_Camera()
        {
            // A Camera_None object is assigned when the option is not available, so m_Camera is
            // set in both branches.
            if (DefaultCameraAvailability == State.OptionState.NotAvailable)
            {
                m_Camera = new Camera_None(this);
            }
            else
            {
                m_Camera = new Camera_NT(this);
                // Only settings files written by a version older than 2.30.211 have the camera
                // settings replaced by defaults; files from that version or newer keep their
                // stored values.
                if (m_Settings.MachineSynchronization.VersionSettingsFileWritten < new Version(2, 30, 211))
                {
                    (m_Camera as Camera_NT).OverwriteWithDefaultSettings();
                }
            }

            return Result.ERR_NONE;
        }

        /// <summary>
        /// Assigns the spindle motor to the shared m_SpindleMotor field.
        /// </summary>
        protected override Result initMachineComponent_SpindleMotor()
        {
            var laSpindleMotor_SMCU4 = new SpindleMotor_SMCU4(this);
            m_SpindleMotor = laSpindleMotor_SMCU4;
            return Result.ERR_NONE;
        }

        public override MirroringAxisType MirroringAxis
        {
            get { return MirroringAxisType.XAxis; }
        }

        /// <summary>
        /// The safe machine position for switching off.
        /// </summary>
        internal override Point4D SafeStateForSwitchingOffPosition
        {
            get
            {
                Boolean bRet;

                // With an auto tool changer and an active tool, the holder of that tool is
                // preferred, but only if the magazine exists, reaches that id and has a holder
                // with a position there; otherwise the firmware-based choice below applies.
                if (HasAutoToolExchange && ToolController.ActiveToolId > 0)
                {
                    if (ToolController.ToolHolderMagazine != null
                        && ToolController.ToolHolderMagazine.Count >= ToolController.ActiveToolId
                        && ToolController.ToolHolderMagazine[ToolController.ActiveToolId] != null)
                    {
                        // The holder position is a 2D point, so only X and Y are used and Z is
                        // set to 0.
                        Point2D laPositionHolder = ToolController.ToolHolderMagazine[ToolController.ActiveToolId].Position;

                        if (laPositionHolder != null)
                        {
                            // position of the holder of the active tool
                            return new Point4D(laPositionHolder.X, laPositionHolder.Y, 0);
                        }
                    }
                }

                // If the firmware check succeeds and reports a version newer than 2.28.211, the
                // origin is returned; if the check fails or the version is not newer, the pause
                // position X/Y with the soft frame's maximum Z is used.
                Result laResult = m_DeviceInfo.CheckFirmwareNewerThan("2.28.211", out bRet);

                if (laResult == Result.ERR_NONE && bRet)
                {
                    return new Point4D(0, 0, 0);
                }

                return new Point4D(m_Settings.Dimensions.PausePosition_mm.X, m_Settings.Dimensions.PausePosition_mm.Y, m_Settings.Dimensions.SoftFrame_mm.ZMax);
            }
        }

        #endregion

        #region machine specific settings

        public override Point3D PackingPosition_mm
        {
            get
            {
                return new Point3D(200, 30, 0);
            }
        }

        #endregion

        public override CameraType DefaultCameraType
        {
            get { return CameraType.VGA; }
        }

        protected override TimeSpan getDepthLimiterCheckNeededTime()
        {
            // The interval is 182 days, with zero hours, minutes and seconds.
            return new TimeSpan(182, 0, 0, 0);
        }
    }
}
