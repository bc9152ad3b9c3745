/*
 * Numbers versions explicitly from 1; None is zero and means unset.
 */
using System.Xml.XPath;

namespace SytaTro
{
    public enum OTAVer
    {
        None = 0,
        v2001 = 1,
        v2006 = 2,
        v2008 = 3
    }
}
