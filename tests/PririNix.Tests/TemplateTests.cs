/*
 * Exercises the template layer. Two small subclasses call WriteAttribute on each template base
 * with a single value, and a second test renders every template from models built on fixture
 * files. Attribute output is compared as exact text, and whole-template output is checked only for
 * well-formed XML whose root element names the OTA message.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using PririNix.Welbelor.Models;
using PririNix.Welbelor.Templates;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>The attribute rules of the two template bases, and the output of every template.</summary>
    public class TemplateTests
    {
        /// <summary>
        /// The reservation-notice base takes the attribute's value part wrapped in two levels of
        /// Tuple.Create: an empty prefix, the value and a false flag.
        /// </summary>
        class ResNotifBase : TplHotelResNotifRQBase
        {
            public object Value;
            public override void Execute() => WriteAttribute("a", " a=\"", "\"", Tuple.Create(Tuple.Create("", Value, false)));
        }

        /// <summary>
        /// The booking-rule base takes the same value part with one level of wrapping fewer.
        /// </summary>
        class BookingRuleBase : TplHotelBookingRuleNotifRQBase
        {
            public object Value;
            public override void Execute() => WriteAttribute("a", " a=\"", "\"", Tuple.Create("", Value, false));
        }

        [Theory]
        [InlineData(nameof(ResNotifBase))]
        [InlineData(nameof(BookingRuleBase))]
        public void AttributeIsDroppedForNullOrFalseNamedForTrueAndEncoded(string template)
        {
            // The theory's template name selects the subclass, so both bases face identical cases.
            Func<object, string> render = value => template == nameof(ResNotifBase)
                ? new ResNotifBase { Value = value }.GenerateString()
                : new BookingRuleBase { Value = value }.GenerateString();
            // Null and false drop the whole attribute, prefix and suffix included; true writes the
            // attribute's own name as its value; strings are entity-encoded, quote included; other
            // values such as 5 are written as text.
            Assert.Equal("", render(null));
            Assert.Equal("", render(false));
            Assert.Equal(" a=\"a\"", render(true));
            Assert.Equal(" a=\"x&amp;y &lt;z&gt; &quot;\"", render("x&y <z> \""));
            Assert.Equal(" a=\"5\"", render(5));
        }

        [Fact]
        public void EveryTemplateRendersWellFormedXml()
        {
            // One inventory model feeds both the inventory-count and the booking-rule templates.
            var inventory = new MHotelInvCountNotifRQ(ModelTests.Load("stock.xml"));
            var outputs = new Dictionary<string, string>
            {
                ["OTA_ReadRQ"] = new TplReadRQ { Model = new MReadRQ() }.GenerateString(),
                ["OTA_HotelResModifyRQ"] = new TplHotelResModifyRQ { Model = new MHotelResModifyRQ { ResIDValue = "R1001", ResIDType = "14" } }.GenerateString(),
                ["OTA_HotelDescriptiveInfoRQ"] = new TplHotelDescriptiveInfoRQ { Model = new MHotelDescriptiveInfoRQ() }.GenerateString(),
                ["OTA_HotelRateAmountNotifRQ"] = new TplHotelRateAmountNotifRQ { Model = new MHotelRateAmountNotifRQ(ModelTests.Load("rates.xml")) }.GenerateString(),
                ["OTA_HotelInvCountNotifRQ"] = new TplHotelInvCountNotifRQ { Model = inventory }.GenerateString(),
                ["OTA_HotelBookingRuleNotifRQ"] = new TplHotelBookingRuleNotifRQ { Model = inventory }.GenerateString(),
                ["OTA_HotelResNotifRQ"] = new TplHotelResNotifRQ { Model = new MResRetrieveRS(ModelTests.Load("resas.xml")).HotelReservations[0] }.GenerateString(),
            };
            foreach (var output in outputs)
            {
                var doc = new XmlDocument();
                doc.LoadXml(output.Value);
                // LoadXml fails the test on malformed output, and the root's local name must equal
                // the dictionary key.
                Assert.Equal(output.Key, doc.DocumentElement.LocalName);
            }
        }
    }
}
