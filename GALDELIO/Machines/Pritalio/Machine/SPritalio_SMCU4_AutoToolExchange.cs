/*
 * Adds automatic tool exchange to the SMCU4 machine base. It declares 15 tool positions, side tool
 * exchange and a zero exchange offset, and creates the axis-range, camera-light and tool-clamp
 * components. It restores the tool controller from tool info read off the machine, but only when
 * that read succeeds. It also marks which set-up steps are possible and which are required, and
 * provides the shared settings and movement defaults that concrete machines apply before their own
 * values. Several values are repeated across the settings and the axis ranges: 330, 325 and 43.5
 * appear in both, so they must be kept in step.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Connection;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.Communication;
using GALDELIO.Machines.Pritalio.Connection.Devices;

using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage;
using GALDELIO.Machines.Pritalio.Machine.Resources;
using GALDELIO.Machines.Pritalio.Machine.ResourceState;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.Script;
using GALDELIO.Core.Client.Script.ScriptCommands.AutomationCommands;
using GALDELIO.Core.Client.Script.ScriptCommands.ConfigurationCommands;
using GALDELIO.Core.Client.Script.ScriptCommands.MovementCommands;
using GALDELIO.Core.Client.Script.ScriptCommands;
using GALDELIO.Core.Client.Script.ScriptCommands.ResourceCommands;
using GALDELIO.Core.Client.Script.ScriptCommands.ToolControlCommands;

using GALDELIO.Machines.Pritalio.Auxiliaries.HoldDownDevice;
using System.Xml.Serialization;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.Mathematics;

namespace GALDELIO.Machines.Pritalio.Machine
{
    #region SPritalio_SMCU4_AutoToolExchange

    /// <summary>
    /// Specialized abstract basic class for machines with automatic tool exchange.
    /// </summary>
    public abstract class SPritalio_SMCU4_AutoToolExchange : SPritalio_SMCU4
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SPritalio_SMCU4_AutoToolExchange() : base() { }

        #region OVERRIDEN METHODS AND PROPERTIES

        internal override bool HasMillingWidthAdjuster { get { return true; } }

        /// <summary>
        /// Both ref arguments are overwritten whatever they held: for these machines the offset is
        /// always valid and always zero.
        /// </summary>
        public override void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm)
        {
            isOffsetValidForThisMachine = true;
            theOffset_mm = 0.0;
        }

        public override Int32 MaxToolPositions { get { return 15; } }      

        /// <summary>
        /// Reads the tool info from the machine into the restore configuration.
        /// </summary>
        /// <returns>Result.Ok if everything went fine. An error code otherwise.</returns>
        protected Result executeRestoreState(ref RestoreConfiguration theConfiguration)
        {
            // A new SMCU4 tool info reader is created on each call; it fills the passed
            // configuration, and its result is returned unchanged.
            ToolInfoIO_SMCU4 theToolInfoIO = new ToolInfoIO_SMCU4(this);
            return theToolInfoIO.GetToolInfo(ref theConfiguration);
        }

        public override ToolExchangeType TypeOfToolExchange { get { return ToolExchangeType.FROMSIDE; } }

        /// <summary>
        /// Reads the tool info from the machine and restores the tool controller from it.
        /// </summary>
        /// <returns>Result.Ok if everything went fine. An error code otherwise.</returns>
        public override Result RestoreState()
        {
            // The configuration starts as null and is passed to the tool controller only when the
            // read succeeded. A failed read therefore leaves the controller as it was, and its
            // error code goes back to the caller.
            RestoreConfiguration theConfiguration = null;
            Result ret = executeRestoreState(ref theConfiguration);
            if (ret == Result.Ok) m_ToolController.restoreFromConfiguration(theConfiguration);
            return ret;
        }
        #endregion

        #region INITIALIZATION FOR INIT PROCEDURE ON FIRST CONNECTION

        /// <summary>
        /// Init possible calibration steps.
        /// </summary>
        protected override void initPossibleSetUpSteps()
        {
            // The common steps are initialized first; the five tool-exchange steps are then marked
            // possible on top of them.
            initCommonSetUpSteps();
            m_PossibleSetUpSteps[SetUpSteps.AdjustToolClamp] = true;           
            m_PossibleSetUpSteps[SetUpSteps.CheckToolHolderPositions] = true;
            m_PossibleSetUpSteps[SetUpSteps.SetUpCamera] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachMillingWidthAdjuster] = true;
            m_PossibleSetUpSteps[SetUpSteps.TeachToolHolderPositions] = true;
        }

        /// <summary>
        /// Determines whether calibration step is necessary for current machine.
        /// </summary>
        /// <param name="theStep"></param>
        /// <returns></returns>
        protected override bool isSetUpStepNecessaryForMachineType(SetUpSteps theStep)
        {
            // Only four steps are reported as necessary. AdjustToolClamp is marked possible in
            // initPossibleSetUpSteps but is reported as not necessary here, as is every step not
            // listed.
            switch (theStep)
            {
                case (SetUpSteps.SetUpCamera):
                case (SetUpSteps.TeachToolHolderPositions):
                case (SetUpSteps.CheckToolHolderPositions):
                case (SetUpSteps.TeachMillingWidthAdjuster):
                    return true;

                default:
                    return false;
            }
        }

        #endregion

        #region OVERRIDEN PROPERTIES

        public override bool SupportsDispenser { get { return true; } }

        public override OptionState DefaultCameraAvailability { get { return OptionState.Unknown; } }

        public override bool HasAutoToolExchange { get { return true; } }

        #endregion

        #region RESOURCE ACCESS
        #region Machine Components
        #region Axis Ranges

        protected override Result initMachineComponent_AxisRanges()
        {
            // The limits (330, 325, 43.5) match the X and Y of the default pause position and the
            // Z value 43.5 used for the soft frame and the maximum magazine change height in
            // initCommonSettingsForMachine.
            m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(330.0, 325.0, 43.5));

            return Result.Ok;
        }
        #endregion

        #region CAMERA LIGHT

        protected override Result initMachineComponent_CameraLight()
        {
            // Creates the SMCU4 camera light for this machine and always reports success.
            m_CameraLight = new CameraLightSMCU4(this);

            return Result.Ok;
        }
        #endregion

        #region Tool Clamp

        protected override Result initMachineComponent_ToolClamp()
        {
            // Creates the SMCU4 tool clamp for this machine and always reports success.
            m_Clamp = new ToolClamp_SMCU4(this);

            return Result.Ok;
        }
        #endregion
        #endregion

        #region Settings

        /// <summary>
        /// Derived machines call this from their initDefaultSettingsForMachine before writing their
        /// own values; null settings are ignored.
        /// </summary>
        protected void initCommonSettingsForMachine(Settings theSettings)
        {
            if (theSettings == null) return;

            // The home positions and working areas are copied from the static defaults of
            // SPritalio_SMCU4, so changing those defaults also changes what is written here.
            theSettings.HomePosition_NoVacuumTable_mm = DefaultHomePosition_NoVacuumTable_mm;
            theSettings.HomePosition_WithVacuumTable_mm = DefaultHomePosition_WithVacuumTable_mm;
            theSettings.MachineSynchronization.SetData(0UL, String.Empty);
            // The magazine change height of 37.0 equals TableHeightLevel_mm below, and the maximum
            // change height of 43.5 equals the last soft-frame value and the Z limit of the axis
            // ranges.
            theSettings.ToolMagazineChangeHeight_mm = 37.0;
            theSettings.ToolMagazineMaxChangeHeight_mm = 43.5;
            theSettings.ToolExchangePickUpOffsetForDrillingTools_mm = 1.5;
            theSettings.ToolExchangePickUpOffsetForRefHole_mm = -0.5;
            theSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm = 0.0;
            theSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm = -2.5;
            theSettings.ToolExchange_UseAdjustmentForLongTools = true;
            theSettings.TableHeightLevel_mm = 37.0;
            theSettings.WorkingArea_NoVacuumTable_mm = DefaultWorkingArea_NoVacuumTable_mm;
            theSettings.WorkingArea_WithVacuumTable_mm = DefaultWorkingArea_WithVacuumTable_mm;
            // The extents 330, 325 and 43.5 agree with the axis ranges created in
            // initMachineComponent_AxisRanges; keep the two in step when editing either.
            theSettings.SoftFrame_mm = new Rect3D(0.0, 330.0, 0.0, 325.0, 0.0, 43.5);
            theSettings.FreeDriveHeight_mm = 2.0;
            theSettings.UnderlayPlateThickness_mm = 2.0;
            theSettings.MaterialThickness_mm = 1.55;
            theSettings.MaterialSettings.Material_SurfaceThickness_mm = 0.018;
            theSettings.CurrentToolZHub_mm = 1.0;
            // Together with the soft frame's ZMax, this X and Y form the switch-off position
            // whenever the firmware check in SPritalio_SMCU4 does not select the origin.
            theSettings.PausePosition_mm = new Point3D(330.0, 325.0, 0.0);
            theSettings.CommandTimeout_ms = 10000;
        }
      
        #endregion

        #region MOVEMENT VALUES

        /// <summary>
        /// Writes the movement defaults for auto-tool-exchange machines into
        /// m_DefaultMovementValues. XY acceleration is 1.0 normally and drops to 0.4 while the pen
        /// is down.
        /// </summary>
        protected override void initDefaultMovementValues_MachineSpecific()
        {
            m_DefaultMovementValues.AxisAccelerationXY_m_s = 1.0; 
            m_DefaultMovementValues.AxisAccelerationXY_PenDown_m_s = 0.4;
            m_DefaultMovementValues.AxisAccelerationZ_m_s = 1.0;         
            m_DefaultMovementValues.JumpSpeedXY_mm_s = 105.0;            
            m_DefaultMovementValues.JumpSpeedZ_mm_s = 40.0;
            m_DefaultMovementValues.PenDownVelocity_mm_s = 40.0;
            m_DefaultMovementValues.TrajectoryVelocity_PenDown_mm_s = 100.0;
            m_DefaultMovementValues.ToolExchangeVelocityXY_mm_s = 80.0;
            m_DefaultMovementValues.ToolExchangeVelocityZ_mm_s = -1.0;
            m_DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s = 10.0;
        }

        #endregion
        #endregion
    }

    #endregion
}
