/*
 * Hosts the import dialog: a grid of candidate files with a format, aperture list and layer combo
 * per row, preview tabs for a 2D view, an aperture table, the raw text and messages, and side tabs
 * for the parameter, Gerber option and aperture definition panels. Outside code fills it through
 * AddFile, DisplayFile, DisplayFileLayers, DisplayFileApertureLists and DisplayApertures, and
 * reads the user's choices back through the Get methods and the file-list properties. Grid and
 * panel handlers cache the current file, format and aperture list and raise the public events.
 * While the fill methods write cells, the myBusy flag makes the cell handlers ignore the resulting
 * grid events. Progress from other threads reaches the status strip through InternalProgressable,
 * which marshals each call onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
    public partial class FormImport : OperationView
    {
        /// <summary>
        /// Shared by every instance; a caller passes one of these to StatusIcon, which turns it
        /// into a bitmap for the status strip icon label.
        /// </summary>
        public static Icon ErrorIcon    = CoreResources.Icons.Messages_ShowErrorMessages;     //<-- Property Icon for Error statusbar meassages
        public static Icon InfoIcon     = CoreResources.Icons.Messages_ShowInfoMessages;      //<-- Property Icon for Info statusbar meassages
        public static Icon WarningIcon  = CoreResources.Icons.Messages_ShowWarningMessages;   //<-- Property Icon for Warning statusbar meassages

        /// <summary>
        /// updateApertureTableRow indexes these tables by casting an aperture's type or mode to
        /// int, and onApertureChanged turns a type index back into ApertureType. Entry order must
        /// therefore follow the enum order, and each image array must stay parallel to its name
        /// array. The names are translation keys, translated only when shown.
        /// </summary>
        private static Image[] ApertureTypeImages;                  //<-- Property aperture type images for aperture window
        private static string[] ApertureTypeNames;                  //<-- Property aperture type names for aperture window
        private static Image[] ApertureModeImages;                  //<-- Property aperture mode images for aperture window
        private static string[] ApertureModeNames;                  //<-- Property aperture mode names for aperture window

        #region Constructor

        /// <summary>
        /// Builds the designer layout, adds the 3D viewport by hand, fixes the splitter and column
        /// value types, and wires the grid, tab and panel events. The error cell style is created
        /// here before any row can use it.
        /// </summary>
        public FormImport()
        {
            // Must run first; every later statement touches controls that it creates.
            InitializeComponent();

            //
            // ViewControl use ToolStripButtons ->
            // so create ViewControl not with designer!
            //

            myViewPort = new ViewControl();

            // LicenseManager reports Designtime while the form is hosted in the Visual Studio
            // designer, so the viewport is created but not placed on the page there.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                myViewPage.Controls.Add(myViewPort);
                myViewPort.Dock = DockStyle.Fill;
                myViewPort.Name = "myViewPort";
                myViewPort.MinimumSize = new Size(40, 30);
            }

            //
            // adjust init size of main panel and bottom panel
            //
            splitContainer2.Panel2MinSize = 240;
            // With the designer width of 658 the splitter lands at 658 - 240 = 418, leaving the
            // parameter side exactly its 240 pixel minimum; Panel2 is the fixed panel, so later
            // resizes give extra width to the preview side.
            splitContainer2.SplitterDistance = splitContainer2.Width - splitContainer2.Panel2MinSize;

            //
            // form should be maximizible and resizable
            //
            MaximizeIconVisible = true;

            //
            // setup column properties
            //
            myFileNameColumn.ValueType = typeof(string);
            // The grid passes a column's ValueType as DesiredType to CellParsing, which lets
            // onCellValueParsing map the text picked in these combos back to the matching
            // descriptor object.
            myFormatColumn.ValueType = typeof(FormatDescriptor);
            myAperturesListColumn.ValueType = typeof(ApertureListDescriptorObject);
            myLayerColumn.ValueType = typeof(string);

            //
            // event handling
            // 
            myTableView.SelectionChanged += onSelectionChanged;
            // The CellParsing, CellContentClick and CellValueChanged handlers return at once while
            // myBusy is set; SelectionChanged has no such guard.
            myTableView.CellParsing += onCellValueParsing;
            myTableView.CellContentClick += onCellContentClick;
            myTableView.CellValueChanged += onCellValueChanged;
            myTableView.DataError += onDataError;
            // Switching preview tabs loads the text view lazily and adds or removes the aperture
            // definition page.
            myPreviewTabs.SelectedIndexChanged += onPreviewTabChanged;
            myApertureTable.SelectionChanged += onApertureSelectionChanged;

            // Each panel's ValueChanged is turned into one of this form's public events, with the
            // form as sender except where noted in the handlers.
            myParametersPage.ValueChanged += onParametersChanged;
            myOptionsPage.ValueChanged += onGerberOptionsChanged;
            myAperturePage.ValueChanged += onApertureChanged;

            //
            // setup progress and status line
            //
            myProgressable = new InternalProgressable(myStatusLbl, myProgressBar);

            //
            // create cell style for missing format
            //
            myErrorStyle = new DataGridViewCellStyle(myTableView.DefaultCellStyle);
            // Rows of files that are not loaded or have an undefined format get this grey style.
            // LoadedFiles tells loaded rows apart by checking whether a row's style object is the
            // grid's DefaultCellStyle itself, so the loaded state lives in which style object a
            // row holds.
            myErrorStyle.ForeColor = System.Drawing.SystemColors.GrayText;

            //
            // init status line
            //
            myStatusLbl.Text = TranslationController.tr("LBL_READY", this);

            //
            // sort message window from high to low
            //
            myMessageView.SetAscendingMessageSorting(true);
        }

        #endregion

        #region Public Methods

        /// <see cref="OperationView"/>
        public override bool LocalizeObject()
        {
            // Every panel is localized even after an earlier failure, because each call is its own
            // if rather than a short-circuit chain; the result is false when any one step fails.
            bool ret = base.LocalizeObject(); 

            // Reload translation of the used user controls
            if (myParametersPage.LocalizeObject(this) == false)
            {
                ret = false;
            }

            if (myOptionsPage.LocalizeObject(this) == false)
            {
                ret = false;
            }

            if (myAperturePage.LocalizeObject(this) == false)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Clear all lists and displays
        /// </summary>
        public void InitEmpty()
        {
            //
            // clear grids
            //
            myTableView.Rows.Clear();
            // Clearing both grids drops the row Tags that link aperture rows to their descriptor
            // objects.
            myApertureTable.Rows.Clear();

            //
            // clear messages
            //
            myTextBox.Clear();
            myMessageView.Clear();

            //
            // clear displayed informations
            //
            myCurrentFile = null;
            // With these cleared, the next row that becomes selected always counts as a change in
            // onSelectionChanged, so CurrentFileChanged is raised for it.
            myCurrentFormat = null;
            myCurrentApertureList = null;

            //
            // close dynamic tab pages
            //
            myPreviewTabs.SelectedIndex = 0;
            // Reset so that Gerber option edits in a new session go through
            // CurrentParametersChanged rather than CurrentGerberOptionsChanged; see
            // onGerberOptionsChanged.
            myOptionsPage.ApplyAllGerber = false;

            // Removes every side page; updateFormat and the aperture handlers insert the right
            // ones again once a file becomes current.
            myParameterTabs.TabPages.Clear();    // Format specific dialog
            myParameterTabs.Visible = false;
        }

        /// <summary>
        /// Init file format list
        /// </summary>
        /// <param name="theFormats">all available formats used in comboboxes.</param>
        public void InitFormats(FormatDescriptor[] theFormats)
        {
            // The column's item list is shared by all format cells, since no per-cell items are
            // set for them. AddFile assigns these objects as cell values; a combo cell whose value
            // is not among its items raises the grid's DataError event, so formats should be set
            // up here before files are added.
            myFormatColumn.Items.Clear();

            //
            // all file formats
            //
            if (theFormats != null && theFormats.Length > 0)
            {
                myFormatColumn.Items.AddRange(theFormats);
            }

            //
            // aperture list file format
            //
            if (ApertureListFormat != null && !myFormatColumn.Items.Contains(ApertureListFormat))
            {
                // The aperture-list and undefined formats are appended after the given formats,
                // and only if the list does not contain them yet, so repeated calls add no
                // duplicates.
                myFormatColumn.Items.Add(ApertureListFormat);
            }

            //
            // undefined format for files with unknown format.
            //
            if (UndefinedFormat != null && !myFormatColumn.Items.Contains(UndefinedFormat))
            {
                myFormatColumn.Items.Add(UndefinedFormat);
            }
        }

        /// <summary>
        /// Add file name to input, test for unique file
        /// </summary>
        /// <param name="theFileName">the file name to add</param>
        /// <returns>true if file is unique</returns>
        public bool AddFile(string theFileName, FormatDescriptor theFormat, int theOrder)
        {
            // Uniqueness is checked on the full path kept in the hidden path column, not the shown
            // file name, so same-named files from different folders each get a row.
            if (findFileRow(theFileName) != null)
            {
                return false;                                                       // already loaded
            }

            //
            // file name unique -> add to list
            //
            int index = myTableView.Rows.Add(new DataGridViewRow());
            // The flag is raised around the cell writes below so that onCellValueChanged does not
            // treat them as user edits and notify subscribers.
            myBusy = true;

            DataGridViewRow row = myTableView.Rows[index];
            // The order goes into column 0 and the file name into column 3; AlphabeticalFileSort
            // reads cells by exactly these indexes, so the column order in the designer must not
            // change.
            row.Cells["myOrderColumn"].Value = theOrder;
            // A new row starts unselected; DisplayFile later sets the select box to the load
            // result.
            row.Cells["mySelectColumn"].Value = false;
            row.Cells["myFilePathColumn"].Value = theFileName;
            row.Cells["myFileNameColumn"].Value = Path.GetFileName(theFileName);

            DataGridViewComboBoxCell cell = row.Cells["myFormatColumn"] as DataGridViewComboBoxCell;

            // A null format and the undefined format both end up as UndefinedFormat, and the row
            // is greyed, which also keeps it out of LoadedFiles until DisplayFile reports it
            // loaded.
            if (theFormat != null && theFormat !=  UndefinedFormat)
            {
                cell.Value = theFormat;
            }
            else
            {
                cell.Value = UndefinedFormat;
                row.DefaultCellStyle = myErrorStyle;
            }

            // Both combos stay locked until DisplayFileLayers or DisplayFileApertureLists fill and
            // unlock them.
            row.Cells["myLayerColumn"].ReadOnly = true;
            row.Cells["myAperturesListColumn"].ReadOnly = true;

            row.Cells["mySelectColumn"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            myBusy = false;
            return true;
        }

        /// <summary>
        /// Remove file name from input.
        /// </summary>
        /// <param name="theFileNames">file names to remove</param>
        public void RemoveFiles(string[] theFileNames)
        {
            // A null or empty array does nothing, and names without a row are skipped silently.
            if (theFileNames != null && theFileNames.Length > 0)
            {
                // Layout is suspended so removing many rows triggers one relayout at the end
                // instead of one per row.
                myTableView.SuspendLayout();

                foreach (string file in theFileNames)
                {
                    DataGridViewRow row = findFileRow(file);
                    if (row != null)
                    {
                        myTableView.Rows.Remove(row);
                    }
                }
                myTableView.ResumeLayout();
            }
        }

        /// <summary>
        /// Display loaded file name and format.
        /// </summary>
        /// <param name="theFileName">the file name to display</param>
        /// <param name="theLoaded">true if the file is loaded</param>
        public void DisplayFile(string theFileName, bool theLoaded, int theOrder, 
            string theSize, int theCodePage)
        {
            // Updates the row of one file after a load attempt: select state, order, size,
            // encoding and style. The layer and aperture list combos are emptied here, so
            // DisplayFileLayers and DisplayFileApertureLists must be called afterwards to fill
            // them again.
            DataGridViewRow row = findFileRow(theFileName);
            if (row == null)
            {
                return;
            }

            myBusy = true;
            // The select box takes the load result, so a successfully loaded file is marked for
            // import by default.
            row.Cells["mySelectColumn"].Value = theLoaded;
            row.Cells["myOrderColumn"].Value = theOrder;

            DataGridViewComboBoxCell cell;

            //
            // when loading aperture list, file layers and aperture will be displayed
            //
            if (!theLoaded || row.Cells["myFormatColumn"].Value != ApertureListFormat)
            {
                cell = row.Cells["myLayerColumn"] as DataGridViewComboBoxCell;
                cell.Value = null;              // to avoid exceptions when clear items
                cell.Items.Clear();
                cell.ReadOnly = true;
            }

            // The aperture list combo is always emptied, including for aperture-list files.
            cell = row.Cells["myAperturesListColumn"] as DataGridViewComboBoxCell;
            cell.Value = null;                  // to avoid exceptions when clear items
            cell.Items.Clear();
            cell.ReadOnly = true;

            // Reset to false here; DisplayFileLayers sets it again from its theLayerFromFile
            // argument.
            row.Cells["myFileLayerColumn"].Value = false;
            row.Cells["mySizeColumn"].Value = theSize;

            // A code page of 0 or below means Encoding.Default; a positive value such as 1252
            // yields the Windows-1252 encoding, and GetEncoding throws for a number it does not
            // know.
            Encoding enc = System.Text.Encoding.Default;
            if (theCodePage > 0)
            {
                enc = System.Text.Encoding.GetEncoding(theCodePage);
            }
            row.Cells["myEncodingColumn"].Value = enc;

            //
            // display model size in parameters page
            //
            if (myCurrentFile == theFileName)
            {
                // Only the current file's size goes to the parameters page right away; for other
                // files the Parameters setter reads the size column when they become current.
                myParametersPage.ModelSize = theSize;
            }

            // Assigning the grid's own DefaultCellStyle object, rather than a copy, is what
            // LoadedFiles checks for.
            if (theLoaded)
            {
                row.DefaultCellStyle = myTableView.DefaultCellStyle;
                row.Cells["mySelectColumn"].ReadOnly = false;
            }
            else
            {
                row.DefaultCellStyle = myErrorStyle;
                row.Cells["mySelectColumn"].ReadOnly = true;
            }

            // The alignment is set again because assigning DefaultCellStyle above may change how
            // the select cell is aligned.
            row.Cells["mySelectColumn"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            //
            // simple sort file list by name
            // 
            myTableView.BeginInvoke(new MethodInvoker(sortFileListByName));

            // The sort posted just above through BeginInvoke runs later from the message queue,
            // after this method returns and after the flag is cleared.
            myBusy = false;
        }

        /// <summary>
        /// Fill layer list
        /// </summary>
        /// <param name="theLayerList">the layer list, if null use default layers from list</param>
        /// <param name="theCurrentLayer">current select layer, if null use from list</param>
        public void DisplayFileLayers(string theFileName, string[] theLayerList, string theCurrentLayer,
            bool theLayerFromFile, bool theLayerSelectable, bool theLayerEditable)
        {
            // Fills one file's layer combo and sets whether it can be chosen or typed into. An
            // unknown file name does nothing.
            DataGridViewRow row = findFileRow(theFileName);
            if (row == null)
            {
                return;
            }

            myBusy = true;
            DataGridViewComboBoxCell cell = row.Cells["myLayerColumn"] as DataGridViewComboBoxCell;
            // The value is cleared before the items, so the cell never holds a value that is
            // missing from its item list.
            cell.Value = null;           // to avoid exceptions when clear items
            cell.Items.Clear();

            // For layers {"Top","Bottom"} and current layer "Inner1", the items become Top,
            // Bottom, Inner1 with Inner1 chosen; with no current layer, Top is chosen. A null or
            // empty list leaves the combo empty with a null value.
            if (theLayerList != null && theLayerList.Length > 0)
            {
                cell.Items.AddRange(theLayerList);

                if (!string.IsNullOrEmpty(theCurrentLayer))
                {
                    if (!cell.Items.Contains(theCurrentLayer))
                    {
                        cell.Items.Add(theCurrentLayer);
                    }

                    cell.Value = theCurrentLayer;
                }
                else
                {
                    cell.Value = theLayerList[0];     // use first layer 
                }
            }

            // The combo is read-only unless it is selectable; the editable flag only counts when
            // it is selectable.
            cell.ReadOnly = !theLayerSelectable;
            if (theLayerSelectable)
            {
                // With the DropDown style the user may type a layer name that is not in the list;
                // onCellValueParsing and onCellValueChanged then add that text to the cell's
                // items.
                if (theLayerEditable)
                {
                    (cell as DataGridViewComboBoxColumnEditable.DataGridViewComboBoxCellEditable).DropDownStyle = ComboBoxStyle.DropDown;
                }
            }

            // GetSelectedLayer reads this flag to decide whether the first layer entry means use
            // the layers stored in the file.
            row.Cells["myFileLayerColumn"].Value = theLayerFromFile;
            myBusy = false;
        }

        /// <summary>
        /// Fill the aperture list that can used with Gerber files
        /// </summary>
        /// <param name="theApertureLists">all valid aperture lists</param>
        /// <param name="theCurrentApertureList">currently used aperture list</param>
        public void DisplayFileApertureLists(string theFileName,
            ApertureListDescriptorObject[] theApertureLists, ApertureListDescriptorObject theCurrentApertureList,
            bool theApertureListSelectable)
        {
            // Fills one file's aperture list combo, chooses a list and decides whether the file
            // can be selected for import. An unknown file name does nothing.
            DataGridViewRow row = findFileRow(theFileName);
            if (row == null)
            {
                return;
            }

            myBusy = true;
            DataGridViewComboBoxCell cell = row.Cells["myAperturesListColumn"] as DataGridViewComboBoxCell;
            cell.Value = null;           // to avoid exceptions when clear items
            cell.Items.Clear();

            if (theApertureLists != null && theApertureLists.Length > 0)
            {
                cell.Items.AddRange(theApertureLists);

                // The given current list is used only if the combo's items contain it; otherwise
                // the first list is chosen, so a non-empty list never leaves the combo without a
                // value.
                if (theCurrentApertureList != null && cell.Items.Contains(theCurrentApertureList))
                {
                    cell.Value = theCurrentApertureList;
                }
                else
                {
                    // else take the first aperture table
                    cell.Value = theApertureLists[0];
                }
            }

            // Keeps the cached current aperture list in step, but only when this row is the
            // current file.
            if (myCurrentFile == theFileName)
            {
                myCurrentApertureList = cell.Value as ApertureListDescriptorObject;
            }

            cell.ReadOnly = !theApertureListSelectable;

            // This overrides the read-only state DisplayFile gave the select box, so calling this
            // after DisplayFile makes even an unloaded row selectable unless the check below locks
            // it again.
            row.Cells["mySelectColumn"].ReadOnly = false;
            // mySelectAperture is dereferenced whenever a current list is given, so
            // SelectApertureList must be set before this is called with a non-null list. Matching
            // is by name, not by reference.
            if (theCurrentApertureList != null &&  theCurrentApertureList.Name == mySelectAperture.Name)
            {
                // temporary select aperture list can not active used in file list
                row.Cells["mySelectColumn"].Value = false;
                row.Cells["mySelectColumn"].ReadOnly = true;    // block change
            }
            myBusy = false;
        }

        /// <summary>
        /// Display the gerber text file 
        /// </summary>
        /// <param name="theFileName">the file to display</param>
        public void DisplayTextFile(string theFileName)
        {
            // Index 2 is the text page, from the order the designer adds the preview pages. The
            // file is read only while that page is showing and differs from the file already
            // shown; otherwise onPreviewTabChanged loads it when the page is opened.
            if ((myPreviewTabs.SelectedIndex == 2) && (theFileName != myDisplayedFile))
            {
                if (!string.IsNullOrEmpty(theFileName))
                {
                    // The file is decoded with the encoding stored in its row via GetFileEncoding.
                    // Access and I/O errors become a warning box whose caption comes from another
                    // form's translation context; other exception types are not caught here.
                    try
                    {
                        //
                        // read the file
                        //
                        StreamReader sr = new StreamReader(theFileName, GetFileEncoding(theFileName));
                        myTextBox.Text = sr.ReadToEnd();
                        sr.Close();
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        CProMessageBox.ShowWarningOn(this,
                            TranslationController.tr("CAPTION_WARNING", "GALDELIO.Core.UI.Print.FormPrintDialog"),
                            ex.Message);
                    }
                    catch (IOException ex)
                    {
                        CProMessageBox.ShowWarningOn(this,
                            TranslationController.tr("CAPTION_WARNING", "GALDELIO.Core.UI.Print.FormPrintDialog"),
                            ex.Message);
                    }
                }
                else
                {
                    myTextBox.Clear();
                }

                // Recorded even after a failed read, so the same file is not read again until a
                // different one has been shown.
                myDisplayedFile = theFileName;
            }
        }

        /// <summary>
        /// Display the given aperture list.
        /// </summary>
        public void DisplayApertures(IList<ApertureDescriptorObject> theApertures)
        {
            // Rebuilds the aperture table from the list. Each row's Tag keeps the descriptor
            // object itself, which onApertureChanged later changes in place.
            myApertureTable.SuspendLayout();
            
            // clear old tabel and selection
            myApertureTable.Rows.Clear();

            if (theApertures != null && theApertures.Count > 0)
            {
                foreach (ApertureDescriptorObject aperture in theApertures)
                {
                    // Null entries are skipped, so row indexes can differ from list indexes.
                    if (aperture != null)
                    {
                        // create row element
                        int index = myApertureTable.Rows.Add(new DataGridViewRow());
                        DataGridViewRow row = myApertureTable.Rows[index];
                        row.Tag = aperture;                                 // store link
                        updateApertureTableRow(row);
                    }
                }
            }

            myApertureTable.ResumeLayout();

            // select first entry
            if (myApertureTable.RowCount > 0)
            {
                // The handler is also called directly so that the aperture definition page shows
                // row 0 as soon as the table is filled.
                myApertureTable.Rows[0].Selected = true;
                onApertureSelectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Display operation status message.
        /// </summary>
        public void DisplayStatus(string theMessage)
        {
            myStatusLbl.Text = theMessage;
            // Invalidate only schedules a repaint; InternalProgressable.reset additionally forces
            // an immediate Update.
            myStatusLbl.Invalidate();
        }

        /// <summary>
        /// Returns the current selected format of the given file
        /// </summary>
        public FormatDescriptor GetFileFormat(string theFileName)
        {
            // Returns null for an empty name, a file with no row, or a cell whose value is not a
            // FormatDescriptor.
            FormatDescriptor format = null;

            if (!string.IsNullOrEmpty(theFileName))
            {
                // find file name
                DataGridViewRow row = findFileRow(theFileName);

                if (row != null)
                {
                    format = row.Cells["myFormatColumn"].Value as FormatDescriptor;
                }
            }

            return format;
        }

        /// <summary>
        /// Returns the file select state
        /// </summary>
        public bool IsFileSelected(string theFileName)
        {
            bool selected = false;

            if (!string.IsNullOrEmpty(theFileName))
            {
                DataGridViewRow row = findFileRow(theFileName);
                if (row != null)
                {
                    // The cast needs a boolean cell value; rows made by AddFile always have one.
                    selected = (bool)row.Cells["mySelectColumn"].Value;
                }
            }

            return selected;
        }

        /// <summary>
        /// Return the layer selection, if file contains layer informations return 
        /// theUseFileLayers = true and return the file name.
        /// </summary>
        public string GetSelectedLayer(string theFileName, out bool theUseFileLayers)
        {
            // Example: with the file-layer flag true and the first layer entry chosen for
            // "C:\data\top.gbr", the result is "top.gbr" with theUseFileLayers true. A found row
            // with an empty layer combo returns null, while an empty name or unknown file returns
            // string.Empty.
            string layer = string.Empty;
            theUseFileLayers = false;

            if (!string.IsNullOrEmpty(theFileName))
            {
                DataGridViewRow row = findFileRow(theFileName);
                if (row != null)
                {
                    DataGridViewComboBoxCell cell = row.Cells["myLayerColumn"] as DataGridViewComboBoxCell;

                    layer = cell.Value as string;

                    // Boolean true.CompareTo(object) gives 0 only for a boxed true, and a positive
                    // value for null.
                    if ((true.CompareTo(row.Cells["myFileLayerColumn"].Value) == 0) &&
                        (layer != null) && layer.Equals(cell.Items[0]))
                    {
                        theUseFileLayers = true;
                        layer = Path.GetFileName(theFileName);
                    }
                }
            }

            return layer;
        }

        /// <summary>
        /// Return the selected aperture list
        /// </summary>
        public ApertureListDescriptorObject GetSelectedApertureList(string theFileName)
        {
            // Returns null when the name is empty, the file has no row, or no list is chosen.
            ApertureListDescriptorObject aperture = null;

            if (!string.IsNullOrEmpty(theFileName))
            {
                DataGridViewRow row = findFileRow(theFileName);
                if (row != null)
                {
                    aperture = row.Cells["myAperturesListColumn"].Value as ApertureListDescriptorObject;
                }
            }

            return aperture;
        }

        /// <summary>
        /// Return the encoding of the given file
        /// </summary>
        public Encoding GetFileEncoding(string theFileName)
        {
            // Encoding.Default is returned for an empty name or a file that has no row.
            Encoding enc = System.Text.Encoding.Default;

            if (!string.IsNullOrEmpty(theFileName))
            {
                DataGridViewRow row = findFileRow(theFileName);
                if (row != null)
                {
                    // The cell can be null until DisplayFile has run for the row. Then the
                    // default encoding is returned.
                    enc = (row.Cells["myEncodingColumn"].Value as Encoding) ?? System.Text.Encoding.Default;
                }
            }

            return enc;
        }

        /// <summary>
        /// Collects the default parameter strings for a format; theFormat must not be null. Formats
        /// whose Format string contains "Gerber" (case-sensitive) also get the Gerber option
        /// defaults.
        /// </summary>
        public string[] GetDefaultParameters(FormatDescriptor theFormat)
        {
            string[] par = myParametersPage.GetDefaultParameters(theFormat.Format);

            if (theFormat.Format.Contains("Gerber"))
            {
                // add default gerber parameters
                string[] def = myOptionsPage.DefaultParameters;
                if (def != null)
                {
                    if (par != null)
                    {
                        // Format defaults come first: for 3 format entries and 6 option entries
                        // the result has 9 entries, the options at indexes 3 to 8.
                        string[] helper = new string[par.Length + def.Length];
                        par.CopyTo(helper, 0);
                        def.CopyTo(helper, par.Length);
                        par = helper;
                    }
                    else
                    {
                        par = def;
                    }
                }
            }
            return par;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns or sets the current file
        /// </summary>
        public string CurrentFile
        {
            get { return myCurrentFile; }
            set
            {
                // The search runs when nothing is current or the value differs; a path with no row
                // leaves everything unchanged. Because myCurrentFile is set before CurrentCell
                // moves, onSelectionChanged then finds the path unchanged and does not raise
                // CurrentFileChanged for this switch.
                if (string.IsNullOrEmpty(myCurrentFile) || (myCurrentFile != value))
                {
                    foreach (DataGridViewRow row in myTableView.Rows)
                    {
                        // ToString needs a non-null path cell; rows made by AddFile always have
                        // one.
                        if (row.Cells["myFilePathColumn"].Value.ToString() == value)
                        {
                            myCurrentFile = value;
                            myCurrentFormat = row.Cells["myFormatColumn"].Value as FormatDescriptor;
                            myCurrentApertureList = row.Cells["myAperturesListColumn"].Value as ApertureListDescriptorObject;

                            // updateFormat runs before the current cell moves, so the side tabs
                            // already match the new file when the selection events arrive.
                            updateFormat();                      // set parameter and option tab pages

                            //
                            // Set current cell -> will fire all events
                            //
                            myTableView.CurrentCell = row.Cells["mySelectColumn"];        
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the format of the select file
        /// </summary>
        public FormatDescriptor CurrentFormat
        {
            get { return myCurrentFormat; }
            set
            {
                // Needs a current row. The value is accepted only if it is, by reference, one of
                // the current row's combo items; anything else is ignored. The cache is set before
                // the cell, so the resulting CellValueChanged finds no change: neither
                // updateFormat nor CurrentFormatChanged runs.
                if ((myCurrentFormat == null) || (myCurrentFormat != value))
                {
                    DataGridViewComboBoxCell cell = myTableView.CurrentRow.Cells["myFormatColumn"] as DataGridViewComboBoxCell;

                    //
                    // find value in combobox item list
                    //
                    foreach (object it in cell.Items)
                    {
                        if (it == value)
                        {
                            myCurrentFormat = value;
                            cell.Value = value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the aperture list of the select file
        /// </summary>
        public ApertureListDescriptorObject CurrentApertureList
        {
            get { return myCurrentApertureList; }
            set
            {
                // Works like CurrentFormat: a reference match among the current row's items, and
                // the cache is set first, so no CurrentApertureListChanged is raised.
                if ((myCurrentApertureList == null) || (myCurrentApertureList != value))
                {
                    DataGridViewComboBoxCell cell = myTableView.CurrentRow.Cells["myAperturesListColumn"] as DataGridViewComboBoxCell;

                    //
                    // find value in combobox item list
                    //
                    foreach (object it in cell.Items)
                    {
                        if (it == value)
                        {
                            myCurrentApertureList = value;
                            cell.Value = value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update layer for current entry
        /// </summary>
        public string CurrentLayer
        {
            set
            {
                // Unlike the format and aperture list setters, there is no cached layer here, so
                // changing the cell value lets onCellValueChanged post notifyLayerChanged and
                // raise CurrentLayerChanged. Values not among the items are ignored.
                DataGridViewComboBoxCell cell = 
                    myTableView.CurrentRow.Cells["myLayerColumn"] as DataGridViewComboBoxCell;

                if ((string)cell.Value != value)
                {
                    //
                    // find value in combobox item list
                    //
                    foreach (object it in cell.Items)
                    {
                        if ((string)it == value)
                        {
                            // Warning! if cell use custom editing, the value not longer null
                            cell.Value = value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the list of selected files.
        /// </summary>
        public string[] SelectedFiles
        {
            get
            {
                List<string> list = new List<string>();
                // CompareTo against true picks only cells holding a boxed true; null values do not
                // match. Paths come in grid row order, that is after sorting. The result is null,
                // not an empty array, when nothing is selected.
                bool selected = true;

                foreach (DataGridViewRow row in myTableView.Rows)
                {
                    if (selected.CompareTo(row.Cells["mySelectColumn"].Value) == 0)
                    {
                        list.Add(row.Cells["myFilePathColumn"].Value.ToString());
                    }
                }

                string[] ret = null;
                if (list.Count > 0)
                {
                    ret = new string[list.Count];
                    list.CopyTo(ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// Gets the list of loaded files.
        /// </summary>
        public string[] LoadedFiles
        {
            get
            {
                List<string> list = new List<string>();

                foreach (DataGridViewRow row in myTableView.Rows)
                {
                    // A row counts as loaded only when it holds the grid's DefaultCellStyle object
                    // itself, which DisplayFile assigns after a successful load; rows greyed with
                    // myErrorStyle are left out. The result is null when the list is empty.
                    if (row.DefaultCellStyle == myTableView.DefaultCellStyle)
                    {
                        list.Add(row.Cells["myFilePathColumn"].Value.ToString());
                    }
                }

                string[] ret = null;
                if (list.Count > 0)
                {
                    ret = new string[list.Count];
                    list.CopyTo(ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// Gets the list of displayed file names.
        /// </summary>
        public string[] DisplayedFiles
        {
            get
            {
                List<string> list = new List<string>();

                // Every row is listed in grid order; the result is null for an empty grid.
                foreach (DataGridViewRow row in myTableView.Rows)
                {
                    list.Add(row.Cells["myFilePathColumn"].Value.ToString()); 
                }

                string[] ret = null;
                if (list.Count > 0)
                {
                    ret = new string[list.Count];
                    list.CopyTo(ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// Gets the list of hightlighted files.
        /// </summary>
        public string[] HighlightedFiles
        {
            get
            {
                List<string> list = new List<string>();

                // MultiSelect is off in the designer, so this normally yields at most one path;
                // null when nothing is highlighted.
                foreach (DataGridViewRow row in myTableView.SelectedRows)
                {
                    list.Add(row.Cells["myFilePathColumn"].Value.ToString());
                }

                string[] ret = null;
                if (list.Count > 0)
                {
                    ret = new string[list.Count];
                    list.CopyTo(ret);
                }

                return ret;
            }
        }

        /// <summary>
        /// Returns or set all parameters for select file
        /// </summary>
        public string[] Parameters
        {
            get
            {
                // Null when no format is current. For Gerber formats, checked by Name here, the
                // option page strings are appended after the parameter page strings in the same
                // way as in GetDefaultParameters.
                if (myCurrentFormat == null)
                {
                    return null;
                }

                string[] res = myParametersPage.Parameters;

                if (myCurrentFormat.Name.Contains("Gerber"))
                {
                    string[] gerb = myOptionsPage.Parameters;
                    if (gerb != null)
                    {
                        if (res != null)
                        {
                            string[] parameter = new string[res.Length + gerb.Length];
                            res.CopyTo(parameter, 0);
                            gerb.CopyTo(parameter, res.Length);
                            res = parameter;
                        }
                        else
                        {
                            res = gerb;
                        }
                    }
                }

                return res;
            }
            set
            {
                // Nothing is stored when no format is current. The same whole array is handed to
                // the parameter page and, for Gerber formats, to the option page.
                if (myCurrentFormat == null)
                {
                    return;
                }

                myParametersPage.Parameters = value;

                if (myCurrentFormat.Name.Contains("Gerber"))
                {
                    myOptionsPage.Parameters = value;
                }

                // The model size comes from the current row's size column, which DisplayFile
                // fills; with no current row it is blanked.
                if (myTableView.CurrentRow != null)
                {
                    myParametersPage.ModelSize = myTableView.CurrentRow.Cells["mySizeColumn"].Value as string;
                }
                else
                {
                    myParametersPage.ModelSize = "";
                }
            }
        }

        /// <summary>
        /// Returns all Gerber options parameters for select file
        /// </summary>
        public string[] GerberOptions
        {
            get { return myOptionsPage.Parameters; }
        }

        /// <summary>
        /// Property file format aperture list
        /// </summary>
        public FormatDescriptor ApertureListFormat
        {
            // InitFormats adds this format to the combo list and DisplayFile compares cell values
            // with it by reference, so it should be set before those run.
            get { return myApertureListFormat; }
            set { myApertureListFormat = value; }
        }

        /// <summary>
        /// Property file format used for files with unknown format
        /// </summary>
        public FormatDescriptor UndefinedFormat
        {
            // AddFile uses this for files with no known format, so it should be set before files
            // are added.
            get { return myUndefinedFormat; }
            set { myUndefinedFormat = value; }
        }

        /// <summary>
        /// Property the aperture list used for select flashes or lines.
        /// </summary>
        public ApertureListDescriptorObject SelectApertureList
        {
            // DisplayFileApertureLists compares list names with this object and locks rows that
            // use it.
            get { return mySelectAperture; }
            set { mySelectAperture = value; }
        }

        /// <summary>
        /// Returns common used progress bar 
        /// </summary>
        public IProgressable Progressable { get { return myProgressable; } }

        /// <summary>
        /// Returns common used message view 
        /// </summary>
        public ControlMessageView MessageView { get { return myMessageView; } }

        /// <summary>
        /// Sets status icon
        /// </summary>
        public Icon StatusIcon
        {
            set
            {
                if (null != value)
                {
                    // Null is ignored and the previous image stays; each assignment creates a new
                    // bitmap from the icon.
                    myStatusIcon.Image = value.ToBitmap();
                }
            }
        }

        /// <summary>
        /// Returns the preview view control
        /// </summary>
        public ViewControl ViewPort { get { return myViewPort; } }

        /// <summary>
        /// Returns the preview tab control
        /// </summary>
        public TabControl ViewTabs { get { return myPreviewTabs; } }

        #endregion

        #region Public Events

        /// <summary>
        /// Notify model about pressing add button (add file to load list)
        /// </summary>
        public event EventHandler AddFilePressed;

        /// <summary>
        /// Notify model about pressing remove button (remove file from load list)
        /// </summary>
        public event EventHandler RemoveFilePressed;

        /// <summary>
        /// Notify model about change of current file
        /// </summary>
        public event EventHandler CurrentFileChanged;

        /// <summary>
        /// Notify model about change current format of current file
        /// </summary>
        public event EventHandler<FileFormatEventArgs> CurrentFormatChanged;

        /// <summary>
        /// Notify model about toggle file selection
        /// </summary>
        public event EventHandler SelectedStateChanged;

        /// <summary>
        /// Notify model about selection of different aperture list 
        /// </summary>
        public event EventHandler CurrentApertureListChanged;

        /// <summary>
        /// Notify model about change current layer of current file
        /// </summary>
        public event EventHandler CurrentLayerChanged;

        /// <summary>
        /// Notify model about change of format parameters of current file
        /// </summary>
        public event EventHandler<ImportParametersPanel.ParameterEventArgs> CurrentParametersChanged;

        /// <summary>
        /// Notify model about change of gerber options of current file
        /// </summary>
        public event EventHandler CurrentGerberOptionsChanged;

        /// <summary>
        /// Notify model about change of aperture definition
        /// </summary>
        public event EventHandler ApertureChanged;

        /// <summary>
        /// Notify model about resize main view
        /// </summary>
        public event EventHandler PreviewTabsResized;

            #endregion

        #region Internal Members

        /// <summary>
        /// Sort functor for file list
        /// </summary>
        public class AlphabeticalFileSort : System.Collections.IComparer
        {
            /// <summary>
            /// Rows compare first by the integer order in column 0 and only on equal order by file
            /// name in column 3: orders 2 and 1 give a positive result; equal orders with "b.gbr"
            /// and "a.gbr" compare the names. An order that is not a boxed int, or a null name,
            /// throws inside the try and the pair counts as equal (0); non-row arguments also give
            /// 0.
            /// </summary>
            int System.Collections.IComparer.Compare(object x, object y)
            {
                if ((x is DataGridViewRow) && (y is DataGridViewRow))
                {
                    DataGridViewRow row1 = x as DataGridViewRow;
                    DataGridViewRow row2 = y as DataGridViewRow;

                    try
                    {
                        int order1 = (int)row1.Cells[0].Value;
                        int order2 = (int)row2.Cells[0].Value;

                        if (order1 == order2)
                        {
                            //
                            // if order for file not set sort alphabetical by file name
                            //
                            string name1 = row1.Cells[3].Value as string;
                            string name2 = row2.Cells[3].Value as string;

                            return (name1.CompareTo(name2));
                        }

                        return (order1.CompareTo(order2));
                    }
                    catch (Exception)
                    {
                        return (0);
                    }
                }

                return (0);
            }
        }

        public class FileFormatEventArgs : EventArgs
        {
            /// <summary>
            /// Holds the format the file had before the change. onCellValueChanged updates the
            /// cached format before raising the event, so CurrentFormat already returns the new one
            /// inside a handler.
            /// </summary>
            public FormatDescriptor PreviousFormat;

            public FileFormatEventArgs(FormatDescriptor thePrevValue)
            {
                PreviousFormat = thePrevValue; 
            }
        }

        /// <summary>
        /// Internal status line progress bar hander
        /// </summary>
        private class InternalProgressable : IProgressable
        {
            /// <summary>
            /// Drives the status label and progress bar for callers on any thread. Each public
            /// IProgressable call checks InvokeRequired on the bar's hosted control and, from a
            /// worker thread, runs the matching private method on the UI thread.
            /// </summary>
            private const int MinValue = 0;
            private ToolStripProgressBar myProgress;
            private ToolStripStatusLabel myLabel;
            private int myMaxValue;

            public InternalProgressable(ToolStripStatusLabel theStatusLabel, ToolStripProgressBar theProgressBar)
            {
                myLabel = theStatusLabel;
                myProgress = theProgressBar;

                // Starting with a maximum of 0 keeps the bar hidden until Reset gives it a range.
                myMaxValue = 0;
                myProgress.Minimum = MinValue;
                myProgress.Maximum = myMaxValue;
                myProgress.Visible = false;             // default hide
            }

            #region Reset and update processes

            /// <summary>
            /// Example: message "Loading" with maximum 50 shows "Loading:" and a visible bar from 0
            /// to 50; a maximum of 0 or less hides the bar. An empty message keeps the current
            /// label text.
            /// </summary>
            private void reset(string theProgressMessage, int theMaxValue)
            {
                if (!string.IsNullOrEmpty(theProgressMessage))
                {
                    myLabel.Text = theProgressMessage + ":";        // format process
                }

                myMaxValue = theMaxValue;
                myProgress.Maximum = myMaxValue;
                myProgress.Value = MinValue;

                bool visible = (MinValue < myMaxValue);
                myProgress.Visible = visible;

                myLabel.Invalidate();

                // Update on the owning status strip paints at once, so the new text shows even if
                // the UI thread stays busy afterwards.
                myLabel.GetCurrentParent().Update();
            }

            private void resetDefault()
            {
                // The ready text is translated in the context of FormImport, the type that
                // declares this nested class.
                myLabel.Text = TranslationController.tr("LBL_READY", GetType().DeclaringType);      // restore begin message
                myProgress.Visible = false;             // hide bar
            }

            private void setValue(int theValue)
            {
                // With maximum 10: value 5 moves the bar to 5; value 10 moves it to 10 and then
                // resets; value 12 skips the bar and resets; value -1 does nothing. With a maximum
                // of 0 any value from 0 up resets at once.
                if ((theValue >= MinValue) && (theValue <= myMaxValue))
                {
                    myProgress.Value = theValue;
                }
                if (theValue >= myMaxValue)
                {
                    resetDefault();
                }
            }

            #endregion

            /// <summary>
            /// Typed delegates for Invoke, one per private method with a matching signature.
            /// </summary>
            private delegate void ResetDelegate(string theProgressMessage, int theMaxValue);
            private delegate void ResetDefaultDelegate();
            private delegate void SetValueDelegate(int theValue);

            #region IProgress Members

            /// <see cref="IProgress"/>
            public void Reset(string theProgressMessage, int theMaxValue)
            {
                if (myProgress.ProgressBar.InvokeRequired)
                {
                    // Invoke blocks the calling thread until the UI thread has run reset, so
                    // progress updates keep the order in which the worker sent them.
                    myProgress.ProgressBar.Invoke(new ResetDelegate(reset), theProgressMessage, theMaxValue);
                }
                else
                {
                    reset(theProgressMessage, theMaxValue);
                }
            }

            /// <see cref="IProgress"/>
            public void Reset()
            {
                if (myProgress.ProgressBar.InvokeRequired)
                {
                    myProgress.ProgressBar.Invoke(new ResetDefaultDelegate(resetDefault));
                }
                else
                {
                    resetDefault();
                }
            }

            /// <see cref="IProgress"/>
            public void SetValue(int theValue)
            {
                if (myProgress.ProgressBar.InvokeRequired)
                {
                    myProgress.ProgressBar.Invoke(new SetValueDelegate(setValue), theValue);
                }
                else
                {
                    setValue(theValue);
                }
            }

            #endregion
        }

        /// <summary>
        /// Fills the aperture lookup tables once, before FormImport is first used. The custom,
        /// fiducial and complex types (indexes 9, 10 and 12) share one image.
        /// </summary>
        static FormImport()
        {
            // aperture images and names
            ApertureTypeImages = new Image[]{
                Properties.Resources.undefined_ap,
                Properties.Resources.circle_ap, 
                Properties.Resources.square_ap, 
                Properties.Resources.rectangle_ap,  
                Properties.Resources.oval_ap, 
                Properties.Resources.regularpoly_ap, 
                Properties.Resources.octagon_ap, 
                Properties.Resources.roundrect_ap, 
                Properties.Resources.bevelrect_ap, 
                Properties.Resources.custom_ap,
                Properties.Resources.custom_ap,
                Properties.Resources.segment_ap,
                Properties.Resources.custom_ap
            };
            // Thirteen names, one per image above; the same index gives the image and the
            // translation key for a type.
            ApertureTypeNames = new string[] {
                "IT_UNKNOWN", "IT_CIRCLE", "IT_SQUARE", "IT_RECTANGLE", "IT_OVAL", "IT_REGULAR_POLYGON",
                "IT_OCTAGON", "IT_ROUND_RECTANGLE", "IT_BEVEL_RECTANGLE", "IT_CUSTOM", "IT_FIDUCIAL",
                "IT_SEGMENT", "IT_COMPLEX"
            };

            // aperture mode images and names
            ApertureModeImages = new Image[]{
                Properties.Resources.not_used_ap,
                Properties.Resources.flash_ap, 
                Properties.Resources.draw_ap, 
                Properties.Resources.draw_flash_ap
            };
            // Four mode names parallel to the four mode images.
            ApertureModeNames = new string[] {
                "IT_NOT_USED", "IT_FLASH", "IT_DRAW", "IT_DRAW_FLASH"
            };
        }

        #endregion

        #region Members

        /// <summary>
        /// These three fields cache the values of the current row; onSelectionChanged, CurrentFile
        /// and InitEmpty keep them up to date.
        /// </summary>
        private FormatDescriptor myCurrentFormat;       //<-- Property current used file format
        private ApertureListDescriptorObject myCurrentApertureList; //<-- Property current used aperture list
        private string myCurrentFile;                   //<-- Property current used file
        private FormatDescriptor myApertureListFormat;  //<-- Property file format for aperture list
        private FormatDescriptor myUndefinedFormat;     //<-- Property file format for unknown file format
        private ApertureListDescriptorObject mySelectAperture;  //<-- Property the selecting aperture list
        private IProgressable myProgressable;           //<-- used progress bar
        /// <summary>
        /// onApertureChanged treats a dimension of 1e-7 or less as not set.
        /// </summary>
        private static readonly double Eps = 1.0e-7;    //<-- Using minimum
        private ViewControl myViewPort;                 //<-- Used view control in myViewPage
        private DataGridViewCellStyle myErrorStyle;     //<-- Using other color for missing format
        /// <summary>
        /// Set by the fill methods while they write cells, so the cell event handlers skip those
        /// writes.
        /// </summary>
        private bool myBusy = false;                    //<-- Using to block cell event
        /// <summary>
        /// Path of the file last shown on the text page; compared so that the same file is not read
        /// twice in a row.
        /// </summary>
        private string myDisplayedFile;

        #endregion

        #region Internals methods

        /// <summary>
        /// Search in table for given file
        /// </summary>
        /// <param name="theFileName">file name to search</param>
        /// <returns>the row of the file if found, else null.</returns>
        private DataGridViewRow findFileRow(string theFileName)
        {
            // Linear scan returning the first row whose stored path compares equal; null when none
            // does. For a null name, string.CompareTo(null) is positive, so no row matches and
            // null comes back.
            DataGridViewRow ret = null;

            foreach (DataGridViewRow row in myTableView.Rows)
            {
                if ((row.Cells["myFilePathColumn"].Value as string).CompareTo(theFileName) == 0)
                {
                    ret = row;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// On change of the format, remove or add  associated parameter
        /// pages in option pane
        /// </summary>
        private void updateFormat()
        {
            // Makes the side tabs fit the current format: the parameter page sits at index 0 when
            // it reports IsDisplayed, and the Gerber option page at index 1 for formats whose
            // Format contains "Gerber". The aperture definition page is left to the aperture
            // handlers. With no format both pages go, and the tab control is hidden when it has no
            // pages left.
            if (myCurrentFormat == null)
            {
                myParameterTabs.TabPages.Remove(myParametersPage);
                myParameterTabs.TabPages.Remove(myOptionsPage);
            }
            else
            {
                myParametersPage.Format = myCurrentFormat.Format; // update hint

                if (myParametersPage.IsDisplayed)
                {
                    if (!myParameterTabs.TabPages.Contains(myParametersPage))
                    {
                        myParameterTabs.TabPages.Insert(0, myParametersPage);
                    }
                }
                else
                {
                    myParameterTabs.TabPages.Remove(myParametersPage);
                }

                if (myCurrentFormat.Format.Contains("Gerber"))
                {
                    if (!myParameterTabs.TabPages.Contains(myOptionsPage))
                    {
                        myParameterTabs.TabPages.Insert(1, myOptionsPage);
                    }
                }
                else
                {
                    myParameterTabs.TabPages.Remove(myOptionsPage);
                }

            }
            myParameterTabs.Visible = (myParameterTabs.TabCount > 0) ? true : false;
        }

        /// <summary>
        /// On selection change of the preview tab. Update text view and aperture page.
        /// </summary>
        private void onPreviewTabChanged(object theSender, EventArgs theArgs)
        {
            // Preview page indexes follow the designer order: 0 is the 2D view, 1 the aperture
            // list, 2 the text view.
            if (myPreviewTabs.SelectedTab == null)
            {
                return;
            }

            // DisplayTextFile repeats this test; checking here only saves the call.
            if((myPreviewTabs.SelectedIndex == 2) && (myDisplayedFile != myCurrentFile))
            {
                DisplayTextFile(myCurrentFile);
            }

            // The aperture definition page is shown only while the aperture list page is open and
            // has rows; any other tab removes it.
            if ((myPreviewTabs.SelectedIndex == 1) && (myApertureTable.RowCount > 0))
            {
                //
                // refresh aperture definition form
                //
                if (!myParameterTabs.TabPages.Contains(myAperturePage))
                {
                    myParameterTabs.TabPages.Add(myAperturePage);
                }
                
                // Refreshes the definition page from the selected aperture row; it can remove the
                // page again when that row has no type.
                onApertureSelectionChanged(this, new EventArgs());
                myParameterTabs.SelectedTab = myAperturePage;
            }
            else
            {
                // nothing to display close page
                myParameterTabs.TabPages.Remove(myAperturePage);
            }

            // Going back to the 2D view brings the parameter page to the front if the current
            // format shows one.
            if (myPreviewTabs.SelectedIndex == 0)
            {
                if (myParameterTabs.TabPages.Contains(myParametersPage))
                {
                    myParameterTabs.SelectedTab = myParametersPage;
                }
            }

            if (myParameterTabs.TabCount > 0)
            {
                myParameterTabs.PerformLayout();
                myParameterTabs.Visible = true;
            }
            else
            {
                myParameterTabs.Visible = false;
            }
        }

        /// <summary>
        /// Validate user edit -> check or select custom layer and file format
        /// </summary>
        /// <param name="theSender">the combobox</param>
        /// <param name="theArgs">event arguments</param>
        private void onCellValueParsing(object theSender, DataGridViewCellParsingEventArgs theArgs)
        {
            // Only combo cells are handled. A value of the desired type stays as it is, and text
            // typed into an editable layer combo in DropDown mode is added to its items so the
            // cell accepts it. Otherwise the text is matched, by type and ToString, against the
            // items and replaced by that item object.
            if ((myTableView.CurrentRow == null) || myBusy)         // ignore normal selection change
            {
                return;
            }

            DataGridViewComboBoxCell cell =
                myTableView.Rows[theArgs.RowIndex].Cells[theArgs.ColumnIndex] as DataGridViewComboBoxCell;

            if (cell != null)
            {
                if ((theArgs.DesiredType == null) ||
                    (theArgs.Value.GetType() == theArgs.DesiredType))
                {
                    //
                    // add editable string to list
                    //
                    if (cell.GetType() == typeof(DataGridViewComboBoxColumnEditable.DataGridViewComboBoxCellEditable))
                    {
                        if((cell as DataGridViewComboBoxColumnEditable.DataGridViewComboBoxCellEditable).DropDownStyle == 
                            ComboBoxStyle.DropDown)
                        {
                            if (!cell.Items.Contains(theArgs.Value))
                            {
                                cell.Items.Add(theArgs.Value);
                            }
                        }
                    }

                    return;                 // nothing to do
                }

                //
                // convert value to specify type
                //
                foreach (object it in cell.Items)
                {
                    if ((it.GetType() == theArgs.DesiredType) &&
                        (it.ToString() == theArgs.Value.ToString()))
                    {
                        // Example: choosing the entry whose text is "X" in the format combo yields
                        // the FormatDescriptor whose ToString is "X". When nothing matches,
                        // ParsingApplied stays false and the grid's own parsing runs, which can
                        // end in onDataError.
                        theArgs.Value = it;
                        theArgs.ParsingApplied = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handle exceptions outside onChanged events
        /// </summary>
        private void onDataError(object theSender, DataGridViewDataErrorEventArgs theArgs)
        {
            // Shows the exception text plus a translated hint in a modal box; the event arguments
            // are left as the grid set them.
            string message =
                theArgs.Exception.Message + "\n\n" +
                TranslationController.tr("MSG_PRESS_ESC", "FormImport");
            MessageBox.Show(message,
                TranslationController.tr("CAPTION_ERROR", "FormImport"), 
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// User press any button within the file selection table
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onCellContentClick(object theSender, DataGridViewCellEventArgs theArgs)
        {
            // A check box click arrives before the value is committed: EditedFormattedValue
            // already holds the new state while Value still holds the old. Writing Value commits
            // it at once, so SelectedStateChanged handlers already see the new state through
            // IsFileSelected or SelectedFiles. onCellValueChanged has no branch for this column.
            if ((theArgs == null) || myBusy)
            {
                return;
            }

            int irow = theArgs.RowIndex;
            int icol = theArgs.ColumnIndex;

            if ((irow < 0) || (irow >= myTableView.RowCount))
            {
                return;
            }

            DataGridViewRow row = myTableView.Rows[irow];
            if (row.IsNewRow)
            {
                return;
            }

            if (myTableView.Columns[icol].Name == "mySelectColumn")
            {
                // Both casts need boolean values, which AddFile and DisplayFile always store in
                // this column.
                bool selected = (bool)row.Cells[icol].EditedFormattedValue;
                bool value = (bool)row.Cells[icol].Value;

                if (selected != value)
                {
                    row.Cells[icol].Value = selected;               // notify change
                    if (SelectedStateChanged != null)
                    {
                        SelectedStateChanged(this, new EventArgs());    // notify model
                    }
                }
            }
        }

        /// <summary>
        /// Change of combobox cell content (format or layer)
        /// </summary>
        private void onCellValueChanged(object theSender, DataGridViewCellEventArgs theArgs)
        {
            if ((theArgs == null) || myBusy)
            {
                return;
            }

            int irow = theArgs.RowIndex;
            int icol = theArgs.ColumnIndex;

            if ((irow < 0) || (irow >= myTableView.RowCount))
            {
                return;
            }

            DataGridViewRow row = myTableView.Rows[irow];
            if (row.IsNewRow)
            {
                return;
            }

            // The previous format is captured before the cache is updated, then the side tabs are
            // rebuilt, and only then are subscribers told, so they see the new tabs and can still
            // read the old format from the arguments.
            if (myTableView.Columns[icol].Name == "myFormatColumn")
            {
                FormatDescriptor format = row.Cells[icol].Value as FormatDescriptor;

                if (format != myCurrentFormat)
                {
                    FileFormatEventArgs argh = new FileFormatEventArgs(myCurrentFormat);
                    myCurrentFormat = format;
                    updateFormat();

                    if (CurrentFormatChanged != null)
                    {
                        CurrentFormatChanged(this, argh);        // notify model
                    }
                }
            }
            else if (myTableView.Columns[icol].Name == "myAperturesListColumn")
            {
                // The cache is updated at once, but the event is posted with BeginInvoke and fires
                // after the grid has finished the current event.
                ApertureListDescriptorObject aperture = row.Cells[icol].Value as ApertureListDescriptorObject;

                if (aperture != myCurrentApertureList)
                {
                    myCurrentApertureList = aperture;

                    MethodInvoker di = new MethodInvoker(notifyApertureListChanged);
                    BeginInvoke(di);
                }
            }
            else if (myTableView.Columns[icol].Name == "myLayerColumn")
            {
                // Typed layer text that is not among the items is added so the cell stays valid; a
                // non-null layer posts CurrentLayerChanged through BeginInvoke, even when the text
                // matches the previous value.
                DataGridViewComboBoxCell cell = row.Cells[icol] as DataGridViewComboBoxCell;

                string layer = cell.Value as string;
                if (!cell.Items.Contains(layer))
                {
                    cell.Items.Add(layer);
                }

                if (layer != null)
                {
                    MethodInvoker di = new MethodInvoker(notifyLayerChanged);
                    BeginInvoke(di);
                }
            }
        }

        /// <summary>
        /// Event handler for selection event in viewFile tabel
        /// </summary>
        private void onSelectionChanged(object theSender, EventArgs theArgs)
        {
            // Takes the first selected row. There is no myBusy guard, so changes in code also
            // count. When no row or no path is selected, the cache is cleared and
            // CurrentFileChanged is raised every time, even if nothing was current before; a
            // different path loads that row's format and aperture list into the cache first.
            DataGridViewRow row = null;
            if ((myTableView.SelectedRows != null) && (myTableView.SelectedRows.Count > 0))
            {
                row = myTableView.SelectedRows[0];
            }
            bool changed = false;

            if ((row == null) || (row.Cells["myFilePathColumn"].Value == null))
            {
                myCurrentFile = null;
                myCurrentFormat = null;
                myCurrentApertureList = null;
                changed = true;
            }
            else if ((row.Cells["myFilePathColumn"].Value as string) != myCurrentFile)
            {
                myCurrentFile = row.Cells["myFilePathColumn"].Value as string;
                myCurrentFormat = row.Cells["myFormatColumn"].Value as FormatDescriptor;
                myCurrentApertureList = row.Cells["myAperturesListColumn"].Value as ApertureListDescriptorObject;
                changed = true;
            }

            if (changed)
            {
                updateFormat();
                if (CurrentFileChanged != null)
                {
                    CurrentFileChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Rows without a Tag, or whose type cell has no translated type name in its Tag (set by
        /// updateApertureTableRow), close the definition page. Otherwise the row's texts are parsed
        /// back into numbers for the page.
        /// </summary>
        private void onApertureSelectionChanged(object theSender, EventArgs theArgs)
        {
            DataGridViewRow row = null;
            if ((myApertureTable.SelectedRows != null) && (myApertureTable.SelectedRows.Count > 0))
            {
                row = myApertureTable.SelectedRows[0];
            }

            if ((row == null) || (row.Tag == null) || (string.IsNullOrEmpty(row.Cells["myApertureTypeColumn"].Tag as string)))
            {
                // nothing to display close page -> 
                myParameterTabs.TabPages.Remove(myAperturePage);
                myParameterTabs.Visible = (myParameterTabs.TabCount > 0) ? true : false;
            }
            else
            {
                // update aperture editing form
                ApertureDefinitionPanel.Aperture data = new ApertureDefinitionPanel.Aperture();
                // The type travels as translated text; onApertureChanged maps it back to an index
                // by translating every key.
                data.Type = row.Cells["myApertureTypeColumn"].Tag as string;
                // The cells were written with the same number format and "0.######", so values
                // round-trip to six decimals. An empty or bad cell fails TryParse and leaves 0,
                // which onApertureChanged treats as not set.
                double.TryParse(row.Cells["myApertureRotateColumn"].Value as string,
                   NumberStyles.Float, DecimalSeparator.CurrentNumberFormatInfo(), out data.Rotate);
                double.TryParse(row.Cells["myApertureDataColumn1"].Value as string,
                    NumberStyles.Float, DecimalSeparator.CurrentNumberFormatInfo(), out data.A);
                double.TryParse(row.Cells["myApertureDataColumn2"].Value as string,
                    NumberStyles.Float, DecimalSeparator.CurrentNumberFormatInfo(), out data.B);
                double.TryParse(row.Cells["myApertureDataColumn3"].Value as string,
                    NumberStyles.Float, DecimalSeparator.CurrentNumberFormatInfo(), out data.C);
                double.TryParse(row.Cells["myApertureDataColumn4"].Value as string,
                    NumberStyles.Float, DecimalSeparator.CurrentNumberFormatInfo(), out data.D);

                // The page gets a new Aperture value built from the row, not the descriptor object
                // itself.
                myAperturePage.Value = data;

                if (!myParameterTabs.TabPages.Contains(myAperturePage))
                {
                    myParameterTabs.TabPages.Add(myAperturePage);
                }

                myParameterTabs.Visible = (myParameterTabs.TabCount > 0) ? true : false;
            }
        }

        /// <summary>
        /// Click notify add file handler
        /// </summary>
        private void onAddFileClicked(object theSender, EventArgs theArgs)
        {
            if(AddFilePressed != null)
            {
                // Nothing happens here beyond raising the event; any file dialog belongs to the
                // subscriber.
                AddFilePressed(this, new EventArgs());      // notify model 
            }
        }

        /// <summary>
        /// Click notify remove file handler
        /// </summary>
        private void onRemoveFileClicked(object sender, EventArgs theArgs)
        {
            // Raised only while a file is current. The button and its original arguments are
            // forwarded, so the sender is the button, not the form.
            if ((CurrentFile != null) && (RemoveFilePressed != null))
            {
                RemoveFilePressed(sender, theArgs);         // notify model
            }
        }

        /// <summary>
        /// Update for main view size
        /// </summary>
        private void onPreviewTabsSizeChanged(object sender, EventArgs theArgs)
        {
            if (PreviewTabsResized != null)
            {
                // The sender passed on is the preview tab control, whose size changed.
                PreviewTabsResized(sender, theArgs);        // notify model
            }
        }

        /// <summary>
        /// Notify change of parameters
        /// </summary>
        private void onParametersChanged(object theSender, ImportParametersPanel.ParameterEventArgs theArgs)
        {
            if (CurrentParametersChanged != null)
            {
                // The panel's own event arguments are forwarded unchanged, with the form as
                // sender.
                CurrentParametersChanged(this, theArgs);      // notify model only for current file
            }
        }

        /// <summary>
        /// Notify change of options
        /// </summary>
        private void onGerberOptionsChanged(object theSender, EventArgs theArgs)
        {
            // With ApplyAllGerber set, CurrentGerberOptionsChanged is raised; otherwise the change
            // goes out as CurrentParametersChanged with ParameterEventArgs(false).
            if (myOptionsPage.ApplyAllGerber)
            {
                if (CurrentGerberOptionsChanged != null)
                {
                    CurrentGerberOptionsChanged(this, new EventArgs());      // notify model
                }
            }
            else
            {
                if (CurrentParametersChanged != null)
                {
                    CurrentParametersChanged(this, new ImportParametersPanel.ParameterEventArgs(false));      // notify model
                }
            }
        }

        /// <summary>
        /// Sort file list by order and name
        /// </summary>
        private void sortFileListByName()
        {
            // Despite the name, rows are sorted first by the order column and only then by name;
            // see AlphabeticalFileSort. Sorting with an IComparer works because rows are added
            // directly rather than bound to a data source.
            AlphabeticalFileSort sorter = new AlphabeticalFileSort();
            myTableView.Sort(sorter);
        }

        /// <summary>
        /// Notify change of aperture list
        /// </summary>
        private void notifyApertureListChanged()
        {
            if (CurrentApertureListChanged != null)
            {
                // Reached through BeginInvoke from onCellValueChanged, so it runs after the grid
                // has finished committing the edit.
                CurrentApertureListChanged(this, new EventArgs());      // notify model
            }
        }

        /// <summary>
        /// Notify change of layer list
        /// </summary>
        private void notifyLayerChanged()
        {
            if (CurrentLayerChanged != null)
            {
                // Also posted through BeginInvoke, including when the CurrentLayer setter changes
                // the cell in code.
                CurrentLayerChanged(this, new EventArgs());      // notify model
            }
        }

        /// <summary>
        /// Notify change of aperture definition
        /// </summary>
        private void onApertureChanged(object sender, EventArgs e)
        {
            // Writes the definition page's values back into the descriptor object held in the
            // selected row's Tag, refreshes that row and raises ApertureChanged with the
            // descriptor as sender. Rows without a descriptor or type are ignored.
            DataGridViewRow row = null;
            if ((myApertureTable.SelectedRows != null) && (myApertureTable.SelectedRows.Count > 0))
            {
                row = myApertureTable.SelectedRows[0];
            }

            if ((row == null) || (row.Tag == null) || 
                (string.IsNullOrEmpty(row.Cells["myApertureTypeColumn"].Tag as string)))
            {
                // no aperture available
                return;
            }
            else
            {
                // update aperture definition
                ApertureDescriptorObject aperture = row.Tag as ApertureDescriptorObject;

                // get value from aperture editing form
                ApertureDefinitionPanel.Aperture data = myAperturePage.Value;

                // The page's type text is compared with the translation of each key; example: the
                // translated "IT_OVAL" gives index 4. With no match the index stays 0, the unknown
                // type.
                int itype = 0;
                for (int i = 0; i < ApertureTypeNames.Length; i++)
                {
                    if (data.Type.Equals(TranslationController.tr(ApertureTypeNames[i], this)))
                    {
                        itype = i;
                        break;
                    }
                }
                aperture.Type = (ApertureType)itype;

                // The page works in degrees; Util.ToRadiant is the counterpart of the
                // Util.ToDegree call used when the row is shown.
                aperture.Rotation = Util.ToRadiant(data.Rotate);

                IList<double> dim = new List<double>();
                // Only leading values above Eps are kept, and the chain stops at the first one
                // that is not: A = 1.5, B = 0, C = 2 gives [1.5], and C is dropped.
                if (data.A > Eps)
                {
                    dim.Add(data.A);
                    if (data.B > Eps)
                    {
                        dim.Add(data.B);
                        if (data.C > Eps)
                        {
                            dim.Add(data.C);
                            if (data.D > Eps)
                            {
                                dim.Add(data.D);
                            }
                        }
                    }
                }
                aperture.Dimension = dim;

                // update row in panel
                updateApertureTableRow(row);

                // notify model
                if (ApertureChanged != null)
                {
                    // The sender is the changed descriptor, not the form.
                    ApertureChanged(aperture, new EventArgs());
                }
            }
        }

        /// <summary>
        /// update entry of aperture table from the aperture stored in the row tag
        /// </summary>
        private void updateApertureTableRow(DataGridViewRow theRow)
        {
            // Writes a row's cells from the descriptor in its Tag; rows without one are left
            // alone. The translated type name goes into the type cell's Tag for the aperture
            // handlers, and the mode name becomes the mode cell's tooltip.
            if (theRow == null)
            {
                return;
            }

            ApertureDescriptorObject aperture = theRow.Tag as ApertureDescriptorObject;
            if (aperture == null)
            {
                return;
            }

            theRow.Cells["myApertureNameColumn"].Value = aperture.Name;

            theRow.Cells["myApertureTypeColumn"].Value = ApertureTypeImages[(int)aperture.Type];
            theRow.Cells["myApertureTypeColumn"].Tag =
                TranslationController.tr(ApertureTypeNames[(int)aperture.Type], this);

            theRow.Cells["myApertureModeColumn"].Value = ApertureModeImages[(int)aperture.Mode];
            theRow.Cells["myApertureModeColumn"].ToolTipText =
                TranslationController.tr(ApertureModeNames[(int)aperture.Mode], this);

            // Example: a rotation of pi/2 radians shows as "90"; at most six decimals, with no
            // trailing zeros.
            theRow.Cells["myApertureRotateColumn"].Value
                = String.Format(DecimalSeparator.CurrentNumberFormatInfo(), "{0:0.######}",  Util.ToDegree(aperture.Rotation));

            // Counts data columns from 1, so two dimensions 0.5 and 0.25 fill columns 1 and 2 with
            // "0.5" and "0.25".
            int i = 1;
            if (aperture.Dimension != null && aperture.Dimension.Count > 0)
            {
                double val;
                foreach (double dim in aperture.Dimension)
                {
                    val = (double)dim;
                    theRow.Cells["myApertureDataColumn" + i.ToString()].Value = String.Format(DecimalSeparator.CurrentNumberFormatInfo(), "{0:0.######}", val);
                    i++;
                }
            }

            // The remaining columns up to 4 are blanked, so values from a longer earlier dimension
            // list do not stay behind when onApertureChanged refreshes a row.
            for (; i < 5; i++)
            {
                theRow.Cells["myApertureDataColumn" + i.ToString()].Value = "";
            }
        }

        #endregion
    }
}
