using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// An operation that the operation stack starts, suspends, resumes, commits and aborts.
    /// </summary>
    [ComVisible(false)]
    public interface IOperationController
    {
        #region Public Properties
        int ID { get; }
        OperationState State { get; set; }
        ExecutionStatus ExecutionStatus { get; }
        EventHandler<PopupEventArgs> PopupHandler { get; }
        #endregion

        #region Public Methods
        void Start();
        void Suspend();
        void ResumeMe();
        void Abort();
        void Abort(ExecutionStatus theStatus);
        void Commit();
        bool IsRunning();
        bool IsGranted();
        bool IsReadyToStart();
        bool IsValid(int theOtherOperationID);
        bool CanBeReplaced(int theOtherOperationID);
        void SelectionChanged();
        #endregion

        #region Public Events
        event EventHandler<EventArgs.EventArgs> Started;
        event EventHandler<EventArgs.EventArgs> Stopped;
        #endregion
    }
}
