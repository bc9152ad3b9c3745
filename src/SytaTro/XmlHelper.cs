/*
 * Reads values from XML nodes by XPath, falling back to an empty string or a given default instead
 * of null. Also loads XML files that may lack a declaration, retrying once after repairing doubled
 * attribute quotes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using log4net;

namespace SytaTro
{
    public class XmlHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(XmlHelper));

        public static string SelectSingleTextNode(XmlNode rootNode, string xpath)
        {
            string rc = "";

            XmlNode node = rootNode.SelectSingleNode(xpath);
            if (node != null)
            {
                rc = node.InnerText ?? "";
            }

            return rc;
        }

        public static int SelectSingleIntNode(XmlNode rootNode, string xpath, int defaultValue)
        {
            // A missing node and text that is not an integer, such as "12a", both give
            // defaultValue.
            int rc = defaultValue;

            if (int.TryParse(SelectSingleTextNode(rootNode, xpath), out int i))
            {
                rc = i;
            }

            return rc;
        }

        public static string SelectSingleValueNode(XmlDocument doc, string xpath, XmlNamespaceManager nsmgr)
        {
            string rc = "";

            XmlNode node = doc.SelectSingleNode(xpath, nsmgr);
            if (node != null)
            {
                // Value is null for element nodes, so this returns text only for attribute or text
                // nodes; an element gives "".
                rc = node.Value ?? "";
            }

            return rc;
        }

        public static string RootElementLocalName(XmlDocument doc)
        {
            string rc = "";

            if (doc.DocumentElement != null)
            {
                rc = doc.DocumentElement.LocalName ?? "";
            }

            return rc;
        }

        public static XmlDocument LoadFileToXmlDocument(FileInfo fi)
        {
            string content = string.Empty;
            // The reader is opened only to look at the first line; an empty file gives "" and
            // takes the ISO-8859-1 path.
            using (StreamReader reader = new StreamReader(fi.FullName))
            {
                // A file whose first line starts with an XML declaration is read with the default
                // UTF-8 handling. Any other file is read as ISO-8859-1 with a UTF-8 declaration
                // put in front, so single-byte accented characters are decoded as Latin-1.
                if ((reader.ReadLine() ?? "").StartsWith("<?xml"))
                {
                    content = File.ReadAllText(fi.FullName);
                }
                else
                {
                    // problème d'encoding sinon
                    // https://stackoverflow.com/questions/472906/how-do-i-get-a-consistent-byte-representation-of-strings-in-c-sharp-without-manu
                    string source = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + "\n"
                        + File.ReadAllText(fi.FullName, Encoding.GetEncoding("iso-8859-1"));
                    Encoding iso88591Encoding = Encoding.GetEncoding("iso-8859-1");
                    Encoding utf8Encoding = Encoding.UTF8;
                    byte[] iso88591Bytes = iso88591Encoding.GetBytes(source);
                    byte[] utf8Bytes = Encoding.Convert(iso88591Encoding, utf8Encoding, iso88591Bytes);
                    content = utf8Encoding.GetString(utf8Bytes);
                }
            }

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(content);
            }
            catch (Exception e)
            {
                // fix corruption attribut
                log.ErrorFormat("Fichier Xml invalide: {0}\nTentative de réparation", e.Message);
                // Repairs a doubled closing quote after a numeric attribute value: Qty="12""
                // becomes Qty="12".
                Regex rx = new Regex("=\"(\\d*)\"\"",
                   RegexOptions.Compiled | RegexOptions.CultureInvariant);

                if (rx.IsMatch(content))
                {
                    string p = @"=""$1""";
                    content = rx.Replace(content, p);
                }

                // This second parse is not caught, so a file that is still invalid throws to the
                // caller.
                doc.LoadXml(content);
            }

            return doc;
        }
    }
}
