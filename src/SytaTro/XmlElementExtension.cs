/*
 * Runs a callback on the element or elements that an XPath selects under a given element.
 * FindChild does nothing when nothing matches or the match is not an element, and FindChilds does
 * nothing for an empty list.
 */
using System;
using System.Xml;

namespace SytaTro
{
    public static class XmlElementExtension
    {
        public static void FindChild(this XmlElement rootNode, string xpath, Action<XmlElement> action)
        {
            if (rootNode.SelectSingleNode(xpath) is XmlElement child)
            {
                action(child);
            }
        }

        public static void FindChilds(this XmlElement rootNode, string xpath, Action<XmlElement> action)
        {
            XmlNodeList list = rootNode.SelectNodes(xpath);
            if (list != null)
            {
                foreach (XmlElement child in list)
                {
                    action(child);
                }
            }
        }
    }
}
