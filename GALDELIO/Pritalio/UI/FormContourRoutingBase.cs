/*
 * Holds the input controls for a contour routing operation: the source object, tool, break-out tab
 * position, gap, distance, tolerance, inside or outside side, and the replace-toolpath and
 * start-drill check boxes. The host fills the combos through InitSourceObjects and either
 * InitToolsObjects or UpdateToolsObjects, then reads and writes the values through the properties.
 * The tab combo's item index is turned into a BreakOutTabPosition by GetPositionIndex and
 * GetPositionValue, so their order must match BreakOutTabPositionList. Each time the control
 * becomes visible, the source and tab texts are translated again and the selected indices are
 * kept. SetIsRunning locks the inputs during a run, and the tool and tab selection changes are
 * passed on as ToolSelectedIndexChanged and RoutingTabPositionChanged.
 */
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;
    using CPro = GALDELIO.Core.UI.Common.CoreResources;

    /// <summary>
    /// Base class for the Contour Routing dialog for GALDELIO Pritalio.
    /// </summary>
    public partial class FormContourRoutingBase : UserControl, ISetIsRunning
    {
        #region Fields

        /// <summary>
        /// The translation keys of the break out tab positions.
        /// </summary>
        public static string[] BreakOutTabPositionList = new string[] { "", "", "", "", "", "" };

        private IContainer components = null;
        /// <summary>
        /// Starts as Undefined in the constructor. It changes only through the ContourRoutingMode
        /// setter, which also raises ContourRoutingModeChanged.
        /// </summary>
        private OperationTechDialog.ContourRoutingModes myRoutingMode;
        private TableLayoutPanel myOptionsPanel;
        private ControlObjectComboBox mySrcCombo;
        private CPro.Controls.CProComboBox myToolCombo;
        private CPro.Controls.CProComboBox myTabCombo;
        private CPro.Controls.CProNumericUpDown myGapSpn;
        private CPro.Controls.CProNumericUpDown myDistSpn;
        private CPro.Controls.CProNumericUpDown myTolSpn;
        private CPro.Controls.CProCheckBox myReplaceExistingToolpathChk;
        private CPro.Controls.CProLabel label2;
        private CPro.Controls.CProLabel label3;
        private CPro.Controls.CProLabel label4;
        private CPro.Controls.CProLabel label5;
        private CPro.Controls.CProLabel label6;
        private CPro.Controls.CProLabel label7;
        private CPro.Controls.CProRadioButton myInsideBtn;
        private CPro.Controls.CProRadioButton myOutsideBtn;
        private CPro.Controls.CProCheckBox myUseStartDrillsChk;
        /// <summary>
        /// The source objects last given to InitSourceObjects, kept so that OnVisibleChanged can
        /// rename them and add them again. It is null when the array passed in was not a
        /// BaseDescriptorObject array.
        /// </summary>
        private BaseDescriptorObject[] mySourceObjects;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormContourRoutingBase"/> class.
        /// </summary>
        public FormContourRoutingBase()
        {
            InitializeComponent();

            // The tab combo gets one translated entry per key, in list order, so item i matches
            // the position that GetPositionIndex maps to i.
            foreach (string aPosition in BreakOutTabPositionList)
            {
                myTabCombo.Items.Add(TranslationController.tr(aPosition, this));
            }

            // Index 0 exists here because the designer loads placeholder items into the source
            // combo before any real objects are set.
            mySrcCombo.SelectedIndex = 0;
            myTabCombo.SelectedIndex = 0;

            myRoutingMode = OperationTechDialog.ContourRoutingModes.Undefined;

            myInsideBtn.Font = CPro.CProFont.ConvertFont(myInsideBtn.Font);
            myOutsideBtn.Font = CPro.CProFont.ConvertFont(myOutsideBtn.Font);

            // Each time the control is shown, the combo texts are rebuilt in the current language.
            this.VisibleChanged += new EventHandler(OnVisibleChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is released here; base.Dispose releases the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles the VisibleChanged event of this control and translates the displayed texts.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            // Work is done only when the control becomes visible and is not being disposed; hiding
            // it changes nothing.
            if (!this.Visible || this.Disposing)
            {
                return;
            }

            // The index is saved before Clear, because clearing the items drops the selection.
            Int32 aSelectedIndex = mySrcCombo.SelectedIndex;
            // Any items added through AddSourceObject, or through InitSourceObjects with an array
            // that is not a BaseDescriptorObject array, are lost here. In that case
            // mySourceObjects holds nothing to add back, so the combo is left empty.
            mySrcCombo.Items.Clear();

            if ((mySourceObjects != null) && (mySourceObjects.Length > 0))
            {
                // At most the first three stored objects get translated names. Any objects past
                // the third keep the names they already have.
                mySourceObjects[0].Name = TranslationController.tr("", "");
                if (mySourceObjects.Length > 1)
                {
                    mySourceObjects[1].Name = TranslationController.tr("", "");
                }

                if (mySourceObjects.Length > 2)
                {
                    mySourceObjects[2].Name = TranslationController.tr("", "");
                }

                mySrcCombo.Items.AddRange(mySourceObjects);
                // The saved index is put back on the same object array, so the same entry stays
                // selected.
                mySrcCombo.SelectedIndex = aSelectedIndex;
            }

            // The tab list always has the same length, so the saved index is still valid after the
            // rebuild.
            aSelectedIndex = myTabCombo.SelectedIndex;
            myTabCombo.Items.Clear();

            foreach (string aPosition in BreakOutTabPositionList)
            {
                myTabCombo.Items.Add(TranslationController.tr(aPosition, this));
            }

            myTabCombo.SelectedIndex = aSelectedIndex;
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the contour routing mode changed.
        /// </summary>
        public event EventHandler<IdEventArgs> ContourRoutingModeChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the source ojects.
        /// </summary>
        /// <param name="theObjects">The source objects.</param>
        public void InitSourceObjects(object[] theObjects)
        {
            // The `as` cast keeps the array only if it really is a BaseDescriptorObject array;
            // otherwise null is stored and later visibility changes will not refill the source
            // combo.
            this.mySourceObjects = theObjects as BaseDescriptorObject[];

            mySrcCombo.Items.Clear();

            if ((theObjects != null) && (theObjects.Length > 0))
            {
                // The objects are added as given and the first one is selected. A null or empty
                // array leaves the source combo empty.
                mySrcCombo.Items.AddRange(theObjects);
                mySrcCombo.SelectedIndex = 0;
            }

            // The tab combo is rebuilt and reset to index 0, which is Center.
            myTabCombo.Items.Clear();

            foreach (string aPosition in BreakOutTabPositionList)
            {
                myTabCombo.Items.Add(TranslationController.tr(aPosition, this));
            }

            myTabCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds the source objects.
        /// </summary>
        /// <param name="theObject">The source object.</param>
        public void AddSourceObject(object theObject)
        {
            // The object goes at the front of the source combo but is not stored in
            // mySourceObjects, so it survives only until the next visibility rebuild.
            mySrcCombo.Items.Insert(0, theObject);
        }

        /// <summary>
        /// Set AvailableTools combo box
        /// </summary>
        /// <param name="theObjects">All available tools and are they enabled or disabled</param>
        public void SetAvailableTools(Dictionary<ToolClass, bool> theObjects)
        {
            foreach (KeyValuePair<ToolClass, bool> aTool in theObjects)
            {
                // Each tool's combo index is found with IndexOf, and the item is disabled when its
                // flag is false and enabled when it is true.
                this.myToolCombo.DisableItem(this.myToolCombo.Items.IndexOf(aTool.Key), !aTool.Value);
            }

            // Redraws the combo so the new enabled and disabled states are shown.
            this.myToolCombo.Refresh();
        }

        /// <summary>
        /// Update tool objects
        /// </summary>
        /// <param name="theObjects">objects for update</param>
        public void UpdateToolsObjects(List<ToolClass> theObjects, List<ToolClass> theDisableObjects)
        {
            // The current selection is remembered so it can be restored after the item list is
            // replaced.
            var aSelectedTool = myToolCombo.SelectedItem;

            myToolCombo.Items.Clear();
            // Disabled entries are stored by index, so they must be cleared along with the items
            // they point to.
            myToolCombo.DisabledItems.Clear();

            if ((theObjects != null) && (theObjects.Count > 0))
            {
                myToolCombo.Items.AddRange(theObjects.ToArray());

                if (aSelectedTool != null)
                {
                    // The previous tool is selected again if it is still offered; otherwise the
                    // first enabled tool is selected.
                    if (myToolCombo.Items.Contains(aSelectedTool))
                    {
                        myToolCombo.SelectedItem = aSelectedTool;
                    }
                    else
                    {
                        myToolCombo.SelectedIndex = 0;
                    }
                }
                else
                {
                    myToolCombo.SelectedIndex = 0;
                }

                if ((theDisableObjects != null) && (theDisableObjects.Count > 0))
                {
                    // Disabled tools are added after the enabled ones, and each new index is
                    // marked disabled. For example, 3 enabled and 2 disabled tools fill indices 0
                    // to 4, and indices 3 and 4 are marked. When theObjects is null or empty, the
                    // disabled tools are not added either.
                    int aCount = myToolCombo.Items.Count;
                    myToolCombo.Items.AddRange(theDisableObjects.ToArray());

                    while (aCount != myToolCombo.Items.Count)
                    {
                        myToolCombo.DisabledItems.Add(aCount++);
                    }
                }
            }
        }

        /// <summary>
        /// Inits the tools objects.
        /// </summary>
        /// <param name="theObjects">The tools objects.</param>
        /// <param name="theIndex">Index of the selected tool.</param>
        public void InitToolsObjects(Dictionary<ToolClass, bool> theObjects, int theIndex)
        {
            myToolCombo.Items.Clear();

            if ((theObjects != null) && (theObjects.Count > 0))
            {
                List<ToolClass> aToolsList = new List<ToolClass>();
                // The tools are listed in the dictionary's order, so a combo index means a
                // position in that order.
                aToolsList.AddRange(theObjects.Keys);

                myToolCombo.Items.AddRange(aToolsList.ToArray());

                // Uses the same dictionary to disable each tool whose flag is false.
                SetAvailableTools(theObjects);

                // An index out of range falls back to the first tool; for example, with 4 tools,
                // theIndex 6 or -1 becomes 0.
                if ((theIndex < 0) || (theIndex >= myToolCombo.Items.Count))
                {
                    theIndex = 0;
                }

                myToolCombo.SelectedIndex = theIndex;
            }
        }

        /// <summary>
        /// Gets the positions index.
        /// </summary>
        /// <param name="thePosition">The position.</param>
        /// <returns></returns>
        public static Int32 GetPositionIndex(BreakOutTabPosition thePosition)
        {
            // The index order must match BreakOutTabPositionList and the tab combo items. Any
            // value not listed gives -1, which clears the tab selection when used by TabPosition.
            Int32 theIndex = 0;

            switch (thePosition)
            {
                case BreakOutTabPosition.Center: theIndex = 0; break;
                case BreakOutTabPosition.Automatic: theIndex = 1; break;
                case BreakOutTabPosition.CornersAndSides: theIndex = 2; break;
                case BreakOutTabPosition.Edges: theIndex = 3; break;
                case BreakOutTabPosition.Corners: theIndex = 4; break;
                case BreakOutTabPosition.Manual: theIndex = 5; break;
                default: theIndex = -1; break;
            }

            return theIndex;
        }

        /// <summary>
        /// Gets the positions index.
        /// </summary>
        /// <param name="theIndex">Index of the position.</param>
        public static BreakOutTabPosition GetPositionValue(Int32 theIndex)
        {
            // This reverses GetPositionIndex. Any index outside 0 to 5, including -1 when nothing
            // is selected, reads back as Center.
            BreakOutTabPosition thePosition = BreakOutTabPosition.Center;

            switch (theIndex)
            {
                case 0: thePosition = BreakOutTabPosition.Center; break;
                case 1: thePosition = BreakOutTabPosition.Automatic; break;
                case 2: thePosition = BreakOutTabPosition.CornersAndSides; break;
                case 3: thePosition = BreakOutTabPosition.Edges; break;
                case 4: thePosition = BreakOutTabPosition.Corners; break;
                case 5: thePosition = BreakOutTabPosition.Manual; break;
                default: thePosition = BreakOutTabPosition.Center; break;
            }

            return thePosition;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected source object ID.
        /// </summary>
        /// <value>The source object ID.</value>
        public Int32 SourceObjectID
        {
            // The source object ID is read from and written to the source combo's SelectedID.
            get { return this.mySrcCombo.SelectedID; }
            set { this.mySrcCombo.SelectedID = value; }
        }

        /// <summary>
        /// Gets or sets the selected tool.
        /// </summary>
        /// <value>The selected tool.</value>
        public object Tool
        {
            get { return myToolCombo.SelectedItem; }
            set { this.myToolCombo.SelectedItem = value; }
        }

        /// <summary>
        /// Gets or sets the index of the selected tool.
        /// </summary>
        /// <value>The index of the tool.</value>
        public Int32 ToolIndex
        {
            get { return this.myToolCombo.SelectedIndex; }
            set
            {
                // Only the upper bound is checked; a value at or past the item count is ignored
                // with no error.
                if (value < this.myToolCombo.Items.Count)
                {
                    this.myToolCombo.SelectedIndex = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the position of the tabs.
        /// </summary>
        /// <value>The position.</value>
        public BreakOutTabPosition TabPosition
        {
            // The combo index is turned into a position, so an empty selection reads as Center.
            get { return GetPositionValue(this.myTabCombo.SelectedIndex); }
            set
            {
                // Setting a value not in the mapping gives index -1, which clears the combo
                // selection.
                this.myTabCombo.SelectedIndex = GetPositionIndex(value);

                // The gap and distance inputs are turned on or off only here. Picking Manual in
                // the combo itself only raises RoutingTabPositionChanged, so the host must set
                // this property for the enabled state to follow.
                if (value == BreakOutTabPosition.Manual)
                {
                    this.myGapSpn.Enabled = false;
                    this.myDistSpn.Enabled = false;
                }
                else
                {
                    this.myGapSpn.Enabled = true;
                    this.myDistSpn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the tabs  distance value.
        /// </summary>
        /// <value>The big distance  value.</value>
        public double Distance
        {
            get { return this.myDistSpn.Value; }
            set { this.myDistSpn.Value = value; }
        }

        /// <summary>
        /// Gets or sets the gap width.
        /// </summary>
        /// <value>The gap width.</value>
        public double GapWidth
        {
            get { return this.myGapSpn.Value; }
            set { this.myGapSpn.Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is inside.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is inside; otherwise, <c>false</c>.
        /// </value>
        public bool IsInside
        {
            // Only the inside button is read, so false means the outside button is selected.
            get { return this.myInsideBtn.Checked; }
            set
            {
                // Both buttons are set directly so that exactly one of them ends up checked.
                myInsideBtn.Checked = value;
                myOutsideBtn.Checked = !value;
            }
        }

        /// <summary>
        /// Gets or sets the tolerance.
        /// </summary>
        /// <value>The tolerance.</value>
        public double Tolerance
        {
            get { return this.myTolSpn.Value; }
            set { this.myTolSpn.Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is remove existing toolpaths.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is remove existing; otherwise, <c>false</c>.
        /// </value>
        public bool IsRemoveExisting
        {
            get { return this.myReplaceExistingToolpathChk.Checked; }
            set { this.myReplaceExistingToolpathChk.Checked = value; }
        }

        /// <summary>
        /// Sets the is running.
        /// </summary>
        /// <param name="isRunning">if set to <c>true</c> [is running].</param>
        public void SetIsRunning(bool isRunning)
        {
            // Locks the source, tool, tab, tolerance and side inputs while a run is in progress.
            // The replace-toolpath and start-drill check boxes keep their current state.
            this.myToolCombo.Enabled = !isRunning;
            this.mySrcCombo.Enabled = !isRunning;
            this.myTabCombo.Enabled = !isRunning;
            this.myTolSpn.Enabled = !isRunning;
            this.myInsideBtn.Enabled = !isRunning;
            this.myOutsideBtn.Enabled = !isRunning;

            // Index 5 is Manual, as mapped by GetPositionIndex. When not running in Manual mode,
            // gap and distance stay disabled; in every other case they follow !isRunning.
            if ((myTabCombo.SelectedIndex == 5) && !isRunning)
            {
                myGapSpn.Enabled = isRunning;
                this.myDistSpn.Enabled = isRunning;
                return;
            }

            myGapSpn.Enabled = !isRunning;
            this.myDistSpn.Enabled = !isRunning;
        }

        /// <summary>
        /// Gets or sets the contour routing mode.
        /// </summary>
        /// <value>The contour routing mode.</value>
        public OperationTechDialog.ContourRoutingModes ContourRoutingMode
        {
            get { return myRoutingMode; }
            set
            {
                this.myRoutingMode = value;
                // The event is raised on every set, even when the value does not change. Its id is
                // the mode cast to an integer.
                if (ContourRoutingModeChanged != null) { ContourRoutingModeChanged(this, new IdEventArgs((Int32)myRoutingMode)); }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the start drill should be used.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the start drill should be used; otherwise, <c>false</c>.
        /// </value>
        public bool IsUseStartDrill
        {
            get
            {
                return myUseStartDrillsChk.Checked;
            }
            set
            {
                myUseStartDrillsChk.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the "use drill" checkbox as enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the use drill checkbox should be shown as enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsUseStartDrillEnable
        {
            get
            {
                return myUseStartDrillsChk.Enabled;
            }
            set
            {
                myUseStartDrillsChk.Enabled = value;
            }
        }

        #endregion

        /// <summary>
        /// Occurs when the tool selected index changed.
        /// </summary>
        public event EventHandler ToolSelectedIndexChanged;

        /// <summary>
        /// Handles the SelectedIndexChanged event of the myToolCombo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void onToolSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ToolSelectedIndexChanged != null)
            {
                // The combo is passed on as the sender, not this control.
                ToolSelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Occurs when the routing tab position changed.
        /// </summary>
        public event EventHandler<IdEventArgs> RoutingTabPositionChanged;

        /// <summary>
        /// Handles the SelectedIndexChanged event of the myTabCombo control.
        /// </summary>
        /// <param name="theSender">The source of the event.</param>
        /// <param name="theArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void onRoutingTabPositionChanged(object theSender, EventArgs theArgs)
        {
            if (RoutingTabPositionChanged != null)
            {
                // The id is the raw combo index; callers can turn it into a position with
                // GetPositionValue.
                RoutingTabPositionChanged(theSender, new IdEventArgs(this.myTabCombo.SelectedIndex));
            }
        }

        /// <summary>
        /// Selects the applicable tool.
        /// </summary>
        /// <param name="theToolsList">The tools list.</param>
        /// <param name="theDefaultTool">The default tool.</param>
        public void SelectApplicableTool(IList<ToolClass> theToolsList, ToolClass theDefaultTool)
        {
            // A default tool always wins and is selected directly, even if it is not in
            // theToolsList.
            if (theDefaultTool != null)
            {
                this.Tool = theDefaultTool;
                return;
            }

            // The selection changes only when the current tool is not in the list. A null
            // selection is not in the list either, so the search still runs in that case.
            if ((theToolsList != null) && (theToolsList.Count > 0) && !theToolsList.Contains(this.Tool as ToolClass))
            {
                // The first combo item, in combo order, that is also in the list is selected. If
                // no item matches, the selection stays as it was.
                foreach (object aTool in this.myToolCombo.Items)
                {
                    if (theToolsList.Contains(aTool as ToolClass))
                    {
                        Tool = aTool;
                        break;
                    }
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.myOptionsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new CPro.Controls.CProLabel();
            this.label3 = new CPro.Controls.CProLabel();
            this.label4 = new CPro.Controls.CProLabel();
            this.label5 = new CPro.Controls.CProLabel();
            this.label6 = new CPro.Controls.CProLabel();
            this.label7 = new CPro.Controls.CProLabel();
            this.mySrcCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
            this.myToolCombo = new CPro.Controls.CProComboBox();
            this.myTabCombo = new CPro.Controls.CProComboBox();
            this.myGapSpn = new CPro.Controls.CProNumericUpDown();
            this.myDistSpn = new CPro.Controls.CProNumericUpDown();
            this.myTolSpn = new CPro.Controls.CProNumericUpDown();
            this.myReplaceExistingToolpathChk = new CPro.Controls.CProCheckBox();
            this.myInsideBtn = new CPro.Controls.CProRadioButton();
            this.myOutsideBtn = new CPro.Controls.CProRadioButton();
            this.myUseStartDrillsChk = new CPro.Controls.CProCheckBox();
            this.myOptionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myGapSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myDistSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myTolSpn)).BeginInit();
            this.SuspendLayout();
            // 
            // myOptionsPanel
            // 
            this.myOptionsPanel.AutoSize = true;
            this.myOptionsPanel.ColumnCount = 4;
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myOptionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myOptionsPanel.Controls.Add(this.label2, 1, 0);
            this.myOptionsPanel.Controls.Add(this.label3, 1, 1);
            this.myOptionsPanel.Controls.Add(this.label4, 1, 2);
            this.myOptionsPanel.Controls.Add(this.label5, 1, 3);
            this.myOptionsPanel.Controls.Add(this.label6, 1, 4);
            this.myOptionsPanel.Controls.Add(this.label7, 1, 5);
            this.myOptionsPanel.Controls.Add(this.mySrcCombo, 2, 0);
            this.myOptionsPanel.Controls.Add(this.myToolCombo, 2, 1);
            this.myOptionsPanel.Controls.Add(this.myTabCombo, 2, 2);
            this.myOptionsPanel.Controls.Add(this.myGapSpn, 2, 3);
            this.myOptionsPanel.Controls.Add(this.myDistSpn, 2, 4);
            this.myOptionsPanel.Controls.Add(this.myTolSpn, 2, 5);
            this.myOptionsPanel.Controls.Add(this.myReplaceExistingToolpathChk, 2, 6);
            this.myOptionsPanel.Controls.Add(this.myInsideBtn, 0, 0);
            this.myOptionsPanel.Controls.Add(this.myOutsideBtn, 0, 1);
            this.myOptionsPanel.Controls.Add(this.myUseStartDrillsChk, 2, 7);
            this.myOptionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myOptionsPanel.Location = new System.Drawing.Point(0, 0);
            this.myOptionsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myOptionsPanel.Name = "myOptionsPanel";
            this.myOptionsPanel.RowCount = 8;
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myOptionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.myOptionsPanel.Size = new System.Drawing.Size(491, 236);
            this.myOptionsPanel.TabIndex = 66;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("", 9F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.IsLocalizable = true;
            this.label2.LabelType = CPro.Controls.LabelType.Normal;
            this.label2.Location = new System.Drawing.Point(111, 7);
            this.label2.LocKey = "";
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "";
            this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label2.UseScrollBar = false;
            this.label2.VisualTheme = CPro.StyleTheme.Light;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("", 9F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.IsLocalizable = true;
            this.label3.LabelType = CPro.Controls.LabelType.Normal;
            this.label3.Location = new System.Drawing.Point(111, 37);
            this.label3.LocKey = "";
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "";
            this.label3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label3.UseScrollBar = false;
            this.label3.VisualTheme = CPro.StyleTheme.Light;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("", 9F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.IsLocalizable = true;
            this.label4.LabelType = CPro.Controls.LabelType.Normal;
            this.label4.Location = new System.Drawing.Point(111, 67);
            this.label4.LocKey = "";
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "";
            this.label4.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label4.UseScrollBar = false;
            this.label4.VisualTheme = CPro.StyleTheme.Light;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("", 9F);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.IsLocalizable = true;
            this.label5.LabelType = CPro.Controls.LabelType.Normal;
            this.label5.Location = new System.Drawing.Point(111, 96);
            this.label5.LocKey = "";
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 15);
            this.label5.TabIndex = 8;
            this.label5.Text = "";
            this.label5.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label5.UseScrollBar = false;
            this.label5.VisualTheme = CPro.StyleTheme.Light;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("", 9F);
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.IsLocalizable = true;
            this.label6.LabelType = CPro.Controls.LabelType.Normal;
            this.label6.Location = new System.Drawing.Point(111, 124);
            this.label6.LocKey = "";
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 15);
            this.label6.TabIndex = 10;
            this.label6.Text = "";
            this.label6.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label6.UseScrollBar = false;
            this.label6.VisualTheme = CPro.StyleTheme.Light;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("", 9F);
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.IsLocalizable = true;
            this.label7.LabelType = CPro.Controls.LabelType.Normal;
            this.label7.Location = new System.Drawing.Point(111, 152);
            this.label7.LocKey = "";
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(97, 15);
            this.label7.TabIndex = 12;
            this.label7.Text = "";
            this.label7.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label7.UseScrollBar = false;
            this.label7.VisualTheme = CPro.StyleTheme.Light;
            // 
            // mySrcCombo
            // 
            this.mySrcCombo.BackColor = System.Drawing.Color.White;
            this.myOptionsPanel.SetColumnSpan(this.mySrcCombo, 2);
            this.mySrcCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySrcCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mySrcCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mySrcCombo.Font = new System.Drawing.Font("", 9F);
            this.mySrcCombo.ForeColor = System.Drawing.Color.Black;
            this.mySrcCombo.FormattingEnabled = true;
            this.mySrcCombo.Items.AddRange(new object[] {
            "",
            "",
            "",
            ""});
            this.mySrcCombo.Location = new System.Drawing.Point(214, 3);
            this.mySrcCombo.Name = "mySrcCombo";
            this.mySrcCombo.SelectedID = -1;
            this.mySrcCombo.Size = new System.Drawing.Size(274, 24);
            this.mySrcCombo.TabIndex = 3;
            this.mySrcCombo.VisualTheme = CPro.StyleTheme.Light;
            // 
            // myToolCombo
            // 
            this.myToolCombo.BackColor = System.Drawing.Color.White;
            this.myOptionsPanel.SetColumnSpan(this.myToolCombo, 2);
            this.myToolCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myToolCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myToolCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myToolCombo.Font = new System.Drawing.Font("", 9F);
            this.myToolCombo.ForeColor = System.Drawing.Color.Black;
            this.myToolCombo.FormattingEnabled = true;
            this.myToolCombo.Location = new System.Drawing.Point(214, 33);
            this.myToolCombo.Name = "myToolCombo";
            this.myToolCombo.Size = new System.Drawing.Size(274, 24);
            this.myToolCombo.TabIndex = 5;
            this.myToolCombo.VisualTheme = CPro.StyleTheme.Light;
            this.myToolCombo.SelectedIndexChanged += new System.EventHandler(this.onToolSelectedIndexChanged);
            // 
            // myTabCombo
            // 
            this.myTabCombo.BackColor = System.Drawing.Color.White;
            this.myOptionsPanel.SetColumnSpan(this.myTabCombo, 2);
            this.myTabCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTabCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myTabCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myTabCombo.Font = new System.Drawing.Font("", 9F);
            this.myTabCombo.ForeColor = System.Drawing.Color.Black;
            this.myTabCombo.FormattingEnabled = true;
            this.myTabCombo.Location = new System.Drawing.Point(214, 63);
            this.myTabCombo.Name = "myTabCombo";
            this.myTabCombo.Size = new System.Drawing.Size(274, 24);
            this.myTabCombo.TabIndex = 7;
            this.myTabCombo.VisualTheme = CPro.StyleTheme.Light;
            this.myTabCombo.SelectedIndexChanged += new System.EventHandler(this.onRoutingTabPositionChanged);
            // 
            // myGapSpn
            // 
            this.myGapSpn.BackColor = System.Drawing.Color.White;
            this.myGapSpn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myGapSpn.Font = new System.Drawing.Font("", 9F);
            this.myGapSpn.ForeColor = System.Drawing.Color.Black;
            this.myGapSpn.Increment = 0D;
            this.myGapSpn.Location = new System.Drawing.Point(214, 93);
            this.myGapSpn.Maximum = 1000000D;
            this.myGapSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myGapSpn.Minimum = 0D;
            this.myGapSpn.Name = "myGapSpn";
            this.myGapSpn.Size = new System.Drawing.Size(139, 22);
            this.myGapSpn.TabIndex = 9;
            this.myGapSpn.UserValue = 1D;
            this.myGapSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Positive;
            // 
            // myDistSpn
            // 
            this.myDistSpn.BackColor = System.Drawing.Color.White;
            this.myDistSpn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myDistSpn.Font = new System.Drawing.Font("", 9F);
            this.myDistSpn.ForeColor = System.Drawing.Color.Black;
            this.myDistSpn.Increment = 0D;
            this.myDistSpn.Location = new System.Drawing.Point(214, 121);
            this.myDistSpn.Maximum = 1000000D;
            this.myDistSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myDistSpn.Minimum = 0D;
            this.myDistSpn.Name = "myDistSpn";
            this.myDistSpn.Size = new System.Drawing.Size(139, 22);
            this.myDistSpn.TabIndex = 11;
            this.myDistSpn.UserValue = 50D;
            this.myDistSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Positive;
            // 
            // myTolSpn
            // 
            this.myTolSpn.BackColor = System.Drawing.Color.White;
            this.myTolSpn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTolSpn.Font = new System.Drawing.Font("", 9F);
            this.myTolSpn.ForeColor = System.Drawing.Color.Black;
            this.myTolSpn.Increment = 0D;
            this.myTolSpn.Location = new System.Drawing.Point(214, 149);
            this.myTolSpn.Maximum = 0.1D;
            this.myTolSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myTolSpn.Minimum = 0.001D;
            this.myTolSpn.Name = "myTolSpn";
            this.myTolSpn.Size = new System.Drawing.Size(139, 22);
            this.myTolSpn.TabIndex = 13;
            this.myTolSpn.UserValue = 0.001D;
            this.myTolSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.PositiveNonZero;
            // 
            // myReplaceExistingToolpathChk
            // 
            this.myReplaceExistingToolpathChk.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.myReplaceExistingToolpathChk.AutoSize = true;
            this.myReplaceExistingToolpathChk.BackColor = System.Drawing.Color.Transparent;
            this.myReplaceExistingToolpathChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myReplaceExistingToolpathChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myReplaceExistingToolpathChk.Checked = true;
            this.myReplaceExistingToolpathChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.myOptionsPanel.SetColumnSpan(this.myReplaceExistingToolpathChk, 2);
            this.myReplaceExistingToolpathChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myReplaceExistingToolpathChk.Font = new System.Drawing.Font("", 9F);
            this.myReplaceExistingToolpathChk.ForeColor = System.Drawing.Color.Black;
            this.myReplaceExistingToolpathChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myReplaceExistingToolpathChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myReplaceExistingToolpathChk.Location = new System.Drawing.Point(214, 177);
            this.myReplaceExistingToolpathChk.LocKey = "";
            this.myReplaceExistingToolpathChk.Name = "myReplaceExistingToolpathChk";
            this.myReplaceExistingToolpathChk.Size = new System.Drawing.Size(222, 25);
            this.myReplaceExistingToolpathChk.TabIndex = 14;
            this.myReplaceExistingToolpathChk.Text = "";
            this.myReplaceExistingToolpathChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myReplaceExistingToolpathChk.UseVisualStyleBackColor = false;
            this.myReplaceExistingToolpathChk.VisualTheme = CPro.StyleTheme.Light;
            // 
            // myInsideBtn
            // 
            this.myInsideBtn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.myInsideBtn.AutoSize = true;
            this.myInsideBtn.BackColor = System.Drawing.Color.Transparent;
            this.myInsideBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myInsideBtn.Font = new System.Drawing.Font("", 9F);
            this.myInsideBtn.ForeColor = System.Drawing.Color.Black;
            this.myInsideBtn.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myInsideBtn.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myInsideBtn.IsLocalizable = true;
            this.myInsideBtn.Location = new System.Drawing.Point(3, 4);
            this.myInsideBtn.LocKey = "";
            this.myInsideBtn.Name = "myInsideBtn";
            this.myInsideBtn.Size = new System.Drawing.Size(102, 21);
            this.myInsideBtn.TabIndex = 0;
            this.myInsideBtn.TabStop = true;
            this.myInsideBtn.Text = "";
            this.myInsideBtn.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myInsideBtn.UseVisualStyleBackColor = false;
            this.myInsideBtn.VisualTheme = CPro.StyleTheme.Light;
            // 
            // myOutsideBtn
            // 
            this.myOutsideBtn.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.myOutsideBtn.AutoSize = true;
            this.myOutsideBtn.BackColor = System.Drawing.Color.Transparent;
            this.myOutsideBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myOutsideBtn.Font = new System.Drawing.Font("", 9F);
            this.myOutsideBtn.ForeColor = System.Drawing.Color.Black;
            this.myOutsideBtn.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myOutsideBtn.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myOutsideBtn.IsLocalizable = true;
            this.myOutsideBtn.Location = new System.Drawing.Point(3, 34);
            this.myOutsideBtn.LocKey = "";
            this.myOutsideBtn.Name = "myOutsideBtn";
            this.myOutsideBtn.Size = new System.Drawing.Size(102, 21);
            this.myOutsideBtn.TabIndex = 1;
            this.myOutsideBtn.TabStop = true;
            this.myOutsideBtn.Text = "";
            this.myOutsideBtn.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myOutsideBtn.UseVisualStyleBackColor = false;
            this.myOutsideBtn.VisualTheme = CPro.StyleTheme.Light;
            // 
            // myUseStartDrillsChk
            // 
            this.myUseStartDrillsChk.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.myUseStartDrillsChk.AutoSize = true;
            this.myUseStartDrillsChk.BackColor = System.Drawing.Color.Transparent;
            this.myUseStartDrillsChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myUseStartDrillsChk.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myUseStartDrillsChk.Checked = true;
            this.myUseStartDrillsChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.myOptionsPanel.SetColumnSpan(this.myUseStartDrillsChk, 2);
            this.myUseStartDrillsChk.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myUseStartDrillsChk.Font = new System.Drawing.Font("", 9F);
            this.myUseStartDrillsChk.ForeColor = System.Drawing.Color.Black;
            this.myUseStartDrillsChk.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myUseStartDrillsChk.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myUseStartDrillsChk.Location = new System.Drawing.Point(214, 208);
            this.myUseStartDrillsChk.LocKey = "";
            this.myUseStartDrillsChk.Name = "myUseStartDrillsChk";
            this.myUseStartDrillsChk.Size = new System.Drawing.Size(154, 25);
            this.myUseStartDrillsChk.TabIndex = 15;
            this.myUseStartDrillsChk.Text = "";
            this.myUseStartDrillsChk.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myUseStartDrillsChk.UseVisualStyleBackColor = false;
            this.myUseStartDrillsChk.VisualTheme = CPro.StyleTheme.Light;
            // 
            // FormContourRoutingBase
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.myOptionsPanel);
            this.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "FormContourRoutingBase";
            this.Size = new System.Drawing.Size(491, 236);
            this.myOptionsPanel.ResumeLayout(false);
            this.myOptionsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myGapSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myDistSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myTolSpn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Embedding in the technology dialog
        /// <summary>
        /// Shows or hides the panel's own options that the technology dialog sets itself (replacing
        /// existing toolpaths).
        /// </summary>
        public void SetVisibilityFlags(bool theVisible)
        {
            // This is the only control whose visibility is set here. Its checked state is still
            // read through IsRemoveExisting while it is hidden.
            myReplaceExistingToolpathChk.Visible = theVisible;
        }
        #endregion
    }
}
