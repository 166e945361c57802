// Stand-in for iBATIS.NET DataMapper (not served): only the members this project calls.
// Turns result rows into objects: dictionaries (Hashtable: column → value, null for NULL), simple values
// (first column), or entities (column → property by name, case and underscores ignored, else the _field).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace IBatisNet.DataMapper
{
    internal class ResultMapper
    {
        private readonly Type _type;
        private readonly bool _dictionary;
        private readonly bool _simple;
        private readonly string[] _names;
        private readonly MemberInfo[] _members;

        public ResultMapper(Type type, IDataReader reader, Dictionary<string, string> resultMap)
        {
            _type = type;
            _dictionary = typeof(IDictionary).IsAssignableFrom(type);
            _simple = type == typeof(object) || ObjectProbe.IsSimple(type);
            _names = new string[reader.FieldCount];
            _members = new MemberInfo[reader.FieldCount];
            var lookup = _dictionary || _simple ? null : Lookup(type);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                _names[i] = reader.GetName(i);
                if (lookup == null)
                {
                    continue;
                }
                string property;
                string name = resultMap != null && resultMap.TryGetValue(_names[i], out property) ? property : _names[i];
                MemberInfo member;
                if (lookup.TryGetValue(Normalize(name), out member))
                {
                    _members[i] = member;
                }
            }
        }

        private static string Normalize(string name)
        {
            return name.Replace("_", "").ToLowerInvariant();
        }

        private static Dictionary<string, MemberInfo> Lookup(Type type)
        {
            var lookup = new Dictionary<string, MemberInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (PropertyInfo p in type.GetProperties(flags))
            {
                if (p.CanWrite && p.GetIndexParameters().Length == 0 && !lookup.ContainsKey(Normalize(p.Name)))
                {
                    lookup[Normalize(p.Name)] = p;
                }
            }
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !lookup.ContainsKey(Normalize(f.Name)))
                    {
                        lookup[Normalize(f.Name)] = f;
                    }
                }
            }
            return lookup;
        }

        public object Map(IDataRecord record)
        {
            if (_simple)
            {
                return ConvertTo(record.GetValue(0), _type);
            }
            object target = Activator.CreateInstance(_type);
            var dict = target as IDictionary;
            for (int i = 0; i < _names.Length; i++)
            {
                object value = record.IsDBNull(i) ? null : record.GetValue(i);
                if (dict != null)
                {
                    dict[_names[i]] = value;
                    continue;
                }
                var p = _members[i] as PropertyInfo;
                if (p != null)
                {
                    p.SetValue(target, ConvertTo(value, p.PropertyType), null);
                }
                var f = _members[i] as FieldInfo;
                if (f != null)
                {
                    f.SetValue(target, ConvertTo(value, f.FieldType));
                }
            }
            return target;
        }

        /// <summary>
        /// 值转换为目标类型（可空类型、枚举、数字、布尔、日期、字符串）
        /// </summary>
        public static object ConvertTo(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target == typeof(string))
            {
                return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (target.IsEnum)
            {
                return value is string ? Enum.Parse(target, (string)value, true) : Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(bool) && value is string)
            {
                var s = ((string)value).Trim();
                return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            if (target == typeof(Guid))
            {
                return value is byte[] ? new Guid((byte[])value) : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(DateTime) && value is TimeSpan)
            {
                return DateTime.MinValue.Add((TimeSpan)value);
            }
            if (target == typeof(TimeSpan) && value is DateTime)
            {
                return ((DateTime)value).TimeOfDay;
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// selectKey 的 resultClass 名称对应的类型
        /// </summary>
        public static Type ResolveType(string name)
        {
            switch ((name ?? "").ToLowerInvariant())
            {
                case "": return null;
                case "int": case "int32": case "system.int32": return typeof(int);
                case "long": case "int64": case "system.int64": return typeof(long);
                case "short": case "int16": case "system.int16": return typeof(short);
                case "decimal": case "system.decimal": return typeof(decimal);
                case "string": case "system.string": return typeof(string);
                case "guid": case "system.guid": return typeof(Guid);
                default: return Type.GetType(name, false, true);
            }
        }
    }
}
