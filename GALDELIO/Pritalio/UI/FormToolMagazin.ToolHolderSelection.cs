/*
 * Fills the tool magazine form's per-holder combo boxes and passes each holder's life-time state
 * to updateLifeTime, and exposes properties and checks for buttons, holder check boxes and warning
 * markers. updateToolHolders matches tool instances to holders by instance GUID to split them into
 * mounted and unused. It then fills one combo box per defined holder position with the unused
 * instances, the tool classes for which a new tool is available and two fixed entries. Where a
 * holder's instance is mounted, that instance is selected and its class's life-cycle state is
 * computed once and cached per tool class. Holder numbers are 1-based throughout, while the combo
 * box, marker and check box lists are 0-based, so holder n uses entry n - 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.CPro2DBase.OCC.Common;
    using GALDELIO.Pritalio.Machines;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using TripleState = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState;

    /// <summary>
    /// Displays the Cnc's tool magazine.
    /// </summary>
    public partial class FormToolMagazin : OperationView
    {
        #region Methods (Private) 

        /// <summary>
        /// Calculates which toolholders to show and the states for each holder.
        /// </summary>
        private void updateToolHolders()
        {
            // Both guards return before SuspendLayout, so an early exit never leaves the layout
            // suspended.
            if (this.myToolHolder == null)
            {
                return;
            }

            if (this.myToolInstancesList == null)
            {
                return;
            }

            // Layout stays suspended while every combo box is refilled; ResumeLayout(true) at the
            // end performs the pending layout once.
            this.myMainToolLayout.SuspendLayout();

            List<ToolInstanceItem> unusedInstances = new List<ToolInstanceItem>();
            List<ToolInstanceItem> mountedInstances = new List<ToolInstanceItem>();
            // Caches one life-cycle state per tool class for this call, so holders carrying
            // instances of the same class reuse the first computed state.
            Dictionary<ToolClass, TripleState> toolStates = new Dictionary<ToolClass, TripleState>();

            // split tools into mounted and unused ones
            foreach (ToolInstanceItem tool in this.myToolInstancesList)
            {
                bool isMounted = false;
                // The holder indexer is 1-based and runs to Count inclusive; a tool counts as
                // mounted if any holder's ToolInstance_GUID equals its GUID.
                for (int holderIndex = 1; holderIndex <= this.myToolHolder.Count; holderIndex++)
                {
                    if (this.myToolHolder[holderIndex].ToolInstance_GUID == tool.ToolInstance.GUID)
                    {
                        isMounted = true;
                        break;
                    }
                }

                if (isMounted)
                {
                    mountedInstances.Add(tool);
                }
                else
                {
                    unusedInstances.Add(tool);
                }
            }

            // tool classes for which a new tool can be taken
            List<ToolClassItem> newToolClasses = new List<ToolClassItem>();
            foreach (ToolClassItem toolClass in this.myToolClassesList)
            {
                if (isNewToolAvailable(toolClass.ToolClass, unusedInstances))
                {
                    newToolClasses.Add(toolClass);
                }
            }

            // fill comboboxes
            for (int count = 1; count <= this.myToolHolder.LastDefinedPos; count++)
            {
                // Holder numbers are 1-based while the combo box list is 0-based, so holder n uses
                // box n - 1; the form has one box per placed spot (LastDefinedPos).
                CProComboBox comboBox = this.myListComboBoxTool[count - 1];
                // BeginUpdate and EndUpdate bracket the refill so the box is not repainted for
                // each added item.
                comboBox.BeginUpdate();
                comboBox.Items.Clear();
                // The item order is unused instances, then new-tool classes, then the unknown-tool
                // and empty-holder entries; a mounted instance is later inserted at index 0.
                comboBox.Items.AddRange(unusedInstances.ToArray());
                comboBox.Items.AddRange(newToolClasses.ToArray());

                // Each box gets its own unknown-tool and empty-holder items, whose values are the
                // ToolController constants and whose display text comes from the translation
                // catalog.
                CProTranslatedItem<string> newTool = new CProTranslatedItem<string>(ToolController.UnknownToolInToolHolder, TranslationCatalog.Get(14), this);
                comboBox.Items.Add(newTool);
                CProTranslatedItem<string> emptyHolder = new CProTranslatedItem<string>(ToolController.EmptyToolHolder, TranslationCatalog.Get(13), this);
                comboBox.Items.Add(emptyHolder);

                // A null, empty or EmptyToolHolder tool string is treated as an empty holder and
                // gets the Warning state with no selected item.
                if (string.IsNullOrEmpty(this.myToolHolder[count].Tool) || this.myToolHolder[count].Tool == ToolController.EmptyToolHolder)
                {
                    comboBox.Text = emptyHolder.ToString();
                    updateLifeTime(count - 1, TripleState.Warning, null);
                }
                else
                {
                    ToolInstanceItem selectedItem = null;
                    // The state stays Warning unless a needed descriptor matches the class and the
                    // instance's current task material equals CurrentMaterialGUID.
                    TripleState toolState = TripleState.Warning;

                    foreach (ToolInstanceItem tmpTool in mountedInstances)
                    {
                        if (tmpTool.ToolInstance.GUID == this.myToolHolder[count].ToolInstance_GUID)
                        {
                            // Only the holder's own mounted instance is added to its box, on top
                            // and selected, so mounted tools never appear in other holders' lists.
                            comboBox.Items.Insert(0, tmpTool);
                            comboBox.SelectedItem = tmpTool;
                            selectedItem = tmpTool;
                            foreach (object item in comboBox.Items)
                            {
                                if (item is ToolClassItem && Equals(((ToolClassItem)item).ToolClass, selectedItem.ToolInstance.ToolClass))
                                {
                                    comboBox.Items.Remove(item);
                                    // The break is required because removing from Items while the
                                    // foreach enumerates it would throw on the next step; only the
                                    // first entry of the same class is removed.
                                    break;
                                }
                            }

                            break;
                        }
                    }

                    // The holder names a tool but no mounted instance matches its GUID, so the
                    // unknown-tool text is shown.
                    if (selectedItem == null)
                    {
                        comboBox.Text = newTool.ToString();
                    }
                    else if (this.myToolsNeeded != null)
                    {
                        // get Tool Lifetime State
                        ToolInstance instance = selectedItem.ToolInstance;
                        foreach (ToolDescriptorObject toolNeeded in this.myToolsNeeded)
                        {
                            // Only the first descriptor whose ClassID equals the instance's class
                            // ID is considered, because every branch after a match breaks out of
                            // the loop.
                            if (toolNeeded.ClassID != null && instance.ToolClass != null && toolNeeded.ClassID == instance.ToolClass.ClassID)
                            {
                                // A missing task or material, or a material other than the current
                                // one, leaves the state at Warning, and nothing is cached.
                                if (instance.CurrentToolTask == null || instance.CurrentToolTask.Material == null || instance.CurrentToolTask.Material.GUID != this.CurrentMaterialGUID)
                                {
                                    break;
                                }

                                ToolClass neededClass = instance.ToolClass;
                                if (toolStates.ContainsKey(neededClass))
                                {
                                    // get cached state
                                    toolState = toolStates[neededClass];
                                    break;
                                }

                                // All mounted instances of the class feed one status; for example,
                                // with class A in holders 2 and 5, holder 2 computes it from both
                                // instances and holder 5 reads the cache.
                                List<ToolInstance> instances = new List<ToolInstance>();
                                foreach (ToolInstanceItem tmpTool in mountedInstances)
                                {
                                    if (Equals(tmpTool.ToolInstance.ToolClass, instance.ToolClass))
                                    {
                                        instances.Add(tmpTool.ToolInstance);
                                    }
                                }

                                toolState = OperationToolMagazin.GetToolLifeCycleStatus(instances);
                                toolStates[neededClass] = toolState;
                                break;
                            }
                        }
                    }

                    // updateLifeTime takes the 0-based box index.
                    updateLifeTime(count - 1, toolState, selectedItem);
                }

                comboBox.EndUpdate();
            }

            this.myMainToolLayout.ResumeLayout(true);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Sets a value indicating whether a milling width check is available.
        /// </summary>
        public bool CheckMillingWidthAvailable
        {
            set
            {
                // Shares the button with CheckMillingWidthVisible, but goes through SetVisible
                // rather than the null check and thread marshalling below.
                this.myCheckMillingWidthButton.SetVisible(value);
            }
        }

        /// <summary>
        /// Sets a value indicating whether a resetting life-time is available and/or visible
        /// </summary>
        public bool ResetLifeTimeAvailable
        {
            set
            {
                this.myDiscardToolBtn.SetVisible(value);
            }
        }

        /// <summary>
        /// Sets a value indicating whether a milling width check is visible.
        /// </summary>
        public bool CheckMillingWidthVisible
        {
            set
            {
                // Returns silently when the button does not exist yet.
                if (this.myCheckMillingWidthButton == null)
                {
                    return;
                }

                // Off the UI thread, the setter re-runs itself through Invoke on the button's
                // thread, where InvokeRequired is false and Visible is set directly.
                if (this.myCheckMillingWidthButton.InvokeRequired)
                {
                    Action<bool> cb = theVisible => this.CheckMillingWidthVisible = theVisible;
                    this.myCheckMillingWidthButton.Invoke(cb, value);
                }
                else
                {
                    this.myCheckMillingWidthButton.Visible = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of selected tools.
        /// </summary>
        public List<int> SelectedTools
        {
            get
            {
                var result = new List<int>();
                // The holder number advances for every box, disabled ones included, so it always
                // matches the box's position; for example, boxes enabled-checked, disabled-checked
                // and enabled-checked yield [1, 3].
                var toolHolderIndex = 1;

                foreach (CProCheckBox checkButton in this.myListToolHolders)
                {
                    if (checkButton.Enabled && checkButton.Checked)
                    {
                        result.Add(toolHolderIndex);
                    }
                    toolHolderIndex++;
                }

                return result;
            }

            set
            {
                int toolHolderIndex = 1;

                foreach (CProCheckBox checkButton in this.myListToolHolders)
                {
                    // Disabled boxes keep their current state.
                    if (checkButton.Enabled)
                    {
                        // A null list unchecks every enabled box.
                        checkButton.Checked = (value != null) && value.Contains(toolHolderIndex);
                    }
                    toolHolderIndex++;
                }
            }
        }

        #endregion

        #region Methods (Public)

        /// <summary>
        /// Check if tool has warning flags or is changed.
        /// </summary>
        /// <param name="theToolHolderIndex">number of holder</param>
        /// <returns>true if tool has flag, false if not</returns>
        public bool IsWarningTool(int theToolHolderIndex)
        {
            bool result;

            // Out-of-range holder numbers, including zero and negatives, return false instead of
            // throwing.
            if ((theToolHolderIndex > 0) && (theToolHolderIndex <= this.myListToolMarkers.Count))
            {
                // Image is a class without an == overload, so this is a reference comparison
                // against the warning marker image instance.
                result = this.myListToolMarkers[theToolHolderIndex - 1].Image == this.myWarnMarker;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Check if tool has should be used or not
        /// </summary>
        /// <param name="theToolHolderIndex">number of holder</param>
        /// <returns>true if tool is selected, false if not</returns>
        public bool IsSelectedTool(int theToolHolderIndex)
        {
            bool result;

            // The same 1-based bounds rule applies, and a disabled box counts as not selected even
            // when it is checked.
            if ((theToolHolderIndex > 0) && (theToolHolderIndex <= this.myListToolHolders.Count))
            {
                result = this.myListToolHolders[theToolHolderIndex - 1].Enabled && this.myListToolHolders[theToolHolderIndex - 1].Checked;
            }
            else
            {
                result = false;
            }

            return result;
        }

        #endregion
    }
}
