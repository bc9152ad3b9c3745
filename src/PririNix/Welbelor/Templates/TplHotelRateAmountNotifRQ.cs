namespace PririNix.Welbelor.Templates
{
    using System;
    using System.IO;
    using PririNix.Welbelor.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorTemplatePreprocessor", "2.6.0.0")]
    public class TplHotelRateAmountNotifRQ : TplHotelResNotifRQBase
    {
        public PririNix.Welbelor.Models.MHotelRateAmountNotifRQ Model { get; set; }
        public override void Execute()
        {
WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\r\n\r\n<OTA_HotelRateAmountNotifRQ");

WriteAttribute("EchoToken", " EchoToken=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.EchoToken, false)});

WriteLiteral("\r\n                            PrimaryLangID=\"fra\"");

WriteLiteral("\r\n                            Target=\"Production\"");

WriteAttribute("TimeStamp", "\r\n                            TimeStamp=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.TimeStamp.ToString("yyyy-MM-ddTHH:mm:sssZ"), false)});

WriteLiteral("\r\n                            Version=\"1.0\"");

WriteLiteral(">\r\n\r\n    <POS>\r\n        <Source>\r\n            <RequestorID");

WriteAttribute("ID", " ID=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.ApiKey, false)});

WriteAttribute("MessagePassword", " MessagePassword=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.Password, false)});

WriteLiteral("></RequestorID>\r\n        </Source>\r\n    </POS>\r\n\r\n    <RateAmountMessages");

WriteAttribute("HotelCode", " HotelCode=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.HotelCode, false)});

WriteLiteral(">\r\n");

foreach (var amtMsg in Model.RateAmountMessages)
{
    foreach (var rate in amtMsg.Rates)
    {
WriteLiteral("                <RateAmountMessage>\r\n                    <StatusApplicationControl");

WriteAttribute("InvTypeCode", " InvTypeCode=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)amtMsg.InvTypeCode, false)});

WriteAttribute("RatePlanCode", "\r\n                                              RatePlanCode=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)amtMsg.RateCode, false)});

WriteAttribute("Start", "\r\n                                              Start=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)rate.Start.ToString("yyyy-MM-dd"), false)});

WriteAttribute("End", "\r\n                                              End=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)rate.End.ToString("yyyy-MM-dd"), false)});

WriteAttribute("Mon", "\r\n                                              Mon=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)(rate.Mon?"true":"false"), false)});

WriteAttribute("Tue", "\r\n                                              Tue=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)(rate.Tue?"true":"false"), false)});

WriteAttribute("Weds", "\r\n                                              Weds=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)(rate.Weds?"true":"false"), false)});

WriteAttribute("Thur", "\r\n                                              Thur=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)(rate.Thur?"true":"false"), false)});

WriteAttribute("Fri", "\r\n                                              Fri=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)(rate.Fri?"true":"false"), false)});

WriteAttribute("Sat", "\r\n                                              Sat=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)(rate.Sat?"true":"false"), false)});

WriteAttribute("Sun", "\r\n                                              Sun=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)(rate.Sun?"true":"false"), false)});

WriteLiteral(" />\r\n                    <Rates>\r\n                        <Rate>\r\n                            <BaseByGuestAmts>\r\n");

    foreach (var amt in rate.BaseByGuestAmts)
    {
WriteLiteral("                                    <BaseByGuestAmt");

WriteAttribute("NumberOfGuests", " NumberOfGuests=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)amt.NumberOfGuests, false)});

WriteAttribute("AgeQualifyingCode", "\r\n                                                    AgeQualifyingCode=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)amt.AgeQualifyingCode, false)});

WriteAttribute("AmountAfterTax", "\r\n                                                    AmountAfterTax=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)amt.AmountAfterTaxFormated, false)});

WriteLiteral("\r\n                                                    DecimalPlaces=\"2\"");

WriteLiteral(" />\r\n");

    }

WriteLiteral("                            </BaseByGuestAmts>\r\n                        </Rate>\r\n                    </Rates>\r\n\r\n                </RateAmountMessage>\n");

    }
}

WriteLiteral("    </RateAmountMessages>\r\n\r\n</OTA_HotelRateAmountNotifRQ>");

        }
    }
}
