#pragma warning disable 1591

namespace PririNix.Welbelor.Templates
{
    using System;
    using System.Linq;
    using PririNix.Welbelor.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorTemplatePreprocessor", "2.6.0.0")]
    public class TplHotelResNotifRQ : TplHotelResNotifRQBase
    {
        #line hidden
        public MHotelReservation Model { get; set; }
        
        public override void Execute()
        {
WriteLiteral("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\r\n<OTA_HotelResNotifRQ");
WriteLiteral(" xmlns=\"http://www.opentravel.org/OTA/2006/01\"");

WriteAttribute("EchoToken", "\r\n                     EchoToken=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.EchoToken), false)));

WriteAttribute("ResStatus", "\r\n                     ResStatus=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.ResStatus), false)));

WriteAttribute("TimeStamp", "\r\n                     TimeStamp=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss")), false)));
WriteLiteral("\r\n                     Version=\"2006\"");
WriteLiteral("\r\n                     >\r\n    <UniqueId");

WriteAttribute("Id", " Id=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.UniqueId), false)));
WriteLiteral(" Type=\"RESERVATION\"");
WriteLiteral(" />\r\n    <POS>\r\n        <Source>\r\n            <RequestorID");

WriteAttribute("Type", " Type=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.RequestorIDType), false)));

WriteAttribute("ID", " ID=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.RequestorID), false)));
WriteLiteral(">\r\n                <CompanyName>");
            
            #line 12 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                     Write(Model.RequestorIDCompany);

            
            #line default
            #line hidden
WriteLiteral("</CompanyName>\r\n            </RequestorID>\r\n            <BookingChannel>\r\n     " +
"           <CompanyName>Welbelor - Zalvaren</CompanyName>\r\n            </Bo" +
"okingChannel>\r\n        </Source>\r\n\r\n        <HotelReservations>\r\n         " +
"   <HotelReservation");
WriteLiteral(" RoomStayReservation=\"true\"");

WriteAttribute("CreateDateTime", "\r\n                              CreateDateTime=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.CreateDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")), false)));
WriteLiteral(">\r\n                <RoomStays>\r\n");

            
            #line 24 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                      foreach (var stay in Model.RoomStays)
                      {

            
            #line default
            #line hidden
WriteLiteral("                        <RoomStay>\r\n                            <RoomTyp" +
"es>\r\n");

            
            #line 29 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                foreach (var roomType in stay.RoomTypes)
                                {
                                    foreach (var linkedRoomTypeCode in roomType.LinkedRoomTypeCodes)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <RoomType");

WriteAttribute("NumberOfUnits", " NumberOfUnits=\"", "\"", Tuple.Create(Tuple.Create("", (object)(roomType.NumberOfUnits), false)));

WriteAttribute("RoomTypeCode", " RoomTypeCode=\"", "\"", Tuple.Create(Tuple.Create("", (object)(linkedRoomTypeCode), false)));
WriteLiteral(">\r\n                                            <RoomDescription>\r\n    " +
"                                            <Text");
WriteLiteral(" Language=\"FR\"");
WriteLiteral(">");

            
            #line 32 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                                                  Write(roomType.Description);

            
            #line default
            #line hidden
WriteLiteral("</Text>\r\n                                            </RoomDescription>\r\n  " +
"                                      </RoomType>\r\n");

            
            #line 34 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                    }
                                }
            
            #line default
            #line hidden
WriteLiteral("                            </RoomTypes>\r\n    \r\n                          " +
"  <RoomRates>\r\n");

            
            #line 38 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                 foreach(MRoomStay.MRoomRate rate in stay.UniqueRoomRates)
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    <RoomRate");

WriteAttribute("NumberOfUnits", " NumberOfUnits=\"", "\"", Tuple.Create(Tuple.Create("", (object)(rate.NumberOfUnits), false)));

WriteAttribute("RoomTypeCode", " RoomTypeCode=\"", "\"", Tuple.Create(Tuple.Create("", (object)(rate.Elratec_RoomTypeCode), false)));
WriteLiteral(">\r\n                                        <Rates>\r\n");

            
            #line 41 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                         foreach (MRoomStay.MRate item in rate.Rates)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                                <Rate");

WriteAttribute("EffectiveDate", " EffectiveDate=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.EffectiveDate.ToString("yyyy-MM-dd")), false)));

WriteAttribute("ExpireDate", "\r\n                                                      ExpireDate=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.EffectiveDate.ToString("yyyy-MM-dd")), false)));
WriteLiteral("\r\n                                                      AgeQualifyingCode=\"\"");
WriteLiteral(">\r\n                                                    <Base");
WriteLiteral(" CurrencyCode=\"\"");

WriteAttribute("AmountBeforeTax", "\r\n                                                          AmountBeforeTax=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.AmountBeforeTaxFormated), false)));

WriteAttribute("AmountAfterTax", "\r\n                                                          AmountAfterTax=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.AmountAfterTaxFormated), false)));
WriteLiteral("\r\n                                                          DecimalPlaces=\"2\"");
WriteLiteral(" />\r\n                                                </Rate>\r\n");

            
            #line 47 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                        }

            
            #line default
            #line hidden
WriteLiteral("                                        </Rates>\r\n                              " +
"      </RoomRate>\r\n");

            
            #line 50 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("                            </RoomRates>\r\n\r\n                            <Guest" +
"Counts>\r\n");

            
            #line 54 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                 foreach (MRoomStay.MGuestCount guestCount in stay.GuestCounts)
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    <GuestCount");

WriteAttribute("AgeQualifyingCode", " AgeQualifyingCode=\"", "\"", Tuple.Create(Tuple.Create("", (object)(guestCount.AgeQualifyingCode), false)));

WriteAttribute("Count", " Count=\"", "\"", Tuple.Create(Tuple.Create("", (object)(guestCount.Count), false)));
WriteLiteral(" />\r\n");

            
            #line 57 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("                            </GuestCounts>\r\n\r\n                            <Tim" +
"eSpan");

WriteAttribute("Start", " Start=\"", "\"", Tuple.Create(Tuple.Create("", (object)(stay.Start.ToString("yyyy-MM-dd")), false)));

WriteAttribute("End", " End=\"", "\"", Tuple.Create(Tuple.Create("", (object)(stay.End.ToString("yyyy-MM-dd")), false)));
WriteLiteral(" />\r\n\r\n                            <Total");

WriteAttribute("AmountAfterTax", " AmountAfterTax=\"", "\"", Tuple.Create(Tuple.Create("", (object)(stay.TotalAmountAfterTaxFormated), false)));

WriteAttribute("AmountBeforeTax", "\r\n                                   AmountBeforeTax=\"", "\"", Tuple.Create(Tuple.Create("", (object)(stay.TotalAmountBeforeTaxFormated), false)));
WriteLiteral("\r\n                                   CurrencyCode=\"\"");
WriteLiteral("\r\n                                   DecimalPlaces=\"2\"");
WriteLiteral(" />\r\n\r\n                            <BasicPropertyInfo");
WriteLiteral(" ChainCode=\"\"");

WriteAttribute("HotelCode", " HotelCode=\"", "\"", Tuple.Create(Tuple.Create("", (object)(Model.HotelCode), false)));
WriteLiteral(" />\r\n\r\n");

            
            #line 68 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                           if (stay.ServiceRPHs.Count > 0)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                <ServiceRPHs>\r\n");

            
            #line 71 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                     foreach (var item in stay.ServiceRPHs)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <ServiceRPH");
WriteLiteral(" IsPerRoom=\"\"");

WriteAttribute("RPH", " RPH=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.RPH), false)));
WriteLiteral(" />\r\n");

            
            #line 73 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("                                </ServiceRPHs>\r\n");

            
            #line 75 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("\r\n                            <Comments>\r\n                                <Com" +
"ment");
WriteLiteral(" CommentOriginatorCode=\"0\"");
WriteLiteral(" GuestViewable=\"false\"");
WriteLiteral(">\r\n                                    <Text");
WriteLiteral(" Formatted=\"true\"");
WriteLiteral("> </Text>\r\n                                </Comment>\r\n                      " +
"      </Comments>\r\n\r\n                            <SpecialRequests>\r\n                   " +
"         </SpecialRequests>\r\n                        </RoomStay>\r\n");

            
            #line 84 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                      }

            
            #line default
            #line hidden
WriteLiteral("                </RoomStays>\r\n\r\n                <Services>\r\n");

            
            #line 88 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                     foreach (var item in Model.Services)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <Service");

WriteAttribute("ServiceRPH", " ServiceRPH=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.ServiceRPH), false)));

WriteAttribute("Quantity", " \r\n                            Quantity=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.NumberOfUnits), false)));

WriteAttribute("ServiceInventoryCode", " \r\n                            ServiceInventoryCode=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.ServiceInventoryCode), false)));
WriteLiteral(" \r\n                            ServicePricingType=\"\"");
WriteLiteral(">\r\n                            <Price");
WriteLiteral(" AgeQualifyingCode=\"\"");

WriteAttribute("NumberOfUnits", " NumberOfUnits=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.NumberOfUnits), false)));
WriteLiteral(">\r\n                                <Base");

WriteAttribute("AmountAfterTax", " AmountAfterTax=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.AmountAfterTaxFormated), false)));
WriteLiteral(" AmountBeforeTax=\"\"");
WriteLiteral(" CurrencyCode=\"\"");
WriteLiteral(" />\r\n                            </Price>\r\n         " +
"                   <ServiceDetails>\r\n                                <TimeSpan");
WriteLiteral(" Duration=\"\"");

WriteAttribute("Start", " Start=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.Start.ToString("yyyy-MM-dd")), false)));

WriteAttribute("End", " End=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.End.ToString("yyyy-MM-dd")), false)));
WriteLiteral(" />\r\n                                <Comments>\r\n                             " +
"       <Comment>\r\n                                        <Text");
WriteLiteral(" Language=\"FR\"");
WriteLiteral("><![CDATA[ ");

            
            #line 98 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                                                Write(item.Comment);

            
            #line default
            #line hidden
WriteLiteral(" ]]></Text>\r\n                                    </Comment>\r\n                   " +
"             </Comments>\r\n                            </ServiceDetails>\r\n    " +
"                    </Service>\r\n");

            
            #line 103 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n                </Services>\r\n\r\n                <ResGuests>\r\n");

            
            #line 109 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                     if (Model.ResGlobalInfo != null && Model.ResGlobalInfo.Profiles.Count > 0)
                    {
                        var profiles = Model.ResGlobalInfo.Profiles;

            
            #line default
            #line hidden
WriteLiteral("                        <ResGuest");
WriteLiteral(" ResGuestRPH=\"\"");
WriteLiteral(">\r\n                            <Profiles>\r\n");

            
            #line 113 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                 foreach (var item in profiles)
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    <ProfileInfo>\r\n                              " +
"          <Profile>\r\n                                            <Customer");

WriteAttribute("Gender", " Gender=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.Customer.Gender), false)));
WriteLiteral(" CurrencyCode=\"\"");
WriteLiteral(">\r\n                                                <PersonName>\r\n             " +
"                                       <NamePrefix></NamePrefix>\r\n          " +
"                                          <GivenName>");

            
            #line 117 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                                           Write(item.Customer.GivenName);

            
            #line default
            #line hidden
WriteLiteral("</GivenName>\r\n                                                    <Surname>");

            
            #line 118 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                       Write(item.Customer.Surname);

            
            #line default
            #line hidden
WriteLiteral("</Surname>\r\n                                                </PersonName>\r\n       " +
"                                         <Telephone");
WriteLiteral(" CountryAccessCode=\"\"");

WriteAttribute("PhoneNumber", " PhoneNumber=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.Customer.Phone), false)));
WriteLiteral(" />\r\n                                                <Email>");

            
            #line 120 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                         Write(item.Customer.Email);

            
            #line default
            #line hidden
WriteLiteral("</Email>\r\n                                                <Address>\r\n            " +
"                                        <AddressLine>");

            
            #line 122 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                                       Write(item.Customer.AddressLine);

            
            #line default
            #line hidden
WriteLiteral("</AddressLine>\r\n                                                    <CityName>");

            
            #line 123 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                         Write(item.Customer.CityName);

            
            #line default
            #line hidden
WriteLiteral("</CityName>\r\n                                                    <PostalCode>");

            
            #line 124 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                           Write(item.Customer.PostalCode);

            
            #line default
            #line hidden
WriteLiteral("</PostalCode>\r\n                                                    <CountryName");

WriteAttribute("Code", " Code=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.Customer.CountryName), false)));
WriteLiteral(">");

            
            #line 125 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                                                                 Write(item.Customer.CountryName);

            
            #line default
            #line hidden
WriteLiteral("</CountryName>\r\n                                                </Address>\r\n\r\n   " +
"                                             <TPA_Extensions></TPA_Extensions>\r" +
"\n                                            </Customer>\r\n                  " +
"                      </Profile>\r\n                                    </Profil" +
"eInfo>\r\n");

            
            #line 132 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("                            </Profiles>\r\n                        </ResGuest>" +
"\r\n");

            
            #line 135 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 137 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                     foreach (var resGuest in Model.ResGuests)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <ResGuest");

WriteAttribute("ResGuestRPH", " ResGuestRPH=\"", "\"", Tuple.Create(Tuple.Create("", (object)(resGuest.ResGuestRPH), false)));
WriteLiteral(">\r\n                            <Profiles>\r\n");

            
            #line 140 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                 foreach (var item in resGuest.Profiles)
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    <ProfileInfo>\r\n                              " +
"          <Profile>\r\n");

            
            #line 142 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                             if (item.LinkedProfileCustomer.Customer != null)
                                            {

            
            #line default
            #line hidden
WriteLiteral("                                                <Customer");

WriteAttribute("Gender", " Gender=\"", "\"", Tuple.Create(Tuple.Create("", (object)(item.LinkedProfileCustomer.Customer.Gender), false)));
WriteLiteral(" CurrencyCode=\"\"");
WriteLiteral(">\r\n                                                    <PersonName>\r\n                 " +
"                                         <GivenName>");

            
            #line 145 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                                               Write(item.LinkedProfileCustomer.Customer.GivenName);

            
            #line default
            #line hidden
WriteLiteral("</GivenName>\r\n                                                        <Surnam" +
"e>");

            
            #line 146 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                           Write(item.LinkedProfileCustomer.Customer.Surname);

            
            #line default
            #line hidden
WriteLiteral("</Surname>\r\n                                                    </PersonName>\r\n" +
"                                                </Customer>\r\n");

            
            #line 150 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                            }

            
            #line default
            #line hidden
WriteLiteral("                                        </Profile>\r\n                        " +
"            </ProfileInfo>\r\n");

            
            #line 153 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("                            </Profiles>\r\n                        </ResGuest>\r\n" +
"");

            
            #line 156 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </ResGuests>\r\n\r\n");

            
            #line 160 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                 if (Model.ResGlobalInfo != null)
                {
                    var resGlobalInfo = Model.ResGlobalInfo;

            
            #line default
            #line hidden
WriteLiteral("                    <ResGlobalInfo>\r\n                        <Comments");
WriteLiteral(" CommentOriginatorCode=\"Welbelor\"");
WriteLiteral(" GuestViewable=\"false\"");
WriteLiteral(">\r\n                            <Text");
WriteLiteral(" Formatted=\"true\"");
WriteLiteral(" Language=\"FR\"");
WriteLiteral("><![CDATA[");

            
            #line 166 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                  Write(resGlobalInfo.Comment);

            
            #line default
            #line hidden
WriteLiteral("]]></Text>\r\n                        </Comments>\r\n\r\n");

            
            #line 170 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                         if(resGlobalInfo.Guarantee !=null)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <Guarantee");

WriteAttribute("GuaranteeType", " GuaranteeType=\"", "\"", Tuple.Create(Tuple.Create("", (object)(resGlobalInfo.Guarantee.GuaranteeType), false)));
WriteLiteral(">\r\n                                <GuaranteesAccepted>\r\n");

            
            #line 174 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                     foreach (var guaranteeAccepted in resGlobalInfo.Guarantee.GuaranteesAccepted)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <GuaranteeAccepted>\r\n");

            
            #line 176 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                         if (guaranteeAccepted.PaymentCard != null)
                                        {
                                            var paymentCard = guaranteeAccepted.PaymentCard;

            
            #line default
            #line hidden
WriteLiteral("                                                <PaymentCard");

WriteAttribute("CardNumber", " CardNumber=\"", "\"", Tuple.Create(Tuple.Create("", (object)(paymentCard.CardNumber), false)));
WriteLiteral("\r\n                                                    SeriesCode=\"\"");

WriteAttribute("CardType", "\r\n                                                    CardType=\"", "\"", Tuple.Create(Tuple.Create("", (object)(paymentCard.CardCode), false)));

WriteAttribute("ExpireDate", "\r\n                                                    ExpireDate=\"", "\"", Tuple.Create(Tuple.Create("", (object)(paymentCard.ExpireDate.ToString("MMyy")), false)));
WriteLiteral(">\r\n                                                    <CardHolderName>");

            
            #line 179 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                                                               Write(paymentCard.CardHolderName);

            
            #line default
            #line hidden
WriteLiteral("</CardHolderName>\r\n                                                </PaymentCard>" +
"\r\n");

            
            #line 181 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                        }

            
            #line default
            #line hidden
WriteLiteral("                                        </GuaranteeAccepted>\r\n");

            
            #line 183 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("                                </GuaranteesAccepted>\r\n                       " +
"     </Guarantee>\r\n");

            
            #line 186 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("\r\n                        <Total");

WriteAttribute("AmountAfterTax", " AmountAfterTax=\"", "\"", Tuple.Create(Tuple.Create("", (object)(resGlobalInfo.TotalAmountAfterTaxesFormated), false)));
WriteLiteral(" AmountBeforeTax=\"\"");
WriteLiteral(" CurrencyCode=\"\"");
WriteLiteral(" />\r\n                        <HotelReservationIDs>\r\n");

            
            #line 189 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                             foreach (var reservationID in resGlobalInfo.HotelReservationIDs)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                <HotelReservationID");

WriteAttribute("ResID_Value", " ResID_Value=\"", "\"", Tuple.Create(Tuple.Create("", (object)(reservationID.ResIDValue), false)));

WriteAttribute("ResID_Source", " \r\n                                    ResID_Source=\"", "\"", Tuple.Create(Tuple.Create("", (object)(reservationID.ResIDSource), false)));

WriteAttribute("ResID_SourceContext", " \r\n                                    ResID_SourceContext=\"", "\"", Tuple.Create(Tuple.Create("", (object)(reservationID.ResIDType), false)));
WriteLiteral(" />\r\n");

            
            #line 193 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                        </HotelReservationIDs>\r\n\r\n                    </Res" +
"GlobalInfo>\r\n");

            
            #line 198 "..\..\Smarthotel\Templates\TplHotelResNotifRQ.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n            </HotelReservation>\r\n        </HotelReservations>\r\n    </POS>\r\n" +
"</OTA_HotelResNotifRQ>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
