using log4net;
using System;
using System.IO;
using System.Xml;

namespace SytaTro
{
    /// <summary>
    /// Extension classe xml
    /// </summary>
    public static class XmlDocumentExtension
    {
        /// <summary>
        /// Extension helpers on XmlDocument, XmlNode and XDocument for reading values and saving
        /// files.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(XmlDocumentExtension));

        /// <summary>
        /// Sauvegarde de fichier xml en UTF8 unix
        /// </summary>
        /// <param name="document"></param>
        /// <param name="filename"></param>
        public static void UnixSave(this XmlDocument document, string filename)
        {
            string xmlAsString = document.OuterXml;

            // Line endings become LF only. The text is then written by File.WriteAllText, which
            // uses UTF-8 without a BOM.
            xmlAsString = xmlAsString.Replace("\r\n", "\n");
            // Removes the space before a self-closing "/>". This also changes any " />" that
            // appears inside text content.
            xmlAsString = xmlAsString.Replace(" />", "/>");

            File.WriteAllText(filename, xmlAsString);
        }
        /// <summary>
        /// Attribut XmlNode value extension
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string AttributeValue(this XmlNode node, string name, string defaultValue = null)
        {
            XmlAttribute attribute = node.Attributes[name];
            if (attribute != null)
            {
                return attribute.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// An existing but empty node gives its empty text rather than defaultValue.
        /// </summary>
        public static string XPathStringValue(this XmlNode node, string xpath, XmlNamespaceManager nsmgr, string defaultValue = null)
        {
            XmlNode childNode = node.SelectSingleNode(xpath, nsmgr);
            if (childNode != null)
            {
                return childNode.InnerText ?? defaultValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// Falls back to defaultValue when the node is missing or its text does not parse as an
        /// int.
        /// </summary>
        public static int XPathIntValue(this XmlNode node, string xpath, XmlNamespaceManager nsmgr, int defaultValue = 0)
        {
            XmlNode childNode = node.SelectSingleNode(xpath, nsmgr);
            if (childNode != null && int.TryParse(childNode.InnerText, out int i))
            {
                return i;
            }

            return defaultValue;
        }

        /// <summary>
        /// Add extension method for XDocument.
        /// Using XContainer.ToString(SaveOptions.DisableFormatting) will lose declaration tag in output
        /// so make an extension method that uses XDocument.Declaration.ToString() in front of ToString call
        /// </summary>
        /// <param name="xdoc">document</param>
        /// <param name="options">SaveOptions, optional</param>
        /// <returns>XML string</returns>
        public static string ToXmlString(this System.Xml.Linq.XDocument xdoc, System.Xml.Linq.SaveOptions options = System.Xml.Linq.SaveOptions.None)
        {
            // If save options does not contain DisableFormatting, add NewLine, otherwise append empty string
            string lineSeparator = (options & System.Xml.Linq.SaveOptions.DisableFormatting) == System.Xml.Linq.SaveOptions.DisableFormatting
                ? string.Empty
                : Environment.NewLine;

            // Check if Declaration is null and return document with tabs
            if (xdoc.Declaration != null)
            {
                // ToString drops the declaration, so it is put back in front. With
                // DisableFormatting there is no separator between them.
                return xdoc.Declaration.ToString() + lineSeparator + xdoc.ToString(options);
            }

            // return document with tabs
            return xdoc.ToString(options);
        }

        // sauvegarde avec indentation tab + entête + SE_2.2 argument par défaut pour encodage ? 
        // voir https://docs.microsoft.com/en-us/dotnet/standard/net-framework-4-through-4.5-and-up/security-updates-and-improvements
        // https://stackoverflow.com/questions/1939946/xmlwriter-overrides-the-encoding-set-in-xmlwritersettings
        public static void SavePrettify(this XmlDocument doc, string filename)
        {
            // Tab indentation with the declaration kept. The using block disposes the writer, so
            // the file is flushed and closed before returning.
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Async = false;
            writerSettings.OmitXmlDeclaration = false;
            writerSettings.Indent = true;
            writerSettings.IndentChars = "\t";
            using (XmlWriter xmlWriter = XmlWriter.Create(filename, writerSettings))
            {
                doc.Save(xmlWriter);
            }
        }
    }
}
