/*
 * Imports a STEP or IGES file into the document inside one transaction. The path comes from the
 * last parameter given to SetParameter, either a path string or an ImportParameter carrying a path
 * and a filter. If that path is empty or the file no longer exists, a file dialog asks for one.
 * The file's extension chooses IGES or STEP, and the import algorithm runs with the tolerance
 * taken from preferences. On success the new object ids are reported, raised through
 * NewObjectsCreated, added to the recent files, shown in the 3D view and selected. The folder of
 * each imported file becomes the dialog's next starting directory.
 */
using System;
using System.Windows.Forms;
using TD.SandDock;

using GALDELIO.Core.UI;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
  internal sealed class OperationImport3DShape : OperationTransaction, IParameterizable, IObjectsCreator
  {
    internal class ImportParameter
    {
      public string FileFilter { get; set; }
      public string FileName { get; set; }
    }


    private const string my3DPhaseName = "2.5D Pocketing";
    private OperationParametersContainer myFileNameContainer   = null;
    private string myInitialDir                                = null;
    private Import3DModel myImportAlgo                         = null;

    public event EventHandler<ObjectCollectionEventArgs>  NewObjectsCreated;
    
    string FileFilterIGES;
    string FileFilterSTEP;

    #region Ctrs
    public OperationImport3DShape()
      : base( OperationIDs.IMPORT_3DSHAPE )
    {
      FileFilterIGES = TranslationController.tr("MSG_FILTER_IGES", "OperationImport3DShape");
      FileFilterSTEP = TranslationController.tr("MSG_FILTER_STEP", "OperationImport3DShape");

      // Relative to the working directory; after each import it is replaced by the folder of the
      // imported file.
      myInitialDir = @"..\data";

      myImportAlgo = new Import3DModel(UILogicController.Document as OccDocument);
      myFileNameContainer         = new OperationParametersContainer();
      UILogicController.Instance.DocumentSet += OnDocumentSet;
    }

    void OnDocumentSet(object sender, DocumentEventArgs args)
    {
      OccDocument occDoc = null;
      if (args != null)
        occDoc = args.Document as OccDocument;

      myImportAlgo.Document = occDoc;
    }
    #endregion

    protected override void startOperation()
    {
      object lastFile = myFileNameContainer.GetLastParameter();
      string fileName = string.Empty;

      // STEP is the default preselection. An ImportParameter's filter overrides it, and a filter
      // matching neither entry leaves FilterIndex at 0.
      String fileFilter = FileFilterSTEP;

      if (lastFile is string)
      {
        fileName = lastFile as string;
      }
      else if (lastFile is ImportParameter)
      {
        fileName = (lastFile as ImportParameter).FileName;
        fileFilter = (lastFile as ImportParameter).FileFilter;
      }

      bool askForImportFile = false;

      if (string.IsNullOrEmpty(fileName))
      {
        askForImportFile = true;
      }
      else
      {
        // A remembered path that no longer exists is dropped from the recent-file list before the
        // user is asked for a file.
        if (!System.IO.File.Exists(fileName))
        {
          //Remove file from recent file List
          UILogicController.OperationTracker.RemoveRecentFile(ID, fileName, UILogicController.PreferencesController);
          askForImportFile = true;
        }      
      }

      if (askForImportFile)
      {
        FileDialogEx fd = new FileDialogEx();
        fd.IsOpenFileDialog = true;
        string[] fitlerArray = new string[2] { FileFilterSTEP, FileFilterIGES };
        fd.InitialDirectory = myInitialDir;
        fd.Filter = string.Join("|", fitlerArray);
        fd.FilterIndex = 0;
        fd.RestoreDirectory = true;

        // The indices follow the order of fitlerArray counted from 1, so STEP is 1 and IGES is 2.
        if (fileFilter == FileFilterSTEP)
          fd.FilterIndex = 1;
        else if (fileFilter == FileFilterIGES)
          fd.FilterIndex = 2;

        // Cancelling aborts before any transaction is opened.
        if (!fd.ShowDialog())
        {
          Abort();
          return;
        }
        fileName = fd.FileName;
      }

      // The file's parent folder is remembered; for example, parts\bracket.igs gives parts.
      string path = System.IO.Directory.GetParent(fileName).FullName;
      myInitialDir = path;

      //Progress bar handling
      IProgressable progressMainFrame = UILogicController.MainFrame.Progressable;
      int numberOfPercents = 2;
      string msg = TranslationController.tr("LBL_IMPORT_STEP", this.GetType().Name);

      ImportType importType = ImportType.STEP;

      // Case-insensitive, so part.IGS selects IGES; every other ending, including .stp or .step,
      // is imported as STEP.
      if (fileName.EndsWith("iges", StringComparison.InvariantCultureIgnoreCase) || fileName.EndsWith("igs", StringComparison.InvariantCultureIgnoreCase))
      {
        msg = TranslationController.tr("LBL_IMPORT_IGES", this.GetType().Name);
        importType = ImportType.IGES;
      }

      progressMainFrame.Reset( msg, numberOfPercents );
      progressMainFrame.SetValue( numberOfPercents / 2 );
      
      openTransaction();

      bool retVal = false;

      //set tolerance for import algo
      System.Collections.Generic.IList<int> importedIDs = new System.Collections.Generic.List<int>();
      string msgError = "";

      // Exceptions are folded into the same failure path, so the transaction is still aborted and
      // the error is shown.
      try
      {
        myImportAlgo.SetTolerance(UILogicController.PreferencesController.GetDoubleValue(null, PreferencesID.Pritalio.OPERATION_IMPORT_STEP_IGES_TOLERANCE));
        retVal = myImportAlgo.Import(importType, fileName, BaseModel.InvalidID, importedIDs);
        msgError = myImportAlgo.ErrorMessage;
      }
      catch (Exception e)
      {
        retVal = false;
        msgError = TranslationController.tr("MSG_IMPORT_FAILED", this.GetType().Name) + e.ToString();
      }

      // Progress is completed whether the import succeeded or not.
      progressMainFrame.SetValue(numberOfPercents);

      if (!retVal)
      {
        abortTransaction();
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, msgError);
        Abort();
        return;
      }
      commitTransaction();

      string info = string.Format(TranslationController.tr("MSG_DATA_WAS_IMPORTED", this.GetType().Name), fileName);
      UILogicController.MessageController.AddMessage(MSG_TYPE.INFORMATION, info, importedIDs);

      EventHandler<ObjectCollectionEventArgs> handler = NewObjectsCreated;
      if (handler != null)
      {
        handler.Invoke(this, new ObjectCollectionEventArgs(importedIDs));
      }

      // Add file to recent file List
      UILogicController.OperationTracker.AddRecentFile(ID, fileName, UILogicController.PreferencesController, false);

      // Requires MainFrame to be a FormMainFrame. The 3D tab is opened if it is closed, activated
      // and fitted so that the imported shapes are in view.
      TabWindow tab = (UILogicController.MainFrame as FormMainFrame).ViewFrame3D;
      if (!tab.IsOpen)
        tab.Open();
      tab.Activate();
      tab.View.GetViewPort().FitAll();

      UILogicController.SelectionController.SetSelected(importedIDs);
      Commit();
    }

    public void SetParameter(object theParameter)
    {
      // Parameters accumulate, but startOperation reads only the last one.
      myFileNameContainer.AddParameter(theParameter);
    }
  }
}
