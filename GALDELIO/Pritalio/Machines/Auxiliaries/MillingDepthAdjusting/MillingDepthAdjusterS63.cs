/*
 * Adjusts how a loaded tool sits in its clamp by using a calibrated adjusting ramp. It computes a
 * distance along the ramp, drops the tool there and lowers the Z axis. It then closes the clamp
 * again and records the resulting tool height. AdjustDepth and AdjustWidth turn a requested depth
 * or width into that ramp distance using the calibration object exposed as MillingDepthComponent.
 * adjustAtDistance decides whether a move is needed, takes clamp control and runs executeAdjusting
 * asynchronously while pumping UI messages. executeAdjusting tags each machine command with a
 * transaction id, and synchronizeMachine waits until the transaction-finished handler has removed
 * them all from the shared dictionary. The config and teaching dialogs edit the same settings
 * object in place and restore a deep-copied snapshot on cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;
using AbortState = GALDELIO.Pritalio.Machines.ToolControlling.ToolExchange.AbortState;
using ParameterSet = GALDELIO.Core.ToolLibrary.ParameterSet;
using ToolClass = GALDELIO.Core.ToolLibrary.ToolClass;
using ToolInstance = GALDELIO.Core.ToolLibrary.ToolInstance;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
	/// <summary>
	/// Adjuster variant that supports ramp-based depth and width adjustment; all calibration values
	/// are read from and written to MillingDepthComponent, which lives in the controller's
	/// settings.
	/// </summary>
	public class MillingDepthAdjusterS63 : MillingDepthAdjuster
	{
		/// <summary>
		/// Stores the two handlers in fields so executeAdjusting can unsubscribe and resubscribe
		/// the very same delegate instances on each run.
		/// </summary>
		public MillingDepthAdjusterS63(GALDELIO.Pritalio.Machines.Machine.PritalioController theController)
		    : base(theController)
		{
			m_TransactionHandler = EventsAndMessages_TransactionFinished;
			m_ErrorOccuredHandler = EventsAndMessages_ErrorOccured;
		}

		/// <summary>
		/// Guards m_AdjustTransactions, which is filled through ToolController.SetTransactionId,
		/// emptied by the transaction-finished event and counted by synchronizeMachine; the lock
		/// object is passed along with the dictionary so every side can take the same lock.
		/// </summary>
		private readonly object m_DictionaryLocker = new object();

		/// <summary>
		/// Open machine transactions of the current adjusting run, keyed by transaction id;
		/// recreated at the start of each run, so an empty dictionary means every tagged command
		/// has finished.
		/// </summary>
		private Dictionary<uint, TransactionData> m_AdjustTransactions;
		private EventHandler<Machine.TransactionEventArgs> m_TransactionHandler;
		private EventHandler<Machine.ErrorEventArgs> m_ErrorOccuredHandler;

		/// <summary>
		/// Deep copy taken when a dialog opens; on cancel it is written back into
		/// MillingDepthComponent, and it is cleared on close. It stays null when the config dialog
		/// created fresh settings, so cancelling then sets the component back to null.
		/// </summary>
		private PritalioSettings_AdjusterRamp m_PreviousComponent;

		/// <summary>
		/// The two flags make the dialogs mutually exclusive: each Show method returns NoError
		/// without opening anything while either flag is set.
		/// </summary>
		private bool isCurrentlyShowingConfig;
		private bool isCurrentlyShowingTeaching;

		/// <summary>
		/// Handle of the asynchronously running executeAdjusting call; non-null only while a run is
		/// in flight, used as a second busy guard and reset in the finally block of
		/// adjustAtDistance.
		/// </summary>
		protected IAsyncResult m_AdjustState;

		/// <summary>
		/// Depth and width calibrations share one object, stored in the settings under
		/// MillingWidthAdjusterConfig. The getter returns null when the controller or its settings
		/// are missing, and the setter then silently discards the value.
		/// </summary>
		public PritalioSettings_AdjusterRamp MillingDepthComponent
		{
			get
			{
				if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
				{
					return null;
				}

				return m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig;
			}
			set
			{
				if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
					m_Pritalio.PritalioSettings.MillingWidthAdjusterConfig = value;
			}
		}

		protected override bool useDelayAbort
		{
			get { return true; }
		}

		/// <summary>
		/// Capability flags reported to callers: no tool sensor and no ZATB position change, but
		/// depth adjustment for both listed sizes, width adjustment and an adjuster ramp are
		/// supported.
		/// </summary>
		public override bool HasToolSensor
		{
			get { return false; }
		}

		public override bool SupportsDepthAdjustment_36mm
		{
			get { return true; }
		}

		public override bool SupportsDepthAdjustment_38mm
		{
			get { return true; }
		}

		public override bool HasZATBPositionChanged
		{
			get { return false; }
		}

		public override bool SupportsWidthAdjustment
		{
			get { return true; }
		}

		public override bool HasAdjusterRamp
		{
			get { return true; }
		}

		/// <summary>
		/// Ignores null arguments, non-error types and error id 0. An error only changes state when
		/// an abort is already in progress, turning it into WaitForAbortFailed; errors during a
		/// normal run leave the abort state untouched.
		/// </summary>
		private void EventsAndMessages_ErrorOccured(object theSender, Machine.ErrorEventArgs theArgs)
		{
			if (theArgs == null || theArgs.ErrorType != Machine.ErrorEventArgs.ErrorTypes.Error || theArgs.ErrorId == 0)
			{
				return;
			}

			if (AdjustAbortState != AbortState.NotAborted)
				AdjustAbortState = AbortState.WaitForAbortFailed;
		}

		/// <summary>
		/// Removes the finished transaction from the open set under the lock; ids that were never
		/// registered for the adjusting run are ignored, so unrelated transactions pass through
		/// without effect.
		/// </summary>
		private void EventsAndMessages_TransactionFinished(object theSender, Machine.TransactionEventArgs theArgs)
		{
			lock (m_DictionaryLocker)
			{
				if (m_AdjustTransactions != null && m_AdjustTransactions.Count > 0 && theArgs != null && m_AdjustTransactions.ContainsKey(theArgs.TransactionId))
					m_AdjustTransactions.Remove(theArgs.TransactionId);
			}
		}

		/// <summary>
		/// Opens the configuration form modelessly; it edits MillingDepthComponent directly. When
		/// no settings exist, a default object is created and no snapshot is kept; otherwise a deep
		/// copy is taken so cancelling can revert. Returns NoError at once while either dialog is
		/// already open.
		/// </summary>
		public override Result ShowConfigDialog(Form theWindowOwner)
		{
			if (isCurrentlyShowingConfig || isCurrentlyShowingTeaching)
			{
				return Result.NoError;
			}

			if (MillingDepthComponent == null)
			{
				MillingDepthComponent = new PritalioSettings_AdjusterRamp();
				m_PreviousComponent = null;
			}
			else
			{
				//copy the old calibrations
				PritalioSettings_AdjusterRamp.DeepCopy(MillingDepthComponent, out m_PreviousComponent);
			}

			// The component can still be null here even after the creation branch, because the
			// setter discards the new object when the controller or its settings are missing.
			if (MillingDepthComponent == null)
			{
				return Result.CommandNotAvailable;
			}

			MillingDepthAdjustForm _Form = new MillingDepthAdjustForm(
				m_Pritalio.ToolController,
				MillingDepthComponent);

			// The closing handler performs the revert-or-save step and resets the config flag, so
			// it must be attached before the form is shown.
			_Form.FormClosing += new FormClosingEventHandler(MillingDepthForm_Closing);

			// Set before showing so that a second call made while the form is open is rejected by
			// the guard above.
			isCurrentlyShowingConfig = true;

			ThreadSafeAccess.SafeShow(_Form, theWindowOwner);

			if (theWindowOwner != null)
			{
				_Form.Owner = theWindowOwner;
			}

			// WinForms controls must be touched on their creating thread, so Activate is
			// marshalled through Invoke when the caller is on a different thread.
			if (_Form.InvokeRequired)
			{
				ThreadSafeAccess.ParameterlessVoidFunctionDelegate invoke = _Form.Activate;
				_Form.Invoke(invoke);
			}
			else
			{
				_Form.Activate();
			}

			return Result.NoError;
		}

		/// <summary>
		/// Any dialog result other than OK, including closing the window directly, restores the
		/// snapshot; OK persists the edited object. The dialog-closed event is raised even when the
		/// sender is not the expected form type.
		/// </summary>
		private void MillingDepthForm_Closing(object theSender, FormClosingEventArgs theEventArgs)
		{
			MillingDepthAdjustForm _Form = theSender as MillingDepthAdjustForm;

			if (_Form != null)
			{
				isCurrentlyShowingConfig = false;

				if (_Form.DialogResult != DialogResult.OK)
				{
					MillingDepthComponent = m_PreviousComponent;
				}
				else
				{
					m_Pritalio.PritalioSettings.SaveSettings();
				}

				m_PreviousComponent = null;
			}

			m_Pritalio.EventsAndMessages.fireDialogClosed(Dialogs.MillingDepthAdjusterConfig, false);
		}

		#region depth adjustment

		/// <summary>
		/// Turns a requested depth into a ramp distance and runs the adjustment. A negative depth
		/// means "use the default depth for the current tool type". When no tool or a blind tool is
		/// loaded, it returns success without moving. Positions strictly inside the ramp go to
		/// AdjustAtDistance; everything else uses the lowest ramp position plus an extra pick-up
		/// offset. On success the depth is recorded and any recorded width is cleared.
		/// </summary>
		public override Result AdjustDepth(double theDepth, bool theForceOperation)
		{
			// Captured before theDepth may be replaced by the tool type's default, so later steps
			// still know whether the caller gave an explicit value.
			bool _IsDepthGiven = theDepth >= 0;
			PritalioToolType _ToolTypeToAdjust = PritalioToolType.UNKNOWN;
			ToolController _ToolController = m_Pritalio.ToolController;

			// If the tool type cannot be read, the type stays UNKNOWN and no default depth is
			// substituted.
			if (_ToolController.GetCurrentToolType(ref _ToolTypeToAdjust) == Result.NoError)
			{
				if (_ToolTypeToAdjust == PritalioToolType.NONE || _ToolTypeToAdjust == PritalioToolType.BLIND)
				{
					return Result.NoError;
				}

				if (!_IsDepthGiven)
				{
					Result _DefaultResult = _ToolController.GetDefaultAdjustingDepth(_ToolTypeToAdjust, out theDepth);
					if (_DefaultResult != Result.NoError)
					{
						return _DefaultResult;
					}
				}
			}

			if (MillingDepthComponent == null)
			{
				return Result.AdjustingDataNotAvailable;
			}

			// A negative lowest pick height marks the ramp as uncalibrated.
			if (MillingDepthComponent.LowestPositionPickHeight_mm < 0)
			{
				return Result.AdjustingDataNotAvailable;
			}

			Result _Result;
			double _AdjustingPosition_mm = -1;

			// While the depth limiter reports Active, no ramp position is calculated: the position
			// stays -1 and the run always goes to the lowest position.
			if (m_Pritalio.Pen.IsDepthLimiterMounted != TripleState.Active)
			{
				// The first attempt runs only for an explicit depth. A failed calculation may
				// already have written into the ref argument, so the position is reset to -1.
				if (_IsDepthGiven && !CalculateDepthAdjustingPosition(theDepth, _ToolTypeToAdjust.IsMillingTool(), ref _AdjustingPosition_mm))
				{
					_AdjustingPosition_mm = -1;
				}

				// Second attempt, which also covers default depths; it runs only when depth plus
				// the upward offset lies below the lowest pick height. Example: lowest 2.0, offset
				// 0.1. Depth 1.5 gives 1.6, which is below 2.0, so it calculates, and a failure
				// returns AdjustingDataNotAvailable. Depth 2.5 skips the calculation and falls
				// through with -1 to the lowest position.
				if (_AdjustingPosition_mm < 0 &&
					theDepth + MillingDepthComponent.OffsetUpwardMovingWhenClosingClamp_mm < MillingDepthComponent.LowestPositionPickHeight_mm &&
					!CalculateDepthAdjustingPosition(theDepth, _ToolTypeToAdjust.IsMillingTool(), ref _AdjustingPosition_mm))
				{
					return Result.AdjustingDataNotAvailable;
				}

				// For a tool that the pen reports as non-milling, the distance is shifted by the
				// inclusion factor times the radius from the tool class's default diameter.
				// Example: factor 2 and diameter 3 mm add 3.0 mm.
				if (_AdjustingPosition_mm > 0 &&
					!m_Pritalio.Pen.CurrentToolType.IsMillingTool() &&
					_ToolController.CurrentlyLoadedTool != null)
				{
					ToolClass _ToolClass = _ToolController.CurrentlyLoadedTool.ToolClass;
					if (_ToolClass != null && _ToolClass.DefaultParameterSet != null)
					{
						_AdjustingPosition_mm += MillingDepthComponent.DeriveCylindrical_FactorForDiameterInclusion * 0.5 *
												 _ToolClass.DefaultParameterSet.Diameter;
					}
				}
			}

			// Both bounds are exclusive, so a distance of 0 or exactly the ramp length also takes
			// the lowest-position path.
			if (_AdjustingPosition_mm > 0 && _AdjustingPosition_mm < MillingDepthComponent.LengthOfAdjustingRamp)
			{
				_Result = AdjustAtDistance(_AdjustingPosition_mm, theForceOperation);
			}
			else
			{
				// the given depth is not reachable on the ramp: adjust at the lowest position
				_Result = adjustDepthAtLowestPosition(theDepth, theForceOperation);
			}

			if (_Result != Result.NoError)
			{
				return _Result;
			}

			// Width and depth records are exclusive: a depth adjustment clears the width value,
			// and the depth is recorded even when the move was skipped as unnecessary.
			_ToolController.CurrentAdjustedWidthValue_mm = -1;
			_ToolController.CurrentAdjustedDepthValue_mm = theDepth;

			if (AdjustAbortState != AbortState.NotAborted)
			{
				return Result.CanceledByUser;
			}

			return _Result;
		}

		/// <summary>
		/// Drops at the ramp end and compensates through an extra pick-up offset, which
		/// executeAdjusting subtracts from the lay-down Z level. Example: depth 2.5, lowest pick
		/// height 2.0 and upward offset 0.1 give an offset of 0.6; with block height 30 the
		/// lay-down level is 29.4. The depth is also passed as the target value so that a repeated
		/// request for the same depth can be skipped.
		/// </summary>
		private Result adjustDepthAtLowestPosition(double theDepth, bool theForceOperation)
		{
			return adjustAtDistance(MillingDepthComponent.LengthOfAdjustingRamp, theForceOperation,
				theDepth
				- MillingDepthComponent.LowestPositionPickHeight_mm
				+ MillingDepthComponent.OffsetUpwardMovingWhenClosingClamp_mm,
				theDepth);
		}

		/// <summary>
		/// Plain distance request with no extra pick-up offset; -1 as the target means there is no
		/// specific value to compare against the recorded depth.
		/// </summary>
		public override Result AdjustAtDistance(double theDistance_mm, bool theForceOperation)
		{
			return adjustAtDistance(theDistance_mm, theForceOperation, 0, -1);
		}

		private Result adjustAtDistance(double theDistance_mm, bool theForceOperation,
			double theAdditionalPickUpOffset_mm, double theValueToAdjustTo_mm)
		{
			// The check sits before the try block, so rejecting a concurrent call does not run the
			// finally block that would reset the running call's flags and release its clamp
			// control.
			if (IsCurrentlyAdjusting)
			{
				return Result.Busy;
			}

			try
			{
				ToolController _ToolController = m_Pritalio.ToolController;

				// Removing the handler before adding it keeps exactly one subscription even if an
				// earlier run left one behind.
				m_Pritalio.AbortExecutionCalled -= m_AbortExecutionEventHandler;
				m_Pritalio.AbortExecutionCalled += m_AbortExecutionEventHandler;
				IsCurrentlyAdjusting = true;
				AdjustAbortState = AbortState.NotAborted;

				// A tolerance of 0.001 mm above the ramp length absorbs rounding from callers;
				// negative distances are rejected.
				if (theDistance_mm < 0 || theDistance_mm > MillingDepthComponent.LengthOfAdjustingRamp + 0.001)
				{
					return Result.ValueOutOfRange;
				}

				// A move is needed when the distance differs by at least 0.1 mm from the last used
				// one. Example: last 12.0 and new 12.05 means not needed by this test.
				bool _AdjustingNeeded = Math.Abs(_ToolController.LastUsedDistanceForMillingDepthAdjustment_mm - theDistance_mm) >= 0.1;

				// Without a positive pick-up offset, a same-distance request at the ramp end still
				// counts as needed while a depth value is recorded. With an offset, the move is
				// needed when no depth is recorded, no target was given, or the target differs
				// from the recorded depth by more than 0.001.
				if (theAdditionalPickUpOffset_mm <= 0)
				{
					if (!_AdjustingNeeded)
					{
						_AdjustingNeeded = Math.Abs(theDistance_mm - MillingDepthComponent.LengthOfAdjustingRamp) < 0.001 &&
										   _ToolController.CurrentAdjustedDepthValue_mm > 0;
					}
				}
				else if (!_AdjustingNeeded)
				{
					_AdjustingNeeded = _ToolController.CurrentAdjustedDepthValue_mm <= 0 ||
									   theValueToAdjustTo_mm < 0 ||
									   Math.Abs(_ToolController.CurrentAdjustedDepthValue_mm - theValueToAdjustTo_mm) > 0.001;
				}

				// theForceOperation overrides the skip, but it does not trigger a re-pick on its
				// own, because _RePickNeeded also requires _AdjustingNeeded.
				if (!_AdjustingNeeded && !theForceOperation)
				{
					return Result.NoError;
				}

				// A re-pick happens only when an earlier adjustment left a last-used distance of
				// zero or more.
				bool _RePickNeeded = _AdjustingNeeded && _ToolController.LastUsedDistanceForMillingDepthAdjustment_mm >= 0;

				if (AdjustAbortState != AbortState.NotAborted)
				{
					return Result.CanceledByUser;
				}

				if (_RePickNeeded)
				{
					Result _RePickResult = _ToolController.RePickTool();
					if (_RePickResult != Result.NoError)
					{
						return _RePickResult;
					}
				}

				// The processing mode is switched to NONE for the run. Every return path below
				// restores it, either directly or in executeAdjusting's finally block.
				ProcessingMode _CurrentMode = m_Pritalio.ProcessingMode;
				m_Pritalio.ProcessingMode = ProcessingMode.NONE;
				double _PreviousVelocityZ_mm_s = -1;
				Result _Result = Result.DepthAdjustingFailed;

				// Sanitises the stored calibration in place: a highest pick height below -0.5
				// becomes 0, and a lowest pick height below the highest becomes 2.
				if (MillingDepthComponent.HighestPositionPickHeight_mm < -0.5)
				{
					MillingDepthComponent.HighestPositionPickHeight_mm = 0;
				}

				if (MillingDepthComponent.LowestPositionPickHeight_mm < MillingDepthComponent.HighestPositionPickHeight_mm)
				{
					MillingDepthComponent.LowestPositionPickHeight_mm = 2;
				}

				// Clamp control is released unconditionally in the finally block below.
				if (!m_Pritalio.Clamp.GetControl())
				{
					m_Pritalio.ProcessingMode = _CurrentMode;
					return Result.Busy;
				}

				if (AdjustAbortState != AbortState.NotAborted)
				{
					m_Pritalio.ProcessingMode = _CurrentMode;
					return Result.CanceledByUser;
				}

				if (m_AdjustState != null)
				{
					m_Pritalio.ProcessingMode = _CurrentMode;
					return Result.Busy;
				}

				// The lambda captures the velocity and result locals, so the worker writes through
				// ref into variables this method can still observe. BeginInvoke runs it
				// asynchronously while this thread pumps Windows messages every 20 ms, keeping the
				// UI and abort events responsive.
				Func<Result> _Execute = () => executeAdjusting(theDistance_mm, theAdditionalPickUpOffset_mm, _CurrentMode,
					ref _PreviousVelocityZ_mm_s, ref _Result);
				m_AdjustState = _Execute.BeginInvoke(null, null);

				while (!m_AdjustState.IsCompleted)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}

				// EndInvoke returns the worker's result or rethrows any exception it raised.
				return _Execute.EndInvoke(m_AdjustState);
			}
			finally
			{
				// Runs for every path inside the try, including the early validation returns: it
				// releases clamp control, drops the abort subscription and resets the busy flag,
				// abort state and async handle.
				m_Pritalio.Clamp.ReleaseControl();
				m_Pritalio.AbortExecutionCalled -= m_AbortExecutionEventHandler;
				IsCurrentlyAdjusting = false;
				AdjustAbortState = AbortState.NotAborted;
				m_AdjustState = null;
			}
		}

		/// <summary>
		/// Polls every 50 ms and returns NoError once the open-transaction set is empty, Timeout
		/// after one minute, or CanceledByUser when an abort is detected. The count is read under
		/// the lock because the event handler removes entries concurrently.
		/// </summary>
		private Result synchronizeMachine()
		{
			DateTime _Start = DateTime.Now;

			while (!HasAdjustingBeenAborted)
			{
				int _OpenTransactions;
				lock (m_DictionaryLocker)
				{
					_OpenTransactions = m_AdjustTransactions.Count;
				}

				if (m_AdjustTransactions == null)
				{
					return Result.NotInitialized;
				}

				if (_OpenTransactions < 1)
				{
					return Result.NoError;
				}

				if (DateTime.Now - _Start > new TimeSpan(0, 1, 0))
				{
					return Result.Timeout;
				}

				// Wait until abort message was received or all transactions are finished.
				Application.DoEvents();
				Thread.Sleep(50);
			}

			return Result.CanceledByUser;
		}

		/// <summary>
		/// Performs the physical sequence: stop vacuum, move to the drop position, open the clamp,
		/// optionally wait, lower Z at reduced velocity, close the clamp, and wait for all tagged
		/// transactions. It then restores the vacuum, stores the new height and lifts Z to 0. The
		/// caller initialises aResult to DepthAdjustingFailed, so cancel returns that leave it
		/// unassigned are reported as failures in the finally block.
		/// </summary>
		private Result executeAdjusting(double theDistance_mm, double theAdditionalPickUpOffset_mm, ProcessingMode aCurrentMode,
			ref double aPreviousVelocityZ_mm_s, ref Result aResult)
		{
			ToolController _ToolController = m_Pritalio.ToolController;
			EventsAndMessages _Messages = m_Pritalio.EventsAndMessages;

			try
			{
				// A fresh dictionary per run keeps transactions from an earlier run from being
				// counted.
				m_AdjustTransactions = new Dictionary<uint, TransactionData>();

				_Messages.TransactionFinished -= m_TransactionHandler;
				_Messages.TransactionFinished += m_TransactionHandler;
				_Messages.ErrorOccured -= m_ErrorOccuredHandler;
				_Messages.ErrorOccured += m_ErrorOccuredHandler;

				IsCurrentlyAdjusting = true;

				_Messages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.AdjustDepth, TemporaryMessageEventArgs.Status.BeforeExecute);

				if (AdjustAbortState != AbortState.NotAborted)
				{
					return Result.CanceledByUser;
				}

				// The previous vacuum state is captured here and restored only on the path that
				// gets through synchronizeMachine.
				ExhaustState _PreviousVacuumState = m_Pritalio.VacuumCleaner.CurrentState;
				Result _VacuumResult = switchVacuumToAdjustingState();
				// Undefined is accepted alongside NoError as a non-failing vacuum result.
				if (_VacuumResult != Result.NoError && _VacuumResult != Result.Undefined)
				{
					aResult = _VacuumResult;
					return _VacuumResult;
				}

				if (AdjustAbortState != AbortState.NotAborted)
				{
					return Result.CanceledByUser;
				}

				double _BaseHeightToDropTool_mm;
				double _ZLevelToDrop_mm;
				// Both out values start at -1, so a negative value is treated as failure even when
				// the move reports NoError.
				aResult = MoveToDropPosition(theDistance_mm, out _BaseHeightToDropTool_mm, out _ZLevelToDrop_mm);
				if (aResult != Result.NoError || _BaseHeightToDropTool_mm < 0 || _ZLevelToDrop_mm < 0)
				{
					if (aResult == Result.NoError)
					{
						aResult = Result.DepthAdjustingFailed;
					}
					return aResult;
				}

				// The lay-down level is the block height minus the extra pick-up offset, and it
				// must not be below the drop level. Example: block 30 and offset 0.6 give 29.4,
				// which is accepted for a drop level of 25.
				double _ZLevelToLayDown_mm = MillingDepthComponent.BlockHeight - theAdditionalPickUpOffset_mm;
				if (_ZLevelToLayDown_mm < _ZLevelToDrop_mm)
				{
					return Result.ValueOutOfRange;
				}

				if (HasAdjustingBeenAborted)
				{
					return Result.CanceledByUser;
				}

				// Open clamp to drop the tool
				_ToolController.SetTransactionId("ADJUST_TRANSACTION_1", m_DictionaryLocker, m_AdjustTransactions);
				// Each machine command is preceded by SetTransactionId with its own tag plus the
				// shared dictionary and lock, so the command's transaction is tracked and
				// synchronizeMachine can wait for it.
				aResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open, false, true);
				if (aResult != Result.NoError)
				{
					return aResult;
				}

				// Settings hold seconds, so the value is converted to milliseconds; 0.25 s becomes
				// 250 ms.
				if (MillingDepthComponent.WaitingAfterDropping_Sec > 0)
				{
					Thread.Sleep((int)(1000 * MillingDepthComponent.WaitingAfterDropping_Sec));
				}

				// Z velocity is limited only for the lay-down move. The previous value is kept in
				// the ref parameter so the finally block can restore it if the move fails; after
				// restoring here it is reset to -1, the caller's initial value.
				SettingSynchronization.limitVelocityForDepthAdjusting(m_Pritalio, out aPreviousVelocityZ_mm_s);

				_ToolController.SetTransactionId("ADJUST_TRANSACTION_2", m_DictionaryLocker, m_AdjustTransactions);
				aResult = m_Pritalio.ZAxis.MoveAbsZ(_ZLevelToLayDown_mm);
				if (aResult != Result.NoError)
				{
					return aResult;
				}

				SettingSynchronization.restoreVelocity(m_Pritalio, -1, aPreviousVelocityZ_mm_s);
				aPreviousVelocityZ_mm_s = -1;

				// Close clamp
				_ToolController.SetTransactionId("ADJUST_TRANSACTION_3", m_DictionaryLocker, m_AdjustTransactions);
				aResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Closed, false, true);
				if (aResult != Result.NoError)
				{
					return aResult;
				}

				// Waits for all tagged moves and clamp actions to finish before the resulting
				// height is trusted.
				aResult = synchronizeMachine();
				if (aResult != Result.NoError)
				{
					return aResult;
				}

				m_Pritalio.VacuumCleaner.SetVacuumStatus(_PreviousVacuumState);

				// Adjusted height is the lay-down level minus the drop base height minus the
				// laying-down offset, then minus either the drilling-tool offset or the upward
				// offset. Example: 29.4 − 20 − 0.2 − 0.1 gives 9.1.
				double _AdjustedHeight_mm = _ZLevelToLayDown_mm - _BaseHeightToDropTool_mm - MillingDepthComponent.OffsetLayingDownTool_mm;

				// The drilling-tool offset applies only when an extra pick-up offset above 0.001
				// was used and the pen's tool is not a short milling tool.
				if (theAdditionalPickUpOffset_mm > 0.001 && !m_Pritalio.Pen.CurrentToolType.IsShortMillingTool())
				{
					_AdjustedHeight_mm -= MillingDepthComponent.AdditionalOffsetDrillingTools_mm;
				}
				else
				{
					_AdjustedHeight_mm -= MillingDepthComponent.OffsetUpwardMovingWhenClosingClamp_mm;
				}

				// The last used distance recorded here is what adjustAtDistance later compares
				// against to decide whether a new run is needed.
				_ToolController.ActiveToolAdjustedHeight = _AdjustedHeight_mm;
				_ToolController.LastUsedDistanceForMillingDepthAdjustment_mm = theDistance_mm;
				_ToolController.LastUsedToolOffsetOnRamp_mm = _ToolController.ActiveToolOffsetOnRamp_mm;
				_ToolController.ToolExchangeState = ToolExchangeState.SAFE;
				_ToolController.ToolExchange.SaveRestoreConfig();

				if (HasAdjustingBeenAborted)
				{
					return Result.CanceledByUser;
				}

				// Lifts Z to 0 only after the results are stored, so an abort detected just before
				// still leaves the recorded height in place.
				aResult = m_Pritalio.ZAxis.MoveAbsZ(0);
				if (aResult != Result.NoError)
				{
					return aResult;
				}

				// Counts successful ramp adjustments in the lifetime data; the settings are not
				// saved here.
				if (m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.LifeTimeData != null)
				{
					m_Pritalio.PritalioSettings.LifeTimeData.ToolAdjustmentsOnRamp++;
				}
			}
			finally
			{
				_Messages.TransactionFinished -= m_TransactionHandler;
				_Messages.ErrorOccured -= m_ErrorOccuredHandler;
				SettingSynchronization.restoreVelocity(m_Pritalio, -1, aPreviousVelocityZ_mm_s);
				m_Pritalio.ProcessingMode = aCurrentMode;

				// Reports failure or success through the temporary-message event based on aResult,
				// which holds the last step's result.
				if (aResult != Result.NoError)
				{
					_Messages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.AdjustDepth, TemporaryMessageEventArgs.Status.ExecutionFailed);
				}
				else
				{
					_Messages.ExecuteTemporaryMessageNeeded(this, TemporaryMessageEventArgs.Type.AdjustDepth, TemporaryMessageEventArgs.Status.AfterExecute);
				}

				IsCurrentlyAdjusting = false;
			}

			return Result.NoError;
		}

		/// <summary>
		/// The vacuum is forced off for the adjustment; executeAdjusting remembers and restores the
		/// previous state.
		/// </summary>
		private Result switchVacuumToAdjustingState()
		{
			Result _Result = m_Pritalio.VacuumCleaner.ForceSwitchOff();
			return _Result;
		}

		/// <summary>
		/// Interpolates X, Y and the pick height linearly between the highest ramp point (distance
		/// 0) and the lowest (distance equal to the ramp length). Example: highest X 100, lowest X
		/// 160, length 60 and distance 15 give X = 115; pick heights 0 and 2 give 0.5. The order is
		/// spindle stop, Z to 0, XY move, then the drop height.
		/// </summary>
		internal Result MoveToDropPosition(double theDistance_mm, out double theBaseHeightToDropTool_mm, out double theZLevel_mm)
		{
			theBaseHeightToDropTool_mm = -1;
			theZLevel_mm = -1;

			//determine xy drop position
			Point2D _DropPositionXY = new Point2D();
			_DropPositionXY.X = MillingDepthComponent.HighestPositionX + theDistance_mm / MillingDepthComponent.LengthOfAdjustingRamp * (MillingDepthComponent.LowestPositionX - MillingDepthComponent.HighestPositionX);
			_DropPositionXY.Y = MillingDepthComponent.HighestPositionY + theDistance_mm / MillingDepthComponent.LengthOfAdjustingRamp * (MillingDepthComponent.LowestPositionY - MillingDepthComponent.HighestPositionY);

			double _ModifiedDistance_mm = MillingDepthComponent.HighestPositionPickHeight_mm + theDistance_mm / MillingDepthComponent.LengthOfAdjustingRamp * (MillingDepthComponent.LowestPositionPickHeight_mm - MillingDepthComponent.HighestPositionPickHeight_mm);

			PritalioController _ControllerAccess = m_Pritalio;

			Result _Result = _ControllerAccess.SpindleMotor.SetRotation(0L);
			if (_Result != Result.NoError)
			{
				return _Result;
			}

			m_Pritalio.ToolController.SetTransactionId("ADJUST_TRANSACTION_4", m_DictionaryLocker, m_AdjustTransactions);
			_Result = _ControllerAccess.ZAxis.MoveAbsZ(0);
			if (_Result != Result.NoError)
			{
				return _Result;
			}

			m_Pritalio.ToolController.SetTransactionId("ADJUST_TRANSACTION_5", m_DictionaryLocker, m_AdjustTransactions);
			_Result = _ControllerAccess.Movement.MoveAbs(_DropPositionXY.X, _DropPositionXY.Y, true);
			if (_Result != Result.NoError)
			{
				return _Result;
			}

			_Result = MoveToDropHeight(_ModifiedDistance_mm, out theBaseHeightToDropTool_mm, out theZLevel_mm);
			if (_Result != Result.NoError)
			{
				return _Result;
			}

			return Result.NoError;
		}

		/// <summary>
		/// Move the Z-Axis to the calculated drop position.
		/// </summary>
		internal Result MoveToDropHeight(double theDepth_mm, out double theBaseHeightToDropTool_mm, out double theZLevelToDrop_mm)
		{
			// The drop level is DropHeight plus the interpolated pick height. For long tools it is
			// lowered by 2 and then raised by a pick-up offset chosen by whether the tool is a
			// reference-hole drill and whether long-tool adjustment is enabled. Example: drop
			// height 20, pick height 0.5 and offset 1.0 for a long tool give 19.5.
			theBaseHeightToDropTool_mm = MillingDepthComponent.DropHeight;

			theZLevelToDrop_mm = theBaseHeightToDropTool_mm + theDepth_mm;

			PritalioToolType _PenToolType = m_Pritalio.Pen.CurrentToolType;
			if (_PenToolType.IsLongTool())
			{
				theZLevelToDrop_mm = theZLevelToDrop_mm - 2;

				if (_PenToolType == PritalioToolType.REFHOLEDRILLING)
				{
					if (m_Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
					{
						theZLevelToDrop_mm += m_Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
					}
					else
					{
						theZLevelToDrop_mm += m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForRefHole_mm;
					}
				}
				else
				{
					if (m_Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
					{
						theZLevelToDrop_mm += m_Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
					}
					else
					{
						theZLevelToDrop_mm += m_Pritalio.PritalioSettings.ToolExchangePickUpOffsetForDrillingTools_mm;
					}
				}
			}

			m_Pritalio.ToolController.SetTransactionId("ADJUST_TRANSACTION_6", m_DictionaryLocker, m_AdjustTransactions);

			return m_Pritalio.ZAxis.MoveAbsZ(theZLevelToDrop_mm);
		}

		#endregion

		#region calculateAdjustAreaHeight

		/// <summary>
		/// Milling tools use the cylindrical calibration when it is well defined, otherwise the 90°
		/// calibration when both of its depths are positive. Everything else, including every
		/// non-milling tool, uses the ramp pick-height model. Only the ramp model range-checks its
		/// input, so callers must check the resulting distance.
		/// </summary>
		private bool CalculateDepthAdjustingPosition(double thePickHeight, bool isMillingTool, ref double theDistance_mm)
		{
			if (MillingDepthComponent == null)
			{
				return false;
			}

			if (isMillingTool)
			{
				if (MillingDepthComponent.IsDepthWellDefined)
				{
					return calculateFromCylindrical(thePickHeight, ref theDistance_mm);
				}

				if (MillingDepthComponent.MillingDepthLowest_90_deg_mm > 0 && MillingDepthComponent.MillingDepthUpper_90_deg_mm > 0)
				{
					return calculateFrom90deg(thePickHeight, ref theDistance_mm);
				}
			}

			return calculateFromRampDepth(thePickHeight, ref theDistance_mm);
		}

		private bool calculateFrom90deg(double thePickHeight, ref double theDistance_mm)
		{
			return interpolateDistanceForDepthAdjustment(thePickHeight,
				MillingDepthComponent.DistanceUpperCalibrationPoint_90deg_mm,
				MillingDepthComponent.MillingDepthUpper_90_deg_mm,
				MillingDepthComponent.DistanceLowerCalibrationPoint_90deg_mm,
				MillingDepthComponent.MillingDepthLowest_90_deg_mm,
				ref theDistance_mm);
		}

		/// <summary>
		/// Linear interpolation through two calibration points of distance and depth. Example:
		/// upper (10 mm, 0.2) and lower (50 mm, 1.0) with pick height 0.6 give a fraction of 0.5
		/// and a distance of 30. Values outside the points are extrapolated.
		/// </summary>
		private bool interpolateDistanceForDepthAdjustment(double thePickHeight,
			double theDistanceUpper_mm,
			double theDepthUpper_mm,
			double theDistanceLower_mm,
			double theDepthLower_mm,
			ref double theDistance_mm)
		{
			try
			{
				double _HeightFraction = (thePickHeight - theDepthUpper_mm) / (theDepthLower_mm - theDepthUpper_mm);

				theDistance_mm = theDistanceUpper_mm + _HeightFraction * (theDistanceLower_mm - theDistanceUpper_mm);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private bool calculateFromCylindrical(double thePickHeight, ref double theDistance_mm)
		{
			return interpolateDistanceForDepthAdjustment(thePickHeight,
				MillingDepthComponent.DistanceUpperPoint_Depth_mm,
				MillingDepthComponent.DepthUpperPoint_mm,
				MillingDepthComponent.DistanceLowerPoint_Depth_mm,
				MillingDepthComponent.DepthLowerPoint_mm, ref theDistance_mm);
		}

		/// <summary>
		/// Adds the upward offset, then requires the result to be positive and between the highest
		/// and lowest pick heights, with a frame of at least 0.00001. It maps proportionally onto
		/// the ramp. Example: heights 0 and 2, length 60, pick 0.9 plus offset 0.1 give 1.0, which
		/// maps to 30.
		/// </summary>
		private bool calculateFromRampDepth(double thePickHeight, ref double theDistance_mm)
		{
			double _PickHeight = thePickHeight + MillingDepthComponent.OffsetUpwardMovingWhenClosingClamp_mm;

			if (_PickHeight > MillingDepthComponent.LowestPositionPickHeight_mm)
			{
				return false;
			}

			if (_PickHeight < MillingDepthComponent.HighestPositionPickHeight_mm)
			{
				return false;
			}

			if (_PickHeight <= 0)
			{
				return false;
			}

			double _InterpolationFrameWidth = MillingDepthComponent.LowestPositionPickHeight_mm -
											  MillingDepthComponent.HighestPositionPickHeight_mm;

			if (_InterpolationFrameWidth < 0.00001)
			{
				return false;
			}

			double _DistanceFraction = (_PickHeight - MillingDepthComponent.HighestPositionPickHeight_mm) /
									   _InterpolationFrameWidth;

			theDistance_mm = _DistanceFraction * MillingDepthComponent.LengthOfAdjustingRamp;

			return true;
		}
		#endregion

		/// <summary>
		/// Like the config dialog, but it requires existing settings, shows the form without an
		/// owner and always snapshots the current calibration for revert on cancel.
		/// </summary>
		public override Result ShowTeachingDialog()
		{
			if (isCurrentlyShowingTeaching || MillingDepthComponent == null || isCurrentlyShowingConfig)
			{
				return Result.NoError;
			}

			isCurrentlyShowingTeaching = true;

			PritalioSettings_AdjusterRamp.DeepCopy(MillingDepthComponent, out m_PreviousComponent);

			MillingDepthAdjusterTeachingForm _Form = new MillingDepthAdjusterTeachingForm(m_Pritalio.ToolController,
																						  MillingDepthComponent);
			_Form.FormClosing += new FormClosingEventHandler(TeachingForm_FormClosing);
			_Form.Show();
			_Form.Activate();

			return Result.NoError;
		}

		/// <summary>
		/// Same revert-or-save rule as the config dialog, but no dialog-closed event is raised.
		/// </summary>
		private void TeachingForm_FormClosing(object theSender, FormClosingEventArgs theEventArgs)
		{
			MillingDepthAdjusterTeachingForm _Form = theSender as MillingDepthAdjusterTeachingForm;
			if (_Form == null)
			{
				return;
			}

			isCurrentlyShowingTeaching = false;

			if (_Form.DialogResult != DialogResult.OK)
			{
				MillingDepthComponent = m_PreviousComponent;
			}
			else
			{
				m_Pritalio.PritalioSettings.SaveSettings();
			}

			m_PreviousComponent = null;
		}

		#region width adjustment

		/// <summary>
		/// Long and non-milling tools are rejected. The tool angle is stored even when a
		/// non-positive width makes the call return NoError without moving. On success the width is
		/// recorded and the depth record is cleared.
		/// </summary>
		public override Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation)
		{
			ToolController _ToolController = m_Pritalio.ToolController;
			PritalioToolType _ToolTypeToAdjust = PritalioToolType.UNKNOWN;

			if (_ToolController.GetCurrentToolType(ref _ToolTypeToAdjust) == Result.NoError)
			{
				if (_ToolTypeToAdjust.IsLongTool())
				{
					return Result.CommandNotAllowed;
				}

				if (!_ToolTypeToAdjust.IsMillingTool())
				{
					return Result.CommandNotAllowed;
				}

				if (_ToolTypeToAdjust == PritalioToolType.NONE)
				{
					return Result.NoError;
				}
			}

			setCurrentToolAngle(theToolAngle_deg);

			if (theMillingWidth_mm <= 0)
			{
				return Result.NoError;
			}

			double _AdjustingPosition_mm;
			Result calculateResult = calculateAdjustDistanceForWidth(theMillingWidth_mm, theToolAngle_deg,
																	 out _AdjustingPosition_mm);

			if (calculateResult != Result.NoError)
			{
				return calculateResult;
			}

			Result _Result = AdjustAtDistance(_AdjustingPosition_mm, theForceOperation);

			if (_Result == Result.NoError)
			{
				_ToolController.CurrentAdjustedWidthValue_mm = theMillingWidth_mm;
				_ToolController.CurrentAdjustedDepthValue_mm = -1;
			}

			if (_Result == Result.NoError && AdjustAbortState != AbortState.NotAborted)
			{
				_Result = Result.CanceledByUser;
			}

			return _Result;
		}

		/// <summary>
		/// Runs the calibration's validity check, then fetches the widths at both ramp ends for the
		/// angle. The requested width must lie between them and the ends must differ by at least
		/// 0.001. A cylindrical tool derived from the 90° calibration skips this check and ignores
		/// the requested width. The result is range-checked against the ramp.
		/// </summary>
		private Result calculateAdjustDistanceForWidth(double theMillingWidth_mm,
														double theToolAngle_deg,
														out double theDistance_mm)
		{
			double _Width_High, _Width_Low;
			EventsAndMessages _Messages = m_Pritalio.EventsAndMessages;

			MillingDepthComponent.checkValidity();

			if (!MillingDepthComponent.widthAtBorderPositions(theToolAngle_deg, out _Width_High, out _Width_Low))
			{
				_Messages.ShowError(m_Pritalio.InvokableForm, TranslationWrapper.tr("ADJUST_MESSAGE_1", this));
				theDistance_mm = -1;
				return Result.AdjustingDataNotAvailable;
			}

			// An Angle180 tool with DeriveCylindricalFrom90deg set is positioned using the 90°
			// calibration instead of a width interpolation.
			bool _IsCylindricalFrom90deg = m_Pritalio.ToolController.CurrentToolAngle == ToolShapeType.Angle180 &&
										   MillingDepthComponent.DeriveCylindricalFrom90deg;

			if (!_IsCylindricalFrom90deg &&
				(theMillingWidth_mm < _Width_High ||
				 theMillingWidth_mm > _Width_Low ||
				 Math.Abs(_Width_High - _Width_Low) < 0.001))
			{
				_Messages.ShowError(m_Pritalio.InvokableForm, TranslationWrapper.tr("ADJUST_MESSAGE_2", this));
				theDistance_mm = -1;
				return Result.AdjustingDataNotAvailable;
			}

			if (_IsCylindricalFrom90deg)
			{
				theDistance_mm = calculateDistanceForEndMillFrom90deg(_Width_High, _Width_Low);
			}
			else
			{
				theDistance_mm = calculateWidthAdjustingPosition(theMillingWidth_mm, _Width_High, _Width_Low);
			}

			if (theDistance_mm < 0 || theDistance_mm > MillingDepthComponent.LengthOfAdjustingRamp)
			{
				return Result.ValueOutOfRange;
			}

			return Result.NoError;
		}

		/// <summary>Calculate adjusting distance for the endmill from 90 deg</summary>
		/// <param name="the90degToolWidth_High_mm"></param>
		/// <param name="the90degToolWidth_Low_mm"></param>
		private double calculateDistanceForEndMillFrom90deg(double the90degToolWidth_High_mm,
		                                                    double the90degToolWidth_Low_mm)
		{
			// Uses the configured equivalent width through the 90° width interpolation when one is
			// specified. Otherwise it uses the lower 90° calibration distance plus the copper and
			// tool corrections. Either way it then adds the inclusion factor times the current
			// parameter set's radius when a tool is loaded.
			double _ReturnValue;
			if (MillingDepthComponent.DeriveCylindricalTo90degWidthEquivalent_mmSpecified)
			{
				// Equivalent width taken from settings
				_ReturnValue =
					calculateWidthAdjustingPosition(MillingDepthComponent.DeriveCylindricalFrom90degWidthEquivalent_mm, the90degToolWidth_High_mm,
					                                the90degToolWidth_Low_mm);
			}
			else
			{
				_ReturnValue = MillingDepthComponent.DistanceLowerCalibrationPoint_90deg_mm;
				addCopperThicknessCorrection(ref _ReturnValue);
				addToolCompensation(ref _ReturnValue);
			}

			ToolInstance _CurrentTool = m_Pritalio.ToolController.CurrentlyLoadedTool;
			if (_CurrentTool != null)
			{
				_ReturnValue += MillingDepthComponent.DeriveCylindrical_FactorForDiameterInclusion * 0.5 *
				                _CurrentTool.CurrentToolTask.CurrentParameterSet.Diameter;
			}

			return _ReturnValue;
		}

		/// <summary>
		/// Maps the width proportionally between the two end widths, then adds the end-mill offset,
		/// copper correction and tool compensation. Example: widths 0.2 and 0.5, request 0.35 and
		/// length 60 give a ratio of 0.5 and a distance of 30 before corrections.
		/// </summary>
		private double calculateWidthAdjustingPosition(double theMillingWidth_mm,
			double aCurrentToolWidth_High_mm,
			double aCurrentToolWidth_Low_mm)
		{
			double _Ratio = (theMillingWidth_mm - aCurrentToolWidth_High_mm) / (aCurrentToolWidth_Low_mm - aCurrentToolWidth_High_mm);
			double _ReturnValue;
			_ReturnValue = _Ratio * MillingDepthComponent.LengthOfAdjustingRamp;

			_ReturnValue += offsetForEndMills();
			addCopperThicknessCorrection(ref _ReturnValue);
			addToolCompensation(ref _ReturnValue);

			return _ReturnValue;
		}

		/// <summary>
		/// Non-zero only with DeriveCylindricalFrom90deg and an end mill or roughing mill loaded.
		/// Example: DepthBelowCopper 0.045 gives −(0.055 / 0.011) = −5.0.
		/// </summary>
		private double offsetForEndMills()
		{
			double _ret = 0.0;
			ToolType _ToolType = m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type;

			if (!MillingDepthComponent.DeriveCylindricalFrom90deg)
			{
				return _ret;
			}

			if (_ToolType == ToolType.EndMill || _ToolType == ToolType.RoughingMill)
			{
				_ret = -((0.1 - MillingDepthComponent.DepthBelowCopper) / 0.011);
			}

			return _ret;
		}

		/// <summary>
		/// Adds the active tool's ramp offset; IsOffsetOnRampForWidthPossible temporarily swaps
		/// this value to test a candidate.
		/// </summary>
		private void addToolCompensation(ref double aDistance_mm)
		{
			aDistance_mm += m_Pritalio.ToolController.ActiveToolOffsetOnRamp_mm;
		}

		private void addCopperThicknessCorrection(ref double theDistance_mm)
		{
			if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
			{
				return;
			}

			// Applies only when the material surface thickness is specified, a teaching thickness
			// is set and the pick heights form a rising frame. Example: actual 0.035, teaching
			// 0.018, heights 0 to 2 and length 60 add 0.017 / 2 × 60 = 0.51.
			if (m_Pritalio.PritalioSettings.Material.SurfaceThickness_mmSpecified &&
				MillingDepthComponent.TeachingCopperThickness_mm > 0 &&
				MillingDepthComponent.LowestPositionPickHeight_mm > MillingDepthComponent.HighestPositionPickHeight_mm)
			{
				double newDistanceWithCopperThicknessCorrection = (m_Pritalio.PritalioSettings.Material.SurfaceThickness_mm - MillingDepthComponent.TeachingCopperThickness_mm) /
																  (MillingDepthComponent.LowestPositionPickHeight_mm - MillingDepthComponent.HighestPositionPickHeight_mm) *
																  MillingDepthComponent.LengthOfAdjustingRamp;

				theDistance_mm = theDistance_mm + newDistanceWithCopperThicknessCorrection;
			}
		}

		#endregion

		/// <summary>
		/// Chooses the calibration pair by tool shape; Angle180 falls back to the 90° pair when any
		/// value is negative. Other shapes show an error and keep -1, so the result is
		/// AdjustingDataInvalid. The offset is the distance-per-width slope times (wanted −
		/// measured). Example: distances 10 and 50 with widths 0.2 and 0.6 give a slope of 100;
		/// wanted 0.3 and measured 0.28 give 2.0 mm.
		/// </summary>
		public override Result CalculateToolCompensation(ToolShapeType theToolType, double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm)
		{
			double _WidthUpper_mm = -1;
			double _WidthLower_mm = -1;
			double _DistanceUpper_mm = -1;
			double _DistanceLower_mm = -1;

			theCompensationOffset_mm = 0;

			if (theToolType == ToolShapeType.Angle60)
			{
				_WidthLower_mm = MillingDepthComponent.MillingWidthLowest_60deg_mm;
				_WidthUpper_mm = MillingDepthComponent.MillingWidthUpper_60deg_mm;
				_DistanceLower_mm = MillingDepthComponent.DistanceLowerCalibrationPoint_60deg_mm;
				_DistanceUpper_mm = MillingDepthComponent.DistanceUpperCalibrationPoint_60deg_mm;
			}
			else if (theToolType == ToolShapeType.Angle90)
			{
				_WidthLower_mm = MillingDepthComponent.MillingWidthLowest_90deg_mm;
				_WidthUpper_mm = MillingDepthComponent.MillingWidthUpper_90deg_mm;
				_DistanceLower_mm = MillingDepthComponent.DistanceLowerCalibrationPoint_90deg_mm;
				_DistanceUpper_mm = MillingDepthComponent.DistanceUpperCalibrationPoint_90deg_mm;
			}
			else if (theToolType == ToolShapeType.Angle180)
			{
				_WidthLower_mm = MillingDepthComponent.DepthLowerPoint_mm;
				_WidthUpper_mm = MillingDepthComponent.DepthUpperPoint_mm;
				_DistanceLower_mm = MillingDepthComponent.DistanceLowerPoint_Depth_mm;
				_DistanceUpper_mm = MillingDepthComponent.DistanceUpperPoint_Depth_mm;

				if (_DistanceLower_mm < 0 || _DistanceUpper_mm < 0 || _WidthLower_mm < 0 || _WidthUpper_mm < 0)
				{
					// fall back to the 90 deg calibration
					_WidthLower_mm = MillingDepthComponent.MillingWidthLowest_90deg_mm;
					_WidthUpper_mm = MillingDepthComponent.MillingWidthUpper_90deg_mm;
					_DistanceLower_mm = MillingDepthComponent.DistanceLowerCalibrationPoint_90deg_mm;
					_DistanceUpper_mm = MillingDepthComponent.DistanceUpperCalibrationPoint_90deg_mm;
				}
			}
			else
			{
				m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm, TranslationWrapper.tr("ADJUST_MESSAGE_3", this));
			}

			if (_DistanceLower_mm < 0 || _DistanceUpper_mm < 0 || _WidthLower_mm < 0 || _WidthUpper_mm < 0)
			{
				return Result.AdjustingDataInvalid;
			}

			theCompensationOffset_mm = (_DistanceLower_mm - _DistanceUpper_mm) / (_WidthLower_mm - _WidthUpper_mm) *
									   (theWantedValue_mm - theMeasuredValue_mm);

			return Result.NoError;
		}

		/// <summary>
		/// Temporarily installs the candidate ramp offset and checks that the smallest and largest
		/// tool widths both map inside the ramp, restoring the previous offset in finally. Angle180
		/// tools check depths 0.1 and 1.2 through the depth calculation plus the diameter and
		/// compensation terms. Any exception yields false and DepthAdjustingFailed.
		/// </summary>
		public override Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, ToolInstance theTool, out bool theIsPossible)
		{
			double _ToolAngle_deg = convertToolShapeType(theTool.ToolClass.ShapeAngle);
			if (_ToolAngle_deg < 0)
			{
				theIsPossible = false;
				return Result.CommandNotAllowed;
			}

			ToolController _ToolController = m_Pritalio.ToolController;
			double _PreviousOffsetOnRamp_mm = _ToolController.ActiveToolOffsetOnRamp_mm;

			try
			{
				_ToolController.ActiveToolOffsetOnRamp_mm = theOffsetOnRamp_mm;

				// check the smallest width of the tool
				double _MinWidth_mm = theTool.ToolClass.DiameterMin;
				// A negative DiameterMin means no minimum is set, so the default parameter set's
				// diameter is used.
				if (_MinWidth_mm < 0)
				{
					_MinWidth_mm = theTool.ToolClass.DefaultParameterSet.Diameter;
				}

				double _Distance_mm;
				Result _MinResult;
				if (theTool.ToolClass.ShapeAngle == ToolShapeType.Angle180)
				{
					_Distance_mm = 0;
					_MinResult = CalculateDepthAdjustingPosition(0.1, true, ref _Distance_mm) ? Result.NoError : Result.ValueOutOfRange;

					// The diameter and compensation terms are added only to a positive distance,
					// so a failed or zero result is range-checked unchanged.
					if (_Distance_mm > 0 && theTool.ToolClass.DefaultParameterSet != null)
					{
						_Distance_mm += MillingDepthComponent.DeriveCylindrical_FactorForDiameterInclusion * 0.5 * theTool.ToolClass.DefaultParameterSet.Diameter;
						addToolCompensation(ref _Distance_mm);
					}
				}
				else
				{
					_MinResult = calculateAdjustDistanceForWidth(_MinWidth_mm, _ToolAngle_deg, out _Distance_mm);
				}

				if (_MinResult != Result.NoError || _Distance_mm < 0 || _Distance_mm > MillingDepthComponent.LengthOfAdjustingRamp)
				{
					theIsPossible = false;
					return _MinResult;
				}

				// check the largest width of the tool
				double _MaxWidth_mm = theTool.ToolClass.DiameterMax;
				// As for the minimum, a negative DiameterMax falls back to the default diameter.
				if (_MaxWidth_mm < 0)
				{
					_MaxWidth_mm = theTool.ToolClass.DefaultParameterSet.Diameter;
				}

				Result _MaxResult;
				if (theTool.ToolClass.ShapeAngle == ToolShapeType.Angle180)
				{
					_Distance_mm = 0;
					_MaxResult = CalculateDepthAdjustingPosition(1.2, true, ref _Distance_mm) ? Result.NoError : Result.ValueOutOfRange;

					if (_Distance_mm > 0 && theTool.ToolClass.DefaultParameterSet != null)
					{
						_Distance_mm += MillingDepthComponent.DeriveCylindrical_FactorForDiameterInclusion * 0.5 * theTool.ToolClass.DefaultParameterSet.Diameter;
						addToolCompensation(ref _Distance_mm);
					}
				}
				else
				{
					_MaxResult = calculateAdjustDistanceForWidth(_MaxWidth_mm, _ToolAngle_deg, out _Distance_mm);
				}

				if (_MaxResult != Result.NoError || _Distance_mm < 0 || _Distance_mm > MillingDepthComponent.LengthOfAdjustingRamp)
				{
					theIsPossible = false;
					return _MaxResult;
				}

				theIsPossible = true;
				return Result.NoError;
			}
			catch
			{
				theIsPossible = false;
				return Result.DepthAdjustingFailed;
			}
			finally
			{
				_ToolController.ActiveToolOffsetOnRamp_mm = _PreviousOffsetOnRamp_mm;
			}
		}
	}
}
