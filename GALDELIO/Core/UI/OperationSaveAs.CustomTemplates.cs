namespace GALDELIO.Core.UI
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Windows.Forms;

  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.Utility;

  /// <summary>
  /// This operation implements 'save as...' functionality.
  /// </summary>
  public class OperationSaveAs : OperationDocument
  {
    /// <summary>
    /// Creates a new instance of the OperationSaveAs class.
    /// </summary>
    /// <param name="theOperationId">
    /// The id of the operation.
    /// </param>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    public OperationSaveAs ( int theOperationId ) : base ( theOperationId )
    {
    }

    /// <summary>
    /// Determines if the operation granted at the moment.
    /// </summary>
    /// <returns>true if allowed, false otherways</returns>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    public override bool IsGranted ()
    {
      return true;
    }

    /// <summary>
    /// Determines if the operation is valid for stack commiting.
    /// </summary>
    /// <param name="theOperationId">
    /// The other operation id to check validity.
    /// </param>
    /// <returns>
    /// True if allowed, false otherways.
    /// </returns>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    public override bool IsValid ( int theOperationId )
    {
      // The delete operation must also be allowed, because template saving starts it while this operation
      // is still running.
      return base.IsValid ( theOperationId ) || theOperationId == (int)OperationID.Delete;
    }
    
    #region protected methods
    
    /// <summary>
    /// Creates a new instance of a FileDialogEx to be use in this class.
    /// </summary>
    /// <returns>
    /// A dialog.
    /// </returns>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    protected virtual FileDialogEx createDialog ()
    {
      FileDialogEx dialog = new FileDialogEx ();
      // The folder last chosen is kept in myInitialDir, so the next dialog opens there.
      dialog.InitialDirectory = myInitialDir;
      dialog.Filter = FileFilter;
      dialog.FilterIndex = 0;
      // RestoreDirectory keeps the dialog from changing the process working directory.
      dialog.RestoreDirectory = true;
      
      return dialog;
    }

    /// <summary>
    /// This method start the operation by saving the document under a specified name.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    protected override void startOperation ()
    {
      IMessageController messages = UILogicController.MessageController;
      IDocument document = UILogicController.Document;

      if ( document == null )
      {
        messages.AddMessage ( MSG_TYPE.ERROR, TranslationController.tr ( "MSG_FAILED_TO_SAVE_DOCUMENT_IS_NULL", this ) );
        Abort ();
        return;
      }
      
      String fileName = document.FileName;
      String newFileName = fileName;
      
      // The select filter object.
      Object selectedObject = null;
      FileDialogEx dialog;
      
      // Quiet mode never shows a dialog. Without a file name it warns and still commits, so
      // nothing gets written.
      if ( myQuietMode ) 
      {
        if ( string.IsNullOrEmpty(fileName) )
        {
          messages.AddMessage(
            MSG_TYPE.WARNING,
            TranslationController.tr( "MSG_FAILED_TO_SAVE_A_DOCUMENT_FILE_NAME_WAS_NOT_SET", this ) );
        
          Commit( );
          return;
        }
      }
      else if ( ID == (int)OperationID.SaveAs || ID == (int)OperationID.SaveAsTemplate || string.IsNullOrEmpty(fileName) )
      {
        dialog = createDialog();

        // Cancelling the dialog aborts the operation, so nothing is changed.
        if ( ! dialog.ShowDialog ( UILogicController.MainFrame ) )
        {
          Abort ();
          return;
        }

        newFileName = dialog.FileName;
        selectedObject = dialog.SelectedObject;

        // Make sure the extension is correct.
        // If the new file name there was no lpb/fpc set from the dialog then add it.
        if ( !newFileName.EndsWith( FileExtension, StringComparison.CurrentCultureIgnoreCase ) )
        {
          // The extension check ignores case, so "BOARD" gets the extension added, but a name
          // already ending in it in any case does not.
          newFileName += FileExtension;
        }

        myInitialDir = Directory.GetParent( dialog.FileName ).FullName;
      }
      
      // There should be a file name given or the document exists already.
      if ( string.IsNullOrEmpty(newFileName) )
      {
        messages.AddMessage ( MSG_TYPE.ERROR, TranslationController.tr ( "MSG_FAILED_TO_SAVE_EMPTY_FILE_NAME", this ) );
        Abort ();
        return;
      }

      // Init the progress bar.
      UILogicController.Progressable.Reset ( TranslationController.tr ( "MSG_SAVE_DOCUMENT", this ), 2 );

      // Save the document to a new file.
      UILogicController.Progressable.SetValue ( 1 );
      // DoEvents lets the progress bar repaint before the save blocks the UI thread.
      Application.DoEvents ();

      bool saved = saveAs ( newFileName, selectedObject );
      UILogicController.Progressable.Reset ();
      // The selection is refreshed whether or not the save succeeded.
      UILogicController.SelectionController.UpdateSelection ( ViewType.UNDEFINED );

      if ( saved )
      {
        // The stored version is the entry assembly's version, set only after a successful save.
        document.Version = new System.Reflection.AssemblyName ( System.Reflection.Assembly.GetEntryAssembly ().FullName ).Version.ToString ();
        Commit ();
      }
      else
      {
        Abort();
      }
    }

    /// <summary>
    /// This method saves the document file by given file name.
    /// </summary>
    /// <param name="theNewFileName">the new file name to save the document as.</param>
    /// <param name="theSelectedSaveAsMode">the seledt save as mode.</param>
    /// <returns>True if the save worked fine and false otherwise.</returns>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    protected virtual bool saveAs ( String theNewFileName, Object theSelectedSaveAsMode )
    {
      IMessageController messages = UILogicController.MessageController;
      IDocument document = UILogicController.Document;
      String oldfileName = document.FileName;
      
      // This hook runs before the document state is changed, while document.FileName still holds
      // the old name.
      prepareCustomData( oldfileName, theNewFileName );
      
      PreferencesController prefController = UILogicController.PreferencesController;
      bool arrowPosition = prefController.GetBoolValue(null, (int)UILogicController.Parameter.LAYOUT_UNDO_DESTROYS_TOOLS);
      // The preference and screenshot are captured now so the finally block can restore them after
      // template mode clears them.
      string oldScreenShoot = document.GetCustomData((int)CustomDataID.Screenshot);

      IList<int> tools = null;

      // If we're in template mode we should prevent templates to delete the tools inside. Also make sure
      // tools used by one or more drills will not be removed.
      if ( (int)OperationID.SaveAsTemplate == ID )
      {
        // This preference is removed for the save, and the saved value is written back in the
        // finally block, so the user setting survives.
        prefController.RemoveParameter(null, (int)UILogicController.Parameter.LAYOUT_UNDO_DESTROYS_TOOLS);
        document.AddCustomData((int)CustomDataID.Screenshot, null);
        // Everything removed for the template happens inside this transaction, which is always
        // aborted later, so the open document gets the tools back.
        openTransaction ();

        tools = getNonTemplateObjects ( document );

        bool success;

        // Only need to start the delete operation when not empty.
        if ( null != tools && tools.Count > 0 )
        {
          success = UILogicController.OperationStack.StartOperation 
          (
            (int)OperationID.Delete,
            tools
          );

          IOperationController operation = UILogicController.OperationStack.GetOperation 
          (
            (int)OperationID.Delete,
            false
          );

          // A start that returns true is not enough. The delete must also end COMMITTED, or the
          // tools could still be in the model.
          success = success && operation.ExecutionStatus == ExecutionStatus.COMMITTED;

          if ( ! success )
          {
            messages.AddMessage
            (
              MSG_TYPE.ERROR,
              TranslationController.tr ( "MSG_FAILED_TO_DELETE_TOOLS_FROM_DATA_MODEL", this ),
              tools
            );
            // On failure the transaction is rolled back here, and the preference and screenshot
            // that were cleared are restored.
            abortTransaction ();
            prefController.SetValue(null, (int)UILogicController.Parameter.LAYOUT_UNDO_DESTROYS_TOOLS, arrowPosition);
            document.AddCustomData((int)CustomDataID.Screenshot, oldScreenShoot);

            return false;
          }
        }
      
        RemoveNonTemplatePreferences ( document );
      }

      bool retVal = false;

      // Save the file.
      try
      {
        // The name is set before Save, because Save writes to document.FileName. Every failure
        // path below sets it back.
        document.FileName = theNewFileName;
        retVal = document.Save();
      }
      catch ( Exception ex )
      {
        messages.AddMessage ( MSG_TYPE.EXCEPTION, string.Format(TranslationController.tr ( "MSG_EXCEPTION_SAVING_THE_DOCUMENT_TO_FILE", this ), theNewFileName), ex );
        document.FileName = oldfileName;

        return false;
      }
      finally
      {
        // This runs even after the return in catch. The transaction is aborted after the save so
        // the deleted tools come back into the open document.
        if ( (int)OperationID.SaveAsTemplate == ID )
        {
          abortTransaction ();
        
          // Notify about the removed ( internal ) objects that shouldn't be saved in running mode.
          if ( null != tools && tools.Count > 0 )
          {
            // The views are told about the tools again because aborting the transaction brought
            // them back.
            UILogicController.Instance.DisplayNewObjects(
                this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs( tools ) );
          }

          prefController.SetValue(null, (int)UILogicController.Parameter.LAYOUT_UNDO_DESTROYS_TOOLS, arrowPosition);
          document.AddCustomData((int)CustomDataID.Screenshot, oldScreenShoot);
        }
      }

      // Something went wrong, restore the old file name.
      if ( ! retVal )
      {
        messages.AddMessage ( MSG_TYPE.ERROR, document.ErrorMessage );
        document.FileName = oldfileName;

        return false;
      }

      string shortFileName = IOUtilities.GetShortFilePath( theNewFileName );

      if (ID == (int)OperationID.SaveAsTemplate)
      {
        if (customTemplateExists(theNewFileName))
        {
          messages.AddMessage(MSG_TYPE.INFO,
                              string.Format(TranslationController.tr("MSG_UPDATED_TEMPLATE_AT_FILE", this), shortFileName));
        } else
        { 
          messages.AddMessage(MSG_TYPE.INFO,
                              string.Format(TranslationController.tr("MSG_TEMPLATE_WAS_SAVED_TO_FILE", this), shortFileName));
          registerNewCustomTemplate(theNewFileName);
        }
        // After a template save the document stays tied to its own file, so later saves do not
        // overwrite the template.
        document.FileName = oldfileName;
      }
      else
      {
        messages.AddMessage(MSG_TYPE.INFO,
                            string.Format(TranslationController.tr("MSG_DOCUMENT_WAS_SAVED_TO_FILE", this), shortFileName));
        // Only normal saves go into the recent-file list. Templates are recorded in the
        // preferences.
        UILogicController.OperationTracker.AddRecentFile((int)OperationID.Load, theNewFileName, UILogicController.PreferencesController, false);
      }

      OperationUndoRedo.UpdateAvailableStatus();
      return retVal;
    }

    /// <summary>
    /// Gets the non-template objects contained in the given document.
    /// </summary>
    /// <param name="aDocument">the document object.</param>
    /// <returns>the list of all object IDs.</returns>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    protected virtual IList<int> getNonTemplateObjects ( IDocument aDocument )
    {
      List<int> retVal = new List<int> ();

      IList<int> tools = aDocument.GetObjects ( ObjectType.TOOL );

      if ( null != tools && tools.Count > 0 )
      {
        // A tool is removed only when IsToolUsed reports it unused. Used tools stay in the
        // template.
        ToolModel toolModel = new ToolModel ( aDocument as OccDocument );

        foreach ( int toolId in tools )
        {
          if ( !toolModel.IsToolUsed ( toolId ) )
            retVal.Add ( toolId );
        }
      }

      IList<int> customTraces = aDocument.GetObjects ( ObjectType.CUSTOM_TRACE );

      if ( null != customTraces && customTraces.Count > 0 )
      {
        // Every custom trace is removed, whether used or not.
        retVal.AddRange ( customTraces );
      }

      return retVal;
    }

    /// <summary>
    /// Removes the non-template preferences.
    /// </summary>
    /// <param name="aDocument">
    /// The document object.
    /// </param>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    protected virtual void RemoveNonTemplatePreferences ( IDocument aDocument )
    {
    }

    /// <summary>
    /// Appends the new custom template to the active preferences.
    /// </summary>
    /// <param name="theFileName">
    /// The file name.
    /// </param>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    private void registerNewCustomTemplate( string theFileName )
    {
      PreferencesController prefController = UILogicController.PreferencesController;
      int count = 0;

      // A missing or negative count is treated as 0, so the first template gets slot
      // "customTempl0".
      if ( prefController.IsValueFound( null, (int)UILogicController.Parameter.CUST_TEMPLATE_COUNT))
      {
        count = prefController.GetIntegerValue( null, (int)UILogicController.Parameter.CUST_TEMPLATE_COUNT );
        
        if ( count < 0 )
        {
          count = 0;
        }
      }

      // Is it ok to use the count to calculate a unique preferences id!
      string prefStr = "customTempl" + count.ToString();
      System.IO.FileInfo fileInfo = new System.IO.FileInfo( theFileName );
      string nameWithoutExt = fileInfo.Name;

      if(fileInfo.Extension != null && fileInfo.Extension.Length > 0)
      {
        // Only the last extension is cut off. With "C:\t\board.a.b" the label is "board.a".
        nameWithoutExt = nameWithoutExt.Substring(0, nameWithoutExt.Length - fileInfo.Extension.Length);
      }

      prefController.SetValue( prefStr, (int)UILogicController.Parameter.INST_TEMPLATE_ICON, "Custom template" );
      prefController.SetValue( prefStr, (int)UILogicController.Parameter.INST_TEMPLATE_FILE, theFileName );
      prefController.SetValue( prefStr, (int)UILogicController.Parameter.INST_TEMPLATE_NAME, nameWithoutExt);
      // The count is raised last, after the slot is filled, so a slot is never counted before it
      // is written.
      prefController.SetValue( null, (int)UILogicController.Parameter.CUST_TEMPLATE_COUNT, count + 1 );
    }
    
    /// <summary>
    /// Checks if a the given file name was already registered.
    /// </summary>
    /// <param name="theFileName">
    /// The file Name.
    /// </param>
    /// <returns>
    /// True if the file exists and false otherwise.
    /// </returns>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    private bool customTemplateExists( string theFileName )
    {
      PreferencesController prefController = UILogicController.PreferencesController;
      // No IsValueFound check is made here, so what a missing count returns depends on
      // GetIntegerValue.
      int count = prefController.GetIntegerValue( null, (int)UILogicController.Parameter.CUST_TEMPLATE_COUNT );
    
      for ( int id = 0; id < count; id++ )
      {
        string prefStr = "customTempl" + id.ToString ();

        // Slots with no file entry are skipped rather than ending the search.
        if ( prefController.IsValueFound ( prefStr, (int)UILogicController.Parameter.INST_TEMPLATE_FILE) )
        {
          string file = prefController.GetStringValue( prefStr, (int)UILogicController.Parameter.INST_TEMPLATE_FILE);

          // The paths are compared as exact, case-sensitive strings, so another spelling of the
          // same path counts as new and gets a new slot.
          if ( file == theFileName )
          {
            return true;
          }
        }
      }

      return false;
    }
    
    /// <summary>
    /// This method is used to prepare the document custom data before starting to save.
    /// </summary>
    /// <param name="theOldFileName">
    /// the old file name.
    /// </param>
    /// <param name="theNewFileName">
    /// the new file name.
    /// </param>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    protected virtual void prepareCustomData ( String theOldFileName, String theNewFileName )
    {
    }
    #endregion protected methods
  }
}
