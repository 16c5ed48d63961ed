/*
 * Finishes transactions reported by motion IO. It looks up the reported id in the shared
 * transaction table and removes it under the table lock. It then decides whether an event should
 * fire and which id to report. Last, it applies the side effect stored with the transaction: a pen
 * state for TurnOff, or a spindle rotation for TurnOn.
 */
namespace GALDELIO.Pritalio.Machines.StateControlling.TransactionHandling
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Pritalio.Machines;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.Properties;

    using InfoType = GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType;
    using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

    public class Transactions : Transaction2DBase
    {
        /// <summary>
        /// The as-cast gives null if m_Machine is not a PritalioController, and the handlers below
        /// use it directly.
        /// </summary>
        protected PritalioController m_Pritalio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Machine as PritalioController; }
        }

        public Transactions(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region methods

        /// <summary>
        /// Always sets both out values. A known transaction is taken out of the table under its
        /// lock before it is handled, so a second report with the same id takes the unknown-id path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void handleTransactionFinished(uint theTransactionIdFromMotionIo, out bool theIsFireEvent, out uint theTransactionId)
        {
            TransactionData aTransactionData = null;
            double aMotorSpeed;

            #region check validity of the given transaction id

            // The lookup and the removal happen under one lock, so only one caller can take a
            // given entry. A null table is handled like an unknown id.
            lock (m_TransactionsLock)
            {
                if (m_Transactions != null && m_Transactions.TryGetValue(theTransactionIdFromMotionIo, out aTransactionData))
                {
                    m_Transactions.Remove(theTransactionIdFromMotionIo);
                }
            }

            if (aTransactionData == null)
            {
                // An unknown id fires an event unless it lies within 1000 of UInt32.MaxValue. For
                // example, id 5 gives 4294967290 > 1000, so it fires. Id 4294967000 gives 295, so
                // it does not.
                theIsFireEvent = (UInt32.MaxValue - theTransactionIdFromMotionIo) > 1000u;
                theTransactionId = theTransactionIdFromMotionIo;
                return;
            }

            #endregion

            #region check if a notification is necessary

            // A known transaction fires an event only when its data asks for one.
            theIsFireEvent = aTransactionData.ForceTransactionEvent;

            // The reported id is TransactionIdToSend if that is set, otherwise the motion IO id. A
            // nonzero OriginalTransactionId then overrides either one. For example, motion id 12,
            // TransactionIdToSend 0 and OriginalTransactionId 7 report 7.
            if (aTransactionData.TransactionIdToSend > 0)
            {
                theTransactionId = aTransactionData.TransactionIdToSend;
            }
            else
            {
                theTransactionId = theTransactionIdFromMotionIo;
            }

            if (aTransactionData.OriginalTransactionId > 0 && aTransactionData.OriginalTransactionId != theTransactionId)
            {
                theTransactionId = aTransactionData.OriginalTransactionId;
            }

            #endregion

            // For any other operation, only the out values are set.
            switch (aTransactionData.Operation)
            {
                case TransactionOperations.TurnOff:
                    {
                        object[] aData = aTransactionData.Data;
                        if (aData != null && aData.Length > 0)
                        {
                            // The pen state changes only when the first data element is a
                            // PenState.
                            if (aData[0] is State.PenState)
                            {
                                m_Pritalio.Pen.CurrentState = (State.PenState)aData[0];
                            }
                        }
                        // The info event fires even when no pen state was set.
                        m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.Inform, PritalioInfoCodes.PenStateChanged, Resources.ERROR_ILLEGAL_TRANSACTIONID);
                        break;
                    }
                case TransactionOperations.TurnOn:
                    {
                        object[] aData = aTransactionData.Data;
                        if (aData != null && aData.Length > 0)
                        {
                            bool aObjectUsed = false;
                            aMotorSpeed = 0.0;
                            // The speed is taken from a boxed double or Int64. Any other type,
                            // such as a boxed int, leaves the rotation unchanged.
                            if (aData[0] is double)
                            {
                                aMotorSpeed = (double)aData[0];
                                aObjectUsed = true;
                            }
                            else if (aData[0] is Int64)
                            {
                                aMotorSpeed = (Int64)aData[0];
                                aObjectUsed = true;
                            }

                            if (aObjectUsed)
                            {
                                // The switch-off time is recorded only on a change from positive
                                // rotation to zero, when no warm-up is running and the machine
                                // needs warm-up. For example, rotation 1200 and a new speed of 0
                                // store the current local time.
                                if (!m_Pritalio.SpindleMotor.IsCurrentlyWarmingUp &&
                                    m_Pritalio.SpindleMotor.CurrentMotorRotation > 0.0 &&
                                    aMotorSpeed == 0 &&
                                    m_Pritalio.NeedsSpindleWarmUp)
                                {
                                    m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now;
                                }
                                // This is written after the check above, because that check reads
                                // the old rotation.
                                m_Pritalio.SpindleMotor.CurrentMotorRotation = aMotorSpeed;
                            }
                        }
                        // The rotation event fires even when the data is empty or of an unused
                        // type.
                        m_Pritalio.EventsAndMessages.fireRotationChanged(this);
                        break;
                    }
            }
        }

        #endregion
    }
}
