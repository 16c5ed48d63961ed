/*
 * Resolves assembly loads the runtime cannot satisfy on its own. Register subscribes
 * OnAssemblyResolve to the current AppDomain's AssemblyResolve event, and each request is then
 * served under a lock on the shared resolvedAssemblies table. A name already in that table returns
 * its cached assembly. Otherwise the handler returns an already loaded assembly with the same
 * simple name, ignoring case; failing that, it loads the bytes of a manifest resource whose name
 * is derived from the simple name, first in memory and, if that throws, from a temporary file. The
 * many small NoInlining wrappers each cast their object arguments and make one framework call.
 */
namespace RuntimeSupport.AssemblyLoading
{
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Resources;

internal partial class EmbeddedAssemblyResolver
{
    /// <summary>
    /// Maps trimmed full requested names to assemblies loaded from resources, and is also the lock
    /// object for OnAssemblyResolve. Matches found among already loaded assemblies are returned
    /// without being added here.
    /// </summary>
    private static Hashtable resolvedAssemblies = new Hashtable();
    /// <summary>
    /// Set by the first Register call, so later calls find it true and do not subscribe the handler
    /// a second time.
    /// </summary>
    private static bool isRegistered = false;

    /// <summary>
    /// Each wrapper below takes and returns object where it can and casts inside, so a wrong
    /// argument type surfaces as an InvalidCastException at the cast.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetCurrentDomain()
    {
        return System.AppDomain.CurrentDomain;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void AddAssemblyResolveHandler(object domain, object handler)
    {
        ((System.AppDomain)domain).AssemblyResolve += (System.ResolveEventHandler)handler;
    }
    
    /// <summary>
    /// Paired with ExitLock in OnAssemblyResolve's finally block, so the monitor is released on
    /// every return and on any exception thrown after entry.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void EnterLock(object lockObject)
    {
        System.Threading.Monitor.Enter(lockObject);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetRequestedName(object args)
    {
        return ((System.ResolveEventArgs)args).Name;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object TrimString(object text)
    {
        return ((System.String)text).Trim();
    }

    /// <summary>
    /// Hashtable's indexer yields null for a missing key, and OnAssemblyResolve treats null as not
    /// cached.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetTableEntry(object table, object key)
    {
        return ((System.Collections.Hashtable)table)[key];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ToSimpleName(object name)
    {
        return GetSimpleName(name);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetLoadedAssemblies(object domain)
    {
        return ((System.AppDomain)domain).GetAssemblies();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetAssemblyName(object assembly)
    {
        return ((System.Reflection.Assembly)assembly).GetName();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetNameOf(object assemblyName)
    {
        return ((System.Reflection.AssemblyName)assemblyName).Name;
    }

    /// <summary>
    /// ToUpper uses the current culture; OnAssemblyResolve upper-cases both names so the comparison
    /// ignores letter case.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ToUpperString(object text)
    {
        return ((System.String)text).ToUpper();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool StringsEqual(object first, object second)
    {
        return ((System.String)first) == ((System.String)second);
    }
    
    /// <summary>
    /// Sets a static, process-wide flag on RSACryptoServiceProvider, so it applies to later
    /// providers created anywhere in the process, not only here.
    /// </summary>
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
        return ((System.Text.Encoding)encoding).GetBytes((System.String)text);
    }

    /// <summary>
    /// Passes the bytes to eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eBljScN2i and returns its result
    /// unchanged; OnAssemblyResolve Base64-encodes that result to build a resource name.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object HashBytes(object bytes)
    {
        return eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eBljScN2i((byte[])bytes);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ToBase64(object bytes)
    {
        return System.Convert.ToBase64String((byte[])bytes);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ConcatStrings(object first, object second)
    {
        return string.Concat((System.String)first, (System.String)second);
    }
    
    /// <summary>
    /// Resolves the token through MetadataTokenResolver, whose module handle comes from the first
    /// module of this assembly.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.RuntimeTypeHandle GetTypeHandleFromToken(int token)
    {
        return RuntimeSupport.Metadata.MetadataTokenResolver.GetTypeHandle(token);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle handle)
    {
        return System.Type.GetTypeFromHandle(handle);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetResourceStream(object assembly, object resourceName)
    {
        return ((System.Reflection.Assembly)assembly).GetManifestResourceStream((System.String)resourceName);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetBaseStream(object reader)
    {
        return ((System.IO.BinaryReader)reader).BaseStream;
    }

    /// <summary>
    /// Assigning Stream.Position needs a seekable stream; a non-seekable stream throws, and
    /// OnAssemblyResolve's outer catch absorbs the exception.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void SetPosition(object stream, long position)
    {
        ((System.IO.Stream)stream).Position = position;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static long GetLength(object stream)
    {
        return ((System.IO.Stream)stream).Length;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int ReadBytes(object reader, object buffer, int offset, int count)
    {
        return ((System.IO.BinaryReader)reader).Read((byte[])buffer, offset, count);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void CloseReader(object reader)
    {
        ((System.IO.BinaryReader)reader).Close();
    }

    /// <summary>
    /// Assembly.Load(byte[]) loads from memory and throws BadImageFormatException for an invalid
    /// image, which OnAssemblyResolve answers with the temporary-file path.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object LoadFromBytes(object rawAssembly)
    {
        return System.Reflection.Assembly.Load((byte[])rawAssembly);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetTempPath()
    {
        return System.IO.Path.GetTempPath();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CombinePath(object first, object second)
    {
        return System.IO.Path.Combine((System.String)first, (System.String)second);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool FileExists(object path)
    {
        return System.IO.File.Exists((System.String)path);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object GetDirectoryName(object path)
    {
        return System.IO.Path.GetDirectoryName((System.String)path);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CreateDirectory(object path)
    {
        return System.IO.Directory.CreateDirectory((System.String)path);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void WriteBytes(object stream, object buffer, int offset, int count)
    {
        ((System.IO.Stream)stream).Write((byte[])buffer, offset, count);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void CloseStream(object stream)
    {
        ((System.IO.Stream)stream).Close();
    }
    
    /// <summary>
    /// Assembly.LoadFile needs an absolute path; the caller builds it from Path.GetTempPath, which
    /// returns one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object LoadFromFile(object path)
    {
        return System.Reflection.Assembly.LoadFile((System.String)path);
    }

    /// <summary>
    /// Hashtable.Add throws on a duplicate key; the lock, together with the not-cached check before
    /// it, keeps each requested name from being added twice.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void AddTableEntry(object table, object key, object value)
    {
        ((System.Collections.Hashtable)table).Add(key, value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void ExitLock(object lockObject)
    {
        System.Threading.Monitor.Exit(lockObject);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static int IndexOfChar(object text, char value)
    {
        return ((System.String)text).IndexOf(value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SubstringOf(object text, int startIndex, int length)
    {
        return ((System.String)text).Substring(startIndex, length);
    }

    /// <summary>
    /// Must run before the first load that needs resolving, since the handler only sees requests
    /// raised after it is subscribed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Register()
    {
        if (!isRegistered)
        {
            isRegistered =
true;
            System.AppDomain domain = (System.AppDomain)GetCurrentDomain();
            AddAssemblyResolveHandler(domain, new ResolveEventHandler(OnAssemblyResolve));
        }
    }

    /// <summary>
    /// Returns null when no step finds the assembly, which lets the runtime report its normal load
    /// failure. Exceptions in either search are swallowed, so a broken resource ends in null rather
    /// than an exception thrown out of the event.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static Assembly OnAssemblyResolve(object sender, object args)
    {
        string requestedName;
        // The lock is held for the whole request, so concurrent resolves run one at a time and
        // cannot race on resolvedAssemblies.
        EnterLock(resolvedAssemblies);
        try
        {
            // The trimmed full name is the cache key, so "A, Culture=neutral" and "A" are cached
            // as separate entries.
            requestedName = (string)TrimString(GetRequestedName(args));

            object cached = GetTableEntry(resolvedAssemblies, requestedName);

            if (cached == null)
            {
                // attempt to resolve by finding the assembly within the appdomain

                try
                {
                    // Only simple names are compared, so a loaded assembly matches whatever
                    // version, culture or key the request carries.
                    string simpleName = (string)ToSimpleName(requestedName);

                    Assembly[] loadedAssemblies = (Assembly[])GetLoadedAssemblies(GetCurrentDomain());

                    foreach (Assembly candidate in loadedAssemblies)
                    {
                        if (StringsEqual(ToUpperString(GetNameOf(GetAssemblyName(candidate))), ToUpperString(simpleName)))
                        {
                            // The match is returned without caching, so the next request for the
                            // same name scans the loaded assemblies again.
                            return candidate;
                        }
                    }
                }
                catch
                {
                }
            }

            if (cached == null)
            {
                // attempt to resolve by loading the assembly from satellite

                try
                {
                    SetUseMachineKeyStore(true);

                    // The same simple name as the scan uses, for example "Foo.Bar" for "Foo.Bar,
                    // Culture=neutral".
                    string embeddedName = (string)ToSimpleName(requestedName);

                    // Encoding.Unicode gives UTF-16 little-endian bytes, two per character, so
                    // "Ab" becomes four bytes.
                    byte[] nameBytes = (byte[])GetBytes(GetUnicodeEncoding(), embeddedName);

                    // The resource name joins the string that eddZd7xLc returns with the Base64
                    // form of HashBytes' result over those name bytes.
                    string resourceName = (string)ConcatStrings((string)eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(197668), (string)ToBase64(HashBytes(nameBytes)));

                    // Looks up the resource in the assembly that declares the type the token
                    // resolves to; a missing resource gives null, and the method then falls
                    // through to return null.
                    System.IO.Stream resourceStream = (System.IO.Stream)GetResourceStream(GetTypeFromHandle(GetTypeHandleFromToken(33555006)).Assembly, resourceName);

                    if (resourceStream != null)
                    {
                        System.IO.BinaryReader reader = new BinaryReader(resourceStream);
            
                        // Rewinds to the start and sizes the buffer to the full stream length, so
                        // the whole resource is read as one assembly image.
                        SetPosition(GetBaseStream(reader), 0); byte[] rawAssembly = new byte[GetLength(resourceStream)];

                        ReadBytes(reader, rawAssembly, 0, rawAssembly.Length); CloseReader(reader);

                        // Only FileLoadException and BadImageFormatException switch to the file
                        // fallback; any other exception from the load reaches the outer catch, and
                        // the method returns null.
                        bool loadFailed = false;
                        Assembly assembly = null;
                        try
                        { 
                            assembly = (Assembly)LoadFromBytes(rawAssembly); 
                        }
                        catch (FileLoadException) 
                        { 
                            loadFailed = true; 
                        }
                        catch (BadImageFormatException) 
                        { 
                            loadFailed = true; 
                        }

                        if (loadFailed)
                        {
                            string tempDirectory, tempFile;
                            // The resource name doubles as a folder under the temp path; Base64
                            // text may contain '/', which nests the folder, and CreateDirectory
                            // below builds every level.
                            tempDirectory = (string)CombinePath((string)GetTempPath(), resourceName);
                            // The file name is the simple name followed by the string that
                            // eddZd7xLc returns for its second constant.
                            tempFile = (string)CombinePath(tempDirectory, (string)ConcatStrings(embeddedName, (string)eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(197700)));

                            // An existing file is reused only when its contents match the embedded
                            // bytes. Otherwise it is rewritten before loading.
                            if (!FileExists(tempFile) || !FileMatchesBytes(tempFile, rawAssembly))
                            {
                                // Creates the folder first because FileMode.Create fails on a
                                // missing directory; Create also truncates a stale file whose
                                // contents differed.
                                CreateDirectory((string)GetDirectoryName(tempFile));
                                System.IO.FileStream fileStream = new System.IO.FileStream(tempFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                                
                                WriteBytes(fileStream, rawAssembly, 0, rawAssembly.Length); CloseStream(fileStream);
                            }

                            // LoadFile loads from the disk path after the in-memory load failed;
                            // the existing comment above explains why the file is trusted to hold
                            // the embedded bytes.
                            assembly = (Assembly)LoadFromFile(tempFile);
 
                            // Both branches cache under the trimmed full name, so the next request
                            // with that exact name is answered from the cache without touching the
                            // resource.
                            AddTableEntry(resolvedAssemblies, requestedName, assembly);
                        }
                        else
                        {
                            AddTableEntry(resolvedAssemblies, requestedName, assembly);
                        }
                        
                        return assembly;
                    }
                }
                catch
                {
                }
            }
            else
            {
                // A cache hit skips both searches and returns the assembly stored by an earlier
                // request.
                return (Assembly)cached;
            }
        }
        finally
        {
            ExitLock(resolvedAssemblies);
        }
        
        // Reached when the resource is missing, or when an exception was swallowed during the
        // resource load.
        return null;
    }
    
    /// <summary>
    /// Trims the name and cuts it at the first comma: " Foo.Bar, Culture=neutral" becomes
    /// "Foo.Bar", a name with no comma comes back only trimmed, and spaces just before the comma
    /// are kept.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string GetSimpleName(object name)
    {
        string simpleName = (string)TrimString(name);
        int commaIndex = IndexOfChar(simpleName, ','); if (commaIndex >= 0) { simpleName = (string)SubstringOf(simpleName, 0, commaIndex); } return simpleName;
    }
    
    /// <summary>
    /// Hands the new instance to MEma9dkjdHKti9wCh86Q; OnAssemblyResolve needs no instance, since
    /// all resolver state is static.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public EmbeddedAssemblyResolver()
    {
        MEma9dkjdHKti9wCh86Q(this);
    }

    /// <summary>
    /// Reads the whole file into memory and compares lengths first, then each byte; an unreadable
    /// or vanished file throws, and OnAssemblyResolve's outer catch turns that into a null result.
    /// </summary>
    private static bool FileMatchesBytes(string path, byte[] expected)
    {
        byte[] actual = System.IO.File.ReadAllBytes(path);
        if (actual.Length != expected.Length)
        {
            return false;
        }
        for (int i = 0; i < actual.Length; i++)
        {
            if (actual[i] != expected[i])
            {
                return false;
            }
        }
        return true;
    }
}

}
