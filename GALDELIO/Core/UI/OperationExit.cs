namespace GALDELIO.Core.UI
{
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.Common.CoreResources.Forms;
  using GALDELIO.Core.UI.View3D;
  using GALDELIO.Core.Utility;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows.Forms;

  /// <summary>
  /// OperationExit
  /// </summary>
  public sealed partial class OperationExit : OperationDocument
  {
    #region Fields
    /// <summary>
    /// Parameter to force exiting without saving the document and the preferences
    /// </summary>
    public static readonly object ForceExitNoSaveDocNoSavePreferences = new object();
    #endregion
    #region Properties
    /// <summary>
    /// Gets a value indicating whether the application can quit
    /// </summary>
    public bool CanQuit
    {
      get
      {
        return myCanQuit;
      }
    }
    #endregion
    #region Events
    /// <summary>
    /// Event BeforeExit
    /// </summary>
    public event EventHandler<CancelEventArgs> BeforeExit;
    /// <summary>
    /// Event Exiting  
    /// </summary>
    public event EventHandler<EventArgs> Exiting;
    /// <summary>
    /// Event AfterExit
    /// </summary>
    public event EventHandler<EventArgs> AfterExit;
    #endregion
    #region Methods public
    /// <summary>
    /// Allowed to start 
    /// </summary>
    /// <returns>Return if Operation is allowed</returns>
    public override bool IsGranted()
    {
      // This operation is always allowed
      return true;
    }
    /// <summary>
    /// Checks if operation is valid
    /// </summary>
    /// <param name="theOperationId">Id of Operation</param>
    /// <returns>return true, if operation is valid</returns>
    public override bool IsValid(int theOperationId)
    {
      // This operation answers only to id 11.
      return theOperationId == 11;
    }
    #endregion
    #region Methods private
    /// <summary>
    /// Closes running operations
    /// </summary>
    /// <returns>true if no operation running or the user agreed to stop them, else false</returns>
    private bool closeRunningOperations()
    {
      string aMessage = null;
      var aRunningList = new List<IOperationController>();
      foreach (var aOperation in UILogicController.OperationStack.Operations(true))
      {
        // Skips this exit operation itself and idle operations; otherwise exiting would try to
        // stop itself.
        if (aOperation == null || aOperation == this || aOperation.State == OperationState.Idle)
        {
          continue;
        }
        aRunningList.Add(aOperation);
        // Background operations are still collected for stopping, but they are left out of the
        // message so the user is asked only about visible work.
        if (UILogicController.OperationStack.IsBackgroundOperation(aOperation))
        {
          continue;
        }
        var aName = UILogicController.OperationStack.OperationName(aOperation.ID);
        // Names are joined with newlines, so two running operations give "A\nB" inside the
        // question text.
        aMessage = aMessage != null ? aMessage + "\n" + aName : aName;
      }
      // A null message means no foreground operation is running, so exiting goes ahead without a
      // dialog.
      if (aMessage != null)
      {
        // Ask user about canceling ...
        var aCaption = TranslationController.tr("Exit", this);
        var aQuestion = TranslationController.format("There are running operations:{0}", this, new object[] { aMessage });
        if (CProMessageBox.ShowDialog(aCaption, aQuestion, MessageBoxButtons.OKCancel, 
          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
        {
          // Nope..
          return false;
        }
      }
      // Background operations are committed so their work is kept, while foreground ones are
      // aborted; this runs only after the user agreed or when nothing needed asking.
      foreach (var aOperation in aRunningList)
      {
        if (UILogicController.OperationStack.IsBackgroundOperation(aOperation))
        {
          aOperation.Commit();
          continue;
        }
        aOperation.Abort();
      }
      return true;
    }
    /// <summary>
    /// Commit operation
    /// </summary>
    protected override void commitOperation()
    {
    }
    /// <summary>
    /// Adds a file or directory to be deleted when exiting
    /// </summary>
    /// <param name="theFileOrDirectoryFullPath">The file or directory full path</param>
    public void AddTemporaryPath(string theFileOrDirectoryFullPath)
    {
      // Paths are neither checked nor deduplicated here, so the same path may be added twice.
      myTemporaryPaths.Add(theFileOrDirectoryFullPath);
    }
    #endregion
    #region Methods public override
    /// <summary>
    /// Sets the parameter
    /// </summary>
    /// <param name="theParameter">Parameter</param>
    public override void SetParameter(object theParameter)
    {
      base.SetParameter(theParameter);
      // The match is by reference, so only the shared static object turns on forced exit; any
      // other parameter turns it off.
      myForceExitNoSaveDocNoSavePreferences = theParameter == ForceExitNoSaveDocNoSavePreferences; 
      // Forced exit always turns quiet mode on, and a quiet mode set earlier stays on even when
      // the parameter changes.
      myQuietMode = myQuietMode || myForceExitNoSaveDocNoSavePreferences;
    }
    #endregion
  }
}
