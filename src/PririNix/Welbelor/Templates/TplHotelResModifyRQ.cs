namespace PririNix.Welbelor.Templates
{
    using System;
    using System.IO;
    using PririNix.Welbelor.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorTemplatePreprocessor", "2.6.0.0")]
    public class TplHotelResModifyRQ : TplHotelResNotifRQBase
    {
        public PririNix.Welbelor.Models.MHotelResModifyRQ Model { get; set; }
        public override void Execute()
        {
WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-16\" ?>\r\n<OTA_HotelResModifyRQ");

WriteAttribute("EchoToken", " \r\n    EchoToken=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.EchoToken, false)});

WriteLiteral(" \r\n    PrimaryLangID=\"fra\"");

WriteLiteral(" \r\n    Target=\"Production\"");

WriteAttribute("TimeStamp", " \r\n    TimeStamp=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss"), false)});

WriteLiteral(" \r\n    Version=\"1.0\"");

WriteLiteral(">\r\n    <POS>\r\n        <Source>\r\n        <RequestorID");

WriteAttribute("ID", " ID=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.ApiKey, false)});

WriteAttribute("MessagePassword", " MessagePassword=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.Password, false)});

WriteLiteral("></RequestorID>\r\n        </Source>\r\n    </POS>\r\n    <HotelResModifies>\r\n        <" +
"HotelResModify");

WriteLiteral(" ResStatus=\"Commit\"");

WriteLiteral(">\r\n            <ResGlobalInfo>\r\n                <BasicPropertyInfo");

WriteAttribute("HotelCode", " HotelCode=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.HotelCode, false)});

WriteLiteral(" />\r\n                <HotelReservationIDs>\r\n                    <HotelReservationID" +
"");

WriteAttribute("ResID_Value", " ResID_Value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.ResIDValue, false)});

WriteAttribute("ResID_Type", " ResID_Type=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.ResIDType, false)});

WriteLiteral(" />\r\n                </HotelReservationIDs>\r\n            </ResGlobalInfo>\r\n        <" +
"/HotelResModify>\r\n    </HotelResModifies>\r\n</OTA_HotelResModifyRQ>");

        }
    }
}
