using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;

namespace GALDELIO.Core.UI
{
  /// <summary>
  /// This type provides an operation to show and hide the profiling view.
  /// </summary>
  public sealed class OperationProfilerView : OperationController
  {
    #region ### construction ###

    public OperationProfilerView()
      : base ( (int)OperationID.ProfilerView )
    {
      Err.Set ();

      Form aProfilingView = ProfilingController.Instance.ProfilingView;

      // The view may not exist when this operation is built; if it is null, no close handler is
      // attached and closing a view created later will not commit this operation.
      if ( aProfilingView != null )
      {
        aProfilingView.FormClosing += new FormClosingEventHandler ( OnFormClosing );
      }
    }

    #endregion

    #region ### private methods ###

    /// <summary>
    /// Is called if the profiling view gets closed.
    /// Ends the operation if its active.
    /// </summary>
    private void OnFormClosing ( object theSender, FormClosingEventArgs theArgs )
    {
      // Closing the window while the operation is idle does nothing, so a window the operation
      // never opened can close without touching the operation state.
      if ( IsRunning () )
      {
        Commit ();
      }
    }

    #endregion

    #region ### public methods ###

    /// <summary>
    /// Checks if the operation is granted.
    /// </summary>
    /// <returns>True if granted. False if not.</returns>
    public override bool IsGranted ()
    {
      // Always granted, so no permission check can block showing the profiler.
      return ( true );
    }

    /// <summary>
    /// Checks if the operation is valid.
    /// </summary>
    /// <param name="theOtherOperationID">Operation ID.</param>
    /// <returns>True if valid. False if not.</returns>
    public override bool IsValid ( int theOtherOperationID )
    {
      // Always valid, so no other running operation can block or be blocked by this one.
      return ( true );
    }

    /// <summary>
    /// Starts the operation.
    /// </summary>
    protected override void startOperation ()
    {
      ProfilingController.Instance.ShowProfilingView ( true );
    }

    /// <summary>
    /// Stops the operation.
    /// </summary>
    protected override void stopOperation ()
    {
      ProfilingController.Instance.ShowProfilingView ( false );
    }

    /// <summary>
    /// Operation name.
    /// </summary>
    /// <returns>Name of the operation.</returns>
    public override string ToString ()
    {
      return ( OperationStack.ToString ( this ) );
    }

    #endregion

    #region ### protected methods ###

    /// <summary>
    /// Nothing to undo here; hiding the view is done in stopOperation.
    /// </summary>
    protected override void abortOperation ()
    {
    }

    protected override void commitOperation ()
    {
    }

    protected override void suspendOperation ()
    {
    }

    protected override void resumeOperation ()
    {
    }

    #endregion
  }
}
