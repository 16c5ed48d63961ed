using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Pritalio.UI
{
    public sealed partial class FormInsulateBase : UserControl, ISetIsRunning
    {

        /// <summary>
        /// The order here defines RuboutStyle: index 0 is filling, 1 is external contour, 2 is
        /// external and inner contour. Reordering changes what every stored RuboutStyle value
        /// means.
        /// </summary>
        public static string[] RuboutTypeList = new string[] {
        Strings.Filling,
        Strings.External_contour,
        Strings.External_and_inner_contour
        };

        private BaseDescriptorObject[] mySourceObjects;
        private BaseDescriptorObject[] myRuboutObjects;
        private OperationTechDialog.InsulateMode myInsulateMethode;

        /// <summary>
        /// Occurs when the insulation mode changed
        /// </summary>
        public event EventHandler<IdEventArgs> InsulateModeChanged;

        /// <summary>
        /// Occurs when the user changed the primary tool
        /// </summary>
        public event EventHandler<ObjectEventArgs> PrimaryToolChanged;

        /// <summary>
        /// Occurs when the user changed the Pads-width
        /// </summary>
        public event EventHandler PadsWidthChanged;

        /// <summary>
        /// Occurs when the user changed the Pads-channels
        /// </summary>
        public event EventHandler PadsChannelsChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public FormInsulateBase()
        {
            // The designer fills the combos with placeholder items. They are replaced here and by
            // the Init methods.
            InitializeComponent();
            myRuboutTypeCombo.Items.Clear();
            for (int i = 0; i < RuboutTypeList.Length; i++)
            {
                string name = RuboutTypeList[i];
                myRuboutTypeCombo.Items.Add(TranslationController.tr(name, this));
            }
            myRuboutTypeCombo.SelectedIndex = 0;

            // Starting at Undefined means the first assignment of a real mode always raises
            // InsulateModeChanged.
            myInsulateMethode = OperationTechDialog.InsulateMode.Undefined;

            // ItemCheck fires before the check state changes, so onAvailableToolChanged can still
            // veto an uncheck.
            this.VisibleChanged += new EventHandler(OnVisibleChanged);
            this.myAvailableToolsList.ItemCheck += new ItemCheckEventHandler(onAvailableToolChanged);
        }

        /// <summary>
        /// Handles the OnVisibleChanged-event in order to refresh the translated texts
        /// </summary>
        /// <param name="sender">The System object sending the event.</param>
        /// <param name="e">Empty arguments.</param>
        private void OnVisibleChanged(object sender, System.EventArgs e)
        {
            // Nothing happens when the control is hidden or being disposed. This also skips the
            // work on the hide half of each visibility toggle.
            if (!this.Visible || this.Disposing)
            {
                return;
            }

            //source material
            mySourceObjects[0].Name = TranslationController.tr("SourceObject_1", "InsulateObjects");
            // InitSourceObjects must have run with at least two objects before the control is
            // shown. Otherwise this indexing throws.
            mySourceObjects[1].Name = TranslationController.tr("SourceObject_2", "InsulateObjects");

            //rubout material
            myRuboutObjects[2].Name = TranslationController.tr("RuboutObject_3", "InsulateObjects");
            // InitRuboutObjects must have supplied at least three objects before the control is
            // shown.
            myRuboutObjects[0].Name = TranslationController.tr("RuboutObject_1", "InsulateObjects");
            myRuboutObjects[1].Name = TranslationController.tr("RuboutObject_2", "InsulateObjects");

            // The selected ID is saved before the items are cleared and rebuilt, then restored, so
            // retranslation keeps the user's choice.
            int src = this.SourceObjectID;
            this.mySrcCombo.Items.Clear();
            this.mySrcCombo.InitObjects(mySourceObjects);
            this.SourceObjectID = src;

            int rub = this.RuboutObjectID;
            this.myRuboutObjectsCombo.Items.Clear();
            this.myRuboutObjectsCombo.InitObjects(myRuboutObjects);
            this.RuboutObjectID = rub;

            // The rubout type is saved by index, which still matches after the rebuild because
            // RuboutTypeList has a fixed order.
            int typ = this.myRuboutTypeCombo.SelectedIndex;
            myRuboutTypeCombo.Items.Clear();
            foreach (string name in RuboutTypeList)
            {
                myRuboutTypeCombo.Items.Add(TranslationController.tr(name, this));
            }
            this.myRuboutTypeCombo.SelectedIndex = typ;
        }

        /// <summary>
        /// Initialisates the Source Objects
        /// </summary>
        /// <param name="theObjects"></param>
        public void InitSourceObjects(BaseDescriptorObject[] theObjects)
        {
            // The array is kept so OnVisibleChanged can rename its entries and rebuild the combo
            // later.
            mySourceObjects = theObjects;
            this.mySrcCombo.InitObjects(theObjects);
            // This resets the rubout type to filling, so new source objects always start at style
            // 0.
            myRuboutTypeCombo.Items.Clear();
            for (int i = 0; i < RuboutTypeList.Length; i++)
            {
                string name = RuboutTypeList[i];
                myRuboutTypeCombo.Items.Add(TranslationController.tr(name, this));
            }
            this.myRuboutTypeCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Initialisates the Rubout Objects
        /// </summary>
        /// <param name="theObjects"></param>
        public void InitRuboutObjects(BaseDescriptorObject[] theObjects)
        {
            myRuboutObjects = theObjects;
            this.myRuboutObjectsCombo.InitObjects(theObjects);
        }

        /// <summary>
        /// Updates the tools objects of the FormInsulate dialog
        /// </summary>
        /// <param name="theObjects">The objects to be added to the available and the primary tool list.</param>
        /// <param name="theDisableObjects">The disable objects.</param>
        public void UpdateToolsObjects(List<ToolClass> theObjects, List<ToolClass> theDisableObjects)
        {
            // Disabled marks are cleared first. Every tool's enabled state is then set again below
            // from the two lists.
            myAvailableToolsList.ClearDisableItems();
            // The current primary tool is remembered so it stays selected if it is still offered.
            // Otherwise the first enabled tool is selected.
            object aSelectedObject = myPrimToolCombo.SelectedItem;
            myPrimToolCombo.Items.Clear();
            myPrimToolCombo.DisabledItems.Clear();
            if ((theObjects != null) && (theObjects.Count > 0))
            {
                myPrimToolCombo.Items.AddRange(theObjects.ToArray());
                if (aSelectedObject != null)
                {
                    if (myPrimToolCombo.Items.Contains(aSelectedObject))
                    {
                        myPrimToolCombo.SelectedItem = aSelectedObject;
                    }
                    else
                    {
                        myPrimToolCombo.SelectedIndex = 0;
                    }
                }
                else
                {
                    myPrimToolCombo.SelectedIndex = 0;
                }
            }
            // Disabled tools go after all enabled ones. Their combo indices therefore start at the
            // enabled count. Example: 3 enabled and 2 disabled tools give disabled indices 3 and
            // 4.
            if ((theDisableObjects != null) && (theDisableObjects.Count > 0))
            {
                int aInsertIndex = myPrimToolCombo.Items.Count;
                myPrimToolCombo.Items.AddRange(theDisableObjects.ToArray());
                int anIndex = 0;
                foreach (ToolClass aToolClass in theDisableObjects)
                {
                    // Tools already in the list only get their mark changed. New ones are added in
                    // the last loop below.
                    if (myAvailableToolsList.Items.Contains(aToolClass))
                    {
                        anIndex = myAvailableToolsList.Items.IndexOf(aToolClass);
                        myAvailableToolsList.SetItemDisabled(anIndex);
                    }
                    myPrimToolCombo.DisabledItems.Add(aInsertIndex++);
                }
            }

            // This block only runs when enabled tools were passed. With an empty or null list,
            // tools from the previous update stay in the list.
            if ((theObjects != null) && (theObjects.Count > 0))
            {
                foreach (ToolClass aToolObject in theObjects)
                {
                    if (!myAvailableToolsList.Items.Contains(aToolObject))
                    {
                        myAvailableToolsList.Items.Add(aToolObject);
                        myAvailableToolsList.SetItemEnabled(myAvailableToolsList.Items.IndexOf(aToolObject));
                    }
                }

                // The items are copied first because removing from Items while enumerating it
                // would throw.
                List<ToolClass> aLocalCopy = new List<ToolClass>();
                foreach (ToolClass aToolObject in myAvailableToolsList.Items)
                {
                    aLocalCopy.Add(aToolObject);
                }

                foreach (ToolClass aToolObject in aLocalCopy)
                {
                    // Any tool not in the enabled list is removed here, including previously
                    // disabled ones. The next block adds the current disabled tools back, so this
                    // removal must come first.
                    if (!theObjects.Contains(aToolObject))
                    {
                        myAvailableToolsList.Items.Remove(aToolObject);
                    }
                }
            }
            if ((theDisableObjects != null) && (theDisableObjects.Count > 0))
            {
                myAvailableToolsList.ClearDisableItems();
                foreach (ToolClass aToolObject in theDisableObjects)
                {
                    if (!myAvailableToolsList.Items.Contains(aToolObject))
                    {
                        myAvailableToolsList.Items.Add(aToolObject);
                    }
                    myAvailableToolsList.SetItemDisabled(myAvailableToolsList.Items.IndexOf(aToolObject));
                }
            }

            // #12283 check and uncheck dasnt work, the repaint of the form is weired
            myAvailableToolsList.Refresh();
        }

        /// <summary>
        /// set the available tools, (unchecked items if false, so primary tool possible, disable plunge cut if unchecked)
        /// </summary>
        /// <param name="theObjects"></param>
        public void SetAvailableTools(Dictionary<ToolClass, bool> theObjects)
        {
            // If a key is not in the list, IndexOf returns -1 and that index is passed on
            // unchanged.
            foreach (KeyValuePair<ToolClass, bool> keyValuePair in theObjects)
            {
                if (!keyValuePair.Value)
                {
                    myAvailableToolsList.SetItemDisabled(myAvailableToolsList.Items.IndexOf(keyValuePair.Key));
                }
                else
                {
                    myAvailableToolsList.SetItemEnabled(myAvailableToolsList.Items.IndexOf(keyValuePair.Key));
                }
                // The combo gets the same enabled state as the list, so a tool that cannot be used
                // cannot be picked as primary either.
                myPrimToolCombo.DisableItem(myPrimToolCombo.Items.IndexOf(keyValuePair.Key), !keyValuePair.Value);
            }
            // #12283 check and uncheck didnt work, repaint the form is wierd
            myAvailableToolsList.Refresh();
            myPrimToolCombo.Refresh();
        }

        /// <summary>
        /// feed the dialog with objects
        /// </summary>
        /// <param name="theObjects">the objects</param>
        /// <param name="theDisableObjects"></param>
        public void InitToolsObjects(Dictionary<ToolClass, bool> theObjects, List<ToolClass> theDisableObjects)
        {
            // Both lists are rebuilt from scratch in the dictionary's key order, and the first key
            // becomes the primary tool.
            myPrimToolCombo.Items.Clear();
            myAvailableToolsList.Items.Clear();
            myAvailableToolsList.ClearDisableItems();
            if ((theObjects != null) && (theObjects.Count > 0))
            {
                List<ToolClass> aToolList = new List<ToolClass>();
                aToolList.AddRange(theObjects.Keys);
                myPrimToolCombo.Items.AddRange(aToolList.ToArray());
                myPrimToolCombo.SelectedIndex = 0;

                myAvailableToolsList.Items.AddRange(aToolList.ToArray());
                // This is called only after the items exist, because it looks each tool up by
                // index.
                SetAvailableTools(theObjects);
            }

            // Disabled tools appear only in the available list, not in the primary combo. Each
            // one's index is its position at the moment it is appended.
            if ((theDisableObjects != null) && (theDisableObjects.Count > 0))
            {
                foreach (object anObject in theDisableObjects)
                {
                    int anIndex = myAvailableToolsList.Items.Count;
                    myAvailableToolsList.Items.Add(anObject);
                    myAvailableToolsList.SetItemDisabled(anIndex);
                }
            }
        }

        /// <summary>
        /// retrieve the id of the selected source object
        /// </summary>
        public int SourceObjectID
        {
            get
            {
                return this.mySrcCombo.SelectedID;
            }
            set
            {
                this.mySrcCombo.SelectedID = value;
            }
        }

        /// <summary>
        /// retrieve the id of the selected rubout object
        /// </summary>
        public int RuboutObjectID
        {
            get
            {
                return this.myRuboutObjectsCombo.SelectedID;
            }
            set
            {
                this.myRuboutObjectsCombo.SelectedID = value;
            }
        }

        /// <summary>
        /// Retrieves the primary tool
        /// </summary>
        public object PrimaryTool
        {
            // A selected but disabled tool is reported as null, so callers never receive a tool
            // that cannot be used.
            get
            {
                //SelectedItem returns null if 0.SelectedIndex and an empty combo is shown or null if "" is the text
                if (this.myPrimToolCombo.SelectedItem != null && myPrimToolCombo.GetItemEnabled(this.myPrimToolCombo.Items.IndexOf((ToolClass)this.myPrimToolCombo.SelectedItem)))
                {
                    return this.myPrimToolCombo.SelectedItem;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                myPrimToolCombo.SelectedItem = value;
            }
        }

        /// <summary>
        /// Retrieves or Set the index of the primary tool
        /// </summary>
        public int PrimaryToolIndex
        {
            get
            {
                return myPrimToolCombo.SelectedIndex;
            }
            set
            {
                // Values at or past the item count are ignored. Negative values are passed to the
                // combo as they are.
                if (value < myPrimToolCombo.Items.Count)
                {
                    myPrimToolCombo.SelectedIndex = value;
                }
            }
        }

        /// <summary>
        /// Retrieves the list of selected tools
        /// </summary>
        [Browsable(false)]
        public IList<ToolClass> SelectedTools
        {
            // Tools that are checked but disabled are left out, so the result can be shorter than
            // CheckedItems.
            get
            {
                List<ToolClass> result = new List<ToolClass>(myAvailableToolsList.CheckedItems.Count);
                foreach (object item in myAvailableToolsList.CheckedItems)
                {
                    if (myAvailableToolsList.GetItemEnabled(myAvailableToolsList.Items.IndexOf((item as ToolClass))))
                    {
                        result.Add(item as ToolClass);
                    }
                }
                return result;
            }
            set
            {
                // Every item is set explicitly, so a null value unchecks all tools. Each
                // SetItemChecked also goes through onAvailableToolChanged, so unchecking the
                // enabled primary tool is refused.
                for (int anIndex = 0; anIndex < this.myAvailableToolsList.Items.Count; ++anIndex)
                {
                    ToolClass aTool = myAvailableToolsList.Items[anIndex] as ToolClass;

                    bool aCheck = false;
                    if (value != null)
                    {
                        aCheck = value.Contains(aTool);
                    }

                    myAvailableToolsList.SetItemChecked(anIndex, aCheck);
                }
            }
        }

        /// <summary>
        /// Retrieves or sets the tolerance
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
        /// Retrieves or sets the primary width
        /// </summary>
        public double PrimaryWidth
        {
            get
            {
                return myPrimWidthSpn.Value;
            }
            set
            {
                myPrimWidthSpn.Value = value;
            }
        }

        /// <summary>
        /// Retrieves or sets the pads width
        /// </summary>
        public double PadsWidth
        {
            get
            {
                return myPadsWidthSpn.Value;
            }
            set
            {
                myPadsWidthSpn.Value = value;
            }
        }

        /// <summary>
        /// Retrieves or set the pads channels
        /// </summary>
        public int PadsChannels
        {
            get
            {
                // The spinner is configured as a non-negative integer, so this cast does not
                // truncate a user entry.
                return (int)myPadsChannels.Value;
            }
            set
            {
                myPadsChannels.Value = value;
            }
        }

        /// <summary>
        /// Retrieves or sets the flag isRemoveExisting
        /// </summary>
        public bool IsRemoveExisting
        {
            get
            {
                return this.myReplaceExistingToolpathChk.Checked;
            }
            set
            {
                this.myReplaceExistingToolpathChk.Checked = value;
            }
        }

        /// <summary>
        /// Retrieves or sets the flag isRemoveSpikes
        /// </summary>
        public bool IsRemoveSpikes
        {
            get
            {
                return this.mySpikesChk.Checked;
            }
            set
            {
                this.mySpikesChk.Checked = value;
            }
        }

        /// <summary>
        /// Retrieves or sets the flag isEnforceInsulation
        /// </summary>
        public bool IsEnforceInsulation
        {
            get
            {
                return this.myEnforceInsulationChk.Checked;
            }
            set
            {
                this.myEnforceInsulationChk.Checked = value;
            }
        }

        /// <summary>
        /// Retrieves or sets the flag innerIsolation
        /// </summary>
        public bool IsInnerInsulation
        {
            get
            {
                return this.myInnerIsoChk.Checked;
            }
            set
            {
                this.myInnerIsoChk.Checked = value;
            }
        }

        /// <summary>
        /// Retrieves or sets the flag isOptimizedInsulation
        /// </summary>
        public bool IsOptimizedInsulation
        {
            get
            {
                return this.myIsOptimized.Checked;
            }
            set
            {
                this.myIsOptimized.Checked = value;
            }
        }

        /// <summary>
        /// Retrieves or sets the falg isDesignRuleCheck
        /// </summary>
        public bool IsDesignRuleCheck
        {
            get
            {
                return this.myDesignRuleCheckChk.Checked;
            }
            set
            {
                this.myDesignRuleCheckChk.Checked = value;
            }
        }

        /// <summary>
        /// retrieves or sets the insulation mode
        /// </summary>
        public OperationTechDialog.InsulateMode InsulationMode
        {
            get
            {
                return myInsulateMethode;
            }
            set
            {
                // The event is raised only on a real change and carries the mode as its integer
                // value.
                if (myInsulateMethode != value)
                {
                    myInsulateMethode = value;

                    if (InsulateModeChanged != null)
                    {
                        InsulateModeChanged(this, new IdEventArgs((int)InsulationMode));
                    }
                }
            }
        }

        /// <summary>
        /// retrieves or sets the type of rubout
        /// </summary>
        public int RuboutStyle
        {
            get
            {
                return this.myRuboutTypeCombo.SelectedIndex;
            }
            set
            {
                this.myRuboutTypeCombo.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Set the flag, true if the machineparameterdialog is running.
        /// </summary>
        /// <param name="isRunning"></param>
        public void SetIsRunning(bool isRunning)
        {
            myRuboutTypeCombo.Enabled = !isRunning;
            myInnerIsoChk.Enabled = !isRunning;
            myTolSpn.Enabled= !isRunning;
            myDesignRuleCheckChk.Enabled = !isRunning;
            myIsOptimized.Enabled = !isRunning;
            myEnforceInsulationChk.Enabled = !isRunning;
            mySpikesChk.Enabled = !isRunning;
            myRuboutObjectsCombo.Enabled = !isRunning;
            myPadsWidthSpn.Enabled = !isRunning;
            myPrimWidthSpn.Enabled = !isRunning;
            myAvailableToolsList.Enabled = !isRunning;
            myPrimToolCombo.Enabled = !isRunning;
            mySrcCombo.Enabled = !isRunning;
            
        }

        /// <summary>
        /// Handles the onPrimaryToolChanged-event - routes the event of the selected item changed
        /// of the PrimaryToolCombo to the FormInsulate dialog.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void onPrimaryToolChanged(object theSender, System.EventArgs theArgs)
        {
            // With no subscriber the method returns here. In that case the available list is not
            // auto-checked and the pads width enabled state is not updated.
            if (this.PrimaryToolChanged == null)
            {
                return;
            }

            this.PrimaryToolChanged(this, new ObjectEventArgs(this.PrimaryTool));

            // PrimaryTool is null when nothing is selected or the selected tool is disabled.
            // Neither case changes the list or the pads width.
            if (this.PrimaryTool == null)
            {
                return;
            }

            if (myAvailableToolsList.Items.Contains(PrimaryTool))
            {
                int aIndex = myAvailableToolsList.Items.IndexOf(PrimaryTool);
                // The primary tool is always checked in the available list, and
                // onAvailableToolChanged then refuses to uncheck it.
                myAvailableToolsList.SetItemChecked(aIndex, true);
            }

            // Pads width is not used for laser tools, so the spinner is disabled for them.
            if (ToolTypeExtensions.IsLaserTool((PrimaryTool as ToolClass).Type))
            {
                myPadsWidthSpn.Enabled = false;
            }
            else
            {
                myPadsWidthSpn.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the onPadsWidthChanged-event - routes the event of the value changed
        /// of the PadsWidthSpn to the FormInsulate dialog.
        /// </summary>
        /// <param name="sender">The System object sending the event.</param>
        /// <param name="theArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void onPadsWidthChanged(object sender, System.EventArgs theArgs)
        {
            if (this.PadsWidthChanged != null)
            {
                this.PadsWidthChanged(sender, theArgs);
            }
        }

        /// <summary>
        /// Handles the onPadsChannelsChanged-event - routes the event of the value changed
        /// of the PadsChannelsSpn to the FormInsulate dialog.
        /// </summary>
        /// <param name="sender">The System object sending the event.</param>
        /// <param name="theArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void onPadsChannelsChanged(object sender, System.EventArgs theArgs)
        {
            if (this.PadsChannelsChanged != null)
            {
                this.PadsChannelsChanged(sender, theArgs);
            }
        }

        /// <summary>
        /// Handles the onAvailableToolChanged-event - routes the event of the state of the
        /// item changed of the AvailableToolsList to the FormInsulate dialog.
        /// </summary>
        /// <param name="theSender">The system object sending the event.</param>
        /// <param name="theArgs">The <see cref="System.Windows.Forms.ItemCheckEventArgs"/> instance containing the event data.</param>
        private void onAvailableToolChanged(object theSender, ItemCheckEventArgs theArgs)
        {
            // if the item checked, we are done, because only uncheck is needed
            if (theArgs.NewValue == CheckState.Checked)
            {
                return;
            }

            // the a selected object
            object aSelectedObject = myPrimToolCombo.SelectedItem;

            // get the index of the selected object
            int anIndex = this.myAvailableToolsList.Items.IndexOf(aSelectedObject);

            // if (null != PrimaryTool), compare the indices of the selected object and the item changed
            // if they're equal, set a new value to the item changed, because it is not allowed to uncheck the
            // item in the available tool list, which is equal to the (only one) selected primary tool
            if (PrimaryTool != null)
            {
                // The primary tool's own row cannot be unchecked while it is enabled. A disabled
                // primary yields a null PrimaryTool, so its row can still be cleared.
                if (anIndex == theArgs.Index)
                {
                    theArgs.NewValue = CheckState.Checked;
                }
            }
        }


        #region Insulation settings the panel keeps for the operation (no control of their own)
        private bool myExpandInsulatedLayers;
        private bool myShowVelocites;
        private bool myChipFeedLateralBoost;
        private bool myIsolationOffset;
        private double myToolZOffset;
        private int myNumberOfIdleCuts;
        private int myChipFeed;
        private int myDrillSpeed;
        private int myIsolationPasses;
        private double myIsolationOffsetWidth;
        public void SetExpandInsulatedLayers(bool theValue) { myExpandInsulatedLayers = theValue; }
        public bool GetExpandInsulatedLayers() { return myExpandInsulatedLayers; }
        public void SetShowVelocites(bool theValue) { myShowVelocites = theValue; }
        public bool GetShowVelocites() { return myShowVelocites; }
        public void SetChipFeedLateralBoost(bool theValue) { myChipFeedLateralBoost = theValue; }
        public bool GetChipFeedLateralBoost() { return myChipFeedLateralBoost; }
        public void SetIsolationOffset(bool theValue) { myIsolationOffset = theValue; }
        public bool GetIsolationOffset() { return myIsolationOffset; }
        public void SetToolZOffset(double theValue) { myToolZOffset = theValue; }
        public double GetToolZOffset() { return myToolZOffset; }
        public void SetNumberOfIdleCuts(int theValue) { myNumberOfIdleCuts = theValue; }
        public int GetNumberOfIdleCuts() { return myNumberOfIdleCuts; }
        public void SetChipFeed(int theValue) { myChipFeed = theValue; }
        public int GetChipFeed() { return myChipFeed; }
        public void SetDrillSpeed(int theValue) { myDrillSpeed = theValue; }
        public int GetDrillSpeed() { return myDrillSpeed; }
        public void SetIsolationPasses(int theValue) { myIsolationPasses = theValue; }
        public int GetIsolationPasses() { return myIsolationPasses; }
        public void SetIsolationOffsetWidth(double theValue) { myIsolationOffsetWidth = theValue; }
        public double GetIsolationOffsetWidth() { return myIsolationOffsetWidth; }
        public bool CreateMarginPass { get; set; }
        public bool DisableFillUnusedBoardMaterial { get; set; }
        public bool DoIsolationToolPath { get; set; }
        public int ApproachPosition { get; set; }
        public bool RepetitionExecute { get; set; }
        public bool VariableClearance { get; set; }
        public bool SmoothContours { get; set; }
        public int TabState { get; set; }
        #endregion
    }
}
