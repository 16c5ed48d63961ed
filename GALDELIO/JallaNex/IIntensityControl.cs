/*
 * Declares a packed, COM-visible parameter block for intensity control and an interface whose
 * SetParams and GetParams exchange that block by reference, with SaveParams, LoadParams and
 * SetupParamsPersistence for storing it.
 */
using System;
using System.Runtime.InteropServices;

namespace JallaNex
{
	/// <summary>
	/// Zustandsmaschine zur Helligkeitsregelung (Intensity Control)
	/// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct IntensityControlParams
    {
        public double fLowerPerc;
        public double fUpperPerc;
        public double fIlluTol;
        public double fIlluRef;
        public double fLighting0;
        public double fLightingMax;
        public int nLighting0_ImgVal;
        public int nLightingMax_ImgVal;

        /// <summary>
        /// The region is an IPSize, which carries the offset, ROI size, full image size and client
        /// window size.
        /// </summary>
        public IPSize roi;
    }

    [ComVisible(true)]
    public interface IIntensityControl
    {
        int DoAdjustment(int nRetries);
        int SaveReference();

        void SetParams(ref IntensityControlParams pParams);
        void GetParams(ref IntensityControlParams pParams);
        [return: MarshalAs(UnmanagedType.U1)] bool SaveParams();
        [return: MarshalAs(UnmanagedType.U1)] bool LoadParams();
        void SetupParamsPersistence(String strFileName, String strKey, String strRoot);
    }
}
