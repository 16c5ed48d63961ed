using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using System.Diagnostics.CodeAnalysis;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling
{
    //*********************************************************************
    // data for a transaction
    //*********************************************************************
    [ComVisible(false)]
    public class TransactionData
    {
        private TransactionOperations m_Operation;
        public TransactionOperations Operation
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Operation; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Operation = value; }
        }

        // type changed from short to uint, since the SMCU returns 32 even for a failed transaction
        private uint m_TransactionIdToSend;
        /// <summary>
        /// The transaction identifier that was sent to the SMCU.
        /// Note: Internally, the SMCU API uses 16 bit variables to store those values,
        /// but since the pritalio errorstates are 32 bytes, we need to use a uint here.
        /// </summary>
        public uint TransactionIdToSend
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_TransactionIdToSend; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_TransactionIdToSend = value; }
        }

        private bool m_ForceTransactionEvent;
        public bool ForceTransactionEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ForceTransactionEvent; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ForceTransactionEvent = value; }
        }

        private uint m_OriginalTransactionId;

        /// <summary>
        /// The original transaction id, which is read back as "finished."
        /// Note: Internally, the SMCU API uses 16 bit variables to store those values,
        /// but since the pritalio errorstates are 32 bytes, we need to use a uint here.
        /// </summary>
        public uint OriginalTransactionId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_OriginalTransactionId; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_OriginalTransactionId = value; }
        }

        // if transaction is a startup transaction, then the field 'data' contains a boolean telling if this
        // should be a synchronous or asynchronous job

        private object[] m_Data;
        public object[] Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Data; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Data = value; }
        }


        //*********************************************************************
        // constructor
        //*********************************************************************

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransactionData(TransactionOperations theOperation, uint theTransactionToSend, params object[] theData)
        {
            // theData keeps the array passed in, not a copy.
            m_Data = theData;
            m_Operation = theOperation;
            m_TransactionIdToSend = theTransactionToSend;
            // Both constructors turn the transaction event on by default.
            m_ForceTransactionEvent = true;
        }

        /// <summary>
        /// OriginalTransactionId is left at 0 here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransactionData(TransactionOperations theOperation)
        {
            m_Operation = theOperation;
            m_Data = null;
            m_TransactionIdToSend = 0;
            m_ForceTransactionEvent = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", 
            Justification = "This identifier name is self-explaning enough.")]
        public TransactionData GetCopy()
        {
            // This constructor resets the ids and the event flag, so they are copied explicitly
            // afterwards.
            TransactionData theTransactionData = new TransactionData(Operation);
            theTransactionData.OriginalTransactionId = OriginalTransactionId;
            theTransactionData.TransactionIdToSend = TransactionIdToSend;

            if (Data == null)
            {
                theTransactionData.Data = null;
            }
            else
            {
                // A new array is made, so replacing an element in the copy never changes the
                // original array.
                theTransactionData.Data = new object[Data.Length];

                for (int i = 0; i < Data.Length; i++)
                {
                    
                    object theObject = Data[i];
                    
                    // If this object is of a type that has a "Clone" method - then we'll clone it.
                    
                    if (theObject is ICloneable)
                        theTransactionData.Data[i] = (theObject as ICloneable).Clone();
                    else // ...otherwise just assign the reference to our new object. 
                        theTransactionData.Data[i] = theObject;
                }
            }

            // Copied last, because the constructor used above always sets it to true.
            theTransactionData.ForceTransactionEvent = ForceTransactionEvent;

            return theTransactionData;
        }
    }
}
