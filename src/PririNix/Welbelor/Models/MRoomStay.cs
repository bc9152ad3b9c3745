/*
 * Holds one room stay read from an XML element: dates, totals, a guest RPH, and lists of room
 * types, room rates with per-date rates, guest counts and service RPHs. The XML constructor chains
 * to the parameterless one, so every list exists before the parsing callbacks append to it. A
 * missing node is read as an empty string and passed on with MinValue, 2 or 0 as the fallback.
 * Room types hold a reference to their stay so they can look up its rates, and UniqueRoomRates
 * merges rate entries that share plan, room type and unit count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SytaTro;

namespace PririNix.Welbelor.Models
{
    public class MRoomStay
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string ResGuestRPH { get; set; }
        public List<MRoomType> RoomTypes { get; internal set; }
        public List<MRoomRate> RoomRates { get; internal set; }
        public List<MGuestCount> GuestCounts { get; internal set; }
        public List<MServiceRPH> ServiceRPHs { get; private set; }

        /// <summary>
        /// Builds a new list on every read. LINQ GroupBy keeps first-appearance order, and each key
        /// gets a fresh MRoomRate collecting the Rates of every matching entry. For example, two
        /// DBL/BAR/1 entries with one rate each give one entry holding both rates. The original
        /// entries are left unchanged, but the merged lists refer to the same MRate objects.
        /// </summary>
        public List<MRoomRate> UniqueRoomRates
        {
            get
            {
                var xRates = new List<MRoomRate>();

                foreach (var item in RoomRates
                    .GroupBy(x => new { x.RatePlanCode, x.RoomTypeCode, x.NumberOfUnits })
                    .ToList())
                {
                    var rr = new MRoomRate()
                    {
                        RatePlanCode = item.Key.RatePlanCode,
                        RoomTypeCode = item.Key.RoomTypeCode,
                        NumberOfUnits = item.Key.NumberOfUnits,
                    };
                    xRates.Add(rr);

                    foreach (var rate in RoomRates.Where(x => x.RatePlanCode == item.Key.RatePlanCode && x.RoomTypeCode == item.Key.RoomTypeCode && x.NumberOfUnits == item.Key.NumberOfUnits))
                    {
                        rr.Rates.AddRange(rate.Rates);
                    }
                }

                return xRates;
            }
        }

        public double TotalAmountAfterTax { get; set; }
        public string TotalAmountAfterTaxFormated => TotalAmountAfterTax.ToEnString();
        public double TotalAmountBeforeTax { get; set; }
        public string TotalAmountBeforeTaxFormated => TotalAmountBeforeTax.ToEnString();

        /// <summary>
        /// Creating every list here lets a stay built without XML be filled and read without null
        /// checks.
        /// </summary>
        public MRoomStay()
        {
            RoomTypes = new List<MRoomType>();
            RoomRates = new List<MRoomRate>();
            GuestCounts = new List<MGuestCount>();
            ServiceRPHs = new List<MServiceRPH>();
        }

        public MRoomStay(XmlElement nodeRoomStay) : this()
        {
            // Paths are relative to the room stay element; a missing attribute yields "", which is
            // passed with DateTime.MinValue as the fallback.
            Start = (nodeRoomStay.SelectSingleNode("TimeSpan/@Start")?.InnerText ?? "").StrToDateTimeDef("yyyy-MM-dd", DateTime.MinValue);
            End = (nodeRoomStay.SelectSingleNode("TimeSpan/@End")?.InnerText ?? "").StrToDateTimeDef("yyyy-MM-dd", DateTime.MinValue);

            // The stay-level DecimalPlaces, with 2 as its fallback, applies to both totals; each
            // rate reads its own value from Base.
            int decimalPlaces = (nodeRoomStay.SelectSingleNode("Total/@DecimalPlaces")?.InnerText ?? "").StrToIntDef(2);
            TotalAmountBeforeTax = (nodeRoomStay.SelectSingleNode("Total/@AmountBeforeTax")?.InnerText ?? "").StrToDoubleDecimalPlacesDef(decimalPlaces, false, 0d);
            TotalAmountAfterTax = (nodeRoomStay.SelectSingleNode("Total/@AmountAfterTax")?.InnerText ?? "").StrToDoubleDecimalPlacesDef(decimalPlaces, false, 0d);

            // Only the first ResGuestRPH found is kept.
            ResGuestRPH = nodeRoomStay.SelectSingleNode("ResGuestRPHs/ResGuestRPH/@RPH")?.InnerText ?? "";

            nodeRoomStay.FindChilds("RoomTypes/RoomType", (node) =>
            {
                // The room type is given this stay so its linked properties can read RoomRates
                // later.
                var roomType = new MRoomType(this)
                {
                    NumberOfUnits = node.Attributes["NumberOfUnits"]?.Value ?? "",
                    RoomTypeCode = node.Attributes["RoomTypeCode"]?.Value ?? "",
                    Description = node.SelectSingleNode("RoomDescription/@Name")?.InnerText ?? "",
                };
                RoomTypes.Add(roomType);
            });

            nodeRoomStay.FindChilds("RoomRates/RoomRate", (node) =>
            {
                var roomRate = new MRoomRate();
                roomRate.RoomTypeCode = node.Attributes["RoomTypeCode"]?.Value ?? "";
                roomRate.NumberOfUnits = node.Attributes["NumberOfUnits"]?.Value ?? "";
                roomRate.RatePlanCode = node.Attributes["RatePlanCode"]?.Value ?? "";

                node.FindChilds("Rates/Rate", (nodeRate) =>
                {
                    var rate = new MRate();
                    rate.EffectiveDate = (nodeRate.Attributes["EffectiveDate"]?.Value ?? "").StrToDateTimeDef("yyyy-MM-dd", DateTime.MinValue);

                    // The decimal places of the Base element, defaulting to 2, scale only this
                    // rate's amounts.
                    int rateDecimalPlaces = (nodeRate.SelectSingleNode("Base/@DecimalPlaces")?.InnerText ?? "").StrToIntDef(2);
                    rate.AmountBeforeTax = (nodeRate.SelectSingleNode("Base/@AmountBeforeTax")?.InnerText ?? "").StrToDoubleDecimalPlacesDef(rateDecimalPlaces, false, 0d);
                    rate.AmountAfterTax = (nodeRate.SelectSingleNode("Base/@AmountAfterTax")?.InnerText ?? "").StrToDoubleDecimalPlacesDef(rateDecimalPlaces, false, 0d);
                    roomRate.Rates.Add(rate);
                });

                // The room rate is added only after its nested Rate elements have been read into
                // it.
                RoomRates.Add(roomRate);
            });

            nodeRoomStay.FindChilds("GuestCounts/GuestCount", (node) =>
            {
                var guestCount = new MGuestCount()
                {
                    AgeQualifyingCode = node.Attributes["AgeQualifyingCode"]?.Value ?? "",
                    Count = (node.Attributes["Count"]?.Value ?? "").StrToIntDef(0),
                };
                GuestCounts.Add(guestCount);
            });

            nodeRoomStay.FindChilds("ServiceRPHs/ServiceRPH", (node) =>
            {
                var serviceRPH = new MServiceRPH()
                {
                    RPH = node.Attributes["RPH"]?.Value ?? "",
                };
                ServiceRPHs.Add(serviceRPH);
            });
        }

        public class MGuestCount
        {
            public string AgeQualifyingCode { get; set; }
            public int Count { get; set; }
        }

        public class MRoomType
        {
            MRoomStay owner;
            public string NumberOfUnits { get; set; }
            public string RoomTypeCode { get; set; }
            public string Description { get; set; }

            public MRoomType(MRoomStay owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Matches on RoomTypeCode alone, ignoring plan and unit count, and reflects RoomRates
            /// at the time of the call.
            /// </summary>
            public List<MRoomRate> LinkedRoomRates => owner.RoomRates.FindAll(x => x.RoomTypeCode == RoomTypeCode);

            /// <summary>
            /// Draws on every rate of the owning stay, not only this type's: rates DBL/BAR and
            /// SGL/BAR give ["DBL-BAR", "SGL-BAR"] to each room type.
            /// </summary>
            public List<string> LinkedRoomTypeCodes => owner.RoomRates.Select(x => x.Elratec_RoomTypeCode).Distinct().ToList();
        }

        public class MRate
        {
            public DateTime EffectiveDate { get; set; }
            public double AmountAfterTax { get; set; }
            public string AmountAfterTaxFormated => AmountAfterTax.ToEnString();
            public double AmountBeforeTax { get; set; }
            public string AmountBeforeTaxFormated => AmountBeforeTax.ToEnString();
        }

        public class MRoomRate
        {
            public string NumberOfUnits { get; set; }
            public string RatePlanCode { get; set; }
            public string RoomTypeCode { get; set; }
            /// <summary>
            /// RoomTypeCode "DBL" with RatePlanCode "BAR" gives "DBL-BAR"; a null part joins as
            /// empty.
            /// </summary>
            public string Elratec_RoomTypeCode => RoomTypeCode + "-" + RatePlanCode;
            /// <summary>
            /// The private setter keeps this instance, so callers append to it rather than replace
            /// it; UniqueRoomRates relies on that.
            /// </summary>
            public List<MRate> Rates { get; private set; } = new List<MRate>();
        }

        public class MServiceRPH
        {
            public string RPH { get; set; } = "";
        }
    }
}
