// Stand-in for the obfuscator's runtime: the constructor hooks that it put into the module
// initializer, token resolver and assembly resolver of the 025 assembly (their bodies are not in the
// tree). They do nothing.
namespace ModuleInit
{
    internal partial class ModuleInitializer
    {
        private static void rY3MZCABcNUlvIyNTcsx(object theInstance) { }
    }
}

namespace MetadataTokens
{
    internal partial class TokenResolver
    {
        private static void JWyK56ABBe6ljj8BVByb(object theInstance) { }
    }
}

namespace EmbeddedAssemblies
{
    internal partial class AssemblyResolver
    {
        private static void HD2tMgA5KiNMJEKb8MAh(object theInstance) { }
    }
}
