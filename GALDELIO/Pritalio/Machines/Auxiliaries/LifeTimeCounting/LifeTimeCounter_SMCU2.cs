namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting
{
    using global::GALDELIO.Pritalio.Machines.Machine;
    using global::GALDELIO.Core.MotionIO;
    using System;
    using global::GALDELIO.CPro2DBase.Machines.Controller;
    using System.Windows.Forms;
    using global::System.Threading;
    using global::GALDELIO.Core.Client.IContracts.Enumerations;

    /// <summary>
    /// Lifetime counter that reads the operating time from the machine through a script command and
    /// saves the counter values through the machine settings.
    /// </summary>
    public class LifeTimeCounter_SMCU2 : LifeTimeCounter
    {
        private const String OperatingTimeCommand = "<operating time script command>";

        public LifeTimeCounter_SMCU2(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Always returns OK without showing anything, so the operating time cannot be edited by
        /// hand.
        /// </summary>
        public override DialogResult ShowDialog(Control theControlToInvoke, IWin32Window theOwner)
        {
            // do not show dialog to directly edit operating time

            return DialogResult.OK;
        }

        public override Result ReadValues()
        {
            // do nothing

            return Result.NoException;
        }

        /// <summary>
        /// Fails with the lifetime setup error when either the controller or its settings object is
        /// missing.
        /// </summary>
        public override Result WriteValues()
        {
            // if settings are valid
            if((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                return this.m_Pritalio.PritalioSettings.SaveSettings();
            }
            else
            {
                return Result.ErrorPritalioLifeTimeSetup;
            }
        }

        public override Result GetMachineOperatingTime(out TimeSpan theOperatingTime)
        {
            Int32 lMinutes;
            Int32 lSeconds;
            Int32 lHours;

            Double lTotalSeconds;

            String lReplyString;
            Result lResult;
            Result lSyncResult;
            Int32 lReadCount;

            // Holds -1h -1m -1s on every failure path; callers only get a real value when
            // NoException is returned.
            theOperatingTime = new TimeSpan(-1, -1, -1);

            if(!this.m_Pritalio.IsConnected)
            {
                return Result.ErrorDeviceNotConnected;
            }

            // request the operating time from the machine
            lResult = this.m_Pritalio.MotionIO.PutScriptCommand(OperatingTimeCommand);
            if(lResult != Result.NoException)
            {
                return Result.ErrorDeviceCommunication;
            }

            lSeconds = 0;
            lHours = 0;
            lMinutes = 0;
            lTotalSeconds = 0;
            lReplyString = String.Empty;

            // clear (former) synchronization errors, even if this command has been called by an observer
            lSyncResult = this.m_Pritalio.SynchronizeMachine();
            if(lSyncResult != Result.NoException)
            {
                return Result.ErrorDeviceCommunication;
            }

            lReadCount = 0;
            // Tries up to 5 reads, 100 ms apart, and accepts a reply only when the read and the
            // sync after it both succeed.
            do
            {
                // try to read response of the machine
                lResult = this.m_Pritalio.MotionIO.GetScriptResponse(ref lReplyString);

                // synchronize machine to get the current (actual) value
                lSyncResult = this.m_Pritalio.SynchronizeMachine();

                if(!String.IsNullOrEmpty(lReplyString) && (lResult == Result.NoException) && (lSyncResult == Result.NoException))
                {
                    break;
                }

                // retry reading answer
                lReplyString = String.Empty;
                ++lReadCount;
                Thread.Sleep(100);

            } while(lReadCount < 5);

            // The loop can end after 5 failed tries with the reply cleared, so an empty reply here
            // means no answer was received.
            if(String.IsNullOrEmpty(lReplyString))
            {
                return Result.ErrorDeviceCommunication;
            }

            // ... remove leading and trailing syntax markups from prefix and postfix
            lReplyString = lReplyString.TrimStart().TrimStart(new char[] { '[' }).TrimEnd().TrimEnd(new char[] { ']' });

            // ... the machine provides the operating time in seconds
            Boolean lConvertValue = Double.TryParse(lReplyString, System.Globalization.NumberStyles.Any, GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider, out lTotalSeconds);
            if(!lConvertValue)
            {
                return Result.ErrorInvalidDeviceResponse;
            }

            // ... round to full seconds
            lTotalSeconds = Math.Round(lTotalSeconds, 0, MidpointRounding.ToEven);

            // ... split total seconds into seconds, minutes and hours
            lSeconds = (Int32)(lTotalSeconds % 60.0);
            lTotalSeconds -= lSeconds;
            lTotalSeconds /= 60.0;

            lMinutes = (Int32)(lTotalSeconds % 60.0);
            lTotalSeconds -= lMinutes;
            lTotalSeconds /= 60.0;

            // Hours are not reduced modulo 24; TimeSpan(h, m, s) carries large hour counts over
            // into days.
            lHours = (Int32)(lTotalSeconds * 1.0);

            theOperatingTime = new TimeSpan(lHours, lMinutes, lSeconds);

            return Result.NoException;
        }
        public override Result ReadTemperatureFromMachine(Temperatures theTemperature, out double theValue_C)
        {
            // Returns absolute zero with an error code, because the device cannot report
            // temperatures.
            theValue_C = -273.15;
            return Result.UnknownError;    // not supported by device
        }

        public override Result ReadAndUpdateTemperatures()
        {
            logError("Feature not supported!");
            return Result.NoException;      //method intentionally returns success
        }
    } // public class LifeTimeCounter_SMCU2

} // namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting
