using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;


namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
	/// <summary>
	/// Plain settings holder for the fiducial search. No setter checks its value, so ranges such as
	/// MinFiducialDiameter &lt;= MaxFiducialDiameter or a quality within 0..100 are never enforced
	/// here.
	/// </summary>
	public class FiducialSearchConfiguration
	{
		#region member variables

		/// <summary>
		/// Attribute arguments must be compile-time constants, so the full type name is spelled out
		/// as a literal. If the class is renamed or moved, this string does not follow on its own.
		/// </summary>
		private const string m_ClassName = "GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchConfiguration";

		private double m_FiducialCircleDiameter = 1.0;

		private Rect2D m_SearchROI;

		private double m_MinFiducialDiameter = 0.1;

		/// <summary>
		/// Percent scale per the property docs, so 50 means half of a perfect circle. Nothing
		/// clamps values outside 0..100.
		/// </summary>
		private double m_MinFiducialQuality_Percent = 50;

		private bool m_SetBiggestFittingFiducialOnly = false;

        /// <summary>
        /// Number of fiducials on the pcb
        /// </summary>
        private int m_FiducialCount = 1;

		/// <summary>
		/// Name Of Current Parameter Set
		/// </summary>
		private string m_ParameterSetName = "default";

		/// <summary>
		/// Gets or sets the threshold value of the fiducial search algorithm.
		/// </summary>
        private double m_ThresholdFactor = 1.0;

		private int m_MinContourLength_px = 50;

		private double m_FiducialFormFactor = 10.0;

		/// <summary>
		/// With the default minimum of 0.1 this gives an accepted diameter window of 0.1 to 1000.
		/// The two bounds are set independently and can end up inverted.
		/// </summary>
		private double m_MaxFiducialDiameter = 1000;
		#endregion

        #region Properties

		/// <summary>
		/// Gets or sets the fiducial circle diameter, the laser should/must be adjusted to this value
		/// </summary>
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
		[LocalizedDisplayName("PR_FIDCIRCLE_DIAM_NAME", m_ClassName)]
		public double FiducialCircleDiameter
		{
			get { return m_FiducialCircleDiameter; }
			set { m_FiducialCircleDiameter = value; }
		}

		/// <summary>
		/// Gets or sets the ROI for imageSearch
		/// </summary>
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
		[LocalizedDisplayName("PR_SEARCH_ROI_NAME", m_ClassName)]
		public Rect2D SearchROI
		{
			get { return m_SearchROI; }
			set { m_SearchROI = value; }
		}

		/// <summary>
		/// Minimum Fiducial Diameter, to detect a fiducial, needes to be specified for real with 29,97mm^2
		/// </summary>
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
		[LocalizedDisplayName("PR_MIN_FIDDIAM_NAME", m_ClassName)]
		public double MinFiducialDiameter
		{
			get { return m_MinFiducialDiameter; }
			set { m_MinFiducialDiameter = value; }
		}

        /// <summary>
        /// Gets or sets the iMinQuality_Percent property
        /// </summary>
        /// <value><c>iMinQuality_Percent</c> is the minimum quality of a fiducial in percent from 0% (no fiducial) up to 100% (perfect circle).</value>
        [LocalizedDisplayName("PR_MIN_FID_QUALITY_NAME", m_ClassName)]
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
        public double MinFiducialQuality_Percent
        {
            get { return m_MinFiducialQuality_Percent; }
            set { m_MinFiducialQuality_Percent = value; }
        }

		/// <summary>
		/// Gets or sets, if the SearchAlgo should return the best biggest fitting fiducial only.
		/// </summary>
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
		[LocalizedDisplayName("PR_BESTFITFIDONLY_NAME", m_ClassName)]
		public bool SetBiggestFittingFiducialOnly
		{
			get { return m_SetBiggestFittingFiducialOnly; }
			set { m_SetBiggestFittingFiducialOnly = value; }
		}

        /// <summary>
        /// Gets or sets the fiduical count
        /// </summary>
        [Browsable(false)]
        public int FiducialCount
        {
            get { return m_FiducialCount; }
            set { m_FiducialCount = value; }
        }

		/// <summary>
		/// Gets or sets the ParamterSetName
		/// </summary>
        [Browsable(false)]
		public string ParameterSetName
		{
			get { return m_ParameterSetName; }
			set { m_ParameterSetName = value; }
		}

		/// <summary>
		/// Gets or sets the ThresholdFactor
		/// </summary>
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
		[LocalizedDisplayName("PR_THRESHOLD_NAME", m_ClassName)]
		public double ThresholdFactor
		{
			get { return m_ThresholdFactor; }
			set { m_ThresholdFactor = value; }
		}

		/// <summary>
		/// Gets or sets the MinContourLentil_px
		/// </summary>
		/// <value>The Min ContourLength.</value>
        [LocalizedDisplayName("PR_MIN_CONTOUR_LENGTH_NAME", m_ClassName)]
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
		public int MinContourLength_px
		{
			get { return m_MinContourLength_px; }
			set { m_MinContourLength_px = value; }
		}

		/// <summary>
		/// Gets or sets the FiducialFormFactor.
		/// </summary>
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
		[LocalizedDisplayName("PR_FID_FORM_FACTOR_NAME", m_ClassName)]
		public double FiducialFormFactor
		{
			get { return m_FiducialFormFactor; }
			set { m_FiducialFormFactor = value; }
		}

		/// <summary>
		/// Gets or sets the Max Fiducial Diameter.
		/// </summary>
        [LocalizedCategory("PR_FIDCONFIG_CAT", m_ClassName)]
		[LocalizedDisplayName("PR_MAX_FID_DIAM_NAME", m_ClassName)]
		public double MaxFiducialDiameter
		{
            get
            {
                return m_MaxFiducialDiameter;
            }
			set { m_MaxFiducialDiameter = value; }
		}

        /// <summary>
        /// Upper threshold of the Canny edge filter.
        /// </summary>
        [Browsable(false)]
        public double CannyFilterThreshold { get; set; }

        /// <summary>
        /// Lower threshold of the Canny edge filter, down to which edges are linked.
        /// </summary>
        [Browsable(false)]
        public double CannyFilterThresholdLinking { get; set; }

        /// <summary>
        /// Number of dilations of the edge image; 0 or less for none.
        /// </summary>
        [Browsable(false)]
        public int DilateFilter { get; set; }

        /// <summary>
        /// Aperture of the median filter.
        /// </summary>
        [Browsable(false)]
        public int MedianFilter { get; set; }

        /// <summary>
        /// Cap of the circle fit's iterations.
        /// </summary>
        [Browsable(false)]
        public int MaxNumberIterations { get; set; }

        [Browsable(false)]
        public double MinContourLengthFactor { get; set; }

		#endregion

		public FiducialSearchConfiguration()
		{
            // Every new instance starts with a non-null ROI, so callers reading SearchROI right
            // after construction get a value. The setter still accepts null.
            m_SearchROI = new Rect2D(-1, -1, -1.1, -1.1);
		}

		public override string ToString()
		{
            // SearchROI is not included in this text, so two configurations that differ only in
            // ROI print the same.
            return String.Format("FiducialSearchConfiguration: Name: {0}, Fiducial Count: {1}, MinFiducialDiameter: {2}, MinFidQual: {3}, BFFO: {4}, Diameter: {5}, ThresholdFactor: {6}, " +
                    "Max Fiducial Diameter : {7}, Form Factor: {8}, Min Contour Length: {9}", m_ParameterSetName, m_FiducialCount, m_MinFiducialDiameter, m_MinFiducialQuality_Percent, m_SetBiggestFittingFiducialOnly,
                                 m_FiducialCircleDiameter, m_ThresholdFactor,m_MaxFiducialDiameter, m_FiducialFormFactor, m_MinContourLength_px);
		}

		#region blobs the search tells apart (fiducial parameter panel)
		/// <summary>
		/// The blobs of this configuration, one of each kind.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public System.Collections.Generic.Dictionary<Blob.BlobType, Blob> Blobs { get; } = new System.Collections.Generic.Dictionary<Blob.BlobType, Blob>();

		/// <summary>
		/// Starts a blob of the kind; its Construct replaces the configuration's blob of that kind.
		/// </summary>
		public Blob.Builder ConstructAndReplaceBlob(Blob.BlobType theType)
		{
			return new Blob.Builder(this, theType);
		}
		#endregion
	}
}
