/*
 * Runs a print preview as an operation on the operation stack. Starting it exports the current
 * view to a temporary file when the document is in graphic mode, then shows the preview dialog
 * modally and copies the dialog's view type and print area back. Handlers for dialog events
 * re-export the file when the view type or print area changes, start printing, or record that the
 * settings were activated. That flag is read after the dialog closes to decide whether to start
 * the operation again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Print
{
  public class OperationPrintPreview : OperationPrintBase
  {
    private const int PrintPreviewOperationId = 30;

    #region Public Properties
    public List<string> PrintText
    {
      get { return myPrintText; }
      set { myPrintText = value; }
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Called when the operation started.
    /// </summary>
    protected override void startOperation()
    {
      try
      {
        base.startOperation();

        // Preview controls are enabled in every mode except text mode.
        bool enablePreview = myDoc.PrintMode != ViewPrintDocument.Mode.Text;
        myDlg.SetControlsAbility(enablePreview);
        myDlg.ViewType = ViewType;
        myDlg.PrintArea = PrintArea;
        // Only graphic mode needs an exported file, so other modes go straight to the dialog.
        if (myDoc.PrintMode == ViewPrintDocument.Mode.Graphic)
        {
          string tempFileName = getFileName();
          SizeF modelSize = SizeF.Empty;
          if (!Export(tempFileName, false, out modelSize))
          {
            MessageBox.Show(
              TranslationController.tr("The print preview could not be created.", this),
              Application.ProductName,
              MessageBoxButtons.OK,
              MessageBoxIcon.Hand);
            // Returning here skips Commit, so a failed export ends the operation as aborted.
            Abort();
            return;
          }
          myDoc.FileToPrint = tempFileName;
          myDoc.ModelSize = modelSize;
        }

        // The flag is cleared before ShowDialog because the settings handler can set it while the
        // modal dialog is open.
        mySettingsIsActive = false;
        myDlg.ShowDialog(UILogicController.MainFrame);
        // The choices are copied back after the dialog closes, so the next preview starts from
        // them.
        ViewType = myDlg.ViewType;
        PrintArea = myDlg.PrintArea;

        if (mySettingsIsActive)
        {
          IOperationController ec = (IOperationController)UILogicController.OperationStack.GetOperation(PrintPreviewOperationId);

          // The operation is started again only when the stack reports one with this id still
          // running; ActiveTab is passed along in the parameters.
          if (ec != null && ec.State == OperationState.Running)
          {
            OperationPrint.PrintQuiteParams pqp = new OperationPrint.PrintQuiteParams();
            pqp.ActiveTab = 2;

            UILogicController.OperationStack.StartOperation(PrintPreviewOperationId, pqp);
          }
        }
      }
      catch (Exception ex)
      {
        UILogicController.MessageController.AddMessage(
          MSG_TYPE.Error,
          TranslationController.tr(TranslationController.GetString(GALDELIO.Core.UI.Common.Resource.DRILLOPERATION_PRINTPREVIEW_SHOW_ERROR), this),
          ex);

        // Abort and return keep Commit from running after any exception in the steps above.
        Abort();
        return;
      }

      Commit();
    }

    #endregion

    #region Public Methods

    public override string ToString()
    {
      return OperationStack.ToString(this);
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// occurs when the viewtype in the printdlg has changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onViewTypeChanged(object sender, EventArgs e)
    {

      ViewType newViewType = myDlg.ViewType;
      // An unchanged view type returns early and avoids a costly re-export.
      if (newViewType == ViewType)
      {
        return;
      }
      myDlg.Cursor = Cursors.WaitCursor;
      removeEMF();
      string tmpPath = getFileName();
      SizeF modelSize = SizeF.Empty;
      // ViewType is updated before Export is called with the new temporary path.
      ViewType = newViewType;
      // If the export fails, FileToPrint and ModelSize keep their earlier values, but the preview
      // is still refreshed and the cursor is restored.
      if (Export(tmpPath, false, out modelSize))
      {
        myDoc.FileToPrint = tmpPath;
        myDoc.ModelSize = modelSize;
      }
      myDlg.UpdatePreview();
      myDlg.Cursor = Cursors.Default;
    }

    /// <summary>
    /// called when the printarea has changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onPrintAreaChanged(object sender, EventArgs e)
    {
      var tmpArea = myDlg.PrintArea;
      // Follows the same early return and re-export steps as the view type handler, but for the
      // print area.
      if (tmpArea == PrintArea)
      {
        return;
      }
      //print area changed => refresh preview
      myDlg.Cursor = Cursors.WaitCursor;
      removeEMF();
      this.PrintArea = tmpArea;
      var tmpPath = getFileName();
      SizeF modelSize = SizeF.Empty;
      if (Export(tmpPath, false, out modelSize))
      {
        myDoc.FileToPrint = tmpPath;
        myDoc.ModelSize = modelSize;
      }
      myDlg.UpdatePreview();
      myDlg.Cursor = Cursors.Default;
    }
    /// <summary>
    /// called when the print settings are activated
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="theArgs"></param>
    private void onPrintSettingsActivated(object sender, EventArgs theArgs)
    {
      mySettingsIsActive = true;
    }
    /// <summary>
    /// called when the print was pressed 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="theArgs"></param>
    private void onPrintStarted(object sender, EventArgs theArgs)
    {
      // onBeginPrint is attached only for the duration of Print and removed right after, so
      // repeated presses do not stack handlers.
      myDoc.BeginPrint += new PrintEventHandler(onBeginPrint);
      myDoc.Print();
      myDoc.BeginPrint -= new PrintEventHandler(onBeginPrint);
    }

    #endregion

    #region Public Method
    /// <summary>
    /// returns if the the operation can be replaced by the other operation
    /// </summary>
    /// <param name="theOtherOperationID">other operation</param>
    /// <returns>true if it can be replaced</returns>
    public override bool CanBeReplaced(int theOtherOperationID)
    {
      // Only another operation with the same id can replace this one.
      return (theOtherOperationID == PrintPreviewOperationId);
    }

    #endregion
  }
}
