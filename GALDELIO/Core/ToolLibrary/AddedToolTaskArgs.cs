/*
 * Wraps one ToolTask reference as EventArgs payload; the constructor stores it through AddedTask,
 * which handlers can still replace afterwards.
 */
namespace GALDELIO.Core.ToolLibrary
{
    using System;

    internal class AddedToolTaskArgs : EventArgs
    {
        private ToolTask myAddedTask;

        /// <summary>
        /// No null check here, so a null task is stored and returned as is.
        /// </summary>
        public AddedToolTaskArgs(ToolTask theAddedTask)
        {
            this.AddedTask = theAddedTask;
        }

        public ToolTask AddedTask
        {
            get
            {
                return this.myAddedTask;
            }

            set
            {
                this.myAddedTask = value;
            }
        }
    }
}
