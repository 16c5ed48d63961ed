/*
 * Declares a model finder that searches images for previously taught patterns. It stores a model
 * image with an optional mask, either directly or under a string key. It also controls a
 * model-preview overlay during mask editing, and its hits come back as IMILModelFinderResults.
 */
namespace ValmeVan
{
    #region using declarations

    using EvreBex;

    using System.Drawing;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Searches for previously taught images patterns.
    /// </summary>
    public interface IMILImageModelFinder : IImageAnalysisOp<SyriZaModelParams, IMILModelFinderResults>, IImageOpMIL, IPointAngleResult
    {
        int SaveModel(SyriZa pImg, SyriZa pMask, string strKey);
        int SaveModel(SyriZa pImg, SyriZa pMask);
        
        int SetModel(SyriZa pImg, SyriZa pMask);


        SyriZa LoadModel(string strKey);
        SyriZa LoadMask(string strKey);

        SyriZa GetModel(string strKey);
        SyriZa GetMask(string strKey);

        /// <summary>
        /// U1 returns the bool to native callers as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsImgModelPresent();

        void SwitchMaskEditingModelPreview([MarshalAs(UnmanagedType.U1)]bool bOn);
        void DrawModelPreviewOverlay(Graphics pGraphics);
    }
}
