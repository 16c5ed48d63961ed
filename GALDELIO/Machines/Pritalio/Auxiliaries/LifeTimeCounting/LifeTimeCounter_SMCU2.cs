namespace GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting
{
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Machines.Pritalio.Machine;

    /// <summary>
    /// This class reads, writes the LifeTime-Counter-Values from Pritalio-SMCU2.
    /// </summary>
    public class LifeTimeCounter_SMCU2 : LifeTimeCounter
    {
        #region constructors


        /// <summary>
        /// Initializes a new instance of the class LifeTimeCounter_SMCU2.
        /// </summary>
        /// <param name="thePritalio">
        /// Pritalio to which the counters are linked.
        /// </param>
        public LifeTimeCounter_SMCU2(PritalioController thePritalio)
            : base(thePritalio)
        {
        }


        #endregion
        #region methods


        /// <summary>
        /// These counters are not usable.
        /// </summary>
        /// <param name="theControlToInvoke">Control to invoke.</param>
        /// <param name="theOwner">Key to identify the requests' owner.</param>
        /// <returns>DialogResult.OK</returns>
        public override DialogResult ShowDialog(
            Control theControlToInvoke,
            IWin32Window theOwner)
        {
            // OK is returned without showing anything, so callers go on as if the dialog had been
            // accepted.
            return DialogResult.OK;
        }

        /// <summary>
        /// These counters have no values to read.
        /// </summary>
        /// <returns>Result.GeneralSuccess</returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadValues()
        {
            return Result.GeneralSuccess;
        }

        /// <summary>
        /// Saves the pritalio settings.
        /// </summary>
        /// <returns>The result of saving, or Result.SettingsError if no settings are available.</returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result WriteValues()
        {
            if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
            {
                // Only the settings are saved; these counters hold no values of their own.
                return m_Pritalio.PritalioSettings.SaveSettings();
            }
            else
            {
                return Result.SettingsError;
            }
        }

        /// <summary>
        /// Gets the total operating time of all motors.
        /// </summary>
        /// <param name="theOperatingTime">The total operating time.</param>
        /// <returns><see cref="GALDELIO.Core.Client.IContracts.Enumerations.Result"/></returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result GetMachineOperatingTime(out TimeSpan theOperatingTime)
        {
            // The -1,-1,-1 value stays in the out parameter on every error path, so callers must
            // check the result before using it.
            theOperatingTime = new TimeSpan(-1, -1, -1);
            if (!m_Pritalio.IsConnected)
            {
                return Result.Disconnected;
            }
            // Total operating time is read from the controller board, not counted here; the reply
            // is a whole number of seconds.
            string aCommand = "get_parameter(smcu.com.ds1682.total_op_time);";
            int aRetval = m_Pritalio.MotionIO.PutScriptCommand(aCommand);
            if (aRetval < 0)
            {
                return Result.DataTransmissionError;
            }
            int aSeconds = 0;
            int aHours = 0;
            int aMinutes = 0;
            string aRemainingString = string.Empty;
            // Waits without a time limit for the command to finish; a controller that never
            // answers blocks this call.
            aRetval = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);
            if (aRetval < 0)
            {
                return Result.DataTransmissionError;
            }
            int aLoopCount = 0;
            int aFinished = 0;
            // Up to five tries with 100 ms between them, so about half a second, for an empty or
            // failed reply before giving up.
            while (aLoopCount < 5)
            {
                aFinished = m_Pritalio.MotionIO.GetScriptResponse(ref aRemainingString);
                aRetval = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);
                if (!string.IsNullOrEmpty(aRemainingString) && aFinished >= 0 && aRetval >= 0)
                {
                    break;
                }
                // A partial or failed reply is thrown away so that only a full success leaves text
                // for the parsing below.
                aRemainingString = string.Empty;
                aLoopCount++;
                Thread.Sleep(100);
            }
            if (string.IsNullOrEmpty(aRemainingString))
            {
                return Result.DataTransmissionError;
            }

            // The reply must be a plain int; anything larger or not numeric gives
            // DataConversionError.
            bool isParsingSucceed = int.TryParse(aRemainingString, out aSeconds);
            if (isParsingSucceed)
            {
                // Example: 7384 s becomes 2 h, then 184 s remain, so 3 min and 4 s, giving
                // 02:03:04.
                aHours = aSeconds / 3600;
                aSeconds %= 3600;
                aMinutes = aSeconds / 60;
                aSeconds %= 60;
                theOperatingTime = new TimeSpan(aHours, aMinutes, aSeconds);
                return Result.GeneralSuccess;
            }
            else
            {
                return Result.DataConversionError;
            }
        }

        /// <summary>
        /// This method does nothing, because the machine has no temperature sensors.
        /// </summary>
        /// <param name="theTemperature">Temperature to read.</param>
        /// <param name="theValue_C">The actual value in °C</param>
        /// <returns>Result.FunctionNotAvailable</returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadTemperatureFromMachine(Temperatures theTemperature, out double theValue_C)
        {
            // -273.15 °C is the value used elsewhere for "no reading", matching
            // CounterToTemperature.
            theValue_C = -273.15;
            return Result.FunctionNotAvailable;
        }

        /// <summary>
        /// This method does nothing, because the machine has no temperature sensors.
        /// </summary>
        /// <returns>Result.GeneralSuccess</returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadAndUpdateTemperatures()
        {
            return Result.GeneralSuccess;
        }


        #endregion
    }
}
