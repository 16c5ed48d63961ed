/*
 * Keeps the temperature extremes of each machine component in the controller's life-time data, and
 * declares the reading, writing, operating-time, dialog and temperature-reading operations that
 * subclasses supply. UpdateTemperature stores a reported current reading and throws away readings
 * at or below -273 °C. It then passes each valid reading to updateMinMax, which widens that
 * component's min/max pair. All the data lives in PritalioSettings.LifeTimeData of the controller
 * given at construction; the class itself holds only that controller reference.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Query;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.EventsAndMessages;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting
{
    [ComVisible(false)]
    public abstract class LifeTimeCounter
    {
        /// <summary>
        /// May be null; UpdateTemperature then returns MachineLifeTimeDatawrongArgument instead of
        /// throwing.
        /// </summary>
        protected PritalioController m_Pritalio;

        public LifeTimeCounter(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
        }

        public abstract Result ReadValues();

        public abstract Result WriteValues();

        public abstract Result GetMachineOperatingTime(out TimeSpan theOperatingTime);

        public abstract DialogResult ShowDialog(Control theControlToInvoke, IWin32Window theOwner);

        /// <summary>
        /// Takes any Min, Max or Current member of a group, and all three update the same min/max
        /// pair, so passing a Min kind can still raise the max. Returns OK for a reading that was
        /// thrown away, and InvalidParameters for a kind outside the listed groups.
        /// </summary>
        public Result UpdateTemperature(Temperatures theTemperature, double theValue_C)
        {
            if (m_Pritalio == null ||
                m_Pritalio.PritalioSettings == null ||
                m_Pritalio.PritalioSettings.LifeTimeData == null)
            {
                return Result.MachineLifeTimeDatawrongArgument;
            }

            // Current readings are stored before the validity check, so a value at or below -273
            // is still kept as the current temperature and is only kept out of the extremes.
            switch (theTemperature)
            {
                case Temperatures.MotorXCurrent:
                case Temperatures.MotorYCurrent:
                case Temperatures.MotorZCurrent:
                case Temperatures.DispenserCurrent:
                case Temperatures.BoardCurrent:
                case Temperatures.EndStageXCurrent:
                case Temperatures.EndStageYCurrent:
                case Temperatures.EndStageZCurrent:
                case Temperatures.EndStageHFECCurrent:
                case Temperatures.EndStageClampCurrent:
                    // The current value is overwritten on every call, while min and max can only
                    // widen.
                    m_Pritalio.PritalioSettings.LifeTimeData.SetTemperature(theTemperature, theValue_C);
                    break;
            }

            // A value at or below absolute zero means there is no valid reading. Because this
            // returns before the second switch, an unlisted kind with such a value also gets OK
            // rather than InvalidParameters.
            if (theValue_C <= -273.0)
            {
                return Result.OK; // Invalid Value - Throw Away
            }

            switch (theTemperature)
            {
                case Temperatures.MotorXMin:
                case Temperatures.MotorXMax:
                case Temperatures.MotorXCurrent:
                    updateMinMax(Temperatures.MotorXMin,
                                 Temperatures.MotorXMax,
                                 theValue_C);
                    break;
                case Temperatures.MotorYMin:
                case Temperatures.MotorYMax:
                case Temperatures.MotorYCurrent:
                    updateMinMax(Temperatures.MotorYMin,
                                 Temperatures.MotorYMax,
                                 theValue_C);
                    break;
                case Temperatures.MotorZMin:
                case Temperatures.MotorZMax:
                case Temperatures.MotorZCurrent:
                    updateMinMax(Temperatures.MotorZMin,
                                 Temperatures.MotorZMax,
                                 theValue_C);
                    break;
                case Temperatures.BoardMin:
                case Temperatures.BoardMax:
                case Temperatures.BoardCurrent:
                    updateMinMax(Temperatures.BoardMin,
                                 Temperatures.BoardMax,
                                 theValue_C);
                    break;
                case Temperatures.DispenserMin:
                case Temperatures.DispenserMax:
                case Temperatures.DispenserCurrent:
                    updateMinMax(Temperatures.DispenserMin,
                                 Temperatures.DispenserMax,
                                 theValue_C);
                    break;
                case Temperatures.EndStageClampMin:
                case Temperatures.EndStageClampMax:
                case Temperatures.EndStageClampCurrent:
                    updateMinMax(Temperatures.EndStageClampMin,
                                 Temperatures.EndStageClampMax,
                                 theValue_C);
                    break;
                case Temperatures.EndStageHFECMin:
                case Temperatures.EndStageHFECMax:
                case Temperatures.EndStageHFECCurrent:
                    updateMinMax(Temperatures.EndStageHFECMin,
                                 Temperatures.EndStageHFECMax,
                                 theValue_C);
                    break;
                case Temperatures.EndStageXMin:
                case Temperatures.EndStageXMax:
                case Temperatures.EndStageXCurrent:
                    updateMinMax(Temperatures.EndStageXMin,
                                 Temperatures.EndStageXMax,
                                 theValue_C);
                    break;
                case Temperatures.EndStageYMin:
                case Temperatures.EndStageYMax:
                case Temperatures.EndStageYCurrent:
                    updateMinMax(Temperatures.EndStageYMin,
                                 Temperatures.EndStageYMax,
                                 theValue_C);
                    break;
                case Temperatures.EndStageZMin:
                case Temperatures.EndStageZMax:
                case Temperatures.EndStageZCurrent:
                    updateMinMax(Temperatures.EndStageZMin,
                                 Temperatures.EndStageZMax,
                                 theValue_C);
                    break;
                // Reached only for a valid value of a kind that has no min/max pair; nothing was
                // stored for such a kind.
                default:
                    return Result.InvalidParameters;
            }

            return Result.OK;
        }

        /// <summary>
        /// Called only after UpdateTemperature has checked the chain down to LifeTimeData, so it
        /// does no null checks of its own.
        /// </summary>
        private void updateMinMax(Temperatures theMinTemperature, Temperatures theMaxTemperature, double theValue_C)
        {
            // A stored max at or below -273 loses to any valid value, so this step needs no check
            // for an unset max; for example, a stored max of -273 and a value of 40 give 40.
            m_Pritalio.PritalioSettings.LifeTimeData.SetTemperature(theMaxTemperature,
                Math.Max(m_Pritalio.PritalioSettings.LifeTimeData.GetTemperature(theMaxTemperature), theValue_C));
            double myMinCurrent = m_Pritalio.PritalioSettings.LifeTimeData.GetTemperature(theMinTemperature);
            // A min at or below -273 counts as unset, since Math.Min would otherwise keep it
            // forever. For example, a stored -273 and a value of 40 set the min to 40, a later 35
            // lowers it to 35, and a later 50 leaves it at 35.
            if (myMinCurrent <= -273.0)
            {
                m_Pritalio.PritalioSettings.LifeTimeData.SetTemperature(theMinTemperature, theValue_C);
            }
            else
            {
                m_Pritalio.PritalioSettings.LifeTimeData.SetTemperature(theMinTemperature,
                    Math.Min(myMinCurrent, theValue_C));
            }
        }

        public abstract Result ReadTemperatureFromMachine(Temperatures theTemperature, out double theValue_C);

        public abstract Result ReadAndUpdateTemperatures();
    }
}
