// Stand-in for iBATIS.NET DataMapper (not served): only the members this project calls.
// One statement of a sqlMap file and its dynamic SQL (#Property# parameters, $Property$ literals, dynamic/isXxx/iterate tags).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace IBatisNet.DataMapper
{
    internal class MappedStatement
    {
        private readonly XmlElement _element;
        private readonly Dictionary<string, XmlElement> _fragments;

        public MappedStatement(string ns, XmlElement element, Dictionary<string, XmlElement> fragments)
        {
            Namespace = ns;
            _element = element;
            _fragments = fragments;
            ResultMap = element.HasAttribute("resultMap") ? element.GetAttribute("resultMap") : null;
            ResultClass = element.GetAttribute("resultClass");
            foreach (XmlNode child in element.ChildNodes)
            {
                var key = child as XmlElement;
                if (key != null && key.LocalName == "selectKey")
                {
                    SelectKey = new MappedStatement(ns, key, fragments);
                    SelectKeyProperty = key.GetAttribute("property");
                    SelectKeyBefore = key.GetAttribute("type") == "pre";
                }
            }
        }

        public string Namespace { get; private set; }
        public string ResultMap { get; private set; }
        public string ResultClass { get; private set; }
        public MappedStatement SelectKey { get; private set; }
        public string SelectKeyProperty { get; private set; }
        public bool SelectKeyBefore { get; private set; }

        /// <summary>
        /// 生成 SQL：参数按顺序写入 parameters，SQL 中为 @p0、@p1…
        /// </summary>
        public string BuildSql(object param, List<object> parameters)
        {
            // Only inline #…# and $…$ markers are bound; a parameterMap attribute and ? markers
            // get no handling here, unlike iBATIS, which fills ? markers in order from the
            // parameter map.
            return RenderBody(_element, param, parameters, false, null).Trim();
        }

        private string RenderBody(XmlNode parent, object param, List<object> parameters, bool removeFirstPrepend, string[] iterate)
        {
            var sb = new StringBuilder();
            bool pending = removeFirstPrepend;
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlText || node is XmlCDataSection)
                {
                    string text = Substitute(node.Value, param, parameters, iterate);
                    if (text.Trim().Length > 0)
                    {
                        pending = false;
                    }
                    sb.Append(' ').Append(text);
                    continue;
                }
                var el = node as XmlElement;
                if (el == null || el.LocalName == "selectKey")
                {
                    continue;
                }
                string content = RenderElement(el, param, parameters, iterate);
                if (content.Trim().Length == 0)
                {
                    continue;
                }
                string prepend = el.GetAttribute("prepend");
                if (pending && prepend.Length > 0)
                {
                    prepend = "";
                    pending = false;
                }
                sb.Append(' ').Append(prepend).Append(' ').Append(content);
            }
            return sb.ToString();
        }

        private string RenderElement(XmlElement el, object param, List<object> parameters, string[] iterate)
        {
            string property = el.GetAttribute("property");
            bool removeFirst = el.GetAttribute("removeFirstPrepend") == "true";
            switch (el.LocalName)
            {
                case "include":
                    string refid = el.GetAttribute("refid");
                    XmlElement fragment;
                    if (!_fragments.TryGetValue(refid, out fragment) && !_fragments.TryGetValue(refid.Substring(refid.LastIndexOf('.') + 1), out fragment))
                    {
                        throw new DataMapperException("There is no sql fragment named " + refid + ".");
                    }
                    return RenderBody(fragment, param, parameters, false, iterate);
                case "dynamic":
                    return RenderBody(el, param, parameters, true, iterate);
                case "iterate":
                    return RenderIterate(el, param, parameters, iterate);
            }
            object value = property.Length == 0 ? param : ObjectProbe.GetValue(param, Indexed(property, iterate));
            bool ok;
            switch (el.LocalName)
            {
                case "isNull": ok = value == null; break;
                case "isNotNull": ok = value != null; break;
                case "isEmpty": ok = IsEmpty(value); break;
                case "isNotEmpty": ok = !IsEmpty(value); break;
                case "isParameterPresent": ok = param != null; break;
                case "isNotParameterPresent": ok = param == null; break;
                case "isPropertyAvailable": ok = ObjectProbe.HasMember(param, property); break;
                case "isNotPropertyAvailable": ok = !ObjectProbe.HasMember(param, property); break;
                case "isEqual": ok = Compare(value, el, param, iterate) == 0; break;
                case "isNotEqual": ok = Compare(value, el, param, iterate) != 0; break;
                case "isGreaterThan": ok = Compare(value, el, param, iterate) > 0; break;
                case "isGreaterEqual": ok = Compare(value, el, param, iterate) >= 0; break;
                case "isLessThan": ok = Compare(value, el, param, iterate) < 0; break;
                case "isLessEqual": ok = Compare(value, el, param, iterate) <= 0; break;
                default: throw new DataMapperException("Unknown sqlMap element <" + el.LocalName + ">.");
            }
            return ok ? RenderBody(el, param, parameters, removeFirst, iterate) : "";
        }

        private string RenderIterate(XmlElement el, object param, List<object> parameters, string[] iterate)
        {
            string property = el.GetAttribute("property");
            object value = property.Length == 0 ? param : ObjectProbe.GetValue(param, Indexed(property, iterate));
            var items = value as IEnumerable;
            if (items == null || value is string)
            {
                return "";
            }
            var parts = new List<string>();
            int i = 0;
            foreach (object item in items)
            {
                // "#Prop[]#" / "#[]#" inside the body stand for the current element
                string prefix = property.Length == 0 ? "" : Indexed(property, iterate);
                string part = RenderBody(el, param, parameters, false, new[] { prefix, i.ToString(CultureInfo.InvariantCulture) });
                if (part.Trim().Length > 0)
                {
                    parts.Add(part);
                }
                i++;
            }
            if (parts.Count == 0)
            {
                return "";
            }
            return el.GetAttribute("open") + string.Join(" " + el.GetAttribute("conjunction") + " ", parts) + el.GetAttribute("close");
        }

        private static string Indexed(string path, string[] iterate)
        {
            if (iterate == null || path.IndexOf("[]", StringComparison.Ordinal) < 0)
            {
                return path;
            }
            int at = path.IndexOf("[]", StringComparison.Ordinal);
            string head = path.Substring(0, at);
            // a path naming only "[]" or the iterated property refers to the iterated collection
            if (head.Length == 0 || head == iterate[0] || head.EndsWith("." + iterate[0], StringComparison.Ordinal))
            {
                head = iterate[0];
            }
            return head + "[" + iterate[1] + "]" + path.Substring(at + 2);
        }

        private static bool IsEmpty(object value)
        {
            if (value == null)
            {
                return true;
            }
            var s = value as string;
            if (s != null)
            {
                return s.Length == 0;
            }
            var c = value as ICollection;
            return c != null && c.Count == 0;
        }

        private static int Compare(object value, XmlElement el, object param, string[] iterate)
        {
            object other = el.HasAttribute("compareProperty")
                ? ObjectProbe.GetValue(param, Indexed(el.GetAttribute("compareProperty"), iterate))
                : el.GetAttribute("compareValue");
            if (value == null || other == null)
            {
                return value == null && other == null ? 0 : (value == null ? -1 : 1);
            }
            decimal a, b;
            if (decimal.TryParse(Convert.ToString(value is bool ? ((bool)value ? 1 : 0) : value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out a)
                && decimal.TryParse(Convert.ToString(other, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out b))
            {
                return a.CompareTo(b);
            }
            DateTime d1, d2;
            if (value is DateTime && DateTime.TryParse(Convert.ToString(other, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out d2))
            {
                d1 = (DateTime)value;
                return d1.CompareTo(d2);
            }
            return string.CompareOrdinal(Convert.ToString(value, CultureInfo.InvariantCulture), Convert.ToString(other, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// #Prop# → 参数 @pN；$Prop$ → 值原样写入；## 与 $$ 为字面的 # 与 $
        /// </summary>
        private static string Substitute(string text, object param, List<object> parameters, string[] iterate)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c != '#' && c != '$')
                {
                    sb.Append(c);
                    i++;
                    continue;
                }
                int end = text.IndexOf(c, i + 1);
                if (end < 0)
                {
                    sb.Append(text, i, text.Length - i);
                    break;
                }
                string name = text.Substring(i + 1, end - i - 1);
                i = end + 1;
                if (name.Length == 0)
                {
                    sb.Append(c);
                    continue;
                }
                // Inline options after ':' or ',' (type, dbType, null value) are cut off and only
                // the property path is kept, whereas iBATIS applies them to the parameter it
                // creates.
                int cut = name.IndexOfAny(new[] { ':', ',' });
                if (cut >= 0)
                {
                    name = name.Substring(0, cut);
                }
                object value = ObjectProbe.GetValue(param, Indexed(name.Trim(), iterate));
                if (c == '$')
                {
                    sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                else
                {
                    sb.Append("@p").Append(parameters.Count);
                    parameters.Add(value);
                }
            }
            return sb.ToString();
        }
    }
}
