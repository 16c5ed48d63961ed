/*
 * Moves values between the print dialog's controls and the printer settings in mySettings and
 * myPageSettings, in both directions. initPageSettings fills the paper size and source lists and
 * selects the entries that match the current page settings. It then sets orientation and margins
 * and passes the page bounds and margins to the preview panel, raising mySyncSettings while it
 * changes controls. The display methods copy the view type, print area and margins into buttons
 * and editors. saveSettings goes the other way: it may ask for a print-to-file name, copies the
 * page settings into the printer defaults, reads range, copies, collate, view type and area, and
 * ends with storeHdevmode.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Print;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Properties;

namespace GALDELIO.Core.UI.Print
{
  /// <summary>
  /// Display a print preview, printer, and page settings dialog.
  /// </summary>
  public partial class FormPrintDialog : CProBaseForm
  {
    /// <summary>
    /// Fill the page settings.
    /// </summary>
    /// <param name="theUpdate">If true, the paper size and paper source lists are refilled.</param>
    void initPageSettings(bool theUpdate)
    {
      int index;
      String paperName;
      String sourceName;
      PrinterSettings.PaperSizeCollection paperSizes;
      PrinterSettings.PaperSourceCollection paperSources;
      bool wasLandscape;

      Margins margins;

      // Get values from other settings

      if (myPageSettings != null)
      {
        // The names are read before the lists are refilled, and entries are matched by name rather
        // than by object, so the selection can be restored in a freshly rebuilt list.
        paperName = myPageSettings.PaperSize.PaperName;
        sourceName = myPageSettings.PaperSource.SourceName;
      }
      else
      {
        // Without page settings there are no names to match, so the searches below normally end at
        // -1 and leave both combos with no selection.
        paperName = null;
        sourceName = null;
      }

      mySyncSettings = true;

      // Papersizes

      if (theUpdate == true)
      {
        // BeginUpdate and EndUpdate hold off repainting while the whole list is cleared and
        // rebuilt.
        myPaperSizeCombo.BeginUpdate();
        myPaperSizeCombo.Items.Clear();

        paperSizes = mySettings.PaperSizes;
        for (int i = 0; i < paperSizes.Count; i++)
          myPaperSizeCombo.Items.Add(paperSizes[i]);

        myPaperSizeCombo.EndUpdate();
      }

      // Stays -1 when no name matches, and assigning -1 to SelectedIndex clears the combo's
      // selection.
      index = -1;

      for (int i = 0; i < myPaperSizeCombo.Items.Count; i++)
      {
        // The cast relies on every item being a PaperSize, which holds because only entries of
        // mySettings.PaperSizes are added.
        if ((myPaperSizeCombo.Items[i] as PaperSize).PaperName == paperName)
        {
          index = i;
          break;
        }
      }

      myPaperSizeCombo.SelectedIndex = index;

      // Paper sources

      if (theUpdate == true)
      {
        myPaperSourceCombo.BeginUpdate();
        myPaperSourceCombo.Items.Clear();

        paperSources = mySettings.PaperSources;
        for (int i = 0; i < paperSources.Count; i++)
          myPaperSourceCombo.Items.Add(paperSources[i]);

        myPaperSourceCombo.EndUpdate();
      }

      index = -1;

      for (int i = 0; i < myPaperSourceCombo.Items.Count; i++)
      {
        if ((myPaperSourceCombo.Items[i] as PaperSource).SourceName == sourceName)
        {
          index = i;
          break;
        }
      }

      myPaperSourceCombo.SelectedIndex = index;

      // Orientation

      wasLandscape = myLandscapeBtn.Checked;

      // Portrait is the fallback both when no page settings exist and when they are not landscape.
      if (myPageSettings != null && myPageSettings.Landscape)
        myLandscapeBtn.Checked = true;
      else
        myPortraitBtn.Checked = true;

      // Margins

      displayMargins();

      // The calibration rectangle is refreshed only when this call actually flipped the
      // orientation buttons.
      if (myLandscapeBtn.Checked != wasLandscape)
        updateCalibrationRect(false, true);

      // Cleared before the early return so the flag never stays raised when there are no page
      // settings.
      mySyncSettings = false;

      // Initialize page and margins in the preview panel

      if (myPageSettings == null)
        return;

      myDrawPanel.PageBounds = myPageSettings.Bounds;

      // Takes the margins as hundredths of a millimetre into thousandths of an inch, then the 0.1
      // factor gives hundredths of an inch: 2540 becomes 1000, then 100.
      margins = PrinterUnitConvert.Convert(myPageSettings.Margins, PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.ThousandthsOfAnInch);

      myDrawPanel.PageMarginsLeft = (int)Math.Round(0.1 * margins.Left);
      myDrawPanel.PageMarginsRight = (int)Math.Round(0.1 * margins.Right);
      myDrawPanel.PageMarginsTop = (int)Math.Round(0.1 * margins.Top);
      myDrawPanel.PageMarginsBottom = (int)Math.Round(0.1 * margins.Bottom);
    }

    /// <summary>
    /// Show the selected printing device's status.
    /// </summary>
    void displayPrinterStatus()
    {
      String printerName;
      PrinterStatus status;
      String location, comment;

      printerName = mySettings.PrinterName;

      // An empty name or invalid printer blanks all three labels instead of querying device
      // details.
      if (String.IsNullOrEmpty(printerName) || mySettings.IsValid == false)
      {
        myStatusLbl.Text = "";
        myLocationLbl.Text = "";
        myCommentLbl.Text = "";
        return;
      }

      location = null;
      comment = null;

      // When the detail query fails, the labels are blanked the same way as for an invalid
      // printer.
      if (PrinterInfo.GetDetailedInfo(printerName, out status, out location, out comment))
      {
        myStatusLbl.Text = status.ToString();
        myLocationLbl.Text = location;
        myCommentLbl.Text = comment;
      }
      else
      {
        myStatusLbl.Text = "";
        myLocationLbl.Text = "";
        myCommentLbl.Text = "";
      }
    }

    /// <summary>
    /// Show the print view type.
    /// </summary>
    void displayViewType()
    {
      switch (myViewType)
      {
        // Every value other than View3D, including View2D, selects the 2D button.
        default:
          myView2DBtn.Checked = true;
          break;

        case ViewType.View3D:
          myView3DBtn.Checked = true;
          break;
      }
    }

    /// <summary>
    /// Show the area to print.
    /// </summary>
    void displayPrintArea()
    {
      switch (myPrintArea)
      {
        case PrintArea.View:
          myViewAreaBtn.Checked = true;
          break;

        case PrintArea.All:
          myAllAreaBtn.Checked = true;
          break;

        case PrintArea.Selection:
          mySelectAreaBtn.Checked = true;
          break;

        // Visible and any other value select the layout button; saveSettings maps that button back
        // to PrintArea.Visible.
        default:
          myLayoutAreaBtn.Checked = true;
          break;
      }
    }

    /// <summary>
    /// Show the margins of the paper.
    /// </summary>
    void displayMargins()
    {
      Margins margins;

      // With no page settings the editors show 75 on each side, which the scaling below displays
      // as 0.75.
      if (myPageSettings != null)
        margins = myPageSettings.Margins;
      else
        margins = new Margins(75, 75, 75, 75);

      // Each integer margin is scaled by 0.01 for display, so 100 shows as 1.
      myMarginLeftEdt.Value = (double)(margins.Left * 0.01);
      myMarginRightEdt.Value = (double)(margins.Right * 0.01);
      myMarginTopEdt.Value = (double)(margins.Top * 0.01);
      myMarginBottomEdt.Value = (double)(margins.Bottom * 0.01);
    }

    /// <summary>
    /// Set the file name for printer to file output.
    /// </summary>
    bool savePrintFileName()
    {
      FileDialogEx dialog;

      dialog = new FileDialogEx();

      dialog.Filter = ViewControlResources.TaskPrint;
      dialog.FilterIndex = 0;
      // Turned off so the user can name a file that does not exist yet.
      dialog.CheckFileExists = false;

      // Cancelling returns false and leaves PrintFileName unchanged, which makes saveSettings stop
      // before saving anything.
      if (dialog.ShowDialog(ActiveForm))
      {
        mySettings.PrintFileName = dialog.FileName;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Save print settings from user input.
    /// </summary>
    /// <param name="theSavePrintFileName">If true, the file name for printer to file output will be set.</param>
    bool saveSettings(bool theSavePrintFileName)
    {
      Boolean result;
      int dashIndex;

      // Only a bad page range sets this to false; every other setting is still saved.
      result = true;

      // Print file name

      if (theSavePrintFileName && myPrintToFileCheck.Checked && savePrintFileName() == false)
        return false;

      // Page settings

      savePageSettings();

      // Print to file

      mySettings.PrintToFile = myPrintToFileCheck.Checked;

      // Print range

      if (myAllPagesBtn.Checked)
        mySettings.PrintRange = PrintRange.AllPages;
      else if (mySelectPagesBtn.Checked)
        mySettings.PrintRange = PrintRange.Selection;
      else if (myCurrentPageBtn.Checked)
        mySettings.PrintRange = PrintRange.CurrentPage;
      else if (myPageRangeBtn.Checked)
      {
        try
        {
          mySettings.PrintRange = PrintRange.SomePages;

          // "3-7" gives FromPage 3 and ToPage 7; "5" gives 5 for both. Input such as "3-" or "a"
          // makes int.Parse throw, which lands in the catch.
          dashIndex = myPageRangeEdit.Text.IndexOf('-');

          if (dashIndex > -1)
            mySettings.FromPage = int.Parse(myPageRangeEdit.Text.Substring(0, dashIndex));
          else
            mySettings.FromPage = int.Parse(myPageRangeEdit.Text);

          if (dashIndex > -1)
            mySettings.ToPage = int.Parse(myPageRangeEdit.Text.Substring(dashIndex + 1));
          else
            mySettings.ToPage = mySettings.FromPage;
        }
        catch
        {
          // The error is reported, but the code goes on to store copies, collate, view type and
          // area.
          MessageBox.Show(this, ViewControlResources.InvalidPageRange, ViewControlResources.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          result = false;
        }
      }

      // Number of copies

      mySettings.Copies = (short)myCopyNumber.Value;

      // Collate

      mySettings.Collate = myCollateCheck.Checked;

      // ViewType

      if (myView3DBtn.Checked)
        myViewType = ViewType.View3D;
      else
        myViewType = ViewType.View2D;

      // Area

      if (myViewAreaBtn.Checked)
        myPrintArea = PrintArea.View;
      else if (myAllAreaBtn.Checked)
        myPrintArea = PrintArea.All;
      else if (mySelectAreaBtn.Checked)
        myPrintArea = PrintArea.Selection;
      else // (myLayoutAreaBtn.Checked)
        myPrintArea = PrintArea.Visible;

      // Runs even when the page range was rejected, so everything else read from the form is still
      // stored.
      storeHdevmode();
      return result;
    }

    /// <summary>
    /// Save page settings from user input.
    /// </summary>
    void savePageSettings()
    {
      // Copies the edited page settings into the printer's defaults. myPageSettings must not be
      // null here because, unlike in initPageSettings, there is no null check.
      PageSettings aDefaults = mySettings.DefaultPageSettings;
      aDefaults.PaperSize = myPageSettings.PaperSize;
      aDefaults.PaperSource = myPageSettings.PaperSource;
      aDefaults.Landscape = myPageSettings.Landscape;
      aDefaults.Margins = myPageSettings.Margins;
    }
  }
}
