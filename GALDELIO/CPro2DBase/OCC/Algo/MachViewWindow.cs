namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.View3D;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using System.Linq;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Tool bar definition for the machine visualizer.
    public class MachViewWindow : ViewWindow
    {
        /// @brief Supported user actions within the viewing area
        public enum MachViewAction
        {
            /// @brief Fit all objects and the machine area into view
            FitJobDataAndMachine = 1,

            /// @brief Fit only all objects into view
            FitJobData = 0
        }

        /// @brief Mapping from view actions to windows toolbar items
        private Dictionary<MachViewAction, ToolStripItem> myCustomToolItems;
        
        /// @brief Mapping from toolstrip items to availability states
        private Dictionary<ToolStripItem, bool> myAvailabilityStatus;

        /// @brief Construction
        /// @param viewPort OpenGl drawing area
        public MachViewWindow(ViewPort viewPort)
            : base(viewPort)
        {
            // Replaces the base toolbar's single fit button with two: fit job data only, and fit
            // job data with the machine area.
            ToolStripItem[] customItems = null;

            bool fInit = false;
            try
            {
                this.myCustomToolItems = new Dictionary<MachViewAction, ToolStripItem>();
                this.myCustomToolItems.Add(MachViewAction.FitJobData, new CProToolStripButton("TOOL_FIT_JOB_DATA", Icons.View_ZoomJobdataOnly.ToBitmap()));
                this.myCustomToolItems.Add(MachViewAction.FitJobDataAndMachine, new CProToolStripButton("TOOL_FIT_JOB_DATA_WITH_MACHINE", Icons.View_ZoomJobdataAndMachiningArea.ToBitmap()));

                // Names match the caption keys so the buttons can be found by name in the
                // toolstrip.
                this.myCustomToolItems[MachViewAction.FitJobData].Name = "TOOL_FIT_JOB_DATA";
                this.myCustomToolItems[MachViewAction.FitJobDataAndMachine].Name = "TOOL_FIT_JOB_DATA_WITH_MACHINE";

                // The position is read before hiding the base action so the new buttons sit where
                // the old one was.
                int insertPosition = this.GetActionPosition(ViewWindowAction.FitJobData);
                this.SetActionVisible(ViewWindowAction.FitJobData, false);

                // Dictionary value order decides the button order in the toolbar; FitJobData is
                // added first.
                customItems = new ToolStripItem[this.myCustomToolItems.Count];
                myCustomToolItems.Values.CopyTo(customItems, 0);
                this.InsertToolStripItems(insertPosition, customItems, false);

                // Created last; SetSelectionButtonsEnabled requires it, so it must exist before
                // that is called.
                this.myAvailabilityStatus = new Dictionary<ToolStripItem, bool>();
                fInit = true;
            }
            finally
            {
                // If any step above throws, the partly built window is disposed before the
                // exception leaves the constructor.
                if (!fInit)
                {
                    this.Dispose(true);
                }
            }
        }

        /// @brief Installs a delegate for a specific action
        /// @param theAction The action that the given delegate should be attached to
        /// @param theHandler The delegate that should be called, if the given action is performed
        public void InstallHandler(MachViewAction theAction, EventHandler theHandler)
        {
            // Unknown actions and null handlers are ignored; each call adds another handler, so
            // installing twice runs it twice.
            if (this.myCustomToolItems.ContainsKey(theAction) && theHandler != null)
            {
                this.myCustomToolItems[theAction].Click += theHandler;
            }
        }

        /// @brief Updates toolbar icons depending on currently selected object types
        /// @param theIsToEnable Holds whether the buttons has to be either enabled (true) or disabled (false)
        public void SetSelectionButtonsEnabled([MarshalAs(UnmanagedType.U1)] bool theIsToEnable)
        {
            // Disabling records each item's current state first, so enabling later can restore it.
            if (!theIsToEnable)
            {
                foreach (ToolStripItem action in this.Toolstrip.Items)
                {
                    // Calling disable twice overwrites the saved states with the already disabled
                    // ones, so the second enable leaves all items disabled.
                    this.myAvailabilityStatus[action] = action.Enabled;
                    action.Enabled = false;
                }

                // The fit, pan, zoom and rotate actions stay usable without a selection.
                this.myCustomToolItems[MachViewAction.FitJobData].Enabled = true;
                this.myCustomToolItems[MachViewAction.FitJobDataAndMachine].Enabled = true;

                this.SetActionEnabled(ViewWindowAction.Pan, true);
                this.SetActionEnabled(ViewWindowAction.ZoomIn, true);
                this.SetActionEnabled(ViewWindowAction.ZoomOut, true);
                this.SetActionEnabled(ViewWindowAction.RotateXY, true);
                this.SetActionEnabled(ViewWindowAction.RotateZ, true);
            }
            else
            {
                foreach (ToolStripItem action in this.Toolstrip.Items)
                {
                    if (this.myAvailabilityStatus.ContainsKey(action))
                    {
                        // Items without a saved state, such as ones added after the last disable,
                        // are simply enabled.
                        action.Enabled = this.myAvailabilityStatus[action];
                    }
                    else
                    {
                        action.Enabled = true;
                    }
                }
            }
        }
    }
    /// @}
    /// @}
    /// @}
}
