/*
 * Event argument type that carries no data of its own beyond what EventArgs provides.
 */
using System;
using GALDELIO.Core.Client.IContracts.Enumerations;


namespace GALDELIO.Core.ToolLibrary
{
    #region EventAddTask

    internal class EventAddTask : EventArgs
    {
        public EventAddTask()
            : base()
        {
        }
    }

    #endregion

}
