/*
 * Imports toolpaths from a .cbf file chosen in a file dialog and writes them directly into the
 * document inside a transaction this operation opens itself. New toolpath ids are found by
 * comparing the document's toolpath lists before and after the import. On success those ids, plus
 * the group of the first one, are raised through NewObjectsCreated, 3D views are fitted and
 * operation views are reset. Cancellation, failure and exceptions abort both the transaction and
 * the operation. The import model follows the current document through DocumentSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Pritalio.UI
{
  internal sealed class OperationToolpathImport : OperationTransaction, IObjectsCreator
  {
    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

    public const string FileFilter = "CBF Document (*.cbf)|*.cbf";

    public const string FileExtension = ".cbf";

    private string myInitialDir = null;

    private ImportModel myImportModel = null;

    private IList<int> myImportedTPs = null;

    #region Ctrs
    public OperationToolpathImport()
      : base( OperationIDs.IMPORT_TOOLPATH )
    {
      myImportedTPs = new List<int>();

      myImportModel = new ImportModel(UILogicController.Document as OccDocument);
      myInitialDir = @"..\data";

      UILogicController.Instance.DocumentSet += OnDocumentSet;
    }

    void OnDocumentSet(object sender, DocumentEventArgs args)
    {
      OccDocument occDoc = null;
      if (args != null)
        occDoc = args.Document as OccDocument;

      myImportModel.Document = occDoc;
    }
    #endregion

    protected override void startOperation()
    {
      // Cleared so that ids from a previous run are not reported again.
      myImportedTPs.Clear();

      IMessageController log = UILogicController.MessageController;
      string fileName = string.Empty;

      FileDialogEx fd = new FileDialogEx();
      fd.IsOpenFileDialog = true;
      fd.InitialDirectory = myInitialDir;
      fd.Filter = FileFilter;
      fd.FilterIndex = 0;
      fd.RestoreDirectory = true;
      fd.CheckFileExists = true;

      // Any transaction left open is aborted first, so each run starts with a fresh one.
      if (hasOpenTransaction())
      {
        abortTransaction();
      }
      openTransaction();

      //The operation is sort of interactive, so it opens it's own transaction.. It allso operates on the document directly
      //and not via the OSA model API. Deviates from the getobjectsAPI
      bool bRc = fd.ShowDialog( UILogicController.MainFrame );

      if(bRc)
      {
        fileName = fd.FileName;
      }
      else
      {
        abortTransaction();
        Abort();
        return;
      }

      // Snapshot of the toolpaths before the import, used for the difference and for the
      // empty-file check.
      IList<int> originalTps = UILogicController.Document.GetObjects(ObjectType.GALDELIO_TOOLPATH);
      IList<int> newTps = originalTps;

      IProgressable progressBar = UILogicController.Progressable;
      progressBar.Reset( TranslationController.tr("MSG_IMPORT_TOOLPATHS", this), 2 );
      progressBar.SetValue(1);

      try
      {
        bool retVal = myImportModel.ImportToolpaths(fileName);

        // Read even when the import fails, so that an unchanged count can be detected.
        newTps = UILogicController.Document.GetObjects(ObjectType.GALDELIO_TOOLPATH);

        if (!retVal)
        {
          if (!string.IsNullOrEmpty(myImportModel.ErrorMessage))
          {
            log.AddMessage( MSG_TYPE.ERROR, myImportModel.ErrorMessage );
          }
          else if (originalTps.Count == newTps.Count)
          {
            log.AddMessage( MSG_TYPE.WARNING, string.Format(TranslationController.tr("MSG_NO_TOOLPATH_IS_PRESENTED_IN_FILE", this), fileName), UILogicController.OperationStack.OperationName(OperationIDs.IMPORT_TOOLPATH) );
          }

          abortTransaction();
          Abort();
          return;
        }

        // Set difference: before {1,2} and after {1,2,7,8} give {7,8}.
        myImportedTPs = newTps.Except(originalTps).ToList();

        // Listeners are notified before the transaction is committed.
        raiseNewObjectsCreated();
        commitTransaction();
        Commit();
      }
      catch (Exception ex)
      {
        string msg = string.Format(TranslationController.tr("MSG_EXCEPTION_IMPORTING_TOOLPATHS_FROM_FILE", this), fileName);
        log.AddMessage( MSG_TYPE.EXCEPTION, msg, ex);
        abortTransaction();
        Abort();
      }
      finally
      {
        // Runs on success, failure and exception, but not on cancel, which returns before the
        // progress bar is reset.
        progressBar.SetValue(2);
      }
    }

    private void raiseNewObjectsCreated()
    {
      EventHandler<ObjectCollectionEventArgs> handler = NewObjectsCreated;
      if (handler != null)
      {
        // Only the group of the first imported toolpath is appended, so listeners receive the
        // toolpath ids followed by that single group id; nothing is appended when the list is
        // empty.
        if (myImportedTPs.Count > 0)
        {
          ToolpathModel tpModel = new ToolpathModel(myImportModel.Document);
          int newGroup = tpModel.GetGroup(myImportedTPs[0]);
          myImportedTPs.Add(newGroup);
        }
        handler(this, new ObjectCollectionEventArgs(myImportedTPs));
      }
      
      // The views are refreshed even when no handler is subscribed.
      foreach (IDisplayView view in UILogicController.DisplayController.DisplayViews(ViewType.VIEW_3D))
      {
        if (view != null)
          (view as ViewController).VPort.FitAll();
      }

      foreach (IDisplayView view in UILogicController.DisplayController.DisplayViews(ViewType.OPERATION))
      {
        if (view != null)
          (view as ViewController).VPort.ResetView();
      }
    }

  }

}
