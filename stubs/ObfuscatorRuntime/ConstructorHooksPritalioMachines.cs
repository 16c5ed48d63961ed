// Stand-in for the obfuscator's runtime: the constructor hooks that it put into the 035 assembly's
// module initializer, token resolver and assembly resolver (their bodies are not in the tree).
// They do nothing.
namespace RuntimeSupport.Initialization
{
    internal partial class RuntimeInitializer
    {
        private static void LDGNaukeV81mBvp3WiBA(object theInstance) { }
    }
}

namespace RuntimeSupport.Metadata
{
    internal partial class MetadataTokenResolver
    {
        private static void gDm73WkeEg7pdYVdJFuA(object theInstance) { }
    }
}

namespace RuntimeSupport.AssemblyLoading
{
    internal partial class EmbeddedAssemblyResolver
    {
        private static void MEma9dkjdHKti9wCh86Q(object theInstance) { }
    }
}
