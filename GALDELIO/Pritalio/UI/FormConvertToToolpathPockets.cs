using System;
using System.Collections.Generic;
using GALDELIO.Core.ToolLibrary;
using System.Linq;

namespace GALDELIO.Pritalio.UI
{   
    public partial class FormConvertToToolpathPockets : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FormConvertToToolpathPockets()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the enabled state of the tools in the list
        /// </summary>
        /// <param name="theObjects">Dictionary of tools and current state</param>
        public void SetAvailableTools(Dictionary<ToolClass, bool> theObjects)
        {
            foreach (KeyValuePair<ToolClass, bool> j in theObjects)
            {
                // IndexOf returns -1 for a tool that is not in the list, so the dictionary should
                // only hold tools added by InitToolsObjects.
                if (!j.Value)
                    myToolsListBox.SetItemDisabled(myToolsListBox.Items.IndexOf(j.Key));
                else
                    myToolsListBox.SetItemEnabled(myToolsListBox.Items.IndexOf(j.Key));
            }

            // Repaint so the changed enabled state shows at once.
            myToolsListBox.Refresh();
        }

        /// <summary>
        /// Initializes the tool list
        /// </summary>
        /// <param name="theObjects">Dictionary of tools and current state</param>
        public void InitToolsObjects(Dictionary<ToolClass, bool> theObjects )
        {
            myToolsListBox.Items.Clear();
            if (theObjects != null && theObjects.Keys.Count > 0)
            {
                myToolsListBox.Items.AddRange(theObjects.Keys.ToArray());
                // Enabled state is applied only after AddRange, because it is set by item index.
                SetAvailableTools(theObjects);
            }
        }

        /// <summary>
        /// Replaces the tool list with the specified objects and restores the previous selection if possible.
        /// </summary>
        /// <param name="theObjects"></param>
        public void UpdateToolsObjects(object[] theObjects)
        {
            // Read the selection before clearing, since Clear drops it and the item is needed to
            // restore it after the new items are added.
            object selectedObject = myToolsListBox.SelectedItem;

            myToolsListBox.Items.Clear();

            // A null or empty array leaves the list empty with nothing selected.
            if (theObjects == null || theObjects.Length <= 0)
            {
                return;
            }

            myToolsListBox.Items.AddRange(theObjects);

            // A previous selection that is missing from the new list falls back to the first item,
            // which exists because the list is non-empty here.
            if (selectedObject == null || !myToolsListBox.Items.Contains(selectedObject))
            {
                myToolsListBox.SelectedIndex = 0;
                return;
            }
            myToolsListBox.SelectedItem = selectedObject;
        }

        /// <summary>
        /// Returns or sets the checked tools
        /// </summary>
        public IList<object> SelectedTools
        {
            get
            {
                IList<object> selTools = new List<object>(myToolsListBox.CheckedItems.Count);
                foreach (object item in myToolsListBox.CheckedItems)
                {
                    selTools.Add(item);
                }
                return selTools;
            }
            set
            {
                for (int i = 0; i < myToolsListBox.Items.Count; i++)
                {
                    bool ischecked = false;
                    ToolClass item = myToolsListBox.Items[i] as ToolClass;
                    // Items that are not valid ToolClass instances, or a null value, always end up
                    // unchecked. Every item is rewritten, so tools absent from value lose any
                    // earlier check.
                    if (ToolClass.IsValid(item) && value != null)
                    {
                        foreach (object val in value)
                        {
                            // Matching uses IsEqual rather than reference equality, so tools from
                            // another list instance can still check their entries here.
                            if (item.IsEqual(val as ToolClass))
                            {
                                ischecked = true;
                                break;
                            }
                        }
                    }

                    myToolsListBox.SetItemChecked(i, ischecked);
                }
            }
        }

        /// <summary>
        /// Returns or sets the tolerance used when converting to toolpath pockets.
        /// </summary>
        public double Tolerance
        {
            get
            {
                return myTolSpn.Value;
            }
            set
            {
                myTolSpn.Value = value;
            }
        }

        /// <summary>
        /// Returns whether to remove existing pockets in Option Object (_convert pockets) dialog.
        /// </summary>
        public bool IsRemoveExisting
        {
            get
            {
                return myReplaceExistingToolpathChk.Checked;
            }
            set
            {
                myReplaceExistingToolpathChk.Checked = value;
            }
        }

        public void SetIsRunning(bool isRunning)
        {
            // The replace option stays enabled during a run; only the tool list and tolerance are
            // locked.
            myToolsListBox.Enabled = !isRunning;
            myTolSpn.Enabled = !isRunning;
        }

        #region Embedding in the technology dialog
        /// <summary>
        /// Shows or hides the panel's own options that the technology dialog sets itself (replacing
        /// existing toolpaths).
        /// </summary>
        public void SetVisibilityFlags(bool theVisible)
        {
            myReplaceExistingToolpathChk.Visible = theVisible;
        }
        #endregion
    }
}
