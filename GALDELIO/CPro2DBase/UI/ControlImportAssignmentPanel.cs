/*
 * A Windows Forms panel for editing import assignments in a grid, plus two file path boxes and a
 * checkbox. Each grid row maps a file pattern to a format, a layer or template, and an aperture
 * list. The ImportAssignments property converts between rows and descriptors and turns the
 * localized placeholder choices into null. The placeholder strings are copied into the combo items
 * only when InitFormats and InitApertureLists run, so call UpdateLanguage before those Init
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ControlImportAssignmentPanel : GALDELIO.Core.UI.Common.CoreResources.Controls.CProUserControlPanel
    {
        private IList<string> myLayers;
        private IList<string> myTemplates;
        /// <summary>
        /// Cell values are matched against these placeholders by plain string equality, so they
        /// must equal the combo item text that was added by the Init methods.
        /// </summary>
        private string AutomaticValue = "Automatisch";
        private string ApertureListValue = "Apertur Liste";
        private string ManualValue = "manuell";
        private string NoneValue = "leer";
        /// <summary>
        /// The delegate is kept in a field, so the same instance subscribed in the constructor can
        /// later be removed with -=.
        /// </summary>
        private DataGridViewCellEventHandler myCellValueChangedHandler;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private CProLabel label1;
        private CProLabel label2;
        private CProTextBox myAssignmentFileEdt;
        private CProTextBox myApertureFileEdt;
        private CProButton myBrowseAssignmentBtn;
        private CProButton myBrowseApertureBtn;
        private TableLayoutPanel tableLayoutPanel4;
        private CProButton myAddBtn;
        private CProButton myRemoveBtn;
        private CProDataGridView myTable;
        private CProDataGridViewTextBoxColumn myFileColumn;
        private CProDataGridViewComboBoxColumn myFormatColumn;
        private CProDataGridViewComboBoxColumn myLayerColumn;
        private CProDataGridViewComboBoxColumn myApertureColumn;
        private CProGroupBox cProGroupBox1;
        private CProButton myNewBtn;
        private CProButton myCopyBtn;
        private CProGroupBox cProGroupBox2;
        private TableLayoutPanel tableLayoutPanel2;
        private CProGroupBox cProGroupBox3;
        private TableLayoutPanel tableLayoutPanel3;
        private FlowLayoutPanel flowLayoutPanel1;
        private CProCheckBox myAdjustExcellon;

        public string ImportAssignmentFile
        {
            get { return myAssignmentFileEdt.Text; }
            set { myAssignmentFileEdt.Text = value; }
        }
        public string ApertureTemplatesFile
        {
            get { return myApertureFileEdt.Text; }
            set { myApertureFileEdt.Text = value; }
        }
        public bool IsAdjustFiles
        {
            get { return myAdjustExcellon.Checked; }
            set { myAdjustExcellon.Checked = value; }
        }
        public ImportAssignmentDescriptor[] ImportAssignments
        {
            // Reads every grid row into a descriptor, replaces placeholder choices with null, and
            // keeps only rows that have a file pattern.
            get
            {
                List<ImportAssignmentDescriptor> result = new List<ImportAssignmentDescriptor>();
                foreach (DataGridViewRow row in myTable.Rows)
                {
                    ImportAssignmentDescriptor current = new ImportAssignmentDescriptor();
                    current.FilePattern = row.Cells[myFileColumn.Name].Value as string;
                    current.Format = row.Cells[myFormatColumn.Name].Value as string;
                    // A format cell holding the automatic placeholder is reported as a null
                    // Format.
                    if (current.Format == AutomaticValue)
                    {
                        current.Format = null;
                    }
                    current.IsApertureList = false;
                    current.LayerOrTemplate = row.Cells[myLayerColumn.Name].Value as string;
                    // The meaning of the layer cell depends on the format. An aperture list row
                    // maps the empty placeholder to null and sets IsApertureList. Any other row
                    // maps the manual placeholder to null. For example, Format "Apertur Liste"
                    // with layer "leer" gives IsApertureList true and LayerOrTemplate null.
                    if (current.Format == ApertureListValue)
                    {
                        current.IsApertureList = true;
                        if (current.LayerOrTemplate == NoneValue)
                        {
                            current.LayerOrTemplate = null;
                        }
                    }
                    else if (current.LayerOrTemplate == ManualValue)
                    {
                        current.LayerOrTemplate = null;
                    }
                    current.ApertureList = row.Cells[myApertureColumn.Name].Value as string;
                    if (current.ApertureList == ManualValue)
                    {
                        current.ApertureList = null;
                    }
                    // A file cell that is null or holds no string gives a null pattern, so that
                    // row is dropped.
                    if (!string.IsNullOrEmpty(current.FilePattern))
                    {
                        result.Add(current);
                    }
                }
                // When no row qualifies, the result is null rather than an empty array.
                return result.Count <= 0 ? null : result.ToArray();
            }
            set
            {
                // Existing rows are always removed first. A null value leaves the grid empty and
                // skips the refresh and selection steps below.
                myTable.Rows.Clear();
                if (value != null)
                {
                    ImportAssignmentDescriptor[] list = value;
                    for (int i = 0; i < list.Length; i++)
                    {
                        ImportAssignmentDescriptor current = list[i];
                        addAssignment(current);
                    }
                    // The layer refresh and the selection handler run once, after all rows have
                    // been added, and not once per row.
                    updateLayerList();
                    onSelectionChanged(this, new EventArgs());
                }
            }
        }
        public event EventHandler ApertureTemplateChanged;
        public event EventHandler AssignmentFileChanged;
        public ControlImportAssignmentPanel()
        {
            // The column widths and sorting are set after InitializeComponent, so they override
            // any designer values.
            this.InitializeComponent();
            myFormatColumn.MinimumWidth = 150;
            this.myLayerColumn.MinimumWidth = 150;
            this.myLayerColumn.Sorted = true;
            myApertureColumn.MinimumWidth = 150;
            myApertureColumn.Sorted = true;
            this.myCellValueChangedHandler = new DataGridViewCellEventHandler(onCellValueChanged);
            this.myTable.DataError += new DataGridViewDataErrorEventHandler(onDataError);
            this.myTable.CellValidated += new DataGridViewCellEventHandler(onCellValidated);
            this.myTable.CellValueChanged += this.myCellValueChangedHandler;
            this.myTable.SelectionChanged += new EventHandler(onSelectionChanged);
            // With null lists, the columns start out holding only their placeholder items. The
            // layer and template lists start out empty.
            this.InitFormats(null);
            this.InitLayers(null);
            this.InitApertureTemplates(null);
            InitApertureLists(null);
        }
        public void UpdateLanguage()
        {
            // Only the four strings are replaced here. Combo items that were already built keep
            // the old text until InitFormats and InitApertureLists run again, and until then the
            // getter's comparisons could fail.
            this.ApertureListValue = (string)GALDELIO.Core.UI.Common.CoreResources.StringResources.GetResource("Apertur Liste", this);
            this.ManualValue = (string)GALDELIO.Core.UI.Common.CoreResources.StringResources.GetResource("manuell", this);
            this.AutomaticValue = (string)GALDELIO.Core.UI.Common.CoreResources.StringResources.GetResource("Automatisch", this);
            this.NoneValue = (string)GALDELIO.Core.UI.Common.CoreResources.StringResources.GetResource("leer", this);
        }
        public void InitFormats(IList<string> theList)
        {
            // The two extra slots hold the aperture list and automatic placeholders. For example,
            // three formats give an array of five: indices 0 to 2 are copied, 3 is the aperture
            // list placeholder and 4 is the automatic one. A null or empty list gives just the two
            // placeholders.
            int length = 2;
            int theLength = 0;
            if (theList != null && theList.Count > 0)
            {
                theLength = theList.Count;
                length = length + theLength;
            }
            string[] result = new string[length];
            if (theList != null && theList.Count > 0)
            {
                theList.CopyTo(result, 0);
            }
            // theLength stays 0 for a null or empty list, so the placeholders always come after
            // the copied formats.
            result[theLength] = this.ApertureListValue;
            result[theLength + 1] = this.AutomaticValue;
            myFormatColumn.Items.Clear();
            myFormatColumn.Items.AddRange(result);
        }
        public void InitLayers(IList<string> theList)
        {
            // A null argument is replaced with an empty list, so later code can use myLayers
            // without a null check. The grid is not refreshed here.
            this.myLayers = theList;
            if (this.myLayers == null)
            {
                this.myLayers = new List<string>();
            }
        }
        public void InitApertureTemplates(IList<string> theList)
        {
            // The same null rule applies as for layers. Unlike InitLayers, the template list is
            // refreshed straight away.
            this.myTemplates = theList;
            if (this.myTemplates == null)
            {
                this.myTemplates = new List<string>();
            }
            this.updateTemplateList();
        }
        public void InitApertureLists(IList<string> theList)
        {
            // There is one extra slot for the manual placeholder. For example, two aperture lists
            // give the items list0, list1, manuell.
            int length = 1;
            int theLength = 0;
            if (theList != null && theList.Count > 0)
            {
                theLength = theList.Count;
                length = length + theLength;
            }
            string[] result = new string[length];
            if (theList != null && theList.Count > 0)
            {
                theList.CopyTo(result, 0);
            }
            result[theLength] = this.ManualValue;
            myApertureColumn.Items.Clear();
            myApertureColumn.Items.AddRange(result);
        }
    }
}
