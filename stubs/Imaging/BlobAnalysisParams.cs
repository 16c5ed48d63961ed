// Stand-in for the parameter records of the native blob analyzer and display library. The managed
// parameter structs are copied into them byte for byte (GALDELIOParamHelpers, which nothing
// calls yet); IP_SIZE has the layout of JallaNex.IPSize, the others no fields.
namespace ValmeVan
{
    public struct BACalibFactors { }
    public struct BACalibInputData { }
    public struct BAIMPL_BlobParams { }
    public struct BAIMPL_EdgeBlobParams { }
    public struct BAIMPL_FidParams { }
    public struct BAIMPL_FidRectParams { }
    public struct BAIMPL_CalibParams { }
    public struct IP_SIZE
    {
        public int nOffsX, nOffsY, nROIWidth, nROIHeight, nWidth, nHeight, nWndClientWidth, nWndClientHeight;
    }
}
