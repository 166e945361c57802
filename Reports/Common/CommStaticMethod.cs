/*
 * Parses a query-style string such as "a=1&b=2" into a dictionary, using the text before each '='
 * as the key and the text after it as the value.
 */
using System.Collections.Generic;

namespace Reports.Common
{
    public static class CommStaticMethod
    {
        /// <summary>
        /// 超链接转到字典
        /// </summary>
        /// <param name="hyperLink"></param>
        /// <returns></returns>
        public static Dictionary<object, object> HyperLinkToDictionary(string hyperLink)
        {
            Dictionary<object, object> dicparam = new Dictionary<object, object>();
            //第一步：分割&符号
            string[] m = hyperLink.Split('&');
            foreach (var item in m)
            {
                //第二步：分割=符号
                string[] p = item.Split('=');
                // Add throws on a repeated key, and an item with no '=' has no p[1], so it throws.
                dicparam.Add(p[0], p[1]);
            }
            return dicparam;
        }
    }
}
