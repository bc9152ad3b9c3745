/*
 * Parses an OTA_ResRetrieveRS response into a list of MHotelReservation objects, each stamped with
 * the response's echo token and timestamp.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using PririNix.Welbelor.Models;

namespace PririNix.Welbelor.Models
{
    public class MResRetrieveRS : MBaseModel
    {
         public List<MHotelReservation> HotelReservations;

        public MResRetrieveRS()
        {
            this.HotelReservations = new List<MHotelReservation>();
        }

        public MResRetrieveRS(XmlDocument doc):this()
        {
            //attributs
            var nodeResponse = doc.SelectSingleNode("OTA_ResRetrieveRS");
            // No namespace manager is used, so these unprefixed paths match only elements without
            // a namespace; otherwise nothing is read and the list stays empty.
            if (nodeResponse != null)
            {
                // Unlike the request parsers, a missing EchoToken replaces the generated token
                // with an empty string.
                EchoToken = nodeResponse.Attributes["EchoToken"]?.Value ?? "";
                DateTime tmp;
                if (DateTime.TryParseExact(nodeResponse.Attributes["TimeStamp"]?.Value ?? "", "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out tmp))
                {
                    this.TimeStamp = tmp;
                }
            }

            var nodesResa = doc.SelectNodes("OTA_ResRetrieveRS/ReservationsList/HotelReservation");
            if (nodesResa != null)
            {
                foreach (var n in nodesResa)
                {
                    var res = new MHotelReservation((XmlElement)n);
                    // The header values are read above, before this loop, so each reservation
                    // receives the response's token and time.
                    res.EchoToken = this.EchoToken;
                    res.TimeStamp=this.TimeStamp;
                    this.HotelReservations.Add(res);
                }
            }
        }
    }
}
