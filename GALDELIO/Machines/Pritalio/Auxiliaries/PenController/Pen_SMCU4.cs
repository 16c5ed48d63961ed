/*
 * Drives the pen, meaning the lowering and raising of the Z axis, for the SMCU4 controller through
 * the MotionIO interface. Pen-state requests enter executeSetPenState or executeSetPenState2_5D,
 * which need a connected MotionIO and pass on to ExecutePenUp or ExecutePenDown. Pen-down first
 * narrows the Z axis limits to the up and down heights, and pen-up widens them back to the soft
 * frame through SynchronizeZValuesSoftFrame. Before each SetPenState call, the caller's
 * transaction is stored and pushed into MotionIO. ExpectedState changes as soon as a command is
 * accepted; CurrentState changes only after WaitExecutionFinished in ONLINE mode.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.PenController {
	using GALDELIO.Machines.Pritalio;
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using System;
	using GALDELIO.Machines.Pritalio.Machine;
	using GALDELIO.Machines.Pritalio.SettingsManagement;
	using GALDELIO.Machines.Pritalio.Common;
	using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;

	/// <summary>
	/// This class is an implementation for SMCU4
	/// </summary>
	public class Pen_SMCU4 : Pen {
		/// <summary>
		/// True means ExecutePenDown sets the Z axis velocity before each pen-down and restores
		/// JumpSpeedZ afterwards; only SetPenDownVelocity clears it.
		/// </summary>
		bool isFirmwareTooOldForPenDownVelocity;

		public Pen_SMCU4(PritalioController thePritalio) : base(thePritalio) {
			// Starts true, so pen-down sets the velocity for each move until SetPenDownVelocity
			// confirms that the machine accepted it.
			isFirmwareTooOldForPenDownVelocity = true;
		}

		/// <summary>
		/// returns true if the machine supports the DepthLimiter
		/// </summary>
		public override bool SupportsRemovingDepthLimiter {
			get {
				// Depends entirely on the depth adjuster hardware; the pen adds no condition of
				// its own.
				return m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp;
			}
		}

		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState, Pen.ForceType theForceMoving, TransactionData theTransaction) {

			// Stays ERR_INTERNAL when MotionIO is missing or the machine is disconnected, so the
			// caller gets an error and no command is sent.
			GALDELIO.Core.Client.IContracts.Enumerations.Result returnValue = Result.ERR_INTERNAL;


			if (m_Pritalio.MotionIO != null && m_Pritalio.IsConnected) {
				switch (theState) {
					case GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PEN_DOWN:
						returnValue = ExecutePenDown(theTransaction);
						break;
						
					case GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PEN_UP:
						returnValue = ExecutePenUp(theTransaction);
						break;

					default:
						returnValue = Result.ERR_ILLEGAL_ARGUMENT;
						break;
				}
			}
			return returnValue;
		}


		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSetPenState2_5D(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm, TransactionData theTransaction) {

			GALDELIO.Core.Client.IContracts.Enumerations.Result returnValue = Result.ERR_INTERNAL;

			if (m_Pritalio.MotionIO != null && m_Pritalio.IsConnected) {
				switch (theState) {
					case GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PEN_DOWN:
						// Both the up height and the up height plus the hub must be valid Z
						// positions, and a negative hub is rejected. For example, up 5 mm with hub
						// 2 mm checks 5 mm and 7 mm.
						if (!m_Pritalio.ZAxis.isZPositionValid(thePenUpHeight_mm, false) || 
							!m_Pritalio.ZAxis.isZPositionValid(thePenUpHeight_mm + thePenDownHub_mm, false) || thePenDownHub_mm < 0) {
							return Result.ERR_ILLEGAL_ARGUMENT;
						}
						// Passes an absolute down height, unlike the settings path, which derives
						// it in GetCurrentPenDownHeight.
						returnValue = ExecutePenDown(thePenUpHeight_mm, thePenUpHeight_mm + thePenDownHub_mm, theTransaction);
						break;
						
					case GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PEN_UP:
							returnValue = ExecutePenUp(theTransaction);
						break;

					default:
						returnValue = Result.ERR_ILLEGAL_ARGUMENT;
						break;
				}
			}
			return returnValue;
		}

		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result ExecutePenUp(TransactionData theTransaction) {

			if (ExpectedState == Core.Client.IContracts.Enumerations.State.PenState.PEN_UP) {
				// Penstate is already PEN_UP, but we have to set the Z-axis to the PenUp height
				// otherwise the ZAxis is not connected with an invalid height.
				 Result res = m_Pritalio.ZAxis.MoveRelZ(0); // der Befehl MoveRelZ setzt den Z auf den PenUpHeight
				 return res;
			}
			return sendPenUp(theTransaction);
		}

		private GALDELIO.Core.Client.IContracts.Enumerations.Result sendPenUp(TransactionData theTransaction) {

			// The transaction must be stored and pushed into MotionIO before SetPenState, so the
			// machine reports completion under this transaction's id.
			m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
			m_Pritalio.Transactions.SetTransactionIdInMotionIO();
			// 0 requests pen up; a negative result is a MotionIO error code, converted at the end
			// of the method.
			int motionIOResult = m_Pritalio.MotionIO.SetPenState(0);
			if (motionIOResult >= 0) {
				// ExpectedState flips as soon as the command is accepted. The forced sync below
				// then restores the full soft-frame Z limits that pen-down narrowed.
				ExpectedState = Core.Client.IContracts.Enumerations.State.PenState.PEN_UP;
				GALDELIO.Core.Client.IContracts.Enumerations.Result res = SynchronizeZValuesSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings, true);
				
				// Only ONLINE mode blocks until the machine finishes and then confirms
				// CurrentState; other modes return with only ExpectedState updated.
				if (m_Pritalio.ProcessingMode == MachineState.ONLINE) {
					int motionIOResult2 = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
					if (motionIOResult2 < 0) {
						return Result.ERR_MOTIONIO;
					}
					CurrentState = Core.Client.IContracts.Enumerations.State.PenState.PEN_UP;
				}
				// Returns the soft-frame sync result, so a failed limit update is reported even
				// when the pen-up command was accepted.
				return res;
			}
			return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
		}

		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result ExecutePenDown(TransactionData theTransaction) {

			// Calc penDownHeight_mm by settings, if we are not in SyncingState
			double penDownHeight_mm;
			GALDELIO.Core.Client.IContracts.Enumerations.Result returnValue = calcPenUpAndPenDownHeight(out penDownHeight_mm);
			if (returnValue != Result.SUCCESS) {
				return returnValue;
			}
			// The up height passed on is the raw setting, not the soft-frame fallback used while
			// computing the down height.
			return ExecutePenDown(m_Pritalio.PritalioSettings.PenUpHeight_mm, penDownHeight_mm, theTransaction);
		}

		private GALDELIO.Core.Client.IContracts.Enumerations.Result calcPenUpAndPenDownHeight(out double thePenDownHeight_mm) {		
			// Calc penDownHeight_mm by settings the PenUpHeight can be too low, than we take the SoftMin value
			double penUpHeight_mm = m_Pritalio.PritalioSettings.PenUpHeight_mm;
			// An up height outside the valid Z range falls back to the soft frame's ZMin. Without
			// a soft frame, the method raises a PenDownHeightNotInSoftFrame error message and
			// returns -1 with ERR_ILLEGAL_ARGUMENT.
			if (!m_Pritalio.ZAxis.isZPositionValid(penUpHeight_mm, false)) {
				if (m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.SoftFrame_mm == null) {
					m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, StateControlling.Messages.MessageEventType.PenDownHeightNotInSoftFrame, Core.Client.IContracts.Enumerations.Type.InfoType.ERR);
					thePenDownHeight_mm = -1;
					return Result.ERR_ILLEGAL_ARGUMENT;
				}
				penUpHeight_mm = m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin;
			}

			thePenDownHeight_mm = 0;
			// The down height comes from GetCurrentPenDownHeight, which repeats the same fallback
			// and adds the hub.
			Result retVal = GetCurrentPenDownHeight(out thePenDownHeight_mm);
			if (retVal != Result.SUCCESS) {
				return retVal;
			}

			return Result.SUCCESS;
		}


		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction) {

			// PengDown-Command also sets the properties.
			if (m_Pritalio.MotionIO.SetAxisLimits((short)m_Pritalio.ZAxis.ZAxisCode, thePenUpHeight_mm * 1000.0, thePenDownHeight_mm * 1000.0) < 0) {
				return Result.ERR_MOTIONIO;
			}

			// Lese Penzustand der Maschine aus
			int pensState = -1;
			// The machine's own pen state overrides ExpectedState only when the read returns 0 and
			// reports 0 or 1; otherwise the remembered state is kept.
			int readMotionIOresult = m_Pritalio.MotionIO.GetPenState(ref pensState);
			if (readMotionIOresult == 0) {
				if (pensState == 0) {
					ExpectedState = Core.Client.IContracts.Enumerations.State.PenState.PEN_UP;
				}
				else if (pensState == 1) {
					ExpectedState = Core.Client.IContracts.Enumerations.State.PenState.PEN_DOWN;
				}
			}

			// When the pen is up, or believed to be up, Z is first moved to the up height before
			// it goes down.
			if (ExpectedState == Core.Client.IContracts.Enumerations.State.PenState.PEN_UP) {
				m_Pritalio.ZAxis.MoveAbsZ(thePenUpHeight_mm); // Fahre, wenn der Pen oben aber der Z nicht auf PenUpHeight steht
				// If the machine state could not be read, an explicit pen-up is sent first, so the
				// machine matches ExpectedState before the pen-down.
				if (readMotionIOresult != 0) {
					m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
					m_Pritalio.Transactions.SetTransactionIdInMotionIO();
					if (m_Pritalio.MotionIO.SetPenState(0) >= 0) {
						ExpectedState = Core.Client.IContracts.Enumerations.State.PenState.PEN_UP;
						if (m_Pritalio.ProcessingMode == MachineState.ONLINE) {
							int motionIOresult = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
							if (motionIOresult >= 0) {
								CurrentState = Core.Client.IContracts.Enumerations.State.PenState.PEN_UP;
							}
						}
					}
				}
			}

			// A negative pen-down trajectory velocity is replaced by 10.0 and pushed to the
			// machine before the move.
			if (m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s < 0.0) {
				m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s = 10.0;
				SettingSynchronization.setTrajectoryVelocityPenDown(m_Pritalio, m_Pritalio.PritalioSettings);
			}

			// Sets transaction_id_current in motion_io, so we know which command marks the end of the milling process
			synchronizeWorkingMode();
			// With the flag set and a positive pen-down velocity, the Z speed is switched for this
			// move only; the finally block switches it back.
			if (isFirmwareTooOldForPenDownVelocity && m_Pritalio.PritalioSettings.PenDownVelocity_mm > 0.0) {
				m_Pritalio.MotionIO.SetAxisVelocity((short)m_Pritalio.ZAxis.ZAxisCode, m_Pritalio.PritalioSettings.PenDownVelocity_mm);
			}
			m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
			m_Pritalio.Transactions.SetTransactionIdInMotionIO();
			try {
				// 1 requests pen down. In modes other than ONLINE, SUCCESS is returned as soon as
				// the command is accepted, without waiting.
				if (m_Pritalio.MotionIO.SetPenState(1) >= 0) {
					ExpectedState = Core.Client.IContracts.Enumerations.State.PenState.PEN_DOWN;
					if (m_Pritalio.ProcessingMode == MachineState.ONLINE) {
						int motionIOresult = m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue);
						if (motionIOresult < 0) {
							return Result.ERR_MOTIONIO;
						}
						CurrentState = Core.Client.IContracts.Enumerations.State.PenState.PEN_DOWN;
					}
					return Result.SUCCESS;
				}
				else {
					// revert changes made by SetAxisLimits
					SynchronizeZValuesSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings, true);
					return Result.ERR_MOTIONIO;
				}
			}
			finally {
				// Runs on every exit path, including MotionIO errors, and restores the speed only
				// when a positive JumpSpeedZ_mm_s is configured.
				if (isFirmwareTooOldForPenDownVelocity && m_Pritalio.PritalioSettings.PenDownVelocity_mm > 0.0 && m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s > 0.0) {
					m_Pritalio.MotionIO.SetAxisVelocity((short)m_Pritalio.ZAxis.ZAxisCode, m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s);
				}
			}
		}

		/// <summary>
		/// This method is not implemented for SMCU4
		/// </summary>
		public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetPenDownHub(double theValue) {
			return Result.SUCCESS;
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetPenDownVelocity(double theValue) {
			// Controllers of another type never get the velocity sent; the flag stays true, so
			// ExecutePenDown keeps setting the speed for each move.
			if (!(m_Pritalio is Pritalio_SMCU4)) {
				isFirmwareTooOldForPenDownVelocity = true;
				return Result.SUCCESS;
			}
			isFirmwareTooOldForPenDownVelocity = true;
			bool isEqualOrGreaterNewerThan;
			// If the firmware check fails or the firmware is older, the flag stays true and the
			// method still returns SUCCESS.
			GALDELIO.Core.Client.IContracts.Enumerations.Result retVal = m_Pritalio.DeviceInfo.CheckFirmwareNewerThan("0.0.1.5", out isEqualOrGreaterNewerThan);
			if (retVal == Result.SUCCESS) {
				if (isEqualOrGreaterNewerThan) {
					bool doSendOldCommand = false;
					// Axis code 3 is passed as it stands, and WaitExecutionFinished(0) checks the
					// outcome; a failure in either step triggers the script fallback.
					int motionIOresult = m_Pritalio.MotionIO.SetAxisVelocity((short)3, theValue);
					if (motionIOresult < 0) {
						doSendOldCommand = true;
					} else {
						motionIOresult = m_Pritalio.MotionIO.WaitExecutionFinished(0);
						if (motionIOresult < 0) {
							doSendOldCommand = true;
						}
					}
					if (doSendOldCommand) {
						// The fallback sends the value multiplied by 1000, formatted with the
						// controller's format provider, so 2.5 becomes 2500. ERR_RESULT is
						// returned only if this command is also rejected.
						if (m_Pritalio.MotionIO.PutScriptCommand(String.Format("!VZ{0},3;",(theValue * 1000.0).ToString(PritalioController.FormatProvider))) >= 0) {
							isFirmwareTooOldForPenDownVelocity = false;
						}
						else {
							return Result.ERR_RESULT;
						}
					} else {
						isFirmwareTooOldForPenDownVelocity = false;
					}
				}
			}
			return Result.SUCCESS;
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetPenUpHeight(double theValue) {

			// Limits are rewritten only while the pen is down, with the down limit taken from the
			// settings hub. For example, a value of 4 with a hub of 1.5 sends 4000 and 5500. While
			// the pen is up, nothing is sent.
			if (m_Pritalio.MotionIO != null && m_Pritalio.IsConnected && ExpectedState == Core.Client.IContracts.Enumerations.State.PenState.PEN_DOWN) {
				if (m_Pritalio.MotionIO.SetAxisLimits((short)m_Pritalio.ZAxis.ZAxisCode, theValue * 1000.0, (theValue + m_Pritalio.PritalioSettings.PenDownHub_mm) * 1000.0) < 0) {
					return Result.ERR_MOTIONIO;
				}
			}
			return Result.SUCCESS;
		}

		/// <summary>
		/// The SMCU4 software currently doesn't support reading the PenDownHub from the machine!!!
		/// </summary>
		public override GALDELIO.Core.Client.IContracts.Enumerations.Result GetPenDownHubFromMachine(ref double theValue) {
			return (GALDELIO.Core.Client.IContracts.Enumerations.Result)(-1);
		}

		/// <summary>
		/// The SMCU4 software currently doesn't support reading the PenDownVelocity from the machine!!!
		/// </summary>
		public override GALDELIO.Core.Client.IContracts.Enumerations.Result GetPenDownVelocityFromMachine(ref double theValue) {
			return (GALDELIO.Core.Client.IContracts.Enumerations.Result)(-1);
		}

		public override Result SynchronizeZValuesSoftFrame(Machine.PritalioController thePritalio, SettingsManagement.Settings theSettings, bool theForceUpdate) {
			// A pen-up state or a forced call resets Z to the full soft frame, ZMin to ZMax. An
			// unforced call while the pen is down leaves the narrowed pen-down limits in place.
			if (ExpectedState == Core.Client.IContracts.Enumerations.State.PenState.PEN_UP || theForceUpdate) {
				int motionIOresult = thePritalio.MotionIO.SetAxisLimits((short)m_Pritalio.ZAxis.ZAxisCode, theSettings.SoftFrame_mm.ZMin * 1000.0, theSettings.SoftFrame_mm.ZMax * 1000.0);
				if (motionIOresult < 0) {
					return Result.ERR_MOTIONIO;
				}
			}
			return Result.SUCCESS;
		}

		internal override GALDELIO.Core.Client.IContracts.Enumerations.Result GetCurrentPenDownHeight(out double theHeight_mm) {

			// Uses the same up-height fallback as calcPenUpAndPenDownHeight, but silently, without
			// raising a message.
			double penUpHeight_mm = m_Pritalio.PritalioSettings.PenUpHeight_mm;
			if (!m_Pritalio.ZAxis.isZPositionValid(penUpHeight_mm, false)) {
				if (m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.SoftFrame_mm == null) {					
					theHeight_mm = -1;
					return Result.ERR_ILLEGAL_ARGUMENT;
				}
				penUpHeight_mm = m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin;
			}			

			// The down height is the up height plus the hub, so up 3 mm with hub 1.2 mm gives 4.2
			// mm. A negative hub makes it lower than the up height and is rejected like an
			// out-of-range height.
			double penDownHeight_mm = penUpHeight_mm + m_Pritalio.PritalioSettings.PenDownHub_mm;
			if (penDownHeight_mm < penUpHeight_mm || !m_Pritalio.ZAxis.isZPositionValid(penDownHeight_mm, false)) {
				// On E33Pritalio the down height is pinned 0.1 mm below soft-frame ZMax instead of
				// failing.
				if (m_Pritalio is E33Pritalio) {
					// hack for E33 Pritalio: this prevents failure of millign while measuring tool length and while the PCB is not aligned
					penDownHeight_mm = m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax - 0.1;
				}
				else {
					theHeight_mm = -1;
					return Result.ERR_ILLEGAL_ARGUMENT;
				}
			}
			theHeight_mm = penDownHeight_mm;
			return Result.SUCCESS;
		}

		protected double Difference_RefHole_Drill_mm {
			get {
				// IM SMCU4 ist die RefHoleAdjustingDepth noch nicht zum eichen implementiert !
				if (m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE && !m_Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools) {
					// Side tool exchange without long-tool adjustment uses the difference between
					// the two pick-up offsets from the settings.
					return m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForDrillingTools_mm - m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForRefHole_mm;
				}
				else {
					double defaultUsedAdjustingDepth;
					GALDELIO.Core.Client.IContracts.Enumerations.Result retVal1 = m_Pritalio.ToolController.GetDefaultAdjustingDepth(PritalioToolType.DRILLING, out defaultUsedAdjustingDepth);
					double defaultUsedAdjustingDepthRefHoleDrill;
					GALDELIO.Core.Client.IContracts.Enumerations.Result retVal2 = m_Pritalio.ToolController.GetDefaultAdjustingDepth(PritalioToolType.REFHOLEDRILLING, out defaultUsedAdjustingDepthRefHoleDrill);
					// If either default depth lookup fails, a fixed difference of 2.5 is returned.
					if (retVal1 != Result.SUCCESS || retVal2 != Result.SUCCESS) {
						return 2.5;
					}

					// The refhole default depth minus the drilling default depth, so 6.0 and 4.5
					// give 1.5.
					return (defaultUsedAdjustingDepthRefHoleDrill - defaultUsedAdjustingDepth);
				}
			}
		}

		protected override double PenUpHeightForReferenceHole_mm {
			get {
				// -1 is returned when there is no controller.
				if (m_Pritalio == null) {
					return -1;
				}
				// Starts at the table height and subtracts each layer: vacuum table, MKHP plate,
				// the adjusted tool depth (or 2 plus the refhole-drill difference when none is
				// set), and the free-drive height. For example, table 50, vacuum 10, no plate,
				// adjusted 3 and free-drive 1 give 36.
				double retVal = m_Pritalio.PritalioSettings.TableHeightLevel_mm;
				if (m_Pritalio.PritalioSettings.IsVacuumTableMounted) {
					retVal -= m_Pritalio.PritalioSettings.VacuumTableHeight_mm;
				}
				if (m_Pritalio.PritalioSettings.MaterialSettings.IsMKHPPlateMounted) {
					retVal -= m_Pritalio.PritalioSettings.MaterialSettings.MKHPPlateHeight_mm;
				}
				if (m_Pritalio.ToolController != null && m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0) {
					retVal -= m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm;
				}
				else {
					// Wenn das Eichtool NICHT im Toolholder / in Pen oder UNIT4 im Spindler ist oder UNIT5/6 am ersten Tool hängt, dann hat man den default wert 
					retVal -= 2;
					retVal -= Difference_RefHole_Drill_mm;
				}
				retVal -= m_Pritalio.PritalioSettings.FreeDriveHeight_mm;
				return retVal;
			}
		}

		protected override double PenDownHubForReferenceHole_mm {
			get {
				if (m_Pritalio == null) {
					return -1;
				}
				// Mirrors the up height: the depth (or 2 plus the difference) and the free-drive
				// height are added instead of subtracted, plus the current tool Z hub. For
				// example, no adjusted depth, difference 1.5, free-drive 1 and tool hub 0 give
				// 4.5.
				double retVal = 0;
				if (m_Pritalio.ToolController != null && m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0) {
					retVal = m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm;
				}
				else {
					// Wenn das Eichtool NICHT im Toolholder / in Pen oder UNIT4 im Spindler hängt, dann hat man den default wert 
					retVal = 2;       // fixed offset 2mm
					retVal += Difference_RefHole_Drill_mm;      // mapping from drilling tool to refhole tool
				}
				retVal += m_Pritalio.PritalioSettings.FreeDriveHeight_mm; // Minimum Freedrive height
				retVal += m_Pritalio.PritalioSettings.CurrentToolZHub_mm; // bei UNIT4 gibt es noch zusätzlich den "toolHub"

				// Für Maschinen mit Z-Adjustment-Hardware gilt: Wenn der PenDownHub nicht in den Settings steht, dann muss der alte Wert wieder wieder beim Start geholt werden !!! 
				if (retVal <= 0) {
					// A total of zero or less is replaced by the hub read from the machine, but
					// only when connected and not synchronizing settings; a read that does not
					// succeed keeps the computed value.
					if (m_Pritalio.IsConnected && !m_Pritalio.PritalioSettings.IsCurrentlySynchronizing) {
						double retValPenDownHub_mm = 0;
						GALDELIO.Core.Client.IContracts.Enumerations.Result result = GetPenDownHubFromMachine(ref retValPenDownHub_mm);
						if (result == Result.SUCCESS) {
							retVal = retValPenDownHub_mm;
						}	
					}
				}
				return retVal;
			}
		}

		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeForcePenUp(TransactionData theTransaction) {

			double penDownHeight_mm;
			double penUpHeight_mm;

			// In dispense mode the dispenser supplies both heights; otherwise they come from the
			// settings path. A failed lookup or a negative height ends the method with the
			// lookup's result, and nothing is sent.
			if (m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsInDispenseMode) {
				GALDELIO.Core.Client.IContracts.Enumerations.Result retval = m_Pritalio.Dispenser.CalcPenHeights(out penUpHeight_mm, out penDownHeight_mm);
				if (retval != Result.SUCCESS ||
					penUpHeight_mm < 0d || penDownHeight_mm < 0d) {
					return retval;
				}
			}
			else {
				GALDELIO.Core.Client.IContracts.Enumerations.Result res = calcPenUpAndPenDownHeight(out penDownHeight_mm);
				penUpHeight_mm = PenUpHeight_mm;
				if (res != Result.SUCCESS || penUpHeight_mm < 0d || penDownHeight_mm < 0d) {
					return res;
				}
			}

			double zPos = -1.0;
			GALDELIO.Core.Client.IContracts.Enumerations.Result code = m_Pritalio.ZAxis.ReadMachinePosition(ref zPos);
			// The current Z must be readable and not below -0.001; the 0.001 margin absorbs
			// rounding.
			if (code != Result.SUCCESS || zPos < -0.001) {
				return Result.ERR_RESULT;
			}

			// Z at or past the up height within 0.001 counts as up, so with an up height of 5 a
			// position of 4.9995 qualifies. That case sets the pen limits and sends a real pen-up;
			// otherwise only the soft-frame limits are restored.
			if (zPos >= penUpHeight_mm - 0.001) {
				int motionIOResult = m_Pritalio.MotionIO.SetAxisLimits((short)m_Pritalio.ZAxis.ZAxisCode, penUpHeight_mm * 1000, penDownHeight_mm * 1000);
				if (motionIOResult < 0) {
					return MotionIOConstants.ConvertMotionIOReturnValue(motionIOResult);
				}
				return sendPenUp(theTransaction);
			}
			else {
				return SynchronizeZValuesSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings, true);
			}
		}
	}
}
