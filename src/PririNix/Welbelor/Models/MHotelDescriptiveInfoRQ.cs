/*
 * Defines the shared header of OTA messages and two request models that inherit it. MBaseModel
 * fills the hotel code and credentials from the EbXML configuration, plus a fresh echo token and
 * the local time, at construction. MHotelInvCountNotifRQ can then overwrite the token and time
 * from a received OTA_HotelInvCountNotifRQ document and collect its inventory entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SytaTro;

namespace PririNix.Welbelor.Models
{
    public class MBaseModel
    {
        public string EchoToken { get; set; }
        public DateTime TimeStamp { get; set; }
        public string HotelCode { get; set; }
        public string ApiKey { get; set; }
        public string Password { get; set; }

        public MBaseModel()
        {
            HotelCode = LinkITConfig.Instance.EbXML.ToPartyid;
            TimeStamp = System.DateTime.Now;
            EchoToken = Helpers.WelbelorHelper.GenerateEchoToken();
            ApiKey = LinkITConfig.Instance.EbXML.Elratec_Login;
            Password = LinkITConfig.Instance.EbXML.Elratec_Password;
        }
    }
    public class MHotelDescriptiveInfoRQ: MBaseModel
    {
        public MHotelDescriptiveInfoRQ()
        {
        }
    }

    public class MHotelInvCountNotifRQ : MBaseModel
    {
        public List<MInventory> Inventories { get; private set; }

        public MHotelInvCountNotifRQ()
        {
            Inventories = new List<MInventory>();
        }

        public MHotelInvCountNotifRQ(XmlDocument doc): this()
        {
            DateTime tmp;

            OTAVer ver = doc.DetectOTAVersion();
            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            // Binding prefix x to the namespace of the detected OTA version lets the XPath below
            // match namespaced elements, which unprefixed steps would not match.
            manager.AddNamespace("x", OTAHelperExtension.XmlNamespace(ver));

            XmlNode root = doc.SelectSingleNode($@"x:OTA_HotelInvCountNotifRQ", manager);
            if (root != null)
            {
                EchoToken = root.Attributes["EchoToken"]?.Value ?? EchoToken;
                // The format must match exactly, so a value with fractional seconds or a zone
                // suffix fails and the constructor's local time is kept.
                if (DateTime.TryParseExact(root.Attributes["TimeStamp"]?.Value ?? "", "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out tmp))
                {
                    TimeStamp = tmp;
                }
            }
            // Only Inventory entries whose StatusApplicationControl has InvType='Type' are kept;
            // with no root or no Inventories element the list stays empty.
            var nodesInventory = root?.SelectSingleNode("x:Inventories", manager)?.SelectNodes("x:Inventory[x:StatusApplicationControl/@InvType='Type']", manager);
            if (nodesInventory != null)
            {
                foreach (var n in nodesInventory)
                {
                    MInventory inv = new MInventory(n as XmlElement);
                    this.Inventories.Add(inv);
                }
            }
        }
    }
}
