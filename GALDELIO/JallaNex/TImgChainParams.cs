/*
 * Bundles one image chain's settings into a single packed, COM-visible struct: the calibration
 * block followed by camera and acquisition values.
 */
using System;
using System.Runtime.InteropServices;

namespace JallaNex
{
    /// <summary>
    /// Sequential layout with Pack = 1 fixes field order and removes padding, so reordering,
    /// inserting or resizing fields changes the binary layout seen through interop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct TImgChainParams
    {
        public TCalibData calibData;
        public Int32 nBrightness;
        public Int32 nContrast;
        public Int32 nGainMaster;
        public Int32 nGainRed;
        public Int32 nGainGreen;
        public Int32 nGainBlue;
        public Int32 nBlCompEnable;
        public Int32 nBlCompOffset;
        public Int32 nROI_l;
        public Int32 nROI_t;
        public Int32 nROI_r;
        public Int32 nROI_b;
        public Int32 nMirrorAndRotate;
        public double fLighting;
        public double fFrameRate;
        public Int32 nAcqMode;
        public Int32 nDigitalGain;
        public double fAperture;
        public Int32 nExposure;
        public Int32 nWhiteBalance;
        public Int32 nSharpness;
        public Int32 nGammaCorr;
    }
}
