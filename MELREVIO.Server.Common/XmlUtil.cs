/*
 * Parses an XML string into an XmlDocument with XmlResolver cleared, so external references in the
 * text are not resolved.
 */
using System.Xml;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// XML 文本解析
    /// </summary>
    public static class XmlUtil
    {
        public static XmlDocument GetDoc(string xml)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);
            return doc;
        }
    }
}
