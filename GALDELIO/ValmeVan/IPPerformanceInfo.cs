namespace ValmeVan
{
	using System.Runtime.InteropServices;

    /// <summary>
    /// Performance info of the last image processing run
    /// </summary>
    public struct IPPerformanceInfo
	{
        /// <summary>
        /// the info is valid
        /// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool bValid;
        /// <summary>
        /// acquisition time in msec, DWORD
        /// </summary>
		public uint nAcquisitionTime;
        /// <summary>
        /// preprocessing time in msec, DWORD
        /// </summary>
		public uint nPreProcessingTime;
        /// <summary>
        /// the execution time of the actual operator in msec, DWORD
        /// </summary>
		public uint nExecTime;
        /// <summary>
        /// the grab type (continuous or single shot)
        /// </summary>
		public int nGrabType;
	}
}
