/*
 * Event payload holding one transaction id, supplied at construction and writable afterwards;
 * being a uint, it can never be negative.
 */
using System;

namespace GALDELIO.Machines.Pritalio.Machine
{
    public class TransactionEventArgs : EventArgs
    {
        private uint m_TransactionId;
        public uint TransactionId
        {
            get { return m_TransactionId; }
            set { m_TransactionId = value; }
        }

        public TransactionEventArgs(uint theTransactionId)
        {
            m_TransactionId = theTransactionId;
        }
    }
}
