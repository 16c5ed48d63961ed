/*
 * Lets the user review and edit the parameter set of each tool, spindle type and material
 * combination that ToolDBHandler.Instance returns. Each row added to the list is a
 * ToolMaterialMachine itself, so casts back from the list reach the data directly. On load, and on
 * every View menu click, FillToolList rebuilds the rows for the chosen validity filter and selects
 * the first row, which pushes that row's ToolParameters into the property grid. Row checkboxes
 * write IsValidTool, and Copy then Paste transfers seven parameter values from one row to every
 * selected row. OK persists through ToolDBHandler.Instance.Update, and Cancel removes each name
 * held in m_MaterialList from the database.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.ToolLibrary.Deprecated;
#endregion

namespace GALDELIO.Core.ToolLibrary
{
    public partial class FormToolParameters : CProBaseForm, TestGUIFormInterface
    {
        #region Enums, Inner Classes

        /// <summary>
        /// Filter for FillToolList and CheckMenus: All keeps every row, Valid keeps rows whose
        /// IsValidTool is true, and Invalid keeps those where it is false.
        /// </summary>
        enum ToolValidEnum { All, Valid, Invalid };

        /// <summary>
        /// Names the column that a ListViewItemComparer sorts by, in the same order the constructor
        /// adds the columns.
        /// </summary>
        internal enum ColumnsEnum
        {
            Tools,
            SpindlesType,
            Materials
        }

        #endregion

        #region Instance Attributes

        /// <summary>
        /// Holds a reference to the copied row rather than its values, so Paste reads the values as
        /// they are at paste time, including grid edits made after Copy.
        /// </summary>
        private System.Windows.Forms.ListViewItem m_CopyListViewItem;

        /// <summary>
        /// Material names that Cancel removes from the database; OK leaves them in place.
        /// </summary>
        private List<string> m_MaterialList;

        /// <summary>
        /// Created in code after InitializeComponent rather than by the designer; ColumnHeader
        /// compares these references to pick a sort.
        /// </summary>
        private System.Windows.Forms.ColumnHeader m_ColumnHeaderTool;
        private System.Windows.Forms.ColumnHeader m_ColumnHeadeSpindleType;
        private System.Windows.Forms.ColumnHeader m_ColumnHeaderMaterial;

        #endregion Instance Attributes

        #region Constructor

        public FormToolParameters()
        {
            // Created before anything else so that Cancel can always iterate it, even when it is
            // empty.
            m_MaterialList = new List<string>();

            // Must run before the headers are set up, because SetListColomnHeader reads the list's
            // width and adds to its Columns.
            InitializeComponent() ;

            this.m_ColumnHeaderTool = new System.Windows.Forms.ColumnHeader();
            this.m_ColumnHeadeSpindleType = new System.Windows.Forms.ColumnHeader();
            this.m_ColumnHeaderMaterial = new System.Windows.Forms.ColumnHeader();

            // m_ColumnHeaderTool
            SetListColomnHeader(m_ColumnHeaderTool, i18n_Core_ToolLibrary.Tool_Name, 2);

            // m_ColumnHeadeSpindleType
            SetListColomnHeader(m_ColumnHeadeSpindleType, i18n_Core_ToolLibrary.Spindle_Name, 4);

            // m_ColumnHeaderMaterial
            SetListColomnHeader(m_ColumnHeaderMaterial, i18n_Core_ToolLibrary.Material_Name, 4);

            // m_lstToolsParameters
            this.m_lstToolsParameters.CheckBoxes = true;

            // m_btnPaste
            this.m_btnPaste.Enabled = false;
        }

        #endregion Constructor

        #region Instance Methods

        #region Events

        //-------------------------------------------------------------------------
        private void FormToolParameters_Load(object sender, EventArgs e)
        {
            // Starts with the unfiltered view, matching the All Tools item the designer marks as
            // checked.
            FillToolList(ToolValidEnum.All);

        }

        #endregion Methods

        /// <summary>
        /// theWidth is a divisor of the list width, not pixels; with the designer width of 376,
        /// divisors 2, 4 and 4 give 188, 94 and 94, which fill the list exactly.
        /// </summary>
        private void SetListColomnHeader(ColumnHeader theColumnHeader, string theText, int theWidth ) 
        {
            theColumnHeader.Width = m_lstToolsParameters.Width / theWidth;
            theColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            theColumnHeader.Text = theText;

            m_lstToolsParameters.Columns.Add(theColumnHeader);
        }

         //-------------------------------------------------------------------------
        private void m_bOK_Click(object sender, EventArgs e)
        {
            // The property grid edits the ToolParameters objects in place, so this call is what
            // stores those edits before the dialog closes.
            ToolDBHandler.Instance.Update();
            DialogResult = DialogResult.OK;
            this.Close();
        }

        //-------------------------------------------------------------------------
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Removing all new Materials from Database
            foreach (var list in m_MaterialList)
            {
                ToolDBHandler.Instance.RemoveMaterial(list);
            }

            // DialogResult is set before Close so a ShowDialog caller receives Cancel.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        //-------------------------------------------------------------------------
        private List<ToolMaterialMachine> GetAllToolsCombination()
        {
            return ToolDBHandler.Instance.GetToolMaterialMachine();
        }

        //-------------------------------------------------------------------------
        private void FillToolList(ToolValidEnum theToolFilter)
        {
            // Menu checks are updated before the null check, so they show the requested filter
            // even when no data loads.
            CheckMenus(theToolFilter);

            var allToolMachines = GetAllToolsCombination();

            // On null the previous rows stay in the list unchanged.
            if (allToolMachines == null) { return; }

            // Change the List
            m_lstToolsParameters.Items.Clear();

            // Add ToolMaterialMachine in List
            foreach (ToolMaterialMachine item in allToolMachines)
            {
                // Filter for Tool
                if (theToolFilter == ToolValidEnum.Valid
                    && !item.IsValidTool)
                {
                    continue;
                }
                else if (theToolFilter == ToolValidEnum.Invalid
                        && item.IsValidTool)
                {
                    continue;
                }

                // Add Item
                ListViewItem myItem = m_lstToolsParameters.Items.Add(item);


                // Lets the spindle and material cells keep their own styling instead of copying
                // the row's.
                myItem.UseItemStyleForSubItems = false;

                // Add spindel
                myItem.SubItems.Add(item.SpindleType);

                // Add Material
                myItem.SubItems.Add(item.Material);
            }

            // Set first Item
            if (m_lstToolsParameters.Items == null) { return; }

            // When the filter leaves no rows, nothing is selected and the grid keeps the object it
            // already showed.
            if (m_lstToolsParameters.Items.Count <= 0) { return; }

            // Selecting the row raises SelectedIndexChanged, which loads its parameters into the
            // grid.
            this.m_lstToolsParameters.Items[0].Selected = true;
        }


        //-------------------------------------------------------------------------
        private void CheckMenus(ToolValidEnum theToolFilter)
        {
            switch (theToolFilter)
            {
                case ToolValidEnum.All:
                    this.m_allToolToolStripMenuItem.Checked = true;
                    this.m_validToolsToolStripMenuItem.Checked = false;
                    this.m_invalidToolsToolStripMenuItem.Checked = false;
                    break;
                case ToolValidEnum.Valid:
                    this.m_allToolToolStripMenuItem.Checked = false;
                    this.m_validToolsToolStripMenuItem.Checked = true;
                    this.m_invalidToolsToolStripMenuItem.Checked = false;
                    break;
                case ToolValidEnum.Invalid:
                    this.m_allToolToolStripMenuItem.Checked = false;
                    this.m_validToolsToolStripMenuItem.Checked = false;
                    this.m_invalidToolsToolStripMenuItem.Checked = true;
                    break;
            }
        }

        //-------------------------------------------------------------------------
        private void btnNewMaterial_Click(object sender, EventArgs e)
        {
        }

        //-------------------------------------------------------------------------
        private bool AddMaterial(string theName)
        {
            return false;
        }

        //-------------------------------------------------------------------------
        private void m_lstToolsParameters_SelectedIndexChanged(object sender, EventArgs e)
        {
            var curSelectedItem = this.m_lstToolsParameters.SelectedItems;
            if (curSelectedItem.Count > 0)
            {
                // Only the first selected row is shown, even when several rows are selected.
                this.m_propGridToolParameters.SelectedObject = (curSelectedItem[0] as ToolMaterialMachine).ToolParameters;
            }
        }

        //-------------------------------------------------------------------------
        private void m_lstToolsParameters_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            (e.Item as ToolMaterialMachine).IsValidTool = e.Item.Checked;
        }

        //-------------------------------------------------------------------------
        private void m_btnCopy_Click(object sender, EventArgs e)
        {
            var curSelectedItem = this.m_lstToolsParameters.SelectedItems;
            if (curSelectedItem.Count > 0)
            {
                // Only the first selected row becomes the copy source.
                m_CopyListViewItem = curSelectedItem[0];
                this.m_btnPaste.Enabled = true;
            }
        }

        //-------------------------------------------------------------------------
        private void m_btnPaste_Click(object sender, EventArgs e)
        {
            // Guards against pasting when no copy is pending.
            if (this.m_CopyListViewItem == null)
            {
                return;
            }

            var curSelectedItem = this.m_lstToolsParameters.SelectedItems;

            // Every selected row receives the values, including the source row if it is also
            // selected, which leaves it unchanged.
            foreach (ListViewItem item in curSelectedItem)
            {
                // for setting tool read only property
                ToolParameters toolParaCopy = (m_CopyListViewItem as ToolMaterialMachine).ToolParameters;

                ToolParameters toolPara = (item as ToolMaterialMachine).ToolParameters;

                toolPara.Z_Speed_mm_s = toolParaCopy.Z_Speed_mm_s;
                toolPara.FeedSpeed_mm_s = toolParaCopy.FeedSpeed_mm_s;
                toolPara.RotationSpeed_rpm = toolParaCopy.RotationSpeed_rpm;
                toolPara.MaxLifeCycle_mm = toolParaCopy.MaxLifeCycle_mm;
                toolPara.HeadDownTime_ms = toolParaCopy.HeadDownTime_ms;
                toolPara.Max_Penetration_depth_2_5D_mm = toolParaCopy.Max_Penetration_depth_2_5D_mm;
                toolPara.Z_Penetration_Offset_mm = toolParaCopy.Z_Penetration_Offset_mm;

            }

            // Redraws the grid so that it shows the pasted values when it is displaying one of the
            // target rows.
            this.m_propGridToolParameters.Refresh();
            // Disabling Paste and clearing the source allows one paste per copy; Copy must be
            // pressed again before the next paste.
            this.m_btnPaste.Enabled = false;
            m_CopyListViewItem = null;
        }

		/// <summary>
		/// The three View handlers differ only in the filter they pass, and each one reloads the
		/// rows from the database.
		/// </summary>
		private void allToolToolStripMenuItem_Click(object sender, EventArgs e)
		{
            FillToolList(ToolValidEnum.All);
		}

		private void validToolsToolStripMenuItem_Click(object sender, EventArgs e)
		{
            FillToolList(ToolValidEnum.Valid);
		}

		private void invalidToolsToolStripMenuItem_Click(object sender, EventArgs e)
		{
            FillToolList(ToolValidEnum.Invalid);
		}

        private void m_lstToolsParameters_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sorting an empty list has no effect, so the handler stops here.
            if (this.m_lstToolsParameters.Items.Count == 0) { return; }

            // Maps the clicked column index to its header, which is then compared by reference
            // against the three header fields.
            ColumnHeader columnHeader = this.m_lstToolsParameters.Columns[e.Column] ;

            // Create new sorter and set column
            if( columnHeader == this.m_ColumnHeaderTool )
            {
                this.m_lstToolsParameters.ListViewItemSorter = null;

                // set order
                if (this.m_lstToolsParameters.Sorting == SortOrder.None
                    || this.m_lstToolsParameters.Sorting == SortOrder.Ascending)
                {
                    // The tool column toggles the built-in Sorting property between descending and
                    // ascending, starting with descending. A comparer set by another column is
                    // removed first.
                    this.m_lstToolsParameters.Sorting = SortOrder.Descending;
                }
                else
                    this.m_lstToolsParameters.Sorting = SortOrder.Ascending;
            }
            else if( columnHeader == this.m_ColumnHeadeSpindleType)
            {
                // set sorter
                this.m_lstToolsParameters.ListViewItemSorter = new ListViewItemComparer(ColumnsEnum.SpindlesType);
            }
            else if( columnHeader == this.m_ColumnHeaderMaterial)
            {
                // set sorter
                this.m_lstToolsParameters.ListViewItemSorter = new ListViewItemComparer(ColumnsEnum.Materials);
            }

            // Call sorter
            this.m_lstToolsParameters.Sort();
        }

        /// <summary>
        /// The handler is empty, so the list keeps its default drag feedback.
        /// </summary>
        private void m_lstToolsParameters_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {

        }
        #endregion Instance Methods
    }
}
