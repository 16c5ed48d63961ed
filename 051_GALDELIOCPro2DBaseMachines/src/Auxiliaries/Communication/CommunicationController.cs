using System;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication
{
    /// <summary>
    /// Base of the machine's events and messages: tells the listeners what the machine reports.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CommunicationController
    {
        public event EventHandler<CoverStateEventArgs> CoverStateChanged;

        internal void fireCoverEvent(CoverState theState)
        {
            if (CoverStateChanged != null)
            {
                CoverStateChanged(this, new CoverStateEventArgs(theState));
            }
        }
    }
}
