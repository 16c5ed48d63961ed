// Stand-in for the native image-processing library behind the raw pointers of the imaging
// plug-ins (048 ValmeVanBase): the global list of native overlay operators. The managed
// operators register here; the stand-in draws no overlays, so it keeps only the count.
namespace ValmeVan
{
    public struct COverlayOpList
    {
        public int nCount;
    }

    public struct CIPOpOverlayGDIIF
    {
    }
}

unsafe partial class Module1
{
    // The C runtime's memcpy, used by the imaging parts to fill native records.
    public static void* memcpy(void* pDest, void* pSrc, uint nCount)
    {
        System.Buffer.MemoryCopy(pSrc, pDest, nCount, nCount);
        return pDest;
    }

    private static ValmeVan.COverlayOpList* s_pGlobalOverlayOpList;

    public static ValmeVan.COverlayOpList* LPKFIP_GetGlobalOverlayOpList()
    {
        if (s_pGlobalOverlayOpList == null)
            s_pGlobalOverlayOpList = (ValmeVan.COverlayOpList*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(ValmeVan.COverlayOpList));
        return s_pGlobalOverlayOpList;
    }

    public static void LPKFIP_OverlayOpList_Register(ValmeVan.COverlayOpList* pList, int nInstanceIndex, ValmeVan.CIPOpOverlayGDIIF* pOp)
    {
        pList->nCount++;
    }

    public static void LPKFIP_OverlayOpList_UnRegister(ValmeVan.COverlayOpList* pList, int nInstanceIndex, ValmeVan.CIPOpOverlayGDIIF* pOp)
    {
        pList->nCount--;
    }
}
