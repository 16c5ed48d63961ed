using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using Mode = GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Interface of the GALDELIO Device "GALDELIO.Core.Client.Scanner"
    /// </summary>
    public interface IScanner
    {
        #region Methods

        #region Calibration

        /// <summary>
        /// Add calibration data to a 2D correction file.
        /// </summary>
        /// <param name="theFile">Calibration file.</param>
        /// <returns>Result</returns>
        Result AddCalibrationData(String theFile);

        /// <summary>
        /// Add calibration data to a 3D correction file.
        /// </summary>
        /// <param name="theFile">Calibration file.</param>
        /// <param name="theZ_um">Depth.</param>
        /// <returns>Result</returns>
        Result AddCalibrationData3D(String theFile, Double theZ_um);

        /// <summary>
        /// Do a calibration.
        /// </summary>
        /// <param name="theMode">Calibration mode.</param>
        /// <returns>Result</returns>
        Result Calibrate(Mode.CalibrationMode theMode);

        /// <summary>
        /// Create a correction file for 3D correction.
        /// </summary>
        /// <param name="theCorrectionFile3D">Filename of the calibration file.</param>
        /// <param name="theLayerData">Store for focus depth and 2D GALDELIO Calibration Files.</param>
        /// <returns>Result</returns>
        Result CreateCorrectionFile3D(String theCorrectionFile3D, System.Collections.Generic.Dictionary<Double, String> theLayerData);

        /// <summary>
        /// Gets the scanner axis resolution.
        /// </summary>
        /// <param name="theAxisID">Axis to get the resolution for see <see cref="AxisID"/> for valid list of axis IDs.</param>
        /// <param name="theResolution_um_per_bit">Resolution settings in [µm/bit] for the given axis.</param>
        /// <returns>Result</returns>
        Result GetAxisResolution(AxisID theAxisID, out Double theResolution_um_per_bit);

        /// <summary>
        /// Gets the correction file.
        /// </summary>
        /// <param name="theFile">Out parameter of the correction file name.</param>
        /// <returns>Result</returns>
        Result GetCorrectionFile(out String theFile);

        /// <summary>
        /// Gets the correction file 3D.
        /// </summary>
        /// <param name="theFile">Out parameter of the correction file name.</param>
        /// <returns>Result</returns>
        Result GetCorrectionFile3D(out String theFile);

        /// <summary>
        /// Gets the inner processing volume.
        /// </summary>
        /// <param name="theSizeX_um">Out parameter of max. x-position in [µm].</param>
        /// <param name="theSizeY_um">Out parameter of max. y-position in [µm].</param>
        /// <param name="theSizeZ_um">Out parameter of max. z-position in [µm].</param>
        /// <returns>Result</returns>
        Result GetInnerProcessingVolume(out Double theSizeX_um, out Double theSizeY_um, out Double theSizeZ_um);

        /// <summary>
        /// Gets the outer processing volume.
        /// </summary>
        /// <param name="theSizeX_um">Out parameter of max. x-position in [µm].</param>
        /// <param name="theSizeY_um">Out parameter of max. y-position in [µm].</param>
        /// <param name="theSizeZ_um">Out parameter of max. z-position in [µm].</param>
        /// <returns>Result</returns>
        Result GetOuterProcessingVolume(out Double theSizeX_um, out Double theSizeY_um, out Double theSizeZ_um);

        /// <summary>
        /// Gets the correction file Z.
        /// </summary>
        /// <param name="theFile">Out parameter of the correction file name.</param>
        /// <returns>Result</returns>
        Result GetCorrectionFileZ(out String theFile);

        /// <summary>
        /// Reset 2D calibration.
        /// </summary>
        /// <returns>Result</returns>
        Result ResetCalibration();

        /// <summary>
        /// Reset 3D calibration.
        /// </summary>
        /// <returns>Result</returns>
        Result ResetCalibration3D();

        /// <summary>
        /// Reset z-calibration.
        /// </summary>
        /// <returns>Result</returns>
        Result ResetCalibrationZ();

        /// <summary>
        /// Reset the pyramid calibration in 3D z-axis.
        /// </summary>
        /// <returns>Result</returns>
        Result ResetPyramidCalibration3D();

        /// <summary>
        /// Sets the correction file.
        /// </summary>
        /// <param name="theFile">Filename of correction file.</param>
        /// <returns>Result</returns>
        Result SetCorrectionFile(String theFile);

        /// <summary>
        /// Sets the correction file 3D.
        /// </summary>
        /// <param name="theFile">Filename of correction file.</param>
        /// <returns>Result</returns>
        Result SetCorrectionFile3D(String theFile);

        /// <summary>
        /// Sets the correction file Z.
        /// </summary>
        /// <param name="theFile">Filename of correction file.</param>
        /// <returns>Result</returns>
        Result SetCorrectionFileZ(String theFile);

        /// <summary>
        /// Store a calibration backup file.
        /// </summary>
        /// <param name="theFile">Filename of calibration file.</param>
        /// <returns>Result</returns>
        Result StoreCalibrationFile(String theFile);

        /// <summary>
        /// Store a 3D calibration backup file.
        /// </summary>
        /// <param name="theFile">Filename of calibration file.</param>
        /// <returns>Result</returns>
        Result StoreCalibrationFile3D(String theFile);

        /// <summary>
        /// Store a Z calibration backup file.
        /// </summary>
        /// <param name="theFile">Filename of calibration file.</param>
        /// <returns>Result</returns>
        Result StoreCalibrationFileZ(String theFile);

        #endregion
        #region EndMove

        /// <summary>
        /// Gets the end movement.
        /// </summary>
        /// <param name="IsEnabled">Out parameter end move enabled.</param>
        /// <param name="theType">Out parameter of the end move type.</param>
        /// <param name="theLength_um">Out parameter end move length in [µm].</param>
        /// <returns>Result</returns>
        Result GetEndMoves(out Boolean IsEnabled, out Type.ScannerMoveType theType, out Double theLength_um);

        /// <summary>
        /// Sets the end movement.
        /// </summary>
        /// <param name="IsEnabled">Enable the end move.</param>
        /// <param name="theType">Set the end move type.</param>
        /// <param name="theLength_um">Length of the end move in [µm].</param>
        /// <returns>Result</returns>
        Result SetEndMoves(Boolean IsEnabled, Type.ScannerMoveType theType, Double theLength_um);

        #endregion
        #region ScannerProcess

        /// <summary>
        /// Calculate the estimated process time.
        /// </summary>
        /// <param name="theTime_us">Out parameter of estimated scanner process time.</param>
        /// <returns>Result</returns>
        Result GetEstimatedProcessTime(out Double theTime_us);

        /// <summary>
        /// Gets the focus offset.
        /// </summary>
        /// <param name="theFocusOffset_um">Out focus offset in [µm].</param>
        /// <returns>Result</returns>
        Result GetFocusOffset(out Double theFocusOffset_um);

        /// <summary>
        /// Get the home-jump option.
        /// </summary>
        /// <param name="theEnableStatus">Out parameter of state of the home-jump feature.</param>
        /// <returns>Result</returns>
        Result GetHomeJumpEnabled(out Boolean theEnableStatus);

        /// <summary>
        /// Gets the type of the pattern.
        /// </summary>
        /// <param name="thePattern">Out scanner idle pattern type.</param>
        /// <returns>Result</returns>
        Result GetIdlePattern(out Type.ScannerIdlePatternType thePattern);

        /// <summary>
        /// Gets the size of the pattern.
        /// </summary>
        /// <param name="theSize_percent">Out pattern size in percent.</param>
        /// <returns>Result</returns>
        Result GetIdlePatternSize(out Double theSize_percent);

        /// <summary>
        /// Gets idle pattern speed.
        /// </summary>
        /// <param name="theSpeed">Out pattern speed in [m/s].</param>
        /// <returns>Result</returns>
        Result GetIdlePatternSpeed(out Double theSpeed);

        /// <summary>
        /// Gets the list mode.
        /// </summary>
        /// <param name="theMode">Out scanner list mode.</param>
        /// <returns>Result</returns>
        Result GetListMode(out Mode.ScannerListMode theMode);

        /// <summary>
        /// Gets scanner offset.
        /// </summary>
        /// <param name="theX_um">Out offset in x-direction in [µm].</param>
        /// <param name="theY_um">Out offset in y-direction in [µm].</param>
        /// <returns>Result</returns>
        Result GetOffset(out Double theX_um, out Double theY_um);

        /// <summary>
        /// Gets scanner offset in z-direction.
        /// </summary>
        /// <param name="theZ_um">Out offset in z-direction in [µm].</param>
        /// <returns>Result</returns>
        Result GetOffsetZ(out Double theZ_um);

        /// <summary>
        /// Gets the scanner position.
        /// </summary>
        /// <param name="theX_um">Out parameter of x-position in [µm].</param>
        /// <param name="theY_um">Out parameter of y-position in [µm].</param>
        /// <returns>Result</returns>
        Result GetPosition(out Double theX_um, out Double theY_um);

        /// <summary>
        /// Gets the 3D scanner position.
        /// </summary>
        /// <param name="theX_um">Out parameter of x-position in [µm].</param>
        /// <param name="theY_um">Out parameter of y-position in [µm].</param>
        /// <param name="theZ_um">Out parameter of z-position in [µm].</param>
        /// <returns>Result</returns>
        Result GetPosition3D(out Double theX_um, out Double theY_um, out Double theZ_um);

        /// <summary>
        /// Gets the resolvers.
        /// </summary>
        /// <param name="theX_um">Out parameter of x-resolver.</param>
        /// <param name="theY_um">Out parameter of y-resolver.</param>
        /// <returns>Result</returns>
        Result GetResolvers(out Double theX_um, out Double theY_um);

        /// <summary>
        /// Gets the state of the software 2D correction.
        /// </summary>
        /// <param name="isEnabled">Out parameter of state of the software 2D correction.</param>
        /// <returns>Result</returns>
        Result GetUseGaldelioCorrection2D(out Boolean isEnabled);

        /// <summary>
        /// Gets the size of the scan field.
        /// </summary>
        /// <param name="theSizeX_um">Out parameter of scanfield size in x-direction in [µm].</param>
        /// <param name="theSizeY_um">Out parameter of scanfield size in y-direction in [µm].</param>
        /// <returns>Result</returns>
        Result GetScanFieldSize(out Double theSizeX_um, out Double theSizeY_um);

        /// <summary>
        /// Gets the start moves.
        /// </summary>
        /// <param name="IsEnabled">Out parameter of start move enabled.</param>
        /// <param name="theType">Out parameter of the start move type.</param>
        /// <param name="theLength_um">Out parameter of start move length in [µm].</param>
        /// <returns>Result</returns>
        Result GetStartMoves(out Boolean IsEnabled, out Type.ScannerMoveType theType, out Double theLength_um);

        /// <summary>
        /// Gets scannerprocess process area (all in 2D plane).
        /// </summary>
        /// <param name="theSizeX_um">Out parameter of max. x-position in [µm].</param>
        /// <param name="theSizeY_um">Out parameter of max. y-position in [µm].</param>
        /// <returns>Result</returns>
        Result GetWorkingAreaSize(out Double theSizeX_um, out Double theSizeY_um);

        /// <summary>
        /// Sets the focus offset.
        /// </summary>
        /// <param name="theFocusOffset_um">Focus offset in [µm].</param>
        /// <returns>Result</returns>
        Result SetFocusOffset(Double theFocusOffset_um);

        /// <summary>
        /// Activate the home-jump option.
        /// </summary>
        /// <param name="theEnableStatus">Home-jump option active/inactive.</param>
        /// <returns>Result</returns>
        Result SetHomeJumpEnabled(Boolean theEnableStatus);

        /// <summary>
        /// Sets the type of the pattern.
        /// </summary>
        /// <param name="thePattern">ScannerIdle pattern type.</param>
        /// <returns>Result</returns>
        Result SetIdlePattern(Type.ScannerIdlePatternType thePattern);

        /// <summary>
        /// Sets the size of the pattern.
        /// </summary>
        /// <param name="theSize_percent">Pattern size in percent.</param>
        /// <returns>Result</returns>
        Result SetIdlePatternSize(Double theSize_percent);

        /// <summary>
        /// Sets idle pattern speed.
        /// </summary>
        /// <param name="theSpeed">Pattern speed in [m/s].</param>
        /// <returns>Result</returns>
        Result SetIdlePatternSpeed(Double theSpeed);

        /// <summary>
        /// Sets the list mode.
        /// </summary>
        /// <param name="theMode">Scanner list mode.</param>
        /// <returns>Result</returns>
        Result SetListMode(Mode.ScannerListMode theMode);

        /// <summary>
        /// Sets scanner offset.
        /// </summary>
        /// <param name="theX_um">Offset in x-direction in [µm].</param>
        /// <param name="theY_um">Offset in y-direction in [µm].</param>
        /// <returns>Result</returns>
        Result SetOffset(Double theX_um, Double theY_um);

        /// <summary>
        /// Sets scanner offset in z-direction.
        /// </summary>
        /// <param name="theZ_um">Offset in z-direction in [µm].</param>
        /// <returns>Result</returns>
        Result SetOffsetZ(Double theZ_um);

        /// <summary>
        /// Sets the scanner position.
        /// </summary>
        /// <param name="theX_um">x-position in [µm].</param>
        /// <param name="theY_um">y-position in [µm].</param>
        /// <returns>Result</returns>
        Result SetPosition(Double theX_um, Double theY_um);

        /// <summary>
        /// Sets the 3D scanner position.
        /// </summary>
        /// <param name="theX_um">x-position in [µm].</param>
        /// <param name="theY_um">y-position in [µm].</param>
        /// <param name="theZ_um">z-position in [µm].</param>
        /// <returns>Result</returns>
        Result SetPosition3D(Double theX_um, Double theY_um, Double theZ_um);

        /// <summary>
        /// Sets the resolver.
        /// </summary>
        /// <param name="theNumber">Resolver number.</param>
        /// <param name="theStepSize_um">Stepsize for the resolver in [µm].</param>
        /// <param name="theCountRange">Resolver count range.</param>
        /// <returns>Result</returns>
        Result SetResolver(Int32 theNumber, Double theStepSize_um, Int32 theCountRange);

        /// <summary>
        /// Sets the state of the software 2D correction.
        /// </summary>
        /// <param name="theEnable">State of the software 2D correction.</param>
        /// <returns>Result</returns>
        Result SetUseGaldelioCorrection2D(Boolean theEnable);

        /// <summary>
        /// Sets the transformation matrix.
        /// </summary>
        /// <param name="theM11">Transformation item m11.</param>
        /// <param name="theM12">Transformation item m12.</param>
        /// <param name="theM21">Transformation item m21.</param>
        /// <param name="theM22">Transformation item m22.</param>
        /// <returns>Result</returns>
        Result SetTransformationMatrix(Double theM11, Double theM12, Double theM21, Double theM22);

        #endregion
        #region LaserControlParameter

        /// <summary>
        /// Sets the jump speed.
        /// </summary>
        /// <param name="theSpeed_mms">Jump speed in [mm/s].</param>
        /// <returns>Result</returns>
        Result SetJumpSpeed(Double theSpeed_mms);

        /// <summary>
        /// Sets the laser delays.
        /// </summary>
        /// <param name="theOnDelay_us">Laser on delay in [µs].</param>
        /// <param name="theOffDelay_us">Laser off delay in [µs].</param>
        /// <returns>Result</returns>
        Result SetLaserDelays(Double theOnDelay_us, Double theOffDelay_us);

        /// <summary>
        /// Sets the laser gate state (open, closed).
        /// </summary>
        /// <param name="bOpen">Laser gate state; True = open.</param>
        /// <returns>Result</returns>
        Result SetLaserGateState(Boolean bOpen);

        /// <summary>
        /// Sets the mark speed.
        /// </summary>
        /// <param name="theSpeed_mms">Mark speed in [mm/s].</param>
        /// <returns>Result</returns>
        Result SetMarkSpeed(Double theSpeed_mms);

        /// <summary>
        /// Sets scanner delays.
        /// </summary>
        /// <param name="theJumpDelay_us">Jump delay in [µs].</param>
        /// <param name="theMarkDelay_us">Mark delay in [µs].</param>
        /// <param name="thePolygonDelay_us">Polygon delay in [µs].</param>
        /// <returns>Result</returns>
        Result SetScannerDelays(Double theJumpDelay_us, Double theMarkDelay_us, Double thePolygonDelay_us);

        /// <summary>
        /// Sets the oscillator parameters.
        /// </summary>
        /// <param name="theType">Oscillator type.</param>
        /// <param name="theFrequency_Hz">Oscillator frequency in [Hz].</param>
        /// <param name="thePulseWidth_us">Oscillator pulse width in [µs].</param>
        /// <returns>Result</returns>
        Result SetOscillator(Type.ScannerOscillatorType theType, Double theFrequency_Hz, Double thePulseWidth_us);

        /// <summary>
        /// Sets the free frequency modulation oscillator.
        /// </summary>
        /// <param name="theType">Oscillator type.</param>
        /// <param name="thePeriod_us">Oscillator period in [µs].</param>
        /// <param name="theSpeed1_mms">Oscillator first speed point in [mm/s].</param>
        /// <param name="thePulseFrequency1_Hz">Oscillator first frequency in [Hz].</param>
        /// <param name="theSpeed2_mms">Oscillator second speed point in [mm/s].</param>
        /// <param name="thePulseFrequency2_Hz">Oscillator second frequency in [Hz].</param>
        /// <returns>Result</returns>
        Result SetFreqModOscillator(Type.ScannerOscillatorType theType, Double thePeriod_us, Double theSpeed1_mms, Double thePulseFrequency1_Hz, Double theSpeed2_mms, Double thePulseFrequency2_Hz);

        /// <summary>
        /// Sets the free pulse width modulation oscillator.
        /// </summary>
        /// <param name="theType">Oscillator type.</param>
        /// <param name="thePeriod_us">Oscillator period in [µs].</param>
        /// <param name="theSpeed1_mms">Oscillator first speed point in [mm/s].</param>
        /// <param name="thePulseWidth1_us">Oscillator first pulse width in [µs].</param>
        /// <param name="theSpeed2_mms">Oscillator second speed point in [mm/s].</param>
        /// <param name="thePulseWidth2_us">Oscillator second pulse width in [µs].</param>
        /// <returns>Result</returns>
        Result SetPulseModOscillator(Type.ScannerOscillatorType theType, Double thePeriod_us, Double theSpeed1_mms, Double thePulseWidth1_us, Double theSpeed2_mms, Double thePulseWidth2_us);

        /// <summary>
        /// Sets the polygon moves.
        /// </summary>
        /// <param name="IsEnabled">Flag to enable polygon move.</param>
        /// <param name="theStartMoveType">Type of the start move.</param>
        /// <param name="theStartMoveLength_um">Length of the starmove in [µm].</param>
        /// <param name="theEndMoveType">Type of the end move.</param>
        /// <param name="theEndMoveLength_um">Length of the endmove in [µm].</param>
        /// <param name="theMinAngle_rad">Minimum angle in [rad].</param>
        /// <returns>Result</returns>
        Result SetPolygonMoves(Boolean IsEnabled, Type.ScannerMoveType theStartMoveType, Double theStartMoveLength_um, Type.ScannerMoveType theEndMoveType, Double theEndMoveLength_um, Double theMinAngle_rad);

        /// <summary>
        /// Sets the start move.
        /// </summary>
        /// <param name="IsEnabled">Wether start move is enabled or not.</param>
        /// <param name="theType">Type of the start move.</param>
        /// <param name="theLength_um">Length of the start move in [µm].</param>
        /// <returns>Result</returns>
        Result SetStartMoves(Boolean IsEnabled, Type.ScannerMoveType theType, Double theLength_um);

        #endregion
        #region WobbleControlParameter

        /// <summary>
        /// Sets the wobble feature.
        /// </summary>
        /// <param name="IsEnabled">Wobble on/off.</param>
        /// <param name="theAmplitude_um">Amplitude of the wobble in [µm].</param>
        /// <param name="theFrequency_Hz">Frequency of the wobble in [Hz].</param>
        /// <returns>Result</returns>
        Result SetWobble(Boolean IsEnabled, Double theAmplitude_um, Double theFrequency_Hz);

        #endregion
        #region PyraCalibration

        /// <summary>
        /// Sets the pyramid calibration 3D.
        /// </summary>
        /// <param name="theLowerLayerZ_um">Lower layer Z in [µm].</param>
        /// <param name="theLowerLayerScaleX">Lower layer scale for x-axis.</param>
        /// <param name="theLowerLayerScaleY">Lower layer scale for y-axis.</param>
        /// <param name="theUpperLayerZ_um">Upper layer Z in [µm].</param>
        /// <param name="theUpperLayerScaleX">Upper layer scale for x-axis.</param>
        /// <param name="theUpperLayerScaleY">Upper layer scale for y-axis.</param>
        /// <returns>Result</returns>
        Result SetPyramidCalibration3D(Double theLowerLayerZ_um, Double theLowerLayerScaleX, Double theLowerLayerScaleY, Double theUpperLayerZ_um, Double theUpperLayerScaleX, Double theUpperLayerScaleY);

        #endregion

        #region RepetierControl

        /// <summary>
        /// Wait until the resolver reached the position.
        /// </summary>
        /// <param name="theNumber">Resolver number.</param>
        /// <param name="thePosition_um">Position in [µm].</param>
        /// <param name="theMode">Mode of wait.</param>
        /// <returns>Result</returns>
        Result WaitResolver(Int32 theNumber, Double thePosition_um, Mode.ScannerTriggerMode theMode);
        #endregion

        #endregion
    }
}
