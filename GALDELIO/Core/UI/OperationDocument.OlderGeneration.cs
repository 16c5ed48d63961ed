/*
 * Provides a base for document operations that can ask to save the active document, tell listeners
 * about new seed objects, and keep the main window title in step with the document name. A quiet
 * mode suppresses the save prompt and is passed on to the Save operation. SetParameter turns quiet
 * mode on when given QuiteModeParameter, and stopOperation turns it off. Each commit rewrites the
 * title. SetDocumentNameToTitleBar builds the title through GetMainFrameText and shortens the
 * document part step by step while the window does not keep the full text.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.Preferences;
using GALDELIO.Core.Utility.Watchdog;


namespace GALDELIO.Core.UI
{
  /// <summary>
  /// Base class for document operations.
  /// </summary>
  [Evolution()]
  [Watchdog()]
  public
  abstract class OperationDocument : OperationTransaction,
                                     IObjectsCreator, 
                                     IParameterizable
  {
    /// <summary>
    /// Occurs when new objects have been created.
    /// </summary>
    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;


    /// <summary>
    /// A document filter, e.g. for open and save as dialogs.
    /// </summary>
    public const String FileFilter = "CBF Document (*.cbf)|*.cbf";
    /// <summary>
    /// Extension matching the pattern in FileFilter.
    /// </summary>
    public const String FileExtension = ".cbf";


    /// <summary>
    /// Current directory for the open/save dialogs.
    /// </summary>
    [Evolution()]
    [Watchdog()]
    [PreferenceState( ), InitialPreference( "..\\data" )]
    protected String myInitialDir;


    /// <summary>
    /// Set in quite mode.
    /// </summary>
    protected Boolean myQuiteMode;


    /// <summary>
    /// Quite mode parameter
    /// </summary>
    public static readonly Object QuiteModeParameter = new Object();


    /// <summary>
    /// Contructor.
    /// </summary>
    /// <param name="theOperationId">Operation ID.</param>
    [Evolution()]
    [Watchdog()]
    protected
    OperationDocument( Int32 theOperationId )
      : base( theOperationId )
    {
      // Same starting directory as the InitialPreference attribute on the field declares.
      myInitialDir = "..\\data";
      // Prompts stay enabled until SetParameter receives QuiteModeParameter.
      myQuiteMode = false;
    }


    [Evolution()]
    [Watchdog()]
    public override
    Boolean IsValid( Int32 theOperationId )
    {
      // Returns true only for operation ID 11; every other ID gives false.
      return theOperationId == 11;
    }


    /// <summary>
    /// Asks to save the active document.
    /// </summary>
    [Evolution()]
    [Watchdog()]
    protected
    Boolean saveCurrentDocument()
    {
      IDocument document = UILogicController.Document;

      // With no open document there is nothing to save, so the caller may continue.
      if ( document == null )
      {
        return true;
      }

      // Defaults to Yes, so an unmodified document returns true and, in quiet mode, a modified one
      // is saved without asking.
      DialogResult res = DialogResult.Yes;

      Boolean document_has_unsaved_changes = document.IsModified();

      if ( document_has_unsaved_changes )
      {
        if ( !myQuiteMode )
        {
          String CaptionCBF = TranslationController.tr( Strings.Main.FRM_SAVE, this );
          String TextCBF = TranslationController.tr( Strings.Main.MSG_SAVE_CHANGES, this );

          // Yes saves, No discards and continues, and any other result such as Cancel makes the
          // method return false.
          res = CProMessageBox.ShowDialog( CaptionCBF, TextCBF,
                                        MessageBoxButtons.YesNoCancel,
                                        MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button1 );
        }

        if ( res == DialogResult.Yes )
        {
          // Quiet mode is passed on to the save operation so that it also runs without dialogs.
          Boolean saveOk = UILogicController.OperationStack.StartOperation(
                             (int)OperationID.Save,
                             myQuiteMode ? QuiteModeParameter : null );

          if ( saveOk )
          {
            IOperationController ctrl = UILogicController.OperationStack.GetOperation( (int)OperationID.Save );

            // Starting the save operation is not enough; only a Success execution status counts as
            // saved.
            saveOk = ( ctrl.ExecutionStatus == ExecutionStatus.Success );
          }

          if ( !saveOk )
          {
            // A failed save is turned into Cancel so the method returns false and the caller stops
            // instead of losing changes.
            res = DialogResult.Cancel;
          }
        }
      }

      // Example: with a modified document, No gives true; Yes followed by a Save that ends without
      // Success becomes Cancel and gives false.
      return (
               res == DialogResult.No ||
               res == DialogResult.Yes
             );
    }


    [Evolution()]
    [Watchdog()]
    protected
    void raiseNewObjectsCreated()
    {
      // With no handler attached, nothing is raised and no view is refitted.
      if ( NewObjectsCreated != null )
      {
        // Handlers receive the document's objects of type Seed as returned by GetObjects.
        NewObjectsCreated( this, new ObjectCollectionEventArgs( 
          UILogicController.Document.GetObjects( ObjectType.Seed ) ) );

        //fit all
        foreach ( var view in UILogicController.DisplayController.DisplayViews( ViewType.View3D ) )
        {
          ( view as ViewController ).VPort.FitAll();
        }

        // Preview views are reset before fitting, whereas the main 3D views above are only fitted.
        foreach ( var view in UILogicController.DisplayController.DisplayViews( ViewType.View3DPreview ) )
        {
          ( view as ViewController ).VPort.ResetView();
          ( view as ViewController ).VPort.FitAll();
        }
      }
    }


    [Evolution()]
    [Watchdog()]
    public virtual
    void SetParameter( Object theParameter )
    {
      // Any other parameter, including null, turns quiet mode off.
      myQuiteMode = theParameter == QuiteModeParameter;
    }


    [Evolution()]
    [Watchdog()]
    protected override
    void stopOperation()
    {
      // Resetting here keeps quiet mode from carrying over into the next run of the same operation
      // instance.
      myQuiteMode = false;
    }


    [Evolution()]
    [Watchdog()]
    protected override
    void commitOperation()
    {
      // Refreshes the title after each commit so it shows the document's current file name.
      SetDocumentNameToTitleBar();
    }


    /// <summary>
    /// Set document name to title bar.
    /// </summary>
    [Evolution()]
    [Watchdog()]
    public static void SetDocumentNameToTitleBar()
    {
      // Starting limit passed to GetShortFilePath for the document part of the title.
      Int32 MaxLen = 128;

      var text = GetMainFrameText( MaxLen );
      UILogicController.MainFrame.Text = text;

      // When the frame's Text reads back with a different length than the string set, retry with a
      // limit 8 smaller: 128, 120, …, 64, 56, after which MaxLen > 60 fails and the loop ends.
      while ( UILogicController.MainFrame.Text.Length != text.Length && MaxLen > 60 )
      {
        MaxLen -= 8;

        text = GetMainFrameText( MaxLen );
        UILogicController.MainFrame.Text = text;
      }
    }

    [Evolution()]
    [Watchdog()]
    public static string GetMainFrameText( Int32 MaxLen )
    {
      // Translation domain given as a string because this static method has no instance to pass.
      const string domain = "GALDELIO.Core.UI.OperationDocument";

      // Get document name.
      var name = UILogicController.Document.FileName;
      // A null or empty file name is shown as the translated untitled text.
      if ( String.IsNullOrEmpty( name ) )
      {
        name = TranslationController.tr( Strings.Main.MSG_DOC_NAME_UNTITLED, domain );
      }
      var MSG_DOC_NAME_TITLE = TranslationController.tr( Strings.Main.MSG_DOC_NAME_TITLE, domain );

      var ApplicationName = UILogicController.Instance.GetApplicationName();
      var ApplicationVersion = OperationAbout.GetVersionInfo();

      var DocumentName = IOUtilities.GetShortFilePath( name, MaxLen );

      // The translated title format is filled with the application name, version and shortened
      // document name as arguments 0, 1 and 2.
      return String.Format( MSG_DOC_NAME_TITLE, ApplicationName, ApplicationVersion, DocumentName );
    }
  }
}
