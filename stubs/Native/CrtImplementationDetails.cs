// Stands in for the C++/CLI runtime's module start-up support (the CrtImplementationDetails
// namespace and the CRT globals of the Visual C++ runtime) that the decompiled module initialiser
// of part 022 names. Nothing runs it: the values are those of a module whose native start-up never
// began.
namespace CrtImplementationDetails
{
    internal class ThisModule
    {
    }

    internal static class Progress
    {
        internal enum State { NotStarted, Started, Completed }
    }
}

namespace Fr.RalreTix.GALDELIO.Qcad.Interop
{
    using CrtImplementationDetails;

    internal unsafe partial class Module1
    {
        internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

        internal static uint __native_dllmain_reason = uint.MaxValue;
        internal static uint __native_vcclrit_reason = uint.MaxValue;
        internal static __enative_startup_state __native_startup_state;
        internal static int AtExitLockRefCount, AllDomainsCount, Initialized, Uninitialized;
        internal static void* AtExitLockHandle;
        internal static delegate*<void>* __onexitbegin_app_domain, __onexitend_app_domain, OnExitBegin, OnExitEnd;
        internal static uint __exit_list_size_app_domain, ExitListSize;
        internal static bool InitializedPerProcess, InitializedNativeFromCctor, InitializedNative, IsDefaultDomain;
        internal static Progress.State InitializedVtables, InitializedPerProcessState, InitializedPerAppDomainState, InitializedNativeState;
        internal static double Confusion, SquareConfusion;

        internal static void ThrowModuleLoadException(string theMessage, System.Exception theInner)
        {
            throw new System.TypeLoadException(theMessage, theInner);
        }

        internal static void ThrowNestedModuleLoadException(System.Exception theInner, System.Exception theNested)
        {
            throw new System.TypeLoadException(theInner.Message, theNested ?? theInner);
        }
    }
}
