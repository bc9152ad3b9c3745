/*
 * Maps OTA version values to the namespace strings used as the root element's xmlns, and back. An
 * unknown version maps to an empty string, and an unknown or absent namespace maps to OTAVer.None.
 */
using System.Xml;

namespace SytaTro
{
    public class OTAHelper
    {
        public static string XmlNamespace(OTAVer version)
        {
            switch (version)
            {
                case OTAVer.v2001: return "http://www.opentravel.org/OTA";
                case OTAVer.v2006: return "http://www.opentravel.org/OTA/2006/01";
                case OTAVer.v2008: return "http://www.opentravel.org/OTA/2008/01";
                default: return "";
            }
        }
    }

    public static class OTAHelperExtension
    {
        /// <summary>
        /// Forwards to OTAHelper so the mapping can be called on an enum value directly.
        /// </summary>
        public static string XmlNamespace(this OTAVer version)
        {
            return OTAHelper.XmlNamespace(version);
        }

        /// <summary>
        /// Reads only a default namespace declaration, held as an attribute named xmlns on the root
        /// element, so a prefixed declaration is not seen. A null document, missing root, missing
        /// attribute or any other value gives None.
        /// </summary>
        public static OTAVer DetectOTAVersion(this XmlDocument doc)
        {
            if (doc != null)
            {
                if (doc.DocumentElement != null)
                {
                    XmlAttribute attr = doc.DocumentElement.Attributes["xmlns"];
                    if (attr != null)
                    {
                        switch (attr.Value)
                        {
                            case "http://www.opentravel.org/OTA":
                                return OTAVer.v2001;
                            case "http://www.opentravel.org/OTA/2006/01":
                                return OTAVer.v2006;
                            case "http://www.opentravel.org/OTA/2008/01":
                                return OTAVer.v2008;
                        }
                    }
                }
            }
            return OTAVer.None;
        }
    }

}
