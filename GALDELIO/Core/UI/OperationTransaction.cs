using System.Runtime.CompilerServices;
using System;
using System.Threading;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.UI
{
  /// <summary>
  /// Transaction wrapper class for Operation classes.
  /// </summary>
  public abstract class OperationTransaction : OperationController
  {
    #region Fields

    /// <summary>
    /// Guards the document open, abort and commit calls and the ownership flag so that one thread
    /// cannot change the flag while another is mid-call on the same controller.
    /// </summary>
    private readonly object myLockObject = new object();

    /// <summary>
    /// True only between this controller opening a transaction and committing or aborting it.
    /// Commit and abort do nothing unless it is set, so a transaction opened by someone else is
    /// never closed from here.
    /// </summary>
    private bool myIsOwnTransaction;

    #endregion

    /// <summary>
    /// Contructor.
    /// </summary>
    /// <param name="theOperationId">Operation identifier.</param>
    public OperationTransaction( int theOperationId )
      : base( theOperationId, TransactionSupport.Transaction )
    {
    }

    #region Events

    /// <summary>
    /// Raised when the operation transaction has been aborted.
    /// </summary>
    public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> TransactionAborted;

    /// <summary>
    /// Raised when the operation transaction has been committed.
    /// </summary>
    public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> TransactionCommitted;

    #endregion

    #region Properties

    /// <summary>
    /// Indicates that the transaction is owned by this controller.
    /// </summary>
    protected bool IsUsingOwnTransaction
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.myIsOwnTransaction;
      }
    }

    #endregion

    #region methods

    /// <summary>
    /// Opens a new transaction.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void openTransaction()
    {
      IDocument document = UILogicController.Document; 
      if (document is OccDocument)
      {
        OccDocument occDocument = (OccDocument)document;

        // A transaction that is already open is joined rather than nested. The flag then stays
        // false, and the owner of that transaction must commit or abort it.
        if (occDocument.HasOpenTransaction() == false)
        {
          Monitor.Enter(this.myLockObject);
          try
          {
            // The document's lists of added, removed and modified objects tell of this transaction
            // alone (the import reports them once it has committed).
            occDocument.AddedObjects().Clear();
            occDocument.RemovedObjects().Clear();
            occDocument.ModifiedObjects().Clear();
            occDocument.OpenTransaction();

            // Set only after OpenTransaction returns, so if that call throws, the flag stays false
            // and a later commit or abort skips the document.
            myIsOwnTransaction = true;
          }
          finally
          {
            Monitor.Exit(this.myLockObject);
          }
        }
      }
    }

    /// <summary>
    /// Aborts the document transaction.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void abortTransaction()
    {
      IDocument document = UILogicController.Document; 
      if (this.myIsOwnTransaction && document is OccDocument)
      {
        Monitor.Enter(this.myLockObject);
        try
        {
          (document as OccDocument).AbortTransaction();

          // Cleared inside the lock so that a second abort or a later commit finds nothing to
          // close.
          this.myIsOwnTransaction = false;
        }
        finally
        {
          Monitor.Exit(this.myLockObject);
        }

        // Raised outside the lock so handlers that call back into this controller cannot block on
        // it.
        this.raiseTransactionAborted();
      }
    }

    /// <summary>
    /// Returns true if a transaction is open otherwise false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual bool hasOpenTransaction()
    {
      IDocument document = UILogicController.Document; 
      if (document == null)
      {
        return false;
      }

      if (document is OccDocument)
      {
        return (document as OccDocument).HasOpenTransaction();
      }

      return false;
    }

    /// <summary>
    /// Returns the name of the current executed operation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual string getTransactionName()
    {
      // The operation stack supplies the name, so the committed transaction carries the
      // operation's name.
      return UILogicController.OperationStack.OperationName(this.ID);
    }

    /// <summary>
    /// Commits the current transaction.
    /// </summary>
    /// <returns>True for a valid commit otherwise false.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual bool commitTransaction()
    {
      bool result = false;
      IDocument document = UILogicController.Document; 
      // If the document is null, no commit is attempted even when the flag is set, and the flag
      // stays set.
      if (this.myIsOwnTransaction && document != null)
      {
        if (document is OccDocument)
        {
          Monitor.Enter(this.myLockObject);
          try
          {
            result = (document as OccDocument).CommitTransaction(this.getTransactionName());

            // The flag is cleared even if the commit returns false, so a failed commit is not
            // retried here.
            this.myIsOwnTransaction = false;
          }
          finally
          {
            Monitor.Exit(this.myLockObject);
          }

          // Listeners are told of the commit even when the result was false. Handlers should check
          // state instead of assuming success.
          this.raiseTransactionCommitted();

          // Runs after the commit, so the availability update sees the new undo entry.
          OperationUndoRedo.UpdateAvailableStatus();
        }
      }

      return result;
    }

    /// <summary>
    /// Gets a string representation of this object.
    /// </summary>
    /// <returns>A string as a representation.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      // Produces the stack's text for this operation, then whether a transaction is open, each
      // followed by a dash, for example "<stack text>-True-".
      return string.Concat(OperationStack.ToString(this), '-', this.hasOpenTransaction(), '-');
    }

    /// <summary>
    /// Abort the operation controller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void abortOperation()
    {
      // This checks whether the document has any open transaction. abortTransaction still does
      // nothing unless this controller owns it.
      if (this.hasOpenTransaction())
      {
        this.abortTransaction();
      }
    }

    /// <summary>
    /// Raises the TransactionCommitted event.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void raiseTransactionCommitted()
    {
      if (this.TransactionCommitted != null)
      {
        this.TransactionCommitted(this, null);
      }
    }

    /// <summary>
    /// Raises the TransactionAborted event.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void raiseTransactionAborted()
    {
      if (this.TransactionAborted != null)
      {
        this.TransactionAborted(this, null);
      }
    }

    /// <summary>
    /// Called after stopping the operation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void stopOperation()
    {
    }

    /// <summary>
    /// Called after starting the operation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void startOperation()
    { 
    }

    /// <summary>
    /// Called after committing the operation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void commitOperation()
    {
    }

    /// <summary>
    /// Called after resuming the operation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void resumeOperation()
    {
    }

    /// <summary>
    /// Called after suspending the operation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void suspendOperation()
    {
    }

    #endregion

    /// <summary>
    /// Deletes the objects inside the open transaction, so an undo restores them with the rest.
    /// </summary>
    protected void deleteObjects(System.Collections.Generic.IList<int> theObjectIDs)
    {
      System.Collections.Generic.IList<int> aNotDeleted;
      if (theObjectIDs != null && theObjectIDs.Count > 0 && UILogicController.Document is OccDocument aDoc)
        aDoc.DeleteObjects(theObjectIDs, new System.Collections.Generic.List<int>(), out aNotDeleted);
    }

  }
}
