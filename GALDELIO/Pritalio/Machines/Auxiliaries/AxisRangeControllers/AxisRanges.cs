using System;
using System.Runtime.InteropServices;

using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;

using GALDELIO.Core.MotionIO;

using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers
{
    /// <summary>
    /// Classes for handling axis ranges of Pritalio devices.
    /// </summary>
    [ComVisible(false)]
    public abstract class AxisRanges
    {
        #region classvariables

        /// <summary>
        /// The used Pritalio controller.
        /// </summary>
        protected Pritalio.Machines.Machine.PritalioController m_Pritalio;

        /// <summary>
        /// The range of the device.
        /// </summary>
        protected GALDELIO.Core.Utility.Point3D m_HardClipLimits;
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Gets the size of the clip board limits, depends on calibration done
        /// </summary>
        /// <param name="thePoint">The measured point which the hardclip limit will be written to</param>
        /// <returns>
        /// Ok when operation was successful;<br/>
        /// <see cref="T:IContracts._3020_ERR_HARDCLIP_LIMITS"/> when Hardclip limits could not be measured;<br/>
        /// <see cref="T:IContracts._7030_ERR_CONNECTION_PROBLEM_MOTIONIO"/> when connection to MotionIO Server is broken;<br/>
        /// <see cref="T:IContracts._7000_ERR_CONTROLLER_NOT_CONNECTED_PRITALIO550"/> when connction to Pritalio device is broken.
        /// </returns>
        public abstract Result GetHardClipLimits(ref GALDELIO.Core.Utility.Point3D thePoint);

        /// <summary>
        /// Checks whether it is possible to measure the hard clip limits of the device.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the device is capable of measuring the hard clip limits;<br/>
        /// <b>False</b> if measuring hard clip limits is not possible.
        /// </returns>
        public abstract bool IsMeasuringRangePossible();

        /// <summary>
        /// Frees or blocks the soft frame for five axis device.
        /// </summary>
        /// <param name="theAxis">The axis for which the frame should be freed/blocked.</param>
        /// <param name="theIsOff"><b>True</b> when the frame should be blocked;<br/><b>False</b> when the frame shoul be freed.</param>
        /// <returns>
        /// The result of the operation.
        /// </returns>
        public abstract Result ControlSoftFrame( AxisID theAxis, bool theIsOff );

        /// <summary>
        /// Sets the upper limit switch for moving the C axis into <paramref name="theState"/>. 
        /// </summary>
        /// <param name="theState">The requested state of the limit switch.</param>
        /// <returns>
        /// The result of the operation.
        /// </returns>
        public abstract Result SetZLimitSwitch( GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState );

        /// <summary>
        /// Forwards soft frame from controller to motion io.
        /// </summary>
        /// <param name="theSettings">The settings which defines the soft frame.</param>
        /// <returns>The result of operation.</returns>
        public abstract Result ForwardSoftFrame( Settings theSettings );

        #endregion

        #region Public Methods
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="thePritalio">The used pritalio controller</param>
        public AxisRanges(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            m_HardClipLimits = null;
        }

        /// <summary>
        /// Identifies the range of the Pritalio device using the settings of the controller.
        /// </summary>
        /// <returns>
        /// <see cref="IContracts._3020_ERR_HARDCLIP_LIMITS"/> if a tool is active while the z axis is not ready for measuring.<br/>
        /// <see cref="IContracts._4120_ERR_NULL_REFERENCE"/> if no range could be determined.<br/>
        /// <see cref="IContracts._4200_ERR_WORKING_AREA_TOO_SMALL"/> if the range of the current device is too small.<br/>
        /// <see cref="IContracts._7000_ERR_CONTROLLER_NOT_CONNECTED_PRITALIO550"/> if no settings are available.
        /// </returns>
        public Result IdentifyRange()
        {
            Result result;
            // The settings are read and written back through the controller property, so any
            // changes made during identification are stored, even when an error is returned.
            Settings settings = m_Pritalio.PritalioSettings;
            result = IdentifyRange(settings);
            m_Pritalio.PritalioSettings = settings;
            return result;
        }

        /// <summary>
        /// Identifies the range of the Pritalio device.
        /// </summary>
        /// <param name="theSettings">The settings which receive the identified soft frame.</param>
        /// <returns>
        /// <see cref="IContracts._3020_ERR_HARDCLIP_LIMITS"/> if a tool is active while the z axis is not ready for measuring.<br/>
        /// <see cref="IContracts._4120_ERR_NULL_REFERENCE"/> if no range could be determined.<br/>
        /// <see cref="IContracts._4200_ERR_WORKING_AREA_TOO_SMALL"/> if the range of the current device is too small.<br/>
        /// <see cref="IContracts._7000_ERR_CONTROLLER_NOT_CONNECTED_PRITALIO550"/> if no settings are given.
        /// </returns>
        public Result IdentifyRange(Settings theSettings)
        {

            GALDELIO.Core.Utility.Point4D minLimits, maxLimits;
            GALDELIO.Core.Utility.Point3D identifyRangePoint;
            Rect3D defaultSoftFrame;
            bool isRangeSufficient;
            double carriageZ = 0;
            double magazineZ = 0;

            if (null == theSettings)
                return Result._7000_ERR_CONTROLLER_NOT_CONNECTED_PRITALIO550;

            // Measured limits always start at zero; only the default soft frame gives other
            // minimums.
            minLimits = new GALDELIO.Core.Utility.Point4D(0, 0, 0, 0);

            if (IsMeasuringRangePossible())
            {
                // A negative ActiveToolId means no tool is held. Measuring with a tool held is
                // refused when either Z axis would be driven during the measurement.
                if (m_Pritalio.ToolController.ActiveToolId >= 0)
                {
                    if (m_Pritalio.ZAxis.IsFullAxis || m_Pritalio.ZAxis1.IsMoveableAxis)
                        return Result._3020_ERR_HARDCLIP_LIMITS;
                }

                identifyRangePoint = executeMeasureRange();
                if (null == identifyRangePoint)
                    return Result._4120_ERR_NULL_REFERENCE;

                // The single measured Z value goes to the magazine axis when ZAxis1 is moveable,
                // and to the carriage axis only when ZAxis is moveable. Otherwise both stay 0.
                carriageZ = identifyRangePoint.Z;
                magazineZ = 0;

                if (m_Pritalio.ZAxis1.IsMoveableAxis)
                {
                    magazineZ = identifyRangePoint.Z;
                }
                else if (!m_Pritalio.ZAxis.IsMoveableAxis)
                {
                    carriageZ = 0;
                }

                maxLimits = new GALDELIO.Core.Utility.Point4D(identifyRangePoint.X, identifyRangePoint.Y, carriageZ, magazineZ);
            }
            else
            {
                // The default frame is copied so that the limits written into the settings never
                // share an object with the controller's default.
                defaultSoftFrame = m_Pritalio.DefaultSoftFrame_mm.DeepCopy();
                if (null == defaultSoftFrame)
                    return Result._4120_ERR_NULL_REFERENCE;

                minLimits = new GALDELIO.Core.Utility.Point4D(defaultSoftFrame.XMin, defaultSoftFrame.YMin, defaultSoftFrame.ZMin, 0);
                // The Z2 maximum is taken from the controller's current settings, not from
                // theSettings.
                maxLimits = new GALDELIO.Core.Utility.Point4D(defaultSoftFrame.XMax, defaultSoftFrame.YMax, defaultSoftFrame.ZMax, m_Pritalio.PritalioSettings.Dimensions.MaxZ2_mm);
            }

            // Equal minimum and maximum still count as sufficient. Z and Z2 are checked only for
            // moveable axes, so a fixed axis with max below min is not rejected.
            isRangeSufficient = (maxLimits.X >= minLimits.X) && (maxLimits.Y >= minLimits.Y);

            if (m_Pritalio.ZAxis.IsMoveableAxis)
                isRangeSufficient = isRangeSufficient && (maxLimits.Z >= minLimits.Z);

            if (m_Pritalio.ZAxis1.IsMoveableAxis)
                isRangeSufficient = isRangeSufficient && (maxLimits.Z2 >= minLimits.Z2);

            if (!isRangeSufficient)
                return Result._4200_ERR_WORKING_AREA_TOO_SMALL;

            // A missing soft frame is created first so that the fields below can be set.
            theSettings.Dimensions.SoftFrame_mm = theSettings.Dimensions.SoftFrame_mm ?? new Rect3D();
            theSettings.Dimensions.SoftFrame_mm.XMax = maxLimits.X;
            theSettings.Dimensions.SoftFrame_mm.XMin = minLimits.X;
            theSettings.Dimensions.SoftFrame_mm.YMax = maxLimits.Y;
            theSettings.Dimensions.SoftFrame_mm.YMin = minLimits.Y;
            theSettings.Dimensions.SoftFrame_mm.ZMax = maxLimits.Z;
            theSettings.Dimensions.SoftFrame_mm.ZMin = minLimits.Z;
            theSettings.Dimensions.MaxZ2_mm = maxLimits.Z2;

            // The tool change height must stay below the upper z limit.
            if (theSettings.Dimensions.SoftFrame_mm.ZMax > 0 &&
                theSettings.ToolMagazineChangeHeight_mm > theSettings.Dimensions.SoftFrame_mm.ZMax)
            {
                theSettings.ToolMagazineChangeHeight_mm = theSettings.Dimensions.SoftFrame_mm.ZMax - 0.001;
            }

            return Result._0_OK;
        }

        #endregion

        /// <summary>
        /// Measures the hard clip limits of the device while the status light shows the operation.
        /// </summary>
        /// <returns>
        /// The measured point, reduced by 0.1 on each axis.
        /// </returns>
        protected GALDELIO.Core.Utility.Point3D executeMeasureRange()
        {
            GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor actualcolor = GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor.StatusLightColor_Off;

            // The current colour is read before the light switches to operating, so it can be
            // restored afterwards. Restoring only happens when this read succeeded.
            Result result = m_Pritalio.StatusLight.GetStatusLightColor(ref actualcolor);
            m_Pritalio.StatusLight.SetLight(GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor.StatusLightColor_IsOperating);

            GALDELIO.Core.Utility.Point3D identifyPointVirtual = new GALDELIO.Core.Utility.Point3D();

            // The result of GetHardClipLimits is not checked, so after a failed measurement the
            // point keeps whatever it already holds and the 0.1 reduction still applies.
            GetHardClipLimits(ref identifyPointVirtual);

            // Absolute values are taken so a negative reading still yields a positive size, and
            // 0.1 mm is taken off each axis to keep the working range inside the measured end. An
            // X reading of -300.0 gives 299.9.
            GALDELIO.Core.Utility.Point3D identifyPoint = new GALDELIO.Core.Utility.Point3D(
                Math.Abs(identifyPointVirtual.X) - 0.1,
                Math.Abs(identifyPointVirtual.Y) - 0.1,
                Math.Abs(identifyPointVirtual.Z) - 0.1);

            if (result == Result._0_OK)
            {
                if (actualcolor == GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor.StatusLightColor_On ||
                    actualcolor == GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor.StatusLightColor_IsOperating)
                {
                    m_Pritalio.StatusLight.SetLight(actualcolor);
                }
                else if (actualcolor == GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor.StatusLightColor_Off)
                {
                    m_Pritalio.StatusLight.SetLight(GALDELIO.CPro2DBase.Machines.Enumerations.StatusLightColor.StatusLightColor_On);
                }
            }

            return identifyPoint;
        }

        /// <summary>
        /// Measures the hard clip limits of the Pritalio device via MotionIO.
        /// </summary>
        /// <param name="thePoint">The point which receives the measured limits.</param>
        /// <returns>
        /// <see cref="T:IContracts._0_OK"/> if the limits were measured.<br/>
        /// <see cref="T:IContracts._1910_ERR_MOTION_IO_ERRORCODE"/> if measuring via MotionIO failed.<br/>
        /// Otherwise the error of the cover or of MotionIO.
        /// </returns>
        protected Result getHardClipLimitsViaMotionIO(ref GALDELIO.Core.Utility.Point3D thePoint)
        {
            double minLimit, maxLimit, reserved, axisSize;
            Result result;
            Result coverResult;
            ZAxis2DBase zAxis;

            minLimit = 0;
            maxLimit = 0;
            reserved = 0;
            axisSize = 0;

            // Fast stop is switched on for the measuring run. A cover that does not support it is
            // accepted. If any measuring step below fails, the method returns early and fast stop
            // stays switched on.
            coverResult = m_Pritalio.Cover.SwitchFastStop(true);
            if (coverResult != Result._0_OK && coverResult != Result._MINUS1_ERR_NOT_SUPPORTED)
                return coverResult;

            result = m_Pritalio.MotionIO.MoveMeasureAxisMotionRange(AxisID.X, GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.MeasureTypes.MEASURE_RANGE);
            if (result != Result._0_OK)
                return result;

            // Each measuring run may take up to 600000 ms before the wait gives up.
            result = m_Pritalio.MotionIO.WaitExecutionFinished(600000);
            if (result != Result._0_OK)
                return result;

            result = m_Pritalio.MotionIO.GetAxisLimits(AxisID.X, ref minLimit, ref maxLimit, ref reserved, ref axisSize);
            if (result != Result._0_OK)
                return result;

            // GetAxisLimits reports the axis size in thousandths of a millimetre; the (int) cast
            // drops the fraction before dividing, so 312345.7 becomes 312.345 mm. The same unit
            // holds for every MotionIO limit in this class.
            thePoint.X = (int)axisSize / 1000.0;

            // From the Y axis onwards, every MotionIO failure is reported as the same MotionIO
            // error code, unlike X, where the MotionIO result itself is passed back.
            if (m_Pritalio.MotionIO.MoveMeasureAxisMotionRange(AxisID.Y, GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.MeasureTypes.MEASURE_RANGE) != Result._0_OK)
                return Result._1910_ERR_MOTION_IO_ERRORCODE;

            if (m_Pritalio.MotionIO.WaitExecutionFinished(600000) != Result._0_OK)
                return Result._1910_ERR_MOTION_IO_ERRORCODE;

            if (m_Pritalio.MotionIO.GetAxisLimits(AxisID.Y, ref minLimit, ref maxLimit, ref reserved, ref axisSize) < Result._0_OK)
                return Result._1910_ERR_MOTION_IO_ERRORCODE;

            thePoint.Y = (int)axisSize / 1000.0;

            // The Z size is measured on ZAxis1 when it is moveable, otherwise on ZAxis.
            zAxis = m_Pritalio.ZAxis;
            if (m_Pritalio.ZAxis1.IsMoveableAxis)
            {
                zAxis = m_Pritalio.ZAxis1;
            }

            if (zAxis.MeasureAxisSizeZ(ref axisSize) != Result._0_OK)
                return Result._1910_ERR_MOTION_IO_ERRORCODE;

            // MeasureAxisSizeZ already returns millimetres, so no division by 1000 is applied
            // here, unlike X and Y.
            thePoint.Z = axisSize;

            // A copy is stored so that later changes to the caller's point do not alter the kept
            // hard clip limits.
            m_HardClipLimits = (GALDELIO.Core.Utility.Point3D)thePoint.DeepCopy();

            coverResult = m_Pritalio.Cover.SwitchFastStop(false);
            if (coverResult != Result._0_OK && coverResult != Result._MINUS1_ERR_NOT_SUPPORTED)
                return coverResult;

            return Result._0_OK;
        }

        /// <summary>
        /// Sets the limits of the soft frame for the 4-axes devices.
        /// </summary>
        /// <param name="theSettings">The settings which defines the soft frame.</param>
        /// <returns>
        /// <see cref="T:IContracts._0_OK "/> if setting soft frame limits was successful.<br/>
        /// <see cref="T:IContracts._1910_ERR_MOTION_IO_ERRORCODE"/> if setting soft frame limits to MotionIO was not successful.<br/>
        /// <see cref="T:IContracts._3030_ERR_INVALID_DATA"/> if the device is not connected.
        /// </returns>
        protected Result forwardSoftFrameViaMotionIO(Settings theSettings)
        {
            // The device not being connected is reported as invalid data rather than as a
            // connection error.
            if (!m_Pritalio.IsConnected)
            {
                return Result._3030_ERR_INVALID_DATA;
            }

            // Soft frame values are kept in millimetres and sent to MotionIO in thousandths, so an
            // XMax of 300 mm is sent as 300000.
            if (m_Pritalio.MotionIO.SetAxisLimits(AxisID.X, theSettings.Dimensions.SoftFrame_mm.XMin * 1000.0, theSettings.Dimensions.SoftFrame_mm.XMax * 1000.0) < Result._0_OK)
            {
                return Result._1910_ERR_MOTION_IO_ERRORCODE;
            }

            if (m_Pritalio.MotionIO.SetAxisLimits(AxisID.Y, theSettings.Dimensions.SoftFrame_mm.YMin * 1000.0, theSettings.Dimensions.SoftFrame_mm.YMax * 1000.0) < Result._0_OK)
            {
                return Result._1910_ERR_MOTION_IO_ERRORCODE;
            }

            // The Z values of the soft frame are forwarded through the pen controller and the
            // machine is synchronized; failures in either are reported as the MotionIO error code.
            if (Result._0_OK != m_Pritalio.Pen.SynchronizeZValuesSoftFrame(m_Pritalio, theSettings, false))
            {
                return Result._1910_ERR_MOTION_IO_ERRORCODE;
            }

            if (Result._0_OK != m_Pritalio.SynchronizeMachine())
            {
                return Result._1910_ERR_MOTION_IO_ERRORCODE;
            }

            // Z2 and Z1 limits are only forwarded when ZAxis1 is a full axis and MaxZ2_mm is not
            // negative, so a negative value leaves those limits unchanged. Both use MaxZ2_mm as
            // the maximum. Failures here do not change the result.
            if (m_Pritalio.HasAxis(AxisID.Z2) && m_Pritalio.ZAxis1.IsFullAxis)
            {
                if (theSettings.Dimensions.MaxZ2_mm >= 0.0)
                {
                    m_Pritalio.MotionIO.SetAxisLimits(AxisID.Z2, 0, theSettings.Dimensions.MaxZ2_mm * 1000.0);
                }
            }

            if (m_Pritalio.HasAxis(AxisID.Z1) && m_Pritalio.ZAxis1.IsFullAxis)
            {
                if (theSettings.Dimensions.MaxZ2_mm >= 0.0)
                {
                    m_Pritalio.MotionIO.SetAxisLimits(AxisID.Z1, 0, theSettings.Dimensions.MaxZ2_mm * 1000.0);
                }
            }

            return Result._0_OK;
        }

        #region carrier
        /// <summary>
        /// The tool carrier the axis range measurement found.
        /// </summary>
        public CarrierDescription CarrierInformation { get; } = new CarrierDescription();
        #endregion
    }
}
