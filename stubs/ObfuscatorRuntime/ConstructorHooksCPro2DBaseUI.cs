// Stand-in for the obfuscator's runtime: the constructor hooks that it put into the 029 assembly's
// module initializer, token resolver, assembly resolver and two phase classes (their bodies are not
// in the tree). They do nothing.
namespace ModuleStartup
{
    internal partial class RuntimeInitializer
    {
        private static void zKUeIHyFf2PA4Jj04hwA(object theInstance) { }
    }
}

namespace MetadataHandles
{
    internal partial class MetadataTokenResolver
    {
        private static void i9d2O5yFrwHcO5c2vIBT(object theInstance) { }
    }
}

namespace AssemblyResolution
{
    internal partial class EmbeddedAssemblyResolver
    {
        private static void t7Mmwxy79RTCUQyBWDZw(object theInstance) { }
    }
}

namespace GALDELIO.CPro2DBase.UI
{
    public partial class SpecialPhases
    {
        private static void rJ59K0OT4C6CPXN7ZC6(object theInstance) { }
    }

    public partial class PhaseCheck
    {
        private static void FOKYrCObUsf3shQHbSF(object theInstance) { }
    }
}
