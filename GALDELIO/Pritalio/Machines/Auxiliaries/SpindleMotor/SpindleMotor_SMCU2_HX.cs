using System;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.StateControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor
{
	#region  SpindleMotor_SMCU2_HX

	/// <summary>
	/// Spindle speed is set by an absolute move of Axis3 to the negated rpm value, so 12000 rpm
	/// becomes position -12000.
	/// </summary>
	public class SpindleMotor_SMCU2_HX : SpindleMotor
	{
		protected const AxisID m_RotationChangeAxis = AxisID.Axis3;

		public SpindleMotor_SMCU2_HX(PritalioController thePritalio) : base(thePritalio)
		{
		}
		protected override double DefaultSpindleWaitOnTime_ms
		{
			get { return 10; }	/* after enabled the spindle motor we have to wait 10ms before we are allowed to move */
		}

		protected override Result executeRotationChange(long theRotation, bool isSwitchPneumatic)
		{
			// With the spindle disabled, any positive request returns success without moving or
			// updating state; zero or negative still run, so the spindle can be stopped.
			if (m_Pritalio.PritalioSettings.DisableSpindle == true)
			{
				if (theRotation > 0)
				{
					/* No Rotation */
					return Result.Success;
				}
			}

			checkSpindleOnWaitDefined();

			// Negative requests clamp to 0; a positive MaxRotation_rpm caps the value, so 60000
			// with a cap of 40000 moves to -40000.
			long r = Math.Max(0, theRotation);

			if (m_Pritalio.PritalioSettings.MaxRotation_rpm > 0)
			{
				/* We have a limit for rotations */
				r = Math.Min(m_Pritalio.PritalioSettings.MaxRotation_rpm, r);
			}
			/* only rotate if the desired rotation is different from the current one */
			if (Math.Abs(m_CurrentMotorRotation - r) > 0.001)
			{
				// A failed move returns before the wait, synchronisation and state update, so the
				// stored rotation stays unchanged.
				Result theStatus = m_Pritalio.MotionIO.MoveAxisAbsolute(m_RotationChangeAxis, -1.0 * r);
				if (theStatus != Result.Success)
				{
					return theStatus;
				}

				// Any value from 1 upward counts as running and waits the configured switch-on
				// time; 0 waits a fixed 3000 ms for the spindle to stop.
				if (r >= 1)
				{
					if (m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms > 0.001)
					{
						m_Pritalio.MotionIO.TimeToWait(m_Pritalio.PritalioSettings.SpindleSwitchOnWait_ms); /* lets the System come into quiet state */
					}
				}
				else
				{
					/* Wait until the spindle has stopped */
					m_Pritalio.MotionIO.TimeToWait(3000);
				}
			}

			// Synchronisation also runs when the speed has not changed.
			Result theResultStatus = m_Pritalio.SynchronizeMachine();
			if (theResultStatus != Result.Success)
			{
				return theResultStatus;
			}

			// Stores the clamped r actually sent, so a later call compares against it.
			m_CurrentMotorRotation = r;
			m_ExpectedMotorRotation = r;
			m_Pritalio.EventsAndMessages.fireRotationChanged(this);
			return Result.Success;
		}

		/// <summary>
		/// Does nothing and always reports success.
		/// </summary>
		internal override Result SwitchPneumatic(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
		{
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
		}
	}
	#endregion
}
