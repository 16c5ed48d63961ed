using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor
{
	/// <summary>
	/// Class library for stuff arround the pritalio consoles.
	/// </summary>
	public abstract class SpindleMotor
	{
		#region members and enumerations
		protected enum WarmUpState : int { Inactive = 0, Running = 1, Aborted = 2, Error = 3, Overridden = 4 };

		protected double m_WarmupTimeLeft_s;
		protected double m_CurrentTotalWarmupTime_s;
		protected double m_CurrentMotorRotation;
		protected double m_ExpectedMotorRotation;
		protected SwitchState m_PneumaticState;
		protected WarmUpState m_IsCurrentlyWarmingUp;

		protected PritalioController m_Pritalio;

		protected EventHandler<AbortExecutionEventArgs> m_AbortExecutionCalledHandler;
		protected EventHandler<ErrorEventArgs> m_ErrorOccuredHandler;
		private Profiler m_Profiler;
		#endregion

		#region construction and destruction
		/// <summary>
		/// constructior
		/// </summary>
		/// <param name="thePritalio">Reference to the pritalio instance</param>
		protected SpindleMotor(PritalioController thePritalio)
		{
			m_Profiler = new Profiler();
			m_Pritalio = thePritalio;
			m_CurrentMotorRotation = 0.0;
			m_ExpectedMotorRotation = 0.0;
			m_AbortExecutionCalledHandler = this.Pritalio_AbortExecutionCalled;
			m_ErrorOccuredHandler = this.EventsAndMessages_ErrorOccured;
			m_PneumaticState = SwitchState.Open;
		}
		#endregion

		#region public properties
		/// <summary>
		/// Returns the current rotation of the spindle motor [rpm]<br/>
		/// To poll the current rotation, take one of the overloaded GetRotation functions
		/// </summary>
		/// <returns>the current rotation of the motor</returns>
		public double CurrentMotorRotation
		{
			get
			{
				return m_CurrentMotorRotation;
			}
			internal set
			{
				m_CurrentMotorRotation = value;
			}
		}

		/// <summary>
		/// A negative switch-on wait is taken as undefined and replaced by the subclass default.
		/// </summary>
		protected void checkSpindleOnWaitDefined()
		{
			if (m_Pritalio != null
				&& m_Pritalio.PritalioSettings != null
				&& m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms < -0.001)
			{
				m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms = this.DefaultSpindleWaitOnTime_ms;
			}
		}

		/// <summary>
		/// Returns the expected motor rotation in [rpm].<br/>
		/// If the expected value is not set properly, the actual value is returned.
		/// </summary>
		/// <returns>the expected rotation if provided by the motor, else the actual rotation</returns>
		public double ExpectedMotorRotation
		{
			get
			{
				return m_ExpectedMotorRotation;
			}
		}

		/// <summary>
		/// Returns true while a warm-up of the spindle motor is in progress
		/// </summary>
		public bool IsCurrentlyWarmingUp
		{
			get
			{
				return m_IsCurrentlyWarmingUp != WarmUpState.Inactive;
			}
		}
		#endregion

		#region SpindleMotor EventsController
		protected abstract double DefaultSpindleWaitOnTime_ms
		{
			get;
		}

		#endregion
		#region abstract functions
		/// <summary>
		/// Switches the "airflow" or "vacuum" on or off
		/// </summary>
		/// <param name="theState">new state of the pressure (open == off !!)</param>
		/// <returns></returns>
		internal abstract Result SwitchPneumatic(SwitchState theState);

		/// <summary>
		/// executes the rotationchange, isSwitchPneumatic should only be false if the surface is not a tool-based surface!
		/// </summary>
		/// <param name="theRotation"></param>
		/// <param name="isSwitchPneumatic"></param>
		/// <returns></returns>
		protected abstract Result executeRotationChange(long theRotation, bool isSwitchPneumatic);

		#endregion

		internal SwitchState PneumaticState
		{
			get { return m_PneumaticState; }
		}
		#region AbortWarmUp
		/// <summary>
		/// Use this function to abort the warm-up process of the spindle motor.<br/>
		/// </summary>
		/// <returns>Result.SUCCESS, if the warm-up is sucessfully stopped</returns>
		public virtual Result AbortWarmUp()
		{
			// A warm-up that got at least half way through is marked overridden, so its progress
			// is saved and can be resumed; earlier aborts discard it. Example: total 600 s, left
			// 250 s gives overridden. A total of 0 or less never counts as overridden.
			bool isOverrideWarmUp = (m_WarmupTimeLeft_s <= 0.5 * m_CurrentTotalWarmupTime_s && m_CurrentTotalWarmupTime_s > 0);
			return AbortWarmUp(isOverrideWarmUp);
		}

		/// <summary>
		/// Stops the warm up process at the spot, handles all remaining time as if
		/// it was executed (when not OverrideWarmUp)<br/>
		/// </summary>
		/// <returns></returns>
		public virtual Result SkipWarmUp()
		{
			return this.AbortWarmUp();
		}

		/// <summary>
		/// Aborts the warm up by modifying the warm-up state<br/>
		/// Usually, this method is called when the machine experiences an error situation! Else call 
		/// also AbortWarmUp in case you simply need to cancel the warm-up process<br/>
		/// </summary>
		public Result AbortWarmUp(bool isOverrideWarmUp)
		{
			// Only a running warm-up changes state; an error state set by a fatal error is kept.
			if (m_IsCurrentlyWarmingUp == WarmUpState.Running)
			{
				if (isOverrideWarmUp)
				{
					m_IsCurrentlyWarmingUp = WarmUpState.Overridden;
				}
				else
				{
					m_IsCurrentlyWarmingUp = WarmUpState.Aborted;
				}
			}
			return Result.SUCCESS;
		}
		#endregion

		#region WarmUp
		public virtual Result WarmUp()
		{
			// No warm-up is done for this host. m_Pritalio is dereferenced here before the null
			// check below.
			if (m_Pritalio.Host == HostApplication.KADMASTER)
			{
				return Result.SUCCESS;
			}

			if (m_Pritalio == null
				|| m_Pritalio.NeedsSpindleWarmUp == false
				|| m_Pritalio.WarmUpNeededTime_h < 0.001)
			{
				return Result.SUCCESS;
			}

			// A negative time since switch-off is treated as unknown and set just above the needed
			// time, so the warm-up runs.
			if (m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastSwitchOff_h < 0)
			{
				m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastSwitchOff_h = m_Pritalio.WarmUpNeededTime_h + 0.001;
			}
			else if (m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastSwitchOff_h < m_Pritalio.WarmUpNeededTime_h)
			{
				return Result.SUCCESS;
			}

			// switch off vacuum to warm up process
			if (m_Pritalio.VacuumCleaner != null)
			{
				m_Pritalio.VacuumCleaner.ForceSwitchOff();
			}
			// The remaining time is set to a nonzero value before the state becomes Running;
			// executeWarmUp recomputes both totals.
			m_WarmupTimeLeft_s = 3600;
			m_IsCurrentlyWarmingUp = WarmUpState.Running;

			// Removing before adding keeps each handler attached exactly once, even if WarmUp is
			// entered again.
			m_Pritalio.AbortExecutionCalled -= m_AbortExecutionCalledHandler;
			m_Pritalio.AbortExecutionCalled += m_AbortExecutionCalledHandler;
			m_Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
			m_Pritalio.EventsAndMessages.ErrorOccured += m_ErrorOccuredHandler;

			try
			{
				// The warm-up runs on a pool thread while this thread keeps pumping Windows
				// messages, so the UI stays responsive and abort requests can be processed.
				System.Func<Result> del = this.executeWarmUp;
				IAsyncResult dummyVar = del.BeginInvoke(null, null);
				Result res;
				while (!dummyVar.IsCompleted)
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}

				res = del.EndInvoke(dummyVar);

				// A warm-up found inactive is treated as no warm-up needed, not as a failure.
				if (res == Result.ERROR_WARMUP_NOT_STARTED)
				{
					res = Result.SUCCESS;
				}

				if (res == Result.SUCCESS)
				{
					m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now;
				}

				// An overridden warm-up is reported as aborted to the caller, but its progress is
				// saved for a resume within 300 s.
				if (res == Result.WARMUP_OVERRIDDEN)
				{
					res = Result.ERROR_WARMUP_ABORTED;
					m_Pritalio.PritalioSettings.WarmUpInfo.LastWarmUpAbortionTime = DateTime.Now;
					m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTime_Total_s = m_CurrentTotalWarmupTime_s;
					m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTimeLeft_s = m_WarmupTimeLeft_s;
				}
				else
				{
					// Any other outcome clears the saved progress; the far-past date makes the
					// time since abortion large.
					m_Pritalio.PritalioSettings.WarmUpInfo.LastWarmUpAbortionTime = new DateTime(1582, 10, 6);
					m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTime_Total_s = -1;
					m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTimeLeft_s = -1;
				}

				m_WarmupTimeLeft_s = 0.0;
				m_CurrentTotalWarmupTime_s = -1;

				if (res == Result.ERROR_WARMUP_INTERRUPTED
					|| res == Result.ERROR_WARMUP_FAILED
					|| res == Result.ERROR_WARMUP_ABORTED
					|| res == Result.ERROR_SYNCHRONIZATION
					|| res == Result.ERROR_SPINDLE_SPINON_TIMEOUT)
				{
					// After a failed or aborted warm-up the spindle is switched off and the caller
					// waits up to 30 s for the rotation to reach 0.
					if (SwitchOff(false, true) == Result.SUCCESS
						&& m_Pritalio.SynchronizeMachine() == Result.SUCCESS)
					{
						DateTime aStartTime = DateTime.Now;
						while (this.CurrentMotorRotation > 0.0
							&& (DateTime.Now - aStartTime).TotalSeconds < 30.0)
						{
							Application.DoEvents();
							Thread.Sleep(10);
						}
					}
				}

				return res;
			}
			finally
			{
				m_Pritalio.AbortExecutionCalled -= m_AbortExecutionCalledHandler;
				m_Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
				// The state is always reset, so IsCurrentlyWarmingUp becomes false even after an
				// exception.
				m_IsCurrentlyWarmingUp = WarmUpState.Inactive;
			}
		}

		private void EventsAndMessages_ErrorOccured(object theSender, ErrorEventArgs theArgs)
		{
			// Only errors end a running warm-up; warnings leave it running.
			if (theArgs.ErrorType == ErrorEventArgs.ErrorTypes.Error
				&& m_IsCurrentlyWarmingUp == WarmUpState.Running)
			{
				m_IsCurrentlyWarmingUp = WarmUpState.Error;
			}
		}

		/// <summary>
		/// An AbortWarmUp to end the found errors.
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		private void Pritalio_AbortExecutionCalled(object theSender, AbortExecutionEventArgs theArgs)
		{
			this.AbortWarmUp();
		}

		/// <summary>
		/// default implementation of the warmup for spindle motor
		/// </summary>
		/// <returns></returns>
		protected virtual Result executeWarmUp()
		{
			List<KeyValuePair<double, double>> aWarmUpRamp;
			WarmUpArgs.WarmupTypes aType;
			TimeSpan aTimeSinceSwitchOff = DateTime.Now - m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime;
			// The initial ramp is used only when an initial warm-up time is configured and the
			// spindle has been off at least that long.
			if (m_Pritalio.InitialWarmUpNeededTime > new TimeSpan(0, 0, 0)
				&& aTimeSinceSwitchOff >= m_Pritalio.InitialWarmUpNeededTime)
			{
				aType = WarmUpArgs.WarmupTypes.SpindleInitial;
				aWarmUpRamp = m_Pritalio.InitialWarmUpDescription;
			}
			else
			{
				aType = WarmUpArgs.WarmupTypes.Spindle;
				aWarmUpRamp = m_Pritalio.WarmUpDescription;
			}

			if (aWarmUpRamp == null)
			{
				return Result.ERROR_WARMUP_NO_DESCRIPTION;
			}

			// The ramp is copied so the caller's description is not altered while it runs.
			List<KeyValuePair<double, double>> aPrependanceRamp = new List<KeyValuePair<double, double>>();
			foreach(var aRampStep in aWarmUpRamp)
			{
				aPrependanceRamp.Add(new KeyValuePair<double, double>(aRampStep.Key, aRampStep.Value));
			}

			return executeWarmUp(aPrependanceRamp, aType);
		}

		protected virtual Result executeWarmUp(List<KeyValuePair<double, double>> theWarmUpRamp, GALDELIO.Pritalio.Machines.StateControlling.Messages.WarmUpArgs.WarmupTypes theType)
		{
			//measurements show a special warm-up neccessity after problems during operation
			if (m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastAbortion_s <= 300)
			{
				m_CurrentTotalWarmupTime_s = m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTime_Total_s;
				m_WarmupTimeLeft_s = m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTimeLeft_s;
			}
			else
			{
				m_CurrentTotalWarmupTime_s = 0.0;
				foreach (KeyValuePair<double, double> aRampStep in theWarmUpRamp)
				{
					// Ramp keys are step durations in seconds and values are rotation fractions;
					// the total is the sum of all keys.
					m_CurrentTotalWarmupTime_s += aRampStep.Key;
				}
				m_WarmupTimeLeft_s = m_CurrentTotalWarmupTime_s;
			}

			double aRunningTime = 0;
			double aContinuousRunningTime = 0;
			DateTime aNow;
			aNow = new DateTime(1582, 10, 6);
			WarmUpArgs.WarmupTypes aWarmUpType = theType;
			Action fireWarmUpChangedHandler = null;

			System.Action fireWarmUpChanged = new Action(delegate
				{
					m_Pritalio.EventsAndMessages.fireWarmingUp(m_WarmupTimeLeft_s, m_CurrentTotalWarmupTime_s, -1, aWarmUpType);
				});

			fireWarmUpChanged.BeginInvoke(null, null);
			try
			{
				foreach (KeyValuePair<double, double> aRampStep in theWarmUpRamp)
				{
					// A step is skipped whole when the total minus the time already run minus this
					// step still exceeds the time left, i.e. the step lies entirely in the part
					// already completed by an earlier, overridden warm-up. Example: total 600 s,
					// left 300 s, steps of 200 s each: the first step is skipped (600-0-200 = 400
					// > 300), the second is run partly.
					if (m_CurrentTotalWarmupTime_s - (aRunningTime) - aRampStep.Key > m_WarmupTimeLeft_s)
					{
						aRunningTime += aRampStep.Key;
						aContinuousRunningTime += aRampStep.Key;
						continue;
					}

					Result res = this.checkWarmUpState();
					if (res != Result.SUCCESS)
					{
						return res;
					}

					TimeSpan aSpan = new TimeSpan(0, 0, 0);
					// For the step in which the resumed warm-up restarts, aSpan is the already
					// completed part of it. With the example above, 600 - 200 - 300 = 100 s of the
					// second step count as done, so only 100 s of it remain.
					if ((m_CurrentTotalWarmupTime_s - (aRunningTime)) > m_WarmupTimeLeft_s)
					{
						aSpan = TimeSpan.FromSeconds(m_CurrentTotalWarmupTime_s - aRunningTime - m_WarmupTimeLeft_s);
					}

					ProcessingMode saveModeMode = m_Pritalio.ProcessingMode;
					// setRotation is issued in BDMASTER mode so the call does not block this
					// worker; the previous mode is restored after the spin-on wait.
					m_Pritalio.ProcessingMode = ProcessingMode.BDMASTER;

					// Ramp values are fractions of the maximum rotation, e.g. 0.5 with 40000 rpm
					// gives 20000 rpm. isWarmUpState is true here so setRotation does not start
					// WarmUp again recursively.
					Result errorcode = setRotation((long)(aRampStep.Value * m_Pritalio.PritalioSettings.MaxRotation_rpm), false, true, false);
					if (errorcode != Result.SUCCESS)
					{
						m_Pritalio.ProcessingMode = saveModeMode;
						return errorcode;
					}
					DateTime aStartTime = DateTime.Now;
					// The spindle must report a positive rotation before a step's time starts
					// counting; 30 s without rotation ends the warm-up with a spin-on timeout.
					while (m_CurrentMotorRotation <= 0.0)
					{
						Application.DoEvents();
						Thread.Sleep(10);
						if ((DateTime.Now - aStartTime).TotalSeconds > 30)
						{
							m_Pritalio.ProcessingMode = saveModeMode;
							return Result.ERROR_SPINDLE_SPINON_TIMEOUT;
						}
					}
					// The start time is reset only while no step has been run since the last
					// skipped one, so a resumed ramp measures from the moment the spindle actually
					// turned.
					if (aRunningTime - aContinuousRunningTime <= 0.001)
					{
						aStartTime = DateTime.Now;
					}
					// In case of the total time being different to the time consumed, add time to the overall time
					// this way, the process will not be canceled, when the above if-statement is implemented (the one
					// with (m_CurrentTotalWarmupTime_s - aRunningTime - aRampStep.Key > m_WarmupTimeLeft_s)
					aStartTime -= aSpan;
					m_Pritalio.ProcessingMode = saveModeMode;

					while ((DateTime.Now - aStartTime).TotalSeconds < aRampStep.Key)
					{
						res = this.checkWarmUpState();
						if (res != Result.SUCCESS)
						{
							return res;
						}

						// Progress is reported at most every 20 s. aNow starts at a date far in
						// the past so the first pass always reports.
						if ((DateTime.Now - aNow) > new TimeSpan(0, 0, 20))
						{
							// Time left = total - completed steps - elapsed time in the current
							// step, e.g. 600 - 200 - 50 = 350 s.
							this.m_WarmupTimeLeft_s = this.m_CurrentTotalWarmupTime_s - aRunningTime - ((DateTime.Now - aStartTime).TotalSeconds);
							if (fireWarmUpChangedHandler == null)
							{
								fireWarmUpChangedHandler = new Action(delegate
								{
									m_Pritalio.EventsAndMessages.fireWarmingUp(m_WarmupTimeLeft_s, m_CurrentTotalWarmupTime_s, -1, aWarmUpType);
								});
							}
							fireWarmUpChangedHandler.BeginInvoke(null, null);
							aNow = DateTime.Now;
						}

						Application.DoEvents();
						Thread.Sleep(100);
					}
					aRunningTime += aRampStep.Key;
				}

				// A large value marks that no recent abortion exists, so the next warm-up runs the
				// full ramp.
				m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastAbortion_s = 9999;
				return Result.SUCCESS;

			}
			catch (Exception anException)
			{
				m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, anException, Resources.CommandSpindleWarmUpError);

				// Any exception is shown to the user and mapped to a synchronization error so the
				// caller switches the spindle off.
				return Result.ERROR_SYNCHRONIZATION;
			}
			finally
			{
				// The final report with -1 as time left signals the end of the warm-up, whatever
				// the outcome.
				Action action = new Action(delegate
				{
					m_Pritalio.EventsAndMessages.fireWarmingUp(-1, m_CurrentTotalWarmupTime_s, -1, aWarmUpType);
				});
				action.BeginInvoke(null, null);
			}
		}

		protected Result checkWarmUpState()
		{
			switch (m_IsCurrentlyWarmingUp)
			{
				case WarmUpState.Inactive:
					return Result.ERROR_WARMUP_NOT_STARTED;
				case WarmUpState.Aborted:
					return Result.ERROR_WARMUP_ABORTED;
				case WarmUpState.Error:
					return Result.ERROR_WARMUP_FAILED;
				case WarmUpState.Running:
					return Result.SUCCESS;
				case WarmUpState.Overridden:
					return Result.WARMUP_OVERRIDDEN;
				default:
					return Result.ERROR_WARMUP_ABORTED;
			}
		}
		#endregion

		#region SetRotation
		/// <summary>
		/// Sets the rotation to the desired value<br/>
		/// Error events will be fired if neccessary<br/>
		/// Result != Result.SUCCESS indicates an error<br/>
		/// Attention: Setting the rotation simutaneously to 0 and another value 
		///		is considered a warm-up! Therefore, the tool may fail if you don on't
		///		know, what you are doing (not necessarily dangerous)...
		/// </summary>
		/// <param name="theRotation">the desired rotation of the spindle in [rpm]</param>
		/// <returns>Result.SUCCESS if everything is OK, else an error code is provided. To have an idea
		/// which error occured, you can have a look at the Pritalio.DeviceClient.Communication.Result docs</returns>
		public Result SetRotation(long theRotation)
		{
			return this.SetRotation(theRotation, true, true);
		}

		/// <summary>
		/// Sets the rotation to the desired value<br/>
		/// Error events will be fired if neccessary<br/>
		/// Result != Result.SUCCESS indicates an error<br/>
		/// Attention: Setting the rotation simutaneously to 0 and another value 
		///		is considered a warm-up! Therefore, the tool may fail if you don on't
		///		know, what you are doing (not necessarily dangerous)...
		/// </summary>
		/// <param name="theRotation">the desired rotation of the spindle in [rpm]</param>
		/// <param name="isSwitchPneumatic">if this parameter is false, the pneumatic will not be switched on</param>
		/// <returns>Result.SUCCESS if everything is OK, else an error code is provided. To have an idea
		/// which error occured, you can have a look at the Pritalio.DeviceClient.Communication.Result docs</returns>
		public Result SetRotation(long theRotation, bool isSwitchPneumatic)
		{
			return this.SetRotation(theRotation, true, isSwitchPneumatic);
		}
		/// <summary>
		/// Sets the rotation to the desired value<br/>
		/// Error events will be fired if neccessary<br/>
		/// Result != Result.SUCCESS indicates an error<br/>
		/// Attention: Setting the rotation simutaneously to 0 and another value 
		///		is considered a warm-up! Therefore, the tool may fail if you don on't
		///		know, what you are doing (not necessarily dangerous)...
		/// </summary>
		/// <param name="theRotation">the desired rotation of the spindle in [rpm]</param>
		/// <returns>Result.SUCCESS if everything is OK, else an error code is provided. To have an idea
		/// which error occured, you can have a look at the Pritalio.DeviceClient.Communication.Result docs</returns>
		internal Result SetRotation(long theRotation, bool isSwitchVacuum, bool isSwitchPneumatic)
		{
			return this.setRotation(theRotation, isSwitchVacuum, false, isSwitchPneumatic);
		}

		/// <summary>
		/// Sets the rotation to the desired value<br/>
		/// Error events will be fired if neccessary<br/>
		/// Result != Result.SUCCESS indicates an error<br/>
		/// Attention: Setting the rotation simutaneously to 0 and another value 
		///		is considered a warm-up! Therefore, the tool may fail if you don on't
		///		know, what you are doing (not necessarily dangerous)...
		/// </summary>
		/// <param name="theRotation">the desired rotation of the spindle in [rpm]</param>
		/// <param name="isSwitchOnVacuum">if this parameter is false, the vacuum will be switched off</param>
		/// <param name="isWarmUpState">if this parameter is false, the warm up sequence is also fired</param>
		/// <returns>Result.SUCCESS if everything is OK, else an error code is provided. To have an idea
		/// which error occured, you can have a look at the Pritalio.DeviceClient.Communication.Result docs</returns>
		protected Result setRotation(long theRotation, bool isSwitchOnVacuum, bool isWarmUpState, bool isSwitchPneumatic)
		{
			Result errorLevel;
			bool isSpecialSpindlePosed;

			// In dispense mode the spindle may not start; stopping is still allowed.
			if (theRotation > 0
				&& m_Pritalio.Dispenser != null
				&& m_Pritalio.Dispenser.IsInDispenseMode)
			{
				return Result.ERROR_SETSPINDLE_NOT_ALLOWED;
			}

			if (theRotation > 0)
			{
				// A request equal to the expected rotation is ignored, so repeated calls do not
				// repeat checks or the warm-up.
				if (this.m_ExpectedMotorRotation == theRotation)
				{
					return Result.SUCCESS;
				}

				errorLevel = m_Pritalio.Cover.IsOperatonAllowed(false);
				if (errorLevel != Result.SUCCESS)
				{
					return errorLevel;
				}

				if (m_Pritalio.Pen.CurrentToolType == PritalioToolType.NONE)
				{
					return Result.ERROR_SETSPINDLE_NOTOOL;
				}
			}
			else if (m_Pritalio.Pen != null
				&& m_Pritalio.Pen.ExpectedState == PenState.LOWERED)
			{
				m_Pritalio.Pen.SetPenState(PenState.RAISED);
			}

			Point2D spindleWorkPos = m_Pritalio.Movement.GetExpectedPosition();
			// The working-area check runs only when the area and position are all positive;
			// outside it the spindle starts only if the subclass allows a special position.
			if (theRotation > 0
				&& m_Pritalio.PritalioSettings != null
				&& m_Pritalio.PritalioSettings.WorkingArea_mm != null
				&& m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive()
				&& spindleWorkPos.AreAllValuesPositive(true)
				&& m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(spindleWorkPos, 0.001) == false)
			{
				specialSpindlePosition(out isSpecialSpindlePosed);
				if (isSpecialSpindlePosed == false)
				{
					return Result.ERROR_SETSPINDLE_NOT_ALLOWED;
				}
			}

			//ensure the tool is clamped
			if (theRotation > 0
				&& m_Pritalio.Clamp.State == ToolClampState.Open)
			{
				m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm,
					TranslationController.tr("The spindle cannot be started while the tool clamp is open.", this),
					m_Pritalio.EventsAndMessages.Title_Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.ERROR_SETSPINDLE_NOT_ALLOWED;
			}

			// Starting from standstill triggers a warm-up first, unless the caller is the warm-up
			// itself.
			if (theRotation > 0
				&& isWarmUpState == false
				&& this.ExpectedMotorRotation <= 0.0)
			{
				errorLevel = this.WarmUp();
				if (errorLevel != Result.SUCCESS)
				{
					return errorLevel;
				}
			}

			if (isSwitchOnVacuum)
			{
				if (theRotation > 0)
				{
					if (m_Pritalio.VacuumCleaner != null)
					{
						m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Close);
					}
					if (isSwitchPneumatic == true)
					{
						m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Close);
					}
				}
				else
				{
					m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Open);
				}
			}
			else if (m_Pritalio.VacuumCleaner != null)
			{
				m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Open);
			}

			// Running the spindle needs the milling head active.
			if (theRotation > 0
				&& m_Pritalio.Head.ActiveHead != HeadTypes.MILLINGHEAD)
			{
				m_Pritalio.Head.SetActiveHead(HeadTypes.MILLINGHEAD, false);
			}

			errorLevel = executeRotationChange(theRotation, isSwitchPneumatic);
			return errorLevel;
		}

		/// <summary>
		/// By default no special position is accepted, so starting outside the working area is
		/// refused.
		/// </summary>
		protected virtual Result specialSpindlePosition(out bool theSpinupAllowed)
		{
			theSpinupAllowed = false;
			return Result.SUCCESS;
		}
		#endregion

		#region SwitchOff
		/// <summary>
		/// Switches the SpindleMotor+Vacuum off
		/// </summary>
		/// <param name="isForceAsynchronous">Switches the spindle off in background and returns, not
		/// considering Async-settings for the calling thread.</param>
		/// <returns></returns>
		public Result SwitchOff(bool isForceAsynchronous, bool isSwitchOffVacuum)
		{
			// The processing mode is switched only for the call and restored afterwards, also when
			// switching asynchronously.
			ProcessingMode aMode = m_Pritalio.ProcessingMode;
			if (isForceAsynchronous)
			{
				m_Pritalio.ProcessingMode = ProcessingMode.BDMASTER;
			}

			Result result = SetRotation(0);

			if (isSwitchOffVacuum && m_Pritalio.VacuumCleaner != null)
			{
				m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Open);
			}

			m_Pritalio.ProcessingMode = aMode;

			return result;
		}
		
		/// <summary>
		/// Switches Off if Rotation is aimed for
		/// </summary>
		/// <param name="isForceAsynchronous"></param>
		/// <param name="isSwitchOffVacuum"></param>
		/// <returns></returns>
		public Result SwitchOffIfNeeded(bool isForceAsynchronous, bool isSwitchOffVacuum)
		{
			// Switches off when either the measured or the expected rotation is positive, covering
			// a spindle still spinning down or just commanded.
			if (m_CurrentMotorRotation > 0
				|| m_ExpectedMotorRotation > 0)
			{
				return this.SwitchOff(isForceAsynchronous, isSwitchOffVacuum);
			}
			return Result.SUCCESS;
		}
		#endregion

		/// <summary>
		/// Sets the internal rotation values to valid values<br/>
		/// This is needed, when the machine is not longer able to communicate with 
		/// the spindle (for whatever reason).
		/// </summary>
		/// <returns></returns>
		internal Result setRotationValueAfterAbortExecution()
		{
			// Both values are zeroed and an event fired so listeners see a stopped spindle even
			// without contact to the motor.
			m_CurrentMotorRotation = 0;
			m_ExpectedMotorRotation = 0;

			m_Pritalio.EventsAndMessages.fireRotationChanged(this);
			return Result.SUCCESS;
		}

		#region FOR TIMING AND MEASURING
		/// <summary>
		/// starts or continues the spindle timer
		/// </summary>
		protected void ContinueTimer()
		{
			// Starting only when disabled keeps repeated calls from resetting a measurement in
			// progress.
			if (m_Profiler.IsEnabled == false)
			{
				m_Profiler.IsEnabled = true;
				m_Profiler.StartMeasurement();
				checkTime();
			}
		}

		protected void checkTime()
		{
		}

		/// <summary>
		/// Call this before the spindle enters standby mode
		/// </summary>
		protected void StopTimer()
		{
			long aTicks = m_Profiler.StopMeasurement();

			if (m_Pritalio == null
				|| m_Pritalio.PritalioSettings == null)
			{
				return;
			}

			Double aTimeSpan = Profiler.ConvertTicksToUnit(aTicks, Profiler.MyTimeResolutionFormatInfo.Milliseconds);
			// Runs of up to 500 ms count as 1 s; longer ones are truncated to whole seconds, e.g.
			// 2700 ms adds 2 s.
			if (aTimeSpan <= 500) // no noise
			{
				m_Pritalio.PritalioSettings.LifeTimeData.TotalMotorRunningTime_s += 1;
			}
			else
			{
				m_Pritalio.PritalioSettings.LifeTimeData.TotalMotorRunningTime_s += (uint)(aTimeSpan / 1000);
			}

			m_Profiler.IsEnabled = false;
			checkTime();
		}
		#endregion

		#region state and speed table for the tool controller
		/// <summary>
		/// The state the spindle reports; this spindle motor reports none.
		/// </summary>
		public GALDELIO.Pritalio.Machines.SpindleState? SpindleState
		{
			get { return null; }
		}

		/// <summary>
		/// Hands the speed table to the spindle. This spindle motor has no table of its own (its
		/// times go to the machine with the settings): not available.
		/// </summary>
		public Result SyncSpeedTable()
		{
			return Result.CommandNotAvailable;
		}
		#endregion

		#region rotation wait for the manual spindle start
		/// <summary>True while the spindle reports a rotation.</summary>
		public bool IsRotating
		{
			get { return m_CurrentMotorRotation > 0; }
		}

		/// <summary>Waits until the spindle reports a rotation or the time is up; the caller checks <see cref="IsRotating"/>.</summary>
		public Result WaitForRotation(long theTimeout_ms)
		{
			System.Diagnostics.Stopwatch aWatch = System.Diagnostics.Stopwatch.StartNew();
			while (!IsRotating && aWatch.ElapsedMilliseconds < theTimeout_ms)
			{
				System.Threading.Thread.Sleep(100);
			}
			return Result.Ok;
		}
		#endregion
	}
}
