/*
 * Load parses a sample from the Data folder relative to the working directory. Element parses a
 * string and returns its root, and CommunicationServiceTests builds its reservation with it too.
 * Each test builds a model from one of these and compares its properties with the expected values,
 * often several at once as tuples.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using PririNix.Welbelor.Models;
using Xunit;

namespace PririNix.Tests
{
    /// <summary>The models read from the property system's files and from the channel's bookings.</summary>
    public class ModelTests
    {
        public static XmlDocument Load(string name)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine("Data", name));
            return doc;
        }

        public static XmlElement Element(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void InventoryKeepsTypeLinesOnlyCutsTheCodeAndReadsFlagsAndCounts()
        {
            // Only one inventory line is expected from stock.xml, with InvCode DBL.
            var inventory = new MHotelInvCountNotifRQ(Load("stock.xml"));
            Assert.Equal("PMS-INV-1", inventory.EchoToken);
            var line = inventory.Inventories.Single();
            Assert.Equal("DBL", line.InvCode);
            Assert.Equal((new DateTime(2027, 1, 1), new DateTime(2027, 1, 15)), (line.Start, line.End));
            // The flags are compared Monday to Sunday. Only Monday and Saturday are set.
            Assert.Equal(new[] { true, false, false, false, false, true, false }, new[] { line.Mon, line.Tue, line.Weds, line.Thur, line.Fri, line.Sat, line.Sun });
            Assert.Equal((5, 2), (line.Count, line.CountType));
        }

        [Fact]
        public void RateMessageSplitsItsCodeIntoRoomTypeAndRate()
        {
            var message = new MHotelRateAmountNotifRQ(Load("rates.xml")).RateAmountMessages.Single();
            // The sample's code is split into the room type DBL and the rate BAR.
            Assert.Equal(("DBL", "BAR"), (message.InvTypeCode, message.RateCode));
            Assert.Equal(new DateTime(2027, 1, 31), message.Rates.Single().End);

            // InvType "Type" with the code DBL alone gives null for both parts.
            var single = new MRateAmountMessage(Element("<RateAmountMessage><StatusApplicationControl InvType=\"Type\" InvCode=\"DBL\"/></RateAmountMessage>"));
            Assert.Equal(((string)null, (string)null), (single.InvTypeCode, single.RateCode));
        }

        [Fact]
        public void GuestAmountFallsBackToBeforeTaxAndToItsDefaults()
        {
            var amounts = new MHotelRateAmountNotifRQ(Load("rates.xml")).RateAmountMessages.Single().Rates.Single().BaseByGuestAmts;
            // Two guest amounts are read from the sample: 85.5 for one guest and 99.0 for two,
            // both with AgeQualifyingCode "10".
            Assert.Equal((1, "10", 85.5), (amounts[0].NumberOfGuests, amounts[0].AgeQualifyingCode, amounts[0].AmountAfterTax));
            Assert.Equal((2, "10", 99.0), (amounts[1].NumberOfGuests, amounts[1].AgeQualifyingCode, amounts[1].AmountAfterTax));

            // Values that do not parse fall back to 1 guest, an amount of 0.0 and an empty
            // currency.
            var bad = new MBaseByGuestAmt(Element("<BaseByGuestAmt NumberOfGuests=\"x\" AmountAfterTax=\"abc\"/>"));
            Assert.Equal((1, 0.0, ""), (bad.NumberOfGuests, bad.AmountAfterTax, bad.CurrencyCode));
            // The formatted amount drops the decimal point: 85.5 becomes "8550", that is 85.5 ×
            // 100.
            Assert.Equal("8550", amounts[0].AmountAfterTaxFormated);
        }

        [Fact]
        public void ReservationMapsItsStatusFindsItsAckIdLinksProfilesAndMergesRoomRates()
        {
            var reservations = new MResRetrieveRS(Load("resas.xml")).HotelReservations;
            var resa = reservations[0];
            // Both statuses come from the sample as mapped by the model. The acknowledgement id is
            // R1001, and the guest's profile leads to a customer named Anne.
            Assert.Equal(("Initiate", "Cancel"), (resa.ResStatus, reservations[1].ResStatus));
            Assert.Equal("R1001", resa.AckReservationID.ResIDValue);
            Assert.Equal(("CHANNEL", "14", "Channel"), (resa.RequestorID, resa.RequestorIDType, resa.RequestorIDCompany));
            Assert.Equal("Anne", resa.ResGuests.Single().Profiles.Single().LinkedProfileCustomer.Customer.GivenName);
            Assert.Equal(185.0, resa.ResGlobalInfo.TotalAmountAfterTaxes);

            var stay = resa.RoomStays.Single();
            Assert.Equal(2, stay.RoomRates.Count);
            // The stay's two room rates merge into one, keeping both nightly amounts, 90 and 95.
            // The room code is joined as DBL-BAR.
            var merged = stay.UniqueRoomRates.Single();
            Assert.Equal(new[] { 90.0, 95.0 }, merged.Rates.Select(r => r.AmountAfterTax));
            Assert.Equal("DBL-BAR", merged.Elratec_RoomTypeCode);
        }

        [Fact]
        public void ReservationWithoutGlobalInfoHasNoAckIdAndItsProfilesLinkToThemselves()
        {
            var resa = new MHotelReservation(Element("<HotelReservation ResStatus=\"modify\"><UniqueID ID=\"R9\"/><ResGuests><ResGuest><Profiles><ProfileInfo>"
                + "<UniqueID ID=\"P1\"/><Profile><Customer><PersonName><GivenName>Bob</GivenName></PersonName></Customer></Profile></ProfileInfo></Profiles></ResGuest></ResGuests></HotelReservation>"));
            // "modify" becomes "Modify". With no ResGlobalInfo there is no acknowledgement id, and
            // RequestorIDCompany is empty, not null.
            Assert.Equal("Modify", resa.ResStatus);
            Assert.Null(resa.ResGlobalInfo);
            Assert.Null(resa.AckReservationID);
            Assert.Equal("", resa.RequestorIDCompany);
            var profile = resa.ResGuests.Single().Profiles.Single();
            // A profile with its own customer is its own linked profile.
            Assert.Same(profile, profile.LinkedProfileCustomer);
        }

        [Fact]
        public void ServiceScalesItsAmountAndReadsItsDetails()
        {
            var service = new MResRetrieveRS(Load("resas.xml")).HotelReservations[1].Services.Single();
            // The second reservation's single service is read as 15.0 after tax, with code BKF,
            // one unit, the comment Breakfast and no guest count.
            Assert.Equal(15.0, service.AmountAfterTax);
            Assert.Equal(("BKF", "1", "Breakfast", 0), (service.ServiceInventoryCode, service.NumberOfUnits, service.Comment, service.GuestCount));
            Assert.Equal((new DateTime(2027, 2, 1), new DateTime(2027, 2, 2)), (service.Start, service.End));
        }
    }
}
