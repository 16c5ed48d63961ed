/*
 * Exposes the import form's state and setup to callers. Read-only properties collect file names
 * from the grid's rows (all rows or only the selected ones) and from the parameter and Gerber
 * option pages. The constructor creates the view port, types the grid columns and wires grid, tab
 * and page events to their handlers. InitEmpty resets the form, InitFormats fills the format
 * column's drop-down, and AddFile appends one row per file. ApertureListFormat and UndefinedFormat
 * should be assigned before InitFormats, because only then are they appended to the drop-down.
 */
#pragma warning disable 1591
namespace GALDELIO.CPro2DBase.UI
{
  using System;
  using System.IO;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using GALDELIO.Core.UI.View3D;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.UI;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.Common.CoreResources;
  using GALDELIO.Core.UI.Common.CoreResources.Controls;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.CPro2DBase.OCC.Algo;

  public partial class FormImport : GALDELIO.Core.UI.Common.OperationView
  {
    public string[] DisplayedFiles
    {
      get
      {
        // The list is created on the first row, so an empty grid gives null rather than an empty
        // array, and callers must test for null.
        List<string> aList = null;

        foreach (DataGridViewRow aRow in myTableView.Rows)
        {
          if (aList == null) aList = new List<string>();

          aList.Add(aRow.Cells[(int) Columns.FileName].Value.ToString());
        }

        string[] aDisplayedFiles = null;
        if ((null != aList) && (0 < aList.Count))
        {
          aDisplayedFiles = new string[aList.Count];
          aList.CopyTo(aDisplayedFiles, 0);
        }

        return aDisplayedFiles;
      }
    }

    public string[] HighlightedFiles
    {
      get
      {
        List<string> aFileList = null;
        foreach (DataGridViewRow aRow in myTableView.SelectedRows)
        {
          // Same lazy creation as DisplayedFiles: with no selected rows the property returns null.
          if (null == aFileList) aFileList = new List<string>();
          aFileList.Add(aRow.Cells[(int) Columns.FileName].Value.ToString());
        }
        string[] aHighlightedFiles = null;
        if ((null != aFileList) && (0 < aFileList.Count))
        {
          aHighlightedFiles = new string[aFileList.Count];
          aFileList.CopyTo(aHighlightedFiles, 0);
        }
        return aHighlightedFiles;
      }
    }

    public bool IsCurrentAdjustExcel
    {
      get { return myParametersPage.IsAdjustedExcelActive; }
    }
  
    /// <summary>
    /// the parameters collected from the 'parameters' tabPage, 
    /// followed by the Gerber options when the current format uses them
    /// </summary>
    public string[] Parameters
    {
      get
      {
        // With no format chosen, null is returned and neither page is read.
        if (myCurrentFormat == null) return null;

        string[] aParMessage = myParametersPage.Parameters;

        string[] aParameters = aParMessage;
        // The Gerber test is a substring match on the format text. For example, parameters
        // ["a","b"] and options ["c"] give ["a","b","c"]. Null options leave the parameters
        // unchanged, and null parameters return the options alone.
        if (myCurrentFormat.Format != null && myCurrentFormat.Format.Contains(Strings.FMT_GERBER))
        {
          string[] aOffMessage = myOptionsPage.Parameters;
          if (aOffMessage != null) {
            if (aParMessage != null) {
              aParameters = new string[aParMessage.Length + aOffMessage.Length];
              aParMessage.CopyTo(aParameters, 0);
              aOffMessage.CopyTo(aParameters, aParMessage.Length);
            } else {
              aParameters = aOffMessage;
            }
          }
        } 
        return aParameters;
      }

      set
      {
        if (myCurrentFormat == null) return;

        // The whole value goes to the parameters page and, for Gerber, the same whole array goes
        // to the options page; it is not split at the boundary where the getter joins them.
        myParametersPage.Parameters = value;
        if (myCurrentFormat.Format != null && myCurrentFormat.Format.Contains(Strings.FMT_GERBER))
        {
          myOptionsPage.Parameters = value;
        }
        if (myTableView.CurrentRow == null)
        {
          myParametersPage.UserPagePara = "";
        }
        else
        {
          // The `as string` cast yields null if the current row's Layer cell holds something other
          // than a string.
          myParametersPage.UserPagePara = myTableView.CurrentRow.Cells[(int) Columns.Layer].Value as string;
        }
      }
    }

    public string[] GerberOptions
    {
      get { return myOptionsPage.Parameters; }
      set { myOptionsPage.Parameters = value; }
    }

    public FormatDescriptor ApertureListFormat
    {
      get { return myApertureListFormat; }
      set { myApertureListFormat = value; }
    }

    public FormatDescriptor UndefinedFormat
    {
      get { return myUndefinedFormat; }
      set { myUndefinedFormat = value; }
    }

    public FormatDescriptor AutoFormat { get; set; }

    public FormatDescriptor CurrentNcDrillFormat
    {
      // A new descriptor is built on each read, with the Excellon string used for both arguments.
      get { return new FormatDescriptor(Strings.FMT_EXCELLON, Strings.FMT_EXCELLON); }
    }

    /// <summary>The listed files that are aperture lists.</summary>
    public string[] ApertureLists
    {
      get
      {
        string[] aFiles = DisplayedFiles;
        // The static Equals accepts null on either side, so files with no format, or a null
        // ApertureListFormat, simply do not match.
        return aFiles == null ? null : System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(aFiles, aFile => Equals(GetFileFormat(aFile), ApertureListFormat)));
      }
    }

    public ApertureListDescriptorObject SelectApertureList
    {
      get { return mySelectAperture; }
      set { mySelectAperture = value; }
    }

    public IProgressable Progressable
    {
      get { return myProgressable; }
    }

    public ControlMessageView MessageView
    {
      get { return myMessageView; }
    }

    public Icon StatusIcon
    {
      set
      {
        // A null icon is ignored and the previous image stays shown.
        if (value != null)
        {
          myStatusIcon.Image = value.ToBitmap();
        }
      }
    }

    public ViewControl ViewPort
    {
      get { return myViewPort; }
    }

    public TabControl ViewTabs
    {
      get { return myPreviewTabs; }
    }
  
    public FormImport()
    {
      InitializeComponent();

      myViewPort = new ViewControl();
      // The view port is always created, but it is only placed in its tab page outside the
      // designer.
      if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
      {
        myViewPage.Controls.Add(myViewPort);
        myViewPort.Dock = DockStyle.Fill;
        myViewPort.Name = "ViewPort";
        myViewPort.MinimumSize = new Size(40, 30);
      }
      // The splitter is set to 240 and then reduced by its own width; for example, a width of 4
      // leaves 236.
      splitContainer2.SplitterDistance = 240;
      splitContainer2.SplitterDistance -= splitContainer2.SplitterWidth;

      AutoSizeText = true;

      myFileNameColumn.ValueType = typeof(string);
      // The format and aperture-list columns hold descriptor objects rather than text, so their
      // cells are parsed and checked against these types.
      myFormatColumn.ValueType = typeof(FormatDescriptor);
      myAperturesListColumn.ValueType = typeof(ApertureListDescriptorObject);
      myLayerColumn.ValueType = typeof(string);

      myTableView.SelectionChanged += new EventHandler(onSelectionChanged);
      myTableView.CellParsing += new DataGridViewCellParsingEventHandler(onCellValueParsing);
      myTableView.CellContentClick += new DataGridViewCellEventHandler(onCellContentClick);
      myTableView.CellValueChanged += new DataGridViewCellEventHandler(onCellValueChanged);
      myTableView.DataError += new DataGridViewDataErrorEventHandler(onDataError);

      myPreviewTabs.SelectedIndexChanged += new EventHandler(onPreviewTabChanged);
      myApertureTable.SelectionChanged += new EventHandler(onApertureSelectionChanged);

      myParametersPage.ParametersChanged += new EventHandler(onParametersChanged);
      myOptionsPage.ValueChanged += new EventHandler(onGerberOptionsChanged);

      myAperturePage.ValueChanged += new EventHandler(onApertureChanged);

      // Progress reporting is routed to the status label and progress bar, and the Progressable
      // property exposes it.
      myProgressable = new InternalProgressable(myStatusLbl, myProgressBar);

      // The style copies the grid's default and only turns the text red; AddFile gives it to rows
      // whose format is undefined.
      myErrorStyle = new DataGridViewCellStyle(myTableView.DefaultCellStyle);
      myErrorStyle.ForeColor = Color.Red;
      myMessageView.HeaderStyle = ColumnHeaderStyle.Clickable;
    }

    public override bool LocalizeObject()
    {
      // The status label starts with the form's own string form.
      myStatusLbl.Text = string.Format("{0}", this);

      bool aRet = base.LocalizeObject();

      // Each page is localized even after an earlier failure; any single failure makes the result
      // false.
      if (!myParametersPage.LocalizeObject(this))
        aRet = false;

      if (!myOptionsPage.LocalizeObject(this))
        aRet = false;

      if (!myAperturePage.LocalizeObject(this))
        aRet = false;

      return aRet;
    }

    ///<summary>Initialize in empty mode where no file or format is defined</summary>
    public void InitEmpty()
    {
      myTableView.Rows.Clear();
      myApertureTable.Rows.Clear();
      myTextBox.Clear();
      myMessageView.Clear();
      myCurrentFile = null;
      myCurrentFormat = null;
      myCurrentApertureList = null;
      // The first preview tab is reselected, and the parameter tabs are emptied and hidden until a
      // format is chosen again.
      myPreviewTabs.SelectedIndex = 0;
      myOptionsPage.Visible = false;
      myParameterTabs.TabPages.Clear();
      myParameterTabs.Visible = false;
    }

    public void InitFormats(FormatDescriptor[] theFormats)
    {
      // The drop-down is rebuilt from scratch on each call.
      myFormatColumn.Items.Clear();

      if ((theFormats != null) && (theFormats.Length > 0))
      {
        myFormatColumn.Items.AddRange(theFormats);
      }

      // The aperture-list and undefined descriptors are appended after the given formats, and only
      // if they are not already there, so they never appear twice.
      if ((ApertureListFormat != null)
        && !myFormatColumn.Items.Contains(ApertureListFormat))
      {
        myFormatColumn.Items.Add(ApertureListFormat);
      }
      if (UndefinedFormat != null && !myFormatColumn.Items.Contains(UndefinedFormat))
      {
        myFormatColumn.Items.Add(UndefinedFormat);
      }
    }

    public bool AddFile(string theFileName, FormatDescriptor theFormat, int theOrder, IList<FormatDescriptor> theRecognized)
    {
      // A file that already has a row is rejected with false, and the grid is left untouched.
      if (findFileRow(theFileName) != null) return false;
      int aRowNo = myTableView.Rows.Add(new DataGridViewRow());
      // The flag is raised only after the empty row is added, and it covers the cell writes below.
      // It is cleared before returning true.
      myBusy = true;

      DataGridViewRow aRow = myTableView.Rows[aRowNo];

      aRow.Cells[(int) Columns.OrderNo].Value = theOrder;
      aRow.Cells[(int) Columns.FileSelected].Value = false;
      aRow.Cells[(int) Columns.FileName].Value = theFileName;
      aRow.Cells[(int) Columns.StripFileName].Value = Path.GetFileName(theFileName);

      CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell aFormatCell = 
        aRow.Cells[(int) Columns.Format] as CProDataGridViewComboBoxColumn.CProDataGridViewComboBoxCell;
      // The check is by reference: a null format, or the UndefinedFormat object itself, ends up as
      // UndefinedFormat and marks the whole row red.
      if ((theFormat != null) && !ReferenceEquals(theFormat, UndefinedFormat))
      {
        aFormatCell.Value = theFormat;
      }
      else
      {
        aFormatCell.Value = UndefinedFormat;
        aRow.DefaultCellStyle = myErrorStyle;
      }

      // Each drop-down item missing from theRecognized is disabled. For example, items [A,B,C]
      // with recognized [B] disable A and C. A null or empty list disables nothing.
      if ((theRecognized != null) && (theRecognized.Count > 0))
      {
        IList<object> aDisabledList = new List<object>(aFormatCell.Items.Count);
        foreach (FormatDescriptor aDescriptor in aFormatCell.Items)
        {
          if (theRecognized.Contains(aDescriptor) == false)
            aDisabledList.Add(aDescriptor);
        }
        aFormatCell.DisabledItems = aDisabledList;
      }
      else
      {
        aFormatCell.DisabledItems = null;
      }

      // The two indicator cells are made read-only so the user cannot toggle them, and the
      // aperture-list cell is centred.
      aRow.Cells[(int) Columns.PreprocessedIndicator].ReadOnly = true;
      aRow.Cells[(int) Columns.ImportedIndicator].ReadOnly = true;
      aRow.Cells[(int) Columns.ApertureList].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

      myBusy = false;
      return true;
    }
  }
}
#pragma warning restore 1591
