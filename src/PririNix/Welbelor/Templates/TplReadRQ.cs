#pragma warning disable 1591

namespace PririNix.Welbelor.Templates
{
    using System;
    using PririNix.Welbelor.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorTemplatePreprocessor", "2.6.0.0")]
    public class TplReadRQ : TplHotelResNotifRQBase
    {
        #line hidden
        public MReadRQ Model { get; set; }
        
        public override void Execute()
        {
WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-16\" ?>\r\n<OTA_ReadRQ");

WriteAttribute("EchoToken", " EchoToken=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.EchoToken), false)));
WriteLiteral("\r\n    PrimaryLangID=\"fra\"");
WriteLiteral("\r\n    Target=\"Production\"");

WriteAttribute("TimeStamp", "\r\n    TimeStamp=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.TimeStamp.ToString("yyyy-MM-ddTHH:mm:sssZ")), false)));
WriteLiteral("\r\n    Version=\"1.0\"");
WriteLiteral(">\r\n    <POS>\r\n        <Source>\r\n            <RequestorID");

WriteAttribute("ID", " ID=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.ApiKey), false)));

WriteAttribute("MessagePassword", " MessagePassword=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.Password), false)));
WriteLiteral("></RequestorID>\r\n        </Source>\r\n    </POS>\r\n\r\n    <ReadRequests>" +
"\r\n        <HotelReadRequest");

WriteAttribute("HotelCode", " HotelCode=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.HotelCode), false)));
WriteLiteral(">\r\n            <SelectionCriteria");

WriteAttribute("SelectionType", " SelectionType=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.SelectionType), false)));
WriteLiteral(" />\r\n        </HotelReadRequest>\r\n    </ReadRequests>\r\n</OTA_ReadRQ>\r\n");
        }
    }
}
#pragma warning restore 1591
