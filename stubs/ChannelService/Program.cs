// Stand-in for the booking channel's OTA XML API, which cannot be reached from here. It serves one
// hotel from a data folder, with only what PririNix's CommunicationService sends and reads:
//   hotel.xml   the hotel (code, name, currency, partner id, login, password, room types)
//   bookings/   one HotelReservation element a file, served by OTA_ReadRQ until acknowledged
//   received/   what it accepted: notifications, acknowledgements and the acknowledged bookings
// Usage: mono ChannelService.exe PORT DATAFOLDER   (listens on http://127.0.0.1:PORT/)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace ChannelService
{
    static class Program
    {
        static string data;
        static XmlElement hotel;

        static void Main(string[] args)
        {
            data = Path.GetFullPath(args[1]);
            var hotelDoc = new XmlDocument();
            hotelDoc.Load(Path.Combine(data, "hotel.xml"));
            hotel = hotelDoc.DocumentElement;
            Directory.CreateDirectory(Path.Combine(data, "bookings"));
            Directory.CreateDirectory(Path.Combine(data, "received"));

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{args[0]}/");
            listener.Start();
            Console.WriteLine($"Listening on http://127.0.0.1:{args[0]}/");
            while (true)
            {
                var context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string answer;
                try
                {
                    answer = Answer(context.Request.Headers["WhiteLabelID"], body);
                }
                catch (XmlException e)
                {
                    answer = Error("450", "Unable to process: " + e.Message);
                }
                Console.WriteLine(answer.Split('\n')[0]);
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string Answer(string partner, string body)
        {
            // Some requests declare UTF-16 and come as UTF-8: the text is parsed without its declaration.
            var doc = new XmlDocument();
            doc.LoadXml(body.StartsWith("<?xml") ? body.Substring(body.IndexOf("?>") + 2) : body);
            string root = doc.DocumentElement.LocalName;
            Console.WriteLine("< " + root);

            XmlElement requestor = Find(doc, "RequestorID").FirstOrDefault();
            if (partner != hotel.GetAttribute("PartnerID") || requestor == null
                || requestor.GetAttribute("ID") != hotel.GetAttribute("Login")
                || requestor.GetAttribute("MessagePassword") != hotel.GetAttribute("Password"))
                return Error("497", "Authorization error");
            if (doc.SelectNodes("//@HotelCode").Cast<XmlAttribute>().Any(a => a.Value != hotel.GetAttribute("Code")))
                return Error("392", "Invalid hotel code");

            switch (root)
            {
                case "OTA_HotelDescriptiveInfoRQ":
                    var rooms = hotel.SelectNodes("Room").Cast<XmlElement>().Select(room =>
                        $"<GuestRoom><TypeRoom Name=\"{Escape(room.GetAttribute("Name"))}\" RoomTypeCode=\"{Escape(room.GetAttribute("Code"))}\"/></GuestRoom>");
                    return Success(root, $"<HotelDescriptiveContents><HotelDescriptiveContent HotelName=\"{Escape(hotel.GetAttribute("Name"))}\""
                        + $" HotelCode=\"{Escape(hotel.GetAttribute("Code"))}\" CurrencyCode=\"{Escape(hotel.GetAttribute("Currency"))}\">"
                        + $"<FacilityInfo><GuestRooms>{string.Concat(rooms)}</GuestRooms></FacilityInfo></HotelDescriptiveContent></HotelDescriptiveContents>");

                case "OTA_HotelRateAmountNotifRQ":
                case "OTA_HotelInvCountNotifRQ":
                case "OTA_HotelBookingRuleNotifRQ":
                    Keep(root, doc);
                    return Success(root, "");

                case "OTA_ReadRQ":
                    var bookings = Directory.GetFiles(Path.Combine(data, "bookings"), "*.xml").OrderBy(f => f)
                        .Select(f => LoadElement(f).OuterXml);
                    return $"<OTA_ResRetrieveRS Version=\"1.0\"><Success/><ReservationsList>{string.Concat(bookings)}</ReservationsList></OTA_ResRetrieveRS>";

                case "OTA_HotelResModifyRQ":
                    string id = Find(doc, "HotelReservationID").FirstOrDefault()?.GetAttribute("ResID_Value");
                    string booking = Directory.GetFiles(Path.Combine(data, "bookings"), "*.xml")
                        .FirstOrDefault(f => (LoadElement(f).SelectSingleNode("UniqueID/@ID")?.Value ?? "") == id);
                    if (booking == null)
                        return Error("245", $"Unknown booking <{id}>");
                    Keep(root, doc);
                    File.Move(booking, Path.Combine(data, "received", "acknowledged-" + Path.GetFileName(booking)));
                    return Success(root, "");

                default:
                    return Error("450", $"Unable to process <{root}>");
            }
        }

        static XmlElement[] Find(XmlDocument doc, string localName) =>
            doc.SelectNodes($"//*[local-name()='{localName}']").Cast<XmlElement>().ToArray();

        static XmlElement LoadElement(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            return doc.DocumentElement;
        }

        static void Keep(string root, XmlDocument doc)
        {
            string received = Path.Combine(data, "received");
            int n = Directory.GetFiles(received, root + "-*.xml").Length;
            while (File.Exists(Path.Combine(received, $"{root}-{n}.xml"))) n++;
            doc.Save(Path.Combine(received, $"{root}-{n}.xml"));
        }

        static string Success(string root, string content)
        {
            string rs = root.Substring(0, root.Length - 2) + "RS";
            return $"<{rs} Version=\"1.0\"><Success/>{content}</{rs}>";
        }

        static string Error(string code, string text) =>
            $"<Errors><Error Code=\"{code}\">{Escape(text)}</Error></Errors>";

        static string Escape(string text) => System.Security.SecurityElement.Escape(text);
    }
}
