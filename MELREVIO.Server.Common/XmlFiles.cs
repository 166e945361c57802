using System.Xml;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// 程序目录下的 XML 设置文件（DATA\LinkHotel.xml、ThirdMember.xml 等）
    /// </summary>
    public class XmlFiles : XmlDocument
    {
        public XmlFiles(string fileName)
        {
            XmlResolver = null;
            Load(fileName);
        }

        /// <summary>
        /// 按 XPath 取节点的文本，无此节点时为 ""
        /// </summary>
        public string GetNodeValue(string xpath)
        {
            XmlNode node = SelectSingleNode(xpath);
            return node == null ? "" : node.InnerText;
        }
    }
}
