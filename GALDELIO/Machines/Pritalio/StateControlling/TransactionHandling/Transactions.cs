/*
 * Tracks pending motion-controller transactions by the id sent to MotionIO. A caller fills
 * CurrentTransactionData with an operation, data and id. SetTransactionIdInMotionIO then sends the
 * id, stores a copy keyed by it and resets the current entry for the next transaction. When the
 * controller reports completion, handleTransactionFinished removes the entry, decides which id to
 * report and whether to fire an event, and applies rotation or pen-state side effects. If a
 * requested id is still pending, a free id from GetUnusedTransactionId is sent instead, and the
 * requested id is kept for reporting.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Device.Mobile.IO;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Conveyor;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling
{
	public class Transactions
	{
		private PritalioController m_Pritalio;
		/// <summary>
		/// Keyed by the id actually sent to MotionIO, which can differ from the id the caller asked
		/// for.
		/// </summary>
		protected Dictionary<uint, TransactionData> m_Transactions;
		/// <summary>
		/// Maps each id handed out by GetUnusedTransactionId to the time it was handed out. This
		/// blocks its reuse for one hour.
		/// </summary>
		private Dictionary<uint, DateTime> m_UsedTransactionIds;

		private readonly object m_TransactionsLock = new object();

		private TransactionData m_CurrentTransactionData;

		public PritalioController Pritalio
		{
			get
			{
				return m_Pritalio;
			}
			set
			{
				m_Pritalio = value;
			}
		}

		public TransactionData CurrentTransactionData
		{
			get
			{
				// The setter may store null, so the getter recreates an UNKNOWN entry on demand.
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

		public Transactions(PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;
			m_Transactions = new Dictionary<uint, TransactionData>();
			m_CurrentTransactionData = new TransactionData(TransactionOperations.UNKNOWN);
			m_UsedTransactionIds = new Dictionary<uint, DateTime>();
		}

		internal void SetTransactionIdInMotionIO()
		{
			// Nothing is sent while no id is queued. An id of 0 means none.
			if (m_CurrentTransactionData != null && m_CurrentTransactionData.TransactionIdToSend > 0)
			{
				uint transactionId = m_CurrentTransactionData.TransactionIdToSend;
				// Example: the caller queues 5 while 5 is still pending. Then 5 becomes
				// OriginalTransactionId and a free id such as 4294967295 is sent, so the
				// completion can still be reported as 5.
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
					m_Pritalio.MotionIO.SetTransactionId(transactionId);
					// The stored entry keeps the id that was actually sent. The current entry is
					// then cleared and left with ForceTransactionEvent set for the next
					// transaction.
					m_Transactions[transactionId] = m_CurrentTransactionData.GetCopy();
					m_CurrentTransactionData.TransactionIdToSend = 0u;
					m_CurrentTransactionData.Operation = TransactionOperations.UNKNOWN;
					m_CurrentTransactionData.Data = null;
					m_CurrentTransactionData.ForceTransactionEvent = true;
				}
			}
		}

		/// <summary>
		/// Takes the queued id out of the current entry, so SetTransactionIdInMotionIO will not
		/// send it. Returns 0 when nothing is queued.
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

		/// <summary>
		/// Scans downward from uint.MaxValue. A candidate handed out within the last hour, or still
		/// pending, is skipped; an older one is forgotten and reused. Example: with both
		/// dictionaries empty, the first call returns 4294967295 and a second call within the hour
		/// returns 4294967294.
		/// </summary>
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

					for (uint candidateId = uint.MaxValue; candidateId > 0; candidateId--)
					{
						if (m_UsedTransactionIds.ContainsKey(candidateId))
						{
							if (DateTime.Now - m_UsedTransactionIds[candidateId] <= new TimeSpan(1, 0, 0) || m_Transactions.ContainsKey(candidateId))
							{
								continue;
							}

							// The old record must be removed here, because the finally block adds
							// this id again with the new time. Without the removal, Add would
							// throw on a duplicate key.
							m_UsedTransactionIds.Remove(candidateId);
							return unusedId = candidateId;
						}

						if (!m_Transactions.ContainsKey(candidateId))
						{
							return unusedId = candidateId;
						}
					}

					return unusedId;
				}
				finally
				{
					// Runs after the return value is set, so every id returned is stamped with the
					// current time.
					m_UsedTransactionIds.Add(unusedId, DateTime.Now);
				}
			}
		}

		internal void handleTransactionFinished(uint theTransactionIdFromMotionIo, out bool theIsFireEvent, out uint theTransactionId)
		{
			TransactionData transactionData = null;
			lock (m_TransactionsLock)
			{
				if (m_Transactions != null && m_Transactions.TryGetValue(theTransactionIdFromMotionIo, out transactionData))
				{
					// Removing the entry means each completion is handled once. A repeated or
					// unknown id takes the else branch.
					m_Transactions.Remove(theTransactionIdFromMotionIo);
				}
			}

			if (transactionData != null)
			{
				theIsFireEvent = transactionData.ForceTransactionEvent;
				// The reported id is the stored sent id, or the MotionIO id when none was stored.
				// A stored OriginalTransactionId then wins, so the caller sees the id it queued.
				if (transactionData.TransactionIdToSend > 0)
				{
					theTransactionId = transactionData.TransactionIdToSend;
				}
				else
				{
					theTransactionId = theTransactionIdFromMotionIo;
				}

				if (transactionData.OriginalTransactionId > 0 && transactionData.OriginalTransactionId != theTransactionId)
				{
					theTransactionId = transactionData.OriginalTransactionId;
				}

				switch (transactionData.Operation)
				{
					case TransactionOperations.RotationChanged:
						if (transactionData.Data != null && 0 < transactionData.Data.Length)
						{
							double rotation = 0.0;
							bool isRotationValid = false;
							// Rotation may arrive as a double or a long. Any other type leaves the
							// motor value unchanged, but the rotation event still fires.
							if (transactionData.Data[0] is double)
							{
								rotation = (double)transactionData.Data[0];
								isRotationValid = true;
							}
							else if (transactionData.Data[0] is long)
							{
								rotation = (long)transactionData.Data[0];
								isRotationValid = true;
							}

							if (isRotationValid)
							{
								// Records the switch-off time only when a running motor is stopped
								// outside warm-up on a machine that needs spindle warm-up.
								if (!m_Pritalio.SpindleMotor.IsCurrentlyWarmingUp && m_Pritalio.SpindleMotor.CurrentMotorRotation > 0.0 && rotation == 0.0 && m_Pritalio.NeedsSpindleWarmUp)
								{
									m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now;
								}

								m_Pritalio.SpindleMotor.CurrentMotorRotation = rotation;
							}
						}
						m_Pritalio.EventsAndMessages.fireRotationChanged(this);
						break;
					case TransactionOperations.PenStateChanged:
						if (transactionData.Data != null && 0 < transactionData.Data.Length && transactionData.Data[0] is PenState)
						{
							m_Pritalio.Pen.CurrentState = (PenState)transactionData.Data[0];
						}
						m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this, InfoType.ProcessStepDone, PritalioInfoCodes.PenStateChanged, "Pen State Changed.");
						break;
				}
			}
			else
			{
				// Unknown ids fire an event unless they lie within 1000 of uint.MaxValue, the
				// range GetUnusedTransactionId hands out first. Example: 4294966294 fires and
				// 4294966295 does not.
				theIsFireEvent = uint.MaxValue - theTransactionIdFromMotionIo > 1000;
				theTransactionId = theTransactionIdFromMotionIo;
			}
		}
	}
}
