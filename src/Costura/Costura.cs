/*
 * Resolves assemblies that the current AppDomain fails to find, using resources embedded in the
 * executing assembly. Attach subscribes ResolveAssembly once. Each request then checks a cache of
 * names already known to be missing, then any loaded assembly with the same name and culture, then
 * a resource found by a lowercased, culture-prefixed key in a static map. Resources ending in
 * ".compressed" are deflate-decompressed into memory before loading, and a matching symbol
 * resource, if present, is loaded with them. Misses are cached, so later requests for the same
 * name return null at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Globalization;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Costura
{
    static class AssemblyLoader
    {
        /// <summary>
        /// Every read and write of nullCache in ResolveAssembly takes this lock.
        /// </summary>
        static object nullCacheLock = new object();
        /// <summary>
        /// Keys are full requested names that no resource matched; only key presence matters, as
        /// the value is always true.
        /// </summary>
        static Dictionary<string, bool> nullCache = new Dictionary<string, bool>();
        
        /// <summary>
        /// Lowercased simple name, prefixed by the culture name and a dot for satellite requests,
        /// mapped to a manifest resource name.
        /// </summary>
        static Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        /// <summary>
        /// Same key scheme as assemblyNames, but for symbol data passed to Assembly.Load together
        /// with the assembly bytes.
        /// </summary>
        static Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        /// <summary>
        /// Turns a null culture into an empty string, so the comparison below needs no null check.
        /// </summary>
        static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }
            return culture.Name;
        }

        /// <summary>
        /// Matches only simple name and culture name, ignoring case; version and public key token
        /// are not compared, so any loaded version satisfies the request.
        /// </summary>
        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
               var assemblyName = assembly.GetName();
                
                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && 
                    string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }
        
        static void CopyTo(Stream source, Stream destination)
        {
            // 81920 bytes is an 80 KB chunk.
            var buffer = new byte[81920];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// Compressed resources are fully inflated into a MemoryStream, which has a known Length
        /// for ReadStream; any other resource name returns the raw resource stream.
        /// </summary>
        static Stream LoadStream(string fullName)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();

            if (fullName.EndsWith(".compressed"))
            {
                using (var compressedStream = executingAssembly.GetManifestResourceStream(fullName))
                using (var deflateStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
                {
                    var memoryStream = new MemoryStream();
                    CopyTo(deflateStream, memoryStream);
                    // Rewinds so the caller reads from the start, not from the end where CopyTo
                    // left it.
                    memoryStream.Position = 0;

                    return memoryStream;
                }
            }

            return executingAssembly.GetManifestResourceStream(fullName);
        }

        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }
            // A null result means the name is not embedded, and ReadFromEmbeddedResources returns
            // null for it.
            return null;
        }

        /// <summary>
        /// The buffer is sized from stream.Length, so the stream must report its length.
        /// </summary>
        static byte[] ReadStream(Stream stream)
        {
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // For "Lib, Culture=de-DE" the key becomes "de-DE.lib": only the simple name is
            // lowercased, not the culture prefix.
            var name = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                name = requestedAssemblyName.CultureInfo.Name + "." + name;
            }

            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, name))
            {
                if (stream == null)
                {
                    return null;
                }

                assemblyData = ReadStream(stream);
            }

            // With a symbol resource present, both byte arrays are loaded together; otherwise
            // control reaches the bytes-only load below.
            using (var stream = LoadStream(symbolNames, name))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolData);
                }
            }

            return Assembly.Load(assemblyData);
        }

        /// <summary>
        /// The order of steps matters: if the loaded-assembly check were skipped, a second copy of
        /// an assembly with the same name could be loaded from resources.
        /// </summary>
        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            lock (nullCacheLock)
            {
                if (nullCache.ContainsKey(e.Name))
                {
                    return null;
                }
            }

            var assemblyName = new AssemblyName(e.Name);

            var existingAssembly = ReadExistingAssembly(assemblyName);
            if (existingAssembly != null)
            {
                return existingAssembly;
            }

            var assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, assemblyName);
            if (assembly == null)
            {
                // Caches the miss, so a repeated request for the same full name skips the resource
                // lookup.
                lock (nullCacheLock)
                {
                    nullCache[e.Name] = true;
                }

                if ((assemblyName.Flags & AssemblyNameFlags.Retargetable) != 0)
                {
                    // This is needed to load retargetable assemblies
                    return Assembly.Load(assemblyName);
                }
            }

            return assembly;
        }

        /// <summary>
        /// 0 until Attach first runs, then 1.
        /// </summary>
        static int isAttached;

        public static void Attach()
        {
            // Exchange sets 1 and returns the previous value atomically, so only the first caller
            // adds the handler.
            if (Interlocked.Exchange(ref isAttached, 1) == 1)
            {
                return;
            }

            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }

        static AssemblyLoader()
        {
            // Both entries name compressed resources, so they are inflated by LoadStream before
            // loading.
            assemblyNames.Add("costura", "costura.costura.dll.compressed");
            assemblyNames.Add("log4net", "costura.log4net.dll.compressed");
        }
    }
}

internal class ProcessedByFody
{
    internal const string FodyVersion = "4.2.1.0";
    internal const string Costura = "3.3.3.0";
}
