namespace PririNix.Welbelor.Templates
{
    using System;
    using System.IO;
    using System.Linq;
    using PririNix.Welbelor.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorTemplatePreprocessor", "2.6.0.0")]
    public class TplHotelInvCountNotifRQ : TplHotelResNotifRQBase
    {
        public PririNix.Welbelor.Models.MHotelInvCountNotifRQ Model { get; set; }
        public override void Execute()
        {
WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\r\n\r\n<OTA_HotelInvCountNotifRQ");

WriteAttribute("EchoToken", " EchoToken=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.EchoToken, false)});

WriteLiteral("\r\n                          PrimaryLangID=\"fra\"");

WriteAttribute("TimeStamp", "\r\n                          TimeStamp=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.TimeStamp.ToString("yyyy-MM-ddTHH:mm:sssZ"), false)});

WriteLiteral("\r\n                          Target=\"Production\"");

WriteLiteral("\r\n                          Version=\"1.001\"");

WriteLiteral(">\r\n    <POS>\r\n        <Source>\r\n            <RequestorID");

WriteAttribute("ID", " ID=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.ApiKey, false)});

WriteAttribute("MessagePassword", " MessagePassword=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.Password, false)});

WriteLiteral("></RequestorID>\r\n        </Source>\r\n    </POS>\r\n\r\n    <Inventories");

WriteAttribute("HotelCode", " HotelCode=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.HotelCode, false)});

WriteLiteral(">\r\n");

if (Model.Inventories != null)
{
    foreach (var invMsg in Model.Inventories)
    {
WriteLiteral("                <Inventory>\r\n                    <StatusApplicationControl");

WriteAttribute("Start", " Start=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)invMsg.Start.ToString("yyyy-MM-dd"), false)});

WriteAttribute("End", "\r\n                                              End=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)invMsg.End.ToString("yyyy-MM-dd"), false)});

WriteAttribute("InvTypeCode", "\r\n                                              InvTypeCode=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)invMsg.InvCode, false)});

WriteLiteral(" />\r\n                    <InvCounts>\r\n                        <InvCount");

WriteAttribute("CountType", " CountType=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)invMsg.CountType, false)});

WriteAttribute("Count", " Count=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)invMsg.Count, false)});

WriteLiteral(" />\r\n                    </InvCounts>\r\n                </Inventory>\r\n");

    }
}

WriteLiteral("\r\n    </Inventories>\r\n</OTA_HotelInvCountNotifRQ>\r\n");

        }
    }
}
