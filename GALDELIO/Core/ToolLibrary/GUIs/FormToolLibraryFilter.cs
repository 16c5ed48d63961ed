/*
 * A modal dialog that lets the user choose which tool types and materials to filter by, with an
 * "all" checkbox for each list. The constructor fills the tool-type list with every type except
 * Undefined, all checked and all selected, while materials are loaded later through
 * UpdateAvailableMaterials. Callers can set Types and Materials before showing the form, and
 * OnLoad copies those selections and the saved "all" flags into the check states. Apply writes the
 * checked items and flags back and closes with OK, while Cancel and the window closer close with
 * Cancel and leave the selections as they were.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.ToolLibrary.GUIs
    {
    /// <summary> 
    /// Represents the UI for the filter functionality for the ToolLibrary.
    /// Here the lists of ToolTypes and Materials to choose from are constructed.
    /// </summary> 
    internal class FormToolLibraryFilter : CProBaseForm, TestGUIFormInterface
        {
        #region construction / destruction 

        /// <summary> 
        /// Initializes a new instance of the <see cref="FormToolLibraryFilter"/> class.
        /// </summary> 
        public FormToolLibraryFilter()
            {
            // Must run first, because the loop below adds items to a list box that is created
            // here.
            InitializeComponent();

            mySelectedTypes = new List<ToolType>();
            mySelectedMaterials = new List<Material>();

            // fill checked listbox control with available tooltypes
            foreach ( ToolType type in Utilities.PritalioToolTypes() )
                {
                if ( type == ToolType.Undefined )
                    continue; // do not add the Undefined item, because like the name says, it's undefined...

                // The translation key is the prefix plus the upper-cased enum name, so a type
                // named Abc gets the key "tooltype-ABC".
                CProTranslatedItem<ToolType> item = new CProTranslatedItem<ToolType>( type, PRITALIO_TOOL_PREFIX + type.ToString().ToUpper() );
                m_chkLstBoxToolType.Items.Add( item, true );
                // Every listed type starts out selected, so until Apply runs, Types holds all
                // types except Undefined.
                mySelectedTypes.Add( type );
                }
            }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary> 
        /// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose( bool disposing )
            {
            // The designer never assigns components here, so it normally stays null and only the
            // base dispose runs.
            if ( disposing && (components != null) )
                {
                components.Dispose();
                }
            base.Dispose( disposing );
            }
        #endregion construction / destruction 


        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private CProButton m_btnApply;
        private CProButton m_btnCancel;
        private CProCheckedListBox m_chkLstBoxMaterials;
        private CProCheckedListBox m_chkLstBoxToolType;
        private CProTabControl formTabControl1;
        private CProTabPage m_tab_ToolTypeFilter;
        private CProTabPage m_tab_MaterialFilter;
        private CProCheckBox m_chk_DefaultToolType;
        private CProCheckBox m_chk_DefaultMaterial;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Prefix of a tool type's translation key, as in the add-tool dialog.
        /// </summary>
        private const string PRITALIO_TOOL_PREFIX = "tooltype-";

        /// <summary>
        /// These two lists are shared by OnLoad, Apply and UpdateAvailableMaterials, and the Types
        /// and Materials setters can replace them.
        /// </summary>
        private List<ToolType> mySelectedTypes;
        private List<Material> mySelectedMaterials;
        /// <summary>
        /// Both flags are written only in Apply, so they are false until the dialog has been
        /// applied once.
        /// </summary>
        private bool myIsDefaultTypeFilter;
        private bool myIsDefaultMaterialFilter;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            TableLayoutPanel tableLayoutPanelMain;
            TableLayoutPanel tableLayoutPanelToolType;
            this.m_btnApply = new CProButton();
            this.m_btnCancel = new CProButton();
            this.formTabControl1 = new CProTabControl();
            this.m_tab_ToolTypeFilter = new CProTabPage();
            this.m_chk_DefaultToolType = new CProCheckBox();
            this.m_chkLstBoxToolType = new CProCheckedListBox();
            this.m_tab_MaterialFilter = new CProTabPage();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.m_chk_DefaultMaterial = new CProCheckBox();
            this.m_chkLstBoxMaterials = new CProCheckedListBox();
            tableLayoutPanelMain = new TableLayoutPanel();
            tableLayoutPanelToolType = new TableLayoutPanel();
            this.myBaseMainPanel.SuspendLayout();
            tableLayoutPanelMain.SuspendLayout();
            this.formTabControl1.SuspendLayout();
            this.m_tab_ToolTypeFilter.SuspendLayout();
            tableLayoutPanelToolType.SuspendLayout();
            this.m_tab_MaterialFilter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add( tableLayoutPanelMain );
            this.myBaseMainPanel.Size = new Size( 465, 498 );
            // 
            // tableLayoutPanelMain
            // 
            tableLayoutPanelMain.ColumnCount = 2;
            tableLayoutPanelMain.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
            tableLayoutPanelMain.ColumnStyles.Add( new ColumnStyle() );
            tableLayoutPanelMain.Controls.Add( this.m_btnApply, 0, 1 );
            tableLayoutPanelMain.Controls.Add( this.m_btnCancel, 1, 1 );
            tableLayoutPanelMain.Controls.Add( this.formTabControl1, 0, 0 );
            tableLayoutPanelMain.Dock = DockStyle.Fill;
            tableLayoutPanelMain.Location = new Point( 0, 26 );
            tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            tableLayoutPanelMain.RowCount = 2;
            tableLayoutPanelMain.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
            tableLayoutPanelMain.RowStyles.Add( new RowStyle() );
            tableLayoutPanelMain.Size = new Size( 465, 472 );
            tableLayoutPanelMain.TabIndex = 0;
            // 
            // m_btnApply
            // 
            this.m_btnApply.Anchor = AnchorStyles.Right;
            this.m_btnApply.AutoSize = true;
            this.m_btnApply.BackColor = Color.Transparent;
            this.m_btnApply.DisableForeColor = Color.FromArgb( 204, 204, 204 );
            this.m_btnApply.FillColor = Color.White;
            this.m_btnApply.Font = new Font( "Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel );
            this.m_btnApply.ForeColor = Color.White;
            this.m_btnApply.GradientBottom = Color.FromArgb( 22, 79, 142 );
            this.m_btnApply.GradientTop = Color.FromArgb( 0, 157, 224 );
            this.m_btnApply.Location = new Point( 210, 436 );
            this.m_btnApply.Margin = new Padding( 5, 7, 5, 7 );
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Padding = new Padding( 1 );
            this.m_btnApply.PrimaryButton = true;
            this.m_btnApply.Size = new Size( 120, 29 );
            this.m_btnApply.SizePolicy = CProButtonStdWidth.Standard;
            this.m_btnApply.TabIndex = 4;
            this.m_btnApply.LocKey = "APPLY";
            this.m_btnApply.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_btnApply.UseVisualStyleBackColor = false;
            this.m_btnApply.VisualTheme = StyleTheme.Light;
            this.m_btnApply.Click += new EventHandler( this.m_btnApply_Click );
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Right;
            this.m_btnCancel.AutoSize = true;
            this.m_btnCancel.BackColor = Color.Transparent;
            this.m_btnCancel.DisableForeColor = Color.FromArgb( 204, 204, 204 );
            this.m_btnCancel.FillColor = Color.White;
            this.m_btnCancel.Font = new Font( "Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel );
            this.m_btnCancel.ForeColor = Color.Black;
            this.m_btnCancel.GradientBottom = Color.FromArgb( 165, 165, 165 );
            this.m_btnCancel.GradientTop = Color.FromArgb( 222, 222, 222 );
            this.m_btnCancel.Location = new Point( 340, 436 );
            this.m_btnCancel.Margin = new Padding( 5, 7, 5, 7 );
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Padding = new Padding( 1 );
            this.m_btnCancel.PrimaryButton = false;
            this.m_btnCancel.Size = new Size( 120, 29 );
            this.m_btnCancel.SizePolicy = CProButtonStdWidth.Standard;
            this.m_btnCancel.TabIndex = 5;
            this.m_btnCancel.LocKey = "CANCEL";
            this.m_btnCancel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.m_btnCancel.UseVisualStyleBackColor = false;
            this.m_btnCancel.VisualTheme = StyleTheme.Light;
            this.m_btnCancel.Click += new EventHandler( this.m_btnCancel_Click );
            // 
            // formTabControl1
            // 
            this.formTabControl1.BackColor = Color.White;
            tableLayoutPanelMain.SetColumnSpan( this.formTabControl1, 2 );
            this.formTabControl1.Controls.Add( this.m_tab_ToolTypeFilter );
            this.formTabControl1.Controls.Add( this.m_tab_MaterialFilter );
            this.formTabControl1.Dock = DockStyle.Fill;
            this.formTabControl1.Font = new Font( "Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel );
            this.formTabControl1.GradientBottom = Color.FromArgb( 22, 79, 142 );
            this.formTabControl1.GradientTop = Color.FromArgb( 0, 157, 224 );
            this.formTabControl1.Location = new Point( 12, 3 );
            this.formTabControl1.Margin = new Padding( 12, 3, 12, 3 );
            this.formTabControl1.Name = "formTabControl1";
            this.formTabControl1.SelectedIndex = 0;
            this.formTabControl1.Size = new Size( 441, 423 );
            this.formTabControl1.TabControlBackColor = SystemColors.Window;
            this.formTabControl1.TabIndex = 8;
            // 
            // m_tab_ToolTypeFilter
            // 
            this.m_tab_ToolTypeFilter.BackColor = Color.White;
            this.m_tab_ToolTypeFilter.Controls.Add( tableLayoutPanelToolType );
            this.m_tab_ToolTypeFilter.Location = new Point( 4, 25 );
            this.m_tab_ToolTypeFilter.Name = "m_tab_ToolTypeFilter";
            this.m_tab_ToolTypeFilter.Padding = new Padding( 3 );
            this.m_tab_ToolTypeFilter.Size = new Size( 433, 394 );
            this.m_tab_ToolTypeFilter.TabIndex = 0;
            this.m_tab_ToolTypeFilter.LocKey = "TOOLTYPE_FILTER";
            // 
            // tableLayoutPanelToolType
            // 
            tableLayoutPanelToolType.ColumnCount = 1;
            tableLayoutPanelToolType.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
            tableLayoutPanelToolType.Controls.Add( this.m_chk_DefaultToolType, 0, 1 );
            tableLayoutPanelToolType.Controls.Add( this.m_chkLstBoxToolType, 0, 0 );
            tableLayoutPanelToolType.Dock = DockStyle.Fill;
            tableLayoutPanelToolType.Location = new Point( 3, 3 );
            tableLayoutPanelToolType.Name = "tableLayoutPanelToolType";
            tableLayoutPanelToolType.RowCount = 2;
            tableLayoutPanelToolType.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
            tableLayoutPanelToolType.RowStyles.Add( new RowStyle() );
            tableLayoutPanelToolType.Size = new Size( 427, 388 );
            tableLayoutPanelToolType.TabIndex = 9;
            // 
            // m_chk_DefaultToolType
            // 
            this.m_chk_DefaultToolType.AutoSize = true;
            this.m_chk_DefaultToolType.BackColor = Color.Transparent;
            this.m_chk_DefaultToolType.ButtonCheckedColor = Color.FromArgb( 222, 222, 222 );
            this.m_chk_DefaultToolType.ButtonContourColor = Color.FromArgb( 165, 165, 165 );
            this.m_chk_DefaultToolType.DisableForeColor = Color.FromArgb( 204, 204, 204 );
            this.m_chk_DefaultToolType.Dock = DockStyle.Fill;
            this.m_chk_DefaultToolType.Font = new Font( "Arial", 9F );
            this.m_chk_DefaultToolType.ForeColor = Color.Black;
            this.m_chk_DefaultToolType.GradientBottom = Color.FromArgb( 22, 79, 142 );
            this.m_chk_DefaultToolType.GradientTop = Color.FromArgb( 0, 157, 224 );
            this.m_chk_DefaultToolType.Location = new Point( 12, 366 );
            this.m_chk_DefaultToolType.Margin = new Padding( 12, 4, 12, 4 );
            this.m_chk_DefaultToolType.Name = "m_chk_DefaultToolType";
            this.m_chk_DefaultToolType.Size = new Size( 189, 23 );
            this.m_chk_DefaultToolType.TabIndex = 8;
            this.m_chk_DefaultToolType.LocKey = "ALL_TOOLTYPES";
            this.m_chk_DefaultToolType.UseVisualStyleBackColor = false;
            this.m_chk_DefaultToolType.VisualTheme = StyleTheme.Light;
            this.m_chk_DefaultToolType.CheckedChanged += new EventHandler( this.m_chk_DefaultToolType_SelectionChanged );
            // 
            // m_chkLstBoxToolType
            // 
            this.m_chkLstBoxToolType.BackColor = Color.White;
            this.m_chkLstBoxToolType.DisableUnchecks = true;
            this.m_chkLstBoxToolType.Dock = DockStyle.Fill;
            this.m_chkLstBoxToolType.Font = new Font( "Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel );
            this.m_chkLstBoxToolType.ForeColor = SystemColors.ControlText;
            this.m_chkLstBoxToolType.FormattingEnabled = true;
            this.m_chkLstBoxToolType.Location = new Point( 12, 3 );
            this.m_chkLstBoxToolType.Margin = new Padding( 12, 3, 12, 3 );
            this.m_chkLstBoxToolType.Name = "m_chkLstBoxToolType";
            this.m_chkLstBoxToolType.Size = new Size( 403, 346 );
            this.m_chkLstBoxToolType.Sorted = true;
            this.m_chkLstBoxToolType.TabIndex = 7;
            this.m_chkLstBoxToolType.VisualTheme = StyleTheme.Light;
            // 
            // m_tab_MaterialFilter
            // 
            this.m_tab_MaterialFilter.Controls.Add( this.tableLayoutPanel1 );
            this.m_tab_MaterialFilter.Location = new Point( 4, 25 );
            this.m_tab_MaterialFilter.Name = "m_tab_MaterialFilter";
            this.m_tab_MaterialFilter.Padding = new Padding( 3 );
            this.m_tab_MaterialFilter.Size = new Size( 751, 328 );
            this.m_tab_MaterialFilter.TabIndex = 1;
            this.m_tab_MaterialFilter.LocKey = "MATERIAL_FILTER";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
            this.tableLayoutPanel1.Controls.Add( this.m_chk_DefaultMaterial, 0, 1 );
            this.tableLayoutPanel1.Controls.Add( this.m_chkLstBoxMaterials, 0, 0 );
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point( 3, 3 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle() );
            this.tableLayoutPanel1.Size = new Size( 745, 322 );
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // m_chk_DefaultMaterial
            // 
            this.m_chk_DefaultMaterial.AutoSize = true;
            this.m_chk_DefaultMaterial.BackColor = Color.Transparent;
            this.m_chk_DefaultMaterial.ButtonCheckedColor = Color.FromArgb( 222, 222, 222 );
            this.m_chk_DefaultMaterial.ButtonContourColor = Color.FromArgb( 165, 165, 165 );
            this.m_chk_DefaultMaterial.DisableForeColor = Color.FromArgb( 204, 204, 204 );
            this.m_chk_DefaultMaterial.Dock = DockStyle.Fill;
            this.m_chk_DefaultMaterial.Font = new Font( "Arial", 9F );
            this.m_chk_DefaultMaterial.ForeColor = Color.Black;
            this.m_chk_DefaultMaterial.GradientBottom = Color.FromArgb( 22, 79, 142 );
            this.m_chk_DefaultMaterial.GradientTop = Color.FromArgb( 0, 157, 224 );
            this.m_chk_DefaultMaterial.Location = new Point( 12, 300 );
            this.m_chk_DefaultMaterial.Margin = new Padding( 12, 4, 12, 4 );
            this.m_chk_DefaultMaterial.Name = "m_chk_DefaultMaterial";
            this.m_chk_DefaultMaterial.Size = new Size( 184, 23 );
            this.m_chk_DefaultMaterial.TabIndex = 7;
            this.m_chk_DefaultMaterial.LocKey = "ALL_MATERIALS";
            this.m_chk_DefaultMaterial.UseVisualStyleBackColor = false;
            this.m_chk_DefaultMaterial.VisualTheme = StyleTheme.Light;
            this.m_chk_DefaultMaterial.CheckedChanged += new EventHandler( this.m_chk_DefaultMaterial_SelectionChanged );
            // 
            // m_chkLstBoxMaterials
            // 
            this.m_chkLstBoxMaterials.BackColor = Color.White;
            this.m_chkLstBoxMaterials.DisableUnchecks = true;
            this.m_chkLstBoxMaterials.Dock = DockStyle.Fill;
            this.m_chkLstBoxMaterials.Font = new Font( "Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel );
            this.m_chkLstBoxMaterials.ForeColor = SystemColors.ControlText;
            this.m_chkLstBoxMaterials.FormattingEnabled = true;
            this.m_chkLstBoxMaterials.Location = new Point( 12, 3 );
            this.m_chkLstBoxMaterials.Margin = new Padding( 12, 3, 12, 3 );
            this.m_chkLstBoxMaterials.Name = "m_chkLstBoxMaterials";
            this.m_chkLstBoxMaterials.Size = new Size( 721, 274 );
            this.m_chkLstBoxMaterials.TabIndex = 6;
            this.m_chkLstBoxMaterials.VisualTheme = StyleTheme.Light;
            // 
            // FormToolLibraryFilter
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size( 471, 508 );
            this.Name = "FormToolLibraryFilter";
            this.LocKey = "TOOLLIBRARY_FILTER";
            this.CloserPressed += new EventHandler<EventArgs>( this.m_btnCancel_Click );
            this.myBaseMainPanel.ResumeLayout( false );
            tableLayoutPanelMain.ResumeLayout( false );
            tableLayoutPanelMain.PerformLayout();
            this.formTabControl1.ResumeLayout( false );
            this.m_tab_ToolTypeFilter.ResumeLayout( false );
            tableLayoutPanelToolType.ResumeLayout( false );
            tableLayoutPanelToolType.PerformLayout();
            this.m_tab_MaterialFilter.ResumeLayout( false );
            this.tableLayoutPanel1.ResumeLayout( false );
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout( false );
            }

        #endregion Windows Form Designer generated code


        #region public members 

        /// <summary>
        /// Gets or sets the selected types.
        /// </summary>
        /// <value>The types.</value>
        public List<ToolType> Types
            {
            // Returns the live list rather than a copy, so Apply's clear-and-refill is visible to
            // anyone still holding this reference.
            get { return mySelectedTypes; }
            // The new list must not be null, because Apply and UpdateAvailableMaterials call Clear
            // on it.
            set { mySelectedTypes = value; }
            }

        /// <summary>
        /// Gets or sets the selected materials.
        /// </summary>
        /// <value>The materials.</value>
        public List<Material> Materials
            {
            get { return mySelectedMaterials; }
            set { mySelectedMaterials = value; }
            }

        /// <summary>
        /// updates the list of available materials
        /// </summary>
        /// <param name="theAvailableMaterials">The available materials.</param>
        /// <param name="IsDefault">The old value for "default filter active?"</param>
        internal void UpdateAvailableMaterials( IEnumerable<Material> theAvailableMaterials, bool IsDefault )
            {
            // Sorts by Name. The sort is deferred, so it is evaluated again each time the sequence
            // is enumerated below.
            IEnumerable<Material> aMaterialsEnumerable = theAvailableMaterials.OrderBy( aMaterial => aMaterial.Name );

            // When the "all" filter was active, the selection is replaced by every available
            // material so that newly available ones also count as selected.
            if ( IsDefault )
                {
                mySelectedMaterials.Clear();
                mySelectedMaterials.AddRange( aMaterialsEnumerable );
                }

            // Disabled markers are cleared before the items are cleared, because the markers refer
            // to the old item indices.
            m_chkLstBoxMaterials.ClearDisableItems();

            // update the list of available materials
            m_chkLstBoxMaterials.Items.Clear();

            if ( theAvailableMaterials != null )
                {
                MaterialIDComparer comparer = new MaterialIDComparer();

                foreach ( Material material in aMaterialsEnumerable )
                    {
                    // An item is checked when "all" is on or when the selection holds a material
                    // with the same ID, so a different object with a matching ID still counts.
                    bool isChecked = m_chk_DefaultMaterial.Checked || mySelectedMaterials.Contains( material, comparer );
                    int index = m_chkLstBoxMaterials.Items.Add( material, isChecked );

                    // While "all" is on, each item is also disabled so the user cannot uncheck it.
                    if ( m_chk_DefaultMaterial.Checked )
                        m_chkLstBoxMaterials.SetItemDisabled( index );
                    }
                }
            }

        /// <summary>
        /// Gets a value indicating whether default (ALL) tooltypes filter is enabled?
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is default type filter; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsDefaultTypeFilter
            {
            get
                {
                return myIsDefaultTypeFilter;
                }
            }

        /// <summary>
        /// Gets a value indicating whether default (ALL) materials filter enabled?
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is default material filter; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsDefaultMaterialFilter
            {
            get
                {
                return myIsDefaultMaterialFilter;
                }
            }

        /// <summary>
        /// Shows the test GUI.
        /// </summary>
        public void ShowTestGui()
            {
            // Blocks until the dialog closes; the dialog result is ignored.
            this.ShowDialog();
            }
        #endregion public members 

        #region EventHandler's 

        private void m_btnCancel_Click( object sender, EventArgs e )
            {
            // The selection lists and flags are left untouched, so the caller keeps the previous
            // filter. This handler also handles CloserPressed.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.Close();
            }

        /// <summary>
        /// Rebuilds both selections purely from the current check states and discards the previous
        /// contents.
        /// </summary>
        private void m_btnApply_Click( object sender, EventArgs e )
            {
            //
            // update type filter
            //
            mySelectedTypes.Clear();

            // update checked items
            foreach ( CProTranslatedItem<ToolType> translator in m_chkLstBoxToolType.CheckedItems )
                {
                mySelectedTypes.Add( translator.Value );
                }

            //
            // update material filter
            //
            mySelectedMaterials.Clear();

            // update checked items
            foreach ( object material in m_chkLstBoxMaterials.CheckedItems )
                {
                // Items are added only by UpdateAvailableMaterials, so each one should be a
                // Material.
                mySelectedMaterials.Add( material as Material );
                }

            // Saving the checkbox states lets the next OnLoad restore the "all" mode.
            myIsDefaultMaterialFilter = m_chk_DefaultMaterial.Checked;
            myIsDefaultTypeFilter = m_chk_DefaultToolType.Checked;

            // set dialog result value to okay.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;

            this.Close();
            }

        // check all stuff if ALL (TOOL_TYPE_FILTER.)
        private void actByCheckboxstate( Boolean theIsChecked, CProCheckedListBox theCorrespondingList )
            {
            // When checked, the whole list is disabled and every item checked, so Apply reads all
            // items as selected. When unchecked, the list is only re-enabled and items keep their
            // current check states.
            if ( theIsChecked )
                {
                // disable list and check all
                theCorrespondingList.Enabled = false;

                for ( int counter = 0; counter < theCorrespondingList.Items.Count; counter++ )
                    {
                    // check all items
                    theCorrespondingList.SetItemCheckState( counter, CheckState.Checked );
                    }
                }
            else
                // enable list
                theCorrespondingList.Enabled = true;
            }


        /// <summary>
        /// Runs on every CheckedChanged of the "all tool types" box.
        /// </summary>
        private void m_chk_DefaultToolType_SelectionChanged( object sender, EventArgs e )
            {
            actByCheckboxstate( m_chk_DefaultToolType.Checked, m_chkLstBoxToolType );
            }

        /// <summary>
        /// Runs on every CheckedChanged of the "all materials" box.
        /// </summary>
        private void m_chk_DefaultMaterial_SelectionChanged( object sender, EventArgs e )
            {
            actByCheckboxstate( m_chk_DefaultMaterial.Checked, m_chkLstBoxMaterials );
            }


        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"></see> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad( EventArgs e )
            {
            // call base method
            base.OnLoad( e );

            // refresh the translated tool type names
            foreach ( CProTranslatedItem<ToolType> translatedItem in m_chkLstBoxToolType.Items )
                {
                // Translations are refreshed on each load, so the names follow the current
                // language.
                translatedItem.UpdateTranslation();
                }

            //check all selected types and materials
            for ( int i = 0; i < m_chkLstBoxToolType.Items.Count; i++ )
                {
                CProTranslatedItem<ToolType> item = m_chkLstBoxToolType.Items[i] as CProTranslatedItem<ToolType>;
                // Check states are taken from the selection, which may have been replaced through
                // Types since construction.
                m_chkLstBoxToolType.SetItemChecked( i, mySelectedTypes.Contains( item.Value ) );
                }

            for ( int i = 0; i < m_chkLstBoxMaterials.Items.Count; i++ )
                {
                Material m = m_chkLstBoxMaterials.Items[i] as Material;
                // This uses the default equality of Material, unlike the ID comparer used in
                // UpdateAvailableMaterials.
                m_chkLstBoxMaterials.SetItemChecked( i, mySelectedMaterials.Contains( m ) );
                }

            // check listboxes
            m_chk_DefaultMaterial.Checked = IsDefaultMaterialFilter;
            // Setting Checked raises CheckedChanged only when the value changes. This explicit
            // call applies the state even when it stays the same, re-checking all items after the
            // selection-based pass above.
            actByCheckboxstate( IsDefaultMaterialFilter, m_chkLstBoxMaterials );

            m_chk_DefaultToolType.Checked = IsDefaultTypeFilter;
            // Called after the per-item checks, so a saved "all" state overrides any individual
            // unchecked types.
            actByCheckboxstate( IsDefaultTypeFilter, m_chkLstBoxToolType );
            }
        #endregion EventHandler's 
        }
    }
