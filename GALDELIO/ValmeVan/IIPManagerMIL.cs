namespace ValmeVan
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Low-level MIL like IP Base interface
    /// </summary>
    public interface IIPManagerMIL : IIPManagerBase
    {
        #region GeomModelFinder interfaces
        /// <summary>
        /// These are finders that exist only on the MIL-like manager, so they are not on
        /// IIPManagerBase.
        /// </summary>
        IMILGeomModelFinder GeomModelFinder { get; }
        IMILImageModelFinder ImageModelFinder { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOGeomModelParams>> GeomModelParamMap { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<SyriZaModelParams>> ImageModelParamMap { get; }
        IMILCodeWriter CodeWriter { get; }
        #endregion

        #region Model edit and teach

        /// <summary>
        /// The regular method is to reteach this kind of operator automatically
        /// at the beginning of a grabbing loop.
        /// This is not possible of the grabbing mode is only single grab
        /// We run then one initial grab cycle and do the teaching manually, here.
        /// </summary>
        /// <param name="pOp"></param>
        /// <param name="pImgAcq"></param>
        /// <param name="bIgnoreGlobalROI"></param>
        void PrepareIPOpWithImgChain(IImageOpBase pOp, JallaNex.IImgAcquisition pImgAcq, [MarshalAs(UnmanagedType.U1)]bool bIgnoreGlobalROI);
        /// <summary>
        /// Checks whether PrepareIPOpWithImgChain has already run for this operator and
        /// acquisition.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsPreparedImgChain(IImageOpBase pOp, JallaNex.IImgAcquisition pImgAcq);

        /// <summary>
        /// The selected region is later read with GetSelectedImgModelRegion and passed to
        /// TeachImgModel.
        /// </summary>
        void StartSelectingImgModel();

        /// <summary>
        /// Must be closed with EndEditingMask on the same finder; bSave there decides whether the
        /// edit is kept.
        /// </summary>
        int StartEditingMask(IMILImageModelFinder pMF);
        void EndEditingMask(IMILImageModelFinder pMF, [MarshalAs(UnmanagedType.U1)]bool bSave);

        /// <summary>
        /// Pair with EndEditingModelReferencePoint on the same finder.
        /// </summary>
        int StartEditingModelReferencePoint(IMILImageModelFinder pMF);
        int EndEditingModelReferencePoint(IMILImageModelFinder pMF);

        void ClearMask(IMILImageModelFinder pMF);
        /// <summary>
        /// Boxed as ValueType; the caller must unbox it to the concrete region type.
        /// </summary>
        ValueType GetSelectedImgModelRegion();
        int TeachImgModel(IMILImageModelFinder pMF, System.Drawing.Rectangle rectSelectedRegion);
        /// <summary>
        /// strKey names the stored model, which can later be reloaded under the same key.
        /// </summary>
        int TeachImgModel(IMILImageModelFinder pMF, System.Drawing.Rectangle rectSelectedRegion, string strKey);

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsImgModelPresent(IMILImageModelFinder pMF);
        /// <summary>
        /// bmpMask may be null, meaning no mask, as for ModelSelectedDelegate.
        /// </summary>
        int ActivateModel(IMILImageModelFinder pMF, System.Drawing.Bitmap bmpModel, System.Drawing.Bitmap bmpMask);
        #endregion


        #region Events
        /// <summary>
        /// Is called when a new model is selected in IIPManager::SetImgChain()
        /// If pMask is null, no mask is used.
        /// </summary>
        public delegate void ModelSelectedDelegate(IMILImageModelFinder pMF, System.Drawing.Bitmap bmpModel, System.Drawing.Bitmap bmpMask);
        /// <summary>
        /// One callback only; each call replaces the previous one.
        /// </summary>
        void SetModelSelectedCallback(ModelSelectedDelegate pCallback);
        /// <summary>
        /// Is called if the config of a model finder IP operation changes
        /// </summary>
        public delegate void ConfigChangedDelegate(IMILImageModelFinder pMF);
        void SetConfigChangedCallback(ConfigChangedDelegate pCallback);
        /// <summary>
        /// Raised while the long-running teach, mask edit and reference point operations are in
        /// progress.
        /// </summary>
        event DeviceDelegates.ExecCmdDelegate EvTeachImgModelRunning;
        event DeviceDelegates.ExecCmdDelegate EvMaskEditRunning;
        event DeviceDelegates.ExecCmdDelegate EvImageModelRefPointEditTeachRunning;
        #endregion
    }
}
