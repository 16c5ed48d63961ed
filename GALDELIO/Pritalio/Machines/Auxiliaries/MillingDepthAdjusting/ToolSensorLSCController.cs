/*
 * Checks with the camera whether the machine's X/Y position still matches the tool sensor
 * reference fiducial, and also runs a repeated version of the same measurement that logs each
 * result to a CSV file. Both paths follow the same sequence through the PritalioController: move
 * to the sensor position, reuse the stored sensor Z height or find it by autofocus, bring the
 * camera axis to that height, load the toolholder fiducial camera parameters, then search the
 * fiducial and compare its position with LSCOffset_mm. The lost step check runs at most twice. A
 * failed first pass reinitializes the axes and calls itself once with isRepeat set, and only that
 * second pass shows messages to the user.
 */
using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using System;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    /// <summary>
    /// Checks the tool position at the tool sensor with the camera.
    /// </summary>
    public class ToolSensorLSCController
    {
        #region Fields
        /// <summary>
        /// Machine controller through which every motion, camera, settings and dialog call in this
        /// class is made; it is set once by the constructor.
        /// </summary>
        private PritalioController m_Pritalio;
        #endregion Fields

        #region Construction
        /// <summary>
        /// Pritalio ToolSensorLSCController Constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        public ToolSensorLSCController(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
        }

        #endregion Construction

        #region Public methods

        /// <summary>
        /// The stress test for the LSC.
        /// </summary>
        /// <param name="theRepeat"></param>
        /// <param name="theToolId"></param>
        /// <returns></returns>
        public Result StressTest(int theRepeat, int theToolId)
        {
            // Holds the result of each motion or camera step; the first result that is not Default
            // is returned at once.
            Result theResult = Result.Default;
            Result resultFiducial = Result.Default;
            bool success = false;
            FiducialSearchResult theFiducialResult;

            // If the user cancels the dialog, nothing is written and the method returns 0.
            using (SaveFileDialog Dialog = new SaveFileDialog())
            {
                Dialog.DefaultExt = "*.csv";
                Dialog.Filter = "CSV|*.csv";
                Dialog.FilterIndex = 2;
                Dialog.RestoreDirectory = true;

                if (Dialog.ShowDialog() == DialogResult.OK)
                {
                    // Disposing the writer also closes the stream the dialog opened.
                    using (Stream stream = Dialog.OpenFile())
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.WriteLine("LSC-Stresstest");
                        writer.WriteLine(DateTime.Now);

                        // Each pass repeats the whole sequence, from corner move and axis
                        // initialization to fiducial search, so every row is an independent
                        // measurement. A repeat count of zero or less writes only the two header
                        // lines.
                        for (int i = 0; i < theRepeat; i++)
                        {
                            // Move to the reference corner and initialize the axes
                            if (m_Pritalio.InvertedAxis == ID.AxisID.X)
                            {
                                // With an inverted X axis, the reference corner lies 2 mm inside
                                // the soft frame's XMax edge instead of at X = 2.
                                theResult = m_Pritalio.Movement.MoveAbs(new Point2D(
                                    (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax - 2),
                                    2));
                            }
                            else
                            {
                                theResult = m_Pritalio.Movement.MoveAbs(new Point2D(2, 2));
                            }
                            // An early return leaves the rows already written in the file, because
                            // the writer is flushed after each pass and disposed on return.
                            if (theResult != Result.Default)
                                return theResult;

                            theResult = m_Pritalio.Startup.InitializizeAxes();
                            if (theResult != Result.Default)
                                return theResult;

                            // Move to the tool sensor
                            theResult = m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm);
                            // The machine is synchronized before the move result is checked, so
                            // the motion is finished even when the move reports an error.
                            m_Pritalio.SynchronizeMachine();
                            if (theResult != Result.Default)
                                return theResult;

                            // Determine the Z position of the sensor by autofocus if not yet known
                            if (m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm < 0)
                            {
                                // On a machine with a full Z1 axis and the camera on Z2, Z1 is
                                // moved to 0 before autofocus.
                                if (m_Pritalio.ZAxis1.IsFullAxis && m_Pritalio.ZAxisWithCamera == ID.AxisID.Z2)
                                {
                                    theResult = m_Pritalio.ZAxis1.MoveAbsZ(0);
                                    if (theResult != Result.Default)
                                        return theResult;
                                }

                                // Requires the focus controller to be a Focus_Pritalio; for any
                                // other type the as-cast yields null and the call throws.
                                theResult = (m_Pritalio.Camera.FocusController as Focus_Pritalio).AutoFocus(false);
                                if (theResult != Result.Default)
                                    return theResult;

                                // As in CheckLostStep, a positive Z1 expected position is added here.
                                m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm = m_Pritalio.Movement.CurrentPosition_mm.Z;
                                if (m_Pritalio.ZAxis1.ExpectedZPosition_mm > 0)
                                {
                                    m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm += m_Pritalio.ZAxis1.ExpectedZPosition_mm;
                                }
                                // Saving the height makes later passes and later lost step checks
                                // skip autofocus, because only a negative stored value triggers
                                // it.
                                m_Pritalio.PritalioSettings.SaveSettings();
                            }

                            // The sensor height is reached by both Z axes together. If Z2 sits
                            // below the stored height, only the difference is driven: for example,
                            // a height of 15.0 with Z2 at 4.0 moves ZAxis to 11.0. Otherwise Z1 is
                            // parked at 0 and ZAxis is moved to the full height.
                            if (m_Pritalio.ZAxis1.IsFullAxis && m_Pritalio.ZAxisWithCamera == ID.AxisID.Z2)
                            {
                                if (m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm
                                    - m_Pritalio.Movement.CurrentZ2Position_mm > 0)
                                {
                                    theResult = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm
                                        - m_Pritalio.Movement.CurrentZ2Position_mm);
                                    if (theResult != Result.Default)
                                        return theResult;
                                }
                                else
                                {
                                    theResult = m_Pritalio.ZAxis1.MoveAbsZ(0);
                                    if (theResult != Result.Default)
                                        return theResult;

                                    theResult = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm);
                                    if (theResult != Result.Default)
                                        return theResult;
                                }
                            }
                            else
                            {
                                theResult = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm);
                                if (theResult != Result.Default)
                                    return theResult;
                            }

                            // Clears drawings from earlier passes before the new search draws its
                            // overlay.
                            m_Pritalio.Camera.ClearOverlay();

                            theResult = m_Pritalio.Camera.LoadCameraParameterSet(
                                CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.ToolholderFiducial, m_Pritalio.Host),
                                false);
                            if (theResult != Result.Default)
                                return theResult;

                            // Synchronizing and then pausing for 100 ms lets the machine settle
                            // before the camera image is evaluated.
                            m_Pritalio.SynchronizeMachine();
                            Thread.Sleep(100);

                            // These diameter limits are written into the shared search
                            // configuration on every pass, so they replace whatever values it held
                            // before.
                            m_Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = 1;
                            m_Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter = 1.5;
                            m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = 0.8;

                            success = false;
                            theFiducialResult = new FiducialSearchResult();
                            // The search is tried a second time if the first attempt fails or
                            // finds nothing, and the second outcome is kept without further
                            // checks.
                            resultFiducial = m_Pritalio.Camera.SearchController.FindBestFiducial(out success, out theFiducialResult);
                            if (resultFiducial != Result.Default || !success)
                            {
                                resultFiducial = m_Pritalio.Camera.SearchController.FindBestFiducial(out success, out theFiducialResult);
                            }

                            // Pending UI messages are processed between the two overlay clears so
                            // that the overlay drawn by the search is removed from the display.
                            Application.DoEvents();
                            m_Pritalio.Camera.ClearOverlay();
                            Application.DoEvents();
                            m_Pritalio.Camera.ClearOverlay();

                            Point2D theFiducialPosition = new Point2D(
                                theFiducialResult.PosX,
                                theFiducialResult.PosY);

                            // Each row holds LSCOffset_mm minus the found position, the text "Pos:
                            // ", and the distance between the two points. A failed search still
                            // writes a row built from the result values.
                            writer.WriteLine((m_Pritalio.PritalioSettings.ToolDepthSensor.LSCOffset_mm - theFiducialPosition).ToString() + "Pos: " +
                                theFiducialPosition.DistanceTo(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCOffset_mm).ToString());

                            // Flushing each row keeps the file current while a long run is still
                            // in progress.
                            writer.Flush();
                        }
                    }
                }
            }

            // The literal 0 converts implicitly to the Result type.
            return 0;
        }

        /// <summary>
        /// Checks for lost steps by locating the reference fiducial at the tool sensor.
        /// </summary>
        /// <returns></returns>
        public Result CheckLostStep()
        {
            // Public entry for the first pass; a failed first pass triggers one repeat internally.
            return checkLostStep(false);
        }
        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Returns Default when the check is skipped or the fiducial lies within MaxLSCDeviation_mm
        /// of LSCOffset_mm. Otherwise it returns a motion or camera error, Result.Retry, or
        /// ERR_LOST_STEP. It recurses at most once, because the repeat pass never calls itself.
        /// </summary>
        private Result checkLostStep(bool isRepeat)
        {
            Result result = Result.Default;
            Result resultFiducial;
            bool computedOutput = false;
            FiducialSearchResult theFiducialResult;

            // Virtual machines, an active LSC measurement, a missing or uninitialized camera, and
            // a missing or disabled tool depth sensor all skip the check and return Default, which
            // looks the same to callers as a pass.
            if (m_Pritalio.IsVirtual)
                return Result.Default;

            if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.LSCMeasurement))
                return Result.Default;

            if (m_Pritalio.Camera == null || !m_Pritalio.Camera.IsCameraInitialized)
                return Result.Default;

            if (m_Pritalio.PritalioSettings.ToolDepthSensor == null || !m_Pritalio.PritalioSettings.ToolDepthSensor.EnableLSC)
                return Result.Default;

            // Move to the tool sensor
            result = m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm);
            // Synchronizing makes the motion complete before the camera parameters are loaded and
            // Z is moved.
            m_Pritalio.SynchronizeMachine();
            if (result != Result.Default)
                return result;

            // Unlike the stress test, the camera parameter set is loaded here before the Z axes
            // move.
            result = m_Pritalio.Camera.LoadCameraParameterSet(
                CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.ToolholderFiducial, m_Pritalio.Host),
                false);
            if (result != Result.Default)
                return result;

            // Determine the Z position of the sensor by autofocus if not yet known
            if (m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm < 0)
            {
                if (m_Pritalio.ZAxis1.IsFullAxis && m_Pritalio.ZAxisWithCamera == ID.AxisID.Z2)
                {
                    result = m_Pritalio.ZAxis1.MoveAbsZ(0);
                    if (result != Result.Default)
                        return result;
                }

                result = (m_Pritalio.Camera.FocusController as Focus_Pritalio).AutoFocus(false);
                if (result != Result.Default)
                    return result;

                m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm = m_Pritalio.Movement.CurrentPosition_mm.Z;
                // A positive expected Z1 position is added to the focused Z, so the stored sensor
                // height includes the Z1 offset, e.g. focus at 12.0 with Z1 expected at 3.0 stores
                // 15.0. The stress test stores the sensor height the same way.
                if (m_Pritalio.ZAxis1.ExpectedZPosition_mm > 0)
                {
                    m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm += m_Pritalio.ZAxis1.ExpectedZPosition_mm;
                }
                m_Pritalio.PritalioSettings.SaveSettings();
            }

            // Same Z positioning as in StressTest. If Z2 is below the stored height, ZAxis moves
            // by the difference; otherwise Z1 goes to 0 first and ZAxis moves to the full height.
            if (m_Pritalio.ZAxis1.IsFullAxis && m_Pritalio.ZAxisWithCamera == ID.AxisID.Z2)
            {
                if (m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm
                    - m_Pritalio.Movement.CurrentZ2Position_mm > 0)
                {
                    result = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm
                        - m_Pritalio.Movement.CurrentZ2Position_mm);
                    if (result != Result.Default)
                        return result;
                }
                else
                {
                    result = m_Pritalio.ZAxis1.MoveAbsZ(0);
                    if (result != Result.Default)
                        return result;

                    result = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm);
                    if (result != Result.Default)
                        return result;
                }
            }
            else
            {
                result = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm);
                if (result != Result.Default)
                    return result;
            }

            // Clear, synchronize and a 100 ms pause prepare a settled image for the fiducial
            // search.
            m_Pritalio.Camera.ClearOverlay();
            m_Pritalio.SynchronizeMachine();
            Thread.Sleep(100);

            // Reset so that a stale value cannot pass the acceptance test below.
            computedOutput = false;
            theFiducialResult = new FiducialSearchResult();

            // Search the reference fiducial, a second try if the first one fails
            if (m_Pritalio.Camera.SearchControllerNT is Imaging_None)
            {
                // When SearchControllerNT is Imaging_None, the older SearchController is used. Its
                // diameter limits are written into the configuration and applied by
                // SetFiducialValues before searching.
                m_Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = 1;
                m_Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter = 1.5;
                m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = 0.8;
                m_Pritalio.Camera.SearchController.SetFiducialValues();

                resultFiducial = m_Pritalio.Camera.SearchController.FindBestFiducial(out computedOutput, out theFiducialResult);
                if (resultFiducial != Result.Default || !computedOutput)
                {
                    resultFiducial = m_Pritalio.Camera.SearchController.FindBestFiducial(out computedOutput, out theFiducialResult);
                }
            }
            else
            {
                // The NT controller searches for a yellow circle with the Hough algorithm, using
                // fixed size arguments and the quality from the toolholder fiducial settings.
                resultFiducial = m_Pritalio.Camera.SearchControllerNT.FindCircle(
                    1,
                    0.9,
                    1.1,
                    m_Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality,
                    Imaging_Base.CircleType.Yellow,
                    Imaging_Base.AlgoType.Hough,
                    out computedOutput,
                    out theFiducialResult);
                if (resultFiducial != Result.Default || !computedOutput)
                {
                    resultFiducial = m_Pritalio.Camera.SearchControllerNT.FindCircle(
                        1,
                        0.9,
                        1.1,
                        m_Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality,
                        Imaging_Base.CircleType.Yellow,
                        Imaging_Base.AlgoType.Hough,
                        out computedOutput,
                        out theFiducialResult);
                }
            }

            // Processes pending UI messages so the search overlay can be cleared from the display.
            Application.DoEvents();
            m_Pritalio.Camera.ClearOverlay();

            // Fiducial found within the allowed deviation: no lost step
            if (computedOutput
                && theFiducialResult.Diameter_mm > 0
                && new Point2D(theFiducialResult.PosX, theFiducialResult.PosY).DistanceTo(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCOffset_mm) < m_Pritalio.PritalioSettings.ToolDepthSensor.MaxLSCDeviation_mm)
            {
                // Passing needs a reported fiducial with a positive diameter that lies closer to
                // LSCOffset_mm than MaxLSCDeviation_mm.
                return Result.Default;
            }

            // Second pass after axis initialization; any failure here is reported to the user
            // instead of being repeated.
            if (isRepeat)
            {
                // A fiducial was reported but failed the diameter or deviation test, so the
                // position is treated as lost without offering a retry.
                if (computedOutput)
                {
                    m_Pritalio.EventsAndMessages.ShowError(
                        m_Pritalio.MainApplicationForm,
                        GALDELIO.Pritalio.Machines.Common.TranslationWrapper.format("ToolControlling.LostStepCheck.WrongDeviation", "GALDELIO.Pritalio.Machines.ToolControlling.LostStepCheck"),
                        GALDELIO.Pritalio.Machines.Common.TranslationWrapper.format("ToolControlling.LostStepCheck.WrongDeviationDetail", "GALDELIO.Pritalio.Machines.ToolControlling.LostStepCheck"));

                    return Result.ERR_LOST_STEP;
                }

                // No fiducial was found at all, so the user can choose Retry or Cancel.
                DialogResult dialogResult = m_Pritalio.EventsAndMessages.ShowMessage(
                    m_Pritalio.InvokableForm,
                    m_Pritalio.MainApplicationForm,
                    GALDELIO.Pritalio.Machines.Common.TranslationWrapper.format("ToolControlling.LostStepCheck.LostTool", "GALDELIO.Pritalio.Machines.ToolControlling.LostStepCheck"),
                    GALDELIO.Pritalio.Machines.Common.TranslationWrapper.format("ToolControlling.LostStepCheck.LostToolDetail", "GALDELIO.Pritalio.Machines.ToolControlling.LostStepCheck"),
                    MessageBoxButtons.RetryCancel,
                    MessageBoxIcon.Error);

                // Any answer other than Retry, including closing the dialog, ends with
                // ERR_LOST_STEP.
                if (dialogResult != DialogResult.Retry)
                {
                    return Result.ERR_LOST_STEP;
                }

                // Result.Retry is handed back to the caller; this method does not loop on it.
                return Result.Retry;
            }

            // Fiducial found close to the expected position: move to the reference corner first
            if (computedOutput
                && theFiducialResult.Diameter_mm > 0
                && new Point2D(theFiducialResult.PosX, theFiducialResult.PosY).DistanceTo(m_Pritalio.PritalioSettings.ToolDepthSensor.LSCOffset_mm) < 0.5)
            {
                // Only a fiducial within 0.5 mm of the offset leads to the reference corner move
                // before axis initialization. For example, with MaxLSCDeviation_mm at 0.2, a
                // fiducial 0.3 mm away triggers the corner move. A fiducial 0.8 mm away, or none
                // at all, skips the move, and the axes are initialized from the sensor position.
                if (m_Pritalio.InvertedAxis == ID.AxisID.X)
                {
                    result = m_Pritalio.Movement.MoveAbs(new Point2D(
                        (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax - 2),
                        2));
                }
                else
                {
                    result = m_Pritalio.Movement.MoveAbs(new Point2D(2, 2));
                }
                if (result != Result.Default)
                    return result;
            }

            // Initialize the axes and check again
            result = m_Pritalio.Startup.InitializizeAxes();
            // An initialization error ends the check before the repeat pass.
            if (result != Result.Default)
                return result;

            // The repeat pass runs every guard and the full positioning and search sequence again,
            // then judges the result with isRepeat set.
            return checkLostStep(true);
        }
        #endregion Private methods
    }
}
