using System;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client;
using GALDELIO.Core.OCC.Common;
using System.Collections.Generic;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.Watchdog;

namespace GALDELIO.Core.UI
{
  /// <summary>
  /// Class for the document exit operation.
  /// </summary>
  [Evolution()]
  [Watchdog()]
  public
  sealed partial class OperationExit : OperationDocument
  {
    /// <summary>
    /// Is user allowed to close the document.
    /// </summary>
    private Boolean myCanQuit;


    /// <summary>
    /// Contructor.
    /// </summary>
    [Evolution()]
    [Watchdog()]
    public OperationExit()
      : base( (int)OperationID.ApplicationExit )
    {
      // Quitting is not allowed until set otherwise.
      myCanQuit = false;
      myForceExitNoSaveDocNoSavePreferences = false;

      myTemporaryPaths = new List<String>();
    }


    /// <summary>
    /// Exit the application.
    /// </summary>
    public event EventHandler<System.ComponentModel.CancelEventArgs> BeforeExit;
    public event EventHandler<EventArgs> Exiting;
    public event EventHandler<EventArgs> AfterExit;


    public Boolean CanQuit
    {
      [Evolution()]
      [Watchdog()]
      get
      {
        return myCanQuit;
      }
    }


    [Evolution( )]
    [Watchdog( )]
    public override
    Boolean IsGranted( )
    {
      return true;
    }


    [Evolution()]
    [Watchdog()]
    public override
    Boolean IsValid( Int32 theOperationId )
    {
      return ( theOperationId == (int)OperationID.Save );
    }

    [Evolution()]
    [Watchdog()]
    private
    Boolean closeRunningOperations()
    {
      String pendingOps = null;

      // Passing true is taken to include every operation on the stack; each entry is checked for
      // null below.
      IOperationController[] controllers = UILogicController.OperationStack.Operations( true );
      foreach( IOperationController ctrl in controllers )
      {
        // Only operations that are still active in the foreground and are not this exit are listed
        // for the user.
        if( ctrl != null &&
            ctrl != this &&
            ctrl.State != OperationState.Inactive &&
            !UILogicController.OperationStack.IsBackgroundOperation( ctrl ) )
        {
          if( pendingOps == null )
          {
            pendingOps = UILogicController.OperationStack.OperationName( ctrl.ID );
          }
          else
          {
            // Names are joined one per line for display in the message.
            pendingOps += "\n" + UILogicController.OperationStack.OperationName( ctrl.ID );
          }
        }
      }

      if( pendingOps != null )
      {
        String CaptionCloseOp = TranslationController.tr( Strings.Main.FRM_OP_RUNNING, this );
        String TextCloseOp = String.Format( TranslationController.tr( Strings.Main.MSG_OP_RUNNING, this ),
          pendingOps );
        DialogResult res = CProMessageBox.ShowDialog( CaptionCloseOp, TextCloseOp,
                                                  MessageBoxButtons.OKCancel,
                                                  MessageBoxIcon.Question,
                                                  MessageBoxDefaultButton.Button1 );

        if( res == DialogResult.Cancel )
        {
          // Cancel leaves every running operation as it was and stops the exit.
          return false;
        }

        foreach( IOperationController ctrl in controllers )
        {
          // Background operations are aborted here as well, although they were not listed in the
          // prompt.
          if( ctrl != null && ctrl != this &&
            ctrl.State != OperationState.Inactive )
          {
            ctrl.Abort();
          }
        }
      }

      // True also when no foreground operation was running, so exit continues without a prompt.
      return true;
    }


    [Evolution()]
    [Watchdog()]
    protected override
    void startOperation()
    {
      myCanQuit = false;
      System.ComponentModel.CancelEventArgs aBeforeArgs = new System.ComponentModel.CancelEventArgs();
      if( BeforeExit != null )
      {
        BeforeExit( this, aBeforeArgs );
      }
      // A forced exit neither asks for nor saves the document.
      if( aBeforeArgs.Cancel || !closeRunningOperations() ||
          ( !myForceExitNoSaveDocNoSavePreferences && !saveCurrentDocument() ) )
      {
        Abort();
        return;
      }
      if( Exiting != null )
      {
        Exiting( this, EventArgs.Empty );
      }
      foreach( String aPath in myTemporaryPaths )
      {
        if( System.IO.File.Exists( aPath ) )
        {
          System.IO.File.Delete( aPath );
        }
        else if( System.IO.Directory.Exists( aPath ) )
        {
          System.IO.Directory.Delete( aPath, true );
        }
      }
      myTemporaryPaths.Clear();
      myCanQuit = true;
      Commit();
      if( AfterExit != null )
      {
        AfterExit( this, EventArgs.Empty );
      }
    }


    [Evolution()]
    [Watchdog()]
    protected override
    void commitOperation()
    {
      // Do not call OperationDocument.commitOperation() -
      // At this point the document has been closed already.
      // Thus we cannot read any document information.
    }

    /// <summary>
    /// Holds all the files and directories that will be deleted on exit.
    /// </summary>
    private List<String> myTemporaryPaths;


    /// <summary>
    /// Adds a path to the exit cleanup list
    /// </summary>
    /// <param name="theFileOrDirectoryFullPath"></param>
    [Evolution( )]
    [Watchdog( )]
    public
    void AddTemporaryPath( String theFileOrDirectoryFullPath )
    {
      // Paths are stored as given, with no check for null or duplicates.
      myTemporaryPaths.Add( theFileOrDirectoryFullPath );
    }


    /// <summary>
    /// Doesn't ask user to save the document and preferences.
    /// Needed in a case of a fatal error.
    /// </summary>
    public static readonly Object ForceExitNoSaveDocNoSavePreferences = new Object();
    private Boolean myForceExitNoSaveDocNoSavePreferences;

    [Evolution()]
    [Watchdog()]
    public override
    void SetParameter( Object theParameter )
    {
      base.SetParameter( theParameter );

      // A forced exit is recognised only when this exact object instance is passed as the
      // parameter.
      myForceExitNoSaveDocNoSavePreferences = theParameter == ForceExitNoSaveDocNoSavePreferences;

      // Do not ask user to save the document - simulate quite = true
      myQuietMode = myQuietMode || myForceExitNoSaveDocNoSavePreferences;
    }
  }
}
