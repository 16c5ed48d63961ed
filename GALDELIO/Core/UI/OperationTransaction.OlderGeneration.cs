/*
 * Wraps the current document's transactions for operations that need transaction support. Every
 * helper works only when UILogicController.Document is an OccDocument; with no document or any
 * other document type, the helpers do nothing or report no open transaction. Committing raises
 * TransactionCommitted and refreshes undo/redo availability, and aborting raises
 * TransactionAborted. abortOperation discards an open transaction, while the other lifecycle hooks
 * are empty for subclasses to override.
 */
using System;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.Watchdog;

namespace GALDELIO.Core.UI
{
  /// <summary>
  /// Class for the document edit operation.
  /// This class is relevant for operation-undo.
  /// </summary>
  public
  abstract class OperationTransaction : OperationController
  {
    /// <summary>
    /// Aborting operation.
    /// </summary>
    public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> TransactionAborted;

    /// <summary>
    /// Committing operation.
    /// </summary>
    public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> TransactionCommitted;


    /// <summary>
    /// Contructor.
    /// </summary>
    /// <param name="theOperationId">Operation identifier.</param>
    [Evolution()]
    [Watchdog()]
    public
    OperationTransaction( int theOperationId )
      : base( theOperationId, TransactionSupport.Required )
    {
    }


    /// <summary>
    /// Open a transaction.
    /// </summary>
    [Evolution()]
    [Watchdog()]
    protected virtual
    void openTransaction()
    {
      IDocument document = UILogicController.Document;

      // Only an OccDocument supports transactions; with any other document, or none, this does
      // nothing.
      if ( document != null && document is OccDocument )
      {
        ( document as OccDocument ).OpenTransaction();
      }
    }


    /// <summary>
    /// Abort a transaction.
    /// </summary>
    [Evolution()]
    [Watchdog()]
    protected virtual
    void abortTransaction()
    {
      IDocument document = UILogicController.Document;

      if ( document != null && document is OccDocument )
      {
        ( document as OccDocument ).AbortTransaction();
        // Raised only after an OccDocument transaction has been aborted.
        raiseTransactionAborted();
      }
    }


    /// <summary>
    /// Has an open transaction?.
    /// </summary>
    /// <returns>Returns true if there is an open transaction.</returns>
    [Evolution()]
    [Watchdog()]
    protected virtual
    Boolean hasOpenTransaction()
    {
      IDocument document = UILogicController.Document;

      if ( document == null || !( document is OccDocument ) )
      {
        // Documents of other types count as having no transaction, so abortOperation does nothing
        // for them.
        return false;
      }

      return ( document as OccDocument ).HasOpenTransaction();
    }


    /// <summary>
    /// Commit an open transaction.
    /// </summary>
    /// <returns>Returns true if the transaction has been committed.</returns>
    [Evolution()]
    [Watchdog()]
    protected virtual
    Boolean commitTransaction()
    {
      IDocument document = UILogicController.Document;

      Boolean wasCommitted = false;

      if ( document != null && document is OccDocument )
      {
        wasCommitted = ( document as OccDocument ).CommitTransaction();

        // The committed event fires after the call whatever CommitTransaction returned; only the
        // return value shows whether it succeeded.
        raiseTransactionCommitted();

        // Undo/redo availability is refreshed after each commit attempt on an OccDocument.
        OperationUndoRedo.UpdateAvailableStatus();
      }

      return wasCommitted;
    }


    [Evolution()]
    [Watchdog()]
    public override
    String ToString()
    {
      // Example: an operation with an open transaction appends " [ Transaction = True ]" to the
      // stack's description of it.
      return OperationStack.ToString( this ) + " [ Transaction = " + hasOpenTransaction() + " ]";
    }


    [Evolution()]
    [Watchdog()]
    protected override
    void abortOperation()
    {
      // Checks first so that no abort is sent when no transaction is open, for example when
      // openTransaction was never called.
      if ( hasOpenTransaction() )
      {
        abortTransaction();
      }
    }

    [Evolution()]
    [Watchdog()]
    protected
    void raiseTransactionCommitted()
    {
      if ( TransactionCommitted != null )
      {
        // Handlers receive null as event data and must not read from it.
        TransactionCommitted( this, null );
      }
    }

    [Evolution()]
    [Watchdog()]
    protected
    void raiseTransactionAborted()
    {
      if ( TransactionAborted != null )
      {
        // Also passes null as event data, so handlers must not read from it.
        TransactionAborted( this, null );
      }
    }

    /// <summary>
    /// These hooks are empty so subclasses override only the steps they need; OperationDocument
    /// overrides stopOperation and commitOperation.
    /// </summary>
    [Evolution()]
    [Watchdog()]
    protected override
    void stopOperation()
    {
    }

    [Evolution()]
    [Watchdog()]
    protected override
    void startOperation()
    {
    }

    [Evolution()]
    [Watchdog()]
    protected override
    void commitOperation()
    {
    }

    [Evolution()]
    [Watchdog()]
    protected override
    void resumeOperation()
    {
    }

    [Evolution()]
    [Watchdog()]
    protected override
    void suspendOperation()
    {
    }
  }
}
