using System.IO;
using System.Linq;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>The commands that talk to the channel (jobs 5 to 9), against its stand-in.</summary>
    public class ChannelTests
    {
        /// <summary>
        /// Gives bare file names, sorted, so that Assert.Equal can compare them with a fixed array
        /// whatever order the directory listing comes in.
        /// </summary>
        static string[] Files(AppFolder app, params string[] dir) =>
            Directory.GetFiles(app.PathOf(dir)).Select(Path.GetFileName).OrderBy(f => f).ToArray();

        /// <summary>
        /// The sample is taken from the test's own Data folder, relative to the working directory,
        /// and put in aenvoyer under the Work folder, where -send and -sendall look.
        /// </summary>
        static void Drop(AppFolder app, string name) =>
            File.Copy(Path.Combine("Data", name), app.PathOf(AppFolder.Work, "aenvoyer", name));

        [Fact]
        public void PingPrintsTheHotelAndItsRooms()
        {
            // Ready must come before WithChannel: WithChannel rewrites EbXML/Url in
            // PririNix-config.xml, which only exists once -init has run.
            using (var app = new AppFolder().Ready().WithChannel())
            {
                string output = app.Run("-ping");
                Assert.Contains("Hi Hotel du Port ! [HotelId - EUR]", output);
                Assert.Contains("  > Double room: DBL", output);
                Assert.Single(Files(app, AppFolder.Work, "envoye"));
            }
        }

        [Fact]
        public void SendConvertsRatesAndInventorySendingRulesFirstAndAFailureGoesToErrorDir()
        {
            using (var app = new AppFolder().Ready().WithChannel())
            {
                Drop(app, "rates.xml");
                app.Run("-send", "rates.xml");
                Assert.Equal(new[] { "rates.xml", "req_rates.xml" }, Files(app, AppFolder.Work, "envoye"));
                string received = File.ReadAllText(app.PathOf("channel", "received", "OTA_HotelRateAmountNotifRQ-0.xml"));
                Assert.Contains("InvTypeCode=\"DBL\" RatePlanCode=\"BAR\"", received);

                Drop(app, "stock.xml");
                string output = app.Run("-send", "stock.xml");
                // The rule request must show in the output before the inventory message is sent.
                Assert.True(output.IndexOf("OTA_HotelBookingRuleNotifRQ") < output.IndexOf("Envoi du message: OTA_HotelInvCountNotifRQ"));
                Assert.Equal(new[] { "OTA_HotelBookingRuleNotifRQ-0.xml", "OTA_HotelInvCountNotifRQ-0.xml", "OTA_HotelRateAmountNotifRQ-0.xml" }, Files(app, "channel", "received"));
                Assert.Contains("req_stock_rule.xml", Files(app, AppFolder.Work, "envoye"));
                // One response file each for the rates, the rule and the inventory sent so far.
                Assert.Equal(3, Files(app, AppFolder.Work, "reponse").Length);

                app.SetConfig("Config/EbXML/Elratec/Password", "wrong");
                Drop(app, "rates.xml");
                Assert.Contains("ERROR: Code 497 - Authorization error", app.Run("-send", "rates.xml"));
                Assert.Equal(new[] { "rates.xml" }, Files(app, AppFolder.Work, "erreur"));
                Assert.Equal(3, Files(app, "channel", "received").Length);

                // A name with no file behind it in aenvoyer is reported, not sent.
                Assert.Contains("ERROR: Could not find file", app.Run("-send", "missing.xml"));
            }
        }

        [Fact]
        public void SendAllSendsEveryFileAndMovesWhatIsNotXmlToErrorDir()
        {
            using (var app = new AppFolder().Ready().WithChannel())
            {
                Drop(app, "rates.xml");
                Drop(app, "stock.xml");
                File.WriteAllText(app.PathOf(AppFolder.Work, "aenvoyer", "notes.txt"), "not xml");
                app.Run("-sendall");
                Assert.Empty(Files(app, AppFolder.Work, "aenvoyer"));
                Assert.Equal(new[] { "notes.txt" }, Files(app, AppFolder.Work, "erreur"));
                Assert.Equal(new[] { "rates.xml", "req_rates.xml", "req_stock.xml", "req_stock_rule.xml", "stock.xml" }, Files(app, AppFolder.Work, "envoye"));
                Assert.Equal(3, Files(app, "channel", "received").Length);
            }
        }

        [Fact]
        public void MailWritesEachBookingAndAcknowledgesIt()
        {
            using (var app = new AppFolder().Ready().WithChannel())
            {
                // Each booking is acknowledged with OTA_HotelResModifyRQ, which moves its file out
                // of bookings/, so the second run finds none.
                Assert.Contains("2 résa(s) trouvée(s)", app.Run("-mail"));
                Assert.Equal(2, Files(app, AppFolder.Work, "resas").Length);
                Assert.Empty(Files(app, "channel", "bookings"));
                Assert.Contains("0 résa(s) trouvée(s)", app.Run("-mail"));
            }
        }

        [Fact]
        public void MailNoAckWritesEachBookingAndLeavesItServed()
        {
            using (var app = new AppFolder().Ready().WithChannel())
            {
                // With no acknowledgement the bookings stay in bookings/, and a second run finds
                // both again.
                app.Run("-mailnoack");
                Assert.Equal(2, Files(app, AppFolder.Work, "resas").Length);
                Assert.Contains("2 résa(s) trouvée(s)", app.Run("-mailnoack"));
                Assert.Equal(2, Files(app, "channel", "bookings").Length);
            }
        }
    }
}
