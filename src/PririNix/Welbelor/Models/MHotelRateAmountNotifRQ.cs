/*
 * Parses a received OTA_HotelRateAmountNotifRQ document into a model holding its echo token,
 * timestamp and one MRateAmountMessage per RateAmountMessage element. It starts from the
 * configuration defaults of MBaseModel.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SytaTro;
using PririNix.Welbelor.Templates;

namespace PririNix.Welbelor.Models
{
    public class MHotelRateAmountNotifRQ : MBaseModel
    {
        public List<MRateAmountMessage> RateAmountMessages { get; private set; }

        public MHotelRateAmountNotifRQ()
        {
            RateAmountMessages = new List<MRateAmountMessage>();
        }

        public MHotelRateAmountNotifRQ(XmlDocument doc):this()
        {
            DateTime tmp;
            OTAVer ver = doc.DetectOTAVersion();
            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            // Prefix x is bound to the namespace of the detected OTA version, so every XPath below
            // must use it.
            manager.AddNamespace("x", OTAHelperExtension.XmlNamespace(ver));

            XmlNode root =  doc.SelectSingleNode(@"x:OTA_HotelRateAmountNotifRQ", manager);
            if (root != null)
            {             
                // An unparseable or missing TimeStamp keeps the construction time, and a missing
                // EchoToken keeps the generated token.
                if (DateTime.TryParseExact(root.Attributes["TimeStamp"]?.Value ?? "", "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out tmp))
                {
                    TimeStamp = tmp;
                }
                EchoToken = root.Attributes["EchoToken"]?.Value ?? EchoToken;
            }

            // The search starts from the document rather than from root, so it also yields nothing
            // when the root element is absent.
            var rateAmountMessagesNode = doc.SelectSingleNode("x:OTA_HotelRateAmountNotifRQ/x:RateAmountMessages", manager);
            if (rateAmountMessagesNode != null)
            {
                var nodesRateAmountMessage = rateAmountMessagesNode.SelectNodes("x:RateAmountMessage", manager);
                if (nodesRateAmountMessage != null)
                {
                    foreach (XmlNode n in nodesRateAmountMessage)
                    {
                        this.RateAmountMessages.Add(new MRateAmountMessage(n as XmlElement));
                    }
                }
            }
        }
    }
}
