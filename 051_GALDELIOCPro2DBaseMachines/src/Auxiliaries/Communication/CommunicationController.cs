using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication
{
    /// <summary>
    /// Base of the machine's events and messages: tells the listeners what the machine reports.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CommunicationController
    {
        public abstract DialogResult ExecuteMessageWithDataNeeded(object theCaller, Control theControlToInvoke, InfoType theInfoType, MessageWithDataType theType, params object[] theParameters);

        internal abstract DialogResult ExecuteMessageNeeded(object theCaller, MessageEventType theType, InfoType theInfoType);

        protected abstract DialogResult ShowTemporaryMessage(TemporaryMessageEventArgs.Type theType, TemporaryMessageEventArgs.Status theStatus);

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
