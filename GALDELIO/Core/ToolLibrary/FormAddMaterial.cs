/*
 * Shows a dialog where the user types a name for a new material, can choose an existing material
 * to copy parameters from, and manages a list of existing materials. The form never creates,
 * removes or renames materials itself. Instead it raises AddMaterialRequested,
 * RemoveMaterialRequested or RenameMaterialRequested, and subscribers read MaterialName,
 * BaseMaterial or SelectedMaterialToEdit to do the work. For an add request, the subscriber sets
 * the Status on the EventStatusArgs, and that value decides how the form reacts. The caller fills
 * both lists through AvailableMaterials, and OnLoad runs the state handlers once so that enabled
 * flags match the starting control values.
 */
namespace GALDELIO.Core.ToolLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    #region using

    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;

    #endregion

    /// <summary>
    /// Serces as GUI for adding new materials
    /// </summary>
    internal partial class FormAddMaterial : CProBaseForm, TestGUIFormInterface
    {
        #region Attributes

        /// <summary>
        /// Indicates event to be fired when the form requests to remove an existing material
        /// </summary>
        private EventHandler<EventStatusArgs> onRemoveMaterialRequested;

        /// <summary>
        /// Indicates event to be fired when the form requests to rename an existing material
        /// </summary>
        private EventHandler<EventStatusArgs> onRenameMaterialRequested;

        /// <summary>
        /// Indicates event to be fired when the form requests to add new material
        /// </summary>
        private EventHandler<EventStatusArgs> onCreationMaterialRequested;

        #endregion
        #region Properties

        #region Events

        /// <summary>
        /// Occurs when the form requests to add a new material
        /// </summary>
        public event EventHandler<EventStatusArgs> AddMaterialRequested
        {
            // The custom accessors store subscribers in private delegate fields, so the click
            // handlers can invoke those fields directly; a null field means nobody is subscribed.
            add { this.onCreationMaterialRequested += value; }
            remove { this.onCreationMaterialRequested -= value; }
        }

        /// <summary>
        /// Occurs when the form requests to remove an already existing material
        /// </summary>
        public event EventHandler<EventStatusArgs> RemoveMaterialRequested
        {
            add { this.onRemoveMaterialRequested += value; }
            remove { this.onRemoveMaterialRequested -= value; }
        }

        /// <summary>
        /// Occurs when the form requests to rename an already existing material
        /// </summary>
        public event EventHandler<EventStatusArgs> RenameMaterialRequested
        {
            add { this.onRenameMaterialRequested += value; }
            remove { this.onRenameMaterialRequested -= value; }
        }

        #endregion

        /// <summary>
        /// Gets the name of the material to be added
        /// </summary>
        public string MaterialName
        {
            get
            {
                // Returns the raw text without trimming, so a name made only of spaces passes the
                // IsNullOrEmpty checks used elsewhere in this form.
                return this.myMaterialName.Text;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the applied material parameters keep inside already existing material
        /// </summary>
        public bool CopyToolParametersChecked
        {
            get
            {
                return this.myCopyFromCheckBox.Checked;
            }
        }

        /// <summary>
        /// Gets a value indicating the material whos parameters will be applied to new material
        /// </summary>
        public Material BaseMaterial
        {
            get
            {
                // Returns null while the checkbox is unchecked, even though the combo box usually
                // still holds a selection (AvailableMaterials preselects index 0).
                if (!this.CopyToolParametersChecked || this.myMaterialsComboBox.SelectedItem == null)
                {
                    return null;
                }

                // The `as` cast yields null for any item that is not a Material.
                return this.myMaterialsComboBox.SelectedItem as Material;
            }
        }

        /// <summary>
        /// Gets currently selected material from the exsisted list of materials
        /// </summary>
        public Material SelectedMaterialToEdit
        {
            get
            {
                MaterialListItem item = null;
                // MultiSelect is false in InitializeComponent, so at most one item is selected and
                // index 0 is that item.
                if (this.myExistedMaterialsListView.SelectedItems != null && this.myExistedMaterialsListView.SelectedItems.Count > 0)
                {
                    item = this.myExistedMaterialsListView.SelectedItems[0] as MaterialListItem;
                }

                // Returns null when nothing is selected or the selected item is not a
                // MaterialListItem.
                return item != null ? item.Material : null;
            }
        }

        /// <summary>
        /// Sets a list of Materials
        /// </summary>
        public List<Material> AvailableMaterials
        {
            set
            {
                // Both lists are cleared first, so each assignment replaces the previous contents
                // instead of appending; assigning null leaves both lists empty.
                this.myMaterialsComboBox.Items.Clear();
                this.myExistedMaterialsListView.Items.Clear();

                if (value != null)
                {
                    Material[] materials = value.ToArray();
                    this.myMaterialsComboBox.Items.AddRange(materials);
                    if (value.Count > 0)
                    {
                        // Preselecting the first entry lets BaseMaterial return a material as soon
                        // as the checkbox is ticked. An empty list leaves SelectedIndex at -1.
                        this.myMaterialsComboBox.SelectedIndex = 0;
                    }

                    foreach (Material mtl in value)
                    {
                        // Each material is wrapped so the list view can map a selected row back to
                        // its Material and show the standard or custom icon.
                        this.myExistedMaterialsListView.Items.Add(new MaterialListItem(mtl));
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FormAddMaterial"/> class.
        /// </summary>
        public FormAddMaterial()
        {
            // InitializeComponent must run first because it creates myExistedMaterialsListView,
            // which the following lines use.
            this.InitializeComponent();
            this.Icon = Icons.Edit_Toollibrary;

            // The order of the images matters: index 0 is the standard picture and index 1 is the
            // custom picture, which matches the ImageIndex values set in MaterialListItem.
            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
            imageList.Images.Add(Pictures.StandardMaterial);
            imageList.Images.Add(Pictures.CustomMaterial);
            this.myExistedMaterialsListView.SmallImageList = imageList;
        }

        /// <summary>
        /// Opens the form modally and returns when the dialog closes.
        /// </summary>
        public void ShowTestGui()
        {
            ShowDialog();
        }

        /// <summary>
        /// Called when the use clicks 'Add new Material' button 
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void onClickAddMaterial(object sender, EventArgs e)
        {
            // With no subscriber, clicking Add does nothing and the typed name stays in the text
            // box.
            if (this.onCreationMaterialRequested == null)
            {
                return;
            }

            // Status starts as Undefined. If the handler leaves it unchanged, neither branch below
            // runs and the form stays as it is.
            EventStatusArgs onCreationRequestedArgs = new EventStatusArgs();
            this.onCreationMaterialRequested(this, onCreationRequestedArgs);

            if (onCreationRequestedArgs.Status == EventStatusArgs.EventStatus.Accepted)
            {
                foreach (MaterialListItem item in this.myExistedMaterialsListView.Items)
                {
                    // The name is compared here before the text box is cleared below. Reversing
                    // that order would compare against an empty string. An item is found only if
                    // the list already holds one with the typed name, for example after the
                    // handler reset AvailableMaterials.
                    if (item != null && Material.IsValid(item.Material) && item.Text == this.MaterialName)
                    {
                        // Gives the list keyboard focus and moves its focus cue to the matching
                        // item; SelectedItems is not changed.
                        this.myExistedMaterialsListView.Select();
                        this.myExistedMaterialsListView.FocusedItem = item;
                        break;
                    }
                }

                // Clearing the text fires TextChanged, and onMaterialNameTextChanged then disables
                // the Add button.
                this.myMaterialName.Text = string.Empty;
            }
            else if (onCreationRequestedArgs.Status == EventStatusArgs.EventStatus.Rejected)
            {
                // On rejection the typed name is kept and selected, so the user can overwrite it
                // directly.
                this.myMaterialName.SelectAll();
                this.myMaterialName.Focus();
            }
        }

        /// <summary>
        /// Called when the user clicks 'Remove' button 
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void onClickRemove(object sender, EventArgs e)
        {
            // The args are not inspected after the call; the subscriber finds the target through
            // SelectedMaterialToEdit.
            if (this.onRemoveMaterialRequested != null)
            {
                this.onRemoveMaterialRequested(this, new EventStatusArgs());
            }
        }

        /// <summary>
        /// Called when the user clicks 'Rename' button 
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void onClickRename(object sender, EventArgs e)
        {
            if (this.onRenameMaterialRequested != null)
            {
                this.onRenameMaterialRequested(this, new EventStatusArgs());
            }
        }

        /// <summary>
        /// Called when the user checks or unchecks 'Copy parameters from' checkbox
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void onCopyFromCheckedChanged(object sender, EventArgs e)
        {
            this.myMaterialsComboBox.Enabled = this.myCopyFromCheckBox.Checked;
            // Enabling the combo box with items present but nothing selected picks the first item.
            // For example, SelectedIndex -1 with three items becomes 0, so BaseMaterial has a
            // value.
            if (this.myMaterialsComboBox.Enabled && this.myMaterialsComboBox.SelectedIndex == -1 && this.myMaterialsComboBox.Items.Count > 0)
            {
                this.myMaterialsComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Called when the user selects other item in material's list
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void onSelectedExistedMaterialChanged(object sender, EventArgs e)
        {
            Material selectedMaterial = this.SelectedMaterialToEdit;
            // The chained assignment gives the rename item, the remove item and the Delete button
            // the same flag. They are enabled only for a valid custom material, and the && stops
            // Custom from being read when IsValid fails.
            this.myRenameMenuItem.Enabled = myRemoveMenuItem.Enabled = myDeleteBtn.Enabled = Material.IsValid(selectedMaterial) && selectedMaterial.Custom;
        }

        /// <summary>
        /// Called to load a form and initialize the components
        /// </summary>
        /// <param name="e">System provided arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // These menu texts are translated at load time and replace the literal "Rename" and
            // "Delete" set in InitializeComponent.
            this.myRenameMenuItem.Text = GALDELIO.Core.Utility.TranslationController.tr("Toollib_Rename", this);
            this.myRemoveMenuItem.Text = GALDELIO.Core.Utility.TranslationController.tr("Toollib_Delete", this);

            this.myMaterialName.Focus();
            // The three handlers ignore sender and args, so calling them with null syncs the
            // enabled states to the initial values. With an empty name, for example, the Add
            // button starts disabled.
            this.onCopyFromCheckedChanged(null, null);
            this.onSelectedExistedMaterialChanged(null, null);
            this.onMaterialNameTextChanged(null, null);
        }

        /// <summary>
        /// Called when the user attempts to apply new material with
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void onNameKeyPressed(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key. Marking it handled stops the text box from processing the
            // character any further.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;

                // Uses the same empty-name rule that enables the Add button, so pressing Enter on
                // an empty field does nothing.
                if (!string.IsNullOrEmpty(this.MaterialName))
                {
                    this.onClickAddMaterial(sender, e);
                }
            }
        }

        /// <summary>
        /// Ensures that 'Add' button could not be activated if no text is entered
        /// </summary>
        /// <param name="theSender">object which produces the event</param>
        /// <param name="theEvent">arguments to be passed</param>
        private void onMaterialNameTextChanged(object theSender, EventArgs theEvent)
        {
            // Keeps the Add button in step with the text; clearing the field after a successful
            // add disables the button again.
            this.myAddMateriaBtn.Enabled = !string.IsNullOrEmpty(this.myMaterialName.Text);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">indicator to dispose all managed resources</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, which was created with this container, so
            // disposing the container also disposes the menu.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_btnDone = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myMaterialGroup = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myAddMateriaBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myMaterialsComboBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myCopyFromCheckBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myMaterialName = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.myExistingMaterialGroup = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myExistedMaterialsListView = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView();
            this.myContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.myRenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.myRemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.myDeleteBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            System.Windows.Forms.TableLayoutPanel mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel newMaterialLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel existingMaterialsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myBaseMainPanel.SuspendLayout();
            mainLayoutPanel.SuspendLayout();
            this.myMaterialGroup.SuspendLayout();
            newMaterialLayoutPanel.SuspendLayout();
            this.myExistingMaterialGroup.SuspendLayout();
            existingMaterialsLayoutPanel.SuspendLayout();
            this.myContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(mainLayoutPanel);
            this.myBaseMainPanel.Size = new System.Drawing.Size(406, 450);
            // 
            // mainLayoutPanel
            // 
            mainLayoutPanel.ColumnCount = 1;
            mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainLayoutPanel.Controls.Add(this.m_btnDone, 0, 2);
            mainLayoutPanel.Controls.Add(this.myMaterialGroup, 0, 0);
            mainLayoutPanel.Controls.Add(this.myExistingMaterialGroup, 0, 1);
            mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            mainLayoutPanel.Location = new System.Drawing.Point(0, 26);
            mainLayoutPanel.Name = "mainLayoutPanel";
            mainLayoutPanel.RowCount = 3;
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            mainLayoutPanel.Size = new System.Drawing.Size(406, 424);
            mainLayoutPanel.TabIndex = 8;
            // 
            // m_btnDone
            // 
            this.m_btnDone.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_btnDone.AutoSize = true;
            this.m_btnDone.BackColor = System.Drawing.Color.Transparent;
            this.m_btnDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnDone.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.m_btnDone.FillColor = System.Drawing.Color.White;
            this.m_btnDone.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.m_btnDone.ForeColor = System.Drawing.Color.White;
            this.m_btnDone.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.m_btnDone.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.m_btnDone.IsLocalizable = true;
            this.m_btnDone.Location = new System.Drawing.Point(281, 390);
            this.m_btnDone.Margin = new System.Windows.Forms.Padding(5);
            this.m_btnDone.Name = "m_btnDone";
            this.m_btnDone.Padding = new System.Windows.Forms.Padding(1);
            this.m_btnDone.PrimaryButton = true;
            this.m_btnDone.Size = new System.Drawing.Size(120, 29);
            this.m_btnDone.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.m_btnDone.TabIndex = 3;
            this.m_btnDone.LocKey = "Toollib_Done";
            this.m_btnDone.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_btnDone.UseVisualStyleBackColor = false;
            this.m_btnDone.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            // 
            // myMaterialGroup
            // 
            this.myMaterialGroup.AutoSize = true;
            this.myMaterialGroup.BackColor = System.Drawing.Color.Transparent;
            this.myMaterialGroup.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myMaterialGroup.Controls.Add(newMaterialLayoutPanel);
            this.myMaterialGroup.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myMaterialGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMaterialGroup.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myMaterialGroup.ForeColor = System.Drawing.Color.Black;
            this.myMaterialGroup.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.myMaterialGroup.IsLocalizable = true;
            this.myMaterialGroup.Location = new System.Drawing.Point(12, 17);
            this.myMaterialGroup.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
            this.myMaterialGroup.Name = "myMaterialGroup";
            this.myMaterialGroup.Size = new System.Drawing.Size(382, 145);
            this.myMaterialGroup.TabIndex = 6;
            this.myMaterialGroup.TabStop = false;
            this.myMaterialGroup.LocKey = "Toollib_Material";
            this.myMaterialGroup.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            // 
            // newMaterialLayoutPanel
            // 
            newMaterialLayoutPanel.AutoSize = true;
            newMaterialLayoutPanel.ColumnCount = 1;
            newMaterialLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            newMaterialLayoutPanel.Controls.Add(this.myAddMateriaBtn, 0, 3);
            newMaterialLayoutPanel.Controls.Add(this.myMaterialsComboBox, 0, 2);
            newMaterialLayoutPanel.Controls.Add(this.myCopyFromCheckBox, 0, 1);
            newMaterialLayoutPanel.Controls.Add(this.myMaterialName, 0, 0);
            newMaterialLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            newMaterialLayoutPanel.Location = new System.Drawing.Point(3, 18);
            newMaterialLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            newMaterialLayoutPanel.Name = "newMaterialLayoutPanel";
            newMaterialLayoutPanel.RowCount = 4;
            newMaterialLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            newMaterialLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            newMaterialLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            newMaterialLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            newMaterialLayoutPanel.Size = new System.Drawing.Size(376, 124);
            newMaterialLayoutPanel.TabIndex = 10;
            // 
            // myAddMateriaBtn
            // 
            this.myAddMateriaBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myAddMateriaBtn.AutoSize = true;
            this.myAddMateriaBtn.BackColor = System.Drawing.Color.Transparent;
            this.myAddMateriaBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myAddMateriaBtn.FillColor = System.Drawing.Color.White;
            this.myAddMateriaBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myAddMateriaBtn.ForeColor = System.Drawing.Color.Black;
            this.myAddMateriaBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myAddMateriaBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myAddMateriaBtn.IsLocalizable = true;
            this.myAddMateriaBtn.Location = new System.Drawing.Point(211, 88);
            this.myAddMateriaBtn.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myAddMateriaBtn.Name = "productButton2";
            this.myAddMateriaBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myAddMateriaBtn.PrimaryButton = false;
            this.myAddMateriaBtn.Size = new System.Drawing.Size(160, 29);
            this.myAddMateriaBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
            this.myAddMateriaBtn.TabIndex = 2;
            this.myAddMateriaBtn.LocKey = "Toollib_AddNewMaterial";
            this.myAddMateriaBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myAddMateriaBtn.UseVisualStyleBackColor = false;
            this.myAddMateriaBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            this.myAddMateriaBtn.Click += new System.EventHandler(this.onClickAddMaterial);
            // 
            // myMaterialsComboBox
            // 
            this.myMaterialsComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myMaterialsComboBox.BackColor = System.Drawing.Color.White;
            this.myMaterialsComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myMaterialsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myMaterialsComboBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myMaterialsComboBox.ForeColor = System.Drawing.Color.Black;
            this.myMaterialsComboBox.FormattingEnabled = true;
            this.myMaterialsComboBox.Location = new System.Drawing.Point(12, 55);
            this.myMaterialsComboBox.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myMaterialsComboBox.Name = "myMaterialsComboBox";
            this.myMaterialsComboBox.Size = new System.Drawing.Size(352, 23);
            this.myMaterialsComboBox.TabIndex = 2;
            this.myMaterialsComboBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            // 
            // myCopyFromCheckBox
            // 
            this.myCopyFromCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myCopyFromCheckBox.AutoSize = true;
            this.myCopyFromCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.myCopyFromCheckBox.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myCopyFromCheckBox.ButtonContourColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myCopyFromCheckBox.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myCopyFromCheckBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myCopyFromCheckBox.ForeColor = System.Drawing.Color.Black;
            this.myCopyFromCheckBox.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.myCopyFromCheckBox.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.myCopyFromCheckBox.Location = new System.Drawing.Point(12, 31);
            this.myCopyFromCheckBox.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myCopyFromCheckBox.Name = "myCopyFromCheckBox";
            this.myCopyFromCheckBox.Size = new System.Drawing.Size(378, 21);
            this.myCopyFromCheckBox.TabIndex = 9;
            this.myCopyFromCheckBox.LocKey = "Toollib_CopyMaterialData";
            this.myCopyFromCheckBox.UseVisualStyleBackColor = false;
            this.myCopyFromCheckBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            this.myCopyFromCheckBox.CheckedChanged += new System.EventHandler(this.onCopyFromCheckedChanged);
            // 
            // myMaterialName
            // 
            this.myMaterialName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myMaterialName.BackColor = System.Drawing.Color.White;
            this.myMaterialName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myMaterialName.ForeColor = System.Drawing.Color.Black;
            this.myMaterialName.Location = new System.Drawing.Point(12, 3);
            this.myMaterialName.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myMaterialName.Name = "myMaterialName";
            this.myMaterialName.Size = new System.Drawing.Size(352, 22);
            this.myMaterialName.TabIndex = 10;
            this.myMaterialName.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            this.myMaterialName.TextChanged += new System.EventHandler(this.onMaterialNameTextChanged);
            // 
            // myExistingMaterialGroup
            // 
            this.myExistingMaterialGroup.AutoSize = true;
            this.myExistingMaterialGroup.BackColor = System.Drawing.Color.Transparent;
            this.myExistingMaterialGroup.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myExistingMaterialGroup.Controls.Add(existingMaterialsLayoutPanel);
            this.myExistingMaterialGroup.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myExistingMaterialGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myExistingMaterialGroup.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myExistingMaterialGroup.ForeColor = System.Drawing.Color.Black;
            this.myExistingMaterialGroup.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
            this.myExistingMaterialGroup.IsLocalizable = true;
            this.myExistingMaterialGroup.Location = new System.Drawing.Point(12, 191);
            this.myExistingMaterialGroup.Margin = new System.Windows.Forms.Padding(12, 17, 12, 12);
            this.myExistingMaterialGroup.Name = "myExistingMaterialGroup";
            this.myExistingMaterialGroup.Size = new System.Drawing.Size(382, 182);
            this.myExistingMaterialGroup.TabIndex = 7;
            this.myExistingMaterialGroup.TabStop = false;
            this.myExistingMaterialGroup.LocKey = "Toollib_YourMaterials";
            this.myExistingMaterialGroup.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            // 
            // existingMaterialsLayoutPanel
            // 
            existingMaterialsLayoutPanel.AutoSize = true;
            existingMaterialsLayoutPanel.ColumnCount = 1;
            existingMaterialsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            existingMaterialsLayoutPanel.Controls.Add(this.myExistedMaterialsListView, 0, 0);
            existingMaterialsLayoutPanel.Controls.Add(this.myDeleteBtn, 0, 1);
            existingMaterialsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            existingMaterialsLayoutPanel.Location = new System.Drawing.Point(3, 18);
            existingMaterialsLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            existingMaterialsLayoutPanel.Name = "existingMaterialsLayoutPanel";
            existingMaterialsLayoutPanel.RowCount = 2;
            existingMaterialsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            existingMaterialsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            existingMaterialsLayoutPanel.Size = new System.Drawing.Size(376, 161);
            existingMaterialsLayoutPanel.TabIndex = 9;
            // 
            // myExistedMaterialsListView
            // 
            this.myExistedMaterialsListView.BackColor = System.Drawing.Color.White;
            this.myExistedMaterialsListView.ContextMenuStrip = this.myContextMenu;
            this.myExistedMaterialsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myExistedMaterialsListView.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myExistedMaterialsListView.ForeColor = System.Drawing.Color.Black;
            this.myExistedMaterialsListView.FullRowSelect = true;
            this.myExistedMaterialsListView.HeaderBackColor = System.Drawing.Color.FromArgb(19, 90, 153);
            this.myExistedMaterialsListView.HeaderBorderColor = System.Drawing.Color.FromArgb(36, 73, 105);
            this.myExistedMaterialsListView.HeaderForeColor = System.Drawing.Color.White;
            this.myExistedMaterialsListView.Location = new System.Drawing.Point(12, 3);
            this.myExistedMaterialsListView.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.myExistedMaterialsListView.MinimumSize = new System.Drawing.Size(22, 22);
            this.myExistedMaterialsListView.MultiSelect = false;
            this.myExistedMaterialsListView.Name = "myExistedMaterialsListView";
            this.myExistedMaterialsListView.OwnerDraw = true;
            this.myExistedMaterialsListView.SelectionBackColor = System.Drawing.Color.FromArgb(23, 111, 189);
            this.myExistedMaterialsListView.ShowGroups = false;
            this.myExistedMaterialsListView.Size = new System.Drawing.Size(352, 112);
            this.myExistedMaterialsListView.TabIndex = 4;
            this.myExistedMaterialsListView.UseCompatibleStateImageBehavior = false;
            this.myExistedMaterialsListView.View = System.Windows.Forms.View.List;
            this.myExistedMaterialsListView.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            this.myExistedMaterialsListView.SelectedIndexChanged += new System.EventHandler(this.onSelectedExistedMaterialChanged);
            // 
            // myContextMenu
            // 
            this.myContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myRenameMenuItem,
            this.toolStripSeparator1,
            this.myRemoveMenuItem});
            this.myContextMenu.Name = "contextMenuStrip1";
            this.myContextMenu.Size = new System.Drawing.Size(185, 54);
            // 
            // myRenameMenuItem
            // 
            this.myRenameMenuItem.Name = "myRenameMenuItem";
            this.myRenameMenuItem.Size = new System.Drawing.Size(184, 22);
            this.myRenameMenuItem.Text = "Rename";
            this.myRenameMenuItem.Click += new System.EventHandler(this.onClickRename);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
            // 
            // myRemoveMenuItem
            // 
            this.myRemoveMenuItem.Name = "myRemoveMenuItem";
            this.myRemoveMenuItem.Size = new System.Drawing.Size(184, 22);
            this.myRemoveMenuItem.Text = "Delete";
            this.myRemoveMenuItem.Click += new System.EventHandler(this.onClickRemove);
            // 
            // myDeleteBtn
            // 
            this.myDeleteBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myDeleteBtn.AutoSize = true;
            this.myDeleteBtn.BackColor = System.Drawing.Color.Transparent;
            this.myDeleteBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myDeleteBtn.Enabled = false;
            this.myDeleteBtn.FillColor = System.Drawing.Color.White;
            this.myDeleteBtn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myDeleteBtn.ForeColor = System.Drawing.Color.Black;
            this.myDeleteBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myDeleteBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myDeleteBtn.IsLocalizable = true;
            this.myDeleteBtn.Location = new System.Drawing.Point(251, 125);
            this.myDeleteBtn.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myDeleteBtn.Name = "productButton1";
            this.myDeleteBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myDeleteBtn.PrimaryButton = false;
            this.myDeleteBtn.Size = new System.Drawing.Size(120, 29);
            this.myDeleteBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myDeleteBtn.TabIndex = 8;
            this.myDeleteBtn.LocKey = "Toollib_Delete";
            this.myDeleteBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myDeleteBtn.UseVisualStyleBackColor = false;
            this.myDeleteBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.ProgressiveOrange;
            this.myDeleteBtn.Click += new System.EventHandler(this.onClickRemove);
            // 
            // FormAddMaterial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 460);
            this.Name = "FormAddMaterial";
            this.LocKey = "Toollib_AddNewMaterial";
            this.myBaseMainPanel.ResumeLayout(false);
            mainLayoutPanel.ResumeLayout(false);
            mainLayoutPanel.PerformLayout();
            this.myMaterialGroup.ResumeLayout(false);
            this.myMaterialGroup.PerformLayout();
            newMaterialLayoutPanel.ResumeLayout(false);
            newMaterialLayoutPanel.PerformLayout();
            this.myExistingMaterialGroup.ResumeLayout(false);
            this.myExistingMaterialGroup.PerformLayout();
            existingMaterialsLayoutPanel.ResumeLayout(false);
            existingMaterialsLayoutPanel.PerformLayout();
            this.myContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Nested type: MaterialListItem

        /// <summary>
        /// Incapsulates material into Listbox item
        /// </summary>
        private class MaterialListItem : ListViewItem
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="FormAddMaterial.MaterialListItem"/> class. 
            /// Creates a material item from the provided one
            /// </summary>
            /// <param name="theMaterial">material to create a list item from</param>
            public MaterialListItem(Material theMaterial)
            {
                // The material is stored before validation, so even an invalid material stays
                // reachable through SelectedMaterialToEdit.
                this.Material = theMaterial;

                if (!Material.IsValid(theMaterial))
                {
                    // An invalid material leaves the item with empty text and the default
                    // ImageIndex.
                    return;
                }

                this.Text = theMaterial.Name;

                // Custom materials get image 1 and all others get image 0, matching the order in
                // which the form's constructor filled the ImageList.
                if (theMaterial.Custom == true)
                {
                    this.ImageIndex = 1;
                }
                else
                {
                    this.ImageIndex = 0;
                }
            }

            #region Properties

            /// <summary>
            /// Gets or sets a value indicating the represented material in the list item
            /// </summary>
            public Material Material { get; set; }

            #endregion
        }
        #endregion

    }
}
