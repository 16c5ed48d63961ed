using System;
using System.Runtime.CompilerServices;

// ReSharper disable LocalizableElement

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Supplies the tool task argument-EventArgs which is given to TaskDeleted events
    /// </summary>
    internal class EventDeleteTask : EventArgs
    {
        #region Private Data

        private ToolTask m_Task;

        #endregion

        #region Public Interface

        /// <summary>
        /// Read-only after construction, so every listener sees the same task the deleting code
        /// passed in; a null task is stored as given.
        /// </summary>
        public ToolTask Task { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Task; } }

        /// <summary>
        /// NoInlining keeps this constructor a separate call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventDeleteTask(ToolTask theTask)
        {
            m_Task = theTask;
        }

        #endregion
    }

    /// <summary>
    /// Supplies the tool task argument-EventArgs which is given to EnableTaskChanged events
    /// </summary>
    internal class EventEnableTask : EventArgs
    {
        #region Private Data

        private int m_TaskIndex;
        private bool m_EnableTask;

        #endregion

        #region Public Interface

        /// <summary>
        /// The index is stored as given with no range check, so listeners must check it against the
        /// task list themselves.
        /// </summary>
        public int TaskIndex { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_TaskIndex; } }
        /// <summary>
        /// True means the task was switched on, false means switched off.
        /// </summary>
        public bool EnableTask { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_EnableTask; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventEnableTask(int theTaskIndex, bool theEnableTask)
        {
            m_TaskIndex = theTaskIndex;
            m_EnableTask = theEnableTask;
        }

        #endregion
    }
}
