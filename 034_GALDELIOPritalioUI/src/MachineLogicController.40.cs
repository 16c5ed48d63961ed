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
            FormMainFrame aForm = GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame;

            // Without a FormMainFrame there is nothing to update.
            if (aForm == null)
                return;

            // Calls from a worker thread are posted to the main frame instead of touching controls
            // directly.
            if (aForm.InvokeRequired)
            {
                // post the results as update command to make sure that this panel is updated.
                // else it will be updated synchronous when executing the profileParameter command
                System.Action<GALDELIO.Core.ToolLibrary.ToolTask> theOperation = null;

                theOperation = new System.Action<GALDELIO.Core.ToolLibrary.ToolTask>(aTask => updateToolInfo(theNewTask));
                FormMainFrame.PostOperation(aForm, theOperation, theNewTask);
                return;
            }

            if (aForm.PositioningViewFrame != null)
                aForm.PositioningViewFrame.UpdateToolInfo(theNewTask);

            if (aForm.MissingProfileContainer != null)
                aForm.MissingProfileContainer.UpdateToolInfo();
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

                return Pritalio.MaterialArea;
            }
            set
            {
                Pritalio.MaterialArea = value;
            }
        }

        public override GALDELIO.Core.Utility.Polyline2D MaterialRegion
        {
            get
            {
                // Returns null until a Pritalio is available.
                if (Pritalio == null)
                    return null;

                return Pritalio.MaterialRegion;
            }
            set
            {
                Pritalio.MaterialRegion = value;
            }
        }

        public void UpdateMaterialParameters()
        {
            if (OperationMaterialProperties.HasProjectMaterial)
            {
                GALDELIO.Core.ToolLibrary.Material aProjectMaterial = null;

                // The machine is updated only when the name differs, so tool info is refreshed
                // only on an actual material change.
                if (OperationMaterialProperties.GetProjectMaterial(out aProjectMaterial)
                    && Pritalio.Geometry.ClampingParameters.MaterialName != aProjectMaterial.Name)
                {
                    // Update the machine with the new projects material setting
                    Pritalio.Geometry.ClampingParameters.MaterialName = aProjectMaterial.Name;
                    UpdateToolInfo();
                }

                GALDELIO.Core.Utility.Maths.Rect2D materialArea = new GALDELIO.Core.Utility.Maths.Rect2D();
                double materialHeight;

                if (OperationMaterialProperties.GetMaterialSize(out materialArea, out materialHeight))
                {
                    // Skipped for the ProtoLaser LDS, for height changes of 0.001 or less, and
                    // when no clamping thickness is set.
                    if (Pritalio.MachineType != PritalioTypes.GALDELIO_ProtoLaser_LDS
                        && Math.Abs(Pritalio.Geometry.ClampingParameters.Height - materialHeight) > 0.001
                        && Pritalio.Geometry.ClampingParameters.Thickness > 0)
                    {
                        // Check for room between the bottom of the machine and the material
                        double zMaterial = Pritalio.Geometry.MachiningHorizonZ +
                                           (Pritalio.Geometry.ClampingParameters.Height - materialHeight) -
                                           Pritalio.Geometry.ClampingParameters.Thickness;

                        if (zMaterial < 0)
                        {
                            GALDELIO.Core.UI.MessageBox.ShowError(GALDELIO.Core.UI.UILogicController.MainFrame, RP.PRITALIO_MATERIAL_TOOHEAVY, RP.PRITALIO_MATERIAL_TOOHEAVY_TITLE_PROTOLASER);
                        }
                    }

                    // Adapt the material height in memory of the controller
                    Pritalio.Geometry.ClampingParameters.Height = materialHeight;
                }

                // With a project material, the process material and the default rectangle below
                // are not applied.
                MaterialRegion = OperationMaterialProperties.ProjectMaterialRegion;
                return;
            }

            // FR4 is used as the process material when none is set.
            if (ProcessTools.Material == null)
                ProcessTools.Material = UILogicController.InstanceRP.ToolLibrary.Materials.GetStandardMaterial(GALDELIO.Core.ToolLibrary.Enumerations.StandardMaterials.FR4);

            if (Pritalio != null && Pritalio.IsInitialized && ProcessTools.Material.IsValid)
                Pritalio.Geometry.ClampingParameters.MaterialName = ProcessTools.Material.Name;

            // The default rectangle is applied only when the machine has none, so an existing area
            // is kept.
            if (MaterialRectangle == null)
                MaterialRectangle = OperationMaterialProperties.DefaultMaterialRectangle;
        }

        #region Messages

        public MachineMessages PritalioMessages
        {
            get { return myMessages as MachineMessages; }
        }

        /// <summary>
        /// Exact type comparison, so instances of derived message types do not match.
        /// </summary>
        static bool isSafetyMessage(object item) { return item.GetType() == typeof(SafetyMessage); }
        static bool isSafetyErrorMessage(object item) { return item.GetType() == typeof(SafetyErrorMessage); }

        #endregion Messages


        #region Tooling Lists


        private string listToListString(List<string> theListOfObjectNames)
        {
            string theListString = string.Empty;
            if (theListOfObjectNames != null)
            {
                // For example, ["a","b"] becomes tab + "a", newline, tab + "b", newline. A null
                // list gives an empty string, and an empty list gives just the tab and a newline.
                theListString = String.Join(Environment.NewLine + _ListTab, theListOfObjectNames.ToArray());
                theListString = _ListTab + theListString + Environment.NewLine;
            }
            return theListString;
        }



        private void showReadyToRunAfterScriptFinished()
        {
            Messages.RemoveRunningMessage();
            Messages.ShowReadyToRun();
        }

        private void showReadyToRunAfterScriptStopped()
        {
            Messages.RemoveRunningMessage();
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
            // With a laser head this is replaced by the laser instrument's tool below.
            GALDELIO.Core.ToolLibrary.ToolInstance theActiveTask = (GALDELIO.Core.ToolLibrary.ToolInstance)Pritalio.ActiveInstrument.ActiveTool;

            if (Pritalio.PHead.HeadType == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Laser)
            {
                theActiveTask = (GALDELIO.Core.ToolLibrary.ToolInstance)Pritalio.Laser.ActiveTool;

                // A lowered pen is first raised to the safe Z height before the laser is enabled.
                if (Pritalio.ZAxis.IsReferenced && Pritalio.Pen.State == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Down)
                {
                    GALDELIO.Core.Client.IContracts.Enumerations.Result theResult1 = moveAbsZ2(Pritalio.Geometry.SafePosition.Z, true);
                    Pritalio.UpdatePosition();

                    if (theResult1 != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK) return theResult1;
                }
                else if (Pritalio.MachineType == PritalioTypes.GALDELIO_ProtoLaser_S || Pritalio.MachineType == PritalioTypes.GALDELIO_ProtoLaser_U)
                {
                    //move to focus position
                    GALDELIO.Core.Client.IContracts.Enumerations.Result theResult1 = moveAbsZ(Pritalio.Geometry.SafePosition.Z + Pritalio.LaserGeometry.ClampingParameters.Height, true);

                    if (theResult1 != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK) return theResult1;
                }
            }

            // Without an active tool or task, nothing is switched and NoFeedback is returned.
            if (theActiveTask == null || theActiveTask.ToolTask == null)
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NoFeedback;

            if (theActiveTask.Tool.Definition.IsLaserTool)
            {
                if (!Pritalio.Laser.IsLaserOn)
                {
                    // lockNonProcessingOperations is called around the preparation only when
                    // myIsLocked is not False. If preparation fails, the method returns before the
                    // second call.
                    bool locked = myIsLocked == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False;

                    if (!locked)
                        lockNonProcessingOperations(GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.False);

                    ViewFramePositioning aPosFrame = (GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
                    // The positioning frame shows busy only while PrepareLaser runs.
                    aPosFrame.IsBusy = true;

                    GALDELIO.Core.Client.IContracts.Enumerations.Result thePrepareResult = Pritalio.Laser.PrepareLaser();

                    aPosFrame.IsBusy = false;

                    // AlreadyActive counts as success, so an already prepared laser can still be
                    // switched on.
                    if (thePrepareResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK &&
                        thePrepareResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.AlreadyActive)
                        return thePrepareResult;

                    if (!locked)
                        lockNonProcessingOperations(GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.True);
                }

                //switch on laser
                FormMainFrame aForm = GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame;
                // Invoke runs the laser state update on the UI thread and waits until it has
                // finished.
                aForm.Invoke(new System.Action(() => aForm.InstrumentBar.UpdateLaserState()));

                Pritalio.StatusLight.SetStatus(LEDStatus.LaserOn);

                return Pritalio.Laser.SwitchLaser(true, 0, false);
            }

            //switch on spindle
            if (Pritalio.ZAxis.IsReferenced && Pritalio.ActiveInstrument.Head.IsLowered)
            {
                // The user is asked only when the Z axis is referenced and the head is lowered.
                // Answering No starts the spindle at the current height.
                System.Windows.Forms.DialogResult theAnswer = GALDELIO.Core.UI.MessageBox.Show(GALDELIO.Core.UI.UILogicController.MainFrame, RP.PRITALIO_SPINDLE_START_QUESTION, RP.PRITALIO_SPINDLE_START_QUESTION_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (theAnswer == System.Windows.Forms.DialogResult.Yes)
                {
                    // The head is raised to the tool change height before the spindle starts.
                    GALDELIO.Core.Client.IContracts.Enumerations.Result theMoveResult = moveAbsZ2(Pritalio.Geometry.ToolChangePosition.Z, true);
                    Pritalio.UpdatePosition();

                    if (theMoveResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK) return theMoveResult;
                }
            }

            int theSpeed;

            // The drilling speed is used in drilling mode and the milling speed in every other
            // mode.
            if (Pritalio.Process.WorkingMode == GALDELIO.Core.Client.IContracts.Enumerations.Mode.WorkingMode.Drilling)
                theSpeed = theActiveTask.ToolTask.DrillingSpeed;
            else
                theSpeed = theActiveTask.ToolTask.MillingSpeed;

            // Spindle speed is never set below 15000 rpm: a task speed of 8000 starts the spindle
            // at 15000, while 40000 is passed through unchanged.
            GALDELIO.Core.Client.IContracts.Enumerations.Result theResult = Pritalio.SpindleInstrument.StartSpindle(Math.Max(theSpeed, 15000));

            Pritalio.StatusLight.SetStatus(LEDStatus.SpindleOn);

            return theResult;
        }

        /// <summary>
        /// switches off the spindle or the laser and the vacuum
        /// </summary>
        /// <returns>the result of the switching</returns>
        GALDELIO.Core.Client.IContracts.Enumerations.Result stopSpindleOrDisableLaser()
        {
            // This overload always switches the vacuum off together with the spindle.
            return stopSpindleOrDisableLaser(true);
        }

        /// <summary>
        /// switches off the spindle or the laser depending on the active tool
        /// </summary>
        /// <param name="theSwitchOffVaccum">true if the vacuum should be switched off with the spindle</param>
        /// <returns>the result of the switching</returns>
        GALDELIO.Core.Client.IContracts.Enumerations.Result stopSpindleOrDisableLaser(bool theSwitchOffVaccum)
        {
            GALDELIO.Core.ToolLibrary.ToolInstance theActiveTask = (GALDELIO.Core.ToolLibrary.ToolInstance)Pritalio.ActiveInstrument.ActiveTool;

            // Without an active tool, the spindle path is taken.
            if (theActiveTask != null && theActiveTask.Tool.Definition.IsLaserTool)
            {
                //switch off laser
                Pritalio.LaserPower.SetPower(0d);

                FormMainFrame aForm = GALDELIO.Core.UI.UILogicController.MainFrame as FormMainFrame;
                aForm.Invoke(new System.Action(() => aForm.InstrumentBar.UpdateLaserState()));

                return Pritalio.Laser.SwitchLaser(false, 0);
            }

            //switch off spindle
            return Pritalio.SpindleInstrument.StopSpindle(false, theSwitchOffVaccum);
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
                // With a laser head, any laser state other than On counts as off. For the spindle,
                // an actual speed below 1 rpm counts as off.
                if (Pritalio.PHead.HeadType == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Laser)
                    return (Pritalio.Laser.State != GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio.LaserState.On);
                else
                    return (Pritalio.SpindleInstrument.ActualSpeedRpm) < 1;

            }
        }

        #endregion IMachineLogicController
    }
}
