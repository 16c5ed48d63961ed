/*
 * Provides the managed-side support for an interop layer: module load and unload bookkeeping, a
 * lock and exit lists for exit callbacks, and accessors over native handles and data-model objects
 * reached through raw pointers. Load starts in Initialize, which raises AllDomainsCount and keeps
 * the current failure message in a GcRootString at the start of LanguageSupport; on failure it
 * unwinds through Cleanup. Unload goes through DomainUnload, and the domain that brings
 * AllDomainsCount to zero also tears down default-domain state. The exit lock is reference counted
 * and must exist before GlobalLock or GlobalUnlock do anything. Handles hold one pointer each, use
 * UndefinedHandleAddress as the empty value, and derived handle types cast to their base and reuse
 * its routines, while object fields are read at fixed byte offsets that must match the native
 * layout.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using CrtImplementationDetails;

namespace Fr.RalreTix.GALDELIO.Qcad.Interop
{
    internal unsafe partial class Module1
    {
        /// <summary>
        /// Value stored in a handle slot to mean no object; Handle_Standard_Transient_IsNull
        /// compares against this value, not against a zero pointer, and the empty constructor and
        /// the item constructor given null both write it.
        /// </summary>
        private const uint UndefinedHandleAddress = 0xFEFD0000u;

        // ---- Module startup and shutdown ----

        internal static bool IsSafeForManagedCode()
        {
            // Reports whether managed code may run now. MaxValue in __native_dllmain_reason means
            // no loader reason is recorded, so the answer is yes at once.
            if (__native_dllmain_reason == uint.MaxValue)
            {
                return true;
            }
            // A recorded __native_vcclrit_reason also allows managed code, whatever the loader
            // reason is.
            if (__native_vcclrit_reason != uint.MaxValue)
            {
                return true;
            }
            // Otherwise only reasons other than 0 and 1 allow it: a reason of 2 gives true, while
            // 1 or 0 gives false.
            return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
        }

        /// <summary>
        /// Ignores its cookie and reports 0 for every call; the KeepAlive call does not affect the
        /// result.
        /// </summary>
        internal static int DoNothing(void* cookie)
        {
            GC.KeepAlive(int.MaxValue);
            return 0;
        }

        /// <summary>
        /// True while some part still needs setup: the per-process part exists but is not marked
        /// initialized, or the native part exists, is not marked initialized and native startup is
        /// still in the uninitialized state. Any other native startup state counts as nothing to do
        /// for that part.
        /// </summary>
        internal static bool NeedsInitialization()
        {
            return (HasPerProcess() && !InitializedPerProcess)
                || (HasNative() && !InitializedNative && __native_startup_state == __enative_startup_state.__uninitialized);
        }

        /// <summary>
        /// These Reset methods only return a flag or progress field to its starting value; they do
        /// not undo whatever work the field recorded.
        /// </summary>
        internal static void ResetInitialized()
        {
            Initialized = 0;
        }

        internal static void ResetUninitialized()
        {
            Uninitialized = 0;
        }

        internal static void ResetIsDefaultDomain()
        {
            IsDefaultDomain = false;
        }

        internal static void ResetInitializedVtables()
        {
            InitializedVtables = Progress.State.NotStarted;
        }

        internal static void ResetInitializedNativeState()
        {
            InitializedNativeState = Progress.State.NotStarted;
        }

        internal static void ResetInitializedPerProcessState()
        {
            InitializedPerProcessState = Progress.State.NotStarted;
        }

        internal static void ResetInitializedPerAppDomainState()
        {
            InitializedPerAppDomainState = Progress.State.NotStarted;
        }

        internal static void InitializeDefaultAppDomain(LanguageSupport* self)
        {
            // The message is stored before the step runs so that, if the step throws, Initialize's
            // catch reads this text through GcRootString_GetValue and puts it in the load
            // exception. Self can be read as a GcRootString because one sits at its start, as
            // LanguageSupport_Ctor shows.
            GcRootString_Assign((GcRootString*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
            _initialize_default_appdomain();
        }

        [DebuggerStepThrough]
        internal static void InitializeUninitializer(LanguageSupport* self)
        {
            // Same pattern: the message names the step about to run, then DomainUnload is
            // registered so the unload path runs when the domain unloads.
            GcRootString_Assign((GcRootString*)self, "The C++ module failed to load during registration for the unload events.\n");
            AddModuleUninitializerHandler(new EventHandler(DomainUnload));
        }

        internal static void UninitializeAppDomain()
        {
            // Runs the per-app-domain exit callback; Cleanup calls it after lowering
            // AllDomainsCount.
            _app_exit_callback();
        }

        internal static int UninitializeDefaultDomainCallback(void* cookie)
        {
            // Order matters: the process exit callback runs before the flags are cleared, and
            // _cexit runs only when the native part was started from the static constructor.
            _exit_callback();
            InitializedPerProcess = false;
            if (InitializedNativeFromCctor)
            {
                _cexit();
                // Resetting the startup state along with the flag lets NeedsInitialization report
                // native work again afterwards.
                __native_startup_state = __enative_startup_state.__uninitialized;
                InitializedNativeFromCctor = false;
            }
            InitializedNative = false;
            return 0;
        }

        [PrePrepareMethod]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static void DomainUnload(object source, EventArgs arguments)
        {
            // Runs only once per module: Initialized must be set, and the exchange lets just the
            // first caller see Uninitialized as 0, so repeated or concurrent unload events skip
            // the body.
            if (Initialized != 0 && Interlocked.Exchange(ref Uninitialized, 1) == 0)
            {
                // The decrement result is taken before the callback runs. With two domains loaded
                // the count goes from 2 to 1 here, and only the later unload, going from 1 to 0,
                // also tears down default-domain state.
                bool lastDomain = Interlocked.Decrement(ref AllDomainsCount) == 0;
                _app_exit_callback();
                if (lastDomain)
                {
                    UninitializeDefaultDomain();
                }
            }
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [DebuggerStepThrough]
        internal static void Cleanup(LanguageSupport* self, Exception innerException)
        {
            // Undoes the AllDomainsCount increment made by Initialize and runs the same teardown
            // as DomainUnload, but without its once-only guard.
            try
            {
                bool lastDomain = Interlocked.Decrement(ref AllDomainsCount) == 0;
                UninitializeAppDomain();
                if (lastDomain)
                {
                    UninitializeDefaultDomain();
                }
            }
            catch (Exception exception)
            {
                // A failure during cleanup is raised together with the load failure that led here,
                // so both exceptions are reported.
                ThrowNestedModuleLoadException(innerException, exception);
            }
            catch
            {
                // This untyped catch handles thrown objects that are not Exception; there is no
                // cleanup exception to pass then, so null is given as the nested one.
                ThrowNestedModuleLoadException(innerException, null);
            }
        }

        [DebuggerStepThrough]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static void Initialize(LanguageSupport* self)
        {
            // Tracks whether AllDomainsCount was raised, so a failure only decrements what was
            // actually incremented.
            bool allDomainsIncremented = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Generic text, used until a later step stores a more specific message.
                GcRootString_Assign((GcRootString*)self, "The C++ module failed to load.\n");
                RuntimeHelpers.PrepareConstrainedRegions();
                // The empty try with the work in its finally keeps the increment and the flag
                // update from being split by a thread abort, because a finally in a constrained
                // region runs to completion.
                try
                {
                }
                finally
                {
                    Interlocked.Increment(ref AllDomainsCount);
                    allDomainsIncremented = true;
                }
                // Steps run from here may overwrite the message in self, so the catch below
                // reports the step that was running when it failed.
                InitializeModule(self);
            }
            catch (Exception exception)
            {
                // On failure the count is balanced first, then a load exception is built from the
                // current message and the original exception. If Cleanup itself fails, it throws
                // from inside and this line is not reached.
                if (allDomainsIncremented)
                {
                    Cleanup(self, exception);
                }
                ThrowModuleLoadException(GcRootString_GetValue((GcRootString*)self), exception);
            }
            catch
            {
                if (allDomainsIncremented)
                {
                    Cleanup(self, null);
                }
                ThrowModuleLoadException(GcRootString_GetValue((GcRootString*)self), null);
            }
        }

        internal static LanguageSupport* LanguageSupport_Ctor(LanguageSupport* self)
        {
            // Building the embedded GcRootString in place is all the setup LanguageSupport needs;
            // LanguageSupport_Dtor frees the same handle.
            GcRootString_Ctor((GcRootString*)self);
            return self;
        }

        internal static void LanguageSupport_Dtor(LanguageSupport* self)
        {
            GcRootString_Dtor((GcRootString*)self);
        }

        // ---- Managed string held by a GC handle ----

        [DebuggerStepThrough]
        internal static GcRootString* GcRootString_Ctor(GcRootString* self)
        {
            // Allocates a GC handle with no target and keeps its IntPtr in the first pointer-sized
            // slot of self. The handle stays rooted until GcRootString_Dtor, so each Ctor needs
            // one matching Dtor.
            IntPtr handle = (IntPtr)GCHandle.Alloc(null);
            *(IntPtr*)self = handle;
            return self;
        }

        [DebuggerStepThrough]
        internal static void GcRootString_Dtor(GcRootString* self)
        {
            // Frees the handle and zeroes the slot. GCHandle.FromIntPtr throws on a zero value, so
            // a second Dtor on the same object fails rather than freeing twice.
            GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
            handle.Free();
            *(IntPtr*)self = IntPtr.Zero;
        }

        [DebuggerStepThrough]
        internal static GcRootString* GcRootString_Assign(GcRootString* self, string value)
        {
            GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
            // Replaces the target in the same handle; the previous string can be collected once
            // nothing else holds it.
            handle.Target = value;
            return self;
        }

        internal static string GcRootString_GetValue(GcRootString* self)
        {
            GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
            // Returns null until a value has been assigned.
            return (string)handle.Target;
        }

        // ---- Exit list lock ----

        [DebuggerStepThrough]
        internal static ValueType AtExitLockGetHandle()
        {
            // AtExitLockHandle is a raw handle value. It is turned back into a GCHandle and boxed,
            // or null is returned when none is stored, which is why the return type is ValueType.
            if (AtExitLockHandle != null)
            {
                return GCHandle.FromIntPtr(new IntPtr(AtExitLockHandle));
            }
            return null;
        }

        [DebuggerStepThrough]
        internal static bool AtExitLockIsInitialized()
        {
            return AtExitLockGet() != null;
        }

        [DebuggerStepThrough]
        internal static void AtExitLockAddRef()
        {
            // The first reference creates the lock object. The handle field is cleared before
            // AtExitLockSet so the set starts from an empty slot, and the count restarts at 0.
            if (!AtExitLockIsInitialized())
            {
                object lockObject = new object();
                AtExitLockHandle = null;
                AtExitLockSet(lockObject);
                AtExitLockRefCount = 0;
            }
            // Example: the first AddRef leaves the count at 1 and a second one leaves it at 2; two
            // AtExitLockRemoveRef calls then bring it to 0 and destroy the lock.
            AtExitLockRefCount = AtExitLockRefCount + 1;
        }

        [DebuggerStepThrough]
        internal static bool GlobalLock()
        {
            bool locked = false;
            // With no lock yet nothing is entered, and the false result tells the caller not to
            // call GlobalUnlock.
            if (AtExitLockIsInitialized())
            {
                Monitor.Enter(AtExitLockGet());
                locked = true;
            }
            return locked;
        }

        [DebuggerStepThrough]
        internal static bool GlobalUnlock()
        {
            bool unlocked = false;
            if (AtExitLockIsInitialized())
            {
                // Monitor.Exit throws SynchronizationLockException when this thread does not hold
                // the lock, so this call must follow a successful GlobalLock on the same thread.
                Monitor.Exit(AtExitLockGet());
                unlocked = true;
            }
            return unlocked;
        }

        [DebuggerStepThrough]
        internal static bool AllocGlobalLock()
        {
            // Takes a reference and reports whether the lock now exists; each call is one
            // reference that AtExitLockRemoveRef must release.
            AtExitLockAddRef();
            return AtExitLockIsInitialized();
        }

        [DebuggerStepThrough]
        internal static void AtExitLockRemoveRef()
        {
            // The lock is destroyed when the count reaches 0, so releases must match earlier
            // AtExitLockAddRef calls one for one.
            AtExitLockRefCount = AtExitLockRefCount - 1;
            if (AtExitLockRefCount == 0)
            {
                AtExitLockDestruct();
            }
        }

        [DebuggerStepThrough]
        internal static int _initatexit_m()
        {
            int result = 0;
            if (AllocGlobalLock())
            {
                // The exit list starts as one 128-byte unmanaged block. Its start is stored
                // encoded and the end is set equal to the start, which marks the list as empty.
                IntPtr block = Marshal.AllocHGlobal(128);
                OnExitBegin = _encode_pointer(block.ToPointer());
                OnExitEnd = OnExitBegin;
                // ExitListSize records 32 as the capacity of that block.
                ExitListSize = 32u;
                // Returns 1 only when the lock exists; otherwise it returns 0 and leaves the list
                // fields unchanged.
                result = 1;
            }
            return result;
        }

        [DebuggerStepThrough]
        internal static int _initatexit_app_domain()
        {
            // Sets up the app-domain exit list the same way as _initatexit_m, but in the
            // app-domain fields.
            if (AllocGlobalLock())
            {
                IntPtr block = Marshal.AllocHGlobal(128);
                __onexitbegin_app_domain = _encode_pointer(block.ToPointer());
                __onexitend_app_domain = __onexitbegin_app_domain;
                __exit_list_size_app_domain = 32u;
            }
            // Returns 1 in both branches, so when AllocGlobalLock reports false the app-domain
            // list is left unset and the result is still 1.
            return 1;
        }

        [DebuggerStepThrough]
        internal static ModuleHandle GetThisModuleHandle()
        {
            // The module that contains ThisModule; ResolveMethod resolves tokens against it.
            return typeof(ThisModule).Module.ModuleHandle;
        }

        [DebuggerStepThrough]
        internal static delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
        {
            ModuleHandle module = GetThisModuleHandle();
            // The pointer value is read as a metadata token in this module, so it must hold a
            // method token there rather than a real address. The result is that method's native
            // entry point.
            RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
            IntPtr pointer = method.GetFunctionPointer();
            return (delegate*<void*>)pointer.ToPointer();
        }

        internal static double Abs(double Value)
        {
            return fabs(Value);
        }

        // ---- Standard handles ----

        internal static Handle_Standard_Transient* Handle_Standard_Transient_Ctor(Handle_Standard_Transient* self)
        {
            *(Standard_Transient**)self = (Standard_Transient*)UndefinedHandleAddress;
            // The empty constructor only writes the empty marker and, unlike the other two
            // constructors, does not call BeginScope.
            return self;
        }

        internal static Handle_Standard_Transient* Handle_Standard_Transient_Ctor(Handle_Standard_Transient* self, Standard_Transient* anItem)
        {
            *(Standard_Transient**)self = anItem != null ? anItem : (Standard_Transient*)UndefinedHandleAddress;
            // A null item is stored as UndefinedHandleAddress, so IsNull later reports the handle
            // empty; BeginScope runs on the stored value in either case.
            Handle_Standard_Transient_BeginScope(self);
            return self;
        }

        internal static Handle_Standard_Transient* Handle_Standard_Transient_Ctor(Handle_Standard_Transient* self, Handle_Standard_Transient* aTid)
        {
            *(Standard_Transient**)self = *(Standard_Transient**)aTid;
            // The raw pointer is copied, then BeginScope gives the copy its own scope, which
            // Handle_Standard_Transient_Dtor ends through EndScope.
            Handle_Standard_Transient_BeginScope(self);
            return self;
        }

        internal static void Handle_Standard_Transient_Dtor(Handle_Standard_Transient* self)
        {
            // Each derived handle destructor below reaches this method through its chain of casts.
            Handle_Standard_Transient_EndScope(self);
        }

        internal static uint Handle_Standard_Transient_IsNull(Handle_Standard_Transient* self)
        {
            // Only the marker value counts as null, and the answer is returned as 1 or 0 rather
            // than as a bool.
            return *(Standard_Transient**)self == (Standard_Transient*)UndefinedHandleAddress ? 1u : 0u;
        }

        internal static Standard_Transient* Handle_Standard_Transient_Access(Handle_Standard_Transient* self)
        {
            // Access and ControlAccess both return the stored pointer without a check, and that
            // pointer is the marker value for an empty handle. Callers therefore check IsNull
            // first, as DataModel_IObject_GetId does.
            return *(Standard_Transient**)self;
        }

        internal static Standard_Transient* Handle_Standard_Transient_ControlAccess(Handle_Standard_Transient* self)
        {
            return *(Standard_Transient**)self;
        }

        internal static Handle_MMgt_TShared* Handle_MMgt_TShared_Ctor(Handle_MMgt_TShared* self, Handle_MMgt_TShared* aHandle)
        {
            // All handle types share one pointer-sized layout, so each derived constructor casts
            // self and the source and delegates. For example, Handle_TDF_Attribute goes through
            // MMgt_TShared to Standard_Transient.
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self, (Handle_Standard_Transient*)aHandle);
            return self;
        }

        internal static Handle_MMgt_TShared* Handle_MMgt_TShared_Ctor(Handle_MMgt_TShared* self, MMgt_TShared* anItem)
        {
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self, (Standard_Transient*)anItem);
            return self;
        }

        internal static Handle_TDF_Attribute* Handle_TDF_Attribute_Ctor(Handle_TDF_Attribute* self, Handle_TDF_Attribute* aHandle)
        {
            Handle_MMgt_TShared_Ctor((Handle_MMgt_TShared*)self, (Handle_MMgt_TShared*)aHandle);
            return self;
        }

        internal static void Handle_MMgt_TShared_Dtor(Handle_MMgt_TShared* self)
        {
            Handle_Standard_Transient_Dtor((Handle_Standard_Transient*)self);
        }

        internal static Handle_Standard_Type* Handle_Standard_Type_Ctor(Handle_Standard_Type* self, Handle_Standard_Type* aHandle)
        {
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self, (Handle_Standard_Transient*)aHandle);
            return self;
        }

        internal static void TCollection_AsciiString_Dtor(TCollection_AsciiString* self)
        {
            TCollection_AsciiString_Destroy(self);
        }

        internal static void Handle_Standard_Failure_Dtor(Handle_Standard_Failure* self)
        {
            Handle_Standard_Transient_Dtor((Handle_Standard_Transient*)self);
        }

        // ---- Data model ----

        internal static int DataModel_AttObject_GetId(DataModel_AttObject* self)
        {
            // Reads the id as an int at byte offset 32 of the attribute; this offset and the
            // others in the file must match the native object layout.
            return *(int*)((byte*)self + 32);
        }

        internal static DataModel_BaseContainer* DataModel_AttObject_GetContainer(DataModel_AttObject* self)
        {
            // The owning container pointer is read at byte offset 36, right after the id.
            return *(DataModel_BaseContainer**)((byte*)self + 36);
        }

        internal static void Handle_TDF_Attribute_Dtor(Handle_TDF_Attribute* self)
        {
            Handle_MMgt_TShared_Dtor((Handle_MMgt_TShared*)self);
        }

        internal static DataModel_AttObject* Handle_DataModel_AttObject_Get(Handle_DataModel_AttObject* self)
        {
            // Returns the pointer without an IsNull check.
            return (DataModel_AttObject*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static Handle_NCollection_BaseAllocator* Handle_NCollection_BaseAllocator_Ctor(Handle_NCollection_BaseAllocator* self, Handle_NCollection_BaseAllocator* aHandle)
        {
            Handle_MMgt_TShared_Ctor((Handle_MMgt_TShared*)self, (Handle_MMgt_TShared*)aHandle);
            return self;
        }

        internal static Handle_NCollection_BaseAllocator* Handle_NCollection_BaseAllocator_Ctor(Handle_NCollection_BaseAllocator* self, NCollection_BaseAllocator* anItem)
        {
            Handle_MMgt_TShared_Ctor((Handle_MMgt_TShared*)self, (MMgt_TShared*)anItem);
            return self;
        }

        internal static NCollection_BaseAllocator* Handle_NCollection_BaseAllocator_Get(Handle_NCollection_BaseAllocator* self)
        {
            return (NCollection_BaseAllocator*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static void Handle_NCollection_BaseAllocator_Dtor(Handle_NCollection_BaseAllocator* self)
        {
            Handle_MMgt_TShared_Dtor((Handle_MMgt_TShared*)self);
        }

        internal static int DataModel_IObject_GetId(DataModel_IObject* self)
        {
            // The object's attribute handle sits at byte offset 8.
            Handle_Standard_Transient* attribute = (Handle_Standard_Transient*)((byte*)self + 8);
            if (Handle_Standard_Transient_IsNull(attribute) != 0u)
            {
                // An empty attribute handle gives 0, so the result cannot tell it apart from an
                // attribute whose id is 0.
                return 0;
            }
            return DataModel_AttObject_GetId(Handle_DataModel_AttObject_Get((Handle_DataModel_AttObject*)attribute));
        }

        internal static Handle_DataModel_IObject* Handle_DataModel_IObject_Ctor(Handle_DataModel_IObject* self)
        {
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self);
            return self;
        }

        internal static Handle_DataModel_IObject* Handle_DataModel_IObject_Ctor(Handle_DataModel_IObject* self, Handle_DataModel_IObject* aHandle)
        {
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self, (Handle_Standard_Transient*)aHandle);
            return self;
        }

        internal static Handle_DataModel_IObject* Handle_DataModel_IObject_Assign(Handle_DataModel_IObject* self, Handle_DataModel_IObject* aHandle)
        {
            // Passes aHandle's stored pointer, which may be the empty marker, to the base assign,
            // and returns self so that assignments can chain.
            Handle_Standard_Transient_Assign((Handle_Standard_Transient*)self, Handle_Standard_Transient_Access((Handle_Standard_Transient*)aHandle));
            return self;
        }

        internal static DataModel_IObject* Handle_DataModel_IObject_Get(Handle_DataModel_IObject* self)
        {
            return (DataModel_IObject*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static void Handle_DataModel_IObject_Dtor(Handle_DataModel_IObject* self)
        {
            Handle_Standard_Transient_Dtor((Handle_Standard_Transient*)self);
        }

        internal static Handle_DataModel_INestable* Handle_DataModel_INestable_Ctor(Handle_DataModel_INestable* self)
        {
            // Empty INestable handles reuse the empty IObject constructor, which writes the marker
            // without calling BeginScope.
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self);
            return self;
        }

        internal static Handle_DataModel_INestable* Handle_DataModel_INestable_Ctor(Handle_DataModel_INestable* self, Handle_DataModel_INestable* aHandle)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self, (Handle_DataModel_IObject*)aHandle);
            return self;
        }

        internal static Handle_DataModel_IGroupable* Handle_DataModel_IGroupable_Ctor(Handle_DataModel_IGroupable* self, Handle_DataModel_IGroupable* aHandle)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self, (Handle_DataModel_IObject*)aHandle);
            return self;
        }

        internal static void Handle_DataModel_IGroupable_Dtor(Handle_DataModel_IGroupable* self)
        {
            Handle_DataModel_IObject_Dtor((Handle_DataModel_IObject*)self);
        }

        internal static Handle_DataModel_IPhase* Handle_DataModel_IPhase_Ctor(Handle_DataModel_IPhase* self, Handle_DataModel_IPhase* aHandle)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self, (Handle_DataModel_IObject*)aHandle);
            return self;
        }

        internal static Handle_DataModel_ILayer* Handle_DataModel_ILayer_Ctor(Handle_DataModel_ILayer* self, Handle_DataModel_ILayer* aHandle)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self, (Handle_DataModel_IObject*)aHandle);
            return self;
        }

        internal static DataModel_ILayer* Handle_DataModel_ILayer_Get(Handle_DataModel_ILayer* self)
        {
            return (DataModel_ILayer*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static void Handle_DataModel_INestable_Dtor(Handle_DataModel_INestable* self)
        {
            Handle_DataModel_IObject_Dtor((Handle_DataModel_IObject*)self);
        }

        internal static Handle_DataModel_IAlgo* Handle_DataModel_IAlgo_Ctor(Handle_DataModel_IAlgo* self)
        {
            Handle_DataModel_INestable_Ctor((Handle_DataModel_INestable*)self);
            return self;
        }

        internal static Handle_DataModel_IAlgo* Handle_DataModel_IAlgo_Ctor(Handle_DataModel_IAlgo* self, Handle_DataModel_IAlgo* aHandle)
        {
            Handle_DataModel_INestable_Ctor((Handle_DataModel_INestable*)self, (Handle_DataModel_INestable*)aHandle);
            return self;
        }

        internal static DataModel_IAlgo* Handle_DataModel_IAlgo_Get(Handle_DataModel_IAlgo* self)
        {
            return (DataModel_IAlgo*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static uint TDF_ChildIterator_More(TDF_ChildIterator* self)
        {
            // The iterator has more children while its first int is non-zero.
            return *(int*)self != 0 ? 1u : 0u;
        }

        internal static uint DataModel_BaseContainer_Iterator_More(DataModel_BaseContainer.Iterator* self)
        {
            // The child iterator is embedded at byte offset 4 of the container iterator.
            return TDF_ChildIterator_More((TDF_ChildIterator*)((byte*)self + 4));
        }

        internal static DataModel_IDataModel* DataModel_BaseContainer_GetDataModel(DataModel_BaseContainer* self)
        {
            // The data model pointer is read at byte offset 20 of the container.
            return *(DataModel_IDataModel**)((byte*)self + 20);
        }

        internal static Handle_DataModel_BaseContainer* Handle_DataModel_BaseContainer_Ctor(Handle_DataModel_BaseContainer* self, Handle_DataModel_BaseContainer* aHandle)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self, (Handle_DataModel_IObject*)aHandle);
            return self;
        }

        internal static void Handle_DataModel_IAlgo_Dtor(Handle_DataModel_IAlgo* self)
        {
            Handle_DataModel_INestable_Dtor((Handle_DataModel_INestable*)self);
        }

        internal static void Handle_DataModel_BaseContainer_Dtor(Handle_DataModel_BaseContainer* self)
        {
            Handle_DataModel_IObject_Dtor((Handle_DataModel_IObject*)self);
        }

        // ---- Geometry and topology ----

        internal static Handle_PhGeom_Curve* Handle_PhGeom_Curve_Ctor(Handle_PhGeom_Curve* self, Handle_PhGeom_Curve* aHandle)
        {
            // Curve handles go straight to the Standard_Transient constructor and skip the
            // MMgt_TShared step that TopoDS_TShape handles take; both reach the same code.
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self, (Handle_Standard_Transient*)aHandle);
            return self;
        }

        internal static Handle_TopoDS_TShape* Handle_TopoDS_TShape_Ctor(Handle_TopoDS_TShape* self, Handle_TopoDS_TShape* aHandle)
        {
            Handle_MMgt_TShared_Ctor((Handle_MMgt_TShared*)self, (Handle_MMgt_TShared*)aHandle);
            return self;
        }

        internal static void Handle_TopLoc_SListNodeOfSListOfItemLocation_Dtor(Handle_TopLoc_SListNodeOfSListOfItemLocation* self)
        {
            Handle_MMgt_TShared_Dtor((Handle_MMgt_TShared*)self);
        }

        internal static void TopLoc_Location_Dtor(TopLoc_Location* self)
        {
            // A location's storage is its item list, so destroying and copying a location act on
            // that list directly.
            TopLoc_SListOfItemLocation_Dtor((TopLoc_SListOfItemLocation*)self);
        }

        internal static void Handle_TopoDS_TShape_Dtor(Handle_TopoDS_TShape* self)
        {
            Handle_MMgt_TShared_Dtor((Handle_MMgt_TShared*)self);
        }

        internal static TopLoc_Location* TopLoc_Location_Ctor(TopLoc_Location* self, TopLoc_Location* other)
        {
            TopLoc_SListOfItemLocation_Ctor((TopLoc_SListOfItemLocation*)self, (TopLoc_SListOfItemLocation*)other);
            return self;
        }

        internal static Handle_DataModel_IGeom25* Handle_DataModel_IGeom25_Ctor(Handle_DataModel_IGeom25* self, Handle_DataModel_IGeom25* aHandle)
        {
            Handle_DataModel_IGroupable_Ctor((Handle_DataModel_IGroupable*)self, (Handle_DataModel_IGroupable*)aHandle);
            return self;
        }

        internal static Handle_DataModel_ITool* Handle_DataModel_ITool_Ctor(Handle_DataModel_ITool* self, Handle_DataModel_ITool* aHandle)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self, (Handle_DataModel_IObject*)aHandle);
            return self;
        }

        /// <summary>
        /// Writes three consecutive doubles at byte offsets 0, 8 and 16, 24 bytes in all, in X, Y,
        /// Z order.
        /// </summary>
        internal static gp_XYZ* gp_XYZ_Ctor(gp_XYZ* self, double X, double Y, double Z)
        {
            *(double*)self = X;
            *(double*)((byte*)self + 8) = Y;
            *(double*)((byte*)self + 16) = Z;
            return self;
        }

        internal static void Handle_DataModel_ILayer_Dtor(Handle_DataModel_ILayer* self)
        {
            Handle_DataModel_IObject_Dtor((Handle_DataModel_IObject*)self);
        }

        internal static Handle_DataModel_IToolpath* Handle_DataModel_IToolpath_Ctor(Handle_DataModel_IToolpath* self, Handle_DataModel_IToolpath* aHandle)
        {
            Handle_DataModel_IGroupable_Ctor((Handle_DataModel_IGroupable*)self, (Handle_DataModel_IGroupable*)aHandle);
            return self;
        }

        internal static DataModel_IToolpath* Handle_DataModel_IToolpath_Get(Handle_DataModel_IToolpath* self)
        {
            return (DataModel_IToolpath*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static double Precision_Confusion()
        {
            // Length tolerance of 1e-07, the base for the values below.
            return 1e-07;
        }

        internal static double Precision_PConfusion()
        {
            // Parametric tolerance: 1e-07 * 0.01 = 1e-09.
            return Precision_Confusion() * 0.01;
        }

        internal static void InitializeConfusion()
        {
            // Caches the 1e-07 tolerance in the Confusion field.
            Confusion = Precision_Confusion();
        }

        internal static void InitializeSquareConfusion()
        {
            // Stores the squared tolerance: 1e-07 * 1e-07 = 1e-14.
            SquareConfusion = Precision_Confusion() * Precision_Confusion();
        }

        internal static PhGeom_Segment3D* PhGeom_Segment3D_GetSegment(PhGeom_Segment3D* self)
        {
            // Reads a segment pointer at byte offset 60 of self.
            return *(PhGeom_Segment3D**)((byte*)self + 60);
        }

        internal static Handle_PhGeom_Curve3D* Handle_PhGeom_Curve3D_Ctor(Handle_PhGeom_Curve3D* self, Handle_PhGeom_Curve3D* aHandle)
        {
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self, (Handle_Standard_Transient*)aHandle);
            return self;
        }

        internal static Handle_DataModel_IToolpath3D* Handle_DataModel_IToolpath3D_Ctor(Handle_DataModel_IToolpath3D* self, Handle_DataModel_IToolpath3D* aHandle)
        {
            Handle_DataModel_IGroupable_Ctor((Handle_DataModel_IGroupable*)self, (Handle_DataModel_IGroupable*)aHandle);
            return self;
        }

        // ---- Iterators and selections ----

        internal static uint TCollection_BasicMapIterator_More(TCollection_BasicMapIterator* self)
        {
            // A non-zero first int means the map iteration has more items.
            return *(int*)self != 0 ? 1u : 0u;
        }

        internal static TColStd_MapIteratorOfPackedMapOfInteger* TColStd_MapIteratorOfPackedMapOfInteger_Ctor(TColStd_MapIteratorOfPackedMapOfInteger* self)
        {
            // The base part is built first, then the two ints after it are set to -1 and 0.
            TCollection_BasicMapIterator_Ctor((TCollection_BasicMapIterator*)self);
            *(int*)((byte*)self + 16) = -1;
            *(int*)((byte*)self + 20) = 0;
            return self;
        }

        internal static uint DataModel_BackRefListIterator_More(DataModel_BackRefListIterator* self)
        {
            // The map iterator is embedded at byte offset 4, as it is in the selection iterator.
            return TCollection_BasicMapIterator_More((TCollection_BasicMapIterator*)((byte*)self + 4));
        }

        internal static DataModel_ISelection.Iterator* DataModel_ISelection_Iterator_Ctor(DataModel_ISelection.Iterator* self, Handle_DataModel_ISelection* theSelection)
        {
            // The embedded map iterator at offset 4 must be constructed before Init uses it; More
            // and the destructor address the same offset.
            TColStd_MapIteratorOfPackedMapOfInteger_Ctor((TColStd_MapIteratorOfPackedMapOfInteger*)((byte*)self + 4));
            DataModel_ISelection_Iterator_Init(self, theSelection);
            return self;
        }

        internal static uint DataModel_ISelection_Iterator_More(DataModel_ISelection.Iterator* self)
        {
            return TCollection_BasicMapIterator_More((TCollection_BasicMapIterator*)((byte*)self + 4));
        }

        internal static void DataModel_ISelection_Iterator_Dtor(DataModel_ISelection.Iterator* self)
        {
            TColStd_MapIteratorOfPackedMapOfInteger_Dtor((TColStd_MapIteratorOfPackedMapOfInteger*)((byte*)self + 4));
        }

        internal static Handle_DataModel_ISelection* Handle_DataModel_ISelection_Ctor(Handle_DataModel_ISelection* self, Handle_DataModel_ISelection* aHandle)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self, (Handle_DataModel_IObject*)aHandle);
            return self;
        }

        internal static DataModel_ISelection* Handle_DataModel_ISelection_Get(Handle_DataModel_ISelection* self)
        {
            return (DataModel_ISelection*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static void Handle_DataModel_IToolpath_Dtor(Handle_DataModel_IToolpath* self)
        {
            Handle_DataModel_IGroupable_Dtor((Handle_DataModel_IGroupable*)self);
        }

        // ---- Documents and application ----

        internal static void Handle_CDM_Document_Dtor(Handle_CDM_Document* self)
        {
            Handle_Standard_Transient_Dtor((Handle_Standard_Transient*)self);
        }

        internal static int TCollection_BaseSequence_Length(TCollection_BaseSequence* self)
        {
            // The sequence length is the int at byte offset 16.
            return *(int*)((byte*)self + 16);
        }

        internal static Handle_CDM_Application* Handle_CDM_Application_Ctor(Handle_CDM_Application* self, Handle_CDM_Application* aHandle)
        {
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self, (Handle_Standard_Transient*)aHandle);
            return self;
        }

        internal static void Handle_TDF_Delta_Dtor(Handle_TDF_Delta* self)
        {
            Handle_MMgt_TShared_Dtor((Handle_MMgt_TShared*)self);
        }

        internal static void Handle_TDocStd_Document_Dtor(Handle_TDocStd_Document* self)
        {
            // Document handles are destroyed through the CDM_Document destructor.
            Handle_CDM_Document_Dtor((Handle_CDM_Document*)self);
        }

        internal static Handle_Message_Printer* Handle_Message_Printer_Ctor(Handle_Message_Printer* self, Handle_Message_Printer* aHandle)
        {
            Handle_MMgt_TShared_Ctor((Handle_MMgt_TShared*)self, (Handle_MMgt_TShared*)aHandle);
            return self;
        }

        internal static Handle_DataModel_IDataModel* Handle_DataModel_IDataModel_Ctor(Handle_DataModel_IDataModel* self, Handle_DataModel_IDataModel* aHandle)
        {
            Handle_Standard_Transient_Ctor((Handle_Standard_Transient*)self, (Handle_Standard_Transient*)aHandle);
            return self;
        }

        internal static DataModel_IDataModel* Handle_DataModel_IDataModel_Get(Handle_DataModel_IDataModel* self)
        {
            return (DataModel_IDataModel*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static Handle_DataModel_IDataModel* ModelNative_ToDataModelHandle(ModelNative* self)
        {
            // A ModelNative begins with its data model handle, so a cast of the pointer gives that
            // handle.
            return (Handle_DataModel_IDataModel*)self;
        }

        // ---- Progress reporting ----

        internal static void Handle_Message_ProgressIndicator_Dtor(Handle_Message_ProgressIndicator* self)
        {
            Handle_MMgt_TShared_Dtor((Handle_MMgt_TShared*)self);
        }

        internal static void Handle_PenFormatData_IProgressable_Dtor(Handle_PenFormatData_IProgressable* self)
        {
            Handle_Message_ProgressIndicator_Dtor((Handle_Message_ProgressIndicator*)self);
        }

        internal static void Handle_DataModel_IProgressable_Dtor(Handle_DataModel_IProgressable* self)
        {
            Handle_PenFormatData_IProgressable_Dtor((Handle_PenFormatData_IProgressable*)self);
        }

        internal static void Handle_DataModel_IDataModel_Dtor(Handle_DataModel_IDataModel* self)
        {
            Handle_Standard_Transient_Dtor((Handle_Standard_Transient*)self);
        }

        internal static void Handle_DataModel_IAlgoContainer_Dtor(Handle_DataModel_IAlgoContainer* self)
        {
            // AlgoContainer handles are destroyed through the container and IObject destructors.
            Handle_DataModel_BaseContainer_Dtor((Handle_DataModel_BaseContainer*)self);
        }

        internal static void Handle_DataModel_ISelection_Dtor(Handle_DataModel_ISelection* self)
        {
            Handle_DataModel_IObject_Dtor((Handle_DataModel_IObject*)self);
        }

        internal static void* Handle_DataModel_UnmanagedProgressable_DeletingDtor(Handle_DataModel_UnmanagedProgressable* self, uint flags)
        {
            // Runs the destructor chain first, then bit 0 of flags decides whether the 4-byte
            // block is released as well. For example, flags 1 frees it and flags 0 only destroys
            // it. The same pointer is returned in both cases.
            Handle_DataModel_UnmanagedProgressable_Dtor(self);
            if ((flags & 1u) != 0u)
            {
                OperatorDelete(self, 4u);
            }
            return self;
        }

        internal static void Handle_DataModel_UnmanagedProgressable_Dtor(Handle_DataModel_UnmanagedProgressable* self)
        {
            // The chain runs from DataModel_IProgressable to PenFormatData_IProgressable, then
            // Message_ProgressIndicator and MMgt_TShared, and ends in EndScope.
            Handle_DataModel_IProgressable_Dtor((Handle_DataModel_IProgressable*)self);
        }

        internal static void* OperatorNew(uint size)
        {
            // Forwards the requested size to the native allocator.
            return NativeOperatorNew(size);
        }

        // ---- Names, containers and apertures ----

        internal static sbyte* TCollection_AsciiString_ToCString(TCollection_AsciiString* self)
        {
            // Returns the character buffer held in the string's first field, without copying it;
            // the buffer is valid only while the string lives and stays unchanged.
            return *(sbyte**)self;
        }

        internal static TDataStd_AsciiString* Handle_TDataStd_AsciiString_Get(Handle_TDataStd_AsciiString* self)
        {
            return (TDataStd_AsciiString*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static TCollection_AsciiString* DataModel_IObject_GetName(DataModel_IObject* self)
        {
            // The name handle sits at byte offset 12. Unlike GetId there is no IsNull check here,
            // so the handle must hold an attribute.
            return TDataStd_AsciiString_Get(Handle_TDataStd_AsciiString_Get((Handle_TDataStd_AsciiString*)((byte*)self + 12)));
        }

        internal static Handle_DataModel_BaseContainer* Handle_DataModel_BaseContainer_Ctor(Handle_DataModel_BaseContainer* self)
        {
            // Empty container handles are built through the IObject empty constructor.
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self);
            return self;
        }

        internal static DataModel_BaseContainer* Handle_DataModel_BaseContainer_Get(Handle_DataModel_BaseContainer* self)
        {
            return (DataModel_BaseContainer*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static Handle_DataModel_IAperture* Handle_DataModel_IAperture_Ctor(Handle_DataModel_IAperture* self)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self);
            return self;
        }

        internal static Handle_DataModel_IAperture* Handle_DataModel_IAperture_Ctor(Handle_DataModel_IAperture* self, Handle_DataModel_IAperture* aHandle)
        {
            Handle_DataModel_IObject_Ctor((Handle_DataModel_IObject*)self, (Handle_DataModel_IObject*)aHandle);
            return self;
        }

        internal static Handle_DataModel_IAperture* Handle_DataModel_IAperture_Assign(Handle_DataModel_IAperture* self, Handle_DataModel_IAperture* aHandle)
        {
            Handle_Standard_Transient_Assign((Handle_Standard_Transient*)self, Handle_Standard_Transient_Access((Handle_Standard_Transient*)aHandle));
            return self;
        }

        internal static DataModel_IAperture* Handle_DataModel_IAperture_Get(Handle_DataModel_IAperture* self)
        {
            return (DataModel_IAperture*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static Handle_DataModel_IAperturesList* Handle_DataModel_IAperturesList_Ctor(Handle_DataModel_IAperturesList* self)
        {
            // Aperture list handles build on the container handle constructors, which in turn use
            // the IObject ones.
            Handle_DataModel_BaseContainer_Ctor((Handle_DataModel_BaseContainer*)self);
            return self;
        }

        internal static Handle_DataModel_IAperturesList* Handle_DataModel_IAperturesList_Ctor(Handle_DataModel_IAperturesList* self, Handle_DataModel_IAperturesList* aHandle)
        {
            Handle_DataModel_BaseContainer_Ctor((Handle_DataModel_BaseContainer*)self, (Handle_DataModel_BaseContainer*)aHandle);
            return self;
        }

        internal static DataModel_IAperturesList* Handle_DataModel_IAperturesList_Get(Handle_DataModel_IAperturesList* self)
        {
            return (DataModel_IAperturesList*)Handle_Standard_Transient_ControlAccess((Handle_Standard_Transient*)self);
        }

        internal static void ItemCollectionIterator_Dtor(ItemCollectionIterator* self)
        {
            // Forwards to the collection iterator's destructor, reading self as that type.
            ItemCollection_Iterator_Dtor((ItemCollection.Iterator*)self);
        }
    }
}
