using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.ToolControlling;
using System.Drawing;

using GALDELIO.Pritalio.Machines;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// View to handle the Tool-Magazine of Pritalio
    /// </summary>
    public partial class FormToolMagazin : OperationView
    {
        public int ActiveToolId
        {
            set
            {
                // Cross-thread calls are marshalled to the main frame and re-enter this setter
                // there; the rest runs only on the UI thread.
                if (UILogicController.MainFrame.InvokeRequired)
                {
                    Action<int> action = delegate(int toolId)
                    {
                        ActiveToolId = toolId;
                    };
                    UILogicController.MainFrame.Invoke(action, new object[] { value });
                    return;
                }

                // Setter only: every check box and tool combo box is rewritten, so calling it
                // again with the same id is harmless. Any value outside 1..Count (for example 0)
                // clears all check boxes and enables every combo box.
                for (int i = 0; i < myListMachineCheckBox.Count; i++)
                {
                    // The tool id is 1-based while the check box list is 0-based, so id 3 checks
                    // index 2.
                    bool showActiveTool = (i == value - 1) ? true : false;

                    myListMachineCheckBox[i].Checked = showActiveTool;
                    // The combo box of the active tool is locked so its slot cannot be reassigned
                    // while that tool is active.
                    myListComboBoxTool[i].Enabled = !showActiveTool;
                }
                refreshHint();
            }
        }

        /// <summary>
        /// List of the ToolClasses, which the process have to perform.
        /// </summary>
        /// <remarks>This have to be set before the first usage of the UI </remarks>
        public IList<ToolDescriptorObject> ToolsNeeded
        {
            get
            {
                return myToolsNeeded;
            }
            set
            {
                myToolsNeeded = value;
                // Setting either ToolsNeeded or ToolsNeededAmount rebuilds the whole
                // required-tools table.
                this.fillReqToolsControl();
            }
        }
        /// <summary>
        /// Amounts of the ToolClasses, which the process have to perform.
        /// </summary>
        /// <remarks>This have to be set before the first usage of the UI </remarks>
        public IList<int> ToolsNeededAmount
        {
            get
            {
                return myToolsNeededAmount;
            }
            set
            {
                myToolsNeededAmount = value;
                this.fillReqToolsControl();
            }
        }

        /// <summary>
        /// fills the table layout with controls for every required tool.
        /// </summary>
        private void fillReqToolsControl()
        {
            // modify table layout
            if (UILogicController.MainFrame.InvokeRequired)
            {
                // Rebuilding controls must happen on the UI thread, so the call re-enters itself
                // through Invoke, which blocks the caller until it is done.
                Action fillLayout = new Action(fillReqToolsControl);
                UILogicController.MainFrame.Invoke(fillLayout);
                return;
            }

            CProLabel replaceBitMap;
            CProLabel toolName;

            // Suspending layout avoids a relayout for each added control, and ResumeLayout must
            // run after all rows are added.
            myRequiredToolsLayout.SuspendLayout();
            myRequiredToolsLayout.Controls.Clear();
            myRequiredToolsLayout.RowStyles.Clear();
            // One row per required tool plus a trailing row. When the list is empty or null this
            // gives a single row.
            myRequiredToolsLayout.RowCount = (myToolsNeeded != null ? myToolsNeeded.Count : 0) + 1;
            myListRequiredToolMarkers.Clear();
            if (myToolsNeeded != null)
            {
                for (int i = 0; i < myToolsNeeded.Count; i++)
                {
                    //creates replaceMap BitMap and sets it to the error marker
                    replaceBitMap = new CProLabel();
                    replaceBitMap.AutoSize = false;
                    replaceBitMap.Dock = DockStyle.Fill;
                    replaceBitMap.Size = new Size(14, 14);
                    replaceBitMap.Padding = new Padding(3);
                    replaceBitMap.Style = StyleTheme.OK;
                    // Every tool starts with the error marker until updateReqToolsControl finds it
                    // in the magazine.
                    replaceBitMap.Image = myErrorMarker;
                    // The row index is stored as the name so a marker can be matched back to its
                    // required tool.
                    replaceBitMap.Name = i.ToString();

                    // creates the name of the tool
                    toolName = new CProLabel();
                    toolName.AutoSize = false;
                    toolName.Dock = DockStyle.Fill;
                    toolName.TextAlign = ContentAlignment.MiddleLeft;
                    toolName.Style = StyleTheme.OK;
                    toolName.Text = myToolsNeeded[i].Name;

                    // show the bitmap for replace maker and the name of the tool in the table layout
                    myRequiredToolsLayout.Controls.Add(replaceBitMap, 0, i);
                    myRequiredToolsLayout.Controls.Add(toolName, 1, i);
                    myListRequiredToolMarkers.Add(replaceBitMap);
                    myRequiredToolsLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                }
                // The last row takes the remaining height, which keeps the auto-sized tool rows
                // packed at the top.
                myRequiredToolsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            }
            myRequiredToolsLayout.ResumeLayout();

        }

        /// <summary>
        /// Updates the bitmaps in the table layout, the changes will displayed immediately 
        /// </summary>
        private void updateReqToolsControl()
        {
            if (UILogicController.MainFrame.InvokeRequired)
            {
                Action updateControl = new Action(updateReqToolsControl);
                UILogicController.MainFrame.Invoke(updateControl);
                return;
            }

            // Without a required tool list there are no markers to update. The marker list has the
            // same order and count as myToolsNeeded, because fillReqToolsControl builds both
            // together.
            if (myToolsNeeded == null)
            {
                return;
            }

            TripleState stateReplaceTool;
            //set replace for all ToolClasses to "NotOK" until the tool is found on the magazine
            for (int i = 0; i < myToolsNeeded.Count; i++)
            {
                // Undefined is never produced here, so the warn marker branch below cannot be
                // reached from this loop.
                stateReplaceTool = TripleState.NotOK;

                // An invalid descriptor, or no magazine, leaves the marker at NotOK without
                // searching.
                if (ToolClass.IsValid(myToolsNeeded[i].LibraryTool) && myToolHolder != null)
                {
                    // Check if the required tool is on the magazine
                    // if so set state to OK
                    for (int j = 1; j < myToolHolder.LastDefinedPos + 1; j++)
                    {
                        if (myToolHolder[j].ToolType_ClassId == myToolsNeeded[i].LibraryTool.ClassID)
                        {
                            stateReplaceTool = TripleState.OK;
                            break;
                        }
                    }
                }

                // update bitmap
                switch (stateReplaceTool)
                {
                    case TripleState.OK:
                        myListRequiredToolMarkers[i].Image = myOKMarker;
                        break;
                    case TripleState.NotOK:
                        myListRequiredToolMarkers[i].Image = myErrorMarker;
                        break;
                    case TripleState.Undefined:
                        myListRequiredToolMarkers[i].Image = myWarnMarker;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// sets/gets the Tool-instances, which will be shown inside every comboBox
        /// </summary>
        public IList<ToolInstance> AvailableTools
        {
            set
            {
                if (UILogicController.MainFrame.InvokeRequired)
                {
                    Action<IList<ToolInstance>> action = delegate(IList<ToolInstance> tools)
                    {
                        AvailableTools = tools;
                    };
                    UILogicController.MainFrame.Invoke(action, new object[] {value});
                    return;
                }

                myToolInstancesList.Clear();
                // A null value throws here. The items are wrapped so the combo boxes display
                // ToolInstanceItem text.
                foreach (ToolInstance aTool in value)
                {
                    myToolInstancesList.Add(new ToolInstanceItem(aTool));
                }
            }
        }

        /// <summary>
        /// sets/gets the ToolClasses, which will be shown inside every comboBox
        /// </summary>
        public IList<ToolClass> AvailableToolClasses
        {
            set
            {
                if (UILogicController.MainFrame.InvokeRequired)
                {
                    Action<IList<ToolClass>> action = delegate(IList<ToolClass> toolClasses)
                    {
                        AvailableToolClasses = toolClasses;
                    };
                    UILogicController.MainFrame.Invoke(action, new object[] {value});
                    return;
                }

                myToolClassesList.Clear();
                // A null value throws here. The old items are cleared first, so the list never
                // mixes old and new classes.
                foreach (ToolClass aToolClass in value)
                {
                    myToolClassesList.Add(new ToolClassItem(aToolClass));
                }
            }
        }

        /// <summary>
        /// Searches a ToolInstance object by the given Guid.
        /// </summary>
        /// <param name="theGuid">the Guid of the ToolInstance</param>
        /// <returns>a tool instance with the specific Guid or null</returns>
        private ToolInstanceItem findToolItemByGuid(String theGuid)
        {
            // Linear search; the first match wins when Guids are duplicated.
            foreach (ToolInstanceItem aTool in myToolInstancesList)
            {
                if (aTool.ToolInstance.GUID == theGuid)
                {
                    return aTool;
                }
            }
            return null;
        }

        /// <summary>
        /// gets the Text of a ToolInstanceObject
        /// </summary>
        /// <param name="aTool">the Tool, of that type ToolInstanceObject</param>
        /// <returns>the Text of the ToolInstanceObject or an empty String, of the object is not kind of the type </returns>
        static private String getToolInstanceText(object aTool)
        {
            // Objects that are not ToolInstanceItem, null among them, give an empty string instead
            // of throwing.
            if (!(aTool is ToolInstanceItem))
            {
                return String.Empty;
            }
            return ((ToolInstanceItem)aTool).ToString();
        }

        /// <summary>
        /// sets/gets the ToolHolder, which will be showed in a combobox for each ToolInstance on it.
        /// </summary>        
        public ToolHolderMagazine ToolHolder
        {
            get
            {
                return myToolHolder;
            }
            set
            {
                if (UILogicController.MainFrame.InvokeRequired)
                {
                    Action<ToolHolderMagazine> action = delegate(ToolHolderMagazine tools)
                    {
                        ToolHolder = tools;
                    };
                    UILogicController.MainFrame.Invoke(action, new object[] { value });
                    return;
                }

                // A magazine whose LastDefinedPos does not match the number of slot combo boxes is
                // dropped and treated as no magazine. This stops the slot loops from indexing past
                // the controls; for example, 12 positions against 10 combo boxes gives null.
                if (value != null && value.LastDefinedPos != myListComboBoxTool.Count)
                {
                    value = null;
                }

                myToolHolder = value;
                // Programmatic combo box updates must not count as user input. The flag is set
                // back to true only after both refreshes, so an exception in either one leaves it
                // false.
                myIsUserInput = false;
                updateToolHolders();
                updateReqToolsControl();
                myIsUserInput = true;
            }
        }

        /// <summary>
        /// Checks if a the ToolClass is not used by any of the given tools
        /// </summary>
        /// <param name="theCheckedClass">the ToolClass object</param>
        /// <returns>is true or false</returns>
        static private bool isNewToolAvailable(Object theCheckedClass, List<ToolInstanceItem> theNotUsedTools)
        {
            foreach (ToolInstanceItem aTool in theNotUsedTools)
            {
                bool newTool = true;

                // Returns false as soon as any listed tool has an equal ToolClass. With an empty
                // list the result is true. theCheckedClass must be a ToolClass, otherwise the cast
                // throws.
                if (aTool.ToolInstance.ToolClass.IsEqual((ToolClass)theCheckedClass))
                {
                    newTool = false;
                    return newTool;
                }
            }
            // everything is ok
            return true;
        }
    
        internal partial class ToolClassItem
        {
            /// <summary>
            /// Constructor of ToolClassItem
            /// </summary>
            /// <param name="theTool">The ToolClass object</param>
            public ToolClassItem(ToolClass theTool)
            {
                myToolClass = theTool;
            }
        }
    }
}
