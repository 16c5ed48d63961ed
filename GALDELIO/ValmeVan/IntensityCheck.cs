namespace ValmeVan
{
    #region using declarations

    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// calculates the intensity regarding the cluster boundaries of the image 
    /// 
    /// Parameters:
    /// 
    ///   histParams: lower and upper outlier percentiles used to detect the
    ///               intensity cluster boundaries of the image
    ///   
    ///   double fMinMean, fMaxMean: required range of the mean intensity value in the image
    ///   double fMinStdDev, fMaxStdDev: required range of the standard deviation out of all
    ///               pixel intensities in the currently sampled image
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct GALDELIOIntensityCheckParams
	{
		/// <summary>
		/// The first field; with Pack = 1 the field order fixes the native layout, so don't
		/// reorder.
		/// </summary>
		public GALDELIOHistogramParams histParams;
		/// <summary>
		/// Pass checks are inclusive ranges, e.g. mean 100 within [80, 120] makes MeanOk true.
		/// </summary>
		public double fMinMean;
		public double fMaxMean;
		public double fMinStdDev;
		public double fMaxStdDev;
	}

    /// <summary>
    /// Only the two pass flags are exposed; the measured values are not.
    /// </summary>
    public interface IIntensityCheckResults
    {
        bool MeanOk { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool StdDevOk { [return: MarshalAs(UnmanagedType.U1)] get; }

        void Clear();
    }

    public interface IIntensityCheck : IImageAnalysisOp<GALDELIOIntensityCheckParams, IIntensityCheckResults>
    {
        /// <summary>
        /// Overload taking the limits directly instead of from the parameter struct.
        /// </summary>
        void Execute(EvreBex.SyriZa pImgIn, string strExecID,
                     double fLowerPerc, double fUpperPerc,
                     double fMinMean, double fMaxMean,
                     double fMinStdDev, double fMaxStdDev);
    }
}
