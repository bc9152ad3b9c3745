using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;

namespace PririNix.Tests
{
    /// <summary>
    /// A fresh temporary folder holding the built PririNix.exe, so that the configuration beside the
    /// exe is the test's own; commands run there with mono, as a user runs them.
    /// </summary>
    public sealed class AppFolder : IDisposable
    {
        /// <summary>The parent of the work folders in the configuration that -init writes.</summary>
        public const string Work = "vegalinktravelclick";

        public static readonly string AppDir = Metadata("AppDir");
        static readonly string ChannelDir = Metadata("ChannelDir");

        public string Dir { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pririnix-" + Guid.NewGuid().ToString("N"))).FullName;

        Process channel;

        /// <summary>
        /// No log4net.dll is copied: the exe loads it from its own embedded resource
        /// (Costura.AssemblyLoader), so every process test passes only through that loader.
        /// </summary>
        public AppFolder()
        {
            foreach (var name in new[] { "PririNix.exe", "PririNix.exe.config", "PririNix-log.xml", "libkernel32stub.so" })
                File.Copy(Path.Combine(AppDir, name), Path.Combine(Dir, name));
        }

        static string Metadata(string key) =>
            typeof(AppFolder).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value;

        public string PathOf(params string[] parts) => Path.Combine(new[] { Dir }.Concat(parts).ToArray());

        /// <summary>-init then -directories: the default configuration and its folders.</summary>
        public AppFolder Ready()
        {
            Run("-init");
            Run("-directories");
            return this;
        }

        public void SetConfig(string xpath, string value)
        {
            var config = new XmlDocument();
            config.Load(PathOf("PririNix-config.xml"));
            config.SelectSingleNode(xpath).InnerText = value;
            config.Save(PathOf("PririNix-config.xml"));
        }

        /// <summary>
        /// Starts the channel stand-in on a free loopback port over a copy of its sample data
        /// (folder "channel"), and points EbXML/Url at it.
        /// </summary>
        public AppFolder WithChannel()
        {
            string data = PathOf("channel");
            foreach (var file in Directory.GetFiles(Path.Combine(ChannelDir, "data"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(data, file.Substring(Path.Combine(ChannelDir, "data").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            int port = FreePort();
            string exe = Path.Combine(ChannelDir, "bin", Metadata("Configuration"), "net48", "ChannelService.exe");
            channel = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} \"{data}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            channel.StandardOutput.ReadLine();
            channel.StandardOutput.ReadToEndAsync();
            SetConfig("Config/EbXML/Url", $"http://127.0.0.1:{port}/");
            return this;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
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
            if (channel != null && !channel.HasExited)
                channel.Kill();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
