namespace MetadataTokens;

internal partial class TokenResolver
{
    internal static System.ModuleHandle moduleHandle;

    /// <summary>
    /// Converts a metadata token from this module into a runtime type handle. A token from another
    /// module, or an invalid one, throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.RuntimeTypeHandle ResolveTypeHandle(int token)
    {
        return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
    }

    /// <summary>
    /// Same as above for field tokens.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.RuntimeFieldHandle ResolveFieldHandle(int token)
    {
        return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public TokenResolver()
    {
        JWyK56ABBe6ljj8BVByb(this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static TokenResolver()
    {
        // Uses the first module of this assembly; token lookups below resolve only against that
        // module.
        moduleHandle = GetModuleHandle(((object[])GetModules(GetTypeFromHandle(typeof(MetadataTokens.TokenResolver).TypeHandle).Assembly))[0]);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle handle)
    {
        return System.Type.GetTypeFromHandle(handle);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetModules(object assembly)
    {
        return ((System.Reflection.Assembly)assembly).GetModules();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.ModuleHandle GetModuleHandle(object module)
    {
        return ((System.Reflection.Module)module).ModuleHandle;
    }
}
