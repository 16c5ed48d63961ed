/*
 * Extends the base image-processing manager contract with saving of analyzed images, default
 * calibration setup and detection, logger injection, and starting or stopping a camera-settings
 * test on an image chain.
 */
namespace ValmeVan
{
    using System;
	using System.Runtime.InteropServices;

    /// <summary>
    /// High-level IP Base interface
    /// </summary>
    public interface IIPManager : IIPManagerBase
    {
        #region Analysis save

        bool SaveAnalyzedImages
        {
            // U1 marshals this bool as a single byte across the native boundary, so the getter and
            // setter share that one-byte layout.
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
        }
        string SaveAnalyzedImagesPath { get; set; }

        #endregion

        #region calib
        void SetAndSaveDefaultCalibSettings(ValueType pCalibSettings);
        int CallDefaultCalibDetection(ref JallaNex.TCalibData tData, JallaNex.GALDELIOCalibInputParameter pInput);
        #endregion
        /// <param name="pLogger">The logger IIPLoggable</param>
        void SetLogger(object pLogger);

        #region camera settings
        void StartCamSettingsTest(JallaNex.IImgChain pImgChain, [MarshalAs(UnmanagedType.U1)]bool bExtTriggerSWForced);
        void StopCamSettingsTest(JallaNex.IImgChain pImgChain);
        #endregion
    }
}
