/*
 * Drives a pen on an SMCU2-linked machine by emulating it with an axis. Pen depth (hub) and speed
 * are written to a virtual pen axis through MotionIO, and then a pen up or pen down command is
 * sent. Two flags record whether the last parameters came from a 2.5D or milling call or from
 * reference-hole drilling, so the plain state path re-sends the settings values only when that
 * source has changed. Every state change ends in executeSetPenStateAfterPenParamsWereSet, which
 * tags the transaction, sends the command and synchronizes the machine. Values are kept in mm here
 * and scaled by 1000 for the machine.
 */
using System.Security.Permissions;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.PenController
{
	/// <summary>
	/// SMCU class for operating the pen which is linked by SMCU2.
	/// </summary>
	public class Pen_SMCU2_S : Pen
	{
		public Pen_SMCU2_S(PritalioController thePritalio)
		    : base(thePritalio)
		{
		}

		#region Attributes

		/// <summary>
		/// Indicates if the pen params have been set by 2.5D.
		/// </summary>
		private bool m_IsPenParamsSetBy2_5D;

		/// <summary>
		/// Indicates if the pen params have been set by ref hole drilling.
		/// </summary>
		private bool m_IsPenParamsSetByRefHoleDrilling;

		#endregion

		#region Properties

		/// <inheritdoc />
		public override bool SupportsRemovingDepthLimiter => true;

		#endregion

		#region Methods

		/// <summary>
		/// Ausführen Stift eingefahren
		/// </summary>
		protected override Result executeSetPenState(PenState theState, ForceType theForceMoving, TransactionData theTransaction)
		{
			if (m_Pritalio.MotionIO == null || !m_Pritalio.IsConnected)
			{
				return Result.NOT_CONNECTED;
			}

			// Settings values are reapplied when the last parameters came from a 2.5D call, or
			// when the tool's ref-hole-drilling status differs from the flag. For example, if the
			// flag is false and the tool becomes REFHOLEDRILLING, the values are reloaded and the
			// flag becomes true. After a non-2.5D milling call has cleared both flags, a
			// non-drilling tool causes no reload.
			if (m_IsPenParamsSetBy2_5D || ((m_CurrentToolType == PritalioToolType.REFHOLEDRILLING) != m_IsPenParamsSetByRefHoleDrilling))
			{
				var result = SettingSynchronization.setPenValues(m_Pritalio, m_Pritalio.PritalioSettings);
				if (result != Result.SUCCESS)
				{
					return result;
				}

				// The flags change only after a successful reload, so a failed reload leaves them
				// as they were and the next call tries again.
				m_IsPenParamsSetBy2_5D = false;

				if (m_CurrentToolType != PritalioToolType.REFHOLEDRILLING)
				{
					m_IsPenParamsSetByRefHoleDrilling = false;
				}
				else
				{
					m_IsPenParamsSetByRefHoleDrilling = true;
				}
			}

			return executeSetPenStateAfterPenParamsWereSet(theState, theTransaction, m_Pritalio.PritalioSettings.PenUpHeight_mm);
		}

		/// <inheritdoc />
		protected override Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction)
		{
			// The hub is the distance between the two heights: an up height of 5 and a down height
			// of 12 give a hub of 7. Because is2_5D is false, a later plain call does not reload
			// the settings.
			return executeSetPenState(PenState.PEN_DOWN, thePenUpHeight_mm, thePenDownHeight_mm - thePenUpHeight_mm, false, theTransaction);
		}

		/// <summary>
		/// Used for milling.
		/// </summary>
		protected Result executeSetPenState(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm, bool is2_5D, TransactionData theTransaction)
		{
			if (m_Pritalio.MotionIO == null || !m_Pritalio.IsConnected)
			{
				return Result.NOT_CONNECTED;
			}

			// Passes a speed of -1, so SetPenParams keeps the velocity currently set on the
			// machine.
			Result error = SetPenDownHub(thePenDownHub_mm);
			if (error != Result.SUCCESS)
			{
				return error;
			}

			// Records where the parameters came from, so the plain executeSetPenState overload
			// knows whether it must restore the settings values.
			m_IsPenParamsSetBy2_5D = is2_5D;
			m_IsPenParamsSetByRefHoleDrilling = false;
			return executeSetPenStateAfterPenParamsWereSet(theState, theTransaction, thePenUpHeight_mm);
		}

		/// <inheritdoc />
		protected override Result executeSetPenState2_5D(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm, TransactionData theTransaction)
		{
			return executeSetPenState(theState, thePenUpHeight_mm, thePenDownHub_mm, true, theTransaction);
		}

		private Result executeSetPenStateAfterPenParamsWereSet(PenState theState, TransactionData theTransaction, double thePenUpHeight_mm)
		{
			var motionPenState = MotionIOConstants.PenState.PEN_UP;
			Result result;

			if (theState == PenState.PEN_DOWN)
			{
				motionPenState = MotionIOConstants.PenState.PEN_DOWN;
				// Runs even when the pen is already expected down, before the early return below.
				synchronizeWorkingMode();

				// When the pen is already expected down, nothing is sent and Z is not moved.
				if (ExpectedState == PenState.PEN_DOWN)
				{
					return Result.SUCCESS;
				}

				// Only a full Z axis is moved to the up height before lowering. A height that
				// isZPositionValid rejects fails with ILLEGAL_PARAMETERS before any motion.
				if (m_Pritalio.ZAxis.IsFullAxis)
				{
					if (!m_Pritalio.ZAxis.isZPositionValid(thePenUpHeight_mm, false))
					{
						return Result.ILLEGAL_PARAMETERS;
					}

					result = m_Pritalio.ZAxis.MoveAbsZ(thePenUpHeight_mm);
					if (result != Result.SUCCESS)
					{
						return result;
					}
				}
			}
			else
			{
				// Before raising, the real pen state is read so that ExpectedState matches the
				// hardware. If the read fails or returns another value, ExpectedState keeps its
				// old value.
				var currentPenState = MotionIOConstants.PenState.UNKNOWN;
				result = m_Pritalio.MotionIO.GetPenState(ref currentPenState);
				if (result == Result.SUCCESS)
				{
					if (currentPenState == MotionIOConstants.PenState.PEN_UP)
					{
						ExpectedState = PenState.PEN_UP;
					}
					else if (currentPenState == MotionIOConstants.PenState.PEN_DOWN)
					{
						ExpectedState = PenState.PEN_DOWN;
					}
				}

				if (ExpectedState == PenState.PEN_UP)
				{
					return Result.SUCCESS;
				}
			}

			// The transaction is made current and its id is pushed to MotionIO before the command,
			// so the command is tied to that transaction.
			m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
			m_Pritalio.Transactions.SetTransactionIdInMotionIO();
			result = m_Pritalio.MotionIO.SetPenState(motionPenState);

			if (result != Result.SUCCESS)
			{
				// Any failure is reported as MOTIONIO_ERROR, and both ExpectedState and
				// CurrentState are left unchanged.
				return Result.MOTIONIO_ERROR;
			}

			// ExpectedState is set before synchronizing, while CurrentState follows only after
			// synchronization succeeds or is skipped under FORCE_PEN_USAGE. A failed
			// synchronization therefore leaves the two states different.
			ExpectedState = theState;

			if (m_Pritalio.ProcessingMode != ProcessingMode.FORCE_PEN_USAGE)
			{
				if (m_Pritalio.SynchronizeMachine() != Result.SUCCESS)
				{
					return Result.MOTIONIO_ERROR;
				}
			}

			CurrentState = theState;
			return Result.SUCCESS;
		}

		/// <summary>
		/// Setzt die Pendown-Geschwindigkeit
		/// </summary>
		protected Result SetPenParams(double theHub, double theSpeed)
		{
			if (m_Pritalio.MotionIO == null || !m_Pritalio.IsConnected)
			{
				return Result.SUCCESS;
			}

			var existingHub = 0.0;
			var existingVelocity = 0.0;

			// Ungültige Werte werden durch die aktuellen Werte der Maschine ersetzt
			if (!m_Pritalio.ZAxis.isZPositionValid(theHub, false))
			{
				AxisID zAxisId = m_Pritalio.ZAxis.ZAxisCode;
				// A hub that isZPositionValid rejects is replaced by the value read back for the Z
				// axis. That value is in machine units and is divided by 1000 to give mm, so 7000
				// becomes 7.
				m_Pritalio.MotionIO.GetSimulatePenWithAxis(ref zAxisId, ref theHub, ref existingVelocity);
				theHub = theHub / 1000;
			}

			// A speed of zero or less, such as the -1 from SetPenDownHub, is replaced by the
			// current speed of the virtual pen axis.
			if (theSpeed <= 0)
			{
				AxisID penId = AxisID.VIRTUAL_PEN_AXIS;
				m_Pritalio.MotionIO.GetSimulatePenWithAxis(ref penId, ref existingHub, ref theSpeed);
			}

			// The hub is converted from mm back to machine units, so 7 mm is sent as 7000.
			Result res = m_Pritalio.MotionIO.SetSimulatePenWithAxis(AxisID.VIRTUAL_PEN_AXIS, theHub * 1000, theSpeed);

			if (res != Result.SUCCESS)
			{
				// If the set fails, wait for queued execution to finish and report the error; the
				// failed set itself is not retried.
				m_Pritalio.MotionIO.WaitExecutionFinished(0);
				// The failed write is not retried; WaitExecutionFinished(0) is called before the
				// error is returned.
				return Result.MOTIONIO_ERROR;
			}

			GetPenParams(ref existingHub, ref existingVelocity);

			return Result.SUCCESS;
		}

		/// <summary>
		/// Holt die Pendown-Geschwindigkeit
		/// </summary>
		protected Result GetPenParams(ref double theHub, ref double theSpeed)
		{
			if (m_Pritalio.MotionIO == null || !m_Pritalio.IsConnected)
			{
				return Result.NOT_CONNECTED;
			}

			// Values are read for the Z axis code, and the hub is divided by 1000 to convert it to
			// mm.
			var penId = m_Pritalio.ZAxis.ZAxisCode;
			m_Pritalio.MotionIO.GetSimulatePenWithAxis(ref penId, ref theHub, ref theSpeed);

			theHub = theHub / 1000;

			return Result.SUCCESS;
		}

		/// <inheritdoc />
		public override Result SetPenDownHub(double theValue)
		{
			return SetPenParams(theValue, -1);
		}

		/// <inheritdoc />
		public override Result SetPenDownVelocity(double theValue)
		{
			return SetPenParams(-1, theValue);
		}

		/// <inheritdoc />
		public override Result SetPenUpHeight(double theValue)
		{
			// This pen cannot set a pen-up height, so the call always fails.
			return Result.ILLEGAL_OPERATION;
		}

		/// <inheritdoc />
		internal override Result GetCurrentPenDownHeight(out double theCurrentHeight_mm)
		{
			// There is no readable down height; the out value is set to -1 to go with
			// ILLEGAL_OPERATION.
			theCurrentHeight_mm = -1;
			return Result.ILLEGAL_OPERATION;
		}

		/// <summary>
		/// Holt den Stifttiefenwert.
		/// </summary>
		public override Result GetPenDownHubFromMachine(ref double theValue)
		{
			var speed = 0.0;
			// Returns the hub in mm and discards the speed that is read along with it.
			var result = GetPenParams(ref theValue, ref speed);
			return result;
		}

		/// <summary>
		/// Holt die Stiftgeschwindigkeit.
		/// </summary>
		public override Result GetPenDownVelocityFromMachine(ref double theValue)
		{
			var hub = 0.0;
			var result = GetPenParams(ref hub, ref theValue);
			return result;
		}

		/// <summary>
		/// Setzt die z-Werte des SMCU2 Softframes.
		/// </summary>
		public override Result SynchronizeZValuesSoftFrame(PritalioController thePritalio, Settings theSettings, bool theForceUpdate)
		{
			// The soft frame limits are converted from mm to machine units. For example, ZMin 0
			// and ZMax 50 become limits of 0 to 50000 on the Z axis.
			var minZ = theSettings.Dimensions.SoftFrame_mm.ZMin * 1000;
			var maxZ = (theSettings.Dimensions.SoftFrame_mm.ZMax * 1000);

			var res = thePritalio.MotionIO.SetAxisLimits(m_Pritalio.ZAxis.ZAxisCode, minZ, maxZ);

			if (res != Result.SUCCESS)
			{
				return Result.MOTIONIO_ERROR;
			}

			return Result.SUCCESS;
		}

		/// <summary>
		/// Holt die Stifthöhe des weggeregelten Stiftes für das Referenzloch.
		/// </summary>
		protected override double PenUpHeightForReferenceHole_mm
		{
			get
			{
				// A value of -1 tells callers that no height is available, whether settings are
				// missing or the drilling offset is zero or less.
				if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm == null)
				{
					return -1;
				}

				var drillingOffset = PenDownHubForReferenceHole_mm;
				if (drillingOffset <= 0)
				{
					return -1;
				}

				// The height is ZMax minus the drilling offset, minus the vacuum table thickness
				// and the MKHP plate height when those are mounted. With ZMax 50 and an offset of
				// 10, the result is 40; a mounted vacuum table 8 mm thick lowers it to 32.
				var result = m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax - drillingOffset;
				if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
				{
					result -= m_Pritalio.PritalioSettings.VacuumTableThickness_mm;
				}

				if (m_Pritalio.PritalioSettings.Material.IsMKHPPlateMounted)
				{
					result -= m_Pritalio.PritalioSettings.Material.MKHPPlateHeight_mm;
				}

				return result;
			}
		}

		/// <summary>
		/// Holt den Stifttiefenwert des weggeregelten Stiftes.
		/// </summary>
		protected override double PenDownHubForReferenceHole_mm
		{
			get
			{
				if (m_Pritalio == null)
				{
					return -1;
				}

				// The offset adds 2 to the free drive height and the reference hole depth; for
				// example, 2 + 3 + 5 = 10.
				double drillingOffset = 2 + m_Pritalio.PritalioSettings.FreeDriveHeight_mm + m_Pritalio.ReferenceHoleDepth_mm;

				return drillingOffset;
			}
		}
		#endregion

		/// <summary>
		/// Führt ein Ausfahren des Stifts durch
		/// </summary>
		/// <param name="theTransaction"></param>
		/// <returns></returns>
		protected override Result ExecutePenDown(TransactionData theTransaction)
		{
			// Goes straight to the command step using the settings up height, without reloading
			// parameters or changing the source flags.
			return executeSetPenStateAfterPenParamsWereSet(PenState.PEN_DOWN, theTransaction, m_Pritalio.PritalioSettings.PenUpHeight_mm);
		}

		/// <summary>
		/// Führt ein Einfahren des Stifts durch
		/// </summary>
		/// <param name="theTransaction"></param>
		/// <returns></returns>
		protected override Result ExecutePenUp(TransactionData theTransaction)
		{
			return executeSetPenStateAfterPenParamsWereSet(PenState.PEN_UP, theTransaction, m_Pritalio.PritalioSettings.PenUpHeight_mm);
		}

		/// <summary>
		/// Setzt den Stift ein und fährt die Achse zurück auf 0, wodurch sichergestellt
		/// wird, dass ein Stift im Werkzeugwechsler abgelegt werden kann.
		/// </summary>
		/// <returns></returns>
		protected override Result executeForcePenUp(TransactionData theTransaction)
		{
			// Raises the pen through the plain path, so the settings pen values may be reloaded
			// first.
			return executeSetPenState(PenState.PEN_UP, ForceType.ForceAndSwitchAirCushion, theTransaction);
		}

		/// <inheritdoc />
		public override bool IsForcePhysicalPenUp
		{
			// This pen always reports false, and the setter discards the value it is given.
			get
			{
				return false;
			}
			set
			{
			}
		}
	}
}
