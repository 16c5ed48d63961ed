using System;
using System.Collections.Generic;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling
{
	/// <summary>
	/// Maps transaction ids sent to the motion controller to the data needed when each one
	/// finishes.
	/// </summary>
	public class Transaction2DBase
	{
		protected Machine2D m_Machine;
		protected Dictionary<uint, TransactionData> m_Transactions;
		private Dictionary<uint, DateTime> m_UsedTransactionIds;

		protected readonly object m_TransactionsLock = new object();

		private TransactionData m_CurrentTransactionData;

		public TransactionData CurrentTransactionData
		{
			get
			{
				if (m_CurrentTransactionData == null)
				{
					m_CurrentTransactionData = new TransactionData(TransactionOperations.UNKNOWN);
				}

				return m_CurrentTransactionData;
			}
			set
			{
				lock (m_TransactionsLock)
				{
					m_CurrentTransactionData = value;
				}
			}
		}

		public uint CurrentTransactionId
		{
			get
			{
				return CurrentTransactionData.TransactionIdToSend;
			}
			set
			{
				lock (m_TransactionsLock)
				{
					CurrentTransactionData.TransactionIdToSend = value;
				}
			}
		}

		public Transaction2DBase(Machine2D theMachine)
		{
			m_Machine = theMachine;
			m_Transactions = new Dictionary<uint, TransactionData>();
			m_CurrentTransactionData = new TransactionData(TransactionOperations.UNKNOWN);
			m_UsedTransactionIds = new Dictionary<uint, DateTime>();
		}

		internal void SetTransactionIdInMotionIO()
		{
			// An id of 0 means nothing is pending, so no transaction is registered.
			if (m_CurrentTransactionData != null && m_CurrentTransactionData.TransactionIdToSend > 0)
			{
				uint transactionId = m_CurrentTransactionData.TransactionIdToSend;
				// An id already in flight is replaced by a fresh one; the caller's id is kept as
				// OriginalTransactionId and reported back on finish.
				if (m_Transactions.ContainsKey(transactionId))
				{
					m_CurrentTransactionData.OriginalTransactionId = transactionId;
					transactionId = GetUnusedTransactionId();
					m_CurrentTransactionData.TransactionIdToSend = transactionId;
				}
				else
				{
					m_CurrentTransactionData.OriginalTransactionId = 0u;
				}

				lock (m_TransactionsLock)
				{
					m_Machine.MotionIO.SetTransactionId(transactionId);
					// A copy is stored because the current data is reset and reused for the next
					// command right after.
					m_Transactions[transactionId] = m_CurrentTransactionData.GetCopy();
					m_CurrentTransactionData.TransactionIdToSend = 0u;
					m_CurrentTransactionData.Operation = TransactionOperations.UNKNOWN;
					m_CurrentTransactionData.Data = null;
					m_CurrentTransactionData.ForceTransactionEvent = true;
				}
			}
		}

		/// <summary>
		/// Takes the pending id and clears it, so SetTransactionIdInMotionIO will not send it.
		/// </summary>
		internal uint GetTransactionIdForLaterUse()
		{
			uint transactionId;
			lock (m_TransactionsLock)
			{
				if (m_CurrentTransactionData == null)
				{
					m_CurrentTransactionData = new TransactionData(TransactionOperations.UNKNOWN);
				}

				transactionId = m_CurrentTransactionData.TransactionIdToSend;
				m_CurrentTransactionData.TransactionIdToSend = 0u;
				return transactionId;
			}
		}

		internal uint GetUnusedTransactionId()
		{
			lock (m_TransactionsLock)
			{
				uint unusedId = uint.MaxValue;
				try
				{
					if (m_Transactions == null)
					{
						return unusedId = 1u;
					}

					// Search runs downward from uint.MaxValue; an id returned within the last hour
					// is skipped even if it is no longer in flight.
					for (uint candidateId = uint.MaxValue; candidateId > 0; candidateId--)
					{
						if (m_UsedTransactionIds.ContainsKey(candidateId))
						{
							if (DateTime.Now - m_UsedTransactionIds[candidateId] <= new TimeSpan(1, 0, 0) || m_Transactions.ContainsKey(candidateId))
							{
								continue;
							}

							m_UsedTransactionIds.Remove(candidateId);
							return unusedId = candidateId;
						}

						if (!m_Transactions.ContainsKey(candidateId))
						{
							return unusedId = candidateId;
						}
					}

					// If no id is free, uint.MaxValue is returned.
					return unusedId;
				}
				finally
				{
					// Every returned id is recorded with its time, including the fallback 1 and
					// uint.MaxValue; Add throws if that fallback id is already recorded.
					m_UsedTransactionIds.Add(unusedId, DateTime.Now);
				}
			}
		}
	}
}
