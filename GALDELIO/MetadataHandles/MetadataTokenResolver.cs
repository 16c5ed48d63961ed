/*
 * Resolves metadata tokens to runtime type and field handles against the first module of the
 * assembly that defines this class. The static constructor stores that module's handle once,
 * before any static member is used. GetTypeHandle and GetFieldHandle read the stored handle on
 * every call. IsEnabled and IsDisabled return constants.
 */
using System;
using System.Reflection;

namespace MetadataHandles
{
    internal partial class MetadataTokenResolver
    {
  		/// <summary>
  		/// Set only by the static constructor, so every token is resolved against this one module.
  		/// </summary>
  		internal static System.ModuleHandle moduleHandle;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsEnabled()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsDisabled()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle GetTypeHandle(int token)
		{
			// ModuleHandle throws for a token that does not identify a type in that module.
			return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle GetFieldHandle(int token)
		{
			return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetModules(object assembly)
		{
			return ((Assembly)assembly).GetModules();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.ModuleHandle GetModuleHandle(object module)
		{
			return ((System.Reflection.Module)module).ModuleHandle;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MetadataTokenResolver()
		{
			i9d2O5yFrwHcO5c2vIBT(this);
		}

		# region Constructor
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static MetadataTokenResolver()
		{
			// Takes element 0 of GetModules, which for a single-module assembly is its manifest
			// module.
			moduleHandle = GetModuleHandle(((object[])GetModules(GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
		}
		# endregion
    }
}
