// Stand-in for iBATIS.NET DataMapper (not served): only the members this project calls.
// Reads and writes parameter-object members by name: "Prop", "Prop.Sub", "Prop[2]", "[2]"; dictionaries by key.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace IBatisNet.DataMapper
{
    internal static class ObjectProbe
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// 简单值（字符串、数字、日期…）作参数时，任何名字（如 #value#）都指参数本身
        /// </summary>
        public static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(TimeSpan) || type == typeof(byte[]);
        }

        public static object GetValue(object obj, string path)
        {
            if (obj == null)
            {
                return null;
            }
            if (IsSimple(obj.GetType()))
            {
                return obj;
            }
            object current = obj;
            foreach (string part in path.Split('.'))
            {
                string name = part;
                string index = null;
                int bracket = part.IndexOf('[');
                if (bracket >= 0)
                {
                    name = part.Substring(0, bracket);
                    index = part.Substring(bracket + 1, part.IndexOf(']') - bracket - 1);
                }
                if (name.Length > 0)
                {
                    current = Member(current, name);
                }
                if (index != null && current != null)
                {
                    current = Item(current, int.Parse(index, CultureInfo.InvariantCulture));
                }
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        private static object Item(object collection, int index)
        {
            var list = collection as IList;
            if (list != null)
            {
                return list[index];
            }
            int i = 0;
            foreach (object item in (IEnumerable)collection)
            {
                if (i++ == index)
                {
                    return item;
                }
            }
            return null;
        }

        private static object Member(object obj, string name)
        {
            var dict = obj as IDictionary;
            if (dict != null)
            {
                if (dict.Contains(name))
                {
                    return dict[name];
                }
                foreach (DictionaryEntry e in dict)
                {
                    if (string.Equals(Convert.ToString(e.Key, CultureInfo.InvariantCulture), name, StringComparison.OrdinalIgnoreCase))
                    {
                        return e.Value;
                    }
                }
                return null;
            }
            PropertyInfo p = Property(obj.GetType(), name);
            if (p != null)
            {
                return p.GetValue(obj, null);
            }
            FieldInfo f = Field(obj.GetType(), name);
            return f != null ? f.GetValue(obj) : null;
        }

        public static bool HasMember(object obj, string name)
        {
            if (obj == null)
            {
                return false;
            }
            var dict = obj as IDictionary;
            if (dict != null)
            {
                return dict.Contains(name);
            }
            return Property(obj.GetType(), name) != null || Field(obj.GetType(), name) != null;
        }

        public static void SetValue(object obj, string name, object value)
        {
            var dict = obj as IDictionary;
            if (dict != null)
            {
                dict[name] = value;
                return;
            }
            PropertyInfo p = Property(obj.GetType(), name);
            if (p != null && p.CanWrite)
            {
                p.SetValue(obj, ResultMapper.ConvertTo(value, p.PropertyType), null);
                return;
            }
            FieldInfo f = Field(obj.GetType(), name);
            if (f != null)
            {
                f.SetValue(obj, ResultMapper.ConvertTo(value, f.FieldType));
            }
        }

        private static PropertyInfo Property(Type type, string name)
        {
            PropertyInfo found = null;
            foreach (PropertyInfo p in type.GetProperties(Members))
            {
                if (p.GetIndexParameters().Length == 0 && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)
                    && (found == null || p.Name == name))
                {
                    found = p;
                }
            }
            return found;
        }

        private static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    if (string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(f.Name, "_" + name, StringComparison.OrdinalIgnoreCase))
                    {
                        return f;
                    }
                }
            }
            return null;
        }
    }
}
