namespace ValmeVan
{
    #region using declarations

    using JallaNex;
    using System.Runtime.InteropServices;
    using EvreBex;

    #endregion

    #region BlobOp

    /// <summary>
    /// Pack = 1 with sequential layout matches the native struct byte for byte; adding, removing or
    /// reordering a field breaks interop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GALDELIOBlobParams
    {
        public double fThrFactor;

        public int    nMedianFilterSize;
        public int    nRankFilterSize;

        /// <summary>
        /// int flags: 0 means off, any other value means on.
        /// </summary>
        public int nDoAC;
        public int nDoSaveImages;

        public int nCalcCentralMoments;
        public int nFitForm;
        public int nImageInvert;
    }

    /// <summary>
    /// Nests GALDELIOBlobParams first, so the blob block leads the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GALDELIOBlobCalibParams
    {
        public GALDELIOBlobParams blobParams;
        public double fMinArea;
        public double fMaxArea;
        public double fMaxAngleDev;
    }
    #endregion

    #region Edge detection

    /// <summary>
    /// Nested into several structs below, so changing it shifts their layouts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LPKFEDParams
    {
        public int nSmoothFilterSize;
        public int nSobelFilterSize;
        public int nAddFilterSize;
        public int nDoAC;
        public int nDoSaveImages;
        public double fLowThr;
        public double fHiThr;
    }
    #endregion

    #region EdgeBlobOp

	/// <summary>
    /// This operator calculates edgelets (consisting of a large number of edge points arranged
    /// in a linear fashion) in the projected linear subpixel edge space together with the first and
    /// second momentum of spatial image segments.
    /// 
    /// In using this operator you should configure the method CalcBlobToBlobDistances to TRUE
    /// to be independent of the line offset calculation in a separated operator. Instead the dist fetures are calculated
    /// in conjunction the bounding boxes of jointed blobs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GALDELIOEdgeBlobParams
    {
        /// <summary>
        /// The field order defines the native layout.
        /// </summary>
        public GALDELIOBlobParams blobParams;

        //edgelet parameters
        public LPKFEDParams edParams;

        //limit blob to blob feature calculation to certain maximum distance
        //relative in pixels
        public int nCalcBlobToBlobDist;

        //tolerance in pixels. Distance tolerance concerning the 
        // edgelet line ready to be build will be used here.
        // Cannot be 0.
        public double fLineFitRgeFac;

        //Maximum slopeness of edgelet for a valid line
        public int nCalcLineOffset;

        //connection distance in pixels that a pixel 
        // will have to the nToCluster
        public int nConnectDist;

        // calculate the distances from edgelet to neighbouring edgelets
        public int nCalcFeatureDist;

        // min aspect ratio of an object to account for feret min line calculation
        public double fMinAreaQuot;

        // min & max diagonal of a blob in pixels
        public double fMinRectDiag;
        /// <summary>
        /// Blobs with a diagonal outside [fMinRectDiag, fMaxRectDiag] are rejected, e.g. 10..200
        /// px.
        /// </summary>
        public double fMaxRectDiag;

        // min length of blobs in Xmin and Xmax direction
        // (reference measure)
        // valid range: 0.0<  <=1.0  (i.e., 0.9, 9: 90%)
        public double fMinLengthFactor;
    }
    #endregion

    #region FiducialSearchOp

    /// <summary>
    /// Used to detect fiducial references on scanned images. 
    /// This operator detects bright as well as dark fiducial marks.
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct GALDELIOFidParams
	{
		/// <summary>
		/// The nested blob parameters lead the struct; keep this order.
		/// </summary>
		public GALDELIOBlobParams blobParams;
        public double fDefCircle;
        public double fMinQuality;

		/// <summary>
		/// An int flag like the others; keep it 4 bytes.
		/// </summary>
		public int nBFFO;

		public double fMinDiam;
        public double fMaxDiam;
		public double fMaxFormFactor;
		public double fMinLengthFactor;
        public int nNumIterations;
        public double fExcludeRatio;
	}

    #endregion

    #region FiducialRectSearchOp

    /// <summary>
    /// Used to detect quadratic marks on the scanned image
    /// Specular: height==width assumed
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GALDELIOFidRectParams
    {
        /// <summary>
        /// Height is assumed equal to width, so the width and height limits should agree.
        /// </summary>
        public GALDELIOBlobParams blobParams;
        public double fDefWidth;
        public double fDefHeight;
        public double fMinQuality;

        public double fMinWidth;
        public double fMinHeight;
        public double fMaxWidth;
        public double fMaxHeight;
        public double fDefAngle;
        public double fMaxAngleDev;
        public double fMinLengthFactor;
    }

    #endregion

    #region LineFinderOp

    /// <summary>
    /// The operator works always on subpixel-accurate images.
    /// 
    /// Calculates edgelets (consisting of a large number of edge points arranged 
    /// in a linear fashion) in the projected linear subpixel edge space
    /// 
    /// To iten order find the outer most pair of parallel lines, we need only to find the pair of lines that have the 
    /// maximum pairwise distance. Because any interior line will always have lower distance to either of the lines 
    /// in such a pair.
    /// 
    /// Deal with the user interface in exactly in the same way like the FiducialSearchOp. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LPKFLFParams
    {
        /// <summary>
        /// The nested edge parameters come first; the order defines the layout.
        /// </summary>
        public LPKFEDParams edParams;


        /// <summary>
        /// Maximum number of lines to find
        /// </summary>
        public int    nMaxLineCount;
        /// <summary>
        /// Filter parameter: Minimum line length, valid range from 0..1
        /// where 1 is the image width
        /// </summary>
        public double fMinLineLength;
        /// <summary>
        /// Accumulator radius parameters: Radius increment
        /// </summary>
        public double fRadIncr;
        /// <summary>
        /// Accumulator radius parameters: Minimum Radius in pixels
        /// </summary>
        public double fRadMin;
        /// <summary>
        /// Accumulator radius parameters: Maximum Radius in pixels
        /// </summary>
        public double fRadMax;
        /// <summary>
        /// The maximum allowed radius difference of two lines to be clustered
        /// </summary>
        public double fMinRadDiff;
        /// <summary>
        /// The angle increment in Accumulator angle parameters
        /// </summary>
        public double fAngleIncr;
        /// <summary>
        /// Default angle used only when this attribute is used in a CornerFinder
        /// </summary>
        public double fDefAngle;
        /// <summary>
        /// The maximum allowed angle difference relative to the horizontal or vertical line for line detection
        /// </summary>
        public double fAngleTolerance;

        /// <summary>
        /// enum EAngleDirection: EAD_POSITIVE, EAD_NEGATIVE or EAD_BOTH
        /// </summary>
        public int nDirection;

        // for Corner Finder Only
        public int nDoRefineCornerF;

        /// <summary>
        /// Set to FALSE by default
        /// </summary>
        public int nDoShowLinesInCornerFinder;

        /// <summary>
        /// int flag; the fMinScore below, in 0..1, only matters when this is enabled.
        /// </summary>
        public int nCalcScore;

        /// <summary>
        /// Score: 0..1
        /// </summary>
        public double fMinScore;
    }
    #endregion

    #region ICFParams - Circle Finder (Open Operator)

    /// <summary>
    /// Circle accumulator: radius in fRadMin..fRadMax in steps of fRadIncr, e.g. 10..50 in steps of
    /// 2 gives 21 bins.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LPKFCFParams
    {
        // LineFinder parameters
        public LPKFEDParams edParams;

        // circle finder parameters
        public int nMaxCircleCount;
        public int nMinPointsForCircle;
        public double fRadIncr;
        public double fRadMin;
        public double fRadMax;
        public double fMinRadDiff;

        /// <summary>
        /// Centre search box in pixels, stepped by fXYIncr in both X and Y.
        /// </summary>
        public double fXYIncr;
        public double fXMin;
        public double fXMax;
        public double fYMin;
        public double fYMax;
    }
    #endregion

    #region CornerFinderOp

    /// <summary>
    /// This operator calculates the line-line intersection point by the use of 
    /// the Corner Finder operator.
    /// 
    /// Works on the subpixel-accurate edge point
    /// to calculate the 3x3 covariance matrix of the point (C(x, y)). Further this operator 
    /// also determines the Foerstner corner quality factor
    /// 
    /// This operator performs accurately on subpixel image edges  !!!
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GALDELIOCornerFinderParams
    {
        /// <summary>
        /// Reuses the line finder parameters, including its corner-only fields.
        /// </summary>
        public LPKFLFParams lfParams;

        // search in the area defined in the interval 
        // [Orthogonality Angle - fSearchAngle, 
        //  Orthogonality Angle + fSearchAngle]
        public double fSearchAngle;
    }

    #endregion
	#region Intensity, Histogram
    /// <summary>
    /// Outlier percentiles; lower must be below upper.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GALDELIOHistogramParams
    {
        public double fLowerPerc;
        public double fUpperPerc;
    }
    #endregion

	#region ModelFinderOp control (MIL)


    /// <summary>
    /// The b* fields are ints, not bools, to keep 4-byte native slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LPKFMILModelControlParams
    {
        public int nNumToSearch;
        public int bHighAccuracy;
        public double fAspectRatio;
        public int bSaveTargetEdges;
        public int bSearchAngleRange;
        public int bSearchScaleRange;
        public int bSearchPositionRange;
        public int bShareEdges;
        public double fSmoothness;
        public int bHighSpeed;
        public int bTargetCaching;
        public double fAcceptance;
        public double fAcceptanceTarget;
        public double fAngle;
        public double fAngleDeltaPos;
        public double fAngleDeltaNeg;
        /// <summary>
        /// The struct is nested first in the image, geometric and DXF model parameters below.
        /// </summary>
        public int nPolarity;
        public double fRefAngle;
        public double fRefX;
        public double fRefY;
        public double fMaxScaleFactor;
        public double fMinScaleFactor;
        public int nMedianFilterSize;
        public int nNumOpenCloseIter;
    }
    #endregion

    #region IM ModelFinderOp

    /// <summary>
    /// Searches in a previously taught profile
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SyriZaModelParams
    {
        /// <summary>
        /// The shared control block leads, so a change here shifts every following field.
        /// </summary>
        public LPKFMILModelControlParams modelControlParams;
        public int nForeground;
        public int nSearchMode;
        public int nShowModelPreview;
        public int nDoSaveImages;
    }
    #endregion

    #region GM ModelFinderOp

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GALDELIOGeomModelParams
    {
        /// <summary>
        /// fModelDescr1..4 are interpreted according to nModelType.
        /// </summary>
        public LPKFMILModelControlParams modelControlParams;
        public int nForeground;
        public int nModelType;
        public double fModelDescr1;
        public double fModelDescr2;
        public double fModelDescr3;
        public double fModelDescr4;
        public double fCornerRadius;
        public int nSearchMode;
        public int nShowModelPreview;
        public int nDoSaveImages;
    }
    #endregion

    #region DXF ModelFinderOp

    /// <summary>
    /// Same leading control block as the other MIL model structs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LPKFDXFParams
    {
        public LPKFMILModelControlParams modelControlParams;
        public int nCADYAxis;
        public int nSearchMode;
        public int nDoSaveImages;
    }
    #endregion
}
