// Stand-in for the native GDI drawing object of the image display library (042 LPKFIPDrawingGDIBase
// holds it by raw pointer). Nothing in the built code calls into it.
namespace GALDELIOPureIPIF
{
    public struct CIPGraphicsGDIIF
    {
    }
}
