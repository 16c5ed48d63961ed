/*
 * Part of the Pritalio machine controller that links project material, tool information and the
 * spindle or laser to the machine and the main frame. UpdateMaterialParameters copies the project
 * material and its thickness into Pritalio.Settings2D and sets MaterialRectangle. Without a
 * project material, it falls back to FR4 and a default size. startSpindleOrEnableLaser and
 * stopSpindleOrDisableLaser choose between laser and spindle, drive the Z axis, status light and
 * positioning view, and return the machine's Result. Cover monitoring is read from and written to
 * the preferences under the machine config group.
 */
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GALDELIO.Pritalio.Machines;
using GALDELIO.CPro2DBase;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Device.SyreDex;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Updates the tool information shown in the main frame with the given task.
        /// If called from another thread, the update is posted to the main frame.
        /// </summary>
        /// <param name="theNewTask">the task whose information should be shown</param>
        private void updateToolInfo(GALDELIO.Core.ToolLibrary.ToolTask theNewTask)
        {
            // The cast yields null when the main frame is not a FormMainFrame, and the method then
            // does nothing.
            FormMainFrame aForm = GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame;

            if (aForm == null)
                return;

            if (aForm.InvokeRequired)
            {
                // post the results as update command to make sure that this panel is updated.
                // else it will be updated synchronous when executing the profileParameter command
                System.Action<GALDELIO.Core.ToolLibrary.ToolTask> theOperation = null;

                // The lambda ignores its parameter and calls back with the captured task. When it
                // runs on the UI thread, InvokeRequired is false and the update proceeds below.
                theOperation = new System.Action<GALDELIO.Core.ToolLibrary.ToolTask>(aTask => updateToolInfo(theNewTask));
                // BeginInvoke queues the call and returns at once, so the calling thread does not
                // wait for the panels.
                aForm.BeginInvoke(theOperation, theNewTask);
                return;
            }

            // Either view frame may be absent, so each is updated only when present.
            if (aForm.PositioningViewFrame != null)
                aForm.PositioningViewFrame.UpdateToolInfo(theNewTask);

            if (aForm.ToolInfoViewFrame != null)
                aForm.ToolInfoViewFrame.UpdateToolInfo();
        }



        /// <summary>
        /// gets or sets the material rectangle of the machine
        /// </summary>
        public override GALDELIO.Core.Utility.Maths.Rect2D MaterialRectangle
        {
            get
            {
                // Returns null until a Pritalio is available.
                if (Pritalio == null)
                    return null;

                return base.MaterialRectangle;
            }
            set
            {
                base.MaterialRectangle = value;
            }
        }

        public override GALDELIO.Core.Utility.Polyline2D MaterialRegion
        {
            get
            {
                // Returns null until a Pritalio is available.
                if (Pritalio == null)
                    return null;

                return base.MaterialRegion;
            }
            set
            {
                base.MaterialRegion = value;
            }
        }

        public void UpdateMaterialParameters()
        {
            // The first call, with a discard, only tests whether the project has a material.
            // Without one, control skips to the FR4 fallback further down.
            if (OperationMaterialProperties.GetProjectMaterial(out _))
            {
                GALDELIO.Core.ToolLibrary.Material aProjectMaterial = null;

                // The machine is updated only when the material differs, so tool info is refreshed
                // only on an actual material change.
                if (OperationMaterialProperties.GetProjectMaterial(out aProjectMaterial)
                    && Pritalio.Settings2D.Material.Material_InsertedType != aProjectMaterial.GUID)
                {
                    // Update the machine with the new projects material setting
                    Pritalio.Settings2D.Material.Material_InsertedType = aProjectMaterial.GUID;
                    // The machine's inserted material GUID is changed before the tool info is
                    // refreshed.
                    UpdateToolInfo();
                }

                GALDELIO.Core.Utility.Maths.Rect2D materialArea = new GALDELIO.Core.Utility.Maths.Rect2D();
                double materialHeight;

                // The tolerance of 0.001 mm ignores rounding differences. For example, with ZMin
                // 10, current thickness 1.5, new height 3 and underlay 9, zMaterial is 10 + (1.5 -
                // 3) - 9 = -0.5, so the error dialog appears.
                if (OperationMaterialProperties.GetMaterialSize(out materialArea, out materialHeight))
                {
                    if (Pritalio.IsProtoLaser
                        && Math.Abs(Pritalio.Settings2D.Material.MaterialThickness_mm - materialHeight) > 0.001
                        && Pritalio.Settings2D.Dimensions.UnderlayPlateThickness_mm > 0)
                    {
                        // Check for room between the bottom of the machine and the material
                        double zMaterial = Pritalio.Settings2D.Dimensions.SoftFrame_mm.ZMin +
                                           (Pritalio.Settings2D.Material.MaterialThickness_mm - materialHeight) -
                                           Pritalio.Settings2D.Dimensions.UnderlayPlateThickness_mm;

                        // The dialog only informs the user. The new thickness is still stored
                        // below.
                        if (zMaterial < 0)
                        {
                            GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(GALDELIO.Core.Utility.TranslationController.tr("PRITALIO_MATERIAL_TOOHEAVY", this), GALDELIO.Core.Utility.TranslationController.tr("PRITALIO_MATERIAL_TOOHEAVY_TITLE_PROTOLASER", this), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // Adapt the material height in memory of the controller
                    Pritalio.Settings2D.Material.MaterialThickness_mm = materialHeight;
                }

                // This is assigned whether or not GetMaterialSize reported success, using the
                // rectangle the call wrote out.
                MaterialRectangle = materialArea;
                return;
            }

            // An existing ActualMaterial is kept; only a null one is replaced by the library's FR4
            // entry.
            if (ProcessTools.ActualMaterial == null)
                ProcessTools.ActualMaterial = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindMaterial(GALDELIO.Core.ToolLibrary.Enumerations.StandardMaterials.FR4);

            // The material GUID reaches the machine settings only while connected and only for a
            // valid material.
            if (Pritalio != null && Pritalio.IsConnected && GALDELIO.Core.ToolLibrary.Material.IsValid(ProcessTools.ActualMaterial))
                Pritalio.Settings2D.Material.Material_InsertedType = ProcessTools.ActualMaterial.GUID;

            // A rectangle already set is kept. Because the getter returns null without a Pritalio,
            // the default is assigned again on each call in that state.
            if (MaterialRectangle == null)
                MaterialRectangle = OperationMaterialProperties.GetDefaultMaterialSize();
        }

        #region Messages

        /// <summary>
        /// Yields null when myMessages is not a MachineMessages.
        /// </summary>
        public MachineMessages PritalioMessages
        {
            get { return myMessages as MachineMessages; }
        }

        /// <summary>
        /// Compares exact runtime types, so subclasses do not match, and a null item throws.
        /// </summary>
        static bool isSafetyMessage(object item) { return item.GetType() == typeof(SafetyMessage); }
        static bool isSafetyErrorMessage(object item) { return item.GetType() == typeof(SafetyErrorMessage); }

        #endregion Messages


        #region Tooling Lists


        /// <summary>
        /// For the list A, B the result is _ListTab + "A" + NewLine + _ListTab + "B" + NewLine. A
        /// null list gives an empty string.
        /// </summary>
        private string listToListString(List<string> theListOfObjectNames)
        {
            string theListString = string.Empty;
            if (theListOfObjectNames != null)
            {
                theListString = String.Join(Environment.NewLine + _ListTab, theListOfObjectNames.ToArray());
                theListString = _ListTab + theListString + Environment.NewLine;
            }
            return theListString;
        }



        /// <summary>
        /// The temporary message is hidden first, so the ready-to-run message replaces it.
        /// </summary>
        private void showReadyToRunAfterScriptFinished()
        {
            Messages.MsgHideTemporary();
            Messages.ShowReadyToRun();
        }

        private void showReadyToRunAfterScriptStopped()
        {
            Messages.MsgHideTemporary();
            Messages.ShowReadyToRun();
        }


        #endregion Tooling Lists
        #region Helper



        /// <summary>
        /// switches on the spindle or the laser depending on the active tool
        /// </summary>
        /// <returns>the result of the switching</returns>
        GALDELIO.Core.Client.IContracts.Enumerations.Result startSpindleOrEnableLaser()
        {
            // Starts from the loaded tool. On the laser head this is replaced by the active laser
            // tool.
            GALDELIO.Core.ToolLibrary.ToolInstance theActiveTask = Pritalio.ToolController.CurrentlyLoadedTool;

            if (Pritalio.Head.ActiveHead == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Laser)
            {
                theActiveTask = Pritalio.PritalioLaser.ActiveLaserTool;

                // With the pen down, the head is lifted to pen-up height. Otherwise, ProtoLaser
                // machines move to focus height plus material thickness; for example, focus 2 and
                // thickness 1.5 give Z 3.5.
                if (Pritalio.IsConnected && Pritalio.Pen.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Down)
                {
                    GALDELIO.Core.Client.IContracts.Enumerations.Result theResult1 = moveAbsZ2(Pritalio.Pen.PenUpHeight_mm, true);
                    // The Z position is read back after the move, before its result is checked.
                    double aZ_mm = 0d; Pritalio.ZAxis.ReadMachinePosition(ref aZ_mm);

                    // A failed lift ends the method before the laser is touched.
                    if (theResult1 != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK) return theResult1;
                }
                else if (Pritalio.MachineType == PritalioTypes.ProtoLaser || Pritalio.MachineType == PritalioTypes.ProtoLaserU)
                {
                    //move to focus position
                    GALDELIO.Core.Client.IContracts.Enumerations.Result theResult1 = moveAbsZ(Pritalio.PritalioSettings.Laser.FocusHeight_mm + Pritalio.PritalioSettings.Material.MaterialThickness_mm, true);

                    if (theResult1 != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK) return theResult1;
                }
            }

            // Without a tool or task nothing is switched, and NoFeedback is returned.
            if (theActiveTask == null || theActiveTask.CurrentToolTask == null)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoFeedback;

            // Laser or spindle is decided by the tool class type, not by the active head.
            if (GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsLaserTool(theActiveTask.ToolClass.Type))
            {
                if (Pritalio.PritalioLaser.LaserStatus != GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio.LaserState.ON)
                {
                    // lockNonProcessingOperations is called around the preparation only when
                    // myIsLocked is not False. The second call runs before the result is checked,
                    // so a failed preparation also restores the state.
                    bool locked = myIsLocked == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False;

                    if (!locked)
                        lockNonProcessingOperations(GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False);

                    // The positioning view is flagged as operating only during the warm-up wait.
                    ViewFramePositioning aPosFrame = (GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
                    aPosFrame.IsOperating = true;

                    GALDELIO.Core.Client.IContracts.Enumerations.Result thePrepareResult = Pritalio.PritalioLaser.WaitUntilWarmUpReady();

                    aPosFrame.IsOperating = false;

                    if (!locked)
                        lockNonProcessingOperations(GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.True);

                    // AlreadyActive counts as success, so an already warm laser continues to be
                    // enabled.
                    if (thePrepareResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK &&
                        thePrepareResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.AlreadyActive)
                        return thePrepareResult;
                }

                //switch on laser
                FormMainFrame aForm = GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame;
                // Invoke blocks until the positioning view has refreshed on the UI thread.
                aForm.Invoke(new System.Action(() => aForm.PositioningViewFrame.Refresh()));

                // The status light is set to LaserOn before EnableLaser runs, whatever EnableLaser
                // returns.
                Pritalio.StatusLight.CurrentLEDStatus = LEDStatus.LaserOn;

                return Pritalio.PritalioLaser.EnableLaser(true, 0, false);
            }

            //switch on spindle
            if (Pritalio.IsConnected && Pritalio.Pen.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Down)
            {
                // Answering No leaves the pen down and still starts the spindle. Only a Yes lifts
                // the head first.
                System.Windows.Forms.DialogResult theAnswer = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(GALDELIO.Core.Utility.TranslationController.tr("PRITALIO_SPINDLE_START_QUESTION", this), GALDELIO.Core.Utility.TranslationController.tr("PRITALIO_SPINDLE_START_QUESTION_TITLE", this), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (theAnswer == System.Windows.Forms.DialogResult.Yes)
                {
                    GALDELIO.Core.Client.IContracts.Enumerations.Result theMoveResult = moveAbsZ2(Pritalio.Pen.PenUpHeight_mm, true);
                    double aZ_mm = 0d; Pritalio.ZAxis.ReadMachinePosition(ref aZ_mm);

                    if (theMoveResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK) return theMoveResult;
                }
            }

            int theSpeed;

            if (theActiveTask.CurrentToolTask.WorkingMode == GALDELIO.Core.Client.IContracts.Enumerations.Mode.WorkingMode.Drilling)
                theSpeed = theActiveTask.CurrentToolTask.RotationSpeed;
            else
                theSpeed = theActiveTask.CurrentToolTask.RotationSpeed;

            // The requested speed is at least 15000. A task speed of 10000 sends 15000, while
            // 30000 is sent unchanged.
            GALDELIO.Core.Client.IContracts.Enumerations.Result theResult = Pritalio.SpindleMotor.SetRotation(Math.Max(theSpeed, 15000));

            // The status light shows SpindleOn whatever SetRotation returned.
            Pritalio.StatusLight.CurrentLEDStatus = LEDStatus.SpindleOn;

            return theResult;
        }

        /// <summary>
        /// switches off the spindle or the laser and the vacuum
        /// </summary>
        /// <returns>the result of the switching</returns>
        GALDELIO.Core.Client.IContracts.Enumerations.Result stopSpindleOrDisableLaser()
        {
            // The parameterless form always switches the vacuum off with the spindle.
            return stopSpindleOrDisableLaser(true);
        }

        /// <summary>
        /// switches off the spindle or the laser depending on the active tool
        /// </summary>
        /// <param name="theSwitchOffVaccum">true if the vacuum should be switched off with the spindle</param>
        /// <returns>the result of the switching</returns>
        GALDELIO.Core.Client.IContracts.Enumerations.Result stopSpindleOrDisableLaser(bool theSwitchOffVaccum)
        {
            GALDELIO.Core.ToolLibrary.ToolInstance theActiveTask = Pritalio.ToolController.CurrentlyLoadedTool;

            // The choice rests on the loaded tool only. No tool or a non-laser tool falls through
            // to switching off the spindle.
            if (theActiveTask != null && GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsLaserTool(theActiveTask.ToolClass.Type))
            {
                //switch off laser
                Pritalio.PritalioLaser.SetLaserCircuitPowerStatus(false);

                FormMainFrame aForm = GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame;
                // The view is refreshed synchronously on the UI thread between cutting circuit
                // power and disabling the laser.
                aForm.Invoke(new System.Action(() => aForm.PositioningViewFrame.Refresh()));

                return Pritalio.PritalioLaser.EnableLaser(false, 0);
            }

            //switch off spindle
            return Pritalio.SpindleMotor.SwitchOff(false, theSwitchOffVaccum);
        }
        #endregion Helper
        #region IMachineLogicController


        /// <summary>
        /// defines if the spindle or the laser is switched off
        /// </summary>
        private bool isSpindleOrLaserOff
        {
            get
            {
                // On the laser head, any state other than ON counts as off. Otherwise a rotation
                // below 1, for example 0.5, counts as off.
                if (Pritalio.Head.ActiveHead == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Laser)
                    return (Pritalio.PritalioLaser.LaserStatus != GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio.LaserState.ON);
                else
                    return (Pritalio.SpindleMotor.CurrentMotorRotation) < 1;

            }
        }

        #endregion IMachineLogicController

        #region Machine settings

        /// <summary>
        /// Shows the machine settings in the positioning view and takes the cover monitoring from
        /// its setting.
        /// </summary>
        public override void UpdateMachineSettings()
        {
            // The configuration is pushed only when machine, main frame and positioning view all
            // exist. Cover monitoring is reloaded in every case.
            FormMainFrame aMainFrame = GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame;
            if (Pritalio != null && aMainFrame != null && aMainFrame.PositioningViewFrame != null)
                aMainFrame.PositioningViewFrame.SetMachineConfiguration(Pritalio);

            CoverMonitoring = GetCoverMonitoringSetting();
        }

        public override bool GetCoverMonitoringSetting()
        {
            // Reads the CoverMonitoring flag from the machine config group.
            return GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "CoverMonitoring");
        }

        public override void SetCoverMonitoringSetting(bool setting)
        {
            // Stored as 1 or 0 under the same key that GetCoverMonitoringSetting reads.
            GALDELIO.Core.UI.UILogicController.PreferencesController.SetValue(SettingsMachine.MachineConfigGroup, "CoverMonitoring", setting ? 1 : 0);
        }

        #endregion
    }
}
