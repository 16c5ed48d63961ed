/*
 * Loads assemblies the runtime cannot find by itself, by hooking the current AppDomain's
 * AssemblyResolve event and answering each request from a cache, from the assemblies already
 * loaded, or from a manifest resource. Attach subscribes ResolveAssembly once, and after that the
 * runtime calls ResolveAssembly on failed binds. ResolveAssembly holds a monitor on the shared
 * loadedAssemblies table for the whole lookup, so concurrent requests run one at a time. Resource
 * bytes are loaded straight from memory; if that load throws FileLoadException or
 * BadImageFormatException, the bytes are written under the temp folder and loaded from disk. Most
 * remaining methods wrap a single framework call behind object-typed parameters.
 */
namespace AssemblyResolution
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Collections;

    internal partial class EmbeddedAssemblyResolver
    {
        /// <summary>
        /// Maps the trimmed name requested by the runtime to its Assembly, and is also the lock
        /// object for ResolveAssembly. Only assemblies loaded from resources are added.
        /// Hashtable.Add throws on a duplicate key, which the lookup-before-add order under the
        /// lock avoids.
        /// </summary>
        private static object loadedAssemblies = new Hashtable();

        /// <summary>
        /// NoInlining keeps this method and each helper below as a real call, so the JIT does not
        /// fold it into its caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Attach()
        {
            // Only the first call subscribes. Without the flag, each call would add another
            // handler, and ResolveAssembly would run once per subscription on every failed bind.
            if (!hooked)
            {
                hooked = true;
                AppDomain domain = (AppDomain)GetCurrentDomain();
                AddResolveHandler(domain, new ResolveEventHandler(ResolveAssembly));
            }
        }

        /// <summary>
        /// Set by Attach before the handler is added, and never cleared in this class.
        /// </summary>
        private static bool hooked = false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmbeddedAssemblyResolver()
        {
            t7Mmwxy79RTCUQyBWDZw(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Assembly ResolveAssembly(object sender, object args)
        {
            // Same reference as loadedAssemblies, held with its concrete type so the finally block
            // releases the monitor on that same object.
            Hashtable iba = loadedAssemblies as Hashtable;
            Assembly result = null;

            // Held across the cache read, the scan, the resource load and the cache write, so two
            // threads asking for one name cannot both load it and both Add the key.
            EnterLock(loadedAssemblies);
            try
            {
                string nameT = (string)TrimString(GetRequestedName(args));
                object dnnasm = (LookupCache(loadedAssemblies, nameT)) as Assembly;
                if (dnnasm == null)
                {
                    try
                    {
                        // This scan matches by simple name only and ignores version. Upper-casing
                        // both sides lets "foo.bar" match "Foo.Bar". A hit is returned directly
                        // and is not cached; the finally block still releases the lock.
                        string nameA = (string)GetShortName(nameT);
                        Assembly[] currentassemblies = (Assembly[])GetAssemblies(GetCurrentDomain());
                        foreach (Assembly asm in currentassemblies)
                        {
                            if (StringsEqual(ToUpperString(GetNameOf(GetAssemblyName(asm))), ToUpperString(nameA)))
                            {
                                return asm;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Reached when no loaded assembly matched or the scan threw. Any exception in this
                // branch is swallowed and leaves result null, so the runtime goes on with its
                // normal load failure.
                if (dnnasm == null)
                {
                    try
                    {
                        // This sets a process-wide static on RSACryptoServiceProvider before the
                        // resource name is built.
                        SetUseMachineKeyStore(true);
                        string nameA = (string)GetShortName(nameT);
                        // The resource name is built from the simple name: its UTF-16 bytes go
                        // through TransformBytes, and the result is Base64-encoded and appended to
                        // a fixed prefix.
                        byte[] data = (byte[])GetBytes(GetUnicodeEncoding(), nameA);
                        string resourceresname = (string)Concat(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(108048), ToBase64(TransformBytes(data)));
                        // Resources are read from the assembly that defines the type behind the
                        // fixed metadata token. GetManifestResourceStream returns null when no
                        // resource has that name, which leaves result null.
                        Stream stm = (Stream)GetResourceStream(GetTypeFromHandle(GetTypeHandle(33554680)).Assembly, resourceresname);
                        if (stm != null)
                        {
                            try
                            {
                                BinaryReader br = new BinaryReader(stm);
                                // Rewinds to the start and sizes the buffer from Length, so the
                                // stream must support seeking. The whole resource is read into
                                // memory before any load attempt.
                                SetPosition(GetBaseStream(br), 0);
                                byte[] asmdata = new byte[GetLength(stm)];
                                ReadBytes(br, asmdata, 0, asmdata.Length);
                                // Closing the reader also closes the resource stream under it.
                                CloseReader(br);
                                bool loadFromBytesFailed = false;
                                Assembly asm = null;
                                try
                                {
                                    asm = (Assembly)LoadFromBytes(asmdata);
                                }
                                catch (FileLoadException)
                                {
                                    loadFromBytesFailed = true;
                                }
                                catch (BadImageFormatException)
                                {
                                    loadFromBytesFailed = true;
                                }
                                // Fallback: the bytes go to <temp>/<resource name>/<simple
                                // name><suffix> and are loaded with LoadFile. A file already at
                                // that path is reused as it is, not overwritten.
                                if (loadFromBytesFailed)
                                {
                                    string tempAssemblyFolder = (string)CombinePath(GetTempPath(), resourceresname);
                                    string tempAssemblyPath = (string)CombinePath(tempAssemblyFolder, Concat(nameA, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(108080)));
                                    if (!FileExists(tempAssemblyPath))
                                    {
                                        // Directory.CreateDirectory builds every missing folder in
                                        // the path and does nothing for folders that already
                                        // exist.
                                        CreateDirectory((string)GetDirectoryName(tempAssemblyPath));
                                        Stream file = new FileStream(tempAssemblyPath, FileMode.Create, FileAccess.Write);
                                        WriteBytes(file, asmdata, 0, asmdata.Length);
                                        CloseStream(file);
                                    }
                                    asm = (Assembly)LoadFromFile(tempAssemblyPath);
                                    // Both branches cache under the full trimmed name, so a later
                                    // request with the same string is answered from the table
                                    // without reading the resource again.
                                    AddToCache(loadedAssemblies, nameT, asm);
                                }
                                else
                                {
                                    AddToCache(loadedAssemblies, nameT, asm);
                                }
                                result = asm;
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Cache hit: the assembly stored by an earlier resource load is returned.
                    result = (Assembly)dnnasm;
                }
            }
            finally
            {
                // Runs on every exit, including the early return from the scan and any swallowed
                // exception.
                ExitLock(iba);
            }

            // Null tells the runtime that this handler could not resolve the name.
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentDomain()
        {
            return AppDomain.CurrentDomain;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddResolveHandler(object domain, object handler)
        {
            ((AppDomain)domain).AssemblyResolve += (ResolveEventHandler)handler;
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EnterLock(object lockObject)
        {
            System.Threading.Monitor.Enter(lockObject);
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRequestedName(object args)
        {
            return ((ResolveEventArgs)args).Name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimString(object value)
        {
            return ((string)value).Trim();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LookupCache(object cache, object key)
        {
            // Hashtable's indexer returns null for a missing key rather than throwing.
            return ((Hashtable)cache)[key];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetShortName(object fullName)
        {
            return GetSimpleName(fullName);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static String GetSimpleName(object fullName)
        {
            string resolvedName = (string)TrimString(fullName);
            int iCom = IndexOfChar(resolvedName, ',');
            if (iCom >= 0)
            {
                resolvedName = (string)Substring(resolvedName, 0, iCom);
            }

            return resolvedName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAssemblies(object domain)
        {
            return ((AppDomain)domain).GetAssemblies();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object assembly)
        {
            return ((Assembly)assembly).GetName();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNameOf(object assemblyName)
        {
            return ((AssemblyName)assemblyName).Name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToUpperString(object value)
        {
            // ToUpper follows the current culture's casing rules.
            return ((string)value).ToUpper();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringsEqual(object left, object right)
        {
            // String == compares values ordinally and is case-sensitive, so callers upper-case
            // both sides first.
            return (string)left == (string)right;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseMachineKeyStore(bool value)
        {
            System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUnicodeEncoding()
        {
            return System.Text.Encoding.Unicode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBytes(object encoding, object text)
        {
            // Encoding.Unicode is UTF-16 little-endian, so "AB" becomes four bytes: 41 00 42 00.
            return ((System.Text.Encoding)encoding).GetBytes((string)text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TransformBytes(object data)
        {
            return eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eBljScN2i((byte[])data);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToBase64(object data)
        {
            return System.Convert.ToBase64String((byte[])data);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object Concat(object first, object second)
        {
            return (string)first + (string)second;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeTypeHandle GetTypeHandle(int token)
        {
            return MetadataHandles.MetadataTokenResolver.GetTypeHandle(token);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(System.RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResourceStream(object assembly, object resourceName)
        {
            return ((Assembly)assembly).GetManifestResourceStream((string)resourceName);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBaseStream(object reader)
        {
            return ((BinaryReader)reader).BaseStream;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPosition(object stream, long position)
        {
            ((Stream)stream).Position = position;
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long GetLength(object stream)
        {
            return ((Stream)stream).Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReadBytes(object reader, object buffer, int offset, int count)
        {
            return ((BinaryReader)reader).Read((byte[])buffer, offset, count);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader)
        {
            ((BinaryReader)reader).Close();
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoadFromBytes(object rawAssembly)
        {
            // Assembly.Load(byte[]) gives an assembly with no file location on disk.
            return Assembly.Load((byte[])rawAssembly);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTempPath()
        {
            return Path.GetTempPath();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CombinePath(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDirectoryName(object path)
        {
            return Path.GetDirectoryName((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateDirectory(object path)
        {
            // Returns the DirectoryInfo for the path, whether it was created or already existed.
            return Directory.CreateDirectory((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteBytes(object stream, object buffer, int offset, int count)
        {
            ((Stream)stream).Write((byte[])buffer, offset, count);
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream)
        {
            ((Stream)stream).Close();
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoadFromFile(object path)
        {
            // LoadFile loads the assembly from that exact path.
            return Assembly.LoadFile((string)path);
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException if the key is already present.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddToCache(object cache, object key, object value)
        {
            ((Hashtable)cache).Add(key, value);
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExitLock(object lockObject)
        {
            // Must run on the thread that called Monitor.Enter, with the same object; otherwise
            // Monitor throws SynchronizationLockException.
            System.Threading.Monitor.Exit(lockObject);
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int IndexOfChar(object text, char value)
        {
            return ((string)text).IndexOf(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object Substring(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }
    }
}
