/*
 * Event payload that carries a single tool id; the constructor sets it, and any handler can still
 * overwrite it afterwards.
 */
using System;

namespace GALDELIO.Machines.Pritalio.Machine
{
    public class ActiveToolInfoEventArgs : EventArgs
    {
        private int m_ActiveToolId;
        public int ActiveToolId
        {
            get { return m_ActiveToolId; }
            set { m_ActiveToolId = value; }
        }

        public ActiveToolInfoEventArgs(int theActiveToolId)
        {
            m_ActiveToolId = theActiveToolId;
        }
    }
}
