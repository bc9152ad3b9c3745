using System;
using PririNix.Welbelor.Models;

namespace PririNix.Welbelor.Templates
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorTemplatePreprocessor", "2.6.0.0")]
    public class TplHotelBookingRuleNotifRQ : TplHotelBookingRuleNotifRQBase
    {
        public MHotelInvCountNotifRQ Model {get;set;}

#line hidden
        public override void Execute()
        {
WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-16\"?>\n<OTA_HotelBookingRuleNotifRQ");

WriteAttribute("EchoToken", " EchoToken=\"", "\"", new System.Tuple<string, object, bool>[] { new System.Tuple<string, object, bool>("", Model.EchoToken, false)});

WriteLiteral("\r\n    PrimaryLangID=\"fra\"");

WriteAttribute("TimeStamp", "\r\n    TimeStamp=\"", "\"", new System.Tuple<string, object, bool>[] { new System.Tuple<string, object, bool>("", Model.TimeStamp.ToString("yyyy-MM-ddTHH:mm:sssZ"), false)});

WriteLiteral("\r\n    Target=\"Production\"");

WriteLiteral("\r\n    Version=\"1.0\"");

WriteLiteral(">\n\n    <POS>\r\n        <Source>\r\n            <RequestorID");

WriteAttribute("ID", " ID=\"", "\"", new System.Tuple<string, object, bool>[] { new System.Tuple<string, object, bool>("", Model.ApiKey, false)});

WriteAttribute("MessagePassword", " MessagePassword=\"", "\"", new System.Tuple<string, object, bool>[] { new System.Tuple<string, object, bool>("", Model.Password, false)});

WriteLiteral("></RequestorID>\r\n        </Source>\r\n    </POS>\r\n\n    <RuleMessages");

WriteAttribute("HotelCode", " HotelCode=\"", "\"", new System.Tuple<string, object, bool>[] { new System.Tuple<string, object, bool>("", Model.HotelCode, false)});

WriteLiteral(">\n");

            if (Model.Inventories != null)
            {
                foreach (var inv in Model.Inventories)
                {

WriteLiteral("                <RuleMessage>\n                    <StatusApplicationControl\n " +
"                       InvTypeCode=\"");

            Write(inv.InvCode);

WriteLiteral("\"\n                        Start=\"");

           Write(inv.Start.ToString("yyyy-MM-dd"));

WriteLiteral("\"\n                        End=\"");

         Write(inv.End.ToString("yyyy-MM-dd"));

WriteLiteral("\"\n                        Mon=\"");

          Write(inv.Mon ? "true" : "false");

WriteLiteral("\"\r\n                        Tue=\"");

         Write(inv.Tue ? "true" : "false");

WriteLiteral("\"\r\n                        Weds=\"");

          Write(inv.Weds ? "true" : "false");

WriteLiteral("\"\r\n                        Thur=\"");

          Write(inv.Thur ? "true" : "false");

WriteLiteral("\"\r\n                        Fri=\"");

         Write(inv.Fri ? "true" : "false");

WriteLiteral("\"\r\n                        Sat=\"");

         Write(inv.Sat ? "true" : "false");

WriteLiteral("\"\r\n                        Sun=\"");

         Write(inv.Sun ? "true" : "false");

WriteLiteral("\" />\n                    <BookingRules>\n                        <BookingRule>\n " +
"                           <RestrictionStatus");

WriteLiteral(" Restriction=\"Master\"");

WriteLiteral(" Status=\"Open\"");

WriteLiteral(" />\n                        </BookingRule>\n                    </BookingRules>" +
"\n                </RuleMessage>\n");

                }
            }

WriteLiteral("    </RuleMessages>\n</OTA_HotelBookingRuleNotifRQ>");

        }
    }
}
