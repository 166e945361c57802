/*
 * Reads XML settings files made of add key/value elements. Load normalises separators and resolves
 * relative paths against the program directory, and GetKeyValueByXmlDoc collects every element
 * that carries a key attribute into a Hashtable.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace MELREVIO.Server.Core.Common.Utils
{
    /// <summary>
    /// 配置文件读取：&lt;add key="…" value="…" /&gt; 形式的 XML 文件
    /// </summary>
    public static class ConfigUtil
    {
        /// <summary>
        /// 载入配置文件；相对路径按程序目录解析
        /// </summary>
        public static XmlDocument Load(string path)
        {
            // Where the separator is '/', backslashes become slashes and a doubled slash
            // collapses, e.g. "DATA\\LinkHotel.xml" becomes "DATA/LinkHotel.xml".
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/').Replace("//", "/");
            }
            if (!Path.IsPathRooted(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }
            var doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        /// <summary>
        /// 取出文件中所有 key/value 对
        /// </summary>
        public static Hashtable GetKeyValueByXmlDoc(XmlDocument doc)
        {
            var ht = new Hashtable();
            // This matches elements at any depth. A later duplicate key overwrites an earlier one,
            // and a missing value attribute gives an empty string.
            foreach (XmlElement el in doc.GetElementsByTagName("*"))
            {
                if (el.HasAttribute("key"))
                {
                    ht[el.GetAttribute("key")] = el.GetAttribute("value");
                }
            }
            return ht;
        }
    }
}
