using System;
using System.IO;
using System.Xml.Linq;
using SytaTro;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>
    /// Loads LinkITConfig, the program's process-wide configuration, from a file written where it
    /// looks (beside the test host), with the work folders in a fresh temporary folder. The tests
    /// that use it share one collection, so that they never run at once.
    /// </summary>
    public sealed class TestConfig : IDisposable
    {
        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "pririnix-" + Guid.NewGuid().ToString("N"));

        public TestConfig(string url = "http://127.0.0.1:9/", int nbRetry = 1)
        {
            var folders = new XElement("LinkIT");
            foreach (var name in new[] { "ToSendDir", "SentDir", "ResponseDir", "IncomingDir", "ErrorDir", "ProcessingDir" })
                folders.Add(new XElement(name, Directory.CreateDirectory(Path.Combine(Dir, name)).FullName));
            new XElement("Config",
                new XElement("Mail"),
                new XElement("EbXML",
                    new XElement("FromPartyid", "partner"), new XElement("ToPartyid", "hotel"),
                    new XElement("NbRetry", nbRetry), new XElement("RetryInterval", 10),
                    new XElement("Elratec", new XElement("Login", "login"), new XElement("Password", "secret")),
                    new XElement("Url", url)),
                folders).Save(LinkITConfig.Instance.Fi.FullName);
            LinkITConfig.Instance.Load();
        }

        public string PathOf(params string[] parts) => Path.Combine(Dir, Path.Combine(parts));

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("LinkITConfig", DisableParallelization = true)]
    public class LinkITConfigCollection
    {
    }
}
