/*
 * The tests work on the LinkITConfig.Instance singleton and its file Fi. Each writes that file and
 * calls Load, so the class sits in the LinkITConfig collection to keep it from running alongside
 * the other tests that change it. DirectoryScanner is checked here because it reads its folders
 * from that configuration.
 */
using System.IO;
using System.Linq;
using System.Xml;
using SytaTro;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>LinkITConfig and the folder scan that rests on it.</summary>
    [Collection("LinkITConfig")]
    public class ConfigTests
    {
        [Fact]
        public void ASavedConfigurationLoadsBackWithItsValues()
        {
            using (new TestConfig())
            using (var app = new AppFolder())
            {
                // The file written by -init, with IncomingDir made an absolute path to a new
                // folder, becomes the singleton's file before Load.
                app.Run("-init");
                app.SetConfig("Config/LinkIT/IncomingDir", Directory.CreateDirectory(app.PathOf("in")).FullName);
                File.Copy(app.PathOf("PririNix-config.xml"), LinkITConfig.Instance.Fi.FullName, true);
                LinkITConfig.Instance.Load();

                var config = LinkITConfig.Instance;
                var defaults = new LinkITConfig.EbXMLSection();
                Assert.True(config.loadingInfo.Value.success);
                // The EbXML values must equal those of a new EbXMLSection, so the defaults that
                // -init wrote come back unchanged.
                Assert.Equal(new object[] { defaults.FromPartyid, defaults.ToPartyid, defaults.NbRetry, defaults.RetryInterval, defaults.Elratec_Login, defaults.Elratec_Password, defaults.Url },
                    new object[] { config.EbXML.FromPartyid, config.EbXML.ToPartyid, config.EbXML.NbRetry, config.EbXML.RetryInterval, config.EbXML.Elratec_Login, config.EbXML.Elratec_Password, config.EbXML.Url });
                Assert.Equal(new LinkITConfig.LinkITSection().SentDir, config.LinkIT.SentDir);
                Assert.True(Directory.Exists(app.PathOf("resavega")));
            }
        }

        [Fact]
        public void LoadOfABrokenFileKeepsTheError()
        {
            // The text is not well-formed XML. Load must throw an XmlException or a subtype, and
            // still record the failure with a message.
            File.WriteAllText(LinkITConfig.Instance.Fi.FullName, "<Config><Mail>");
            Assert.ThrowsAny<XmlException>(() => LinkITConfig.Instance.Load());
            Assert.False(LinkITConfig.Instance.loadingInfo.Value.success);
            Assert.False(string.IsNullOrEmpty(LinkITConfig.Instance.loadingInfo.Value.message));
        }

        [Fact]
        public void FetchFilesToSendMovesAnInvalidFileOnlyWhenNotReadOnly()
        {
            using (var config = new TestConfig())
            {
                File.WriteAllText(config.PathOf("ToSendDir", "good.xml"), "<OTA_ReadRQ/>");
                File.WriteAllText(config.PathOf("ToSendDir", "bad.txt"), "not xml");

                // When read-only, only the well-formed file is returned, keyed to its root name,
                // and bad.txt stays in place.
                Assert.Equal("OTA_ReadRQ", DirectoryScanner.Instance.FetchFilesToSend(true).Single().Value);
                Assert.True(File.Exists(config.PathOf("ToSendDir", "bad.txt")));

                // Without read-only the invalid file moves to ErrorDir while the good one stays.
                DirectoryScanner.Instance.FetchFilesToSend(false);
                Assert.True(File.Exists(config.PathOf("ErrorDir", "bad.txt")));
                Assert.True(File.Exists(config.PathOf("ToSendDir", "good.xml")));
            }
        }
    }
}
