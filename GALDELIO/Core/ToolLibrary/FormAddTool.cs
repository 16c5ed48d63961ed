#pragma warning disable 1591
#pragma warning disable 0618
namespace GALDELIO.Core.ToolLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;

    /// <summary>
    /// Add / Edit Form for creating tool\dispense tools
    /// </summary>
    internal partial class FormAddTool : CProBaseForm, TestGUIFormInterface
    {
        #region Fields

        /// <summary>
        /// The controller of this form
        /// </summary>
        private ControllerAddTool myControllerAddTool;

        /// <summary>
        /// The initial height of the form
        /// </summary>
        private int myInitHeight = 420;

        /// <summary>
        /// The current mode
        /// </summary>
        private ToolTypeToAdd myCurrentMode;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theControllerAddTool">The controller add tool</param>
        internal FormAddTool(ControllerAddTool theControllerAddTool)
        {
            InitializeComponent();

            // The designer height replaces the field initializer, so the stored value follows the
            // designed form size.
            myInitHeight = this.Size.Height;
            this.Icon = Icons.Edit_Toollibrary;

            myControllerAddTool = theControllerAddTool;
            // The combo is filled here so that the type setter can work before the form loads.
            this.fillToolTypeCombo();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FormAddTool()
            : this(null)
        {
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Shows the form as a modal dialog
        /// </summary>
        public void ShowTestGui()
        {
            // This blocks until the dialog closes.
            this.ShowDialog();
        }

        /// <summary>
        /// What happens after the form is loaded
        /// </summary>
        /// <param name="theSender">The translatedForm</param>
        /// <param name="theArgs">Event arguments</param>
        private void FormAddTool_Load(object theSender, EventArgs theArgs)
        {
            // The combo is filled again at load because the machine type may differ from the one
            // at construction. The list is cleared first, so the two fills do not duplicate
            // entries.
            this.fillToolTypeCombo();

            foreach (CProTranslatedItem<ToolType> aToolType in myComboToolType.Items)
            {
                // Item texts are translated at load so that they use the current language.
                aToolType.UpdateTranslation();
            }
        }

        /// <summary>
        /// Fill the tool type combo
        /// </summary>
        private void fillToolTypeCombo()
        {
            // The list is cleared so that every call rebuilds it from scratch.
            myComboToolType.Items.Clear();

            ToolType[] aDiceArr = Utilities.PritalioToolTypes().ToArray();
            for (int aIndex = 0; aIndex < aDiceArr.Length; aIndex++)
            {
                ToolType anElement = aDiceArr[aIndex];

                // The generic type is used for dispense tools only
                if (anElement == ToolType.GENERIC)
                {
                    continue;
                }

                // The PW104 machine only offers the H30_05 type, no other machine offers it
                if (ControllerFormPritalio.MachineType == PritalioMachineType.PritalioMachineType_PW104)
                {
                    // On a PW104 every type except H30_05 is skipped, so the combo holds at most
                    // that one entry.
                    if (anElement != ToolType.H30_05)
                    {
                        continue;
                    }
                }
                else if (anElement == ToolType.H30_05)
                {
                    continue;
                }

                // The LPF_2_30_30 type is only offered for the H103 machine
                if ((ControllerFormPritalio.MachineType != PritalioMachineType.PritalioMachineType_H103)
                    && (anElement == ToolType.LPF_2_30_30))
                {
                    continue;
                }

                // The key is built from the upper-cased enum name, e.g. H30_05 gives
                // "tooltype-H30_05". Renaming an enum member therefore changes its translation
                // key.
                myComboToolType.Items.Add(new CProTranslatedItem<ToolType>(
                    anElement,
                    "tooltype-" + anElement.ToString().ToUpper()));
            }
        }

        #endregion // Methods

        /// <summary>
        /// Raised when AddToolClicked
        /// </summary>
        public event EventHandler<EventArgs> AddToolClicked;

        #region Events

        /// <summary>
        /// What happens when AddToolClicked
        /// </summary>
        /// <param name="sender">Sender is the button</param>
        /// <param name="e">arguments</param>
        private void onAddToolClicked(object sender, EventArgs e)
        {
            // With no subscribers, clicking Add does nothing. The actual adding happens in the
            // handler, not through the dialog result.
            if (this.AddToolClicked != null)
            {
                AddToolClicked(this, new EventArgs());
            }
        }

        /// <summary>
        /// Update the material list via the controller
        /// </summary>
        private void updateMaterialListViaController()
        {
            // Without a controller, neither the materials nor the button state are updated here.
            if (myControllerAddTool != null)
            {
                myControllerAddTool.fillMaterialsList();
                this.updateButtonStatus();
            }
        }

        /// <summary>
        /// What happens when tool is changed
        /// </summary>
        /// <param name="sender">Sender is combo and works for both lists</param>
        /// <param name="e">not used</param>
        private void onToolsChanged(object sender, EventArgs e)
        {
            // The same handler serves a change of the standard tool.
            this.updateMaterialListViaController();
        }

        /// <summary>
        /// What happens when tool type is changed
        /// </summary>
        /// <param name="sender">Sender is the button</param>
        /// <param name="e">arguments</param>
        private void onToolTypeChanged(object sender, EventArgs e)
        {
            // Base tools are reloaded only in custom mode once a type is chosen, or in dispense
            // mode. In standard mode the base tool combo is left untouched because it is hidden.
            if (((Mode == ToolTypeToAdd.CustomTool) && (myComboToolType.SelectedItem != null))
                || (Mode == ToolTypeToAdd.DispenseTool))
            {
                // Since we changed the tool type, we need to reset the base tools
                this.myComboBaseTool.Items.Clear();
                // Clearing the items and selection raises SelectedIndexChanged, which runs
                // onBaseToolChanged and refills the materials before the new base tools arrive.
                this.myComboBaseTool.SelectedItem = null;
                // This needs a controller. It is reached from the Mode setter and from the type
                // combo, so the form must have been built with a non-null controller before Mode
                // is set to custom or dispense.
                this.myComboBaseTool.Items.AddRange(myControllerAddTool.BaseTools().ToArray());
            }

            this.updateButtonStatus();
        }

        #endregion // Events

        #region Properties

        /// <summary>
        /// Selected Tool state
        /// </summary>
        public ToolClass SelectedTool
        {
            get
            {
                // This returns null when nothing is selected or the item is not a ToolClass.
                return this.myComboTools.SelectedItem as ToolClass;
            }

            set
            {
                // Assigning a tool that is not among the combo items leaves nothing selected.
                this.myComboTools.SelectedItem = value;
            }
        }

        /// <summary>
        /// Gets the selected materials
        /// </summary>
        public IList<Material> SelectedMaterials
        {
            get
            {
                List<Material> aRetList = new List<Material>();
                for (int i = 0; i < this.m_ListBoxMaterials.Items.Count; i++)
                {
                    Material aItem = this.m_ListBoxMaterials.Items[i] as Material;
                    // Checked but disabled items do not count. A material the controller greys out
                    // is never returned, and it does not enable the add button.
                    if (aItem != null
                        && this.m_ListBoxMaterials.GetItemEnabled(i)
                        && this.m_ListBoxMaterials.GetItemChecked(i))
                    {
                        aRetList.Add(aItem);
                    }
                }

                return aRetList;
            }
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public ToolTypeToAdd Mode
        {
            get
            {
                return myCurrentMode;
            }

            set
            {
                // The mode is stored before the controls update, because updateFormControls and
                // the button check read Mode.
                myCurrentMode = value;
                updateFormControls();

                // Materials are refilled after the layout change, because the controller may
                // depend on the now visible selections.
                updateMaterialListViaController();
            }
        }

        /// <summary>
        /// Gets or sets the type of the custom tool.
        /// </summary>
        /// <value>The type of the custom tool.</value>
        public ToolType CustomToolType
        {
            get
            {
                ToolType aRetVal;

                if (Mode == ToolTypeToAdd.DispenseTool)
                {
                    aRetVal = ToolType.GENERIC;
                }
                else
                {
                    if (myComboToolType.SelectedItem != null)
                    {
                        // This assumes every item is a CProTranslatedItem<ToolType>, as
                        // fillToolTypeCombo adds only those.
                        aRetVal = (myComboToolType.SelectedItem as CProTranslatedItem<ToolType>).Value;
                    }
                    else
                    {
                        // With no selection in custom or standard mode, the default value is
                        // returned, which updateButtonStatus treats as unset.
                        aRetVal = default(ToolType);
                    }
                }

                return aRetVal;
            }

            set
            {
                // If the value is not in the filtered list, for example GENERIC or a type this
                // machine does not offer, the selection stays unchanged.
                foreach (CProTranslatedItem<ToolType> aToolType in myComboToolType.Items)
                {
                    if (aToolType.Value == value)
                    {
                        myComboToolType.SelectedItem = aToolType;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the custom tool.
        /// </summary>
        /// <value>The name of the custom tool.</value>
        public string CustomToolName
        {
            get
            {
                return myTextToolName.Text;
            }

            set
            {
                myTextToolName.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the description of the custom tool.
        /// </summary>
        /// <value>The description of the custom tool.</value>
        public string CustomToolDescription
        {
            get
            {
                return myTextToolDescr.Text;
            }

            set
            {
                myTextToolDescr.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the diameter of the custom tool.
        /// </summary>
        /// <value>The diameter of the custom tool.</value>
        public double CustomToolDiameter
        {
            get
            {
                // The spin box limits the value to 0.001 through 10.
                return mySpinToolDiam.Value;
            }

            set
            {
                mySpinToolDiam.Value = value;
            }
        }

        /// <summary>
        /// Gets the base tool of the custom tool.
        /// </summary>
        /// <value>The base tool of the custom tool.</value>
        public ToolClass CustomBaseTool
        {
            get
            {
                ToolClass aRetTool = null;
                if (myComboBaseTool.SelectedItem != null)
                {
                    // Anything that is not a ToolClass yields null and so keeps the add button
                    // disabled.
                    aRetTool = myComboBaseTool.SelectedItem as ToolClass;
                }

                return aRetTool;
            }
        }

        #endregion // Properties

        #region ButtonHandler

        /// <summary>
        /// Handling event of the close button
        /// </summary>
        /// <param name="sender">Sender is the button</param>
        /// <param name="e">arguments</param>
        private void onCloseBtnClick(object sender, EventArgs e)
        {
            // Closing always reports OK, also through the window closer. Callers must not read the
            // result as "a tool was added".
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Called when base tool changed
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void onBaseToolChanged(object sender, EventArgs e)
        {
            this.updateMaterialListViaController();
        }

        /// <summary>
        /// Called when the checked state of an material list item changed
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void onMaterialItemChanged(object sender, EventArgs e)
        {
            // This runs on selection change. Because CheckOnClick is on, a click both selects and
            // checks, so the button state follows the check.
            this.updateButtonStatus();
        }

        /// <summary>
        /// Called when the custom tool name changed
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void onCustomToolNameChanged(object sender, EventArgs e)
        {
            this.updateButtonStatus();
        }

        /// <summary>
        /// This method updates the button status appropriately, according to the current site content.
        /// This method contains all input validations.
        /// </summary>
        private void updateButtonStatus()
        {
            // Condition true,if at least one real material is checked
            bool aAreAnyMaterialsChecked
                = (this.SelectedMaterials.Count > 0);

            bool aEnableAddBtn = false;
            // Standard mode ignores the type, name and base tool. It needs only a selected tool
            // and at least one usable material.
            if (Mode == ToolTypeToAdd.StandardTool)
            {
                aEnableAddBtn = (SelectedTool != null)
                    && aAreAnyMaterialsChecked;
            }
            else
            {
                // A type equal to default(ToolType) counts as "no type chosen", so a type with
                // that underlying value could never enable adding. In dispense mode the getter
                // returns GENERIC, so this check depends only on whether GENERIC differs from the
                // default.
                aEnableAddBtn = (this.CustomToolType != default(ToolType))
                    && !string.IsNullOrEmpty(this.CustomToolName)
                    && (this.CustomBaseTool != null)
                    && aAreAnyMaterialsChecked;
            }

            // Only enable add button, when all given/chosen inputs (material, tool type, tool name, basetool) are valid
            myAddBtn.Enabled = aEnableAddBtn;
        }

        /// <summary>
        /// Update the form
        /// </summary>
        private void updateFormControls()
        {
            // Layout is suspended so that the twelve visibility changes cause a single relayout
            // when layout resumes.
            this.myMainLayoutPanel.SuspendLayout();

            if (Mode == ToolTypeToAdd.StandardTool)
            {
                this.myLblSelectTool.Visible = this.myComboTools.Visible = true;
                this.myLblSelectType.Visible = this.myComboToolType.Visible = false;
                this.myLblInputName.Visible = this.myTextToolName.Visible = false;
                this.myLblToolDescr.Visible = this.myTextToolDescr.Visible = false;
                this.myLblToolDiam.Visible = this.mySpinToolDiam.Visible = false;
                this.myLblBaseTool.Visible = this.myComboBaseTool.Visible = false;
            }
            else if (Mode == ToolTypeToAdd.CustomTool)
            {
                this.myLblSelectTool.Visible = this.myComboTools.Visible = false;
                this.myLblSelectType.Visible = this.myComboToolType.Visible = true;
                this.myLblInputName.Visible = this.myTextToolName.Visible = true;
                this.myLblToolDescr.Visible = this.myTextToolDescr.Visible = true;
                this.myLblToolDiam.Visible = this.mySpinToolDiam.Visible = true;
                this.myLblBaseTool.Visible = this.myComboBaseTool.Visible = true;
            }
            else if (Mode == ToolTypeToAdd.DispenseTool)
            {
                this.myLblSelectTool.Visible = this.myComboTools.Visible = false;
                this.myLblSelectType.Visible = this.myComboToolType.Visible = false;
                this.myLblInputName.Visible = this.myTextToolName.Visible = true;
                this.myLblToolDescr.Visible = this.myTextToolDescr.Visible = true;
                this.myLblToolDiam.Visible = this.mySpinToolDiam.Visible = true;
                this.myLblBaseTool.Visible = this.myComboBaseTool.Visible = true;
            }

            this.myMainLayoutPanel.ResumeLayout(true);

            // Passing null arguments runs the same base tool reload as a real type change, so
            // switching mode refreshes the base tools too.
            this.onToolTypeChanged(null, null);

            this.updateButtonStatus();
        }

        #endregion // ButtonHandler

        #region TranslateForm

        /// <summary>
        /// Called when the form is loaded
        /// </summary>
        /// <param name="e">OnLoad Event Args</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The title is chosen from Mode at load, so Mode must be set before the form is shown.
            // An unmatched mode keeps the designer key "Dialog.AddTool".
            switch (this.Mode)
            {
                case ToolTypeToAdd.StandardTool:
                    this.Text = TranslationController.tr("add_standard-tool", this);
                    // LocKey is set together with Text so that a later retranslation keeps the
                    // mode-specific title.
                    this.LocKey = "add_standard-tool";
                    break;

                case ToolTypeToAdd.CustomTool:
                    this.Text = TranslationController.tr("add_custom-tool", this);
                    this.LocKey = "add_custom-tool";
                    break;

                case ToolTypeToAdd.DispenseTool:
                    this.Text = TranslationController.tr("add_dispense-tool", this);
                    this.LocKey = "add_dispense-tool";
                    break;
            }
        }

        #endregion
    }
}
#pragma warning restore 1591
#pragma warning restore 0618
