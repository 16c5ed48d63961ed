/*
 * Sets up the machine and its configuration, picks the current material, queues tool-exchange
 * operations, turns jog and cursor events into axis moves, and runs a machining job from start to
 * end. Almost every method reads or changes the same shared state: ProcessDatas (run flags, the
 * operation list and the start position), the Pritalio machine, ViewingSettings and the main
 * frame's buttons. A run starts with PrepareAndPlay, which sets the IsMachineOperating guard, goes
 * through the confirmation dialogs and locks the UI before it calls Machining_Job. Machining_Job
 * positions the machine and starts MachiningManager. Machining_EnableEverything later undoes these
 * flags and button states. Tool changes go from UpdateToolChange to OperateToolExchange, which
 * appends a fixed sequence of operations to ProcessDatas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using System.Xml;
using System.Xml.Serialization;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.Utility.EventArgs;

using GALDELIO.Core.OCC.Common;

using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;

using GALDELIO.CPro2DBase.OCC.Algo;

using GALDELIO.CPro2DBase.UI;


using GALDELIO.Core.ToolLibrary;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;


using GALDELIO.Core.ParameterServer;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region Singleton Pattern

        /// <summary>
        /// Casts the base singleton to this subclass, so an InvalidCastException is thrown if the
        /// registered UILogicController instance is of another type.
        /// </summary>
        public new static MachineLogicController Instance
        {
            get { return (MachineLogicController) UILogicController.Instance; }
        }

        #endregion

        #region Constructor

        public MachineLogicController()
            : base()
        {
            // Subscribes once per instance, so every change to the process data runs
            // DatasModified, which resets tool positions while the machining view is active.
            ProcessDatas.DatasModified += new EventHandler(this.DatasModified);
        }

        #endregion

        #region MachiningTimeTimer_Callback
        /// <summary>
        /// Counts timer callbacks for the spindle maintenance check. It is reset when it reaches
        /// the threshold, so it cannot overflow.
        /// </summary>
        int yearTick = 0;
        /// <summary>
        /// Runs on each timer tick. It refreshes the processed presentation if needed, steps and
        /// wraps the machine-time setting, shows process times in the machining view, and now and
        /// then triggers the spindle cycle check.
        /// </summary>
        public new void MachiningTimeTimer_Callback(object info)
        {
            if (this.CheckUpdateProcessedPresentation())
            {
                this.UpdateProcessedPresentation(false);
            }

            if (Pritalio.IsSettingMaschineTime)
            {
                // While the machine time is being set, each tick lowers it by one. The wrap check
                // below runs in the same tick.
                Pritalio.SetMachineTime(Pritalio.PritalioSettings_MachineTime - 1);
            }

            // Keeps the machine time inside 10..600 by wrapping around, not by clamping. Example:
            // a value of 10 while setting is decremented to 9 and then set to 600 in the same
            // callback; 601 becomes 10.
            if (Pritalio.PritalioSettings_MachineTime > 600)
            {
                Pritalio.SetMachineTime(10);
            }
            else if (Pritalio.PritalioSettings_MachineTime < 10)
            {
                Pritalio.SetMachineTime(600);
            }

            if (Pritalio.IsMachiningViewActive())
            {
                // In the machining view the total time is taken from PowerLoss_Time_s and the
                // current time is reset to 0 on every tick.
                Pritalio.SetProcessTimeTotal(MachineLogicController.Instance.PowerLoss_Time_s);
                Pritalio.SetProcessTimeCurrent(0);
            }
            //Define Cycle for Spindle check
            if (yearTick == 1536000)
            {
                // The test runs before the increment. The first check therefore fires on call
                // 1,536,001, when the counter starts at 0. After the reset the counter ends the
                // call at 1, so later checks fire every 1,536,000 calls.
                Pritalio.CheckSpindleCyclesNeedMaintenance();
                yearTick = 0;
            }
            yearTick++;
        }
        #endregion

        #region FirstStartup Methods

        /// <summary>
        /// Writes the default configuration to the default and active config directories if either
        /// is missing. Both exports come from GetConfigPath through GetDefaultConfiguration. Only
        /// when the active directory already exists is the static ConfigPath pointed at
        /// GetConfigPath.
        /// </summary>
        public static new void InitDefaultConfiguration()
        {
            if (!Directory.Exists(MachineLogicController.getDefaultConfigPath()))
            {
                MachineLogicController.GetDefaultConfiguration().ExportTo(MachineLogicController.getDefaultConfigPath());
            }
            if (!Directory.Exists(MachineLogicController.getActiveConfigPath()))
            {
                MachineLogicController.GetDefaultConfiguration().ExportTo(MachineLogicController.getActiveConfigPath());
            }
            else
            {
                MachineConfiguration.ConfigPath = MachineLogicController.GetConfigPath();
            }
        }

        /// <summary>
        /// Loads a fresh MachineConfiguration from GetConfigPath each time it is called, so callers
        /// get their own object to change.
        /// </summary>
        public static new MachineConfiguration GetDefaultConfiguration()
        {
            return MachineConfiguration.FromPath(MachineLogicController.GetConfigPath());
        }

        /// <param name="path"></param>
        public static new void LoadMachineConfiguration(string path)
        {
            // The default is loaded first so that machineConfig has a value if the import fails
            // with a version mismatch. Any other exception from the import is not caught and
            // leaves the method.
            MachineConfiguration machineConfig = MachineLogicController.GetDefaultConfiguration();
            try
            {
                machineConfig = MachineConfiguration.ImportMachineConfiguration(path);
            }
            catch (MachineConfigurationVersionMismatchException ex)
            {
                // If the old settings can't be converted, the method returns before anything is
                // exported, so neither the configuration at path nor the current material is
                // changed.
                if (!MachineSettingsConversion.ConvertToNewSettingsAndDeleteOld(path))
                {
                    return;
                }

                try
                {
                    // Copies the default configuration directory over path (both flags true) and
                    // then reloads the defaults. If this throws, the exception is only logged and
                    // machineConfig keeps the defaults loaded before the import.
                    IOUtilities.DirectoryCopy(MachineLogicController.GetConfigPath(), path, true, true);

                    machineConfig = MachineLogicController.GetDefaultConfiguration();
                }
                catch (Exception ex2)
                {
                    Logger.Instance.AddException(ex2);
                }
            }

            // Path and the Z-axis switch flag are set before the export, so the written
            // configuration always has ReferenceWithSwitch off for Z.
            machineConfig.ConfigPath = path;
            machineConfig.MOTION.Axis[(int)MotionIO.Axis.Z].ReferenceWithSwitch = false;

            // The configuration, the current milling and dispensing tools, and the viewing
            // settings are all written to the same path, in that order.
            machineConfig.ExportTo(path, ParameterSet.ExportMode.ExportAndRestoreNameAndExtension);

            // CPROBB-70
            // bugfix, after new configuration save the used tools
            CPro2DBase.Machines.Settings.MachineSettingsManager.SaveTools(path, MachineTool.Instance.MillingTools, MachineTool.Instance.DispensingTool);

            ViewingSettings.ExportTo(path);

            // CPROBB-24
            Settings_Material machineMaterialSetting = UserMaterialDataStorage.Instance.GetMachineMaterialSetting(machineConfig.HEAD.Head, machineConfig.ProcessData.Process);
            // Picks the current material in this order of priority: the stored user setting for
            // this head and process; otherwise the material in the configuration when both its
            // name and inserted type are set; otherwise the material marked default; otherwise the
            // entry with the fixed GUID. In every branch CurrentMaterial is set before
            // UpdateCurrentMaterialHandler is called.
            if (machineMaterialSetting != null)
            {
                UILogicController.Instance.UserMaterialManagement.CurrentMaterial = UILogicController.Instance.ToolLibrary.ToolDataHandler.GetMaterialById(machineMaterialSetting.Material_Name);
                UILogicController.Instance.UserMaterialManagement.UpdateCurrentMaterialHandler(machineMaterialSetting.Material_Name, machineMaterialSetting.Material_InsertedType);
            }
            else
            {
                if (string.IsNullOrEmpty(machineConfig.Machine.Material.Material_InsertedType) || string.IsNullOrEmpty(machineConfig.Machine.Material.Material_Name))
                {
                    // Find returns null when no material is marked default, so the GUID is then
                    // null and the empty-GUID fallback below applies.
                    var guid = UILogicController.Instance.ToolLibrary.ToolDataHandler.GetAllMaterialsInformation().Find(x => x.Is_Default == true)?.GUID;
                    if (string.IsNullOrEmpty(guid))
                    {
                        // Reached only when no material is flagged Is_Default. The list is fetched
                        // again and searched for a fixed GUID.
                        guid = UILogicController.Instance.ToolLibrary.ToolDataHandler.GetAllMaterialsInformation().Find(x => x.GUID == "{E8481994-DE96-4e82-840A-8F953BE374AE}").GUID;
                    }
                    UILogicController.Instance.UserMaterialManagement.CurrentMaterial = UILogicController.Instance.ToolLibrary.ToolDataHandler.GetMaterialById(guid);
                    // The material's own Type is passed as the inserted type, because the
                    // configuration has none in this branch.
                    UILogicController.Instance.UserMaterialManagement.UpdateCurrentMaterialHandler(guid, UILogicController.Instance.ToolLibrary.ToolDataHandler.GetMaterialById(guid).Type);
                }
                else
                {
                    // Material_Name is used as the id passed to GetMaterialById, the same as
                    // Settings.ProcessData.Material.Material_Name is in Machining_Job.
                    UILogicController.Instance.UserMaterialManagement.CurrentMaterial = UILogicController.Instance.ToolLibrary.ToolDataHandler.GetMaterialById(machineConfig.Machine.Material.Material_Name);
                    UILogicController.Instance.UserMaterialManagement.UpdateCurrentMaterialHandler(machineConfig.Machine.Material.Material_Name, machineConfig.Machine.Material.Material_InsertedType);
                }
            }
        }
        #endregion

        #region ToolExchange
        /// <summary>
        /// Appends one tool exchange to ProcessDatas as a chain of operations: move to the change
        /// position, move the backer, run the tool magazine, then either the given action or the
        /// built-in exchange steps, reinitialize the backer and move it back to the caller's
        /// position. Each operation takes mState by reference, so later ones start from the state
        /// the earlier ones left.
        /// </summary>
        protected void OperateToolExchange(int host_PosX, int host_PosY, double currentBackerPositionX, double currentBackerPositionY, int theNewToolNumber, Action theActionObj)
        {
            CPro.BackerPosition backerPos;
            // Tool positions are copied into the wrapper first, because the change-position
            // lookups below read from it.
            ToolExchangeWrapper.ReplicateToolPositions(this.ProcessDatas.ToolPositions);
            var s = GALDELIO.CPro2DBase.Machines.RegisteredMachineSettings.Settings as Settings;
            // Manual exchange means no automatic exchanger, exchange type None and a head that
            // isn't FLEX. Only this case uses the manual change location; every other case uses
            // the position of the new tool number.
            if (!this.Pritalio.HasAutoToolExchange && this.Pritalio.TypeOfToolExchange == ToolExchangeType.None && !(s.Machine.HEAD.Head == HeadTypes.HEAD_TYPE_FLEX))
            {
                backerPos = ToolExchangeWrapper.GetManualToolChangeLocationNew();
            }
            else
            {
                backerPos = ToolExchangeWrapper.GetNewToolChangePosition(theNewToolNumber);
            }
            var mState = this.ProcessDatas.MachineState;
            // Opens a command at the host position and tells the machining display before any
            // operation is queued.
            mState.BeginCommand(new GALDELIO.Core.Utility.Point2D(host_PosX, host_PosY));
            UILogicController.Instance.MachiningDisplay.BeginMachiningCommand(false);
            UILogicController.Instance.MachiningDisplay.MachineStateChanged();

            // PosZ from the backer position is passed along, so the first move also gives the
            // change height.
            this.ProcessDatas.AddOperation(new GALDELIO.CPro2DBase.OCC.Algo.MoveTo2D(ref mState, backerPos.PosX, backerPos.PosY, true, Pritalio.Head.CurrentToolHolder_GUID, backerPos.PosZ));

            // Move Backer
            if (ViewingSettings.MachiningState == MachiningStates.MachiningByFunction)
            {
                // Every operation in this method takes the same view argument. In
                // MachiningByFunction mode it is OperationManager.viewOperation, otherwise the
                // machining view's active flag.
                this.ProcessDatas.AddOperation(new MoveBacker(ref mState, backerPos.PosX, backerPos.PosY, OperationManager.viewOperation));
            }
            else
            {
                this.ProcessDatas.AddOperation(new MoveBacker(ref mState, backerPos.PosX, backerPos.PosY, Pritalio.IsMachiningViewActive()));
            }
            if (ViewingSettings.MachiningState == MachiningStates.MachiningByFunction)
            {
                this.ProcessDatas.AddOperation(new ToolMagazin(ref mState, host_PosX, host_PosY, OperationManager.viewOperation));
            }
            else
            {
                this.ProcessDatas.AddOperation(new ToolMagazin(ref mState, host_PosX, host_PosY, Pritalio.IsMachiningViewActive()));
            }

            // A non-null action replaces all of the built-in exchange steps. InitBacker and the
            // return move are still queued after it.
            if (theActionObj != null)
            {
                theActionObj.Invoke();
            }
            else
            {
                // Manual tool exchange at backer exchange position
                if (!this.Pritalio.HasAutoToolExchange && this.Pritalio.TypeOfToolExchange == ToolExchangeType.None && !(s.Machine.HEAD.Head == HeadTypes.HEAD_TYPE_FLEX))
                {
                    //Tool Got removed
                    var isRemovingTool = Pritalio.Head.CurrentToolHolder_Number != 0 && theNewToolNumber == 0;

                    // isRemovingTool is worked out from the head state before anything runs: it is
                    // true only when a tool holder is mounted and the target number is 0. For
                    // example, current holder 4 and new number 0 gives true.
                    this.ProcessDatas.AddOperation(new Operation_Co2_Engraving(ref mState, theNewToolNumber));
                    this.ProcessDatas.MachiningOperationOptions.CalcTime = 0;
                    if (ViewingSettings.MachiningState == MachiningStates.MachiningByFunction)
                    {
                        // The spindle GUID is captured while the old tool is still recorded. The
                        // wait-for-manual-exchange step is queued only in MachiningByFunction
                        // mode.
                        var previousCurentToolHolder_GUID = Pritalio.Head.SpindleToolHolder_GUID;
                        this.ProcessDatas.AddOperation(new OperationWaitManualToolExchange(theNewToolNumber, previousCurentToolHolder_GUID, OperationManager.viewOperation, isRemovingTool));
                    }
                }
                else
                {
                    // Automatic and FLEX exchanges queue only the exchange operation, with no wait
                    // for the operator.
                    this.ProcessDatas.AddOperation(new Operation_Co2_Engraving(ref mState, theNewToolNumber));
                    this.ProcessDatas.MachiningOperationOptions.CalcTime = 0;                    
                }
                this.ProcessDatas.MachiningOperationOptions.CalcTime = 0;
            }

            // InitBacker returns itself through out, so its CalcTime can be zeroed after it has
            // been queued.
            InitBacker init;
            if (ViewingSettings.MachiningState == MachiningStates.MachiningByFunction)
            {
                this.ProcessDatas.AddOperation(new InitBacker(out init, OperationManager.viewOperation));
            }
            else
            {
                this.ProcessDatas.AddOperation(new InitBacker(out init, Pritalio.IsMachiningViewActive()));
            }
            init.CalcTime = 0;
            this.ProcessDatas.MachiningOperationOptions.CalcTime = 0;

            if (ViewingSettings.MachiningState == MachiningStates.MachiningByFunction)
            {
                // Puts the backer back at the coordinates given by the caller. UpdateToolChange
                // passes the last backer position of viewOperation.
                this.ProcessDatas.AddOperation(new MoveBacker(ref mState, currentBackerPositionX, currentBackerPositionY, OperationManager.viewOperation));
            }
            else
            {
                this.ProcessDatas.AddOperation(new MoveBacker(ref mState, currentBackerPositionX, currentBackerPositionY, Pritalio.IsMachiningViewActive()));
            }
        }

        /// <summary>
        /// Does nothing unless the state is MachiningByFunction. The host position is mapped to a
        /// tool holder number, and an exchange is queued only if that number differs from the
        /// mounted holder. For example, holder 3 mounted and a host position mapping to 3 queues
        /// nothing.
        /// </summary>
        public void UpdateToolChange(int host_PosX, int host_PosY, Action theActionObj)
        {
            if (ViewingSettings.MachiningState == MachiningStates.MachiningByFunction)
            {
                int theCurrentToolHolderNumber = this.Pritalio.Head.CurrentToolHolder_Number;
                // Get the last backer position
                double currentBackerPositionX = OperationManager.viewOperation.OBackerPosX;
                double currentBackerPositionY = OperationManager.viewOperation.OBackerPosY;

                // The backer position is read before any operation is queued, so the return move
                // goes to where the backer was before the exchange.
                int theNewToolNumber = OperationToolMagazin.GetToolHolderNumber(host_PosX, host_PosY);

                if (theCurrentToolHolderNumber != theNewToolNumber)
                {
                    OperateToolExchange(host_PosX, host_PosY, currentBackerPositionX, currentBackerPositionY, theNewToolNumber, theActionObj);
                }
            }
        }

        #endregion

        #region data modified
        /// <summary>
        /// Handles ProcessDatas.DatasModified. It acts only while the machining view is active: it
        /// resets tool positions for the new material, tells the machine, and updates
        /// IsToolInSpindle from the machine.
        /// </summary>
        private void DatasModified(object sender, EventArgs eventArgs)
        {
            if (this.Pritalio.IsMachiningViewActive())
            {
                ProcessDatas.ToolPositions.SetPositionAtNewMaterial();
                Pritalio.ToolPositionModified();

                this.ProcessDatas.IsToolInSpindle = (this.Pritalio.IsOriginOfToolInSpindle);
            }
        }
        #endregion

        #region UpdateJobCursorPosition
        /// <summary>
        /// Moves the machine to the job cursor after the base handling. A NaN z2 is treated as
        /// equal to z1. The two Z values must match in absolute value within 0.0001; for example z1
        /// = -2 and z2 = 2 pass.
        /// </summary>
        public override void UpdateJobCursorPosition(double x, double y, double z1, double z2)
        {
            base.UpdateJobCursorPosition(x, y, z1, z2);

            if (double.IsNaN(z2))
            {
                z2 = z1;
            }

            if (Math.Abs(Math.Abs(z1) - Math.Abs(z2)) <= 0.0001)
            {
                // X, Y and Z are requested one after another. A failed X request sends its own
                // message and doesn't stop the Y or Z requests.
                if (Pritalio.Axis.X.RequestLocationFastAsync(x) != MotionIO.Result.NoError)
                {
                    Pritalio.MachineInformationManager.SendInformationRequestLocationX("RequestLocationFast (x = " + x.ToString() + " ) failed.", UpdateJobCursorPosition_DoRequestHome);
                }
                if (Pritalio.Axis.Y.RequestLocationFastAsync(y) != MotionIO.Result.NoError)
                {
                    Pritalio.MachineInformationManager.SendInformationRequestLocationY("RequestLocationFast (y = " + y.ToString() + " ) failed.", UpdateJobCursorPosition_DoRequestHome);
                }
                // Z is moved only when the auto-focus setting is not true, so with auto focus on,
                // the cursor moves just X and Y.
                if (Pritalio.ApplicationsSetting_UseAutoFocus_Settings != true)
                {
                    if (Pritalio.Axis.Z.RequestLocationFastAsync(z1) != MotionIO.Result.NoError)
                    {
                        Pritalio.MachineInformationManager.SendInformationRequestLocationZ("RequestLocationFast (z = " + z1.ToString() + " ) failed.", UpdateJobCursorPosition_DoRequestHome);
                    }
                }
            }
            else
            {
                // When the Z values don't match, no axis is moved and only an error is shown.
                MachineLogicController.Instance.quickError(TranslationController.tr("Moving failed. Error in position data."));
            }
        }
        #endregion

        #region UpdateJobCursorCameraPosition
        /// <summary>
        /// Adds nothing to the base behavior.
        /// </summary>
        public override void UpdateJobCursorCameraPosition(double x, double y, double z)
        {
            base.UpdateJobCursorCameraPosition(x, y, z);
        }
        #endregion

        #region PlotterViewFrame_JogDisplayNewValues
        /// <summary>
        /// Turns jog display values into moves, but only when the machine has axes. In mouse-mover
        /// mode, X and Y are clipped to the working range of the selected coordinate view and
        /// jogged together, and Z is ignored. Otherwise, if e.IsAllowed_1 is set, Z may be moved
        /// and X and Y are clipped before jogging. If it isn't set, X and Y are jogged unclipped.
        /// Both paths outside mouse-mover mode wait 100 ms and refresh the position display.
        /// </summary>
        public void Pritalio_viewPanelPritalio_JogDisplayNewValues(object sender, GALDELIO.Core.UI.Common.Point4DEventArgs e)
        {
            if (this.Pritalio.Axis != null)
            {
                double posX = e.X;
                double posY = e.Y;
                double pos1 = e.Z;
                double pos2 = e.Z2;

                if (this.frameMain.ViewFramePositioning.IsMouseMoverActive)
                {
                    // With plot-origin coordinates, the range comes from the current Coordinates
                    // setting. Every other setting uses the machine range.
                    if (ViewingSettings.Coordinates == CoordinatesSelectionEnum.MachineByPlotOrigin) // Plotter
                    {
                        GALDELIO.Core.Utility.Point4D machnineWorkingAreaRangeInMachineC = MachineLogicController.Instance.Pritalio.RetrieveRange(ViewingSettings.Coordinates, ViewingSettings.MachiningCS);
                        // map inside request area
                        posX = posX.Clip(machnineWorkingAreaRangeInMachineC.X, machnineWorkingAreaRangeInMachineC.X2);
                        posY = posY.Clip(machnineWorkingAreaRangeInMachineC.Y, machnineWorkingAreaRangeInMachineC.Y2);
                        // move at same time
                        this.frameMain.ViewFramePositioning.JogAsyncPosition(posX, posY);
                    }
                    else
                    {
                        GALDELIO.Core.Utility.Point4D machnineWorkingAreaRangeInMachine = MachineLogicController.Instance.Pritalio.RetrieveRange(CoordinatesSelectionEnum.Machine, ViewingSettings.MachiningCS);
                        // map inside request area
                        posX = posX.Clip(machnineWorkingAreaRangeInMachine.X, machnineWorkingAreaRangeInMachine.X2);
                        posY = posY.Clip(machnineWorkingAreaRangeInMachine.Y, machnineWorkingAreaRangeInMachine.Y2);
                        // move at same time
                        this.frameMain.ViewFramePositioning.JogAsyncPosition(posX, posY);
                    }
                }
                else
                {
                    if (e.IsAllowed_1)
                    {
                        if (Pritalio.Settings.Machine.HEAD.Head != HeadTypes.HEAD_TYPE_FLEX)
                        {
                            // Z is requested before the Z values are compared, so on heads other
                            // than FLEX, Z can move even when the X/Y move below is rejected.
                            this.frameMain.Machine.Axis[(int)MotionIO.Axis.Z].RequestLocationFastAsync(pos1);
                        }

                        if (Math.Abs(Math.Abs(pos1) - Math.Abs(pos2)) <= 0.0001)
                        {
                            // A 4D event takes its coordinate system from the machining UCS. A
                            // non-4D event is always handled as Plotter and uses the plot-origin
                            // range.
                            CoordinateSystems sys = e.Is4D ? CoordinateSystems.UCSToCoordSystem(MachineLogicController.Instance.Pritalio.MachiningCS, MachineLogicController.Instance.Pritalio.MachineMath.PritalioMath) : CoordinateSystems.Plotter;

                            if (sys == CoordinateSystems.Plotter)
                            {
                                // Plotter
                                GALDELIO.Core.Utility.Point4D machnineWorkingAreaRangeInMachineC = MachineLogicController.Instance.Pritalio.RetrieveRange(CoordinatesSelectionEnum.MachineByPlotOrigin, ViewingSettings.MachiningCS);
                                // map inside request area
                                posX = posX.Clip(machnineWorkingAreaRangeInMachineC.X, machnineWorkingAreaRangeInMachineC.X2);
                                posY = posY.Clip(machnineWorkingAreaRangeInMachineC.Y, machnineWorkingAreaRangeInMachineC.Y2);
                                // move at same time
                                this.frameMain.ViewFramePositioning.JogAsyncPosition(posX, posY);
                            }
                            else
                            {
                                GALDELIO.Core.Utility.Point4D machnineWorkingAreaRangeInMachine = MachineLogicController.Instance.Pritalio.RetrieveRange(CoordinatesSelectionEnum.Machine, ViewingSettings.MachiningCS);
                                // map inside request area
                                posX = posX.Clip(machnineWorkingAreaRangeInMachine.X, machnineWorkingAreaRangeInMachine.X2);
                                posY = posY.Clip(machnineWorkingAreaRangeInMachine.Y, machnineWorkingAreaRangeInMachine.Y2);
                                // move at same time
                                this.frameMain.ViewFramePositioning.JogAsyncPosition(posX, posY);
                            }
                        }
                        else
                        {
                            MachineLogicController.Instance.quickError("Moving failed. Error in position data.");
                        }
                    }
                    else
                    {
                        // Without IsAllowed_1, the raw event X and Y are jogged with no clipping
                        // to the working area.
                        this.frameMain.ViewFramePositioning.JogAsyncPosition(posX, posY);
                    }
                    // This is to avoid the JogError when not controlled.
                    System.Threading.Thread.Sleep(100);

                    // Runs after the blocking sleep, so each jog event holds the calling thread
                    // for at least 100 ms before the display is refreshed.
                    this.frameMain.ViewFramePositioning.UpdatePositions(true);
                }
            }
        }
        #endregion

        #region Camera Focus
        public GALDELIO.Core.Client.IContracts.Enumerations.Result DoPlateHeightMeasurement(double theMeasurementWidthX, double theMeasurementWidthY)
        {
            // The result of the camera's auto focus is returned as it is; nothing else is measured
            // here.
            GALDELIO.Core.Client.IContracts.Enumerations.Result result = Pritalio.Camera.FocusController.AutoFocus();

            return result;
        }

        #endregion Camera Focus

        #region Machines
        /// <summary>
        /// This method calls the PlayForceSensorCalibration of the machine.
        /// It is called by the event binded to the PlayForceSensorCalibration button.
        /// </summary>
        public void PlayForceSensorCalibration()
        {
            // Only a Failed result changes state. The error is reported, the run and UI lock flags
            // are cleared, the open command is ended at the current position, and the buttons go
            // back to their idle state. Any other result leaves everything as it was.
            MachineReturns retVal = Pritalio.PlayForceSensorCalibration();
            if (retVal == MachineReturns.Failed)
            {
                this.messageController.AddMessage(MSG_TYPE.ERROR, this.Pritalio.Information);
                this.ProcessDatas.IsMachiningRunning = false;                
                UILogicController.Instance.AllBlocked = false;
                UILogicController.Instance.MachiningDisplay.SetMachiningState(false);
    
                this.ProcessDatas.EndCommand(new Point2D(this.Pritalio.CurrentPositionX, this.Pritalio.CurrentPositionY));

                this.frameMain.MachiningView.ButtonPanel.ButtonPause.Enabled = false;
                this.frameMain.MachiningView.ButtonPanel.ButtonPlay.Checked = false;
                this.frameMain.MachiningView.ButtonPanel.ButtonPlay.Enabled = true;
                this.frameMain.MachiningView.ButtonPanel.ButtonStop.Enabled = false;

                this.frameMain.LayoutButton.Enabled = true;
                this.frameMain.MachiningView.BackButton.Enabled = true;               
            }
        }
        #endregion

        #region MachiningJob
        /// <summary>
        /// Starts a job after a series of checks, any of which can cancel it. IsMachineOperating
        /// stops a second call from running while one is in progress, and every early return clears
        /// it. Exceptions thrown by the checks are shown as messages and stop the start.
        /// Machining_Job is called outside the try block, so its own exceptions reach the caller.
        /// </summary>
        public new void PrepareAndPlay()
        {
            if (this.IsMachineOperating)
            {
                return;
            }
            this.IsMachineOperating = true;
            
            if (base.frameMain.Machine.Device.IsStarted == false)
            {
                // The device is started on demand before any dialog, so it runs even if the checks
                // below cancel the job.
                base.frameMain.Machine.Device.Start();
            }
            try
            {
                System.Collections.Generic.List<Job> jobList = new System.Collections.Generic.List<Job>();

                if (ProcessDatas.IsMachiningRunning == false)
                {
                    if (ProcessDatas.IsMachiningStopped == false)
                    {
                        // These checks run only for a fresh start: not running and not stopped.
                        // The depth asked about is twice ApproxIn_mm; for example 1.5 mm gives 3
                        // mm.
                        if (QuestionProductDrill(ProcessDatas.MachiningDataByMachine.ApproxIn_mm * 2).Result == CPro.CProDialogResult.breakOperation)
                        {
                            this.IsMachineOperating = false;
                            return;
                        }

                        string path = MachineLogicController.Instance.LastJobPath;
                        // Removes the dot and the job file extension to get the job's folder. For
                        // example, with extension ext, "jobs/part.ext" becomes "jobs/part", and
                        // JobData.xml is looked for inside it.
                        if (path.EndsWith("." + CPro2DBase.CProConstants.CPro2DBaseFileExtension))
                        {
                            path = path.Substring(0, path.Length - (CPro2DBase.CProConstants.CPro2DBaseFileExtension.Length + 1));
                        }

                        string jobFile = Path.Combine(path, "JobData.xml");
                        if (File.Exists(jobFile))
                        {
                            jobList = SerializationUitlities.DeserializeTo<System.Collections.Generic.List<Job>>(File.ReadAllText(jobFile));

                            // A true result from the material-size check cancels the start. A
                            // missing JobData.xml skips this check.
                            if (this.MachMessages_PlacedMaterialSizeWrogVertical(jobList))
                            {
                                this.IsMachineOperating = false;
                                return;
                            }
                        }
                    }
                }

                var isNoToolWarning = false;
                var head = this.Pritalio.Head;
                try
                {
                    // The head counts as empty only when both the holder number is 0 and the GUID
                    // is empty. Any exception while reading the head is also treated as no tool.
                    if (head.CurrentToolHolder_Number == 0 && head.CurrentToolHolder_GUID == Guid.Empty)
                    {
                        isNoToolWarning = true;
                    }
                }
                catch
                {
                    isNoToolWarning = true;
                }


                if (ProcessDatas.IsMachiningRunning == false && isNoToolWarning)
                {
                    var xxx = this.MachMessages_NoToolInSpindle();
                    // Both Cancel and No from the no-tool dialog cancel the start.
                    if (xxx == CPro.CProDialogResult.breakOperation || xxx == CPro.CProDialogResult.No)
                    {
                        this.IsMachineOperating = false;
                        return;
                    }
                }
                
                // The dimension check runs when the dimensions checkbox is disabled or unchecked,
                // and only if that message type is enabled.
                if ((this.frameMain.MachiningView.chbDimensions.Enabled == false) || (this.frameMain.MachiningView.chbDimensions.Checked == false))
                {
                    if (ViewingSettings.MachMsgIsActive.DimensionCheck)
                    {
                        if (MachMessages_CheckDimensions() == false)
                        {
                            this.IsMachineOperating = false;
                            return;
                        }
                    }
                }

                // After a stop, the user can resume from the last stopped operation or start over.
                // Resuming deletes the operations after its index and starts from its host
                // position. Starting over clears the stop data, sets the start position to (0,0)
                // and regenerates the pre-machining data. It leaves IsMachiningRunning false, so
                // Machining_Job asks the fresh-start questions again.
                if (ProcessDatas.IsMachiningStopped)
                {
                    bool backToLastStop = UILogicController.Instance.MessageController.ShowDialogOkCancelQuestion(this.frameMain, "MachiningStart", "Do you want to continue the machining with delete of {0} passes ?", ProcessDatas.LastStoppedOperation.Index);

                    if (backToLastStop)
                    {
                        // The position is taken before LastStoppedOperation is set to null. If the
                        // deletion throws, the exception is swallowed and the run still resumes
                        // from this position.
                        Point2D position = new Point2D(ProcessDatas.LastStoppedOperation.JHostPosXInMm, ProcessDatas.LastStoppedOperation.JHostPosYInMm);
                        try
                        {
                            ProcessDatas.DeleteOperationsAfterIndex(ProcessDatas.LastStoppedOperation.Index);
                            ProcessDatas.LastStoppedOperation = null;
                        }
                        catch
                        {
                        }
                        ProcessDatas.JobStartPosition = position;
                        
                        ProcessDatas.IsMachiningRunning = true;
                    }
                    else
                    {
                        ProcessDatas.IsMachiningStopped = false;
                        ProcessDatas.LastStoppedOperation = null;
                        ProcessDatas.JobStartPosition = new Point2D(0, 0);
                        ProcessDatas.RegeneratePreMachiningData();
                        Pritalio.UpdateProcessedPresentation();
                    }
                }
                else
                {
                    ProcessDatas.IsMachiningRunning = true;                    
                }
                // The UI is locked and Pause/Stop enabled before Machining_Job is called, so the
                // controls already match a running job while it starts.
                UILogicController.Instance.AllBlocked = true;
                
                this.frameMain.MachiningView.ButtonPanel.ButtonPause.Enabled = true;
                this.frameMain.MachiningView.ButtonPanel.ButtonPlay.Enabled = false;

                this.frameMain.MachiningView.BackButton.Enabled = false;
                this.frameMain.LayoutButton.Enabled = false;
                this.frameMain.MachiningView.ButtonPanel.ButtonStop.Enabled = true;
            }
            catch (System.Exception ex)
            {
                uiMessagecontroller.AddMessage(MSG_TYPE.ERROR, ex.Message);
                this.IsMachineOperating = false;
                return;
            }

            Machining_Job();
        }

        private void InitAdvancedSettings()
        {
            // Copies the persisted settings into the machine before each run. Each reference hole
            // is passed as float coordinates, with a flag that is true only when the hole is
            // specified and lies inside the strip area.
            Pritalio.Application_2ndSequenceDownToB = Pritalio.PritalioSettings_DownToFirstSideOnly;
            Pritalio.ApplicationsSetting_ReferenceHoles_LastDrilled1stHole_mmSpecifiedAndWithinStripArea((float)Pritalio.PritalioSettings_ReferenceHole_LastDrilled_1st_Hole_mm.X, (float)Pritalio.PritalioSettings_ReferenceHole_LastDrilled_1st_Hole_mm.Y, Pritalio.PritalioSettings_ReferenceHole_LastDrilled1stHole_mmSpecified && Pritalio.PritalioSettings_RefHoleStripArea_mm.IsInside(Pritalio.PritalioSettings_ReferenceHole_LastDrilled_1st_Hole_mm));
            Pritalio.ApplicationsSetting_ReferenceHoles_LastDrilled2ndHole_mmSpecifiedAndWithinStripArea((float)Pritalio.PritalioSettings_ReferenceHole_LastDrilled_2nd_Hole_mm.X, (float)Pritalio.PritalioSettings_ReferenceHole_LastDrilled_2nd_Hole_mm.Y, Pritalio.PritalioSettings_ReferenceHole_LastDrilled2ndHole_mmSpecified && Pritalio.PritalioSettings_RefHoleStripArea_mm.IsInside(Pritalio.PritalioSettings_ReferenceHole_LastDrilled_2nd_Hole_mm));            
        }

        private void Machining_Job()
        {
            // Advanced settings are pushed to the machine before anything else, so every run uses
            // the current persisted values.
            InitAdvancedSettings();
            this.messageController.AddMessage(MSG_TYPE.INFORMATION, TranslationController.tr("Machining Start"));

            // These checks matter after the start-over answer in PrepareAndPlay, which leaves the
            // running flag false. For a resumed or normal start the flag is already true and the
            // block is skipped.
            if (ProcessDatas.IsMachiningRunning == false)
            {               
                if (ProcessDatas.IsMachiningStopped == false)
                {
                    if (QuestionProductDrill(ProcessDatas.MachiningDataByMachine.ApproxIn_mm * 2).Result == CPro.CProDialogResult.breakOperation)
                    {
                        // Cancelling here undoes the UI lock and button states set by
                        // PrepareAndPlay, the same way Machining_EnableEverything does.
                        this.IsMachineOperating = false;
                        UILogicController.Instance.AllBlocked = false;
                        this.frameMain.MachiningView.ButtonPanel.ButtonPause.Enabled = false;
                        this.frameMain.MachiningView.ButtonPanel.ButtonPlay.Checked = false;
                        this.frameMain.MachiningView.ButtonPanel.ButtonPlay.Enabled = true;
                        this.frameMain.MachiningView.ButtonPanel.ButtonStop.Enabled = false;
                        this.frameMain.LayoutButton.Enabled = true;
                        this.frameMain.MachiningView.BackButton.Enabled = true;
                        return;
                    }

                    string path = MachineLogicController.Instance.LastJobPath;
                    if (path.EndsWith("." + CPro2DBase.CProConstants.CPro2DBaseFileExtension))
                    {
                        path = path.Substring(0, path.Length - (CPro2DBase.CProConstants.CPro2DBaseFileExtension.Length + 1));
                    }

                    string jobFile = Path.Combine(path, "JobData.xml");
                    if (File.Exists(jobFile))
                    {
                        Type type = typeof(List<Job>);
                        XmlSerializer xmlSerializer = new XmlSerializer(type);
                        List<Job> jobList;

                        using (StreamReader reader = new StreamReader(jobFile))
                        using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        {
                            // The job list is read with DTD processing prohibited and no XML
                            // resolver, so the file is parsed without fetching any outside
                            // resources.
                            jobList = (List<Job>)xmlSerializer.Deserialize(xmlReader);
                        }

                        if (this.MachMessages_PlacedMaterialSizeWrogVertical(jobList))
                        {
                            this.IsMachineOperating = false;
                            return;
                        }
                    }
                }
            }
            // The start position is (0,0) for a fresh start or the resume position chosen in
            // PrepareAndPlay, and the machine is moved there before machining starts.
            ProcessDatas.machiningController.JobPosition = ProcessDatas.JobStartPosition;

            ProcessDatas.machiningController.ReachJobPosition();

            ViewFramePositioning viewTbx = (ViewFramePositioning)UILogicController.Instance.ToolBarStore["ViewFramePositioning"];
            viewTbx.UpdatePositions(true);

            View3D.Instance.myprogress5.Text = TranslationController.tr("Machining process started.");

            // The movement speed configuration comes from the material named in the current
            // process data and is set on the machine before the laser is initialized and machining
            // starts.
            MaterialMovementSpeedManagementConfiguration mmsmc = MachineLogicController.Instance.ToolLibrary.ToolDataHandler.GetMaterialById(Pritalio.Settings.ProcessData.Material.Material_Name).MaterialMovementSpeedManagementConfiguration;
            MachineLogicController.Instance.AppMachine().SetMachineMaterialMovementSpeedConfiguration(mmsmc);

            /// needs to be done before MachiningManager.StartMachining
            InitializeLaser();

            MachiningManager.StartMachining();
        }

        /// <summary>
        /// Puts the controller back into the idle state after a run: it clears the operation guard
        /// and the running flag, unlocks the UI, ends the command at the current position (flagged
        /// true when the run finished), and restores the Play, Pause, Stop, Layout and Back
        /// buttons.
        /// </summary>
        public void Machining_EnableEverything()
        {
            this.IsMachineOperating = false;      

            this.UIController.AllBlocked = false;
            this.UIController.MachiningDisplay.SetMachiningState(false);

            this.ProcessDatas.IsMachiningRunning = false;

            if (ProcessDatas.IsMachiningFinished)
            {
                ProcessDatas.EndCommand(new Point2D(this.Pritalio.CurrentPositionX, this.Pritalio.CurrentPositionY), true);
            }
            else
            {
                ProcessDatas.EndCommand(new Point2D(this.Pritalio.CurrentPositionX, this.Pritalio.CurrentPositionY));
            }
            frameMain.MachiningView.ButtonPanel.ButtonPause.Enabled = false;
            frameMain.MachiningView.ButtonPanel.ButtonPlay.Checked = false;
            frameMain.MachiningView.ButtonPanel.ButtonPlay.Enabled = true;
            frameMain.MachiningView.ButtonPanel.ButtonStop.Enabled = false;

            frameMain.LayoutButton.Enabled = true;
            frameMain.MachiningView.BackButton.Enabled = true;
        }
        #endregion

        #region ProductMachiningReport
        /// <summary>
        /// Refuses to run in dispense mode. The report file must exist first. If it is missing, an
        /// empty FileFormat file is created in place, an error is shown, and the method returns
        /// after opening the machine user view. If the check itself throws, the error is shown and
        /// the report view is opened directly, unless the current role ranks above RoleNoShows.
        /// </summary>
        public new void ProductMachiningReport()
        {
            if (this.UIController.IsInDispenseMode)
            {
                this.messageController.ShowDialogError(this.frameMain, "ProductivityReport", "Condition \" Productivity Report \" is not valid for Dispenser or Flex");
                return;
            }
            
            // CPROBB-70
            // check if Hole_Report.sres file exists
            // if not create an empty one and show error message
            try
            {
                var productReportPath = Path.Combine(ViewingSettings.ProductReportConfigPath, @"Export/Hole_Report.sres");
                if (!File.Exists(productReportPath))
                {
                    // The Export directory is created first, so the empty report file can be
                    // written even on a first run.
                    Directory.CreateDirectory(Path.GetDirectoryName(productReportPath));
                    CPro2DBase.SerializationUitlities.Serialize(new GALDELIO.Core.Device.SyreDex.FileFormat(), productReportPath);
                    this.uiMessagecontroller.AddMessage(MSG_TYPE.ERROR, "Please first define a tool white list in the Machining Setting window");
                    this.UIController.ShowMachineUser("Default", Pritalio.IsHydraulik);
                    return;
                }
            }
            catch(Exception ex)
            {
                // show error message and try to create default one
                this.uiMessagecontroller.AddMessage(MSG_TYPE.ERROR, ex.Message);
                if (GALDELIO.Core.UserManagement.UserManagementController.RoleNoShows < GALDELIO.Core.UserManagement.UserManagementController.Instance.CurrentRole)
                {
                    return;
                }
                this.ShowProductMachiningReport(View3D.Instance);
                return;
            }

            // Whatever the result, the machine user view is opened. The only exception is a true
            // result with no tool mounted, where the user must confirm first.
            var result = this.Pritalio.FinishProductMachiningReport(true);

            if (result == true)
            {
                if (this.Pritalio.Head.CurrentToolHolder_Number == 0)
                {
                    if (this.messageController.ShowDialogOkCancelQuestion(this.uiLogicController.GetForm(), GALDELIO.Core.Resources.CoreString.MachineState, GALDELIO.Core.Resources.CoreString.NoToolInSpindle))
                    {
                        this.UIController.ShowMachineUser("Default", Pritalio.IsHydraulik);
                    }
                }
                else
                {
                    this.UIController.ShowMachineUser("Default", Pritalio.IsHydraulik);
                }
            }
            else
            {
                this.UIController.ShowMachineUser("Default", Pritalio.IsHydraulik);
            }
        }
        #endregion

        #region ProductMachiningReport

        /// <summary>
        /// Opens the report only if StopMachining allows it. The caption must contain a '-',
        /// because the text after the first '-', up to any next '-', becomes the scene's caption
        /// line. The scene is then set up with tooling allowed, the machining view flags cleared
        /// and the progress controls rearranged, and myprogress11 receives the report progress.
        /// </summary>
        public override void ShowProductMachiningReport(View3D theView)
        {

            uiMessagecontroller.AddMessage(MSG_TYPE.IMPORTANT, "Product machining report is started.");

            var canProceed = MachineLogicController.Instance.uiController.StopMachining();
            if (canProceed == false) return;

            var sceneId = "UI_PRODUCT_MACUFACTURING_REPORT_ANALYSIS";

            var theViewOptions = new CaptionHelper.TextLines(null, theView.ContentCaption.ToString().Split('-')[1]);

            theView.InitRenderSceneForCamera(sceneId, theViewOptions, GALDELIO.Pritalio.UI.Properties.Resources.productivity_report);

            // Allow tooling
            theView.ToolingActive = true;
            // The machining view flag is cleared before UpdateScenes, so the scenes are rebuilt
            // for the report and not for machining.
            theView.IsMachiningViewActive = false;
            theView.UpdateScenes();
            theView.myprogress.TopMargin = 13;
            theView.myprogress.MachiningViewActive = false;
            theView.myprogress11.Visible = true;
            theView.myprogress7.Visible = false;
            theView.myprogress5.Visible = false;
            theView.panelProgress.Visible = false;
            theView.myprogress.BringToFront();

            theView.myprogress5.Text = "";
            theView.myprogress11.MachiningViewActive = false;
            theView.myprogress11.Text = ""; // reset Text

            // The progress controls are added to MachiningView after they are configured, and then
            // the report is started with myprogress11 as its output.
            theView.MachiningView.Controls.Add(theView.myprogress);
            theView.MachiningView.Controls.Add(theView.myprogress11);
            theView.MachiningView.Controls.Add(theView.myprogress5);
            theView.ProductMachiningReport(theView.myprogress11);
        }

        #endregion

        /// <summary>
        /// On Escape it goes back to the store tab, hides the report window and sets the abort flag
        /// on the machine. It then unsubscribes itself, so a later Escape does nothing until the
        /// handler is attached again.
        /// </summary>
        private void ReportWindowFrame_HandleProcessCmdKey(object sender, ref Message msg, Keys keyData, ref bool result)
        {
            if (keyData == Keys.Escape)
            {
                frameMain.TabDisplayStore.SelectedForm = UILogicController.Instance.ToolBarStore["TabPageStore"];
                UILogicController.Instance.ToolBarStore["ProductMachiningReport"].Hide();
                
                this.Pritalio.ProductMachiningReport_AbortDetection = true;
                frameMain.ActionController.ShortCutController.HandleProcessCmdKey -= ReportWindowFrame_HandleProcessCmdKey;
            }
        }

        #region MachineFirstStartup
        /// <summary>
        /// Init the Machine First start Step by step
        /// </summary>
        public new GALDELIO.Core.Client.IContracts.Enumerations.Result FirstStartup()
        {
            // The whole first-startup sequence is run and its result returned by MachineStartup.
            return this.uiLogicController.MachineStartup.CheckAndRunFirstStartup();
        }
        #endregion

        #region Dispenser_Flex_Machine

        /// <summary>
        /// The library machine type is set before the machine is created. The controller's event
        /// strings are copied onto the machine, Init runs only if the machine isn't initialized
        /// yet, and the tooltips are set with the caller's flag. Always returns true.
        /// </summary>
        private bool CreatePritalio(bool theShowError)
        {            
            GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = GALDELIO.Core.ToolLibrary.PritalioMachineType.PRITALIO;

            this.machine = (MACHINE)this.Pritalio.CreatePritalio();
            this.machine.MachineEventStrings = this.MachineEventStrings;
            if (this.machine.IsInitialized == false)
            {
                this.machine.Init();                
            }

            this.frameMain.ViewFramePositioning.SetTooltips(theShowError);
            return true;
        }

        private bool CreateDispenser(bool theShowError)
        {
            // The dispenser machine type is set in the tool library before the dispenser machine
            // is created.
            GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioMachineType = GALDELIO.Core.ToolLibrary.PritalioMachineType.PRITALIO_DISPENSER;

            // Same order as CreatePritalio, but the machine comes from the registered dispenser
            // type and no tooltips are set.
            this.machine = (MACHINE)CPro2DBase.Machines.RegisteredMachine.CreateMachine(CPro2DBase.Machines.RegisteredMachines.DISPENSER);
            // Init is called only for a machine that isn't initialized, so reusing an existing
            // machine doesn't initialize it twice.
            this.machine.MachineEventStrings = this.MachineEventStrings;
            if (this.machine.IsInitialized == false)
            {
                this.machine.Init();
            }            
            return true;
        }

        #endregion
    }
}
