/*
 * Checks the configuration-free helpers of SytaTro against fixed inputs: the tolerant XML file
 * loader, the clash-avoiding file namer, the string and number conversions, the command-line
 * switch parser and the OTA version detector. Tests that touch the disk work in temporary paths
 * and remove them in finally blocks, so a failed assertion leaves nothing behind. Theories run
 * each switch or namespace case through one shared assertion.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using SytaTro;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>The helpers of SytaTro that need no configuration.</summary>
    public class SytaTroTests
    {
        [Fact]
        public void LoadFileToXmlDocumentReadsLatin1RepairsDoubledQuotesAndThrowsOnWhatStaysInvalid()
        {
            // GetTempFileName creates an empty file, which the three cases below overwrite in turn
            // before the finally block deletes it.
            string file = Path.GetTempFileName();
            try
            {
                // The bytes carry no XML declaration, and é is the single byte 0xE9 in Latin-1, so
                // getting é back shows the loader decodes such a file as Latin-1.
                File.WriteAllBytes(file, Encoding.GetEncoding("iso-8859-1").GetBytes("<r>é</r>"));
                Assert.Equal("é", XmlHelper.LoadFileToXmlDocument(new FileInfo(file)).DocumentElement.InnerText);

                // The attribute ends with a doubled quote, which is not well-formed; the expected
                // value 12 means the loader repairs this case instead of failing.
                File.WriteAllText(file, "<?xml version=\"1.0\"?>\n<r Qty=\"12\"\"/>");
                Assert.Equal("12", XmlHelper.LoadFileToXmlDocument(new FileInfo(file)).DocumentElement.GetAttribute("Qty"));

                // The same doubled quote after a non-numeric value is not repaired, so loading
                // must still throw an XmlException.
                File.WriteAllText(file, "<?xml version=\"1.0\"?>\n<r Qty=\"a\"\"/>");
                Assert.ThrowsAny<XmlException>(() => XmlHelper.LoadFileToXmlDocument(new FileInfo(file)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void UniqueFileNameNumbersAClashBeforeTheExtension()
        {
            // A new folder named by a GUID ensures that no a.xml exists there before the first
            // check.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                string name = Path.Combine(dir, "a.xml");
                Assert.Equal(name, DirectoryScanner.Instance.UniqueFileName(name));
                File.WriteAllText(name, "");
                // Once a.xml exists, a two-digit counter starting at 00 is placed between the base
                // name and the extension.
                Assert.Equal(Path.Combine(dir, "a-00.xml"), DirectoryScanner.Instance.UniqueFileName(name));
                File.WriteAllText(Path.Combine(dir, "a-00.xml"), "");
                // With a-00.xml also taken, the counter advances to 01.
                Assert.Equal(Path.Combine(dir, "a-01.xml"), DirectoryScanner.Instance.UniqueFileName(name));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ConversionsReadCommasScaleBothWaysAndFallBackOnBadInput()
        {
            // A comma is read as the decimal separator, so 12,50 gives 12.5.
            Assert.Equal(12.5, "12,50".StrToDoubleDef(-1));
            // -3.5 is not accepted and yields the default -1, as null does on the next line.
            Assert.Equal(-1, "-3.5".StrToDoubleDef(-1));
            Assert.Equal(-1, ((string)null).StrToDoubleDef(-1));
            // Without the flag the digits are divided by ten to the power of the places: 1250 with
            // 2 places gives 12.5.
            Assert.Equal(12.5, "1250".StrToDoubleDecimalPlacesDef(2));
            // With true the value is multiplied instead: 12,5 times 100 gives 1250.
            Assert.Equal(1250, "12,5".StrToDoubleDecimalPlacesDef(2, true));
            Assert.Equal(7, "abc".StrToDoubleDecimalPlacesDef(2, false, 7));
            // The reverse conversion scales 12.5 by 100 and prints 1250 with no separator.
            Assert.Equal("1250", 12.5.ToDecimalPlacesString(2, true));
            // ToEnString prints a dot and two decimals, so 3.1 becomes 3.10.
            Assert.Equal("3.10", 3.1.ToEnString());
            Assert.Equal(5, "x".StrToIntDef(5));
            Assert.Equal(new DateTime(2027, 1, 5), "2027-01-05".StrToDateTimeDef("yyyy-MM-dd"));
            // The pattern must match exactly; a single-digit month and day fail and give
            // DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, "2027-1-5".StrToDateTimeDef("yyyy-MM-dd"));
        }

        /// <summary>
        /// Matching ignores case, and a switch not in the list maps to None.
        /// </summary>
        [Theory]
        [InlineData("-INIT", CommandLineLaunchMode.Init)]
        [InlineData("-Test", CommandLineLaunchMode.Test)]
        [InlineData("-directories", CommandLineLaunchMode.Directories)]
        [InlineData("-Send", CommandLineLaunchMode.Send)]
        [InlineData("-SENDALL", CommandLineLaunchMode.SendAll)]
        [InlineData("-mail", CommandLineLaunchMode.Mail)]
        [InlineData("-MailNoAck", CommandLineLaunchMode.MailNoAck)]
        [InlineData("-PING", CommandLineLaunchMode.Ping)]
        [InlineData("-TestConvResa", CommandLineLaunchMode.TestConvResa)]
        [InlineData("-unknown", CommandLineLaunchMode.None)]
        public void EachSwitchInAnyCaseSelectsItsMode(string option, CommandLineLaunchMode mode)
        {
            // A file name follows every switch, so the switches that require one are not rejected
            // for lacking it.
            Assert.Equal(mode, new CommandLineHelper(new[] { option, "file.xml" }).LaunchMode);
        }

        [Fact]
        public void SendAndTestConvResaNeedAFileName()
        {
            Assert.Equal("file.xml", new CommandLineHelper(new[] { "-send", "file.xml" }).fica);
            foreach (var option in new[] { "-send", "-testconvresa" })
            {
                // Given alone, either switch leaves the mode at None and sets the French error
                // message.
                var parser = new CommandLineHelper(new[] { option });
                Assert.Equal(CommandLineLaunchMode.None, parser.LaunchMode);
                Assert.Equal("Fichier a envoyer non spécifié !", parser.error);
            }
            // An empty argument list sets no error.
            Assert.Null(new CommandLineHelper(new string[0]).error);
        }

        /// <summary>
        /// Only the root's default namespace counts: the 2006 URI bound to a prefix gives None, and
        /// an OTA URI outside the three known ones gives None too.
        /// </summary>
        [Theory]
        [InlineData("<r xmlns=\"http://www.opentravel.org/OTA\"/>", OTAVer.v2001)]
        [InlineData("<r xmlns=\"http://www.opentravel.org/OTA/2006/01\"/>", OTAVer.v2006)]
        [InlineData("<r xmlns=\"http://www.opentravel.org/OTA/2008/01\"/>", OTAVer.v2008)]
        [InlineData("<o:r xmlns:o=\"http://www.opentravel.org/OTA/2006/01\"/>", OTAVer.None)]
        [InlineData("<r xmlns=\"http://www.opentravel.org/OTA/2003/05\"/>", OTAVer.None)]
        public void DetectOTAVersionReadsTheRootsDefaultNamespace(string xml, OTAVer version)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal(version, doc.DetectOTAVersion());
        }
    }
}
