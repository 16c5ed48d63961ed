/*
 * Builds the Pritalio context menus by extending the shared popup controller. Entries for
 * measuring, 3D preview, tile capture and beam profiles are added to the machining view menu
 * depending on machine connection and operating state. Activate and deactivate entries are added
 * for toolpath or isolation selections. Items come pre-built from myMenuItems, and separators take
 * their index from a counter passed by reference, so each new separator gets the next index.
 * Several groups of entries are shown only when an application settings flag is enabled.
 */
namespace GALDELIO.Pritalio.UI {
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Pritalio variant of the shared popup controller; adds toolpath activation, tile capture and
    /// machine-dependent entries to the base menus.
    /// </summary>
    internal sealed class PopupController : GALDELIO.CPro2DBase.UI.PopupController {
        /// <summary>
        /// Reads live machine state from the UI logic singleton, so InstanceRP must be set before a
        /// popup is built.
        /// </summary>
        protected override Boolean isMachineOperating() {
            return UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating;
        }

        protected override void createSingleSelectionMenu(ContextMenuStrip thePopup, ref Int32 theSepCounter, IDictionary<ObjectType, IList<Int32>> theSelected) {
            base.createSingleSelectionMenu(thePopup, ref theSepCounter, theSelected);

            // Isolations also get activation entries, which are resolved through the toolpaths
            // assigned to them.
            if (theSelected.ContainsKey(ObjectType.Isolation)) {
                createActivateToolpathMenu(thePopup, ref theSepCounter, theSelected);
            }
        }

        protected override void createMachiningViewMenu(ContextMenuStrip thePopup, ref Int32 theSepCounter, IDictionary<ObjectType, IList<Int32>> theSelected, Int32 theCount) {
            // The whole machining view menu is skipped unless this setting is on.
            if (Properties.Settings.Default.ShowMachiningViewMenue)
            {
                MachineLogicController    myMachine = UILogicController.InstanceRP.MachineControllerPritalio;
                OperationPlacement        placement;
                MachViewController        machView;
                Point                     newPoint;
                Int32                     projectBoxID;

                // Measuring and 3D preview entries appear only while the machine is connected and
                // idle.
                if (myMachine.IsMachineConnected
                 && myMachine.IsMachineOperating == false) {
                    // Besides offering board height measuring, a toolpath selection sets the
                    // positioning view's selected phase.
                    if (theSelected.ContainsKey(ObjectType.Toolpath)) {
                        thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.MEASURE_H_BOARD]);
                        thePopup.Items.Add(getSeparator(theSepCounter++));
                        (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame.SetSelectedPhase(1002);
                    }

                    if(GALDELIO.CPro2DBase.UI.MachineProcessDatas.Is3DJob)
                    {
                        thePopup.Items.Add(getSeparator(theSepCounter++));
                        thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.PRITALIO_MILLING_3D_PREVIEW]);
                        thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.PRITALIO_MILLING_3D_PREVIEW_ANGLE]);
                    }
                }

                // With an empty selection, fit-to-board is offered first. It is followed by tile
                // capture when connected, or beam profile management when not.
                if (theCount == 0) {
                    thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.FIT_TO_BOARD]);
                    thePopup.Items.Add(getSeparator(theSepCounter++));

                    if (myMachine.IsMachineConnected) {
                        // Tile capture needs all of the following: the CAPTURE_TILE operation is
                        // on the stack and not running, the machining viewport has a handle, and
                        // the cursor, converted to viewport client coordinates, lies over a
                        // project box.
                        placement     = UILogicController.OperationStack.GetOperation((Int32)OperationID.CAPTURE_TILE, false) as OperationPlacement;
                        if (placement != null
                         && placement.IsRunning() == false)
                        {
                            machView = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
                            if (machView != null
                         && machView.VPort.IsHandleCreated)
                            {
                                newPoint      = machView.VPort.PointToClient(Cursor.Position);
                                if (UILogicController.InstanceRP.PlacementController.PickProjectBox(newPoint, out projectBoxID)) {
                                    // The picked box ID is stored on the placement operation
                                    // before the entry is shown.
                                    placement.LastDetected  = projectBoxID;
                                    thePopup.Items.Add(getSeparator(theSepCounter++));
                                    thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.CAPTURE_TILE]);
                                    return;
                                }
                            }
                        }
                    }
                    else {
                        thePopup.Items.Add(getSeparator(theSepCounter++));
                        thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.MACHINE_MANAGE_BEAM_PROFILES]);
                    }
                }
            }
        }

        protected override void createGeomMenu(ContextMenuStrip thePopup, ref Int32 theSepCounter, IDictionary<ObjectType, IList<Int32>> theSelected) {
            // A separator is added only after existing items, so the menu never starts with one.
            if (thePopup.Items.Count > 0) {
                thePopup.Items.Add(getSeparator(theSepCounter++));
            }
            thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.GEOMETRY_PARAMETER]);
            base.createGeomMenu(thePopup, ref theSepCounter, theSelected);
        }

        protected override void createGeom25Menu(ContextMenuStrip thePopup, ref Int32 theSepCounter, IDictionary<ObjectType, IList<Int32>> theSelected) {
            if (!Properties.Settings.Default.Show3DCreateMenu)
            {
                return;
            }

            if (thePopup.Items.Count > 0)
            {
                thePopup.Items.Add(getSeparator(theSepCounter++));
            }
            thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.GEOMETRY25_CREATE]);
            thePopup.Items.Add(getSeparator(theSepCounter++));
            thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.GEOMETRY25D_PARAMETER]);
            // theSepCounter is passed by value here, so this call cannot advance the caller's
            // counter.
            base.insertMenuItemWithLayers(thePopup, theSepCounter, (Int32)MenuIndex.GEOMETRY25D_PARAMETER);
        }

        protected override void createToolpathMenu(ContextMenuStrip thePopup, ref Int32 theSepCounter, IDictionary<ObjectType, IList<Int32>> theSelected) {
            // Activation entries are placed ahead of the base class toolpath entries.
            createActivateToolpathMenu(thePopup, ref theSepCounter, theSelected);
            base.createToolpathMenu(thePopup, ref theSepCounter, theSelected);
        }

        protected void createActivateToolpathMenu(ContextMenuStrip thePopup, ref Int32 theSepCounter, IDictionary<ObjectType, IList<Int32>> theSelected) {
            if (!Properties.Settings.Default.ShowActivateMenu)
            {
                return;
            }

            // Exits unless exactly one object type is selected and it is Toolpath or Isolation.
            // Because && binds tighter than ||, the last clause is true only when neither key is
            // present.
            if (theSelected == null || theSelected.Count != 1
                             || !theSelected.ContainsKey(ObjectType.Toolpath) && !theSelected.ContainsKey(ObjectType.Isolation)) {
                return;                  // machine should have at least one selected operation
            }

            // For a toolpath selection, this list is replaced by the caller's own list. For
            // isolations, it collects the toolpaths of every selected isolation.
            IList<Int32> selTpIDs = new List<Int32>();

            if (theSelected.ContainsKey(ObjectType.Toolpath)) {
                selTpIDs = theSelected[ObjectType.Toolpath];
            } else if (theSelected.ContainsKey(ObjectType.Isolation)) { // invisible isolations may also appear here
                IList<Int32> selIsoIDs = theSelected[ObjectType.Isolation];
                foreach (Int32 isoID in selIsoIDs) {
                    // Isolations without assigned toolpaths add nothing. If none have any, the
                    // list stays empty, both flags stay false and neither entry is added.
                    IList<Int32> tpIDs = myToolModel.GetAssignedToolpaths(isoID);
                    if (tpIDs != null && tpIDs.Count > 0) {
                        foreach (Int32 tpID in tpIDs) {
                            selTpIDs.Add(tpID);
                        }
                    }
                }
            }

            Boolean anyDeactivated = false;
	        Boolean anyActivated = false;

            Int32 nItem = 0;
			Int32 nThreshold = 20;
			
            // The scan stops once both states have been seen. Example: IDs that are active then
            // deactivated set both flags on item 2, and the loop breaks.
            foreach (Int32 id in selTpIDs) {
				nItem++;
				if(myToolpathModel.IsDeactivated(id))
				{
					anyDeactivated = true;
				}
				else
				{
					anyActivated = true;
				}

                if (anyDeactivated && anyActivated)
                {
					break;
				}

				// Safeguard: beyond nThreshold toolpaths both menu entries are enabled.
				if(nItem > nThreshold)
				{
					// Example: 25 active toolpaths reach item 21 (nItem > 20), which forces both
					// flags; item 22 then breaks out of the loop.
					anyDeactivated	= true;
					anyActivated	= true;
				}

            }

            if (thePopup.Items.Count > 0) {
                thePopup.Items.Add(getSeparator(theSepCounter++));
            }
			// ACTIVATE is offered if any toolpath is deactivated and DEACTIVATE if any is active,
			// so a mixed selection shows both.
			if(anyDeactivated == true)
			{
				thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.ACTIVATE_WORKER_FKT]);
			}
			
			if(anyActivated == true)
			{
				thePopup.Items.Add(myMenuItems[(Int32)MenuIndex.DEACTIVATE_WORKER_FKT]);
			}
			
            // A trailing separator divides these entries from whatever the caller adds next.
            if (thePopup.Items.Count > 0) {
                thePopup.Items.Add(getSeparator(theSepCounter++));
            }
        }

        /// <summary>
        /// Creates the GEOMETRY_PARAMETER menu item, which createGeomMenu places at the top of the
        /// geometry menu.
        /// </summary>
        public PopupController(OperationTracker theTracker) : base(theTracker) {
            createMenuItem((Int32)MenuIndex.GEOMETRY_PARAMETER, "MNU_GEOMETRY_PARAMETER", null, theTracker, false);
        }
    }
}
