/*
 * Abstract base for a Pritalio controller's lifetime counter. Subclasses supply the machine
 * access: reading and writing stored values, operating time, a dialog and raw temperature reads.
 * The base class does the shared work on the controller's LifeTimeCountingData: it stores
 * temperature values, widens the min/max ranges, keeps a per-sensor read cache, writes an error
 * log, and resets the lifetime data. A value of -273.0 °C is used throughout to mean "no reading".
 * GetTemperature fills the two cache dictionaries, and UpdateTemperature writes the results into
 * the settings data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;

using GALDELIO.CPro2DBase.Machines.Common;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting
{
    [ComVisible(false)]
    public abstract class LifeTimeCounter
    {
        protected PritalioController m_Pritalio = null;
        /// <summary>
        /// Stays false until logError has written a line in this instance. The first write replaces
        /// the log file; later writes append to it.
        /// </summary>
        protected bool anErrorLogCreated = false;

        /// <summary>
        /// Time of the last cached read for each sensor. A NotAvailable read stores a time two days
        /// in the future, which keeps the -273 marker in use for that long.
        /// </summary>
        private Dictionary<Temperatures, DateTime> m_LastTemperatureCheck;
        /// <summary>
        /// Last value read for each sensor. Only sensors with a positive refresh interval are
        /// cached, except that a NotAvailable result always stores -273 here.
        /// </summary>
        private Dictionary<Temperatures, double> m_CachedTemperature_C;

        public LifeTimeCounter(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;

            m_LastTemperatureCheck = new Dictionary<Temperatures, DateTime>();
            m_CachedTemperature_C = new Dictionary<Temperatures, double>();
        }

        protected void logError(string theMessage)
        {
            StreamWriter aLogFile = null;
            try
            {
                string aTargetSubDir = "LogFiles";
				// AddPathInformation rewrites the string by reference. From here on, the same
				// variable is used as the log file path.
				m_Pritalio.AddPathInformation(ref aTargetSubDir);

                if (!anErrorLogCreated)
                {
                    try
                    {
                        // On the first write, any existing log is copied to the same name plus
                        // "_.obj", overwriting an older copy. The new StreamWriter then truncates
                        // the log, so one earlier log is kept.
                        Machines2DUtility.CreateDirectoryForFile(aTargetSubDir);

                        if (File.Exists(aTargetSubDir))
                            File.Copy(aTargetSubDir, aTargetSubDir + "_.obj", true);

                        // If creating the file throws, aLogFile stays null. The WriteLine below
                        // then throws into the outer catch, and anErrorLogCreated stays false, so
                        // the next call tries to create the file again.
                        aLogFile = new StreamWriter(aTargetSubDir);

                    }
                    catch
                    {
                    }
                }
                else
                    aLogFile = File.AppendText(aTargetSubDir);

                // Each line is the full date and time, a space, then the message.
                aLogFile.WriteLine(string.Format("{0} {1}",Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime), theMessage));
                aLogFile.Flush();

                // Set only after a line has been written and flushed, so a failed first attempt
                // does not switch to append mode.
                anErrorLogCreated = true;
            }
            catch
            {
            }
            finally
            {
                // Closed in finally so the file handle is released even when the write fails.
                if (aLogFile != null)
                    aLogFile.Close();
            }
        }

        public abstract Result ReadValues();

        public abstract Result WriteValues();

        public abstract Result GetMachineOperatingTime(out TimeSpan theOperatingTime);

        public abstract DialogResult ShowDialog(Control theControlToInvoke, IWin32Window theOwner);

        /// <summary>
        /// GetTemperature expects Result.NotAvailable when a sensor cannot be read. It caches that
        /// result as -273 and returns any other error code unchanged.
        /// </summary>
        public abstract Result ReadTemperatureFromMachine(Temperatures theTemperature, out double theValue_C);

        public abstract Result ReadAndUpdateTemperatures();

        /// <summary>
        /// Returns MachinesPritalioBaseDeviceNotInit when the controller, settings or lifetime data
        /// are missing.
        /// </summary>
        public Result UpdateTemperature(Temperatures theTemperature, double theValue_C)
        {
            // The null-conditional chain turns a missing controller, missing settings or missing
            // lifetime data into the not-initialised result instead of an exception.
            LifeTimeCountingData aLifeTimeData = m_Pritalio?.PritalioSettings?.LifeTimeData;
            if (aLifeTimeData == null)
                return Result.MachinesPritalioBaseDeviceNotInit;

            Temperatures aTemperature = theTemperature;

            // Current readings are stored as they arrive, before the sentinel check below, so a
            // -273 "no reading" value is also recorded as the current temperature.
            switch (theTemperature)
            {
                case Temperatures.BoardCurrent:
                case Temperatures.DispenserCurrent:
                case Temperatures.LaserCrystalOvenSHGCurrent:
                case Temperatures.LaserCrystalOvenTHGCurrent:
                case Temperatures.LaserMountingPlateCurrent:
                case Temperatures.MotorXCurrent:
                case Temperatures.MotorYCurrent:
                case Temperatures.MotorZCurrent:
                case Temperatures.EndStageClampCurrent:
                case Temperatures.EndStageHFECCurrent:
                case Temperatures.EndStageXCurrent:
                case Temperatures.EndStageYCurrent:
                case Temperatures.EndStageZCurrent:
                    aLifeTimeData.SetTemperature(theTemperature, theValue_C);
                    break;
            }

            // Values at or below absolute zero stop here with NoError. The current value is
            // already stored above, but min/max and set values are left unchanged.
            if (theValue_C <= -273.0)
                return Result.NoError;

            // Min, Max and Current of a group all widen the same min/max pair. For example,
            // DispenserCurrent 35 with stored min 20 and max 30 gives max 35 and min 20. Laser
            // oven and mounting plate entries are stored as given.
            switch (aTemperature)
            {
                case Temperatures.BoardMin:
                case Temperatures.BoardMax:
                case Temperatures.BoardCurrent:
                    updateMinMax(Temperatures.BoardMin, Temperatures.BoardMax, theValue_C);
                    break;
                case Temperatures.DispenserMin:
                case Temperatures.DispenserMax:
                case Temperatures.DispenserCurrent:
                    updateMinMax(Temperatures.DispenserMin, Temperatures.DispenserMax, theValue_C);
                    break;
                case Temperatures.LaserCrystalOvenSHGCurrent:
                    aLifeTimeData.SetTemperature(Temperatures.LaserCrystalOvenSHGCurrent, theValue_C);
                    break;
                case Temperatures.LaserCrystalOvenSHGRadius:
                    aLifeTimeData.SetTemperature(Temperatures.LaserCrystalOvenSHGRadius, theValue_C);
                    break;
                case Temperatures.LaserCrystalOvenSHGSetValue:
                    aLifeTimeData.SetTemperature(Temperatures.LaserCrystalOvenSHGSetValue, theValue_C);
                    break;
                case Temperatures.LaserCrystalOvenTHGCurrent:
                    aLifeTimeData.SetTemperature(Temperatures.LaserCrystalOvenTHGCurrent, theValue_C);
                    break;
                case Temperatures.LaserCrystalOvenTHGRadius:
                    aLifeTimeData.SetTemperature(Temperatures.LaserCrystalOvenTHGRadius, theValue_C);
                    break;
                case Temperatures.LaserCrystalOvenTHGSetValue:
                    aLifeTimeData.SetTemperature(Temperatures.LaserCrystalOvenTHGSetValue, theValue_C);
                    break;
                case Temperatures.LaserMountingPlateCurrent:
                    aLifeTimeData.SetTemperature(Temperatures.LaserMountingPlateCurrent, theValue_C);
                    break;
                case Temperatures.LaserMountingPlateMax:
                    aLifeTimeData.SetTemperature(Temperatures.LaserMountingPlateMax, theValue_C);
                    break;
                case Temperatures.LaserMountingPlateMin:
                    aLifeTimeData.SetTemperature(Temperatures.LaserMountingPlateMin, theValue_C);
                    break;
                case Temperatures.LaserMountingPlateSetValue:
                    aLifeTimeData.SetTemperature(Temperatures.LaserMountingPlateSetValue, theValue_C);
                    break;
                case Temperatures.EndStageClampMin:
                case Temperatures.EndStageClampMax:
                case Temperatures.EndStageClampCurrent:
                    updateMinMax(Temperatures.EndStageClampMin, Temperatures.EndStageClampMax, theValue_C);
                    break;
                case Temperatures.EndStageHFECMin:
                case Temperatures.EndStageHFECMax:
                case Temperatures.EndStageHFECCurrent:
                    updateMinMax(Temperatures.EndStageHFECMin, Temperatures.EndStageHFECMax, theValue_C);
                    break;
                case Temperatures.EndStageXMin:
                case Temperatures.EndStageXMax:
                case Temperatures.EndStageXCurrent:
                    updateMinMax(Temperatures.EndStageXMin, Temperatures.EndStageXMax, theValue_C);
                    break;
                case Temperatures.EndStageYMin:
                case Temperatures.EndStageYMax:
                case Temperatures.EndStageYCurrent:
                    updateMinMax(Temperatures.EndStageYMin, Temperatures.EndStageYMax, theValue_C);
                    break;
                case Temperatures.EndStageZMin:
                case Temperatures.EndStageZMax:
                case Temperatures.EndStageZCurrent:
                    updateMinMax(Temperatures.EndStageZMin, Temperatures.EndStageZMax, theValue_C);
                    break;
                case Temperatures.MotorXMin:
                case Temperatures.MotorXMax:
                case Temperatures.MotorXCurrent:
                    updateMinMax(Temperatures.MotorXMin, Temperatures.MotorXMax, theValue_C);
                    break;
                case Temperatures.MotorYMin:
                case Temperatures.MotorYMax:
                case Temperatures.MotorYCurrent:
                    updateMinMax(Temperatures.MotorYMin, Temperatures.MotorYMax, theValue_C);
                    break;
                case Temperatures.MotorZMin:
                case Temperatures.MotorZMax:
                case Temperatures.MotorZCurrent:
                    updateMinMax(Temperatures.MotorZMin, Temperatures.MotorZMax, theValue_C);
                    break;

                // Sensors not listed return UndefinedErrorCode. Every Current sensor from the
                // first switch is also handled here, so its stored value is never followed by this
                // error.
                default:
                    return Result.UndefinedErrorCode;
            }

            return Result.NoError;
        }

        /// <summary>
        /// Raises the stored max and lowers the stored min. A stored min at or below -273 is
        /// treated as unset and replaced by the value; for example, stored min -273 and value 25
        /// give min 25. This method does no null checks, so it relies on the checks made in
        /// UpdateTemperature.
        /// </summary>
        private void updateMinMax(Temperatures theMinTemperature, Temperatures theMaxTemperature, double theValue_C)
        {
            LifeTimeCountingData aLifeTimeData = m_Pritalio.PritalioSettings.LifeTimeData;
            aLifeTimeData.SetTemperature(theMaxTemperature, Math.Max(aLifeTimeData.GetTemperature(theMaxTemperature), theValue_C));
            double aMinTemperature_C = aLifeTimeData.GetTemperature(theMinTemperature);
            if (aMinTemperature_C <= -273.0)
                aLifeTimeData.SetTemperature(theMinTemperature, theValue_C);
            else
            {
                aLifeTimeData.SetTemperature(theMinTemperature, Math.Min(aMinTemperature_C, theValue_C));
            }
        }

        public Result GetTemperature(Temperatures theTemperature, bool theForceRead, out double theValue_C)
        {
            TimeSpan aCurrentRefreshTime;
            // Cache lifetime per sensor: 60 s for the dispenser and 1 s for the laser oven and
            // mounting plate readings. Every other sensor gets -1 s, so it is never served from
            // the cache and is read each time.
            switch (theTemperature)
            {
                case Temperatures.DispenserCurrent:
                    aCurrentRefreshTime = new TimeSpan(0, 0, 60);
                    break;
                case Temperatures.LaserCrystalOvenTHGCurrent:
                    aCurrentRefreshTime = new TimeSpan(0, 0, 1);
                    break;
                case Temperatures.LaserCrystalOvenSHGCurrent:
                    aCurrentRefreshTime = new TimeSpan(0, 0, 1);
                    break;
                case Temperatures.LaserMountingPlateCurrent:
                    aCurrentRefreshTime = new TimeSpan(0, 0, 1);
                    break;
                default:
                    aCurrentRefreshTime = new TimeSpan(0, 0, -1);
                    break;
            }

            // theForceRead skips the cache and always reads from the machine.
            if (!theForceRead)
            {
                if (m_LastTemperatureCheck.ContainsKey(theTemperature) && m_CachedTemperature_C.ContainsKey(theTemperature))
                {
                    // Cached values of at least -10 are reused within the sensor's refresh
                    // interval.
                    if (m_CachedTemperature_C[theTemperature] >= -10.0)
                    {
                        if (aCurrentRefreshTime > new TimeSpan(0) && DateTime.Now.Subtract(m_LastTemperatureCheck[theTemperature]) < aCurrentRefreshTime)
                        {
                            theValue_C = m_CachedTemperature_C[theTemperature];
                            return Result.NoError;
                        }
                    }
                    else if (m_CachedTemperature_C[theTemperature] < -10.0)
                    {
                        // Values below -10, including the -273 NotAvailable marker, are reused for
                        // 10 s after the stored time. Because NotAvailable stores a time two days
                        // ahead, a read at time T that returns NotAvailable is answered with -273
                        // until about T plus two days and 10 s.
                        if (aCurrentRefreshTime > new TimeSpan(0) && DateTime.Now.Subtract(m_LastTemperatureCheck[theTemperature]) < new TimeSpan(0, 0, 10))
                        {
                            theValue_C = m_CachedTemperature_C[theTemperature];
                            return Result.NoError;
                        }
                    }
                }
            }

            // The read goes through the controller's LifeTimeCounter property rather than through
            // this instance.
            Result aResult = m_Pritalio.LifeTimeCounter.ReadTemperatureFromMachine(theTemperature, out theValue_C);
            if (aResult != Result.NoError)
            {
                // On any failure the output is -273. Errors other than NotAvailable are returned
                // without touching the cache.
                theValue_C = -273.0;
                if (aResult != Result.NotAvailable)
                    return aResult;

                // NotAvailable is reported as NoError with -273, and caching it stops repeated
                // machine reads.
                m_LastTemperatureCheck[theTemperature] = DateTime.Now.AddDays(2.0);
                m_CachedTemperature_C[theTemperature] = -273.0;
                return Result.NoError;
            }

            // Only sensors with a positive refresh interval update the cache, which matches the
            // cache check above.
            if (aCurrentRefreshTime > new TimeSpan(0))
            {
                m_CachedTemperature_C[theTemperature] = theValue_C;
                m_LastTemperatureCheck[theTemperature] = DateTime.Now;
            }

            return Result.NoError;
        }

        internal void ResetValues(bool theResetReferenceHoles)
        {
            // A default-constructed LifeTimeCountingData is deep-copied onto the lifetime data
            // held by the settings. The temperature read cache in this class is not cleared.
            LifeTimeCountingData aResetData = new LifeTimeCountingData();
            LifeTimeCountingData aLifeTimeData = m_Pritalio.PritalioSettings.LifeTimeData;
            LifeTimeCountingData.DeepCopy(aResetData, ref aLifeTimeData);

            List<SetUpStepController.StepValuePair> aExecutedSetupSteps = m_Pritalio.PritalioSettings.ExecutedSetUpSteps;
            // The settings' list of executed setup steps is emptied in place.
            aExecutedSetupSteps.Clear();

            if (!theResetReferenceHoles)
                return;

            // Only when theResetReferenceHoles is true are both stored reference hole positions
            // set to the point (-1, -1).
            m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new Core.Utility.Point2D(-1, -1);
            m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new Core.Utility.Point2D(-1, -1);
        }
    }
}
