using System;
using PririNix.Welbelor.Models;

namespace PririNix.Welbelor.Templates
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorTemplatePreprocessor", "2.6.0.0")]
    public class TplHotelDescriptiveInfoRQ : TplHotelResNotifRQBase
    {
        public MHotelDescriptiveInfoRQ Model {get;set;}

#line hidden
        public override void Execute()
        {
            WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\r\n\r\n<OTA_HotelDescriptiveInfoRQ");

WriteAttribute("EchoToken", " EchoToken=\"", "\"", new Tuple<string, object, bool>[] { new Tuple<string, object, bool>("", Model.EchoToken, false)});




            WriteLiteral(" \r\n    PrimaryLangID=\"eng\"");

            WriteLiteral(" \r\n    Target=\"Production\"");

            WriteAttribute("TimeStamp", "\r\n    TimeStamp=\"", "\"", new Tuple<string, object, bool>[] { new Tuple<string, object, bool>("", Model.TimeStamp.ToString("yyyy-MM-ddTHH:mm:sssZ"), false)});



            WriteLiteral("\r\n    Version=\"1.0\"");

            WriteLiteral(">\r\n    <POS>\r\n        <Source>\r\n            <RequestorID");

            WriteAttribute("ID", " ID=\"", "\"", new Tuple<string, object, bool>[] { new Tuple<string, object, bool>("", Model.ApiKey, false)});

            WriteAttribute("MessagePassword", " MessagePassword=\"", "\"", new Tuple<string, object, bool>[] { new Tuple<string, object, bool>("", Model.Password, false)});

            WriteLiteral("></RequestorID>\r\n        </Source>\r\n    </POS>\r\n    <HotelDescriptiveInfos>\r\n        <HotelDescriptiveInfo");

            WriteAttribute("HotelCode", " HotelCode=\"", "\"", new Tuple<string, object, bool>[] { new Tuple<string, object, bool>("", Model.HotelCode, false)});

            WriteLiteral(">\r\n            <AffiliationInfo");

            WriteLiteral(" SendAwards=\"True\"");

            WriteLiteral(" />\r\n            <ContactInfo");

            WriteLiteral(" SendData=\"True\"");

            WriteLiteral(" />\r\n            <FacilityInfo");

            WriteLiteral(" SendGuestRooms=\"True\"");

            WriteLiteral(" />\r\n            <HotelInfo");

            WriteLiteral(" SendData=\"True\"");

            WriteLiteral(" />\r\n            <MultimediaObjects");

            WriteLiteral(" SendData=\"True\"");

            WriteLiteral(" />\r\n        </HotelDescriptiveInfo>\r\n    </HotelDescriptiveInfos>\r\n</OTA_HotelDescriptiveInfoRQ>");
        }
    }
}
