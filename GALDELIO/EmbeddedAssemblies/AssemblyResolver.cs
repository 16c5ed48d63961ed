using System.Reflection;
using System.Security.Cryptography;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;

namespace EmbeddedAssemblies;

internal partial class AssemblyResolver
{
    private static object loadedAssemblies = new Hashtable();
    private static bool registered = false;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public AssemblyResolver()
    {
        HD2tMgA5KiNMJEKb8MAh(this);
    }

    /// <summary>
    /// Attaches the handler once per process. The flag is not locked, so concurrent first calls
    /// could attach it twice.
    /// </summary>
    internal static void Register()
    {
        if (!registered)
        {
            registered = true;
            var currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
        }
    }

    /// <summary>
    /// Runs when the runtime fails to bind an assembly name. The whole body holds the table lock,
    /// so concurrent requests resolve one at a time and each name is loaded at most once.
    /// </summary>
    private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
    {
        Hashtable hashtable = (Hashtable)loadedAssemblies;
        Monitor.Enter(hashtable);
        try
        {
            string name = args.Name.Trim();
            // Cached results are keyed by the full requested name after trimming, so two requests
            // differing only in version or culture are cached separately.
            object cachedAssembly = ((Hashtable)loadedAssemblies)[name];
            if (cachedAssembly == null)
            {
                try
                {
                    // First looks for an already loaded assembly with the same simple name,
                    // compared case-insensitively, and returns it without caching. Any error here
                    // is ignored and the embedded lookup is tried next.
                    string simpleName = GetSimpleName(name);
                    Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                    foreach (Assembly assembly in assemblies)
                    {
                        if (assembly.GetName().Name.ToUpper() == simpleName.ToUpper())
                        {
                            return assembly;
                        }
                    }
                }
                catch
                {
                }
            }
            if (cachedAssembly == null)
            {
                try
                {
                    RSACryptoServiceProvider.UseMachineKeyStore = true;
                    string simpleName = GetSimpleName(name);
                    // The resource name is derived from the UTF-16 bytes of the simple name,
                    // Base64-encoded after transformation, with a fixed prefix.
                    byte[] buffer = Encoding.Unicode.GetBytes(simpleName);
                    string stringValue = Convert.ToBase64String((byte[])eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eBljScN2i(buffer));
                    string resourceName = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69344) + stringValue;
                    using (Stream stream = typeof(AssemblyResolver).Assembly.GetManifestResourceStream(resourceName))
                    {
                        if (stream != null)
                        {
                            BinaryReader reader = new BinaryReader(stream);
                            // Reads the whole resource into memory. A single Read is relied on to
                            // fill the buffer.
                            reader.BaseStream.Position = 0L;
                            byte[] assemblyBytes = new byte[stream.Length];
                            reader.Read(assemblyBytes, 0, assemblyBytes.Length);
                            reader.Close();
                            bool loadFromBytesFailed = false;
                            Assembly result = null;
                            try
                            {
                                // Loading from bytes can fail for images that cannot be loaded
                                // from memory. Those cases fall back to writing the bytes to a
                                // temporary file and loading by path.
                                result = Assembly.Load(assemblyBytes);
                            }
                            catch (FileLoadException)
                            {
                                loadFromBytesFailed = true;
                            }
                            catch (BadImageFormatException)
                            {
                                loadFromBytesFailed = true;
                            }
                            if (loadFromBytesFailed)
                            {
                                string path = Path.Combine(Path.GetTempPath(), resourceName);
                                string path2 = Path.Combine(path, simpleName + eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69376));
                                // An existing file at the path is reused as is and never
                                // rewritten.
                                if (!File.Exists(path2))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(path2));
                                    FileStream fileStream = new FileStream(path2, FileMode.Create, FileAccess.Write);
                                    fileStream.Write(assemblyBytes, 0, assemblyBytes.Length);
                                    fileStream.Close();
                                }
                                result = Assembly.LoadFile(path2);
                            }
                            ((Hashtable)loadedAssemblies).Add(name, result);
                            return result;
                        }
                    }
                }
                catch
                {
                }
            }
            // Reached when nothing matched or loading failed; returns null so the runtime reports
            // the binding failure.
            return (Assembly)cachedAssembly;
        }
        finally
        {
            Monitor.Exit(hashtable);
        }
    }

    private static string GetSimpleName(object fullName) {
        string name = ((string)fullName).Trim();
        int comma = name.IndexOf(',');
        if (comma >= 0) {
            name = name.Substring(0, comma);
        }
        return name;
    }
}
