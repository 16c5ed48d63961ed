namespace ValmeVan
{
    #region using declarations

    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using JallaNex;

    #endregion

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
    public interface ILineFinderResult : ILineResult
    {
        #region attributes

        /// <summary>
        /// The distance between line and the center of the image
        ///  in pixels
        /// </summary>
        double DistToImgCenter { get; set; }

        #endregion
    }

    /// <summary>
    /// Indexed from 0 to Count - 1; the indexer is exposed to other languages as "Result".
    /// </summary>
    public interface ILineFinderResults
    {
        #region attributes

        int Count { get; }

        [IndexerName("Result")]
        ILineFinderResult this[int index] { get; }

        ILineFinderResult[] AllLineFinderResults
        {
            get; 
        }

        #endregion Attributes

        void Clear();
    }

    /// <summary>
    /// Interface for retrieving data of operation results
    /// </summary>
    /// 
    public interface ILineFinder : IImageAnalysisOp<LPKFLFParams, ILineFinderResults>, ILineResult
    {
        /// <summary>
        /// Lines whose angles differ by more than fMaxAngleDiff are not treated as parallel.
        /// </summary>
        int GetMeanDistOfOuterLines(ref double fDist, double fMaxAngleDiff);
        /// <summary>
        /// The indices refer to the results list; the distance is returned through fDist.
        /// </summary>
        int CalcLineDistance(int nIndexLine1, int nIndexLine2, ref double fDist);
        /// <summary>
        /// Returns angle and radius before calibration is applied, i.e. in pixel space.
        /// </summary>
        int GetLine_Uncalibrated(int nIndex, ref double fAngle, ref double fRadius);
        IPDblPoint[] NearestXY
        {
            get;
        }
        /// <summary>
        /// The one-byte bool matches the native side.
        /// </summary>
        void ShowEdgePointsOverlay([MarshalAs(UnmanagedType.U1)]bool bShow);
    }
}
