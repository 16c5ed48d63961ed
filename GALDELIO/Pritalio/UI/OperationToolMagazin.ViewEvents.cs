/*
 * Turns events raised by the tool magazine form into machine controller calls. setListeners wires
 * each form event to a handler. Activating a holder records it in toolHolders and picks its tool,
 * and later selection, new-tool and lifetime-reset events act on the holders recorded there.
 * Holder slots are mapped to magazine spots through the form's roster before spot data is read or
 * written. newToolEvent collects checked spot assignments in a queue, applies them, then refreshes
 * the view and saves the magazine settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.ToolControlling;


namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Operation which is in charge of controlling the dialog that handles things like
    /// tool exchanging, tool pick, tool lifetime, etc. aka "the tool changer VIEW"
    /// 
    /// The other partial "OperationToolMagazin.cs" handles the communication with the machine.
    /// </summary>
    public partial class OperationToolMagazin
    {
        #region private methods
        /// <summary>
        /// Each call adds another subscription, so calling it twice would make every event run its
        /// handler twice.
        /// </summary>
        private void setListeners()
        {
            formToolMagazin.NewTool += newToolEvent;
            formToolMagazin.SelectionChanged += selectionChangedEvent;
            formToolMagazin.ToolHolderActivation += toolHolderActivationEvent;
            formToolMagazin.CheckMillingWidth += checkMillingWidthCalled;
            formToolMagazin.ResetMeasuredWidth += resetMeasuredWidthCalled;
            formToolMagazin.MagazineMotionEnded += magazineMotionEnded;
            formToolMagazin.ResetLifeTimeCalled += resetLifeTimeCalled;
            formToolMagazin.SpotsAndToolsDropped += Discard_Multiple_Tools;
        }

        /// <summary>
        /// A spot whose GUIDs resolve to a valid instance gets that instance's tool, instance,
        /// class id, life cycle and ramp offset; any other spot is cleared. Spots that are not
        /// ToolHolderMagazineSpot are left as they are, and the result is Ok in every case.
        /// </summary>
        private Result replaceToolsInMagazine(ToolChange activeTool, SafeToolChange safeToolChange, ToolHolderMagazine toolHolderMagazine, GALDELIOToolLibrary theLibrary)
        {
            for (int i = 0; i < toolHolderMagazine.Spots.Length; i++ )
            {
                ToolHolderMagazineSpot theSpot = toolHolderMagazine.Spots[i] as ToolHolderMagazineSpot;
                IToolInstance togo = GetIToolFromSpot(i, machineController, toolHolderMagazine, GALDELIOToolLibrary);
                if ( ToolInstance.IsValid(togo) )
                {
                    if (theSpot != null)
                    {
                        theSpot.Tool = togo.ToolGUID;
                        theSpot.ToolInstance_GUID = togo.GUID;
                        theSpot.ToolType_ClassId = togo.ToolClassId;
                        theSpot.PresentCycle = togo.LifeCycle;
                        theSpot.OffsetOnRamp_mm = togo.OffsetOnRamp;
                    }
                }
                else
                {
                    if (theSpot != null)
                    {
                        theSpot.Tool = null;
                        theSpot.ToolInstance_GUID = null;
                        theSpot.ToolType_ClassId = null;
                        theSpot.PresentCycle = 0;
                        theSpot.OffsetOnRamp_mm = 0;
                    }
                }
            }
            return Result.Ok;
        }

        /// <summary>
        /// This is called when the selected Tool is changed by the user through the tool magazin dialog.
        /// Only the tool is changed. Put, Pick, Discard,.. must be done when the user chooses it.
        /// </summary>
        private void selectionChangedEvent(object sender, object e)
        {
            // Selection changes are ignored while a service point is active.
            if (!machineController.ServicePointActive)
            {
                // A selection that is not a ToolClass becomes null, and then no spot is written.
                m_SelectedTool = ((FormToolMagazin.SelectionChangedEventArgs)e).Selection as ToolClass;
                if (m_SelectedTool != null && toolHolders != null && toolHolders.Count > 0)
                {
                    int i = 0;
                    while (i < toolHolders.Count)
                    {
                        int theSpotNumber = formToolMagazin.MagazinView.ToolHolderMagazineRoster.SpotNumberNearToolHolderSlot(toolHolders[i]);
                        ToolHolderMagazineSpot toSelect = MachineLogicController.ToolHolderMagazine.Spots[theSpotNumber];
                        // Each recorded holder's spot takes the class's active instance tool GUID
                        // and class id. The instance GUID is cleared, so the spot names a class
                        // without a chosen instance.
                        toSelect.Tool = m_SelectedTool.ActiveInstance.ToolGUID;
                        toSelect.ToolInstance_GUID = null;
                        toSelect.ToolType_ClassId = m_SelectedTool.ClassID;

                        i++;
                    }
                }
            }
        }

        private void toolHolderActivationEvent(object sender, object e)
        {
            // Activation is ignored when there is no logic controller, a service point is active,
            // or a tool exchange is in progress.
            if (MachineLogicController == null || MachineLogicController.ServicePointActive || machineController.ToolExchange.IsCurrentlyExchanging)
            {
                return;
            }

            int theToolHolderIndex = ((FormToolMagazin.ToolHolderEventArgs)e).ToolHolder;

            int theSpotNumber = formToolMagazin.MagazinView.ToolHolderMagazineRoster.SpotNumberNearToolHolderSlot(theToolHolderIndex);
            if (toolHolders == null)
            {
                toolHolders = new List<int>();
            }
            // Only the most recently activated holder is kept.
            toolHolders.Clear();
            toolHolders.Add(theToolHolderIndex);

            pickToolFromMagazine(theSpotNumber, machineController.ToolHolderMagazine);
        }

        /// <summary>
        /// Assigns a clone of the chosen class's active instance to the spot of each recorded
        /// holder.
        /// </summary>
        private void newToolEvent(object sender, EventArgs theEventArgs)
        {
            var theClass = ((FormToolMagazin.NewToolEventArgs)theEventArgs).ToolClass as ToolClass;
            // Nothing happens for a selection that is not a ToolClass, or when no holder has been
            // recorded.
            if ( (theClass == null) || (toolHolders == null || toolHolders.Count < 1) )
            {
                return;
            }

            // Queue the actions, because there can be more spots
            GALDELIO.Core.Client.IContracts.Enumerations.Result theActionResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
            Queue<KeyValuePair<Int32, IToolInstance>> theQueue = new Queue<KeyValuePair<Int32, IToolInstance>>();

            int theHolderIndex = 0;
            while( theHolderIndex < toolHolders.Count )
            {
                int theSpotNumber = formToolMagazin.MagazinView.ToolHolderMagazineRoster.SpotNumberNearToolHolderSlot(toolHolders[theHolderIndex]);

                // we need to find the correct ToolClass
                IToolClass theSpotClass = GALDELIOToolLibrary.FindByGuid(machineController.ToolHolderMagazine.Spots[theSpotNumber].Tool);

                // and always add a new instance to it
                IToolInstance CloneInstance = theSpotClass.CloneAndAddInstance();

                // For a built-in cross milling class, every task that uses the class is pointed at
                // the spot's class id and at the new clone's GUID.
                if (theSpotClass.IsPartOfBuildIn(ToolType.CrossMilling))
                {
                    var theSpotTasks = theSpotClass.GetAllToolTasksThatUseThisClass();
                    foreach (var theTask in theSpotTasks)
                    {
                        theTask.OriginalToolClass_GUID = theSpotClass.ClassID;
                        theTask.OriginalInstance_GUID = CloneInstance.GUID;
                    }
                }

                // tool is invalid, but spot has no tool
                if (!ToolInstance.IsValid(CloneInstance) && !ToolClass.IsValid(theClass))
                {
                    theHolderIndex++;
                    continue;
                }

                // A valid chosen class whose id differs from the clone's class id stops the whole
                // handler with a message. Entries already queued are then not applied, and the
                // settings are not saved.
                if (ToolClass.IsValid(theClass) && ToolInstance.IsValid(CloneInstance) == true && theClass.ClassID != null && theClass.ClassID != CloneInstance.ToolClassId)
                {
                    String theMessage = theClass.Name + " <=> " + CloneInstance.ToolClassName;
                    CoreResources.Forms.CProMessageBox.ShowInformationOn(formToolMagazin, "Tool classes don't match: " + theMessage + ".\nYou could try to use a different material preset.");

                    return;
                }

                GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType nt = machineController.ToolHolderMagazine.Spots[theSpotNumber].ToolType_ClassId;
                // A pair that using_different_types reports as true skips only this holder, after
                // a message.
                if (theClass != null && using_different_types(theClass.Type, nt))
                {
                    CoreResources.Forms.CProMessageBox.ShowInformationOn(formToolMagazin, "tool type don't match: " + theClass.Type.ToString() + " <=> " + nt.ToString() + "\n");
                    theHolderIndex++;
                    continue;
                }

                // The clone takes the chosen class's active instance data and is queued together
                // with its spot number.
                CloneInstance.Clone(theClass.ActiveInstance);
                theQueue.Enqueue(new KeyValuePair<Int32, IToolInstance>(theSpotNumber, CloneInstance));

                theHolderIndex++;

                toolHolders.Remove(theSpotNumber);

            }

            // Queued assignments are applied in order. A failed one is reported, and the remaining
            // ones still run.
            while (theQueue.Count > 0)
            {
                var theKVP = theQueue.Dequeue();
                theActionResult = machineController.SetToolHolderMagazineTool(theKVP.Key, theKVP.Value);

                if (!theActionResult.IsOk())
                {
                    String theMessage = "set magazine tool to spot " + theKVP.Key + " failed!" + "\n" + theActionResult.ToString();
                    CoreResources.Forms.CProMessageBox.ShowInformationOn(formToolMagazin, theMessage);

                    continue;
                }
            }

            // update tool holder magazin
            if (formToolMagazin.MagazinView.ToolHolderMagazin.InvokeRequired)
            {
                ThreadSafeAccess.InvokeIfRequired(formToolMagazin.MagazinView.ToolHolderMagazin, (Action)(() =>
                {
                    formToolMagazin.MagazinView.ToolHolderMagazin.Refresh();
                }));
            }
            else
            {
                formToolMagazin.MagazinView.ToolHolderMagazin.Refresh();
            }

            // Settings are saved after the refresh, even when some queued assignments failed.
            machineController.SaveToolHolderMagazineSettings();
        }

        private void magazineMotionEnded(object sender, object e)
        {
            // A true State opens the tool box. A false State, a null argument or any other
            // argument type closes it.
            var theArgs = e as IdAndBoolEventArgs;

            if (theArgs != null && theArgs.State)
            {
                machineController.ToolBox.SetToolBoxState(ToolBoxState.Opened);
            }
            else
            {
                machineController.ToolBox.SetToolBoxState(ToolBoxState.Closed);
            }
        }
        #endregion

        Queue<Int32> mChoicesQueue = new Queue<Int32>();

        /// <summary>
        /// Returns true only for the listed from/to pairs, and newToolEvent treats true as a
        /// mismatch. For example, Milling to CrossMilling gives true, while NormalDrilling, or any
        /// type without a case, gives false whatever the target.
        /// </summary>
        protected bool using_different_types(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theFrom, GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theTo)
        {
            bool usetheType = false;

            switch (theFrom)
            {
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.NormalDrilling:
                    break;

                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.SmartDrilling:
                    if (theTo == ToolType.NormalDrilling || theTo == ToolType.MicroCutter2 || theTo == ToolType.CrossMilling)
                    {
                        usetheType = true;
                    }
                    break;
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.Milling:
                    if (theTo == ToolType.MicroCutter2 || theTo == ToolType.CrossMilling || theTo == ToolType.MicroCutter)
						
                    {
                        usetheType = true;
                    }
                    break;
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.CrossMilling:
                    if (theTo == ToolType.Milling || theTo == ToolType.SmartDrilling || theTo == ToolType.NormalDrilling)
                    {
                        usetheType = true;
                    }
                    break;
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.MicroCutter:
                    if (theTo == ToolType.Milling || theTo == ToolType.SmartDrilling || theTo == ToolType.NormalDrilling)
                    {
                        usetheType = true;
                    }
                    break;
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.MicroCutter2:
                    if (theTo == ToolType.Milling || theTo == ToolType.SmartDrilling || theTo == ToolType.NormalDrilling)
                    {
                        usetheType = true;
                    }
                    break;
                default:
                    break;
            }
            return usetheType;
        }

        #region checking and removing tools in machine

        private void checkMillingWidthCalled(object theSender, EventArgs theArgs)
        {
            // Any result other than Ok is reported through the logic controller, including
            // Undefined from a cancelled cover prompt.
            var value = CheckMillingWidth();

            if (value != Result.Ok)
            {
                MachineLogicController.Err(value);
            }
        }

        private void resetMeasuredWidthCalled(object theSender, EventArgs theArgs)
        {
            machineController.MillingDepthAdjuster.ResetWidthToToolWidth();
        }

        /// <summary>
        /// this is called by the UI to reset the lifetime of the tools in the selected tool holders
        /// </summary>
        private void resetLifeTimeCalled(object sender, object e)
        {
            // For each recorded holder's spot, a spot without a valid class clears the
            // controller's current lifetime. Otherwise the instance's measurement is reset and the
            // lifetime is set to 0, 0.
            foreach ( var theToolHolderIndex in toolHolders )
            {
                int theSpotNumber = formToolMagazin.MagazinView.ToolHolderMagazineRoster.SpotNumberNearToolHolderSlot(theToolHolderIndex);

                IToolClass theClass = GALDELIOToolLibrary.FindByGuid(machineController.ToolHolderMagazine.Spots[theSpotNumber].Tool);
                IToolInstance theInstance = machineController.ToolHolderMagazine.Spots[theSpotNumber].GetInstance();

                if (theClass == null || !GALDELIO.Core.ToolLibrary.ToolClass.IsValid(theClass))
                {
                    machineController.CurrentLifeTimeClear();
                }
                else
                {
                    theInstance.ResetLifeTimeMeasurement();
                    machineController.SetLifeTime(0, 0);
                }
            }

            machineController.SetEventInterestState(0, false);
        }
        #endregion
    }
}
