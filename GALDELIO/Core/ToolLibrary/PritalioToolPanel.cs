/*
 * Shows the selected tool or task as a fixed-size picture, a description label and a task group
 * inside a three-row table that fills the inherited main panel. SetSelectedTask and
 * SetSelectedTool switch the table between two layouts: an empty one, with the picture and task
 * group hidden and rows 0 and 2 at 50% each, and a filled one, with row 0 at 150 pixels and row 2
 * auto-sized. For a valid task, SetSelectedTask unhooks and disposes the previous task control and
 * builds a new one through CreateTaskControl. It then re-raises that control's TaskChanged events
 * as this panel's own. UpdateToolInfomation builds the description text and formats diameters in
 * the user's length unit. LocalizeObject re-applies the selected task after translating, so the
 * task control is rebuilt.
 */
namespace GALDELIO.Core.ToolLibrary {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
    using System.Reflection;
    using System.ComponentModel;

	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;

    using GALDELIO.Core.UI.Common.CoreResources.Controls;
	using GALDELIO.Core.UI.Common.CoreResources;
	using GALDELIO.Core.Utility;

	using GALDELIO.Core.ToolLibrary.Events;

	/// <summary>
    /// PritaLio ToolPanel
	/// </summary>
    public class PritalioToolPanel : ToolPanel, ILocalizable{
		#region Member Declaration

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Single column with the picture in row 0, the description in row 1 and the task group in
        /// row 2; SetSelectedTask and SetSelectedTool replace RowStyles[0] and RowStyles[2] by
        /// index, so this row order must stay.
        /// </summary>
        private TableLayoutPanel myToolInfoTable;
        protected Panel myToolPicturePanel;
        protected CProLabel myToolDescription;
        protected Panel myTaskPanel;
        protected CProGroupBox myTaskInfoGB;

        /// <summary>
        /// Lists of property names that TaskProperties picks by tool type and CreateTaskControl
        /// hands to the editable GeneralTaskControl.
        /// </summary>
        private String[] myNormalProperties;
        private String[] myDrillProperties;
        private String[] myDispenseProperties;
        private String[] myLaserProperties;
        private String[] myProtoWeldLaserProperties;

        //////////////////////////////////////////////////
        //Prepare Localization of Controlls
        private string myLocKey = null;
        /// <summary>
        /// Starts false, so LocalizeObject translates neither Text nor the description label until
        /// this is set, but it still re-applies the selected task.
        /// </summary>
        private bool myLocalizable = false;
        //ENDE Prepare Localization of Controlls
        //////////////////////////////////////////////////

		#endregion

		#region Object LifeCycle/Entry/Exit

        /// <summary>
        /// Builds the panel; the property lists name the task parameters that the editable grid
        /// shows for each kind of tool.
        /// </summary>
        public PritalioToolPanel() {
            // Nothing in InitializeComponent reads the property arrays, so filling them afterwards
            // is fine.
            InitializeComponent();
            // Default list, returned by TaskProperties for every tool type that has no case of its
            // own.
            myNormalProperties = new[] { "FeedSpeed", "RotationSpeed", "ZSpeed", "ZPenetrationOffset", "MaxPenetrationDepth", "MaxLifeCycle" };
            myDrillProperties = new[] { "RotationSpeed", "ZSpeed", "HeadDownTime", "ZPenetrationOffset", "MaxLifeCycle" };
            myDispenseProperties = new[] { "MinTemperature", "MaxTemperature", "DispenseTime", "Pressure", "DispenceDistance" };
            myLaserProperties = new[] { "LaserPower", "LaserOnDelay", "LaserOffDelay", "Repetition", "RepetitionSpeed1", "RepetitionSpeed2", "RepetitionSpeed3", "LaserEnergyOffset", "LaserGain" };
            myProtoWeldLaserProperties = new[] { "LaserPower", "LaserOnDelay", "LaserOffDelay", "Repetition" };
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Row 1 is 56 pixels because the description label is fixed at 50 pixels high with a
        /// margin of 3 on each side (50 + 3 + 3). Row 0's 150 pixels matches the picture panel's
        /// fixed 340 x 150 size.
        /// </summary>
        private void InitializeComponent() {
            this.myToolInfoTable = new TableLayoutPanel();
            this.myToolDescription = new CProLabel();
            this.myToolPicturePanel = new Panel();
            this.myTaskInfoGB = new CProGroupBox();
            this.myTaskPanel = new Panel();
            this.myMainPanel.SuspendLayout();
            this.myToolInfoTable.SuspendLayout();
            this.myTaskInfoGB.SuspendLayout();
            this.SuspendLayout();
            //
            // myMainPanel
            //
            this.myMainPanel.Controls.Add(this.myToolInfoTable);
            this.myMainPanel.Size = new System.Drawing.Size(348, 427);
            //
            // myToolInfoTable
            //
            this.myToolInfoTable.BackColor = Color.Transparent;
            this.myToolInfoTable.ColumnCount = 1;
            this.myToolInfoTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.myToolInfoTable.Controls.Add(this.myToolDescription, 0, 1);
            this.myToolInfoTable.Controls.Add(this.myToolPicturePanel, 0, 0);
            this.myToolInfoTable.Controls.Add(this.myTaskInfoGB, 0, 2);
            this.myToolInfoTable.Dock = DockStyle.Fill;
            this.myToolInfoTable.Location = new System.Drawing.Point(3, 3);
            this.myToolInfoTable.Name = "myToolInfoTable";
            this.myToolInfoTable.RowCount = 3;
            this.myToolInfoTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 150F));
            this.myToolInfoTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 56F));
            this.myToolInfoTable.RowStyles.Add(new RowStyle());
            this.myToolInfoTable.Size = new System.Drawing.Size(342, 421);
            this.myToolInfoTable.TabIndex = 2;
            //
            // myToolDescription
            //
            this.myToolDescription.BackColor = Color.Transparent;
            this.myToolDescription.Dock = DockStyle.Fill;
            this.myToolDescription.Font = new Font("Microsoft Sans Serif", 9.0F);
            this.myToolDescription.ForeColor = Color.Black;
            this.myToolDescription.LabelType = LabelType.Standard;
            this.myToolDescription.Location = new System.Drawing.Point(3, 153);
            this.myToolDescription.Margin = new Padding(3);
            this.myToolDescription.MaximumSize = new System.Drawing.Size(800, 50);
            this.myToolDescription.MinimumSize = new System.Drawing.Size(340, 50);
            this.myToolDescription.Name = "myToolDescription";
            this.myToolDescription.Size = new System.Drawing.Size(340, 50);
            this.myToolDescription.TabIndex = 4;
            this.myToolDescription.Text = "";
            this.myToolDescription.TextAlign = ContentAlignment.MiddleCenter;
            this.myToolDescription.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myToolDescription.UseScrollBar = false;
            this.myToolDescription.VisualTheme = StyleTheme.None;
            //
            // myToolPicturePanel
            //
            this.myToolPicturePanel.Anchor = AnchorStyles.Top;
            this.myToolPicturePanel.BackgroundImageLayout = ImageLayout.Center;
            this.myToolPicturePanel.Location = new System.Drawing.Point(1, 0);
            this.myToolPicturePanel.Margin = new Padding(0);
            this.myToolPicturePanel.MaximumSize = new System.Drawing.Size(340, 150);
            this.myToolPicturePanel.MinimumSize = new System.Drawing.Size(340, 150);
            this.myToolPicturePanel.Name = "myToolPicturePanel";
            this.myToolPicturePanel.Size = new System.Drawing.Size(340, 150);
            this.myToolPicturePanel.TabIndex = 3;
            //
            // myTaskInfoGB
            //
            this.myTaskInfoGB.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
            this.myTaskInfoGB.AutoSize = true;
            this.myTaskInfoGB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myTaskInfoGB.BackColor = Color.Transparent;
            this.myTaskInfoGB.BorderColor = Color.FromArgb(165, 165, 165);
            this.myTaskInfoGB.Controls.Add(this.myTaskPanel);
            this.myTaskInfoGB.DisableColor = Color.FromArgb(204, 204, 204);
            this.myTaskInfoGB.Font = new Font("Microsoft Sans Serif", 9.0F);
            this.myTaskInfoGB.ForeColor = Color.Black;
            this.myTaskInfoGB.FrameColor = Color.FromArgb(165, 165, 165);
            this.myTaskInfoGB.Location = new System.Drawing.Point(3, 209);
            this.myTaskInfoGB.Name = "myTaskInfoGB";
            this.myTaskInfoGB.Size = new System.Drawing.Size(336, 71);
            this.myTaskInfoGB.TabIndex = 5;
            this.myTaskInfoGB.TabStop = false;
            this.myTaskInfoGB.Text = "";
            this.myTaskInfoGB.VisualTheme = StyleTheme.Default;
            //
            // myTaskPanel
            //
            this.myTaskPanel.AutoSize = true;
			this.myTaskPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.myTaskPanel.BackColor = Color.Transparent;
            this.myTaskPanel.Dock = DockStyle.Fill;
            this.myTaskPanel.Location = new System.Drawing.Point(3, 18);
            this.myTaskPanel.MinimumSize = new System.Drawing.Size(330, 50);
            this.myTaskPanel.Name = "myTaskPanel";
            this.myTaskPanel.Padding = new Padding(3);
            this.myTaskPanel.Size = new System.Drawing.Size(330, 50);
            this.myTaskPanel.TabIndex = 0;
            //
            // PritalioToolPanel
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "myTaskInfoPritalioPanel";
            this.Size = new System.Drawing.Size(354, 448);
			this.myMainPanel.ResumeLayout(false);
            this.myToolInfoTable.ResumeLayout(false);
            this.myToolInfoTable.PerformLayout();
            this.myTaskInfoGB.ResumeLayout(false);
            this.myTaskInfoGB.PerformLayout();
            this.ResumeLayout(false);
        }

		#endregion

		#region Setup Functions
		/// <summary>
        /// Type of the current task
        /// </summary>
        /// <param name="theType">Type of current tool</param>
        /// <returns>Return valid task (final for all)</returns>
        protected virtual String[] TaskProperties(ToolType theType) {
            // Returns the stored array itself rather than a copy, so a caller that edits it
            // changes the list for every later grid. For example, Laser gives nine names,
            // ProtoWeldLaser four, and BackDrill falls to the default list.
            switch (theType) {
                case ToolType.Drill:
                    return myDrillProperties;
                case ToolType.Dispense:
                    return myDispenseProperties;
				case ToolType.Laser:
					return myLaserProperties;
                case ToolType.ProtoWeldLaser:
                    return myProtoWeldLaserProperties;
                default:
                    return myNormalProperties;
            }
        }

		#endregion

		#region Overwrites
		#region Properties

		/// <summary>
		/// Sets the description image
		/// </summary>
        protected Image ToolDescriptionImage {
            // Assigns only when a different image reference is given; null removes the picture.
            set{
                if(this.myToolPicturePanel.BackgroundImage != value) {
                    this.myToolPicturePanel.BackgroundImage = value;
                }
            }
        }

        /// <summary>
        /// Sets the description text
        /// </summary>
        protected String ToolDescriptionText {
            // Null or empty disables the label and clears its LocKey; the label's Text is left as
            // it is.
            set {
                if(String.IsNullOrEmpty(value)){
                    this.myToolDescription.Enabled = false;
                    this.myToolDescription.LocKey = "";
                }else{
                    this.myToolDescription.Enabled = true;
                    this.myToolDescription.LocKey = value;
                }
            }
        }

        /// <summary>
        /// Sets the material info
        /// </summary>
        protected String MaterialDescriptionText {
            set {
                // Becomes the caption of the task group box.
                this.myTaskInfoGB.Text = value;
            }
        }

        /// <summary>
        /// Task control
        /// </summary>
        ITaskControl co;
        /// <summary>
        /// Holds the task control currently in myTaskPanel; SetSelectedTask uses it to find the
        /// previous control to unhook and dispose.
        /// </summary>
        protected ITaskControl TaskControl {
            get {
                return co;
            }
            set {
                co = value;
            }
        }
			
		#endregion

		#region Functions

		#region Selections

        /// <summary>
        /// Informs about the task to use
        /// </summary>
        /// <param name="theSelectedTask">Task to use</param>
        public override void SetSelectedTask(ToolTask theSelectedTask) {
            base.SetSelectedTask(theSelectedTask);

            // Scrolling stays off while rows and controls are rebuilt; it is turned back on only
            // after the final layout pass.
            myToolInfoTable.AutoScroll = false;
            myToolInfoTable.SuspendLayout();
            // Without a valid task, splitting rows 0 and 2 at 50% each leaves the 56-pixel
            // description row centred vertically.
            if (!ToolTask.IsValid(theSelectedTask)) {
                UpdateMaterialInfo(null);
                myToolPicturePanel.Visible = false;
                myTaskInfoGB.Visible = false;
                myToolInfoTable.RowStyles[0] = new RowStyle(SizeType.Percent, 50);
                myToolInfoTable.RowStyles[2] = new RowStyle(SizeType.Percent, 50);
                UpdateToolInfomation(null);
            } else {
                if (this.TaskControl != null) {
                    // Unhooking before disposal stops the old control from forwarding events
                    // through onTaskObjectChanged.
                    this.TaskControl.TaskChanged -= this.onTaskObjectChanged;
                }

                myTaskInfoGB.SuspendLayout();
                myTaskPanel.SuspendLayout();
                UpdateMaterialInfo(theSelectedTask.Material);
                Control aOldControl = this.TaskControl as Control;
                // The old control is removed from the panel first and disposed afterwards.
                myTaskPanel.Controls.Clear();
                if (aOldControl != null) {
                    aOldControl.Dispose();
                }

                // Get (create) Task control and add it to the task panel.
                this.TaskControl = CreateTaskControl(theSelectedTask);
                // With the shown CreateTaskControl the result is never null here, because this
                // branch is reached only for a valid task.
                TaskControl.TaskChanged += new EventHandler<EventTaskChanged>(this.onTaskObjectChanged);

                Control aControl = this.TaskControl as Control;
                // If the task control is not a Control, the panel stays empty and the visibility
                // and row styles are left as they were.
                if (aControl != null) {
                    myTaskPanel.Controls.Add(aControl);
                    aControl.Dock = System.Windows.Forms.DockStyle.Top;

                    // Make sure the panel has at least the size of the task control
                    Size aSize = aControl.MinimumSize;
                    // Adds vertical padding and margin to the control's minimum height. For
                    // example, a grid of 245 x 235 with Padding 3 (Vertical 6) and the default
                    // Panel margin of 3 (Vertical 6) gives a panel of 245 x 247.
                    aSize.Height = aSize.Height + (this.myTaskPanel.Padding.Vertical + this.myTaskPanel.Margin.Vertical);
                    myTaskPanel.MinimumSize = aSize;
                    myTaskPanel.Size = aSize;

                    myToolInfoTable.RowStyles[0] = new RowStyle(SizeType.Absolute, 150);
                    myToolInfoTable.RowStyles[2] = new RowStyle(SizeType.AutoSize);
                    myToolPicturePanel.Visible = true;
                    myTaskInfoGB.Visible = true;
                    UpdateToolInfomation(theSelectedTask.ToolClass);
                }
                myTaskPanel.ResumeLayout(true);
                myTaskInfoGB.ResumeLayout(true);
            }
            // Layout is resumed without an immediate pass and then run once explicitly, after all
            // row styles are in place.
            myToolInfoTable.ResumeLayout(false);
            myToolInfoTable.PerformLayout();
            myToolInfoTable.AutoScroll = true;
        }

        /// <summary>
        /// Informs that the user selected a tool (WITHOUT a task)
        /// </summary>
        /// <param name="theSelectedTool">Selected tool</param>
        public override void SetSelectedTool(ToolClass theSelectedTool) {
            // Material info is always cleared here because a tool alone carries no material.
            base.SetSelectedTool(theSelectedTool);
            UpdateMaterialInfo(null);

            myToolInfoTable.AutoScroll = false;
            myToolInfoTable.SuspendLayout();
            if (!ToolClass.IsValid(theSelectedTool)) {
                myToolPicturePanel.Visible = false;
                myTaskInfoGB.Visible = false;
                myToolInfoTable.RowStyles[0] = new RowStyle(SizeType.Percent, 50);
                myToolInfoTable.RowStyles[2] = new RowStyle(SizeType.Percent, 50);
                UpdateToolInfomation(null);
            } else{
                myToolPicturePanel.Visible = true;
                myTaskInfoGB.Visible = true;
                myToolInfoTable.RowStyles[0] = new RowStyle(SizeType.Absolute, 150);
                myToolInfoTable.RowStyles[2] = new RowStyle(SizeType.AutoSize);
                myTaskInfoGB.SuspendLayout();
                myTaskPanel.SuspendLayout();
                myTaskPanel.Controls.Clear();

                // Add a generic information label if a task is not set but a tool is
                GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel aLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
                myTaskPanel.Controls.Add(aLabel);
                // A centred, translated hint fills the task panel in place of a task control.
                aLabel.Text = TranslationController.tr("core.deviceTask.multipleMissing", this);
                aLabel.TextAlign = ContentAlignment.MiddleCenter;
                aLabel.Dock = DockStyle.Fill;
                // Resets the designer minimum size of 330 x 50, which the task branch of
                // SetSelectedTask may have enlarged.
                myTaskPanel.MinimumSize = new System.Drawing.Size(330, 50);
                myTaskPanel.ResumeLayout(true);
                myTaskInfoGB.ResumeLayout(true);
                UpdateToolInfomation(theSelectedTool);
            }
            myToolInfoTable.ResumeLayout(true);
            myToolInfoTable.AutoScroll = true;
        }

        /// <summary>
        /// Updates the material info group
        /// </summary>
        /// <param name="theMaterial"></param>
        protected void UpdateMaterialInfo(Material theMaterial) {
            // An invalid or missing material leaves the group box with an empty caption.
            if (!Material.IsValid(theMaterial)) {
                MaterialDescriptionText = String.Empty;
                return;
            }

            // Standard materials show only their name; the translated suffix is added only to
            // custom materials.
            if (!theMaterial.Custom) {
                MaterialDescriptionText = theMaterial.Name;
                return;
            }

            // The suffix is appended with no separator; a custom material named "Steel" becomes
            // "Steel" followed directly by the translated text for the custom key.
            MaterialDescriptionText = theMaterial.Name + TranslationController.tr("core.ui.controller.configuration.custom", this);
        }

        /// <summary>
        /// Returns the Description attribute of the enum member, used as a format key, or the
        /// member name when the member has none. The value must be a named member, because the
        /// field is looked up by value.ToString().
        /// </summary>
        private static string getEnumDescriptionKey(System.Enum value) {
            System.Type type = value.GetType();
            System.Reflection.FieldInfo fi = type.GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(
                typeof(DescriptionAttribute),
                false);

            if (attributes != null &&
                attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Sets the tool info 
        /// </summary>
        /// <param name="theToolClass">ToolClass to use</param>
        protected void UpdateToolInfomation(ToolClass theToolClass) {
            LengthUnits aLengthUnit;
            UnitSystemInfo aUnit;

            int aDigitCount;
            Image aImage = null;
			String aText;
            StandardTools aTool;

            // Shows 2 decimals, or 4 when the user's unit is Mil. Centimetre and metre are shown
            // as millimetre, so a user working in cm sees diameters in mm rounded to 2 places.
            aDigitCount = 2;
            aLengthUnit = UnitSystem.UserUnits.LengthUnit;

            if (aLengthUnit == LengthUnits.Centimeter || aLengthUnit == LengthUnits.Meter) {
                aLengthUnit = LengthUnits.Millimeter;
            }
            if (UnitSystem.UserUnits.LengthUnit == LengthUnits.Mil) {
                aDigitCount = 4;
            }
            // Only the length unit is adjusted; angle and time units come unchanged from the user
            // settings.
            aUnit = new UnitSystemInfo(aLengthUnit, UnitSystem.UserUnits.AngleUnit, UnitSystem.UserUnits.TimeUnit);

            // Are there multiple tools?
            if (!ToolClass.IsValid(theToolClass)) {
                // With no valid tool the panel title is cleared. The description is emptied when
                // no machine type is set, and otherwise points at the missing-task key; the
                // picture is not touched here.
                PanelText = string.Empty;
                if (ControllerFormPritalio.MachineType == PritalioMachineType.None) {
                    myToolDescription.Text = string.Empty;
                    myToolDescription.LocKey = string.Empty;
                } else {
                    myToolDescription.LocKey = "core.deviceTask.multipleMissing";
                }
                return;
            }

            PanelText = theToolClass.Name;
            // Looks the picture up by tool type; a type with no entry clears the picture.
            if (ImageListHandler.Instance.ToolDescriptions.TryGetValue(theToolClass.Type, out aImage)) {
                ToolDescriptionImage = aImage;
            } else {
                ToolDescriptionImage = null;
            }

            aText = theToolClass.Description;
            aTool = StandardToolIDs.ClassIDToTool(theToolClass.ClassID);

            // A standard tool's translated description replaces the tool's own text when it is not
            // empty. A non-standard dispense tool only gets a LocKey here and keeps its own
            // description as text.
            if (aTool != StandardTools.UNKNOWN) { //standard
                String aDescription = StandardToolIDs.TranslateDescription(aTool);
                if (!String.IsNullOrEmpty(aDescription)) {
                    aText = aDescription;
                }
            } else if (theToolClass.Type == ToolType.Dispense) { //no standard
                myToolDescription.LocKey = "core.deviceTask.toolDescription";
            }

            // The format key comes from aTool's Description attribute, filled with the minimum
            // diameter and the unit notation. For a non-standard back drill the key comes from
            // StandardTools.UNKNOWN.
            if (theToolClass.Type == ToolType.BackDrill) {
                aText = TranslationController.format(
                    getEnumDescriptionKey(aTool),
                    this,
                    new object[] {
                        Math.Round(UnitSystem.ConvertBetween(theToolClass.DiameterMin, MeasureType.Length, UnitSystem.DocumentUnits, aUnit), aDigitCount),
                        UnitSystem.GetUnitNotation(MeasureType.Length, aUnit)
                    }
                );
            }

            // One drill size is formatted with the maximum diameter only, two take their standard
            // description unformatted, and every other drill gets the minimum and maximum
            // diameters plus the unit notation.
            if (theToolClass.Type == ToolType.Drill) {
                String aKey = getEnumDescriptionKey(aTool);

                if (aTool == StandardTools.SpiralDrill_38mm_02mm) {
                    aText = TranslationController.format(
                        aKey,
                        this,
                        new object[] {
                            Math.Round(UnitSystem.ConvertBetween(theToolClass.DiameterMax, MeasureType.Length, UnitSystem.DocumentUnits, aUnit), aDigitCount),
                            UnitSystem.GetUnitNotation(MeasureType.Length, aUnit)
                        }
                    );
                } else if (aTool == StandardTools.SpiralDrill_38mm_295mm || aTool == StandardTools.SpiralDrill_38mm_3mm) {
                    aText = StandardToolIDs.TranslateDescription(aTool);
                } else {
                    aText = TranslationController.format(
                        aKey,
                        this,
                        new object[] {
                            Math.Round(UnitSystem.ConvertBetween(theToolClass.DiameterMin, MeasureType.Length, UnitSystem.DocumentUnits, aUnit), aDigitCount),
                            Math.Round(UnitSystem.ConvertBetween(theToolClass.DiameterMax, MeasureType.Length, UnitSystem.DocumentUnits, aUnit), aDigitCount),
                            UnitSystem.GetUnitNotation(MeasureType.Length, aUnit)
                        }
                    );
                }
            }

            // Written last, so it replaces any text a LocKey assignment above may have produced.
            myToolDescription.Text = aText;
        }

		/// <summary>
		/// Forwards the changed event of the task
		/// </summary>
		/// <param name="sender">Object who invoked the event</param>
		/// <param name="theArgs">Event arguments</param>
        protected virtual void onTaskObjectChanged(object sender, EventTaskChanged theArgs) {
            // Passes the child control's event on unchanged, so listeners of this panel see the
            // same arguments.
            raiseTaskChangedEvent(theArgs);
        }

        /// <summary>
        /// Creates a output panel for the current task and refresh it with the values of the task
        /// </summary>
        /// <param name="theToolTask">Task to use</param>
        /// <returns>Returns created panel</returns>
        protected override ITaskControl CreateTaskControl(ToolTask theToolTask) {
            ITaskControl aToReturn = null;

            if (!ToolTask.IsValid(theToolTask)) {
                return aToReturn;
            }

            // A custom tool or a custom material gets an editable grid of 245 x 235, sorted
            // alphabetically with no toolbar, showing only the properties for that tool type; a
            // standard tool with a standard material gets a read-only display.
            if(theToolTask.ToolClass.Custom || theToolTask.Material.Custom){
                var aPropertyGrid = new GeneralTaskControl(TaskProperties(theToolTask.ToolClass.Type));
                aPropertyGrid.MinimumSize = new System.Drawing.Size(245, 235);
                aPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
                aPropertyGrid.ToolbarVisible = false;
                // Each change of the grid's selected object refreshes the task's read-only state.
                aPropertyGrid.SelectedObjectsChanged += new System.EventHandler(this.aProGrid_VisibleChanged);
                aToReturn = aPropertyGrid;
                aToReturn.ReadOnly = false;
            } else {
                aToReturn = new PritalioTaskControl();
                aToReturn.ReadOnly = true;
            }
            // The task is assigned after ReadOnly has been set on either kind of control.
            aToReturn.ToolTaskObject = theToolTask;
            return aToReturn;
        }

        /// <summary>
        /// Any exception is swallowed, including when the sender is not a GeneralTaskControl or has
        /// no task object.
        /// </summary>
        void aProGrid_VisibleChanged(object sender, EventArgs e) {
            // Refresh the read-only state of the task
            try {
                (sender as GeneralTaskControl).ToolTaskObject.UpdateReadOnly();
            } catch (Exception) { }
        }

		#endregion
		#endregion

		#region Localization

        public string LocKey {
            get{
                return this.myLocKey;
            }
            set{
                this.myLocKey = value;
            }
        }

        public bool IsLocalizable {
            get{
                return this.myLocalizable;
            }
            set{
                this.myLocalizable = value;
            }
        }

        /// <summary>
        /// Returns false if either translation check fails and true otherwise, including when
        /// nothing was translated. The description result is combined with the panel result, so one
        /// failure makes the whole result false.
        /// </summary>
        public bool LocalizeObject(object theContext) {
            bool lTranslated = true;

            //if LocKey is marked as localizable
            if(this.IsLocalizable){
                //only translate when we have a string to translate
                if(this.LocKey != null && !this.LocKey.Equals(String.Empty)){
                    this.Text = TranslationController.tr(this.LocKey, this);
                    lTranslated = TranslationController.IsTranslated(this.Text, this.LocKey);
                }

                if(!this.myToolDescription.LocKey.Equals(String.Empty)){
                    this.myToolDescription.LocalizeObject(theContext);
                    lTranslated = lTranslated ? TranslationController.IsTranslated(this.myToolDescription.Text, this.myToolDescription.LocKey) : false;
                }
            }

            //is a Task connected?
            if(ToolTask.IsValid(this.SelectedTask)){
                // Re-selecting the task rebuilds and replaces the task control so that it picks up
                // the current language; this happens even when IsLocalizable is false.
                this.SetSelectedTask(this.SelectedTask);
            }
            return lTranslated;
        }
		#endregion

        #endregion

    }
}
