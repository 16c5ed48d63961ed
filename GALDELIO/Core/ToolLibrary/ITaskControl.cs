using System;
using GALDELIO.Core.ToolLibrary;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary.Events;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Control holding access to ToolTasks.
    /// </summary>
    public interface ITaskControl
    {
        /// <summary>
        /// Get or set the ToolTask
        /// </summary>
        ToolTask ToolTaskObject { get; set; }

        /// <summary>
        /// Enable the control.
        /// </summary>
        bool Enabled { set; }

        /// <summary>
        /// Change the display of the values of the given handler. 
        /// </summary>
        void Refresh();

        /// <summary>
        /// Get or set the property ReadOnly. If set to true, task values may not be changed. 
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Event shall be called every time a user changed the task.
        /// </summary>
        event EventHandler<EventTaskChanged> TaskChanged;
    }
}
