/*
 * Parses a reservation XML element into a tree of nested model objects: room stays, guests with
 * profiles, global info with dates, totals, reservation IDs and a guarantee, plus services. The
 * parsing constructor chains to the parameterless one so the lists exist, then reads child
 * elements and hands RoomStay and Service elements to MRoomStay and MResaService. Guest and
 * global-info profiles are both built by ProfileInfo, which gives each profile a back-reference to
 * this reservation. LinkedProfileCustomer and AckReservationID search ResGlobalInfo when they are
 * read, not when parsing happens, so they only find matches once ResGlobalInfo has been assigned.
 */
namespace PririNix.Welbelor.Models {
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using SytaTro;
    using PririNix.Welbelor.Helpers;
    /// <summary>
    /// All XPath paths here are unprefixed, so they match only elements and attributes that are in
    /// no namespace.
    /// </summary>
    public class MHotelReservation : MBaseModel {
        /// <summary>
        /// One ResGuest entry: its RPH attribute plus the profiles listed under it, kept in
        /// document order.
        /// </summary>
        public class MResGuest            {
            public string ResGuestRPH    {
                get ; set ; } = "" ;
            /// <summary>
            /// Filled by the reservation's ProfileInfo method, so every profile here points back to
            /// the reservation that parsed it.
            /// </summary>
            public List < MProfileInfo > Profiles    {
                get ; set ; } = new List < MProfileInfo > ( ) ; 
        }
        public class MHotelReservationID        {
            public string ResIDValue    {
                get ; set ; } = "" ;
            public string ResIDType    {
                get ; set ; } = "" ;
            public string ResIDSource    {
                get ; set ; } = "" ;
            public string ResIDSourceContext    {
                get ; set ; } = "" ;
        }
        /// <summary>
        /// ExpireDate starts at DateTime.MinValue, but the parser always overwrites it with the
        /// result of reading the "yyyy-MM" ExpireDate attribute.
        /// </summary>
        public class MPaymentCard        {
            public string CardCode    {
                get ; set ; } = "" ;
            public DateTime ExpireDate    {
                get ; set ; } = DateTime.MinValue ;
            public string CardHolderName    {
                get ; set ; } = "" ;
            public string CardNumber    {
                get ; set ; } = "" ;
        }
        public class MGuaranteeAccepted        {
            public string GuaranteeTypeCode    {
                get ; set ; } = "" ;
            public MPaymentCard PaymentCard    {
                get ; set ; }
        }
        /// <summary>
        /// GuaranteesAccepted has a private setter, so outside code can add to the list but cannot
        /// replace it.
        /// </summary>
        public class MGuarantee        {
            public string GuaranteeType    {
                get ; set ; } = "" ;
            public List < MGuaranteeAccepted > GuaranteesAccepted    {
                get ;
                private set ; } = new List < MGuaranteeAccepted > ( ) ;
        }
        /// <summary>
        /// Guarantee is a public field that stays null when the ResGlobalInfo element has no
        /// Guarantee child.
        /// </summary>
        public class MResGlobalInfo        {
            public MGuarantee Guarantee;
            public DateTime Start    {
                get ; set ; }
            public DateTime End    {
                get ; set ; }
            public string Comment    {
                get ; set ; }
            public double TotalAmountAfterTaxes    {
                get ; set ; }
            /// <summary>
            /// Recomputed from the double on every read, so it always matches the current
            /// TotalAmountAfterTaxes.
            /// </summary>
            public string TotalAmountAfterTaxesFormated    {
                get {
                    return TotalAmountAfterTaxes.ToEnString ( ) ; } }
            public double TotalCommissionsAmount    {
                get ; set ; }
            public string TotalCommissionsAmountFormated    {
                get {
                    return TotalCommissionsAmount.ToEnString ( ) ; } }
            public List < MProfileInfo > Profiles    {
                get ; set ; } = new List < MProfileInfo > ( ) ; 
            public List < MHotelReservationID > HotelReservationIDs    {
                get ; set ; } = new List < MHotelReservationID > ( ) ; 
        }
        public class MUniqueID        {
            public string ID    {
                get ; set ; } = "" ;
            public string Type    {
                get ; set ; } = "" ;
        }
        public class MProfileCustomer        {
            public string Gender    {
                get ; set ; } = "" ;
            public string GivenName    {
                get ; set ; } = "" ;
            public string Surname    {
                get ; set ; } = "" ;
            public string Email    {
                get ; set ; } = "" ;
            public string Phone    {
                get ; set ; } = "" ;
            public string AddressLine    {
                get ; set ; } = "" ;
            public string CityName    {
                get ; set ; } = "" ;
            public string CountryName    {
                get ; set ; } = "" ;
            public string PostalCode    {
                get ; set ; } = "" ;
        }
        public class MProfileInfo        {
            /// <summary>
            /// Back-reference used only by LinkedProfileCustomer to reach the reservation's
            /// global-info profiles.
            /// </summary>
            MHotelReservation owner;
            public MUniqueID UniqueID    {
                get ;
                private set ; } = new MUniqueID ( ) ;
            public string ProfileType    {
                get ; set ; } = "" ;
            public MProfileCustomer Customer    {
                get ; set ; }
            public MProfileInfo ( MHotelReservation owner ) {
                this.owner = owner ; }
            /// <summary>
            /// Searches the owner's global-info profiles for the first one whose UniqueID.ID equals
            /// this profile's ID, and returns this profile itself when ResGlobalInfo is null or
            /// nothing matches. A guest profile with ID "C7" resolves to the global-info profile
            /// with ID "C7". A global-info profile resolves to itself or to an earlier duplicate.
            /// Because ResGlobalInfo is assigned only at the end of its parse step, a read made
            /// during construction returns this.
            /// </summary>
            public MProfileInfo LinkedProfileCustomer    {
                get {
                    var id = UniqueID?.ID ?? WelbelorHelper.GenerateUniqueID ( ) ;
                    // The "?" placeholder of a profile with no UniqueID element matches no other
                    // profile.
                    return owner.ResGlobalInfo?.Profiles.Find ( x => id != "?" && ( x.UniqueID?.ID ?? WelbelorHelper.GenerateUniqueID ( ) ) == id ) ?? this ; } }
        }

        /// <summary>
        /// Parses in this order so RoomStays, guests, global info and services are filled; a
        /// missing ResStatus attribute is read as "".
        /// </summary>
        public MHotelReservation ( XmlElement nodeReservation ) : this ( ) {
            ResStatus = ( nodeReservation.Attributes [ "ResStatus" ]?.Value ?? "" ).ToElratecResStatus ( ) ;
            // A missing UniqueID element or ID attribute yields "?".
            UniqueId = nodeReservation.SelectSingleNode ( "UniqueID" )?.Attributes [ "ID" ]?.Value ?? "?" ;
            // Each RoomStays/RoomStay element becomes one MRoomStay, in document order; all
            // parsing of a stay is left to MRoomStay.
            nodeReservation.FindChilds ( "RoomStays/RoomStay" , node => {
                RoomStays.Add ( new MRoomStay ( node ) ) ;
            } ) ;
            // A missing CreateDateTime attribute passes "?" to the parser with the full
            // date-and-time format instead of an empty string.
            CreateDateTime = ( nodeReservation.Attributes [ "CreateDateTime" ]?.Value??"?" ).StrToDateTimeDef ( "yyyy-MM-ddTHH:mm:ss" ) ;
            // Guests are parsed before ResGlobalInfo exists, so their profiles can only be linked
            // to global-info profiles after the constructor has finished.
            nodeReservation.FindChilds ( "ResGuests/ResGuest" , node => {
                MResGuest m = new MResGuest ( ) ;
                m.ResGuestRPH = node.Attributes [ "ResGuestRPH" ]?.Value ?? "" ;
                node.FindChilds ( "Profiles/ProfileInfo" , nodeProfileInfo => {
                    m.Profiles.Add ( ProfileInfo ( nodeProfileInfo ) ) ;
                } ) ;
                ResGuests.Add ( m ) ;
            } ) ;
            // ResGlobalInfo is assigned only inside this callback, so a reservation without a
            // ResGlobalInfo element keeps it null.
            nodeReservation.FindChild ( "ResGlobalInfo" , nodeResGlobalInfo => {
                MResGlobalInfo resGI = new MResGlobalInfo ( ) ;
                // SelectSingleNode takes only the first matching comment text; further comments
                // are ignored, and a missing one gives "".
                resGI.Comment = nodeResGlobalInfo.SelectSingleNode ( "Comments/Comment/Text" )?.InnerText??"" ;
                var ts = nodeResGlobalInfo.SelectSingleNode ( "TimeSpan" ) ;
                resGI.Start = ( ts?.Attributes [ "Start" ]?.Value ?? "" ).StrToDateTimeDef ( "yyyy-MM-dd" ) ;
                resGI.End = ( ts?.Attributes [ "End" ]?.Value ?? "" ).StrToDateTimeDef ( "yyyy-MM-dd" ) ;
                // Reading an attribute node's InnerText returns the attribute value; when
                // DecimalPlaces is missing, "" is passed with 2 as the other argument.
                var decTAAmt = ( nodeResGlobalInfo.SelectSingleNode ( "Total/@DecimalPlaces" )?.InnerText ?? "" ).StrToIntDef ( 2 ) ;
                resGI.TotalAmountAfterTaxes = ( nodeResGlobalInfo.SelectSingleNode ( "Total/@AmountAfterTax" )?.InnerText ?? "" ).StrToDoubleDecimalPlacesDef ( decTAAmt ) ;
                // The commission amount and its decimal places are read the same way as the total,
                // from the TotalCommissions/CommissionPayableAmount element.
                var decCommissionsAmount = ( nodeResGlobalInfo.SelectSingleNode ( "TotalCommissions/CommissionPayableAmount/@DecimalPlaces" )?.InnerText ?? "" ).StrToIntDef ( 2 ) ;
                resGI.TotalCommissionsAmount = ( nodeResGlobalInfo.SelectSingleNode ( "TotalCommissions/CommissionPayableAmount/@Amount" )?.InnerText ?? "" ).StrToDoubleDecimalPlacesDef ( decCommissionsAmount ) ;
                nodeResGlobalInfo.FindChilds ( "Profiles/ProfileInfo" , node => {
                    resGI.Profiles.Add ( ProfileInfo ( node ) ) ;
                } ) ;
                // Every HotelReservationID is kept, including the one that later supplies the
                // requestor fields, with "" for any missing attribute.
                nodeResGlobalInfo.FindChilds ( "HotelReservationIDs/HotelReservationID" , node => {
                    MHotelReservationID hotelReservationID = new MHotelReservationID ( ) ;
                    hotelReservationID.ResIDValue = node.Attributes [ "ResID_Value" ]?.Value ?? "" ;
                    hotelReservationID.ResIDSource = node.Attributes [ "ResID_Source" ]?.Value ?? "" ;
                    hotelReservationID.ResIDType = node.Attributes [ "ResID_Type" ]?.Value ?? "" ;
                    hotelReservationID.ResIDSourceContext = node.Attributes [ "ResID_SourceContext" ]?.Value ?? "" ;
                    resGI.HotelReservationIDs.Add ( hotelReservationID ) ;
                } ) ;
                // Requestor fields are reset only when ResGlobalInfo exists; otherwise they keep
                // the property defaults, which leave RequestorIDCompany empty instead of
                // "Welbelor".
                RequestorID = "" ;
                RequestorIDType = "" ;
                RequestorIDCompany = "Welbelor" ;
                // Only the first HotelReservationID carrying a ResID_SourceContext attribute
                // supplies the requestor; without one the "Welbelor" default stays.
                nodeResGlobalInfo.FindChild ( "HotelReservationIDs/HotelReservationID[@ResID_SourceContext]" , node => {
                    // Requestor values are copied from ResID_Source, ResID_Type and
                    // ResID_SourceContext on that matched element.
                    this.RequestorID = node.Attributes [ "ResID_Source" ]?.Value ?? "" ;
                    this.RequestorIDType = node.Attributes [ "ResID_Type" ]?.Value ?? "" ;
                    this.RequestorIDCompany = node.Attributes [ "ResID_SourceContext" ]?.Value ?? "" ;
                } ) ;
                // Guarantee is created only when the element exists; each GuaranteeAccepted is
                // appended in document order.
                nodeResGlobalInfo.FindChild ( "Guarantee" , nodeGuarantee => {
                    resGI.Guarantee = new MGuarantee ( ) ;
                    resGI.Guarantee.GuaranteeType = nodeGuarantee.Attributes [ "GuaranteeType" ]?.Value ?? "" ;
                    nodeGuarantee.FindChilds ( "GuaranteesAccepted/GuaranteeAccepted" , nodeGuaranteeAccepted => {
                        MGuaranteeAccepted gaccepted = new MGuaranteeAccepted ( ) ;
                        gaccepted.GuaranteeTypeCode = nodeGuaranteeAccepted.Attributes [ "GuaranteeTypeCode" ]?.Value ?? "" ;
                        // PaymentCard stays null on a GuaranteeAccepted that has no PaymentCard
                        // child.
                        nodeGuaranteeAccepted.FindChild ( "PaymentCard" , node => {
                            MPaymentCard paymentCard = new MPaymentCard ( ) ;
                            paymentCard.CardCode = node.Attributes [ "CardCode" ]?.Value ?? "" ;
                            // The expiry is parsed with a year-month format only, so no day is
                            // read from the attribute.
                            paymentCard.ExpireDate = ( node.Attributes [ "ExpireDate" ]?.Value ?? "" ).StrToDateTimeDef ( "yyyy-MM" ) ;
                            paymentCard.CardHolderName = node.SelectSingleNode ( "CardHolderName" )?.InnerText ?? "" ;
                            // The card number is read only from a PlainText child; a number given
                            // in any other child form leaves "".
                            paymentCard.CardNumber = node.SelectSingleNode ( "CardNumber/PlainText" )?.InnerText ?? "" ;
                            gaccepted.PaymentCard = paymentCard ;
                        } ) ;
                        resGI.Guarantee.GuaranteesAccepted.Add ( gaccepted ) ;
                    } ) ;
                } ) ;
                // Assigning only after all children are parsed means LinkedProfileCustomer and
                // AckReservationID never see a partly filled global info.
                ResGlobalInfo = resGI ;
            } ) ;
            // Services are parsed last; each Services/Service element becomes one MResaService.
            nodeReservation.FindChilds ( "Services/Service" , node => {
                Services.Add ( new MResaService ( node ) ) ;
            } ) ;
        }
        /// <summary>
        /// Public, so other code can build profiles tied to this reservation. A missing UniqueID
        /// element gives "?" for both ID and Type, and a missing Profile element gives ProfileType
        /// "?".
        /// </summary>
        public MProfileInfo ProfileInfo ( XmlElement profileInfo ) {
            MProfileInfo profile = new MProfileInfo ( this ) ;
            // The "?." after Attributes allows a UniqueID element with no ID attribute here, as
            // in the reservation-level UniqueID read.
            profile.UniqueID.ID = profileInfo.SelectSingleNode ( "UniqueID" )?.Attributes [ "ID" ]?.Value ?? "?" ;
            profile.UniqueID.Type = profileInfo.SelectSingleNode ( "UniqueID" )?.Attributes [ "Type" ]?.Value ?? "?" ;
            profile.ProfileType = profileInfo.SelectSingleNode ( "Profile" )?.Attributes [ "ProfileType" ]?.Value ?? "?" ;
            // Customer is created only when a Profile/Customer element exists, so it is null
            // otherwise and callers must check before reading it.
            if ( profileInfo.SelectSingleNode ( "Profile/Customer" ) != null ) {
                profile.Customer = new MProfileCustomer ( ) ;
                profile.Customer.Surname = profileInfo.SelectSingleNode ( "Profile/Customer/PersonName/Surname" )?.InnerText ?? "" ;
                profile.Customer.GivenName = profileInfo.SelectSingleNode ( "Profile/Customer/PersonName/GivenName" )?.InnerText ?? "" ;
                // Gender and phone number are attributes, read through the attribute node's
                // InnerText.
                profile.Customer.Gender = profileInfo.SelectSingleNode ( "Profile/Customer/@Gender" )?.InnerText ?? "" ;
                profile.Customer.Phone = profileInfo.SelectSingleNode ( "Profile/Customer/Telephone/@PhoneNumber" )?.InnerText ?? "" ;
                profile.Customer.Email = profileInfo.SelectSingleNode ( "Profile/Customer/Email" )?.InnerText ?? "" ;
                profile.Customer.AddressLine = profileInfo.SelectSingleNode ( "Profile/Customer/Address/AddressLine" )?.InnerText ?? "" ;
                profile.Customer.CityName = profileInfo.SelectSingleNode ( "Profile/Customer/Address/CityName" )?.InnerText ?? "" ;
                profile.Customer.CountryName = profileInfo.SelectSingleNode ( "Profile/Customer/Address/CountryName" )?.InnerText ?? "" ;
                profile.Customer.PostalCode = profileInfo.SelectSingleNode ( "Profile/Customer/Address/PostalCode" )?.InnerText ?? "" ;
            }
            return profile ;
        }

        /// <summary>
        /// Has no initializer, so it is null on a reservation built with the parameterless
        /// constructor; the parsing constructor sets it, using "?" when missing.
        /// </summary>
        public string UniqueId    {
            get ; set ; }

        public string RequestorID    {
            get ; set ; } = "" ;
        public string RequestorIDType    {
            get ; set ; } = "" ;
        public string RequestorIDCompany    {
            get ; set ; } = "" ;
        public string ResStatus    {
            get ; set ; } = "" ;
        public DateTime CreateDateTime    {
            get ; set ; }
        /// <summary>
        /// Null unless a ResGlobalInfo element was parsed; the private setter leaves the parsing
        /// constructor as the only writer.
        /// </summary>
        public MResGlobalInfo ResGlobalInfo    {
            get ;
            private set ; }
        public List < MRoomStay > RoomStays    {
            get ;
            private set ; }
        public List < MResGuest > ResGuests    {
            get ;
            private set ; }
        public List < MResaService > Services    {
            get ;
            private set ; }
        /// <summary>
        /// Returns the first global-info HotelReservationID whose ResIDValue equals UniqueId, or
        /// null when there is no global info or no match. UniqueID ID="R1" with a
        /// HotelReservationID ResID_Value="R1" yields that entry.
        /// </summary>
        public MHotelReservationID AckReservationID    {
            get {
                return ResGlobalInfo?.HotelReservationIDs.Find ( x => x.ResIDValue == UniqueId ) ; } }
        /// <summary>
        /// The parsing constructor chains here, so all three lists exist before any element is
        /// added; ResGlobalInfo is left null.
        /// </summary>
        public MHotelReservation ( ) {
            RoomStays = new List < MRoomStay > ( ) ;
            Services = new List < MResaService > ( ) ;
            ResGuests = new List < MResGuest > ( ) ; 
        }
    }
}
