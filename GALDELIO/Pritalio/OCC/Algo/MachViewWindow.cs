using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Pritalio.OCC.Algo
{  
    /// <summary>
    /// Tool window for the machining view that swaps the base class's single fit-all button for two
    /// fit buttons, one for the job data alone and one that also takes in the machining area.
    /// </summary>
    public class MachViewWindow : ViewWindow
    {
        #region Datamember

        public enum MachViewAction
        {
            /// <summary>
            /// The numeric values are fixed explicitly, so reordering the members does not change
            /// what each one means.
            /// </summary>
            FitJobDataAndMachine = 1,
            FitJobData = 0
        }

        Dictionary<MachViewAction, ToolStripItem> myCustomToolItems;

        private Dictionary<ToolStripItem, bool> myAvailabilityStatus;

        #endregion

        #region Constructor

        public MachViewWindow(ViewPort viewPort)
            : base(viewPort)
        {
            // Set only as the last step of the try block, so any exception before it leaves this
            // false and the finally block disposes the half-built window.
            bool created = false;
            try
            {
                // add custom stuff
                myCustomToolItems = new Dictionary<MachViewAction, ToolStripItem>();
                myCustomToolItems.Add(MachViewAction.FitJobData, new CProToolStripButton("TOOL_FIT_JOB_DATA", (Bitmap)Icons.View_ZoomJobdataOnly.ToBitmap()));
                myCustomToolItems.Add(MachViewAction.FitJobDataAndMachine, new CProToolStripButton("TOOL_FIT_JOB_DATA_WITH_MACHINE", (Bitmap)Icons.View_ZoomJobdataAndMachiningArea.ToBitmap()));

                // remove default behavior
                int position = GetActionPosition(ViewWindowAction.FitAll);
                // The fit-all action is hidden rather than removed, and its position is read first
                // so that the two custom buttons take its place in the toolbar.
                SetActionVisible(ViewWindowAction.FitAll, false); 
                myCustomToolItems[MachViewAction.FitJobData].Name = "TOOL_FIT_JOB_DATA";
                myCustomToolItems[MachViewAction.FitJobDataAndMachine].Name = "TOOL_FIT_JOB_DATA_WITH_MACHINE";
                InsertCustomAction(position, myCustomToolItems[MachViewAction.FitJobData]);
                // The second button goes at position + 1 so that it sits directly after the first
                // one.
                InsertCustomAction(position + 1, myCustomToolItems[MachViewAction.FitJobDataAndMachine]);
 
                // Holds the enabled state of each toolbar item from the last disable call, so that
                // enabling again can restore it.
                myAvailabilityStatus = new Dictionary<ToolStripItem, bool>();
                created = true;
            }
            finally
            {
                // construction failed?
                if (!created)
                    Dispose(true);
            }
        }

        #endregion

        /// <summary>
        /// Does nothing for an action with no button or for a null handler. Calling it twice with
        /// the same handler attaches it twice.
        /// </summary>
        public void InstallHandler(MachViewAction theAction, EventHandler theHandler)
        {
            if (myCustomToolItems.ContainsKey(theAction) &&
                null != theHandler)
            {
                myCustomToolItems[theAction].Click += theHandler;
            }
        }

        /// <summary>
        ///this function can be used to disable all but the "zoom to data" actions
        ///to show the current state as disabled. The "zoom to data" actions are enabled
        ///so that the user can see and interact with the selected job data.
        /// </summary>
        /// <param name="theIsToEnable"></param>
        public void SetSelectionButtonsEnabled(bool theIsToEnable)
        {
            //if setting to disabled
            if (!theIsToEnable)
            {
                //disable all toolstrip items - avaliability is stored in the dictionary
                foreach (ToolStripItem item in Toolstrip.Items)
                {
                    // The state is read before the item is disabled. Calling this twice with false
                    // overwrites the stored states with false, so a later enable leaves every item
                    // disabled.
                    myAvailabilityStatus[item] = item.Enabled;
                    item.Enabled = false;
                }

                //force the fit zoom items to be enabled
                myCustomToolItems[MachViewAction.FitJobData].Enabled = true;
                myCustomToolItems[MachViewAction.FitJobDataAndMachine].Enabled = true;

                //force the default view actions to be enabled - these ones are handled by the base class
                SetActionEnabled(ViewWindowAction.ViewSelection, true);
                // The view direction actions stay usable along with the fit buttons so that the
                // job data can still be looked at while everything else is locked.
                SetActionEnabled(ViewWindowAction.ViewTopIso, true);
                SetActionEnabled(ViewWindowAction.ViewTop, true);
                SetActionEnabled(ViewWindowAction.ViewFront, true);
                SetActionEnabled(ViewWindowAction.ViewSide, true);
            }
            else //setting to enabled
            {
                foreach (ToolStripItem item in Toolstrip.Items)
                {
                    // Items added after the last disable have no stored state and are simply
                    // enabled.
                    if (myAvailabilityStatus.ContainsKey(item))
                    {
                        item.Enabled = myAvailabilityStatus[item];
                    }
                    else 
                    {
                        item.Enabled = true;
                    }
                }
            }
        }
    }
}
