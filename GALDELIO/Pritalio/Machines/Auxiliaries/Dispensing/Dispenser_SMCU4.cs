/*
 * Specialises Dispenser_Common for one dispenser variant. A dispense shot is sent to MotionIO as a
 * formatted script command, followed in simulation by a machine synchronisation and, when enabled,
 * by a log entry holding the temperature and head position. Temperature comes from
 * LifeTimeCounter, and sensor presence is checked with two direct reads and then a
 * machine-parameter fallback. Pen heights come from the surface height, needle distance and
 * pen-down hub, with the topography delta at the current position applied on top. The shot-size
 * check and the XY offset measurement both dispense into the configured size-measurement area and
 * use the camera to evaluate the shots.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing
{
    /// <summary>
    /// An <see cref="Dispenser_Common"/> for Calralix.
    /// </summary>
    [ComVisible(false)]
    public class Dispenser_SMCU4 : Dispenser_Common
    {
        /// <summary>
        /// The controller is handed to the base class; the constructor adds no state of its own,
        /// and every method below reaches the machine through m_Pritalio.
        /// </summary>
        public Dispenser_SMCU4(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>The time of the last temperature check.</summary>
        private DateTime m_LastTimeTemperatureCheck;

        /// <summary>The last measured temperature.</summary>
        private double m_LastMeasuredTemperature;

        /// <summary>The machine parameter id telling whether the temperature sensor is connected.</summary>
        protected static int ReadTemperatureSensorConnectedId;

        /// <summary>Initializes the static members of the <see cref="Dispenser_SMCU4"/> class.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Dispenser_SMCU4()
        {
            // CheckTemperatureSensorState reads this machine parameter id only after both of its
            // direct temperature reads have failed.
            ReadTemperatureSensorConnectedId = 63;
        }

        /// <summary>
        /// executes the dispense process
        /// </summary>
        /// <param name="theDispenseTime_ms">the dispense time in ms</param>
        /// <param name="theDispenseStopTime_ms">the dispense extra measurement time in ms</param>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeDispense(double theDispenseTime_ms, double theDispenseStopTime_ms)
        {
            // The steps run in order: vacuum, command text, transaction id, script send, optional
            // simulation sync, optional logging; a failure stops the sequence and nothing is
            // logged.
            Result aResult;

            // The vacuum is switched on before the shot when a vacuum table is mounted; the call's
            // outcome is not checked.
            if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
            {
                m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.VacuumClean);
            }

            // The stop time is clamped at zero, so (150, -20) becomes the arguments "150" and "0".
            // Both numbers are formatted with Machine2D.FormatProvider instead of the current
            // culture.
            string aDispenseParameter = string.Format(Tracing_toKeep.DispenseParameter, theDispenseTime_ms.ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
            Math.Max(0, theDispenseStopTime_ms).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider));

            m_Pritalio.Transactions.SetTransactionIdInMotionIO();

            // A failed script send returns its error at once, so the simulation sync and the
            // logging are skipped.
            aResult = m_Pritalio.MotionIO.PutScriptCommand(aDispenseParameter);
            if (aResult != Result.NoError)
            {
                return aResult;
            }

            // Synchronisation runs only in simulation mode; its error is returned the same way as
            // a send error.
            if (m_Pritalio.ProcessingMode == ProcessingMode.Simulation)
            {
                aResult = m_Pritalio.SynchronizeMachine();
                if (aResult != Result.NoError)
                {
                    return aResult;
                }
            }

            // Logs the current check time, the temperature just read and the dispense time passed in.
            if (m_Pritalio.PritalioSettings.DispenserLogging == true)
            {
                double aDispenserTemperature;
                // The Result of the temperature read is ignored, and whatever value comes back is
                // stored and logged.
                GetDispenserTemperature(out aDispenserTemperature);
                m_LastTimeTemperatureCheck = DateTime.Now;
                m_LastMeasuredTemperature = aDispenserTemperature;

                Point3D aCurrentPosition = null;
                m_Pritalio.Head.GetHeadPosition(CurrentPosition.Actual, out aCurrentPosition);

                // -9999 in X and Y marks a log entry whose head position could not be obtained.
                Point2D aLogPosition = new Point2D(-9999, -9999);
                if ((object)aCurrentPosition != null)
                {
                    aLogPosition.X = aCurrentPosition.X;
                    aLogPosition.Y = aCurrentPosition.Y;
                }

                // Only the dispense time is logged; the stop time is not part of the entry.
                log(m_LastTimeTemperatureCheck, aLogPosition, m_LastMeasuredTemperature, theDispenseTime_ms);
            }

            // NoError is returned even if the logging path could not read a temperature or
            // position.
            return Result.NoError;
        }

        /// <summary>
        /// Gets the temperature of the dispenser
        /// </summary>
        /// <param name="theTemperature_Celsius">the current temperature in Celsius</param>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result GetDispenserTemperature(out double theTemperature_Celsius)
        {
            // The shot path passes false as the middle argument, while the sensor check passes
            // true.
            return m_Pritalio.LifeTimeCounter.GetTemperature(Temperatures.DispenserCurrent, false, out theTemperature_Celsius);
        }

        /// <summary>
        /// Checks the state of the temperature sensor
        /// </summary>
        /// <param name="isMounted">true, when the sensor is mounted; otherwise, false</param>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CheckTemperatureSensorState(out bool isMounted)
        {
            Result aResult;
            // isMounted starts false, so every early error return reports the sensor as not
            // mounted.
            isMounted = false;

            double aTemperature;
            aResult = m_Pritalio.LifeTimeCounter.GetTemperature(Temperatures.DispenserCurrent, true, out aTemperature);
            if (aResult == Result.NoError)
            {
                // Any reading above 0.1 counts as a mounted sensor; a reading of 0.0 still returns
                // NoError, with isMounted false.
                isMounted = aTemperature > 0.1;
                return aResult;
            }

            // A failed first read is retried once after 10 ms before falling back to the machine
            // parameter.
            System.Threading.Thread.Sleep(10);
            aResult = m_Pritalio.LifeTimeCounter.GetTemperature(Temperatures.DispenserCurrent, true, out aTemperature);
            if (aResult == Result.NoError)
            {
                isMounted = aTemperature > 0.1;
                return aResult;
            }

            string aValueString;
            int aReadValue;
            // An error from reading the parameter is passed to the caller unchanged.
            aResult = m_Pritalio.ReadMachineParameterValue(ReadTemperatureSensorConnectedId, out aValueString);
            if (aResult != Result.NoError)
            {
                return aResult;
            }

            // An empty or null parameter value is treated as a disconnected dispenser, not as an
            // invalid parameter.
            if (string.IsNullOrEmpty(aValueString))
            {
                return Result.DispenserNotConnectedError;
            }

            System.Globalization.NumberFormatInfo aFormatInfo;
            aFormatInfo = new System.Globalization.NumberFormatInfo();
            // A fixed '.' decimal separator with no group separator means "1.5" parses the same
            // way on every system culture.
            aFormatInfo.NumberDecimalSeparator = ".";
            aFormatInfo.NumberGroupSeparator = "";
            aFormatInfo.NumberGroupSizes = new int[] { 3 };

            double aReadValueDouble;
            if (double.TryParse(aValueString, System.Globalization.NumberStyles.Float, aFormatInfo, out aReadValueDouble))
            {
                // Any magnitude above 0.001 counts as mounted, so "0.5" or "-2" sets isMounted to
                // true here.
                isMounted = Math.Abs(aReadValueDouble) > 0.001;
            }

            // The integer parse uses the current culture and default styles, so a value such as
            // "0.5" returns InvalidParameter, even though the float parse above may already have
            // set isMounted to true.
            bool aIsParameterValueValid = int.TryParse(aValueString, out aReadValue);

            if (!aIsParameterValueValid)
            {
                return Result.InvalidParameter;
            }

            // A non-zero integer forces mounted; "0" leaves the false result from the float parse.
            if (aReadValue != 0)
            {
                isMounted = true;
            }

            return Result.NoError;
        }

        /// <summary> Get current pen up height with dispenser. </summary>
        private double PenUpHeight_mm
        {
            // Returns -1 as an "uncalibrated" marker when the surface height or the needle
            // distance is not positive. Example: surface 20, needle distance 2 and hub 3 give 20 -
            // 2 - 3 = 15.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                double aPenUpHeight_mm = SurfaceHeightRaw_mm;
                if (aPenUpHeight_mm <= 0)
                {
                    return -1;
                }

                if (m_Pritalio.PritalioSettings.Dispenser.NeedleDistanceToMaterial_mm <= 0)
                {
                    return -1;
                }

                // A negative hub is treated as zero here, so hub -1 with the numbers above gives
                // 18, not 19.
                aPenUpHeight_mm -= Math.Max(0, m_Pritalio.PritalioSettings.Dispenser.NeedleDistanceToMaterial_mm);
                aPenUpHeight_mm -= Math.Max(0, m_Pritalio.PritalioSettings.Dispenser.PenDownHub_mm);

                // The result never goes below 0, so a calibrated setup yields at least 0 and never
                // the -1 marker.
                return Math.Max(0, aPenUpHeight_mm);
            }
        }

        /// <summary>
        /// Gets the current pen up and pen down heights in mm
        /// </summary>
        /// <param name="thePenUpHeight_mm">The pen up height value in mm</param>
        /// <param name="thePenDownHeight_mm">The pen down height value in mm</param>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CalcPenHeights(out double thePenUpHeight_mm, out double thePenDownHeight_mm)
        {
            StringBuilder aInfoStr = new StringBuilder();

            double aDispenserTopographyDelta_mm = 0;
            Point2D aCurrentPosition_mm = null;
            CAATransformationBuilder aDispenserTopography = null;

            // A -1 from PenUpHeight_mm becomes DispenserNotCalibrated, with the pen-down height
            // left at -1.
            thePenUpHeight_mm = PenUpHeight_mm;
            thePenDownHeight_mm = -1;

            if (thePenUpHeight_mm < 0)
            {
                return Result.DispenserNotCalibrated;
            }

            // When topography exists for the dispense head, a current position is required and
            // ApplyTopography must accept it; either failure returns InvalidParameter, with the
            // pen-down height still -1.
            aDispenserTopography = GetTopographyForCurrentPosition(HeadTypes.DispenseHead, out aCurrentPosition_mm);

            if (aDispenserTopography != null)
            {
                if (aCurrentPosition_mm == null)
                {
                    return Result.InvalidParameter;
                }

                bool aUseDispenserTopography = ApplyTopography(ref aDispenserTopographyDelta_mm, aCurrentPosition_mm, aDispenserTopography);
                if (!aUseDispenserTopography)
                {
                    return Result.InvalidParameter;
                }

                aInfoStr.AppendFormat("\nTopo Info: aDispenserTopographyDelta_mm = {0}", aDispenserTopographyDelta_mm);
            }
            else
            {
                aInfoStr.Append("\nTopo Info: no dispenser topography");
            }

            // The raw hub value is added here, unlike in PenUpHeight_mm, where a negative hub was
            // clamped to zero.
            thePenDownHeight_mm = thePenUpHeight_mm + m_Pritalio.PritalioSettings.Dispenser.PenDownHub_mm;

            // A negative delta lowers both heights, and a positive one raises only pen down. With
            // up 15 and hub 3, a delta of -0.5 gives up 14.5 and down 17.5, while +0.5 gives up 15
            // and down 18.5.
            if (aDispenserTopographyDelta_mm < 0)
            {
                thePenUpHeight_mm += aDispenserTopographyDelta_mm;
                thePenDownHeight_mm = thePenUpHeight_mm + m_Pritalio.PritalioSettings.Dispenser.PenDownHub_mm;
                aInfoStr.AppendFormat("...thePenUpHeight_mm = {0}", thePenUpHeight_mm);
            }
            else
            {
                thePenDownHeight_mm += aDispenserTopographyDelta_mm;
                aInfoStr.AppendFormat("\nthePenUpHeight_mm = {0}", thePenUpHeight_mm);
            }

            aInfoStr.AppendFormat("...thePenDownHeight_mm = {0}", thePenDownHeight_mm);
            aInfoStr.AppendFormat("\nPenDownHub_mm = {0}", m_Pritalio.PritalioSettings.Dispenser.PenDownHub_mm);
            aInfoStr.AppendFormat("\nSurfaceHeight_mm = {0}", m_Pritalio.PritalioSettings.SurfaceHeight_mm);
            aInfoStr.AppendFormat("\nNeedleDistanceToMaterial_mm = {0}", m_Pritalio.PritalioSettings.Dispenser.NeedleDistanceToMaterial_mm);

            if (m_Pritalio.PritalioSettings.Dispenser.OffsetZ_mmSpecified)
            {
                aInfoStr.AppendFormat("\nOffsetZ = {0}", m_Pritalio.PritalioSettings.Dispenser.OffsetZ_mm);
            }
            else
            {
                aInfoStr.Append("\nOffsetZ not specified");
            }

            return Result.NoError;
        }

        /// <summary>
        /// Checks the shot size of the Dispenser
        /// </summary>
        /// <param name="theShotSize_mm">the measured size in mm</param>
        /// <param name="theMeasuredResults_mm">a list of measurement results</param>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CheckDispenseShotSize(out double theShotSize_mm, ref List<double> theMeasuredResults_mm)
        {
            List<Point2D> aShotPoints_mm;
            Result aResult;

            // The caller's list is always replaced with a new empty one before any check, so
            // earlier contents are discarded.
            theMeasuredResults_mm = new List<double>();

            // Every error path sets the shot size to -1.
            if (IsInDispenseMode == false)
            {
                theShotSize_mm = -1;
                return Result.DispenserNotInDispenseMode;
            }

            // An empty point list means the measurement area or point count is not set up, which
            // is reported as not calibrated.
            aShotPoints_mm = fillPointList(m_Pritalio.PritalioSettings.Dispenser.NumberOfPointsForSizeMeasurement);

            if (aShotPoints_mm.Count < 1)
            {
                theShotSize_mm = -1;
                return Result.DispenserNotCalibrated;
            }

            // The shots are dispensed first and measured afterwards; a dispense error skips the
            // measurement entirely.
            aResult = dispenseInSizeMeasurementArea(aShotPoints_mm, null);

            if (aResult != Result.NoError)
            {
                theShotSize_mm = -1;
                return aResult;
            }

            return measureSizes(theMeasuredResults_mm, aShotPoints_mm, out theShotSize_mm);
        }

        /// <summary>
        /// Measured each dispensed shot, according to the given camera settings
        /// </summary>
        /// <param name="theMeasuredResults_mm">A measured results list</param>
        /// <param name="aShotPoints_mm">A list of shot points</param>
        /// <param name="theShotSize_mm">The shot size</param>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result measureSizes(List<double> theMeasuredResults_mm, List<Point2D> aShotPoints_mm, out double theShotSize_mm)
        {
            int count;
            // With three or more points the first two shots are not measured. Five points measure
            // indices 2, 3 and 4, while two points measure both.
            int startIndex = 2;

            if (aShotPoints_mm.Count < 3)
            {
                startIndex = 0;
            }

            // The camera parameters and focus height are set once before the loop; a focus error
            // aborts before any move.
            m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.CalibrationCenter);
            m_Pritalio.Camera.InitFindCirclesParams();

            Result aResult = m_Pritalio.Camera.FocusController.MoveToFocusHeight();
            if (aResult != Result.NoError)
            {
                theShotSize_mm = -1;
                return aResult;
            }

            for (count = startIndex; count < aShotPoints_mm.Count; count++)
            {
                // A move error aborts the whole measurement and discards the radii collected so
                // far.
                aResult = m_Pritalio.Movement.MoveAbs(aShotPoints_mm[count]);

                if (aResult != Result.NoError)
                {
                    theShotSize_mm = -1;
                    return aResult;
                }

                double aRadius_mm = 0;
                Point2D aOffset_mm = new Point2D();
                aResult = m_Pritalio.Camera.SearchController.FindAndReturnBestCircle(ref aRadius_mm, ref aOffset_mm);

                // A rejected circle offset is tolerated and recorded as -1; any other error ends
                // the measurement.
                switch (aResult)
                {
                    case Result.NoError:
                    case Result.InspectionCircleMeasureOffsetRejected:
                        break;

                    default:
                        theShotSize_mm = -1;
                        return aResult;
                }

                if (aResult == Result.NoError)
                {
                    theMeasuredResults_mm.Add(aRadius_mm);
                }
                else
                {
                    theMeasuredResults_mm.Add(-1);
                }
            }

            // Only non-negative radii are averaged. The radii 0.40, -1 and 0.44 give (0.40 + 0.44)
            // / 2 = 0.42.
            int aCounter = 0;
            theShotSize_mm = 0;

            foreach (double aValue in theMeasuredResults_mm)
            {
                if (aValue >= 0)
                {
                    aCounter++;
                    theShotSize_mm += aValue;
                }
            }

            // If every shot was rejected there is nothing to average, and the rejection result is
            // returned with size -1.
            if (aCounter < 1)
            {
                theShotSize_mm = -1;
                return Result.InspectionCircleMeasureOffsetRejected;
            }

            theShotSize_mm = theShotSize_mm / aCounter;

            return Result.NoError;
        }

        /// <summary>
        /// Measures the offset between the camera and a dispensed shot
        /// </summary>
        /// <param name="theManualCenteringDelegate">An event handler for the centering step, called when auto centering is not possible</param>
        /// <returns>result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result MeasureOffsetXY(EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate)
        {
            // The dispense time is saved so the finally block can restore it after the temporary
            // override below. A saved value of zero or less is not restored, so it stays
            // overridden.
            double dispenseTime = m_Pritalio.PritalioSettings.DispenseTime_ms;

            try
            {
                if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                {
                    // activate vaccum
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.VacuumClean);
                }

                m_Pritalio.Head.SetActiveHead(HeadTypes.DispenseHead, false);

                // get camera size and derivate shot points
                double aCamSizeX_mm = 0;
                double aCamSizeY_mm = 0;
                m_Pritalio.Camera.ImageSettings.GetCameraImageSize(ref aCamSizeX_mm, ref aCamSizeY_mm);

                // The camera image size is clamped to 5–40 mm on each axis.
                aCamSizeX_mm = Math.Max(5, Math.Min(aCamSizeX_mm, 40));
                aCamSizeY_mm = Math.Max(5, Math.Min(aCamSizeY_mm, 40));
                // Each step is at least one clamped image size, even if the configured step is
                // smaller.
                Point2D aCompleteStep_mm = new Point2D(
                             Math.Max(m_Pritalio.PritalioSettings.Dispenser.MeasurementSizeSteps_mm.X, aCamSizeX_mm),
                             Math.Max(m_Pritalio.PritalioSettings.Dispenser.MeasurementSizeSteps_mm.Y, aCamSizeY_mm));

                // The candidate is one step to the right of the last measurement point. It also
                // moves one step in Y when the last point lies more than 0.005 mm above YMin.
                Point2D aPoint_mm = m_Pritalio.PritalioSettings.Dispenser.LastSizeMeasurementPoint_mm + new Point2D(aCompleteStep_mm.X, 0);
                if ((aPoint_mm.Y - 0.005) > m_Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm.YMin)
                {
                    aPoint_mm.Y += aCompleteStep_mm.Y;
                }

                // The candidate point is fitted into the measurement area, using the same step,
                // before the head moves.
                movePointIntoArea(aPoint_mm, m_Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm, aCompleteStep_mm);

                // move head and do a first dispense shot
                Result aResult = m_Pritalio.Head.MoveAbs(aPoint_mm);
                if (aResult != Result.NoError)
                {
                    return aResult;
                }

                // A dispense time of 0.001 ms or less is replaced with 200 ms. Otherwise a
                // positive offset-teaching time overrides it. With an original time of 0, the
                // value 200 is never restored afterwards.
                if (m_Pritalio.PritalioSettings.DispenseTime_ms <= 0.001)
                {
                    m_Pritalio.PritalioSettings.DispenseTime_ms = 200;
                }
                else if (m_Pritalio.PritalioSettings.Dispenser.OffsetTeachingTime_ms > 0)
                {
                    m_Pritalio.PritalioSettings.DispenseTime_ms = m_Pritalio.PritalioSettings.Dispenser.OffsetTeachingTime_ms;
                }

                var aTeachSettingsController = new GALDELIO.Pritalio.Machines.Calibration.TeachCameraSettingsController(m_Pritalio);
                aTeachSettingsController.Parameters.IsAutomaticMode = true;
                aTeachSettingsController.ManualCenteringDelegate = theManualCenteringDelegate;

                // The mode is checked after the head has moved and the time has changed; the
                // finally block still restores the time.
                if (IsInDispenseMode == false)
                {
                    return Result.DispenserNotInDispenseMode;
                }

                // The point is stored before teaching starts, so the next call continues from here
                // even if teaching fails.
                Point2D.DeepCopyValues(aPoint_mm, m_Pritalio.PritalioSettings.Dispenser.LastSizeMeasurementPoint_mm);

                aTeachSettingsController.StartStep(m_Pritalio.InvokableForm, SetUpControllerMode.Advanced);

                // The offset setting is updated only when teaching produced an offset; otherwise
                // the old offset is kept and the rejection result is returned.
                if (aTeachSettingsController.Parameters.DispenserOffset_mm != null)
                {
                    Point2D.DeepCopyValues(aTeachSettingsController.Parameters.DispenserOffset_mm, m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm);
                    return Result.NoError;
                }

                return Result.InspectionCircleMeasureOffsetRejected;
            }
            finally
            {
                if (dispenseTime > 0)
                {
                    m_Pritalio.PritalioSettings.DispenseTime_ms = dispenseTime;
                }
            }
        }

        /// <summary>
        /// checks if exchange is still needed (temperature sensor still mounted)
        /// </summary>
        /// <param name="isOperationNeeded">indicates if exchange is still needed</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void checkExchangeStillNeeded(out bool isOperationNeeded)
        {
            Result aResult;
            bool aIsValid;
            // Exchange is reported as needed only if all five checks succeed and each one still
            // finds the sensor mounted.
            isOperationNeeded = false;

            aResult = CheckTemperatureSensorState(out aIsValid);

            int aCounter = 1;
            // The sensor is polled up to five times, 200 ms apart, which is about 800 ms in total.
            // DoEvents keeps the UI message loop running between polls, and any error or "not
            // mounted" reading ends the loop early.
            while (aResult == Result.NoError && aIsValid && aCounter < 5)
            {
                System.Threading.Thread.Sleep(200);
                System.Windows.Forms.Application.DoEvents();
                aCounter++;
                aResult = CheckTemperatureSensorState(out aIsValid);
            }

            if (aResult == Result.NoError && aIsValid)
            {
                isOperationNeeded = true;
            }
        }

        /// <summary>
        /// Gets ref value indicating, whether the Temp measurement is supported or not.
        /// </summary>
        public override bool SupportsTemperatureSensor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This variant always reports a temperature sensor.
                return true;
            }
        }
    }
}
