/*
 * Each test runs PririNix.exe commands in a fresh AppFolder with no channel, then reads the
 * configuration, the log and the work folders. All but the first test start from Ready, so -init
 * and -directories have already run. The console text the commands print is matched by fixed
 * fragments.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>The commands that need no channel (jobs 2, 3, 4, 10, 11), run as a process.</summary>
    public class CommandTests
    {
        [Fact]
        public void InitWritesTheConfigurationAndRefusesASecondTime()
        {
            using (var app = new AppFolder())
            {
                // On a fresh folder -init must not report anything as invalid. The configured
                // ToSendDir is the relative path Work/aenvoyer.
                Assert.DoesNotContain("invalide", app.Run("-init"));
                var config = new XmlDocument();
                config.Load(app.PathOf("PririNix-config.xml"));
                Assert.Equal(Path.Combine(AppFolder.Work, "aenvoyer"), config.SelectSingleNode("Config/LinkIT/ToSendDir").InnerText);
                Assert.Contains("args: -init", File.ReadAllText(app.PathOf("PririNix.log")));

                // A marker is appended to the file before the second -init. It is still at the end
                // afterwards, which shows that the refused -init left the file as it was.
                File.AppendAllText(app.PathOf("PririNix-config.xml"), "<!-- kept -->");
                Assert.Contains("existe déjà", app.Run("-init"));
                Assert.EndsWith("<!-- kept -->", File.ReadAllText(app.PathOf("PririNix-config.xml")));
            }
        }

        [Fact]
        public void DirectoriesCreatesTheConfiguredFolders()
        {
            using (var app = new AppFolder().Ready())
            {
                // The folder name is passed as the assertion message, so a failure names the
                // missing folder.
                foreach (var dir in new[] { "aenvoyer", "envoye", "reponse", "resas", "erreur", "transit", "resavega" })
                    Assert.True(Directory.Exists(app.PathOf(AppFolder.Work, dir)), dir);
            }
        }

        [Fact]
        public void TestReportsTheFoldersAndTheWaitingFiles()
        {
            using (var app = new AppFolder().Ready())
            {
                // A root element is all the file needs, since -test prints each waiting file with
                // its root name.
                File.WriteAllText(app.PathOf(AppFolder.Work, "aenvoyer", "rates.xml"), "<OTA_HotelRateAmountNotifRQ/>");
                string output = app.Run("-test");
                Assert.Contains("> OK: PririNix-config.xml", output);
                Assert.Contains("> OK: ToSendDir <", output);
                Assert.DoesNotContain("> ERROR", output);
                Assert.Contains("> rates.xml: OTA_HotelRateAmountNotifRQ", output);
            }
        }

        [Fact]
        public void TestConvResaWritesOneBookingFilePerReservation()
        {
            using (var app = new AppFolder().Ready())
            {
                // The sample holds two reservations, so two files are written to resas. In sorted
                // order the first carries R1001. Nothing may be left in transit.
                File.Copy(Path.Combine("Data", "resas.xml"), app.PathOf(AppFolder.Work, "aenvoyer", "resas.xml"));
                Assert.Contains("2 résa(s) trouvée(s)", app.Run("-testconvresa", "resas.xml"));

                var files = Directory.GetFiles(app.PathOf(AppFolder.Work, "resas")).OrderBy(f => f).ToList();
                Assert.Equal(2, files.Count);
                Assert.Contains("_R1001-", files[0]);
                var booking = new XmlDocument();
                booking.Load(files[0]);
                Assert.Equal("OTA_HotelResNotifRQ", booking.DocumentElement.LocalName);
                Assert.Empty(Directory.GetFiles(app.PathOf(AppFolder.Work, "transit")));

                // No ResStatus, profiles with no UniqueID, a card: the response's token and time,
                // the guest's own name and the expiry as month-year.
                File.Copy(Path.Combine("Data", "resa-plain.xml"), app.PathOf(AppFolder.Work, "aenvoyer", "plain.xml"));
                Assert.Contains("1 résa(s) trouvée(s)", app.Run("-testconvresa", "plain.xml"));
                // Single fails if the plain sample gave no file with R2001 in its name, or more
                // than one.
                string plain = File.ReadAllText(Directory.GetFiles(app.PathOf(AppFolder.Work, "resas"), "*R2001*").Single());
                Assert.Contains("EchoToken=\"RS-42\"", plain);
                Assert.Contains("TimeStamp=\"2026-12-10T09:30:00\"", plain);
                Assert.Contains("<GivenName>Anne</GivenName>", plain);
                Assert.Contains("ExpireDate=\"0327\"", plain);
            }
        }

        [Fact]
        public void PurgeAfterACommandRemovesOnlyOldFiles()
        {
            using (var app = new AppFolder().Ready())
            {
                // Both files are in envoye. Only old.xml is dated back eight days.
                string old = app.PathOf(AppFolder.Work, "envoye", "old.xml"), recent = app.PathOf(AppFolder.Work, "envoye", "new.xml");
                File.WriteAllText(old, "<a/>");
                File.WriteAllText(recent, "<a/>");
                // The write time and the creation time are both set back, so the file counts as
                // old whichever of them the purge reads.
                File.SetLastWriteTime(old, DateTime.Now.AddDays(-8));
                File.SetCreationTime(old, DateTime.Now.AddDays(-8));
                // The .log copy has its write time set back too, yet it must survive the purge.
                string oldLog = Path.ChangeExtension(old, ".log");
                File.Copy(old, oldLog);
                File.SetLastWriteTime(oldLog, DateTime.Now.AddDays(-8));

                // -test serves only to run a command; the purge happens after it.
                app.Run("-test");
                Assert.False(File.Exists(old));
                Assert.True(File.Exists(recent));
                Assert.True(File.Exists(oldLog));
            }
        }
    }
}
