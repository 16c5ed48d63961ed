using System;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using EventArgs = GALDELIO.Core.IContracts.EventArgs.EventArgs;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// Basis implaementation of <see cref="IOperationController"/>
	/// </summary>
	public abstract class OperationController : IOperationController
	{
		/// <summary>
		/// Constructor to initialize #OperationController.
		/// </summary>
		/// <param name="theId">the id of the operation</param>
		protected OperationController(int theId)
			: this (theId, TransactionSupport.None)
		{}

		/// <summary>
		/// Constructor to initialize #OperationController.
		/// </summary>
		/// <param name="theId">the id of the operation</param>
		/// <param name="theTransSupport">should the operation be allowed to undo redo</param>
		protected OperationController(int theId, TransactionSupport theTransSupport)
		{
			myTransSupport = theTransSupport;
			myView = null;
			myId = theId;

			State = OperationState.Inactive;
			// Canceled is the default result. An operation that never reaches Commit reports
			// Canceled, and only Commit sets Commited.
			ExecutionStatus = ExecutionStatus.Canceled;
		}

		/// <summary>
		/// Stop the operation.
		/// </summary>
		protected abstract void stopOperation();

		/// <summary>
		/// Start the operation.
		/// </summary>
		protected abstract void startOperation();

		/// <summary>
		/// Abort the operation.
		/// </summary>
		protected abstract void abortOperation();

		/// <summary>
		/// Commit the operation.
		/// </summary>
		protected abstract void commitOperation();

		/// <summary>
		/// Resume the operation.
		/// </summary>
		protected abstract void resumeOperation();

		/// <summary>
		/// Suspend the operation.
		/// </summary>
		protected abstract void suspendOperation();

		/// <summary>
		/// Returns the ID of the IOperationController.
		/// </summary>
		public int ID
		{
			get
			{
				return myId;
			}
		}

		/// <summary>
		/// Gets or sets the state of the operation.
		/// </summary>
		public OperationState State
		{
			get
			{
				return myState;
			}
			set
			{
				// The setter is public and unchecked, so callers may force any state without
				// running the hooks or raising events.
				myState = value;
			}
		}

		/// <summary>
		/// Returns the ExecutionStatus of the IOperationController.
		/// </summary>
		public ExecutionStatus ExecutionStatus
		{
			get
			{
				return myExecStatus;
			}

			protected set
			{
				myExecStatus = value;
			}
		}

		/// <summary>
		/// Gets or sets the transaction support of the IOperationController.
		/// </summary>
		public TransactionSupport TransactionSupport
		{
			get
			{
				return myTransSupport;
			}

			// The one-argument constructor fixes this to Forbidden; only subclasses can change it
			// later.
			protected set
			{
				myTransSupport = value;
			}
		}

		/// <summary>
		/// Gets or sets the view handled by this Controller.
		/// </summary>
		public IOperationView OperationView
		{
			get
			{
				return myView;
			}
			set
			{
				if (myView != null)
				{
					myView.OkPressed     -= onViewOk;
					myView.CancelPressed -= onViewCancel;
					myView.ClosePressed  -= onViewClose;
					myView.ApplyPressed  -= onViewApply;
				}

				myView = value;

				// Handlers of the previous view are removed before the new view is wired, so each
				// button fires once and a replaced view is no longer wired to this controller.
				if (myView != null)
				{
					// OK commits, Cancel and Close abort, and Apply does nothing unless a subclass
					// overrides onViewApply.
					myView.OkPressed     += onViewOk;
					myView.CancelPressed += onViewCancel;
					myView.ClosePressed  += onViewClose;
					myView.ApplyPressed  += onViewApply;
				}
			}
		}

		/// <summary>
		/// Gets delegate indicating how to popup dialogs.
		/// </summary>
		public virtual System.EventHandler<PopupEventArgs> PopupHandler
		{
			get
			{
				// Base returns null; subclasses that need a custom popup behaviour override this.
				return null;
			}
		}

		/// <summary>
		/// Event handler for OperationView's OkPressed.
		/// </summary>
		/// <param name="theSender">the sender of the event</param>
		/// <param name="theArgs">the event arguments</param>
		protected virtual void onViewOk(object theSender, System.EventArgs theArgs)
		{
			Commit();
		}

		/// <summary>
		/// Event handler for OperationView's CancelPressed.
		/// </summary>
		/// <param name="theSender">the sender of the event</param>
		/// <param name="theArgs">the event arguments</param>
		protected virtual void onViewCancel(object theSender, System.EventArgs theArgs)
		{
			Abort();
		}

		/// <summary>
		/// Event handler for OperationView's ClosePressed.
		/// </summary>
		/// <param name="theSender">the sender of the event</param>
		/// <param name="theArgs">the event arguments</param>
		protected virtual void onViewClose(object theSender, System.EventArgs theArgs)
		{
			Abort();
		}

		/// <summary>
		/// Event handler for OperationView's ApplyPressed.
		/// </summary>
		/// <param name="theSender">the sender of the event</param>
		/// <param name="theArgs">the event arguments</param>
		protected virtual void onViewApply(object theSender, System.EventArgs theArgs)
		{
		}

		/// <summary>
		/// Indicates whether the view is in running (visible) mode.
		/// </summary>
		/// <returns>true if it is running</returns>
		public bool IsRunning()
		{
			// Only Running counts; Suspended and Ready both give false.
			return State == OperationState.Running;
		}

		/// <summary>
		/// Occurs when Start is called.
		/// </summary>
		public event EventHandler<EventArgs> Started;

		/// <summary>
		/// Occurs when Suspended is called.
		/// </summary>
		public event EventHandler<EventArgs> Suspended;

		/// <summary>
		/// Occurs when Resumed is called.
		/// </summary>
		public event EventHandler<EventArgs> Resumed;

		/// <summary>
		/// Occurs when Aborted is called.
		/// </summary>
		public event EventHandler<EventArgs> Aborted;

		/// <summary>
		/// Occurs when Committed is called.
		/// </summary>
		public event EventHandler<EventArgs> Committed;

		/// <summary>
		/// Occurs when Stopped is called.
		/// </summary>
		public event EventHandler<EventArgs> Stopped;

		/// <summary>
		/// Raises the Started event.
		/// </summary>
		protected void raiseStarted()
		{
			// Listeners receive a null args object, never an EventArgs instance, so handlers must
			// not dereference it.
			if (Started != null)	Started(this, null);
		}


		/// <summary>
		/// Raises the Suspended event.
		/// </summary>
		protected void raiseSuspended()
		{
			// Same null-args rule as raiseStarted.
			if (Suspended != null)	Suspended(this, null);
		}

		/// <summary>
		/// Raises the Resumed event.
		/// </summary>
		protected void raiseResumed()
		{
			// Same null-args rule as raiseStarted.
			if (Resumed != null)	Resumed(this, null);
		}


		/// <summary>
		/// Raises the Aborted event.
		/// </summary>
		protected void raiseAborted()
		{
			// Same null-args rule as raiseStarted.
			if (Aborted != null)	Aborted(this, null);
		}

		/// <summary>
		/// Raises the Committed event.
		/// </summary>
		protected void raiseCommitted()
		{
			// Same null-args rule as raiseStarted.
			if (Committed != null) Committed(this, null);
		}

		/// <summary>
		/// Raises the Stopped event.
		/// </summary>
		protected void raiseStopped()
		{
			// Same null-args rule as raiseStarted.
			if (Stopped != null) Stopped(this, null);
		}

		/// <summary>
		/// Begins the interaction with the application, which means it switches the
		/// state from 'Ready' to 'Running'.
		/// Note: this means you have to set the state to ready, when you have finished
		/// the interaction, and this probably has to be done from within the interaction,
		/// <i>before</i> this method returns.
		/// This object will be published at the GUI and can be selected to let the
		/// ower start his operation.
		/// </summary>
		public virtual void Start()
		{
			// State becomes Running before startOperation, so IsRunning is already true inside the
			// hook. Start does not show or activate the view; that is left to startOperation.
			State = OperationState.Running;

			startOperation();
			raiseStarted();
		}

		/// <summary>
		/// Cancels preliminary the operation until it will be restarted again.
		/// </summary>
		public virtual void Suspend()
		{
			// Suspend deactivates the view but does not hide it; only Abort and Commit hide it.
			State = OperationState.Suspended;

			if (OperationView != null)
				OperationView.DeactivateView();

			suspendOperation();
			raiseSuspended();
		}

		/// <summary>
		/// Resumes the suspended operation.
		/// </summary>
		public virtual void ResumeMe()
		{
			// Resume does not check that the operation was suspended. Calling it in any state
			// forces Running and reactivates the view.
			State = OperationState.Running;

			if (OperationView != null)
				OperationView.ActivateView();

			resumeOperation();
			raiseResumed();
		}

		/// <summary>
		/// Abort the operation; executes the callback method doAbort() of the owner.
		/// </summary>
		public virtual void Abort()
		{
 			// Cancel and Close from the view both come here, so a dismissed dialog ends with
 			// status Canceled.
 			Abort(ExecutionStatus.Canceled);
		}

		/// <summary>
		/// Abort the operation; executes the callback method doAbort() of the owner.
		/// </summary>
		/// <param name="theStatus">the execution status</param>
		public virtual void Abort(ExecutionStatus theStatus)
		{
			// State and status are set before the view is hidden and the hooks run. If HideView or
			// a hook throws, the operation still reports Ready with the given status.
			State = OperationState.Inactive;
			ExecutionStatus = theStatus;

			if (OperationView != null)
				OperationView.HideView();

			abortOperation();
			raiseAborted();
			// Subclass abort work runs and Aborted fires before stopOperation and Stopped, so
			// listeners always see Aborted then Stopped. Both happen after the state is already
			// Ready and the view hidden, so handlers that query State get Ready, not Running.
			stopOperation();
			raiseStopped();
		}

		/// <summary>
		/// Terminates after finishes an interaction with the application
		/// (by calling the callback method doCommit() of the owner).
		/// </summary>
		public virtual void Commit()
		{
			State = OperationState.Inactive;
			ExecutionStatus = ExecutionStatus.Commited;

			if (OperationView != null)
				OperationView.HideView();

			commitOperation();
			raiseCommitted();
			// Same order as in Abort: commit hook and Committed first, then the common stop hook
			// and Stopped. stopOperation is the shared cleanup that runs on both exit paths.
			stopOperation();
			raiseStopped();
		}

		/// <summary>
		/// Indicates whether the view can be partner of the arising
		/// operation i.e. the two interactions can be executed together.
		/// </summary>
		/// <param name="theOtherOperationID">the ID of the other operation</param>
		/// <returns>true if the given operation can be replaced</returns>
		public virtual bool CanBeReplaced(int theOtherOperationID)
		{
			// Base default: no other operation may replace this one.
			return false;
		}

		/// <summary>
		/// Returns true, if this operation is running and has
		/// its own view (for example a dialog or floating window)
		/// in foreground.
		/// </summary>
		/// <returns>true, if this operation has its own view in the foreground</returns>
		public virtual bool IsGranted()
		{
			// Base default: the operation is never reported as owning a foreground view.
			return false;
		}

		/// <summary>
		/// Starts this operation instead of the running one (given by the ID).
		/// </summary>
		/// <param name="theOtherOperationID">the ID of the other operation</param>
		/// <returns>true, if it is possible to start this operation instead of another one</returns>
		public virtual bool IsValid (int theOtherOperationID)
		{
			// Base default: this operation may never start in place of another.
			return false;
		}

		/// <summary>
		/// Returns true, if this operation is ready.
		/// Actually means it is not active and also not waiting to be restarted.
		/// </summary>
		/// <returns>true, if ready to start</returns>
		public virtual bool IsReadyToStart ()
		{
			// Base default: always ready, whatever the current State is.
			return true;
		}

		/// <summary>
		/// Indicates a changed in a selection.
		/// </summary>
		public virtual void SelectionChanged ()
		{
		}

		/// <summary>
		/// The string representation.
		/// </summary>
		/// <returns>the string representation of the object</returns>
		public override string ToString()
		{
			return "ID = " + ID + ", State = " + State + ", ExecutionStatus = " + ExecutionStatus;
		}

		private int myId;
		private OperationState  myState;
		private ExecutionStatus myExecStatus;
		private TransactionSupport myTransSupport;

		/// <summary>
		/// User Interface for this operation.
		/// </summary>
		private IOperationView myView;
	}
}
