namespace GALDELIO.Core.UI
{
  using System.Runtime.CompilerServices;
  using GALDELIO.Core.Client;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI.Common;

  /// <summary>
  /// This class shows a macro dialog.
  /// </summary>
  public sealed class OperationMacro : OperationController
  {
    #region constructor

    // <summary>
    // Creates an operation to show a macro dialog.
    // </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public OperationMacro ()
        : base( (int)OperationID.Macro )
    {
      // The form is created once and reused, so the list of operations is kept for this instance.
      OperationView = new FormMacroOperation ();
    }

    #endregion constructor

    #region methods

    /// <summary>
    /// Called when the operation started.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void startOperation ()
    {
      // The view is not modal and the call returns at once. The chosen operations run only when
      // the operation is committed.
      OperationView.ShowView ( UILogicController.MainFrame );
    }

    // <summary>
    // Gets a string representation of the object.
    // </summary>
    // <returns>the string representation of the object.</returns>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public override string ToString ()
    {
      return OperationStack.ToString ( this );
    }

    // <summary>
    // Determines if the operation granted at the moment.
    // </summary>
    // <returns>true if allowed, false otherways</returns>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public override bool IsGranted ()
    {
      return true;
    }

    // <summary>
    // Determines if the operation is valid for stack commiting.
    // </summary>
    // <param name="theOtherOperationID">other operation id to check validity.</param>
    // <returns>true if allowed, false otherways</returns>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public override bool IsValid ( int theOtherOperationID )
    {
      return true;
    }

    // <summary>
    // Called when the operation is committed.
    // </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void commitOperation ()
    {
      // The selected IDs are passed on in the order the form returns them. The stack starts them
      // from the commit step of this operation.
      int[] opStack = ( OperationView as FormMacroOperation ).GetSelectedOperations();
      UILogicController.OperationStack.StartOperations ( opStack );
    }

    // <summary>
    // Called when the operation is aborted.
    // </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void abortOperation ()
    {
    }

    // <summary>
    // Stopps the operation.
    // </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void stopOperation ()
    {
    }

    // <summary>
    // Resumes the operation.
    // </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void resumeOperation ()
    {
    }

    // <summary>
    // Suspends the operation.
    // </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void suspendOperation ()
    {
    }

    #endregion methods
  }
}
