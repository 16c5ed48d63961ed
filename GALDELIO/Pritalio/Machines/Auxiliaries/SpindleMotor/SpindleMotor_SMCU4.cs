/*
 * Drives the spindle by writing a spindle variable through script commands to the motion IO, tied
 * to a transaction id. executeRotationChange clamps the requested rpm, switches the air sealing,
 * sends the value, optionally waits for run-down and, in workpiece mode, synchronizes the machine
 * before recording the current rotation. forceMotorOff writes zero and resynchronizes, and
 * executeRotationChange calls it when synchronization fails after a start. Expected rotation is
 * updated before synchronization, current rotation only after it succeeds.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor
{
    #region Using Directives

    using System.Threading;
    using System.Windows.Forms;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Core.MotionIO;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
    using GALDELIO.CPro2DBase.Machines.Controller;
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.Pritalio.Machines.SettingsManagement;

    #endregion Using Directives



    /// <summary>Motor implementation based on Applied Motion motion SPM brushless controllers</summary>
    public class SpindleMotor_SMCU4 : SpindleMotor
    {
        #region Properties

        /// <summary>
        /// No wait after switching the spindle on; the delay is zero milliseconds.
        /// </summary>
        protected override double DefaultSpindleWaitOnTime_ms
        {
            get { return 0d; }
        }

        #endregion Properties



        #region Construction and Disposal
        /// <summary>Initializes a new instance of the <see cref="SpindleMotor_SMCU4" /> class.</summary>
        /// <param name="thePritalio">The theProto mat.</param>
        public SpindleMotor_SMCU4(PritalioController thePritalio)
            : base(thePritalio)
        {
        }
        #endregion Construction and Disposal
        #region Protected Methods

        /// <summary> The actual implementation of the rotation change</summary>
        /// <param name="theRotation">The requested rotation</param>
        /// <param name="isSwitchPneumatic">if set to <c>true</c> [is switch pneumatic].</param>
        /// <returns> OK when everything went well, the PutScript Result on any error</returns>
        protected override Result executeRotationChange(long theRotation, bool isSwitchPneumatic)
        {
            #region Local Variables

            double dMotorValue;

            uint unTransactionId = 0;

            string strMotorValue;

            Result eResult;

            int unCounter;

            Result eSynchronizeResult;

            bool isUnusedTransactionId;

            #endregion Local Variables

            // Write nothing to MCU
            if (m_Pritalio.PritalioSettings.DisableSpindle && (theRotation > 0))
            {
                // With the spindle disabled, a positive request only records the expected rotation
                // and sends nothing, while a zero or negative request still falls through so the
                // spindle is written to zero.
                m_ExpectedMotorRotation = theRotation;

                return Result.OK;
            }

            // Take the id reserved for later use, otherwise the next free one
            isUnusedTransactionId = false;

            // A reserved id wins; zero means none is reserved. The fallback is flagged so a
            // transaction event is forced only for reserved ids.
            unTransactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

            if (unTransactionId == 0)
            {
                unTransactionId = m_Pritalio.Transactions.GetUnusedTransactionId();

                isUnusedTransactionId = true;
            }

            // switch Zero or set rotation to valid range
            if (theRotation > 0)
            {
                // Clamping applies only when a positive maximum is configured, e.g. maximum 24000
                // and request 30000 sends 24000.
                if ((m_Pritalio.PritalioSettings.MaxRotation_rpm > 0) && (theRotation > m_Pritalio.PritalioSettings.MaxRotation_rpm))
                {
                    theRotation = m_Pritalio.PritalioSettings.MaxRotation_rpm;
                }

                if (isSwitchPneumatic)
                {
                    SwitchPneumatic(SwitchState.On);
                }

                // The script value is in thousands of rpm: 18000 becomes 18 and 12500 becomes
                // 12.5.
                dMotorValue = theRotation / 1000d;

                strMotorValue = dMotorValue.ToString(Machine2D.FormatProvider);
            }
            else
            {
                // The off path switches the pneumatic off regardless of isSwitchPneumatic and
                // turns negative requests into 0.
                SwitchPneumatic(SwitchState.Off);

                theRotation = 0;

                strMotorValue = "0";
            }

            // The transaction data must be filled before SetTransactionIdInMotionIO and the script
            // command so the id goes out with this write; Data carries the clamped rpm, not the
            // scaled script value.
            m_Pritalio.Transactions.CurrentTransactionData.Operation = TransactionOperations.SendData;

            m_Pritalio.Transactions.CurrentTransactionData.TransactionIdToSend = unTransactionId;

            m_Pritalio.Transactions.CurrentTransactionData.Data = new object[] 
            { 
                theRotation 
            };

            m_Pritalio.Transactions.CurrentTransactionData.ForceTransactionEvent = !isUnusedTransactionId;

            m_Pritalio.Transactions.SetTransactionIdInMotionIO();

            eResult = m_Pritalio.MotionIO.PutScriptCommand(string.Format(GALDELIOMotionIO.SCTVariable + GALDELIOMotionIO.SCT_Spindle + "={0}", strMotorValue));

            if (eResult != Result.OK)
            {
                // On a failed write the pneumatic has already been switched but neither rotation
                // field changes.
                return eResult;
            }

            // Wait for the spindle to run down when it is switched off
            if ((m_ExpectedMotorRotation >= 0.001) && (theRotation <= 0) &&
                m_Pritalio.PritalioSettings.UseSpindleSwitchOffWait && (m_Pritalio.PritalioSettings.SpindleSwitchOffWait_ms > 0))
            {
                // Runs only when the spindle was expected to turn and is now being stopped; it
                // sleeps in 200 ms steps while pumping Windows messages, so a 1000 ms setting
                // loops at 0, 200, …, 1000 and waits 1200 ms.
                for (unCounter = 0; unCounter <= m_Pritalio.PritalioSettings.SpindleSwitchOffWait_ms; unCounter = unCounter + 200)
                {
                    Thread.Sleep(200);
                    Application.DoEvents();
                }
            }

            // Set before synchronizing, so after a failed synchronization expected and current
            // rotation can differ unless forceMotorOff resets both.
            m_ExpectedMotorRotation = theRotation;

            if (m_Pritalio.ProcessingMode == ProcessingMode.Workpiece)
            {
                eSynchronizeResult = m_Pritalio.SynchronizeMachine();

                // Negative results count as failure; after a failed start the motor is forced off,
                // its result is ignored, and the synchronization error is returned.
                if (eSynchronizeResult < 0)
                {
                    if (theRotation > 0)
                    {
                        forceMotorOff();
                    }

                    return eSynchronizeResult;
                }

                // Current rotation is only updated in workpiece mode.
                m_CurrentMotorRotation = theRotation;
            }

            // The timer runs only while a positive rotation is set.
            if (theRotation > 0)
            {
                ContinueTimer();
            }
            else
            {
                StopTimer();
            }

            return Result.OK;
        }

        /// <summary>Forces the motor off.</summary>
        /// <returns></returns>
        internal virtual Result forceMotorOff()
        {
            #region Local Variables

            Result eResult;

            Result eReadRotationResult;

            int unCounter;

            #endregion Local Variables

            // Turn of spindle PWM
            eResult = m_Pritalio.MotionIO.PutScriptCommand(GALDELIOMotionIO.SCTVariable + GALDELIOMotionIO.SCT_Spindle + "=" + "0");

            if (eResult != Result.OK)
            {
                // A failed write returns before synchronizing or waiting.
                return eResult;
            }

            eReadRotationResult = m_Pritalio.SynchronizeMachine();

            // Both rotations reset only when synchronization succeeds; a failed result is still
            // returned after the wait.
            if (eReadRotationResult == Result.OK)
            {
                m_CurrentMotorRotation = 0d;
                m_ExpectedMotorRotation = 0d;
            }

            if (m_Pritalio.PritalioSettings.UseSpindleSwitchOffWait && (m_Pritalio.PritalioSettings.SpindleSwitchOffWait_ms > 0))
            {
                unCounter = 0;

                // Same 200 ms stepping as the run-down wait, inclusive of the configured value.
                while (unCounter <= m_Pritalio.PritalioSettings.SpindleSwitchOffWait_ms)
                {
                    Thread.Sleep(200);
                    Application.DoEvents();
                    unCounter = unCounter + 200;
                }
            }

            return eReadRotationResult;
        }


        /// <summary> Switch the state of the pneumatic</summary>
        /// <param name="theState"> On or Off pneumatic is supposed to go</param>
        /// <returns> Result.OK when everything worked, error on failure </returns>
        internal override Result SwitchPneumatic(SwitchState theState)
        {
            // Air sealing is switched only when pneumatic pressure is used and the machine is not
            // an S42_SMCU3; otherwise OK is returned and m_PneumaticState is left unchanged.
            if (m_Pritalio.PritalioSettings.UsePneumaticPressure)
            {
                if (m_Pritalio.MachineType != PritalioTypes.S42_SMCU3)
                {
                    if (m_Pritalio.Pressure.SwitchAirSealing(theState) != Result.OK)
                    {
                        // A failed switch is reported as PutScript_Failed and the stored pneumatic
                        // state keeps its old value.
                        return Result.PutScript_Failed;
                    }

                    m_PneumaticState = theState;
                }
            }

            return Result.OK;
        }
        #endregion Protected Methods
    }
}
