/*
 * Resolves metadata tokens to runtime type and field handles within the first module of this
 * assembly. The static constructor fills moduleHandle before any static member runs, so
 * GetTypeHandle and GetFieldHandle can use it directly. EmbeddedAssemblyResolver calls
 * GetTypeHandle to find the assembly whose manifest resources it reads.
 */
namespace RuntimeSupport.Metadata
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

internal partial class MetadataTokenResolver
{
    /// <summary>
    /// Set only by the static constructor; a token from another module is resolved against this
    /// module, so it names a different entity or throws.
    /// </summary>
    internal static System.ModuleHandle moduleHandle;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.RuntimeTypeHandle GetTypeHandle(int token)
    {
        return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.RuntimeFieldHandle GetFieldHandle(int token)
    {
        return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public MetadataTokenResolver()
    {
        gDm73WkeEg7pdYVdJFuA(this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static MetadataTokenResolver()
    {
        // The module taken is GetModules()[0]; for a single-module assembly that is the manifest
        // module that holds the tokens.
        moduleHandle = GetModuleHandle(((object[])GetModules(GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
    }
    
    /// <summary>
    /// NoInlining keeps these constant results as real method calls, so callers execute a call
    /// rather than a literal true or false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ReturnsTrue()
    {
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ReturnsFalse()
    {
        return false;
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

}
