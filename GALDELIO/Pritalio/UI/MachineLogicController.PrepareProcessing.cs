/*
 * Validates a list of phases and the machine state before a job starts. It fills two parallel
 * lists, myToolpathIDs and myPhases, so that entry i of one belongs to entry i of the other, and
 * these lists drive the job. prepareProcessing checks the input and the data, can warn about
 * fiducial positions, and collects toolpaths phase by phase. It runs read-fiducial or
 * read-topography phases directly when no toolpath is left, then repeats tool checks until the
 * tools are acceptable. Finally it sets the start index for a given start phase.
 * getToolpathIdsForToolChecking reads both lists, so it only gives meaningful results after they
 * have been filled.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;

using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;

using GALDELIO.Core;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Pritalio.Machines;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController
    : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// processes the given phases
        /// </summary>
        /// <param name="thePhaseDescriptors">the phases to process</param>
        /// <param name="theStartPhase">optional: only process the toolpaths of this phase and all following phases</param>
        /// <param name="theTask">Indicates which process task is going on</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool prepareProcessing(IList<PhaseDescriptorObject> thePhaseDescriptors, PhaseDescriptorObject theStartPhase, ProcessTask theTask)
        {
            // The method returns true only when a job is ready to start. Every false return leaves
            // the job unstarted, and most of them first show a message or dialog. A null list, an
            // empty list or a null first entry is rejected, because several later steps read
            // thePhaseDescriptors[0].
            if (thePhaseDescriptors == null || thePhaseDescriptors.Count == 0 || thePhaseDescriptors[0] == null)
            {
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("No phase selected for processing.", this));
                return false;
            }

            // No processing takes place without a machine object, a connection, or while the
            // machine is still operating from an earlier job.
            if (myMachine == null || !Pritalio.IsConnected || IsMachineOperating)
            {
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("Processing not possible."));
                return false;
            }
            // Both lists are cleared together so that they stay index-aligned for this run.
            myToolpathIDs.Clear();
            myPhases.Clear();

            // check the data (part 1)
            thePhaseDescriptors = checkAndRevise25DData(thePhaseDescriptors);
            // A null result from checkAndRevise25DData means the revision failed or was refused,
            // and preparation stops.
            if (thePhaseDescriptors == null)
            {
                return false;
            }

            // check the data (part 2)
            // find all selected toolpaths
            PhaseDescriptorObject theReadFiducialPhaseDescriptor = null;
            PhaseDescriptorObject theReadTopographyPhaseDescriptor = null;
            IDictionary<Int32, IList<Toolpath2DElement>> theToolpath2DElements;
            var totalToolpathCount = 0;
            var localManipulator = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
            // Only the Process task needs the machining view, because it works from the elements
            // selected there. The other tasks go on without the view, and the per-phase element
            // selection is then null.
            if (theTask == ProcessTask.Process && localManipulator == null)
            {
                GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("Processing not possible.",this));
                return false;
            }
            else
            {
                // The list of per-phase element selections is reused across calls. It is emptied
                // here so that selections from an earlier run do not get into this one.
                if (myElementList != null)
                {
                    myElementList.Clear();
                }
                else {
                    myElementList = new List<IDictionary<Int32, IList<Toolpath2DElement>>>();
                }
            }
            // The position check below runs only when fiducials are to be read. It runs only when
            // the first phase yields exactly four fiducial descriptions, one expected near each
            // corner of the placement.
            if (myDoReadFiducials)
            {
                OperationAlignment readFiduOp = null;
                IOperationController io = UILogicController.OperationStack.GetOperation((int)OperationID.Alignment);
                if (io is OperationAlignment)
                    readFiduOp = io as OperationAlignment;
                IList<FiducialDescription> fiduDescrList;
                getFiducialDescriptions(thePhaseDescriptors[0], true, readFiduOp, out fiduDescrList);
                if (fiduDescrList != null && fiduDescrList.Count == 4)
                {
                    PlacementController localPlacementController = (PlacementController)UILogicController.InstanceRP.PlacementController;
                    IList<BaseDescriptorObject> selectedToolpathProjects = UILogicController.InstanceRP.PlacementController.GetToolpathProjects();
                    BaseDescriptorObject[] projectDescriptor = null;
                    if (selectedToolpathProjects != null && selectedToolpathProjects.Count > 0)
                    {
                        projectDescriptor = new BaseDescriptorObject[selectedToolpathProjects.Count];
                        selectedToolpathProjects.CopyTo(projectDescriptor, 0);
                    }

                    // Check whether fiducials are within the placement
                    IList<Double> bb = localPlacementController.GetBoundingBox(projectDescriptor[0].ID);

                    // Each corner box is one tenth of the bounding box span. A tenth below 5 is
                    // scaled by 5 but capped at 5. For example, a span of 8 gives 0.8, then 4. A
                    // span of 20 gives 2, whose fivefold value 10 exceeds 5, so the box becomes 5.
                    double boxWidth = Math.Abs(bb[0] - bb[2]) / 10;
                    double boxHeight = Math.Abs(bb[1] - bb[3]) / 10;
                    if (boxWidth < 5)
                    {
                        if (5 >= boxWidth * 5)
                        {
                            boxWidth *= 5;
                        }
                        else {
                            boxWidth = 5;
                        }
                    }
                    if (boxHeight < 5)
                    {
                        if (5 >= boxHeight * 5)
                        {
                            boxHeight *= 5;
                        }
                        else {
                            boxHeight = 5;
                        }
                    }

                    // The four corner boxes combine bb[0] or bb[2] on x with bb[1] or bb[3] on y,
                    // each extending inward by the computed size.
                    List<Rect2D> boundingBoxesForFiducialLocation = new List<Rect2D>();
                    boundingBoxesForFiducialLocation.Add(new Rect2D(bb[0], bb[0] + boxWidth, bb[1], bb[1] + boxHeight));
                    boundingBoxesForFiducialLocation.Add(new Rect2D(bb[2] - boxWidth, bb[2], bb[3] - boxHeight, bb[3]));
                    boundingBoxesForFiducialLocation.Add(new Rect2D(bb[0], bb[0] + boxWidth, bb[3] - boxHeight, bb[3]));
                    boundingBoxesForFiducialLocation.Add(new Rect2D(bb[2] - boxWidth, bb[2], bb[1], bb[1] + boxHeight));

                    // check for fiducial inside bounding box
                    foreach (var fiducialDescr in fiduDescrList)
                    {
                        for (int i = 0; i < boundingBoxesForFiducialLocation.Count; ++i)
                        {
                            if (boundingBoxesForFiducialLocation[i].IsInside(fiducialDescr.Position_mm.X, fiducialDescr.Position_mm.Y))
                            {
                                boundingBoxesForFiducialLocation.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    if (boundingBoxesForFiducialLocation.Count > 0)
                    {
                        // The two machine types named here are compared by their ToString text and
                        // get no warning. All other types ask the user whether to continue.
                        if (Pritalio.MachineType.ToString() != "VectorPreflex" && Pritalio.MachineType.ToString() != "VectoStar")
                        {
                            var res = CProMessageBox.ShowDialog(TranslationController.tr("Fiducial position could be outside the frame of the PCB", this),
                                                    TranslationController.tr("Fiducial scan warning", this),
                                                    TranslationController.tr("Continue processing.", this),
                                                    TranslationController.tr("Interrupt processing button.", this),
                                                    MessageBoxIcon.Warning);

                            if (res == DialogResult.Cancel)
                                return false;
                        }
                    }
                }
            }

            // Null entries are skipped, although the first entry was required to be non-null
            // above.
            foreach (PhaseDescriptorObject p in thePhaseDescriptors)
            {
                if (p == null) continue;

                // Outside the ProcessDispensing task, dispense and read-topography phases are left
                // out entirely. A read-topography phase can therefore only be recorded during
                // ProcessDispensing.
                if (theTask != ProcessTask.ProcessDispensing && (PhaseCheck.IsDispensePhase(p.Technology) || PhaseCheck.IsReadTopographyPhase(p.Technology)))
                {
                    continue;
                }

                // get a copy of all selected ElementIds of the phase, if any (none while the
                // machining view was never shown: only the Process task requires it, see above)
                theToolpath2DElements = localManipulator?.GetSelectedElements(p.ID);
                // A phase's selection is stored only when it exists. For the Process task an empty
                // myElementList is rejected later.
                if (theToolpath2DElements != null)
                {
                    myElementList.Add(theToolpath2DElements);
                }

                // get normal or selected toolpaths IDs
                IList<int> myDispenseTasks;

                // The selected-toolpaths task uses only the toolpaths selected in the phase. Every
                // other task takes all toolpaths of the phase.
                if (ProcessTask.SelectedToolpaths == theTask)
                {
                    myDispenseTasks = ProcessDatas.GetSelectedToolpathsOfPhase(p);
                }
                else {
                    myDispenseTasks = ProcessDatas.GetToolpathsOfPhase(p);
                }
                // When the phase's tech descriptor is the 3D dispense phase, the overwrite
                // preference is set and the custom machine preference equals the value checked
                // below, the user must confirm that the dispense job file will be overwritten.
                // Cancel aborts.
                if ((((PhaseID)ProcessDatas.PhaseModel.GetTechDescriptor(p.ID)).ToString() == "DispensePhaseFor3D") && (GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "OVERWRITE_3D_DISPENSING_FILENAME")))
                {
                    CPro2DBase.UI.SettingsDialog dlgSet = new GALDELIO.CPro2DBase.UI.SettingsDialog();
                    if (!string.IsNullOrEmpty(GALDELIO.Core.UI.UILogicController.PreferencesController.GetStringValue(SettingsMachine.MachineConfigGroup, "CUSTOM_MACHINE")))
                    {
                        if (GALDELIO.Core.UI.UILogicController.PreferencesController.GetStringValue(SettingsMachine.MachineConfigGroup, "CUSTOM_MACHINE") == "Mach3960")
                        {
                            //Message Dialog
                            DialogResult dgRes;
                            dgRes = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(TranslationController.tr("Dispense job overwrite warning", this),
                                                                                                                                             TranslationController.tr("GALDELIO DensityManager", this),
                                                                                                                                             TranslationController.tr("Continue dispenseing job", this),
                                                                                                                                             TranslationController.tr("Abort and rename job file", this),
                                                                                                                                             MessageBoxIcon.Warning);
                            if (dgRes == DialogResult.Cancel)
                                return false;
                        }
                    }
                }
                // Every toolpath of the phase passes through these checks in order: tool known,
                // not empty, not a skipped welding toolpath, then selection and 3D rules.
                foreach (Int32 ToolPathId in myDispenseTasks)
                {
                    // A negative tool index means the toolpath's tool is missing from the tool
                    // library. This aborts the whole preparation, not just the phase.
                    if (ProcessDatas.ToolpathModel.GetTool(ToolPathId) < 0)
                    {
                        this.myMessages.ErrAbort(string.Format(TranslationController.tr("Tool in use is not in the tool libary for Element '{0}' and Phase '{1}'", this), GALDELIO.Core.UI.UILogicController.Document.GetObjectName(ToolPathId), p.Name));
                        return false;
                    }
                    if (ProcessDatas.PlacementConverter.IsToolpathEmpty(ToolPathId))
                    {
                        continue; // ignore empty toolpaths
                    }

                    // In the welding scenario, toolpaths of welding phases are not collected.
                    if (IsWeldingScenario)
                    {
                        if (((PhaseID)p.Technology).ToString() == "WeldingPhase")
                        {
                            continue;
                        }
                    }

                    // The selected element count for this toolpath is looked up in the phase's
                    // selection. A toolpath missing from the selection counts as 0.
                    if (theToolpath2DElements != null)
                    {
                        totalToolpathCount = 0;
                        theToolpath2DElements.TryGetValue(ToolPathId, out var toolPathElementList);
                        if (toolPathElementList != null)
                        {
                            totalToolpathCount = toolPathElementList.Count;
                        }
                    }


                    // For the Process task a toolpath is collected only when at least one of its
                    // elements is selected. Every other task collects every toolpath that passed
                    // the checks above.
                    if (!(theTask == ProcessTask.Process) || totalToolpathCount > 0)
                    {
                        // A 3D phase may only contain 3D toolpaths. One 2D toolpath aborts
                        // preparation.
                        if (ProcessDatas.Is3DPhase((CPro2DBase.UI.PhaseID)ProcessDatas.PhaseModel.GetTechDescriptor(p.ID)) && !ProcessDatas.ToolpathModel.Is3D(ToolPathId))
                        {
                            this.PritalioMessages.ErrAbort(TranslationController.tr("You have selected a 3D phase which contains 2D toolpaths. Please convert tool assignments or use the 3D toolpath option in your selected tools.", this));
                            return false;
                        }

                        // Adding to both lists in the same step keeps them index-aligned, and the
                        // start-phase search below relies on that.
                        this.myToolpathIDs.Add(ToolPathId);
                        this.myPhases.Add(p);
                    }
                }

                // sort out special phases
                if (theTask != ProcessTask.SelectedToolpaths)
                {
                    // The tech descriptor decides whether a phase is a special phase. When several
                    // phases of one kind exist, the last one in the list is the one remembered.
                    PhaseID phaseId = (PhaseID)ProcessDatas.PhaseModel.GetTechDescriptor(p.ID);

                    if (PhaseCheck.IsReadFiducialPhase(phaseId))
                    {
                        theReadFiducialPhaseDescriptor = p;
                    }
                    if (PhaseCheck.IsReadTopographyPhase(phaseId))
                    {
                        theReadTopographyPhaseDescriptor = p;
                    }
                }
            }

            // A processing cycle total below 0.001 is treated as no robot being present, and the
            // job is refused.
            if (UILogicController.InstanceRP.ProcessDatas.AllProcessingCycle < 0.001)
            {
                CProMessageBox.ShowDialogOn(
                    (Control)GALDELIO.Core.UI.UILogicController.MainFrame,
                    TranslationController.tr("No robot detected. Please resort to GALDELIO PritaLio.", this),
                    TranslationController.tr("ERROR: No robot detected.", this),
                    TranslationController.tr("Processing not possible."),
                    MessageBoxIcon.Information);
                return false;
            }

            // The Process task needs at least one phase selection from the machining view.
            if (theTask == ProcessTask.Process)
            {
                // check again if there are any elements
                if ((myElementList == null)
                || (myElementList.Count == 0))
                {
                    GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Error, TranslationController.tr("No element(s) selected for processing.", this));
                    return false;
                }
            }


            // The alignment check runs only when a read-fiducial phase was found.
            // isAlignmentPossible also sets myDoReadFiducials.
            if (theReadFiducialPhaseDescriptor != null && !isAlignmentPossible(theReadFiducialPhaseDescriptor))
            {
                return false;
            }

            // ok show process and machine talk
            isFirstPhase = true;

            // With no toolpath collected, read-fiducial and read-topography phases run here
            // directly, in that order, while the positioning view is marked as operating. The
            // vacuum is held afterwards. The method still returns false, because no toolpath job
            // follows. Without any such phase, only a warning is posted.
            if (myToolpathIDs == null || myToolpathIDs.Count <= 0)
            {
                if (theReadFiducialPhaseDescriptor != null || theReadTopographyPhaseDescriptor != null)
                {
                    if (theReadFiducialPhaseDescriptor != null)
                    {
                        ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).PositioningViewFrame.IsOperating = true;
                        Messages.ReadFiducialResult(processReadFiducialPhase(theReadFiducialPhaseDescriptor));
                        ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).PositioningViewFrame.IsOperating = false;
                        myHoldVacuumAfterProcess = true;
                    }
                    if (theReadTopographyPhaseDescriptor != null)
                    {
                        ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).PositioningViewFrame.IsOperating = true;
                        processReadTopographyPhase(theReadTopographyPhaseDescriptor);
                        ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).PositioningViewFrame.IsOperating = false;
                        myHoldVacuumAfterProcess = true;
                    }
                }
                else {
                    GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("No phase selected for processing.", this));
                }
                return false;
            }
            else
            {
                // Tool checks are skipped only for the ProcessDispensing task when the first phase
                // is a dispense phase.
                if (theTask != ProcessTask.ProcessDispensing || !PhaseCheck.IsDispensePhase(thePhaseDescriptors[0].Technology))
                {

                    bool refreshToolDepth;
                    IList<int> ElementListToCheck;


                    ElementListToCheck = getToolpathIdsForToolChecking(theStartPhase, theTask);
                    refreshToolDepth = false;

                    Dictionary<MachineProcessTools.ElementProcessStatus, List<string>> ElementProcessStatus = null;
                    Dictionary<int, IList<Toolpath2DElement>> allElements = new Dictionary<int, IList<Toolpath2DElement>>();
                    // For the Process task the tool check works on the selected elements of all
                    // phases. The per-phase dictionaries are merged into one. Dictionary.Add
                    // throws if the same toolpath ID occurs in two selections.
                    if (theTask == ProcessTask.Process)
                    {
                        //We have to check all phases if we process the whole document
                        foreach (IDictionary<int, IList<Toolpath2DElement>> dict in myElementList)
                        {
                            foreach (KeyValuePair<int, IList<Toolpath2DElement>> values in dict)
                            {
                                allElements.Add(values.Key, values.Value);
                            }
                        }
                    }

                    // The loop repeats the tool status check until an outcome sets
                    // refreshToolDepth. A successful magazine assignment jumps back to the check
                    // with continue, so the new magazine contents are checked again.
                    while (refreshToolDepth == false)
                    {
                        // check for missing tools in the first step
                        if (theTask == ProcessTask.Process)
                        {
                            ElementProcessStatus = ProcessTools.CheckProcessStatusOfToolpathElements(allElements);
                        }
                        else
                        {
                            ElementProcessStatus = ProcessTools.CheckProcessStatusOfToolpaths(ElementListToCheck);
                        }



                        // Tools missing from the library cannot be fixed here. A dialog lists them
                        // and preparation stops.
                        if (ElementProcessStatus.ContainsKey(MachineProcessTools.ElementProcessStatus.NoToolInLibrary))
                        {
                            string toolList = listToListString(ElementProcessStatus[MachineProcessTools.ElementProcessStatus.NoToolInLibrary]);
                            string strMessage = TranslationController.format("The tools {0} required for the assignment have not been defined in the tool library. Please enter the tool(s) you require in the {0}.", typeof(GALDELIO.CPro2DBase.UI.MachineLogicController), new object[] { toolList });
                            CProMessageBox.ShowDialog(TranslationController.tr("Error processing job", typeof(GALDELIO.CPro2DBase.UI.MachineLogicController)), strMessage, TranslationController.tr("Show me the tool library"), MessageBoxIcon.Error);
                            return false;
                        }

                        // For tools missing from the magazine, OK rearranges the magazine (after
                        // switching a variable head to the tool head) and checks again. Cancel
                        // aborts. Any other answer accepts the state and leaves the loop after the
                        // remaining checks.
                        if (ElementProcessStatus.ContainsKey(MachineProcessTools.ElementProcessStatus.NoToolInMagazine))
                        {
                            string toolList = listToListString(ElementProcessStatus[MachineProcessTools.ElementProcessStatus.NoToolInMagazine]);
                            DialogResult dlgRes = PritalioMessages.WarnInsertMissingTools(toolList);
                            if (dlgRes == System.Windows.Forms.DialogResult.Cancel)
                                return false;

                            if (dlgRes == System.Windows.Forms.DialogResult.OK)
                            {
                                // rearrange magazine
                                if (Pritalio.Head.ActiveHead == HeadTypes.VariableHead)
                                {
                                    switchHeadTypePenUp(HeadTypes.ToolHead);
                                }
                                if (OperationToolMagazin.ExecuteToolMagazineAssignment())
                                {
                                    continue;
                                }
                                else {
                                    return false;
                                }
                            }
                            else
                            {
                                refreshToolDepth = true;
                            }
                        }

                        // For tools short of lifetime, Cancel aborts and Ignore sets ProcessTools
                        // to ignore tool lifetime. Any answer other than Cancel ends the loop.
                        if (ElementProcessStatus.ContainsKey(MachineProcessTools.ElementProcessStatus.NotEnoughLifetime))
                        {
                            string toolList = listToListString(ElementProcessStatus[MachineProcessTools.ElementProcessStatus.NotEnoughLifetime]);
                            DialogResult dlgRes = PritalioMessages.AskToolLifeTimeGeneral(toolList);
                            if (dlgRes == System.Windows.Forms.DialogResult.Cancel)
                                return false;

                            if (dlgRes == DialogResult.Ignore)
                                ProcessTools.IgnoreToolLifeTime = true;

                            refreshToolDepth = true;
                        }
                        // A status dictionary holding only AllIsOk ends the loop.
                        if (ElementProcessStatus.Count == 1 && ElementProcessStatus.ContainsKey(MachineProcessTools.ElementProcessStatus.AllIsOk))
                        {
                            refreshToolDepth = true;
                        }
                    }
                }
            }

            Messages.MsgProcessStarted();

            // The start time and the index of the first toolpath to process are reset here. The
            // index is moved forward below when a start phase is given.
            myProcessingTicks = DateTime.Now.Ticks;
            myToolpathInProcess = 0;
            ((FormMainFrame)GALDELIO.Core.UI.UILogicController.MainFrame).PositioningViewFrame.IsOperating = true;

            myFirstPhase = theStartPhase;
            // Phases are walked in model order. For each phase before the start phase, the index
            // moves past that phase's entries in myPhases, which assumes myPhases follows the same
            // order. For example, with myPhases [A, A, B] and start B, phase A moves the index
            // from 0 to 2, and myFirstPhase becomes B. Running past the end means nothing is left
            // to process.
            if (theStartPhase != null)
            {
                // determine the first toolpath to be processed when starting the job
                IList<PhaseDescriptorObject> phases = UILogicController.InstanceRP.ProcessDatas.PhaseModel.GetPhases(false);
                foreach (PhaseDescriptorObject phase in phases)
                {
                    if (phase.ID == theStartPhase.ID)
                        break;

                    // skip the toolpaths of this phase
                    while (phase.ID == myPhases[myToolpathInProcess].ID)
                    {
                        ++myToolpathInProcess;

                        if (myToolpathInProcess >= myPhases.Count)
                        {
                            this.Messages.ErrAbort(TranslationController.tr("No scan job found.", this));
                            return false;
                        }

                        myFirstPhase = myPhases[myToolpathInProcess];
                    }
                }
            }


            return true;
        }

        /// <summary>
        /// Returns the toolpath IDs whose tools must be checked. For any task other than
        /// ProcessFirstElement, or with no start phase, it returns all collected IDs. Otherwise it
        /// returns only those of the start phase and the phases after it in model order. For
        /// example, myPhases [A, A, B, C] with start B gives the IDs at indexes 2 and 3. It must
        /// run after myToolpathIDs and myPhases are filled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        IList<int> getToolpathIdsForToolChecking(PhaseDescriptorObject theStartPhase, ProcessTask theTask)
        {
            IList<int> ElementListToCheck = new List<int>();
            if (theStartPhase == null || theTask != ProcessTask.ProcessFirstElement)
            {
                foreach (var id in myToolpathIDs)
                {
                    ElementListToCheck.Add(id);
                }
            }
            else
            {
                bool addToolpath = false;

                // determine the first toolpath to be processed when starting the job
                IList<PhaseDescriptorObject> phases = UILogicController.InstanceRP.ProcessDatas.PhaseModel.GetPhases(false);
                int toolPathId = 0;
                foreach (PhaseDescriptorObject phase in phases)
                {
                    if (phase.ID == theStartPhase.ID)
                    {
                        addToolpath = true;
                    }
                    //Take the toolpaths of the start phase and of all following phases
                    while ((myPhases.Count > toolPathId) && phase.ID == myPhases[toolPathId].ID)
                    {
                        if ((myToolpathIDs.Count > toolPathId) && addToolpath == true)
                        {
                            ElementListToCheck.Add(myToolpathIDs[toolPathId]);
                        }
                        ++toolPathId;
                    }
                }
            }
            return ElementListToCheck;
        }

        #region Preprocessing
        // outlined part of prepareProcessing
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isAlignmentPossible(PhaseDescriptorObject anIncludedFiducialPhase)
        {
            // Checks whether fiducials can be read for alignment, and leaves myDoReadFiducials set
            // for the job. Only a dispensing head is checked, and any other head is accepted. For
            // a dispensing head, an accepted check leaves the flag true only when it was true
            // before and fiducials were found. After a false return the flag stays true.
            bool doReadFiducials;
            OperationAlignment aliOp;
            IList<FiducialDescription> fiducials;

            // The previous flag value is kept so it can be restored at the end. In between, the
            // flag is forced to true.
            doReadFiducials = myDoReadFiducials;
            myDoReadFiducials = true;

            if (Pritalio.Head.ActiveHead != HeadTypes.DispensingHead)
            {
                return true;
            }

            aliOp = null;
            IOperationController io = UILogicController.OperationStack.GetOperation((int)OperationID.Alignment);
            if (io is OperationAlignment)
                aliOp = io as OperationAlignment;
            if (aliOp == null)
            {
                faultMonitoring(errorUnit.ReadFiducials, Result.ABORTED, TranslationController.tr("No alignment operation", this), GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.ERR);
                return false;
            }

            // Invalid data returns false without a message here. Results other than the two
            // handled ones go on to the fiducial count check.
            switch (getFiducialDescriptions(anIncludedFiducialPhase, true, aliOp, out fiducials))
            {
                case FiducialSearchResult.INVALID_DATA:
                    return false;

                case FiducialSearchResult.NOT_POSSIBLE:
                    Messages.ErrAbort(TranslationController.tr("Alignment not possible.", this));
                    return false;
            }

            // With no fiducials found, the user may ignore this and process without reading
            // fiducials. Any other answer aborts.
            if (fiducials.Count == 0)
            {
                DialogResult result = Messages.ErrIgnoreAbort(TranslationController.tr("Alignment necessary", this), TranslationController.tr("No fiducials found.", this));
                if (result != DialogResult.Ignore)
                {
                    return false;
                }
                myDoReadFiducials = false;
            }

            // A flag that was false on entry is restored to false, so the check never turns
            // fiducial reading on for the caller.
            if (!doReadFiducials)
            {
                myDoReadFiducials = doReadFiducials;
            }
            return true;
        }
        #endregion

        #region Properties

        #region Process Properties

        /// <summary>
        /// Because of the as cast, this is null if the shared process data is not a
        /// MachineProcessDatas.
        /// </summary>
        protected MachineProcessDatas ProcessDatas { get { return UILogicController.InstanceRP.ProcessDatas as MachineProcessDatas; } }

        /// <summary>
        /// Get the current ProcessTools of the MachineLogicController.
        /// </summary>
        public MachineProcessTools ProcessTools { get { return UILogicController.InstanceRP.ProcessTools; } }
        #endregion
        #endregion
    }
}
