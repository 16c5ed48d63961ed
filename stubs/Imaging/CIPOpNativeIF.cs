// Stand-in for the native image-processing library's operator object, which the managed
// operators hold by raw pointer. Nothing in the built code calls into it.
namespace ValmeVan
{
    public struct CIPOpNativeIF
    {
    }
}
