using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace PririNix.Tests
{
    /// <summary>
    /// A fresh temporary folder holding the built PririNix.exe, so that the configuration beside the
    /// exe is the test's own; commands run there with mono, as a user runs them.
    /// </summary>
    public sealed class AppFolder : IDisposable
    {
        public static readonly string AppDir = typeof(AppFolder).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "AppDir").Value;

        public string Dir { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pririnix-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// No log4net.dll is copied: the exe loads it from its own embedded resource
        /// (Costura.AssemblyLoader), so every process test passes only through that loader.
        /// </summary>
        public AppFolder()
        {
            foreach (var name in new[] { "PririNix.exe", "PririNix.exe.config", "PririNix-log.xml", "libkernel32stub.so" })
                File.Copy(Path.Combine(AppDir, name), Path.Combine(Dir, name));
        }

        public string PathOf(params string[] parts) => Path.Combine(new[] { Dir }.Concat(parts).ToArray());

        /// <summary>-init then -directories: the default configuration and its folders.</summary>
        public AppFolder Ready()
        {
            Run("-init");
            Run("-directories");
            return this;
        }

        public string Run(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "PririNix.exe " + string.Join(" ", args))
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                if (!process.WaitForExit(120000))
                    process.Kill();
                return output + error.Result;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
