namespace GALDELIO.Machines.Pritalio.Calibration
{
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms.Design;
    using GALDELIO.Core.Utility;

    /// <summary>
    /// Parameters used to create calibration data.
    /// </summary>
    public class CreateCalibrationDataParameters
    {
        private string m_InputFileName;
        private bool m_DoMirroring;
        private bool m_AddToCurrentCalibration;
        private Point2D m_MeasurementOrigin;
        private Point2D m_LowerLeftPointCoordinates;
        private string m_OutputFileName;
        private bool m_IsCalibrationAdjustment;
        private bool m_StorePreviousCalibration;
        /// <summary>
        /// Multiplies every measured value. Zero would collapse all measurements to zero, and
        /// nothing here guards against it.
        /// </summary>
        private double m_Factor;

        /// <summary>
        /// Measured data file name.
        /// </summary>
        [Category("(1) Input File")]
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string InputFileName { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_InputFileName; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_InputFileName = value; } }

        /// <summary>
        /// Flag to mirror the measured data!
        /// </summary>
        public bool DoMirroring { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_DoMirroring; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_DoMirroring = value; } }

        /// <summary>
        /// True uses current calibration data and manipulates it.
        /// </summary>
        public bool AddToCurrentCalibration { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_AddToCurrentCalibration; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_AddToCurrentCalibration = value; } }

        /// <summary>
        /// model coordinates of lower left point (in drawing units)
        /// </summary>
        public Point2D MeasurementOrigin { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_MeasurementOrigin; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_MeasurementOrigin = value; } }

        /// <summary>
        /// material coordinates of lower left point (in drawing units)
        /// </summary>
        public Point2D LowerLeftPointCoordinates { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_LowerLeftPointCoordinates; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_LowerLeftPointCoordinates = value; } }

        /// <summary>
        /// calibration data file name.
        /// </summary>
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        [Category("(2) Output File")]
        public string OutputFileName { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_OutputFileName; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_OutputFileName = value; } }

        /// <summary>
        /// Flag to mark if adjust function was called
        /// </summary>
        [ReadOnly(true)]
        public bool IsCalibrationAdjustment { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_IsCalibrationAdjustment; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_IsCalibrationAdjustment = value; } }

        /// <summary>
        /// Flag to store machines previous current calibration file.
        /// </summary>
        public bool StorePreviousCalibration { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_StorePreviousCalibration; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_StorePreviousCalibration = value; } }

        /// <summary>
        /// Factor for measured values. If machine has metric coordinates but rigids are measures in mil
        /// a factor of 25.4 is required.
        /// </summary>
        public double Factor { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Factor; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_Factor = value; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateCalibrationDataParameters()
        {
            // File names start empty, never null. A property grid and the file picker can show
            // them without a null check, but an empty name still has to be rejected before any
            // file access.
            m_InputFileName = string.Empty;
            // Mirroring, adding to the current calibration and keeping the previous calibration
            // all default to true. A caller who leaves them untouched gets all three.
            m_DoMirroring = true;
            m_AddToCurrentCalibration = true;
            // Both points start at (-1, -1) rather than the origin. Callers should set them
            // explicitly before use, since this value is a real coordinate and cannot be told
            // apart from one that was entered.
            m_MeasurementOrigin = new Point2D(-1d, -1d);
            m_LowerLeftPointCoordinates = new Point2D(-1d, -1d);
            m_OutputFileName = string.Empty;
            m_StorePreviousCalibration = true;
            // Stays false unless the adjust path sets it. The property grid shows it as read-only,
            // so only code can change it.
            m_IsCalibrationAdjustment = false;
            // Starts at 1.0 so measured values pass through unscaled. Measurements in mil for a
            // metric machine need 25.4, so 2 mil becomes 50.8.
            m_Factor = 1.0;
        }
    }
}
